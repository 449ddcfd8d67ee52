/*
 * Each frame, copies the rotation of an object tagged "Ome" when one exists.
 */
using UnityEngine;
public class LookScript:MonoBehaviour
{
	void Update()
	{
		GameObject Me=GameObject.FindGameObjectWithTag("Ome");
		if(Me!=null)
		{
			transform.rotation=Me.transform.rotation;
		}
	}
}
