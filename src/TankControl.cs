/*
 * Drives one aquarium fish through feeding, coin dropping and death. On start it adds itself to
 * TankHandler's shared lists by FishSize (0 to smallFishList, 1 to medFishList, 2 to
 * purpleFishList) and starts Invoke timers. SetFeed makes the fish hungry and hands a target from
 * FindPrey to TankMovment; touching a matching target in OnTriggerEnter leads to setEat, which
 * plays the swallow in EatObject and re-arms SetFeed. Update checks the starvation clock each
 * frame and starts DeadAnimation when it runs out. When a royal material is set, setRoyal later
 * swaps the drop and exempts the fish from starving, and OnDestroy undoes Start's registrations.
 */
using UnityEngine;
using System.Collections;

public class TankControl : MonoBehaviour {

	/// <summary>
	/// Selects the tier: 0 eats dropped food, 1 eats size-0 fish and 2 eats size-1 fish; any other
	/// value joins no size list and FindPrey returns no target.
	/// </summary>
	public int FishSize;
	public TankMovment movement;
	public Material healthy;
	public Material sick;
	public Material royal;
	public float royalTime;
	/// <summary>
	/// Prefab spawned by dropCoin; a size-0 fish that has finished growing switches it to
	/// DropObject2 after a meal, and setRoyal switches it to DropObject3.
	/// </summary>
	public GameObject DropObject;
	public GameObject DropObject2;
	public GameObject DropObject3;
	/// <summary>
	/// Interval between drops; only the first drop adds a random 1 to 4 extra seconds.
	/// </summary>
	public float DropTime;
	public float Health;
	/// <summary>
	/// Delay from Start, and from each meal, until SetFeed makes the fish hungry again.
	/// </summary>
	public float FeedTime;
	public float HungerTimeToDie;
	public bool isRoyal;
	private Animator mator;
	public GameObject foodPos1;
	public GameObject foodPos2;
	/// <summary>
	/// False while hungry; OnTriggerEnter only eats, and setDeath only counts hunger, while this is
	/// false.
	/// </summary>
	public bool eated = true;
	private bool IsDead;
	/// <summary>
	/// Hungry seconds; they stop growing while EnemyIn is set and reset to zero whenever eated is
	/// true.
	/// </summary>
	public float hungryDuration;
	private float minY =16.7f;

	void Start () 
	{
		// Subscribes to the enemy events and, if an enemy is already in, calls the enter handler
		// at once so a fish spawned mid-attack starts in the same state.
		TankHandler.instance.EnemyEnter += EnemyEnter;
		TankHandler.instance.EnemyExit += EnemyExit;
		if(TankHandler.instance.EnemyIn)
			EnemyEnter();
		TankHandler.instance.allFishes.Add(this.gameObject);
		
		switch(FishSize)
		{
		case 0:
			TankHandler.instance.FoodDrop += FoodDrop;
			TankHandler.instance.smallFishList.Add(this.gameObject);
			break;
		case 1:
			TankHandler.instance.medFishList.Add(this.gameObject);
			break;
		case 2:
			TankHandler.instance.purpleFishList.Add(this.gameObject);
			break;
		}
		mator = GetComponentInChildren<Animator>();
		// Random.Range with int arguments excludes the upper bound, so this is 1 to 4 seconds.
		float extraTime = Random.Range(1,5);
		Invoke("dropCoin", DropTime + extraTime);
		if(royal!=null)
		{
			Invoke("setRoyal", royalTime);
			StartCoroutine(checkRoyal());
		}
		Invoke("SetFeed", FeedTime);
	}

