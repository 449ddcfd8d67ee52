/*
 * Displays an item count in a TextMesh, refreshed every second. Offline it shows the grandparent
 * UIVoids' mineN; online it adds OnlineUV's mineN to the stored "bm" or "bh" value, chosen by
 * isMine.
 */
using UnityEngine;
using System.Collections;

public class mineNumber : MonoBehaviour {
	UIVoids ui;
	OnlineUV ov;
	TextMesh txt;
	public bool online;
	public bool isMine;
	int bh;
	// Use this for initialization
	void Start () {
		txt = gameObject.GetComponent<TextMesh> ();
		if (!online) {
			ui = gameObject.transform.parent.parent.GetComponent<UIVoids> ();
		} else {
			ov=gameObject.transform.parent.parent.GetComponent<OnlineUV>();
		}
		StartCoroutine (text(0f));
	}
	IEnumerator text(float f){
		if (isMine) {
			bh=PlayerPrefs.GetInt("bm");
		} else {
			bh=PlayerPrefs.GetInt("bh");		
		}
		yield return new WaitForSeconds(1f);
		if (!online) {
			txt.text = string.Empty + ui.mineN;
		} else {
			int NN=ov.mineN+bh;
			txt.text=string.Empty+NN;
		}
		StartCoroutine (text (0f));
	}
}
