using UnityEngine;

public class mineScript : MonoBehaviour {
	public GameObject exp;
	bool cane=false;
	// Use this for initialization
	void Start () {
		Invoke ("set", 2f);
	}
	void set(){
		cane = true;
	}
	void OnCollisionEnter(Collision collider){
		if (cane) {
			if (collider.gameObject.tag == "fish") {
				GrowScript g=collider.gameObject.GetComponent<GrowScript> ();
				g.killedd();
				Instantiate (exp, transform.position, exp.transform.rotation);
				Destroy (this.gameObject);
			} 
		}
	}
}
