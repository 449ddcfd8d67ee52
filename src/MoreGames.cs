using UnityEngine;

public class MoreGames : MonoBehaviour {
private int count = 0;
private int counttwo = 0;
private int countfour = 0;
	private int countone;
  private Audio aa;

	public void resetb()
	{
      aa.click();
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
        aa.click();
		if (count == 999999 && countfour == 2 && counttwo == 2 && countone == 2) {
			giveReward ();
		}
	}
	public void oneb()
	{
        aa.click();
		count++;
		countone++;
		if (count == 6) {
			count = 999999;
		}
	}
	public void twob()
	{
        aa.click();
		counttwo++;
		count++;
		
	}
	public void threeb()
	{
        aa.click();
		count += 10;
	}
	public void fourb()
	{
        aa.click();
		countfour++;
		count++;
	}

	void Start () {
    ChartboostSDK.Chartboost.cacheMoreApps (ChartboostSDK.CBLocation.Default);
    GameObject AA = GameObject.Find("Sounds");
    aa = AA.GetComponent<Audio>();
	}


	public void exit () {
    aa.click();
      GameObject gm = GameObject.FindGameObjectWithTag ("moregames");

		Destroy (gm);
	
	}
	public void facebookpage () {
    aa.click();
		Application.OpenURL ("fb://page/000000000000000");
	
	}


	public void moregames () {
    aa.click();
		
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);
	}
}
