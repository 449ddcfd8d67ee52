using UnityEngine;

public class OnlineMine : Photon.MonoBehaviour {
    bool cane;
    public GameObject exp;
    void Start()
    {
        if (photonView.isMine == true)
        {
            Invoke("set", 0.7f);
            if (transform.position.x != 2.6f)
            {
                Vector3 forse = transform.position;
                forse.x = 2.6f;
                transform.position = forse;
            }
        }
    }
    void set()
    {
        cane = true;
    }
    void OnCollisionEnter(Collision collider)
    {
        if (cane == true)
        {
            if (collider.gameObject.tag == "fish")
            {
                OnlineGrow sada = collider.gameObject.GetComponent<OnlineGrow>();
                sada.destroyI();
                Instantiate(exp, transform.position, exp.transform.rotation);
                photonView.RPC("destroymine", photonView.owner);
            }
            if (collider.gameObject.tag == "Oplayer")
            {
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
