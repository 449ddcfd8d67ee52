/*
 * One component serves several UI buttons, chosen by the mine, hook, exit and topscore flags.
 * mineN holds the button's count: mines or hooks loaded from PlayerPrefs, or the open or closed
 * state of the top-score panel. findp looks up the local "Ome" fish again every two seconds, so a
 * placed mine or hook spawns at the fish's current pose.
 */
using UnityEngine;
using System.Collections;

public class OnlineUV : Photon.MonoBehaviour
{
	public bool mine=false;
	public bool hook=false;
	public bool exit=false;
	public bool topscore = false;

	public int mineN=0;

	private string minee = "mine";
	private string hooke = "hook";

	private Audio sounds;

	public GameObject player;

	private Vector3 source;
	private Vector3 target;
	
	private bool lerping = false;
	private float overTime=0.2f;
	
	private bool cooldown = false;

	private int bm;
	private int bh;

	private Animator anime;

	public NetScore ns;

	private void Start()
	{	
		if(topscore)
		anime = gameObject.GetComponent<Animator>();

		GameObject audioObj = GameObject.Find("AudioObj");
		sounds= audioObj.GetComponent<Audio>();

		if(mine)
		{
			mineN=PlayerPrefs.GetInt("mine");
		}
		if(hook)
		{
			mineN=PlayerPrefs.GetInt("hook");
		} 

		StartCoroutine(findp(0));
	}

	private IEnumerator findp(float f)
	{
		yield return new WaitForSeconds(2);
		player  = GameObject.FindGameObjectWithTag("Ome");
		StartCoroutine(findp(0));
	}

	private void OnMouseDown () 
	{

		if(topscore)
		{
			// Toggles mineN between 1 (open, fetches top scores) and -1 (closed), driving the
			// animator's "in" value.
			if(mineN<=0)
			{
				mineN=1;
				anime.SetInteger("in",mineN);
				ns.gettop(1);
			}
			else
			{
				mineN=-1;
				anime.SetInteger("in",mineN);
			}
		}

		if(exit)
		{
			sounds.click();

			PhotonNetwork.Disconnect();
			Application.LoadLevel ("MainMenu");
		}

		if(mine && player!=null && cooldown==false)
		{
			bm=PlayerPrefs.GetInt("bm");
			// Stock saved under "bm" is spent before mineN. Each use starts a 1-second cooldown,
			// pulses the button and spawns the networked prefab at the fish's position and
			// rotation.
			if(bm>0)
			{
			cooldown=true;
			Invoke("setcoolback",1f);
			startlerping();
				sounds.mine();
			bm--;
			PlayerPrefs.SetInt("bm",bm);
			PhotonNetwork.Instantiate(minee,player.transform.position,player.transform.rotation,0);
			}
			else if(mineN>0)
			{
				cooldown=true;
				Invoke("setcoolback",1f);
				startlerping();
				sounds.mine();
				mineN--;
				PlayerPrefs.SetInt("mine",mineN);
				PhotonNetwork.Instantiate(minee,player.transform.position,player.transform.rotation,0);
			}
		}

		// Works like the mine button, using "bh" stock first and then the "hook" count.
		if(hook && player!=null  && cooldown==false)
		{
			bh=PlayerPrefs.GetInt("bh");
			if(bh>0)
			{
				cooldown=true;
				Invoke("setcoolback",1f);
				startlerping();
				sounds.hook();
				bh--;
				PlayerPrefs.SetInt("bh",bh);
				PhotonNetwork.Instantiate(hooke,player.transform.position,player.transform.rotation,0);
				
			}
			else if(mineN>0)
			{
				cooldown=true;
				Invoke("setcoolback",1f);
				startlerping();
				sounds.hook();
				mineN--;
				PlayerPrefs.SetInt("hook",mineN);
				PhotonNetwork.Instantiate(hooke,player.transform.position,player.transform.rotation,0);
			}

		}
	}

	private void setcoolback()
	{
		cooldown=false;
	}

	private void startlerping()
	{
		// The guard stops a second pulse from starting mid-animation, where it would take the
		// enlarged scale as its base.
		if(!lerping)
		{
			lerping=true;
			StartCoroutine(lerpScale(0));
		}
	}
	
	/// <summary>
	/// Grows the button by 20% over 0.2 seconds, shrinks it back over another 0.2, then sets the
	/// original scale exactly.
	/// </summary>
	private IEnumerator lerpScale(float a)
	{	
		source=transform.localScale;
		target= source*1.2f;
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		while(Time.time < startTime + overTime){
			transform.localScale = Vector3.Lerp(source, target, (Time.time - startTime)/overTime);
			yield return null;
		}
		
		startTime = Time.time;
		while (Time.time < startTime + overTime) {
			transform.localScale = Vector3.Lerp(target, source, (Time.time - startTime) / overTime);
			yield return null;
		}
		transform.localScale = source;
		yield return null;
		lerping=false;
	}
}
