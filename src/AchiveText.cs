/*
 * Shows and pays out tiered achievements for one category, which is picked by one of four flags.
 * Start loads that category's counters from PlayerPrefs and calls Show. Show displays progress
 * against the current tier's threshold and then calls getReward. getReward unlocks tiers,
 * re-running Start, and enables the button when unlocked tiers exceed collected ones. rewardVoid,
 * called from the button, adds score, spawns the reward popup and saves the counters.
 */
using UnityEngine;
using UnityEngine.UI;


public class AchiveText:MonoBehaviour
{
	public GameObject PopReward;
	public int max1,max2,max3,max4,max5,max6;
	public bool food;
	public bool player;
	public bool shark;
	public bool fish;
	/// <summary>
	/// N is the progress count, A is the number of tiers unlocked by getReward, and CA is the
	/// number of tiers collected through rewardVoid.
	/// </summary>
	public int N,A,CA;
	public int max;
	public int got;
	private TextMesh txt;
	public Button btn;
	private bool canReward;
	private Audio sounds;
	private bool recollect;
	// Use this for initialization


	void Start () {
		GameObject audioObj=GameObject.Find("AudioObj");
		sounds=audioObj.GetComponent<Audio>();
		txt=gameObject.GetComponent<TextMesh>();
		// If several flags are set, the last matching block wins. If none is set, N, A and CA keep
		// their current values.
		if(food)
		{
			N=PlayerPrefs.GetInt("foodN");
			A=PlayerPrefs.GetInt("foodA");
			CA=PlayerPrefs.GetInt("foodCA");
		}
		if(player)
		{
			N=PlayerPrefs.GetInt("playerN");
			A=PlayerPrefs.GetInt("playerA");
			CA=PlayerPrefs.GetInt("playerCA");
		}
		if(shark)
		{
			N=PlayerPrefs.GetInt("sharkN");
			A=PlayerPrefs.GetInt("sharkA");
			CA=PlayerPrefs.GetInt("sharkCA");
		}
		if(fish)
		{
			N=PlayerPrefs.GetInt("fishN");
			A=PlayerPrefs.GetInt("fishA");
			CA=PlayerPrefs.GetInt("fishCA");
		}
		Show();
	
	}

	void getReward()
	{
		// A is capped below 6, matching max1 to max6. Each unlock saves A and calls Start, so
		// several tiers can pass at once. For example, with N 25 and thresholds 10, 20, 50, A goes
		// 0 to 1 to 2 and stops at 50.
		if(max<=N && A<6)
		{
			canReward=true;
		}

		if(canReward)
		{
			if(food)
			{
				A++;
				PlayerPrefs.SetInt("foodA",A);
			}
			if(player)
			{
				A++;
				PlayerPrefs.SetInt("playerA",A);
			}
			if(shark)	
			{
				A++;
				PlayerPrefs.SetInt("sharkA",A);
			}
			if(fish)
			{
				A++;
				PlayerPrefs.SetInt("fishA",A);
			}
			btn.interactable=true;
			canReward=false;
			Start();
		}

		// Unlocked but uncollected tiers switch the button into collect mode.
		if(A>CA)
		{
			recollect=true;
			btn.interactable=true;
		}
	}
	void Show(){
		got=N;
		// A of 6 or more matches no case, so the text and max keep their earlier values.
		switch(A)
		{
		case 0:
			txt.text=""+ N+"/"+max1;
			max=max1;
			break;
		case 1:
			txt.text=""+ N+"/"+max2;
			max=max2;
			break;
		case 2:
			txt.text=""+ N+"/"+max3;
			max=max3;
			break;
		case 3:
			txt.text=""+ N+"/"+max4;
			max=max4;
			break;
		case 4:
			txt.text=""+ N+"/"+max5;
			max=max5;
			break;
		case 5:
			txt.text=""+ N+"/"+max6;
			max=max6;
			break;
		}
		getReward();
	}

	public void rewardVoid()
	{
		if(btn.interactable){
			sounds.click();
			// In plain mode the payout is A times 300; for example, A 2 adds 600. recS stores that
			// payout.
			if(!recollect)
			{
				int score = PlayerPrefs.GetInt ("score");
				score += A * 300;
				int recS=A*300;
				PlayerPrefs.SetInt ("score",score);	
				btn.interactable=false;
				PlayerPrefs.SetInt("recS",recS);
				Instantiate(PopReward,PopReward.transform.position,PopReward.transform.rotation);
			}else
			{
				// Collect mode takes one tier, paying the new CA times 300; for example, CA 0 to 1
				// adds 300. Start then re-enables the button if A still exceeds CA.
				CA++;
				int score = PlayerPrefs.GetInt ("score");
				score += CA * 300;
					int recS=CA*300;
				PlayerPrefs.SetInt ("score",score);	
				PlayerPrefs.SetInt("recS",recS);
				Instantiate(PopReward,PopReward.transform.position,PopReward.transform.rotation);
				if(food)
				{
					PlayerPrefs.SetInt("foodCA",CA);
				}
				if(player)
				{
					PlayerPrefs.SetInt("playerCA",CA);
				}
				if(shark)	
				{
					PlayerPrefs.SetInt("sharkCA",CA);
				}
				if(fish)
				{
					PlayerPrefs.SetInt("fishCA",CA);
				}
				recollect=false;
				btn.interactable=false;
				Start();
			}
		}
	}
}
