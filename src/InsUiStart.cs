/*
 * Reparents this object under "Canvas", keeping its local position, rotation and scale.
 */
using UnityEngine;

public class InsUiStart:MonoBehaviour
{
	void Start()
	{
		var canvas= GameObject.Find("Canvas");
		this.gameObject.transform.SetParent(canvas.transform, false);
	}
}
