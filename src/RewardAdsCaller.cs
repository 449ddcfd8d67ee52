using UnityEngine;
using ChartboostSDK;

public class RewardAdsCaller : MonoBehaviour {

    public GameObject RewardAds;
    public int R;
    private bool lunch = false;
    private bool lunchonce = false;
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
                    lunch = true;
                }
            }

        }
       
	
	}
	
	// Update is called once per frame
	void Update () {
        if (lunch && !lunchonce)
        {
          
            if (UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone") && !lunchonce)
            {
                
                Instantiate(RewardAds, RewardAds.transform.position, RewardAds.transform.rotation);
                Debug.Log("unity ads reward ready");

                lunchonce = true;
            }
            if (Chartboost.hasRewardedVideo(CBLocation.Default) && !lunchonce)
            {
                
                lunchonce = true;
                Instantiate(RewardAds, RewardAds.transform.position, RewardAds.transform.rotation);
                Debug.Log("have  chartboost reward video massege in int ads show");
            }
        }
	
	}




}
