using UnityEngine;


namespace Soomla.Store.Example
{
	public class noAdsButtonScript : MonoBehaviour {
		public bool restore = false;
		public bool noads = false;
		GameObject voids;
		global::Audio aa;
		ShopVoidHandler svh;
		// Use this for initialization
		void Start () {
			GameObject o=GameObject.Find("AudioObj");
			aa = o.GetComponent<global::Audio>();
			voids=GameObject.Find("ShopVoidHandler");
			svh=voids.GetComponent<ShopVoidHandler>();
		}

		void OnMouseDown(){
			aa.click();
			if(noads){
				svh.noads();
			}
			if(restore){
				svh.restore();
			}
		}
	}
}
