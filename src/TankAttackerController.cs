/*
 * Drives a predator in the tank: it swims forward in a fixed x plane while turning toward a
 * randomly chosen fish from TankHandler's list, eats fish it collides with, and dies after enough
 * clicks. Speed ramps between slowSpeed and fastSpeed in coroutines keyed on canEat: eating clears
 * canEat and slows it, then DelayCanEat restores canEat and speeds it back up. searchTarget runs
 * after each meal and whenever no target is set, pruning destroyed entries first. Death notifies
 * TankHandler and plays a sink-and-shrink before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class TankAttackerController : MonoBehaviour {
	GameObject Target;
	public float speed;
	float hungerSaveSpeed;
	public float Health=100;
	/// <summary>
	/// Lowest y the death animation may sink to.
	/// </summary>
	float minY=16.7f;
	bool IsDead;
	public float rotSpeed=2000;
	public GameObject foodPos1;
	public GameObject foodPos2;
	public float slowSpeed = 0.02f;
	public float fastSpeed = 0.3f;
	public float speedAdd = 0.5f;
	public Animator mator;
	bool canEat=true;
	/// <summary>
	/// Stops more than one searchTarget from being scheduled while Target is null.
	/// </summary>
	bool searchfood=false;
	// Use this for initialization
	void Start () {
		speed = fastSpeed;

	}
	
	// Update is called once per frame
	void Update () {
		if (!IsDead) {
			moveNormal ();
		}
	}
	void moveNormal(){

		if (Target != null) {
			lerpRot (Target.transform);
		} else {
			if(!searchfood){
				searchfood=true;
				Invoke ("searchTarget", 0.3f);
			}
		}

			transform.Translate (Vector3.forward * speed * Time.deltaTime);
			Vector3 position=transform.position;
			// Pins x to 3 every frame so the predator stays in one vertical plane, however it
			// turns toward the target.
			if(position.x!=3){
				position.x=3;
			}
			transform.position=position;
	}
	void searchTarget(){
		searchfood = false;
		System.Collections.Generic.List<GameObject> allfood =new System.Collections.Generic.List<GameObject>();

		if (TankHandler.instance.allFishes.Count > 0)
		{
			// Walks backwards so removing a destroyed entry does not shift entries not yet
			// checked, and the random pick below skips destroyed fish.
			for (int i = TankHandler.instance.allFishes.Count-1; i >= 0; i--) {
					if (TankHandler.instance.allFishes[i] == null)
					{
						TankHandler.instance.allFishes.Remove(TankHandler.instance.allFishes[i]);
					}
			}
			if (TankHandler.instance.allFishes.Count > 0)
			{
					int randomFish = Random.Range(0, TankHandler.instance.allFishes.Count);
					Target = TankHandler.instance.allFishes[randomFish];
					StartCoroutine (fastSpeedset ());
			}
		}
		else
		{
			// An empty list halts the predator by setting its speed to zero.
			Debug.LogError("No Fishes Left");
			speed=0;
		}
	}
	IEnumerator slowSpeedset(){
		// Decelerates by speedAdd per second while canEat stays false, then clamps. E.g. from 0.3
		// at 0.5 per second it reaches 0.02 in about 0.56 s.
		while (speed > slowSpeed && !canEat) {
			speed-=speedAdd*Time.deltaTime;
			yield return true;		
		}
		if (speed < slowSpeed) {
			speed=slowSpeed;
		}
	}
	IEnumerator fastSpeedset(){
		// Mirrors slowSpeedset: accelerates while canEat holds, so it stops early if a new meal
		// starts.
		while (speed < fastSpeed && canEat ) {
			speed+=speedAdd *Time.deltaTime;
			yield return true;		
		}
		if (speed > fastSpeed) {
			speed=fastSpeed;
		}

	}

	IEnumerator EatObject(GameObject obj){
		StartCoroutine (slowSpeedset ());
		TankHandler.instance.StartCoroutine (TankHandler.instance.DestroyFix (obj));
		// Removes the fish from its size list (0, 1 or 2) and from allFishes so searchTarget will
		// not pick it again.
		int FishSize = obj.GetComponent<TankControl>().FishSize;
		switch (FishSize) {
		case 0:
			if (TankHandler.instance.smallFishList.Contains (obj)) {
				TankHandler.instance.smallFishList.Remove (obj);
			}
			break;
		case 1:
			if (TankHandler.instance.medFishList.Contains (obj)) {
				TankHandler.instance.medFishList.Remove (obj);
			}
			break;
		case 2:
			if (TankHandler.instance.purpleFishList.Contains (obj)) {
				TankHandler.instance.purpleFishList.Remove (obj);
			}
			break;
		}
		if (TankHandler.instance.allFishes.Contains (obj)) {
			TankHandler.instance.allFishes.Remove (obj);
		}
		hungerSaveSpeed=rotSpeed;
		// Removing the sphere collider keeps the fish from raising more collisions while it is
		// swallowed.
		Destroy (obj.GetComponent<SphereCollider> ());
		Vector3 startpos=obj.transform.position;
		Vector3 startScale=obj.transform.localScale;
		Vector3 Scale1=new Vector3(obj.transform.localScale.x/2, obj.transform.localScale.y/2, obj.transform.localScale.z/2);
		mator.SetInteger("eat",1);
		float startTime=Time.time;
		float place=0;
		// The first phase lasts 0.3 s, moving the fish to foodPos1 and halving its scale. The
		// second phase lasts 0.5 s, moving it toward foodPos2 and shrinking it to zero.
		while (place <1 && obj!=null) {
			place=(Time.time-startTime)/0.3f;
			obj.transform.position=Vector3.Lerp(startpos, foodPos1.transform.position, place);
			obj.transform.localScale=Vector3.Lerp(startScale, Scale1, place);
			yield return true;		
		}
		float startTime2=Time.time;
		float place2=0;
		while (place2 <1 && obj!=null) {
			place2=(Time.time-startTime2)/0.5f;
			obj.transform.position=Vector3.Lerp(obj.transform.position, foodPos2.transform.position, place2);
			obj.transform.localScale=Vector3.Lerp(Scale1, Vector3.zero, place2);
			yield return true;		
		}
		// canEat returns 0.7 s later, so collisions in that window are ignored.
		Invoke ("DelayCanEat", 0.7f);
		yield return new WaitForEndOfFrame ();
		mator.SetInteger("eat",-1);

			if (obj != null) {
				Destroy (obj);
			}
		searchTarget ();
	}
	void DelayCanEat(){
		canEat = true;
		StartCoroutine (fastSpeedset ());
	}
	void lerpRot(Transform target){
		if (target != null) {
				Vector3	direction = target.position - transform.position;
				Quaternion rotation = Quaternion.LookRotation (direction);
				transform.rotation = Quaternion.Lerp (transform.rotation, rotation, Time.deltaTime*(rotSpeed/360));
		}
	}
	void OnMouseDown(){
		// The cast applies only to DamageToShark, so a value of 2.7 with weapon level 3 deals 2 *
		// 3 = 6.
		ReduceHealth ((int)TankHandler.instance.DamageToShark * TankHandler.instance.weaponLevel);
	}
	public void ReduceHealth(int Damage){
		Health -= Damage;
		// The IsDead check makes the death notification and animation run once even if later
		// clicks push Health lower.
		if (Health <= 0 && !IsDead) {
			IsDead = true;
			TankHandler.instance.callSharkAttack();
			StartCoroutine (DeadAnimation ());

		}
	}
	IEnumerator DeadAnimation(){
		float startTime=Time.time;
		float place=0;
		Vector3 startpos=transform.position;
		Vector3 wantedpos=startpos;
		wantedpos.y-=3;
		// Sinks 3 units but not below minY; e.g. from y 18 it stops at 16.7 rather than 15.
		if (wantedpos.y < minY) {
			wantedpos.y = minY;		
		}
		Vector3 targetrot=transform.eulerAngles;
		targetrot.z = 90f;
		while (place <1) {
			// Over the 3 s, rotation toward z 90 runs during the first third and shrinking to zero
			// during the last third.
			float place2=place*3;
			if(place2<1){
				transform.eulerAngles=Vector3.Lerp (transform.eulerAngles, targetrot, place2);	
			}
			place=(Time.time-startTime)/3;
			transform.position=Vector3.Lerp(startpos, wantedpos, place);
			if(place>0.66f){
				transform.localScale=Vector3.Lerp(transform.localScale, Vector3.zero, (place-0.66f)*3);
			}
			yield return true;		
		}
		Destroy (this.gameObject);
	}
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "tankfish" && canEat && !IsDead) {
			canEat=false;
			StartCoroutine (EatObject (col.gameObject));
		}
	}
	/// <summary>
	/// Repeats the check while contact lasts, so a fish already touching when canEat returns still
	/// gets eaten.
	/// </summary>
	void OnCollisionStay(Collision col){
		if (canEat && !IsDead) {
			if (col.gameObject.tag == "tankfish" && canEat) {
				canEat=false;
				StartCoroutine (EatObject (col.gameObject));
			}
		}

	}
}
