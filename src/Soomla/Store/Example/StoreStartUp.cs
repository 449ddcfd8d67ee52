/*
 * Store bridge for SOOMLA that lasts across scenes: on start it loads MainMenu, survives scene
 * changes, subscribes to the initialization and restore events, and initializes the store with
 * ExampleAssets. Button wrappers call its buy methods, each of which buys one fixed item ID, and
 * its take methods remove one unit of an item. While level 1 is loaded, Update copies the balance
 * of item sb into b every frame, and ShopVoidHandler reads b to add to the score.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example
{
	public class StoreStartUp : MonoBehaviour {

		
		/// <summary>
		/// These public IDs are serialized, so values set in the Inspector replace these defaults;
		/// the buy and take methods use literal IDs instead, and only sb feeds Update.
		/// </summary>
		public string sa = "1000.candys";
		public string sb = "5000.ff";
		public string sc = "3900.candys";
		public string sd = "5600.candys";
		public string se = "7500.candys";
		
		int once = 0;
		bool getsugar = false;
		public float totTime;
		
		public float secTime = 2;

		public int sugarcurrency;
		
		public int noadsvalue;

		public int a;
		public int b;
		public int c;
		public int d;
		
		public int e;

		void Start () {
			Application.LoadLevel ("MainMenu");
			DontDestroyOnLoad(transform.gameObject);
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreIntitialized;
			StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
			SoomlaStore.Initialize(new ExampleAssets());
			
		}
		
		public void onSoomlaStoreIntitialized (){
			
		}
		
		public void OnRestoreTransactionsFinished (bool success) {
			Debug.Log ("success " + success);
		}
		
		
		/// <summary>
		/// getsugar is true only for scene index 1; loading any other scene stops the balance
		/// polling.
		/// </summary>
		void OnLevelWasLoaded (int level) {
			if (level == 1) {
				
				getsugar = true;
				}else {
				getsugar = false;
				}
			
			
		}
		
		
		
		void Update () {

			if (getsugar) {

				b = (int)StoreInventory.GetItemBalance(sb);
				noadsvalue = (int)StoreInventory.GetItemBalance("no_ads");
				}
			
			if (Time.timeSinceLevelLoad > totTime && getsugar) {
				totTime = Time.timeSinceLevelLoad + secTime;
			}
		}
		
		
		
		
		
		
		
		
		
		
		
		public void buy1000sugar () {
			StoreInventory.BuyItem ("1000.candys");
			
			
			
		}
		
		public void buy5000asugar () {
			
			StoreInventory.BuyItem ("5000.ff");
			
		}
		
		public void buy10000sugar () {
			
			StoreInventory.BuyItem ("3900.candys");
			
		}
		
		public void buy50000sugar () {
			
			StoreInventory.BuyItem ("5600.candys");
			
		}

		public void buy7500sugar () {
			
			StoreInventory.BuyItem ("7500.candys");
			
		}

		public void take (int sugar){
			StoreInventory.TakeItem ("1_sugar", 1);
		}
		
		public void takea (){
			StoreInventory.TakeItem ("1000.candys", 1);
		}
		
		public void takeb (){
			StoreInventory.TakeItem ("5000.ff", 1);
		}
		
		public void takec (){
			StoreInventory.TakeItem ("3600.candys", 1);
		}
		
		public void taked (){
			StoreInventory.TakeItem ("5600.candys", 1);
		}

		public void takee (){
			StoreInventory.TakeItem ("7500.candys", 1);
		}
		public void noads () {
			StoreInventory.BuyItem ("no_ads");
		}
		
		public void restore () {
			SoomlaStore.RestoreTransactions ();
		}
		
		
		
		
		
		
	}
}
