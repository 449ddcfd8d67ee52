/*
 * When a player touches the bonus, its pickup collider is switched off locally at once. Every
 * client is then told to play the collect animation and hand the object to the spawner.
 */
using UnityEngine;

public class BonusScript : Photon.MonoBehaviour {
    private Animator anim;
    private SphereCollider sphere;
    private FishSpawner fishsp;

	// Use this for initialization
	void Start () {
        fishsp = GameObject.Find("OnlineHandler").GetComponent<FishSpawner>();
        sphere = gameObject.GetComponent<SphereCollider>();
        anim = gameObject.GetComponent<Animator>();
    }

    public void callD()
    {
        // Switched off before the RPC round trip, so the bonus is not collected again while the
        // message is in flight.
        if (sphere != null)
            sphere.enabled = false;
        // AllViaServer also returns the call to the sender, so every client runs Collected in the
        // same order.
        photonView.RPC("Collected", PhotonTargets.AllViaServer, new object[0]);
    }

    [PunRPC]
    public void Collected()
    {
        anim.SetInteger("collect", 1);
        fishsp.Spawnbonus(gameObject);
    }
}
