/*
 * Menu button that plays the shared click sound on each click, then calls the shop handler's noads
 * or restore routine for whichever flags are set; both can fire on one click.
 */
using UnityEngine;


namespace Soomla.Store.Example
{
	public class noAdsButtonScript : MonoBehaviour {
		public bool restore = false;
		public bool noads = false;
		GameObject voids;
		global::Audio sounds;
		ShopVoidHandler svh;
		// Use this for initialization
		void Start () {
			GameObject audioObj=GameObject.Find("AudioObj");
			sounds = audioObj.GetComponent<global::Audio>();
			voids=GameObject.Find("ShopVoidHandler");
			svh=voids.GetComponent<ShopVoidHandler>();
		}

		void OnMouseDown(){
			sounds.click();
			if(noads){
				svh.noads();
			}
			if(restore){
				svh.restore();
			}
		}
	}
}
