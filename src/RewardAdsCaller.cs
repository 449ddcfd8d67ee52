/*
 * Decides at startup whether to offer a rewarded-video prompt, then spawns it once a video is
 * available. The roll only happens when "noads" is 0 and "insname" is nonzero. Random.Range(1, 4)
 * yields 1, 2 or 3, so one run in three arms launch. Update then instantiates the RewardAds prefab
 * at its own position when Unity Ads or Chartboost first reports a rewarded video.
 */
using UnityEngine;
using ChartboostSDK;

public class RewardAdsCaller : MonoBehaviour {

    public GameObject RewardAds;
    public int R;
    private bool launch = false;
    private bool launchOnce = false;
	void Start () {
        int a = PlayerPrefs.GetInt("noads");
        if (a == 0)
        {
            int show = PlayerPrefs.GetInt("insname");
            if (show != 0)
            {
                R = Random.Range(1, 4);
                Debug.Log(R);
                if (R == 1)
                {
                    launch = true;
                }
            }

        }
       
	
	}
	
	// Update is called once per frame
	void Update () {
        if (launch && !launchOnce)
        {
          
            if (UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone") && !launchOnce)
            {
                
                Instantiate(RewardAds, RewardAds.transform.position, RewardAds.transform.rotation);
                Debug.Log("unity ads reward ready");

                launchOnce = true;
            }
            // Rechecking launchOnce here prevents a second copy when both networks are ready in
            // the same frame.
            if (Chartboost.hasRewardedVideo(CBLocation.Default) && !launchOnce)
            {
                
                launchOnce = true;
                Instantiate(RewardAds, RewardAds.transform.position, RewardAds.transform.rotation);
                Debug.Log("have  chartboost reward video massege in int ads show");
            }
        }
	
	}




}
