/*
 * Mine that arms two seconds after spawning. Once armed, touching a fish kills it through
 * GrowScript, spawns an explosion and removes the mine.
 */
using UnityEngine;

public class mineScript : MonoBehaviour {
	public GameObject exp;
	bool armed=false;
	// Use this for initialization
	void Start () {
		Invoke ("set", 2f);
	}
	void set(){
		armed = true;
	}
	void OnCollisionEnter(Collision collider){
		if (armed) {
			if (collider.gameObject.tag == "fish") {
				GrowScript g=collider.gameObject.GetComponent<GrowScript> ();
				g.die();
				Instantiate (exp, transform.position, exp.transform.rotation);
				Destroy (this.gameObject);
			} 
		}
	}
}
