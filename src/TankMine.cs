/*
 * Grows a mine in over 0.6 seconds and arms it after 0.7 seconds. Once armed, touching an object
 * tagged Oplayer deals it 99999 damage, touching a fish starts its death, and the mine explodes.
 * Each destroyed mine schedules a replacement through CreateMines.
 */
using UnityEngine;
using System.Collections;

public class TankMine : MonoBehaviour {

	private bool armed;
	public GameObject exp;
	private int clicks = 10;
	void Start () 
	{
		Invoke("set", 0.7f);
		
		StartCoroutine(scaleSize());
	}
	
	private IEnumerator scaleSize()
	{
		Vector3 startSize = transform.localScale;
		float place = 0;
		float time = Time.time;
		while(place < 1)
		{
			place = (Time.time - time) / 0.6f;
			transform.localScale = Vector3.Lerp(Vector3.zero, startSize, place);
			yield return true;
		}
		transform.localScale = startSize;
	}
	private void set()
	{
		armed = true;
	}
	
	void OnMouseDown()
	{
		TankHandler.instance.clickedCoin = true;
		clicks--;
		// clicks starts at 10 and the test is below zero, so the 11th click detonates it.
		if(clicks < 0)
		{
			Instantiate(exp, transform.position, exp.transform.rotation);
			Destroy(this.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collider)
	{
		if(armed == true)
		{
			
			if(collider.gameObject.tag == "Oplayer")
			{
				TankAttackerController attacker = collider.gameObject.GetComponent<TankAttackerController>();
				attacker.ReduceHealth(99999);
			}
			else
			{
		
			TankControl animalGetAtt = collider.gameObject.GetComponent<TankControl>();
			if(animalGetAtt != null)
				animalGetAtt.StartCoroutine(animalGetAtt.DeadAnimation());
			}
			Instantiate(exp, transform.position, exp.transform.rotation);
			Destroy(this.gameObject);
		}
	}
	
	void OnDestroy()
	{
		if(TankHandler.instance != null)
		{
			TankHandler.instance.StartCoroutine(TankHandler.instance.CreateMines());
		}
	}
}