	/// <summary>
	/// Spawns the drop at x=3 at the fish's y and z, then reschedules itself every DropTime; the
	/// chain ends once IsDead is set.
	/// </summary>
	private void dropCoin()
	{
		if(!IsDead)
		{
			Instantiate(DropObject, new Vector3(3.5f, transform.position.y, transform.position.z), DropObject.transform.rotation);
			Invoke("dropCoin", DropTime);
		}
	}
	/// <summary>
	/// Sets layer 9, the same layer setEat uses for a fed fish, clears movement.hungryTime and
	/// subscribes to FoodDrop so food drops reach the movement.
	/// </summary>
	private void setRoyal()
	{
		if(!IsDead)
		{
			DropObject = DropObject3;
			GetComponentInChildren<SkinnedMeshRenderer>().material = royal;
			isRoyal = true;
			gameObject.layer = 9;
			movement.hungryTime = false;
			TankHandler.instance.FoodDrop += FoodDrop;
		}
	}

	/// <summary>
	/// Turns the fish hungry with the sick material, eated false and a per-size layer, then picks a
	/// target; a royal size-0 fish skips all of this.
	/// </summary>
	void SetFeed()
	{
		switch(FishSize)
		{
		case 0:
			if(!isRoyal)
			{
				GetComponentInChildren<SkinnedMeshRenderer>().material = sick;
				eated = false;
				gameObject.layer = 12;
				FindPrey();
		
			}
			break;
		case 1:
			gameObject.layer = 14;
			GetComponentInChildren<SkinnedMeshRenderer>().material = sick;
			eated = false;
			FindPrey();
			break;
		case 2:
			gameObject.layer = 15;
			GetComponentInChildren<SkinnedMeshRenderer>().material = sick;
			eated = false;
			FindPrey();
			break;
		}
	}

	/// <summary>
	/// Prunes destroyed entries from the list one tier below, walking backwards so removals never
	/// shift unvisited indices, then picks one at random; with an empty list it passes null to
	/// CalledOnHungry.
	/// </summary>
	public void FindPrey()
	{
		GameObject thisObj = null;
			switch(FishSize)
			{
			case 0:
				if(TankHandler.instance.foodList.Count > 0)
				{
					for(int i = TankHandler.instance.foodList.Count - 1; i >=0 ; i--)
					{
						if(TankHandler.instance.foodList[i] == null)
							TankHandler.instance.foodList.Remove(TankHandler.instance.foodList[i]);
					}
				}
				if(TankHandler.instance.foodList.Count>0)
				{
					// The index stays in range because the upper bound is excluded, e.g. 3 items
					// give 0 to 2.
					int food = Random.Range(0,TankHandler.instance.foodList.Count);
					thisObj = TankHandler.instance.foodList[food];
					
				}
				break;
			case 1:
				if(TankHandler.instance.smallFishList.Count > 0)
				{
					for(int i = TankHandler.instance.smallFishList.Count - 1; i >=0 ; i--)
					{
						if(TankHandler.instance.smallFishList[i] == null)
							TankHandler.instance.smallFishList.Remove(TankHandler.instance.smallFishList[i]);
					}
				}
				
				
				if(TankHandler.instance.smallFishList.Count>0)
				{
					int prey = Random.Range(0,TankHandler.instance.smallFishList.Count);
					thisObj = TankHandler.instance.smallFishList[prey];
				
				}
				break;
			case 2:
				if(TankHandler.instance.medFishList.Count > 0)
				{
					for(int i = TankHandler.instance.medFishList.Count - 1; i >=0 ; i--)
					{
						if(TankHandler.instance.medFishList[i] == null)
							TankHandler.instance.medFishList.Remove(TankHandler.instance.medFishList[i]);
					}
				}
				if(TankHandler.instance.medFishList.Count > 0)
				{
					int food = Random.Range(0,TankHandler.instance.medFishList.Count);
					thisObj = TankHandler.instance.medFishList[food];
				
				}
				break;
		}
		movement.CalledOnHungry(thisObj);
	}
	
	private void FoodDrop(GameObject food)
	{
		movement.foodList.Add(food);
	}

