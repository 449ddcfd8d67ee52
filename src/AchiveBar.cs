/*
 * Sizes an achievement progress bar from its paired AchiveText. Half a second after start it
 * copies that text's target and progress, stretches the bar along z, and shifts it so it grows
 * from one end.
 */
using UnityEngine;

public class AchiveBar:MonoBehaviour
{
	public bool food;
	public bool player;
	public bool shark;
	public bool fish;
	public float max;
	public float got;
	public AchiveText info;
	// Use this for initialization
	void Start () {
		Invoke("holdGet",0.5f);
	}

	void holdGet()
	{
		max=info.max;
		got=info.got;
		barsize();
	}

	void barsize()
	{
		Vector3 sca=gameObject.transform.localScale;
		// Scale and offset are both proportional to progress. For example, with max 10 and got 5,
		// the z scale is 0.31 and the offset is 0.276.
		sca.z=((0.6f/max)*got)+0.01f;
		gameObject.transform.localScale=sca;
		Vector3 pos=gameObject.transform.localPosition;
		float d=((0.55f/max)*got)+0.001f;
		pos.z=6.3f-d;
		pos.z=-pos.z;
		gameObject.transform.localPosition=pos;
	}
}
