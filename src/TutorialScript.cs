using UnityEngine;

public class TutorialScript : MonoBehaviour {
	int tut;
	Audio aa;
	// Use this for initialization
	void Start () 
	{
		GameObject audio = GameObject.Find ("AudioObj");
		aa = audio.GetComponent<Audio>();
		tut = PlayerPrefs.GetInt("tut");
		if (tut == 1) {
			Destroy (gameObject);
		}
	}
	public void ok()
	{
		aa.click ();
		Destroy (gameObject);
	}
	public void never()
	{
		aa.click ();
		PlayerPrefs.SetInt("tut",1);
		Destroy (gameObject);
	}
}
