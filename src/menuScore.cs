/*
 * Shows the saved score from PlayerPrefs in this TextMesh, refreshing once per second through a
 * coroutine that restarts itself.
 */
using UnityEngine;
using System.Collections;

public class menuScore : MonoBehaviour {
	TextMesh text;
	// Use this for initialization
	void Start () {
		text=gameObject.GetComponent<TextMesh>();
		StartCoroutine (getscore (0f));
	}
	IEnumerator getscore(float f){
		yield return new WaitForSeconds(1f);
		int i=PlayerPrefs.GetInt ("score");
		text.text = string.Empty + i;
		StartCoroutine (getscore (0f));
	}
}
