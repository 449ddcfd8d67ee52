/*
 * Runs a rewarded-video button that can pay out through either Chartboost or Unity Ads. Update
 * polls both networks each frame and latches a ready flag the first time each reports a video.
 * OnMouseDown plays a click and uses Chartboost when its flag is set, and asks Unity Ads
 * otherwise. Either network's completion adds RewardSugar to the saved "score" and destroys the
 * button's parent object. Chartboost events are subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartBoostStarter : MonoBehaviour {
    /// <summary>
    /// Amount added to the "score" pref when a video finishes; with the default 300, a saved score
    /// of 1200 becomes 1500.
    /// </summary>
    public int RewardSugar = 300;
    public bool AdReady = false;
    /// <summary>
    /// Both ready flags are only ever set to true, so once a network reports a video its flag stays
    /// set for this component's lifetime.
    /// </summary>
    private bool unityadready = false;
    private bool chartboostready = false;
    private UnityEngine.Advertisements.ShowOptions options;
    private Audio sounds;
    void OnEnable()
    {
        // These are static events that outlive the component, so the matching removal in OnDisable
        // is what stops callbacks from reaching a disabled or destroyed button.
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
      
    }
    // Use this for initialization
    void Start () {
        GameObject audioObj = GameObject.Find("AudioObj");
        sounds = audioObj.GetComponent<Audio>();
      
        options = new UnityEngine.Advertisements.ShowOptions();
        options.resultCallback = AdCallbackHandler;
     


    }

    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone") && !unityadready)
        {
            unityadready = true;
            Debug.Log("unity ads reward ready");

        }
        if (Chartboost.hasRewardedVideo(CBLocation.Default) && !chartboostready)
        {
            chartboostready = true;
            Debug.Log("have  chartboost reward video massege in int ads show");
        }
    }

  public void OnMouseDown (){
        sounds.click();
        if (chartboostready)
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
    }
        else
        {
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", options);
        }
  }

    void AdCallbackHandler(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            // Only a finished Unity Ads view pays; skipped and failed results just log.
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.LogError("unity ads finished");
                int oldscore = PlayerPrefs.GetInt("score");
                int newscore = oldscore + RewardSugar;
                PlayerPrefs.SetInt("score", newscore);
                Destroy(transform.parent.gameObject);
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.LogError("unity ads skipped");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("unity ads faild");
                break;
        }
    }


    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
        int oldscore = PlayerPrefs.GetInt("score");
        int newscore = oldscore + RewardSugar;
        PlayerPrefs.SetInt("score", newscore);
        // Destroying the parent also destroys this component, which runs OnDisable and
        // unsubscribes from the Chartboost events.
        Destroy(transform.parent.gameObject);

      

    }
    void didCacheRewardedVideo(CBLocation location)
    {
        Debug.Log("didCacheRewardedVideo: " + location);

    }
    void OnDisable()
    {
        // Unregister from all delegate events
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;

    }
}
