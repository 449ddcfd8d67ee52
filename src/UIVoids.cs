/*
 * General UI button configured by flags: each click runs every enabled action in turn, such as
 * loading a scene, muting, dropping a mine or hook at the player, buying one with score, opening
 * the rating or more-apps page, or destroying itself. Item counts and score are stored in
 * PlayerPrefs under "mine", "hook" and "score", and mineN caches the count for display. Several
 * actions play a short pop animation through lerpScale, guarded by lerping so only one runs at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;
using Soomla.Profile;
public class UIVoids : MonoBehaviour {
	public string SceneName;
	public bool setAnim = false;
	public GameObject mineobj;
	public GameObject player;
	public GameObject input;
	public bool changeScene=false;
	public bool mute=false;
	public bool mine = false;
	public bool hook = false;
	public bool buyHook=false;
	public bool buyMine = false;
	public bool NameChange = false;
	public bool Achivments = false;
	public bool destroy = false;
	public bool destroyparent = false;
	public bool moreGames = false;
	public bool facebookBtn = false;
	public bool rateApp = false;
	/// <summary>
	/// Time of the last rating click, used to ignore repeats within 2 seconds.
	/// </summary>
	float ratetime = 0f;

	/// <summary>
	/// Holds the stored mine or hook count, or during a purchase the remaining score.
	/// </summary>
	public int mineN = 0;
	private Vector3 source;
	private Vector3 target;
	private float overTime = 0.2f;
	private bool lerping=false;
	private Animator ui;
	private Audio sounds;

	public GameObject ss;
	public GameObject Trophy;

	// Use this for initialization
	void Start () {
		if (moreGames) {
			Chartboost.cacheMoreApps (CBLocation.Default);
		}
		GameObject audioObj=GameObject.Find("AudioObj");
		sounds = audioObj.GetComponent<Audio>();

		if (setAnim) {
			GameObject uiObj=GameObject.Find ("UI");
			ui=uiObj.GetComponent<Animator>();
		}
		if (mine) {
			mineN=PlayerPrefs.GetInt ("mine");
		}
		if (hook) {
			mineN=PlayerPrefs.GetInt ("hook");
		}
		// When "insname" is 0, the name input is spawned 1.1 s after start.
		if (NameChange) {
			int i=PlayerPrefs.GetInt ("insname");
			if(i==0){
				Invoke ("insinput", 1.1f);		
			}
		}
	}
	void insinput(){
		Instantiate(input,input.transform.position, input.transform.rotation);
	}
	void delayChange(){
		Application.LoadLevel (SceneName);
	}
	void OnMouseDown(){
		if (rateApp) {
			// A click 1.5 s after the previous one is ignored; at 2.5 s it opens the page again.
			if(Time.time-ratetime>2f){
			sounds.click ();
			ratetime=Time.time;
			Debug.Log("clicked appstore");
			SoomlaProfile.OpenAppRatingPage();
			}
		}
		if (moreGames) {
			sounds.click ();
			Chartboost.showMoreApps (CBLocation.Default);
		}
		if (facebookBtn) {
			sounds.click ();
			Application.OpenURL("fb://page/100000000000000");
		}
		if (destroy) {
			sounds.click();
			Destroy(this.gameObject);
		}
		if (destroyparent) {
			sounds.click();
			Destroy(transform.parent.gameObject);
		}
		if (Achivments) {
			sounds.click();
			Instantiate(Trophy,Trophy.transform.position, Trophy.transform.rotation);
		}
		if (NameChange) {
			if (!lerping) {
				lerping=true;
				StartCoroutine (lerpScale (0f));
			}
			sounds.click();
			insinput();
		}
		if (changeScene) {
			sounds.click ();
			// With setAnim, the UI animator plays its exit first and the scene loads 1 s later.
			if (setAnim) {
				ui.SetInteger("exit",2);
				Invoke ("delayChange", 1f);
			} else {
				Application.LoadLevel (SceneName);
			}
		}
		if (mute) {
			if (!lerping) {
				lerping=true;
				StartCoroutine (lerpScale (0f));
			}
			sounds.click();
			sounds.muteButton();
		}
		if (mine && player!=null) {
			if (!lerping) {
				lerping=true;
				StartCoroutine (lerpScale (0f));
			}
			// With a count of zero nothing is placed, though the pop still plays.
			if(mineN>0){
				sounds.mine();
				mineN-=1;
				PlayerPrefs.SetInt ("mine", mineN);
				Instantiate(mineobj, player.transform.position, mineobj.transform.rotation);
			}
		}
		if (hook && player!=null) {
			if (!lerping) {
				lerping=true;
				StartCoroutine (lerpScale (0f));
			}
			if(mineN>0){
				sounds.hook();
				mineN-=1;
				PlayerPrefs.SetInt ("hook", mineN);
				Instantiate(mineobj, player.transform.position, player.transform.rotation);
			}
		}
		if (buyHook) {
			mineN=PlayerPrefs.GetInt ("score");
			// A hook costs 250 score, so 300 leaves 50 and adds one hook; a mine below costs 100.
			if(mineN>=250){
				sounds.click();
				mineN-=250;
				int k=PlayerPrefs.GetInt ("hook");
				k=k+1;
				PlayerPrefs.SetInt ("hook", k);
				PlayerPrefs.SetInt ("score", mineN);
				if (!lerping) {
					lerping=true;
					StartCoroutine (lerpScale (0f));
				}
			}
		}
		if (buyMine) {
			mineN=PlayerPrefs.GetInt ("score");
			if(mineN>=100){
				sounds.click();
				mineN-=100;
				int k=PlayerPrefs.GetInt ("mine");
				k=k+1;
				PlayerPrefs.SetInt ("mine", k);
				PlayerPrefs.SetInt ("score", mineN);
				if (!lerping) {
					lerping=true;
					StartCoroutine (lerpScale (0f));
				}
			}
		}
	}
	IEnumerator lerpScale(float a){
		source= transform.localScale;
		// Grows 20 percent over overTime (0.2 s), shrinks back over another 0.2 s, then snaps to
		// the exact original scale.
		target = source*1.2f;
		// start the timer
		float startTime = Time.time;
		while (Time.time < startTime + overTime)
		{
			transform.localScale = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
			
			yield return null;
		}
		startTime = Time.time;
		while (Time.time < startTime + overTime)
		{
			transform.localScale = Vector3.Lerp(target, source, (Time.time - startTime)/overTime);
			
			yield return null;
		}
		transform.localScale = source;
		yield return null;
		// lerping is cleared only at the end, so clicks during the pop cannot start overlapping
		// pops that would capture an enlarged scale as the new base.
		lerping = false;
	}
}
