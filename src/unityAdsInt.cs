/*
 * Initializes Unity Ads, not in test mode, for each enabled platform flag, but only within the
 * app's first five seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class unityAdsInt : MonoBehaviour {
	
	public bool android;
	public bool ios = true;
	public string androidId = "YOUR_ANDROID_GAME_ID";
	public string iosId = "YOUR_IOS_GAME_ID";

	void Start () {

		if (Time.time < 5) {
		if (android) {
				Advertisement.Initialize (androidId, false);
		}
		
		if (ios) {
				Advertisement.Initialize (iosId, false);
		}
		}

	}


	
}
