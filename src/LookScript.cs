using UnityEngine;
public class LookScript:MonoBehaviour
{
	public LookScript()
	{
	}

	void Update()
	{
		GameObject Me=GameObject.FindGameObjectWithTag("Ome");
		if(Me!=null)
		{
			transform.rotation=Me.transform.rotation;
		}
	}
}