	/// <summary>
	/// Size 0 eats objects tagged fishfood; a larger fish eats a tankfish whose FishSize is exactly
	/// one less, e.g. size 2 eats size 1 but never size 0.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(eated==false)
		{
			if(col.tag == "fishfood" && FishSize == 0)
			{
				setEat(col.gameObject);
			
			}
			if(col.tag == "tankfish" && FishSize > 0)
			{
				TankControl tankfish = col.GetComponent<TankControl>();
				if(tankfish != null)
				{
				if(tankfish.FishSize == FishSize - 1)
				{
					setEat(col.gameObject);
					

				}
				}
			}
		}
	}
	void Update()
	{
		setDeath();
	}
	public void setDeath()
	{
		if(!isRoyal)
		{
			
			if(!TankHandler.instance.EnemyIn && eated == false)
			hungryDuration += Time.deltaTime;
			if(eated == true)
			hungryDuration = 0;
			// The IsDead check keeps DeadAnimation from being started again on later frames.
			if(hungryDuration > HungerTimeToDie && !IsDead)
			{
				StartCoroutine(DeadAnimation());
			}
		}
	}

	/// <summary>
	/// A royal fish ignores the meal and leaves its target alone.
	/// </summary>
	void setEat(GameObject obj)
	{
		if(!isRoyal)
		{
			GetComponentInChildren<SkinnedMeshRenderer>().material = healthy;
			eated = true;
			gameObject.layer = 9;
			StartCoroutine(EatObject(obj));
			Invoke("SetFeed", FeedTime);
		}


	}

	void OnDestroy()
	{
		TankHandler.instance.EnemyEnter -= EnemyEnter;
		TankHandler.instance.EnemyExit -= EnemyExit;
		if(isRoyal)
			TankHandler.instance.FoodDrop -= FoodDrop;
		
		// The Contains checks make removal a no-op when EatObject already took this fish out of a
		// list.
		if(TankHandler.instance.allFishes.Count > 0 && TankHandler.instance.allFishes.Contains(this.gameObject))
			TankHandler.instance.allFishes.Remove(this.gameObject);
		
		switch(FishSize)
		{
		case 0:
			
			TankHandler.instance.FoodDrop -= FoodDrop;
			if(TankHandler.instance.smallFishList.Count > 0 && TankHandler.instance.smallFishList.Contains(this.gameObject))
				TankHandler.instance.smallFishList.Remove(this.gameObject);
			break;
		case 1:
			if(TankHandler.instance.medFishList.Count > 0 && TankHandler.instance.medFishList.Contains(this.gameObject))
				TankHandler.instance.medFishList.Remove(this.gameObject);
			break;
		case 2:
			if(TankHandler.instance.purpleFishList.Count > 0 && TankHandler.instance.purpleFishList.Contains(this.gameObject))
				TankHandler.instance.purpleFishList.Remove(this.gameObject);
			break;
		}
	}
	
	/// <summary>
	/// Polls every 2 seconds until isRoyal is true, then reapplies setRoyal once if the renderer's
	/// shared material is not the royal one.
	/// </summary>
	private IEnumerator checkRoyal(){
		yield return new WaitForSeconds(2f);
		if(isRoyal)
		{
			if(GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial != royal)
				setRoyal();
		}
		else
			StartCoroutine(checkRoyal());
	}

	IEnumerator EatObject(GameObject obj)
	{
		// DestroyFix runs on TankHandler and removes the target after 1.5 seconds even if this
		// coroutine stops; removing it from the shared list keeps other fish from picking it.
		TankHandler.instance.StartCoroutine(TankHandler.instance.DestroyFix(obj));
		switch(FishSize)
		{
		case 0:
			if(TankHandler.instance.foodList.Contains(obj))
				TankHandler.instance.foodList.Remove(obj);
			break;
		case 1:
			if(TankHandler.instance.smallFishList.Contains(obj))
				TankHandler.instance.smallFishList.Remove(obj);
			break;
		case 2:
			if(TankHandler.instance.medFishList.Contains(obj))
				TankHandler.instance.medFishList.Remove(obj);
			break;
		}

		// hungerSpeed is zeroed for the swallow and restored afterwards; dropping the target's
		// SphereCollider stops further trigger hits from it.
		float hungerspeed = movement.hungerSpeed;
		movement.hungerSpeed = 0;
		Destroy(obj.GetComponent<SphereCollider>());
		
		Vector3 startpos = obj.transform.position;
		Vector3 startScale = obj.transform.localScale;
		Vector3 Scale1 = new Vector3(obj.transform.localScale.x/2,obj.transform.localScale.y/2,obj.transform.localScale.z/2);
		mator.SetInteger("eat", 1);
		float startTime = Time.time;
		float place = 0;
		// First phase: over 0.3 seconds the target moves to foodPos1 and halves its scale; the
		// null test ends the loop if the target is destroyed meanwhile.
		while(place < 1 && obj != null)
		{
			place = (Time.time - startTime)/ 0.3f;
			obj.transform.position = Vector3.Lerp(startpos, foodPos1.transform.position, place);
			obj.transform.localScale = Vector3.Lerp(startScale, Scale1, place);
			yield return true;
		}

		float startTime2 = Time.time;
		float place2 = 0;
		// Second phase: over 0.5 seconds it shrinks from half scale to zero while lerping from its
		// current position toward foodPos2, so the approach eases in.
		while(place2 < 1 && obj != null)
		{
			place2 = (Time.time - startTime2)/ 0.5f;
			obj.transform.position = Vector3.Lerp(obj.transform.position, foodPos2.transform.position, place2);
			obj.transform.localScale = Vector3.Lerp(Scale1, Vector3.zero, place2);
			yield return true;
		}
		movement.hungerSpeed = hungerspeed;

		yield return new WaitForEndOfFrame();
		movement.hungryTime = false;
		mator.SetInteger("eat", -1);
		// A size-0 fish grows 0.005 per axis each meal while its x scale is under 0.3, e.g. 0.29
		// becomes 0.295; once grown, meals switch its drop to DropObject2 unless it is royal.
		if(transform.localScale.x < 0.3f && FishSize == 0)
		{
			Vector3 scale = transform.localScale;
			scale.x += 0.005f;
			scale.y += 0.005f;
			scale.z += 0.005f;
			transform.localScale = scale;
		}else if(FishSize == 0 && DropObject != DropObject2 && !isRoyal){
				DropObject = DropObject2;
		}
		if(obj != null)
		Destroy(obj);
	}
	/// <summary>
	/// Over 3 seconds the fish sinks 3 units but not below minY, rolls toward z=90 during the first
	/// second, shrinks to zero in the last third, then is destroyed; setting IsDead first stops
	/// dropCoin and setDeath.
	/// </summary>
	public IEnumerator DeadAnimation()
	{
		IsDead = true;
		movement.isDead = true;
		float startTime = Time.time;
		float place = 0;
		Vector3 startpos = transform.position;
		Vector3 wantedpos = startpos;
		wantedpos.y -= 3;
		if(wantedpos.y < minY)
			wantedpos.y = minY;
		Vector3 targetrot = transform.eulerAngles;
		targetrot.z = 90;
		while(place < 1)
		{
			float place2 = place * 3;
			if(place2 < 1)
				transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, targetrot, place2);
			place = (Time.time - startTime) / 3;
			transform.position = Vector3.Lerp(startpos,
			                                  wantedpos, place);
			if(place > 0.66f)
				transform.localScale = Vector3.Lerp(transform.localScale,Vector3.zero, (place-0.66f) * 3);
			yield return true;
		}
		Destroy(gameObject);
	}
	
	private void EnemyEnter()
	{
	}
	private void EnemyExit()
	{
	}
}
