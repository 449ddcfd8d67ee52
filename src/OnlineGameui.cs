/*
 * Keeps the UI size bar in step with the local player's fish and respawns that fish when it is
 * missing. Start finds the bar and marker objects, then calls hold after one second. hold looks
 * for the object tagged "Ome" and, until one exists, network-instantiates a small fish and checks
 * again each second. Once the fish is found, the ui coroutine runs every second: it copies the
 * fish's size, or its shark health, into the bar and spawns a fresh small fish at a random point
 * if the local fish has gone.
 */
using UnityEngine;
using System.Collections;

public class OnlineGameui : Photon.MonoBehaviour {
    public GameObject smallobj;
    public GameObject mediumboj;
    public GameObject bigobj;
    public GameObject sharkobj;
    OnlinePG grow;
    int size;
    bool setonce;
    GameObject pos1;
    GameObject pos2;
    GameObject redbar;
    void Start()
    {
        redbar = GameObject.Find("barButton");
        pos1 = GameObject.Find("pos1");
        pos2 = GameObject.Find("pos2");
        Invoke("hold", 1);
    }
    void hold()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Ome");
        if (player != null)
        {
            grow = player.GetComponent<OnlinePG>();
            // ui starts a new copy of itself at its end, so this single call creates an endless
            // one-second loop.
            StartCoroutine(ui(1));
        }
        else
        {

            PhotonNetwork.Instantiate("1Small", new Vector3(2.6f, 20, 5), transform.rotation, 0);
            Debug.Log("try");

            Invoke("hold", 1);
        }
    }
    IEnumerator ui(float a)
    {
        if (grow != null)
        {
            size = grow.size;
            barsize();
            if (size > 0)
            {
                setonce = false;
            }
        }
        yield return new WaitForSeconds(1);
        
        GameObject Me = GameObject.FindGameObjectWithTag("Ome");
        if (Me == null)
        {
            int Rz = Random.Range(-4, 11);
            int Ry = Random.Range(16, 23);
            PhotonNetwork.Instantiate("1Small", new Vector3(2.6f, Ry, Rz), Quaternion.identity, 0);
        }
        else
        {
            grow = Me.GetComponent<OnlinePG>();
        }
        StartCoroutine(ui(1));

    }
    void barsize()
    {
        if (!grow.shark)
        {
            Vector3 barScale = redbar.transform.localScale;
            // Worked example: size 9 gives scale 0.501, so the bar's z scale becomes 0.551.
            float scale = 1f / 18 * size + 0.001f;
            barScale.z = 0.05f + scale;
            redbar.transform.localScale = barScale;
            Vector3 barPos = redbar.transform.localPosition;
            // For size 9, pos is 0.201, so z becomes -(6.1 - 0.201) = -5.899; the bar's position
            // moves as its scale grows.
            float pos = 2f / 90 * size + 0.001f;
            barPos.z = 6.1f - pos;
            barPos.z = -barPos.z;
            redbar.transform.localPosition = barPos;
        }
        else
        {
            Vector3 barScale = redbar.transform.localScale;
            // Shark health uses its own factors (1/20 for scale, 1/25 for position): health 10
            // gives a z scale of 0.551 and a z position of -5.699.
            float scale = 1f / 20 * grow.sharkHealth + 0.001f;
            barScale.z = 0.05f + scale;
            redbar.transform.localScale = barScale;
            Vector3 barPos = redbar.transform.localPosition;
            float pos = 1f / 25 * grow.sharkHealth + 0.001f;
            barPos.z = 6.1f - pos;
            barPos.z = -barPos.z;
            redbar.transform.localPosition = barPos;
        }
    }
}
