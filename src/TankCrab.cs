/*
 * Moves a crab along z at constant speed with its height fixed, reversing direction on leftedge
 * and rightedge and starting the MoveMe coroutine of any coin it touches.
 */
using UnityEngine;

public class TankCrab : MonoBehaviour {

	public float Speed;
	private float speed;
	private float miny = 15.31f;
	// Use this for initialization
	void Start () {
		speed = Speed;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		pos.z += speed * Time.deltaTime;
		
		
		// Any y other than miny is reset, so the crab stays on one floor line.
		if(pos.y < miny || pos.y > miny)
			pos.y = miny;
		
		transform.position = pos;
	}
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "leftedge")
		{
			speed = Speed;
		}
		if(col.gameObject.tag == "rightedge")
		{
			speed = -Speed;
		}
		if(col.gameObject.tag == "coins")
		{
			CurrencyClick obj = col.gameObject.GetComponent<CurrencyClick>();
			obj.StartCoroutine(obj.MoveMe());
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "coins")
		{
			CurrencyClick obj = col.gameObject.GetComponent<CurrencyClick>();
			obj.StartCoroutine(obj.MoveMe());
		}
	}
}
