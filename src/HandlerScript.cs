/*
 * Spawns the level's ambient content with two self-restarting coroutines: food every 10 seconds,
 * and a random fish every 2 seconds after a first wait of 6 seconds. MoveScript stores the
 * player's fish in fish.
 */
using UnityEngine;
using System.Collections;

public class HandlerScript : MonoBehaviour 
{

	float waitTime = 6f;

	public GameObject foodobj;
	public GameObject smallobj;
	public GameObject mediumboj;
	public GameObject bigobj;
	public GameObject sharkobj;
    GameObject fishy;
	public GameObject fish;
	// Use this for initialization
	void Start () 
	{

		StartCoroutine (food(1));
		StartCoroutine (fishes(1));
	}
	IEnumerator food(float a)
	{
		yield return new WaitForSeconds (10);
		// Food drops at x 2.6 and height 24, at a random z from -4 to 10.
		int Rz = Random.Range(-4, 11);
		Instantiate(foodobj, new Vector3(2.6f, 24f, Rz), transform.rotation);

		StartCoroutine (food (1));
	}
	IEnumerator fishes(float a)
	{
		yield return new WaitForSeconds (waitTime);
		waitTime = 2f;
		// R from 1 to 4 picks a stage with equal odds; Rd of 1 or 2 spawns the fish at z -8 or z
		// 15.
		int R = Random.Range(1, 5);
		int Ry = Random.Range(16, 23);
		int Rd = Random.Range (1, 3);
		switch(R)
		{
		case 1:
			fishy = smallobj;
			break;
		case 2:
			fishy = mediumboj;
			break;
		case 3:
			fishy = bigobj;
			break;
		case 4:
			fishy = sharkobj;
			break;
		}
		float zz;
		if(Rd==1)
		{
			zz=-8;
		}
		else
		{
			zz = 15;
		}
			if (fishy!=null) 
			{
				Instantiate(fishy, new Vector3(2.6f, Ry, zz), transform.rotation);
			}
		StartCoroutine (fishes (1));
	}

}
