/*
 * Respawns food through FishSpawner. setback runs spawn directly when ifmine is set; otherwise it
 * sends spawn over the server to all clients so each one hides and repositions the food.
 */
using UnityEngine;

public class FoodScript:Photon.MonoBehaviour
{
	private FishSpawner fishsp;
	private float starttime;
	public bool ifmine;
	// Use this for initialization
	void Start ()
	{
		fishsp=GameObject.Find("OnlineHandler").GetComponent<FishSpawner>();
		starttime=Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time-starttime>15)
		{
		}

	}

	public void setback()
	{
		starttime=Time.time;
		if(!ifmine)
			photonView.RPC("spawn",PhotonTargets.AllViaServer);
		else
		{
			spawn();
		}

	}

	[PunRPC]
	public void spawn()
	{
		starttime=Time.time;
		fishsp.Spawnfood(this.gameObject);
	}
}
