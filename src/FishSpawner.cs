/*
 * Collects spawn, bonus and food points by tag at start. It then runs delayed respawns: fish are
 * hidden in place and restored at a given position, while bonuses and food are parked at y 100 and
 * later moved to a random point of their tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishSpawner:MonoBehaviour
{
	/// <summary>
	/// These lists are filled in Start from the tags "spawn", "bonuss" and "foods".
	/// </summary>
	public List<GameObject> spawnl= new List<GameObject>();
	public List<GameObject> spawnb= new List<GameObject>();
	public List<GameObject> spawnf= new List<GameObject>();
	void Start()
	{
		GameObject[] spawns= GameObject.FindGameObjectsWithTag("spawn");
		foreach(GameObject item in spawns)
		{
			spawnl.Add(item);
		}
		GameObject[] spawnbo= GameObject.FindGameObjectsWithTag("bonuss");
		foreach(GameObject item in spawnbo)
		{
			spawnb.Add(item);
		}
		GameObject[] spawnfo= GameObject.FindGameObjectsWithTag("foods");
		foreach(GameObject item in spawnfo)
		{
			spawnf.Add(item);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void SpawnFish(GameObject fish,Vector3 fpos)
	{
		StartCoroutine(spawn(fish,fpos));
	}

	IEnumerator spawn(GameObject fish,Vector3 fpos)
	{
		// The fish is detached, shrunk to zero and made non-colliding, which hides it for the
		// wait.
		fish.transform.parent = null;

		Vector3 pos=fish.transform.position;
		fish.transform.localScale =new Vector3(0,0,0);
		fish.transform.position=pos;
		CapsuleCollider capsule=fish.GetComponent<CapsuleCollider>();
		capsule.enabled=false;
		FishLookAt fla=fish.GetComponent<FishLookAt>();
		// After 4.1 seconds, can and cantime are reset, so FishLookAt waits two more seconds
		// before locking on again.
		yield return new WaitForSeconds(4.1f);
		fla.can=false;
		fla.cantime=Time.time;
		fla.stop=false;
		fish.transform.localScale =fla.StartScale;
		fish.transform.position=fpos;
		capsule.enabled=true;

	}
	public void Spawnbonus(GameObject bonus)
	{
		StartCoroutine(spawnbb(bonus));
	}
	IEnumerator spawnbb(GameObject bonus)
	{
		SphereCollider sphere=bonus.GetComponent<SphereCollider>();
		sphere.enabled=false;
		Animator anim=bonus.GetComponent<Animator>();
		
		// The bonus moves its parent, not itself, so the whole parent hierarchy is parked and
		// restored.
		Vector3 pos=bonus.transform.parent.position;
		pos.y=100;
		bonus.transform.parent.position=pos;
		yield return new WaitForSeconds(5.0f);
		sphere.enabled=true;
		anim.SetInteger("collect",-1);
		// Random.Range with int bounds excludes the upper bound, so r is 0 to Count-1. An empty
		// list makes the index fail.
		int r=UnityEngine.Random.Range(0,spawnb.Count);
		bonus.transform.parent.position=spawnb[r].transform.position;
	}
	public void Spawnfood(GameObject food)
	{
		StartCoroutine(spawnff(food));
	}
	IEnumerator spawnff(GameObject food)
	{
		Rigidbody body=food.GetComponent<Rigidbody>();
		// Kinematic mode keeps the food from falling while it is parked at y 100 during the
		// 5-second wait.
		body.isKinematic=true;
		SphereCollider sphere=food.GetComponent<SphereCollider>();
		sphere.enabled=false;
		Vector3 pos=food.transform.position;
		pos.y=100;
		food.transform.position=pos;
		yield return new WaitForSeconds(5.0f);
		sphere.enabled=true;
		body.isKinematic=false;
		int r=UnityEngine.Random.Range(0,spawnf.Count);
		food.transform.position=spawnf[r].transform.position;
	}
}
