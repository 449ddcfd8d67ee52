/*
 * Shows the tutorial until it is dismissed: ok hides it for this load only, while never stores tut
 * as 1 so that Start removes it on later loads.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	int tut;
	Audio sounds;
	// Use this for initialization
	void Start () 
	{
		GameObject audioObj = GameObject.Find ("AudioObj");
		sounds = audioObj.GetComponent<Audio>();
		tut = PlayerPrefs.GetInt("tut");
		if (tut == 1) {
			Destroy (gameObject);
		}
	}
	public void ok()
	{
		sounds.click ();
		Destroy (gameObject);
	}
	public void never()
	{
		sounds.click ();
		PlayerPrefs.SetInt("tut",1);
		Destroy (gameObject);
	}
}
