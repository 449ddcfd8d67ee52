/*
 * A networked mine that only its owner arms, 0.7 seconds after it starts, so collisions only act
 * on the owner's client. Touching a fish respawns that fish. Touching a remote player sends it a
 * kill, and touching the local player kills it directly. Each hit spawns an explosion and asks the
 * owner to network-destroy the mine.
 */
using UnityEngine;

public class OnlineMine : Photon.MonoBehaviour {
    bool armed;
    public GameObject exp;
    void Start()
    {
        if (photonView.isMine == true)
        {
            Invoke("set", 0.7f);
            // The mine is pinned to x = 2.6, the plane used for all spawns in the match.
            if (transform.position.x != 2.6f)
            {
                Vector3 pos = transform.position;
                pos.x = 2.6f;
                transform.position = pos;
            }
        }
    }
    void set()
    {
        armed = true;
    }
    void OnCollisionEnter(Collision collider)
    {
        if (armed == true)
        {
            if (collider.gameObject.tag == "fish")
            {
                OnlineGrow grow = collider.gameObject.GetComponent<OnlineGrow>();
                grow.destroyI();
                Instantiate(exp, transform.position, exp.transform.rotation);
                // The request goes to the owner, the client allowed to network-destroy the mine.
                photonView.RPC("destroymine", photonView.owner);
            }
            if (collider.gameObject.tag == "Oplayer")
            {
                // "Oplayer" objects belong to other clients, so sendKilled is used; "Ome" is the
                // local fish and is killed directly with killed().
                OnlinePG ogp = collider.gameObject.GetComponent<OnlinePG>();
                Instantiate(exp, transform.position, exp.transform.rotation);
                ogp.sendKilled();
                photonView.RPC("destroymine", photonView.owner);
            }
            if (collider.gameObject.tag == "Ome")
            {
                OnlinePG ogp = collider.gameObject.GetComponent<OnlinePG>();
                Instantiate(exp, transform.position, exp.transform.rotation);
                ogp.killed();
                photonView.RPC("destroymine", photonView.owner);
            }
        }
    }
    [PunRPC]
    public void destroymine()
    {

        PhotonNetwork.Destroy(gameObject);
    }

}
