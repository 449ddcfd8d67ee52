/*
 * Handles a more-games panel with a hidden button code that pays a one-time bonus of 300. Buttons
 * one, two and four add to count and to their own counters, button three adds 10, and resetb
 * clears everything. checkb pays only when the code was entered exactly. The payment is recorded
 * under "fr", updates every candyt text and closes the panel through exit.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
private int count = 0;
private int counttwo = 0;
private int countfour = 0;
	private int countone;
  private Audio sounds;

	public void resetb()
	{
      sounds.click();
		count = 0;
		counttwo = 0;
		countfour =0;
		countone = 0;
	}

	void giveReward()
	{
	int o = PlayerPrefs.GetInt ("fr");
	if (o == 0) {
			PlayerPrefs.SetInt ("fr", 1);
			int a = PlayerPrefs.GetInt ("score");
			a +=300;
			PlayerPrefs.SetInt ("score", a);
			GameObject[] scores = GameObject.FindGameObjectsWithTag ("candyt");
			foreach (GameObject score in scores) {
				UnityEngine.UI.Text sscore = score.GetComponent<UnityEngine.UI.Text> ();
				sscore.text = "" + a;	
			}
			exit ();

		}




	}

	public void checkb()
	{
        sounds.click();
		// Example: four, four, two, two, one, one brings count to 6 on the last press, which oneb
		// turns into 999999. Any further digit press, or any press of three, breaks the match.
		if (count == 999999 && countfour == 2 && counttwo == 2 && countone == 2) {
			giveReward ();
		}
	}
	public void oneb()
	{
        sounds.click();
		count++;
		countone++;
		if (count == 6) {
			count = 999999;
		}
	}
	public void twob()
	{
        sounds.click();
		counttwo++;
		count++;
		
	}
	public void threeb()
	{
        sounds.click();
		count += 10;
	}
	public void fourb()
	{
        sounds.click();
		countfour++;
		count++;
	}

	void Start () {
    ChartboostSDK.Chartboost.cacheMoreApps (ChartboostSDK.CBLocation.Default);
    GameObject soundsObj = GameObject.Find("Sounds");
    sounds = soundsObj.GetComponent<Audio>();
	}


	public void exit () {
    sounds.click();
      GameObject gm = GameObject.FindGameObjectWithTag ("moregames");

		Destroy (gm);
	
	}
	public void facebookpage () {
    sounds.click();
		Application.OpenURL ("fb://page/000000000000000");
	
	}


	public void moregames () {
    sounds.click();
		
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);
	}
}
