/*
 * Projectile that flies forward at Speed, spawns a trail effect every effectrate seconds, and
 * removes itself after about 7 seconds. Offline it reduces a non-player fish's size by 2 or kills
 * it. Online it destroys fish and hits other players' objects, then asks the Photon owner through
 * an RPC to destroy the hook with an explosion.
 */
using UnityEngine;
using System.Collections;

public class hookscript : Photon.MonoBehaviour {
	public float Speed;
	public float effectrate;
	public GameObject hookeffect;
	public GameObject exp;
	public bool online;
	float starttime;
	bool proof=false;
	public float cooltime=0f;

	string collidername;
	void Start(){

		starttime = Time.time;
		StartCoroutine (effect (0f));
	}
	void Update () {
		transform.Translate (Vector3.forward * Speed * Time.deltaTime);
	}
	IEnumerator effect(float a){
		// Restarts itself after each tick, so effects continue until the object is gone; the age
		// check past 7 s triggers destroyI.
		yield return new WaitForSeconds (effectrate);
		Instantiate (hookeffect, transform.position, transform.rotation);
		if(Time.time-starttime>7f){
			destroyI();
		}
		StartCoroutine (effect (0f));
	}
	public void destroyI(){
		collidername=GetComponent<Collider>().gameObject.name;
		// Destroyhook runs on the owner's client, which spawns the explosion and removes the
		// networked object.
		photonView.RPC ("Destroyhook", photonView.owner);
	}
	[PunRPC]
	public void Destroyhook(){
		Instantiate (exp, transform.position, exp.transform.rotation);
		PhotonNetwork.Destroy (this.gameObject);
	}
	void OnCollisionEnter(Collision collider){
		if (!online) {
			if (collider.gameObject.tag == "fish") {
				GrowScript g=collider.gameObject.GetComponent<GrowScript> ();
				if (!g.ismine) {
					// A size above 1 drops by 2; e.g. size 3 becomes 1, and a later hit at size 1
					// kills the fish.
					if (g.size > 1) {
					g.size -= 2;
					} else {
						g.die();
					}

					Instantiate (exp, transform.position, exp.transform.rotation);
					Destroy (this.gameObject);
				}
			} 
		} else {
			if (collider.gameObject.tag == "fish") {
				collidername=collider.gameObject.name;
				OnlineGrow grow=collider.gameObject.GetComponent<OnlineGrow>();
				BoxCollider bc=collider.gameObject.GetComponent<BoxCollider>();
				collidername=collider.gameObject.name;
				Destroy(bc);
				Instantiate (exp, transform.position, exp.transform.rotation);
				grow.destroyI();
				destroyI();
			}
			if (collider.gameObject.tag == "Oplayer" || collider.gameObject.tag == "Ome") {
				PhotonView p=collider.gameObject.GetComponent<PhotonView>();
				// Hits on objects owned by the same player as the hook are ignored.
				if(photonView.owner!=p.owner){
				collidername=collider.gameObject.name;
				OnlinePG og=collider.gameObject.GetComponent<OnlinePG>();
				BoxCollider bc=collider.gameObject.GetComponent<BoxCollider>();
				Destroy(bc);
				Instantiate (exp, transform.position, exp.transform.rotation);
				og.sendKilled();
				destroyI();
				}
			}
		}

	}
}
