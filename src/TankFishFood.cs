/*
 * Sinks a food pellet at downSpeed until it is eaten; below minY it shrinks away over 0.5 seconds,
 * and when destroyed it removes itself from TankHandler's foodList.
 */
using UnityEngine;
using System.Collections;

public class TankFishFood : MonoBehaviour {

	/// <summary>
	/// While true, Update stops moving the pellet.
	/// </summary>
	public bool eaten;
	public int foodType;
	private float minY = 16.7f;
	public float downSpeed = 3;
	private bool destroyOnce;
	void Update () 
	{
		if(eaten == false)
		{
			Vector3 pos = transform.position;
			pos.y -= downSpeed * Time.deltaTime;
			// destroyOnce keeps the shrink coroutine from starting again on every frame spent
			// below minY.
			if(pos.y < minY && destroyOnce == false)
			{
				destroyOnce = true;
				StartCoroutine(shirnkDestroy());
			}
			transform.position = pos;
		}
	}

	IEnumerator shirnkDestroy()
	{
		float time = Time.time;
		float place = 0;
		Vector3 startScale = transform.localScale;
		while(place < 1)
		{
			place = (Time.time - time) / 0.5f;
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, place);
			yield return true;
		}
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
		if(TankHandler.instance != null)
		{
			if(TankHandler.instance.foodList.Contains(this.gameObject))
				TankHandler.instance.foodList.Remove(this.gameObject);
		}
	}
}
