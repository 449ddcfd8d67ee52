/*
 * On the client whose OnlineHandler reports master, moves a fish along the z axis and
 * network-destroys it once it passes the edge of the play area. Start reads the master flag and
 * picks a direction from the spawn side. A fish at positive z is turned to face 180 degrees and
 * heads toward negative z; small or medium fish also get an initial push. Update then keeps small
 * and medium fish moving at least 2 units per second in that direction. Non-master clients do
 * nothing, because Body is only fetched when master is true.
 */
using UnityEngine;

public class NaturalFOnline : Photon.MonoBehaviour {
    Rigidbody Body;
    bool destroyleft;
    public bool smallFish;
    public bool mediumFish;
    public bool bigFish;
    public bool shark;
    public bool master;
    public float speed;
	void Start () {
        GameObject handlerObj = GameObject.Find("OnlineHandler");
        OnlineHandler handler = handlerObj.GetComponent<OnlineHandler>();
        master = handler.master;

        if (master == true)
        {
            Body = gameObject.GetComponent<Rigidbody>();
            // The spawn side sets destroyleft, which Update uses to choose both the direction and
            // the exit bound.
            if (transform.position.z > 0)
            {
                destroyleft = true;
                Vector3 p1 = gameObject.transform.eulerAngles;
                p1.x = 0;
                p1.z = 0;
                p1.y = 180;
                gameObject.transform.eulerAngles = p1;
                if (smallFish == true || mediumFish == true)
                {

                    Body.AddForce(new Vector3(0, 0, -50));
                }

            }
            else if (smallFish == true || mediumFish == true)
            {
                Body.AddForce(new Vector3(0, 0, 50));
            }

        }
	}
	void Update () {

        if (bigFish == false && shark == false)
        {

            if (master == true)
            {
                if (destroyleft == true)
                {
                    // This raises the speed but never lowers it: a z velocity of -1 becomes -2,
                    // while -5 is left as it is. Replacing the whole vector also zeroes any x and
                    // y movement.
                    if (Body.velocity.z > -2)
                    {
                        Body.velocity = new Vector3(0, 0, -2);
                    }

                    // The exit bounds sit past the spawn sides: -8 for leftward fish and 18 for
                    // rightward ones.
                    if (transform.position.z < -8)
                    {
                        PhotonNetwork.Destroy(gameObject);
                    }
                }
                else if (destroyleft == false)
                {
                    // This mirrors the leftward case: a z velocity of 1 becomes 2, and 3 is kept.
                    if (Body.velocity.z < 2)
                    {
                        Body.velocity = new Vector3(0, 0, 2);
                    }
                    if (transform.position.z > 18)
                    {
                        PhotonNetwork.Destroy(gameObject);
                    }
                }
            }
        }
	}
}
