/*
 * Broadcasts this player's name and score over Photon every two seconds and shows everyone's
 * entries in numbered text slots. A player's slot is their rank by Photon ID, not by score.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TopScore : Photon.MonoBehaviour {
	GameObject[] scores;
	GameObject[] names;
	public int score;
	public string name; 
	// Use this for initialization
	void Start () {
		scores = GameObject.FindGameObjectsWithTag ("tops");
		names = GameObject.FindGameObjectsWithTag ("topn" );
		name = PlayerPrefs.GetString("namee");
		Invoke("setscore",2f);

	}

	void setscore()
	{

		PlayerPrefs.SetInt ("tops", score);
        photonView.RPC("recscore", PhotonTargets.All,PhotonNetwork.player.ID, name, score );
		Invoke("setscore",2f);


	}
	[PunRPC]
	public void recscore(int id,string name,int score)
	{
		// pl is one plus the number of players with a lower ID, so IDs 1, 3 and 7 put player 3 in
		// slot 2. The slot digit is read from index 4 of each topn object's name and index 5 of
		// each tops object's name.
		int pl = 1;
		foreach (var item in PhotonNetwork.playerList) {
			if (id > item.ID) {

				pl += 1;

			}
		}
		foreach (var item in names) {
			
			string yy = item.name.Substring(4,1);
			if (yy.Length > 0) {
				int y = Convert.ToInt32 (yy);
				if (pl == y) {
					Text tName = item.GetComponent<Text> ();
					tName.text = "" + name;
				}
			}
		}
		foreach (var item in scores) {
			
		
			string xx = item.name.Substring(5,1);
			int x = Convert.ToInt32(xx);
			if (pl == x) {
				Text tScore = item.GetComponent<Text> ();
				tScore.text = "" + score;
			}
		}
	}
}
