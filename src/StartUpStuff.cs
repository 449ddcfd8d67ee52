/*
 * On first run, detected by a zero "started" flag, seeds the score, mine and hook counts.
 */
using UnityEngine;
using Soomla.Store;

public class StartUpStuff : MonoBehaviour {

	public int startScore = 10;

	void Start () {

		int started = PlayerPrefs.GetInt ("started");
		if (started == 0) {
			PlayerPrefs.SetInt("score",startScore);
			PlayerPrefs.SetInt("mine", 5);
			PlayerPrefs.SetInt("hook",5);
			PlayerPrefs.SetInt("started",1);
		}


	}
}
