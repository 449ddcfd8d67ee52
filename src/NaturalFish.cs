/*
 * Moves an ambient fish straight across the scene along z. A fish spawned at positive z turns to y
 * 180 and is pushed toward negative z; any other fish is pushed toward positive z. Update holds
 * its z speed at no less than 2 in that direction and destroys it once it passes z -8 or z 18.
 */
using UnityEngine;

public class NaturalFish : MonoBehaviour 
{
	Rigidbody Body;

	bool destroyleft;
	public bool smallFish;
	public bool mediumFish;
	public bool bigFish;
	public bool shark;
	// Use this for initialization
	void Start ()
	{
		Body = gameObject.GetComponent<Rigidbody> ();
		if (transform.position.z > 0) {
			destroyleft = true;
			Vector3 Eu = gameObject.transform.eulerAngles;
			Eu.x = 0;
			Eu.z = 0;
			Eu.y = 180;
			gameObject.transform.eulerAngles = Eu;
			if (smallFish) 
			{
				Body.AddForce (new Vector3 (0, 0, -50));
			}
			if (mediumFish) 
			{
				Body.AddForce (new Vector3 (0, 0, -50));
			}
			if (bigFish) 
			{
				Body.AddForce (new Vector3 (0, 0, -50));
			}
			if (shark) 
			{
				Body.AddForce (new Vector3 (0, 0, -50));
			}
		} 
		else 
		{
			if (smallFish) 
			{
				Body.AddForce (new Vector3 (0, 0, 50));
			}
			if (mediumFish) 
			{
				Body.AddForce (new Vector3 (0, 0, 50));
			}
			if (bigFish) 
			{
				Body.AddForce (new Vector3 (0, 0, 50));
			}
			if (shark) 
			{
				Body.AddForce (new Vector3 (0, 0, 50));
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (destroyleft) {
			// When the fish is slower than 2, its whole velocity is reset, which also clears any
			// sideways drift.
			if (Body.velocity.z > -2) {
				Body.velocity = new Vector3 (0, 0, -2);
			}
			if (transform.position.z < -8) {
				Destroy (gameObject);
			}
		} else {
			if (Body.velocity.z < 2) {
				Body.velocity = new Vector3 (0, 0, 2);
			}
			if (transform.position.z > 18) {
				Destroy (gameObject);
			}
		}
	}
}
