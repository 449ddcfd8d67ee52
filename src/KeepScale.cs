/*
 * Records the object's starting local scale and restores it every two seconds whenever anything
 * has changed it.
 */
using UnityEngine;
using System.Collections;

public class KeepScale : MonoBehaviour {
	Vector3 scale;
	// Use this for initialization
	void Start ()
	{
		scale = transform.localScale;
		StartCoroutine (scaling (0));
	}
	IEnumerator scaling(int i)
	{
		if (transform.localScale != scale) 
		{
			transform.localScale = scale;
		}
		yield return new WaitForSeconds (2);
		StartCoroutine (scaling (0));
		
	}
}
