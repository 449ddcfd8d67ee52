/*
 * Drives the HUD for the player's fish. One second after start it finds the fish, then a coroutine
 * repeats every second. Each pass resizes the red bar and, when size sits at zero, swaps the two
 * "uifish" icons to show the current and next stage. The fish is searched again on every pass
 * because evolving replaces its object.
 */
using UnityEngine;
using System.Collections;

public class Gameui : MonoBehaviour {

	public GameObject smallobj;
	public GameObject mediumboj;
	public GameObject bigobj;
	public GameObject sharkobj;
	GrowScript grow;
	int size;
	bool setonce;
	GameObject pos1;
	GameObject pos2;
	GameObject redbar;
	// Use this for initialization
	void Start () 
	{
		redbar = GameObject.Find ("barButton");
		pos1 = GameObject.Find ("pos1");
		pos2 = GameObject.Find ("pos2");
		Invoke ("hold",1);
	}
	void hold()
	{
		// The player fish is the one whose GrowScript is not static and that also carries a
		// MoveScript; if several match, the last one found wins.
		GameObject[] fishes = GameObject.FindGameObjectsWithTag ("fish");
		// find the player fish
		foreach (GameObject fish in fishes) 
		{
			GrowScript gs = fish.GetComponent<GrowScript>();
			MoveScript ms = fish.GetComponent<MoveScript>();
			if (!gs.isStatic && ms!=null) 
			{
				grow = gs;
			}
		}
		StartCoroutine (ui (1));
	}
	IEnumerator ui(float a)
	{
		size = grow.size;
		// change the size of the red bar
		barsize ();
		// Clearing setonce once the fish grows lets the next stage change, which arrives at size
		// zero, swap the icons again.
		if (size > 0) 
		{
			setonce = false;
		}
		// Each stage puts its own icon at pos1 and the next stage's icon at pos2, with small
		// per-prefab offsets; the shark shows the small fish as its next icon.
		if (grow.smallFish && size == 0 && !setonce) {
			setonce = true;
			GameObject[] uifs = GameObject.FindGameObjectsWithTag ("uifish");
			foreach (GameObject uif in uifs) 
			{
				Destroy (uif);
			}
			Vector3 pos = pos1.transform.position;
			pos.z += 0.5f;
			Instantiate (smallobj ,pos, pos1.transform.rotation);
			pos = pos2.transform.position;
			pos.y +=0.3f;
			Instantiate (mediumboj ,pos, pos2.transform.rotation);
		}
		if (grow.mediumFish && size == 0 && !setonce) {
			setonce = true;
			GameObject[] uifs = GameObject.FindGameObjectsWithTag ("uifish");
			foreach (GameObject uif in uifs) 
			{
				Destroy (uif);
			}
			Instantiate (mediumboj ,pos1.transform.position, pos1.transform.rotation);
			Vector3 pos = pos2.transform.position;
			pos.y +=0.12f;
			Instantiate (bigobj ,pos, pos2.transform.rotation);
		}
		if (grow.bigFish && size == 0 && !setonce) {
			setonce = true;
			GameObject[] uifs = GameObject.FindGameObjectsWithTag ("uifish");
			foreach (GameObject uif in uifs) 
			{
				Destroy (uif);
			}
			Vector3 pos = pos1.transform.position;
			pos.y -=0.09f;
			Instantiate (bigobj ,pos, pos1.transform.rotation);
			pos = pos2.transform.position;
			pos.y +=0.2f;
			Instantiate (sharkobj ,pos, pos2.transform.rotation);
		}
		if (grow.shark && size == 0 && !setonce) {
			setonce = true;
			GameObject[] uifs = GameObject.FindGameObjectsWithTag ("uifish");
			foreach (GameObject uif in uifs) 
			{
				Destroy (uif);
			}
			Instantiate (sharkobj ,pos1.transform.position, pos1.transform.rotation);
			Vector3 pos = pos2.transform.position;
			pos.z -=0.25f;
			pos.y +=0.25f;
			Instantiate (smallobj ,pos, pos2.transform.rotation);
		}
		yield return new WaitForSeconds (1);
		GameObject[] fishes = GameObject.FindGameObjectsWithTag ("fish");
		foreach (GameObject fish in fishes) 
		{
			GrowScript gs = fish.GetComponent<GrowScript>();
			MoveScript ms = fish.GetComponent<MoveScript>();
			if (!gs.isStatic && ms!=null) 
			{
				grow = gs;
			}
		}
		StartCoroutine (ui (1));
	}

	/// <summary>
	/// Bar length and position grow linearly with size, or with sharkHealth for the shark. For
	/// example, size 10 gives a z scale of 0.05 + 0.251 = 0.301 and a local z of -(6.1 - 0.201) =
	/// -5.899.
	/// </summary>
	void barsize()
	{
		if (!grow.shark)
		{
			Vector3 loc = redbar.transform.localScale;
			float scale = 0.025f * size + 0.001f;
			loc.z = 0.05f + scale;
			redbar.transform.localScale = loc;
			loc = redbar.transform.localPosition;
			float pos = 0.02f * size + 0.001f;
			loc.z = 6.1f - pos;
			loc.z = -loc.z;
			redbar.transform.localPosition = loc;
		} 
		else {
			Vector3 loc = redbar.transform.localScale;
			float scale = 0.05f * grow.sharkHealth + 0.001f;
			loc.z = 0.05f + scale;
			redbar.transform.localScale = loc;
			loc = redbar.transform.localPosition;
			float pos = 0.04f * grow.sharkHealth +0.001f;
			loc.z = 6.1f - pos;
			loc.z = -loc.z;
			redbar.transform.localPosition = loc;
		}
	}
}
