using UnityEngine;

public class JellyFish:MonoBehaviour
{
	public float up;
	public float down;
	public float speed;
	private bool dup;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		Vector3 pos=transform.position;
		if(dup)
		{
			pos.y+=speed*Time.deltaTime;
		}else
		{
			pos.y-=speed*Time.deltaTime;
		}
		if(pos.y>up)
		{
			dup=false;
		}
		if(pos.y<down)
		{
			dup=true;
		}
		transform.position=pos;
	}
}
