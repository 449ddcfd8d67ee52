/*
 * Unless the "noads" pref is nonzero, caches a Chartboost interstitial and rewarded video at
 * startup. It then shows the interstitial once, as soon as it is cached, in runs where the random
 * roll is 1.
 */
using UnityEngine;
using ChartboostSDK;

public class IntAdShow : MonoBehaviour {
	private bool showint = false;
    private int noads;
    private int randomr;
	void Start () {
        // Integer Range excludes the upper bound, so this gives 1 or 2, a one-in-two chance.
        randomr = Random.Range(1, 3);
        noads = PlayerPrefs.GetInt("noads");
        if (noads == 0)
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default); 
        }

      
        
	}
	
	// Update is called once per frame
	void Update () {
        if (noads == 0)
        {
            if (Chartboost.hasInterstitial(CBLocation.Default) && !showint && randomr==1)
            {

                Chartboost.showInterstitial(CBLocation.Default);
				showint=true;
            }

        }

	}
}
