/*
 * Shop buttons forward to a persistent StoreStartUp found by name, and the same component turns
 * store state into saved progress. Purchase calls do nothing until the first Update has found
 * StoreObj and set ready. Each frame it copies the no-ads result into PlayerPrefs. Whenever
 * StoreStartUp reports a positive balance b, it removes one unit of that item and adds 5000 to the
 * saved score.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example {
	public class ShopVoidHandler : MonoBehaviour {
		
		float starttime;
		int startonce;

		public GameObject  StoreObj;
		StoreStartUp ssu;

		bool ready;
		public int newscore;
		Audio sounds;
		int noadscheck;
		public GameObject noadsobj;
		
		// Use this for initialization
		void Start () {

			noadscheck = PlayerPrefs.GetInt ("noads");
			starttime = Time.time;
			GameObject audioObj = GameObject.Find ("AudioObj");
			sounds = audioObj.GetComponent<Audio>();

		}
		
		
		// Update is called once per frame
		void Update () {

			if (Time.time - starttime> -1 && startonce ==0){
				startonce =1;
				ready =true;
				StoreObj = GameObject.Find ("StoreObj");
				ssu = StoreObj.GetComponent<StoreStartUp>();
			}



			if (noadscheck == 0 && ssu.noadsvalue > 0) {
				PlayerPrefs.SetInt ("noads", 1);
				noadscheck = PlayerPrefs.GetInt ("noads");
				Debug.Log ("noads succses purchase");
			}

			// Only StoreStartUp's own Update refreshes b, so each pass here takes one unit and
			// adds 5000 points; for example, a saved score of 120 becomes 5120.
			if (ssu.b > 0) {
				ssu.takeb ();
				int sugaramt = 5000;
				
				int xpScore = PlayerPrefs.GetInt ("score");
				
				newscore = xpScore + sugaramt;
				PlayerPrefs.SetInt ("score", newscore);
			}





		}

		public void buy1000sugar () {

				if (ready){
				ssu.buy1000sugar ();
				}
		}
		
		public void buy5000sugar () {
						if (ready ){
				sounds.click();
			ssu.buy5000asugar ();
			}

		}
		
		public void buy10000sugar () {
						if (ready){
			ssu.buy10000sugar ();
			}
		}
		
		public void buy50000sugar () {

						if (ready){
			ssu.buy50000sugar ();
			}

		}

		public void buy7500sugar () {
			
			if (ready){
				ssu.buy7500sugar ();
			}
			
		}
		public void noads () {
			if (ready){
				ssu.noads ();
			}
		}

		public void restore () {
			if (ready){
				ssu.restore ();
			}
		}

		public void InsNoads () {
			GameObject audioObj = GameObject.Find ("AudioObj");
			Audio sounds = audioObj.GetComponent<Audio>();
			sounds.click();
			Instantiate (noadsobj, noadsobj.transform.position, noadsobj.transform.rotation);
		}
	}
}
