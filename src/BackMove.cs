/*
 * Moves a background object along z at a fixed speed, facing its direction of travel. Whenever it
 * passes leftz or rightz, set() picks a new random direction and a new height between ydown and
 * yup. It then starts again from the edge it is leaving.
 */
using UnityEngine;

public class BackMove : MonoBehaviour {

    public float speed;
    public float yup;
    public float ydown;
    public float leftz;
    public float rightz;
    public float starty;
    public float startz;
    private bool left = false;

	// Use this for initialization
	void Start () {
        set();
	}


    /// <summary>
    /// Picks one of two directions at random and teleports the object to the edge it starts from,
    /// at a random whole-number height.
    /// </summary>
    private void set()
    {
        yup += 1000;
        ydown += 1000;
        // ty is the height of the band, yup minus ydown; the offsets before and after it leave
        // that difference unchanged.
        float ty = yup - ydown;
        ydown -= 1000;
        yup -= 1000;
        int rndm = Random.Range(1, 3);
        // The integer Random.Range excludes its upper bound, so with ydown 2 and yup 10, ty is 8,
        // np is 0 to 7, and the height is 2 to 9.
        int np = Random.Range(0, (int)ty);
        np = (int)ydown + np;
        // Random.Range(1, 3) returns 1 or 2, so each direction has an even chance.
        if (rndm == 1)
        {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            Vector3 pos = transform.position;
            pos.z = rightz;
            pos.y = np;
            transform.position = pos;
            left = true;
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
            Vector3 pos = transform.position;
            pos.z = leftz;
            pos.y = np;
            transform.position = pos;
            left = false;
        }

    }

	// Update is called once per frame
	void Update () {
        // When the object passes the far edge, set() runs again and may reverse the direction.
        if (left)
        {
            Vector3 pos = transform.position;
            pos.z -= speed * Time.deltaTime;
            transform.position = pos;
            if (transform.position.z < leftz)
                set();
        }
        else
        {
            Vector3 pos = transform.position;
            pos.z += speed * Time.deltaTime;
            transform.position = pos;
            if (transform.position.z > rightz)
                set();
        }
	}
}
