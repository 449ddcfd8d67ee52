/*
 * Holds a fish's stage, size and score and runs its life cycle. A once-per-second coroutine
 * applies pending deaths, spawn protection and growth, and moves the player's fish to the next
 * stage at size 20. Collisions with food or other fish only set canGrow or kill one side, so
 * growth lands on the next tick. Only the fish with ismine set writes score and counters to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GrowScript : MonoBehaviour 
{
	public bool isStatic;

	public int size;
	public bool smallFish;
	public bool mediumFish;
	public bool bigFish;
	public bool shark;
	public bool canGrow;
	Vector3 smallGrow;
	Vector3 BigGrow;
	public GameObject smallobj;
	public GameObject mediumobj;
	public GameObject bigobj;
	public GameObject sharkobj;
	public bool killed;
	public bool proof;
	float spawntime;
	public float sharkHealth;
	public int score;
	public bool ismine;
	Audio sounds;
	bool gotFood;
	bool dead;

	// Use this for initialization
	void Start () 
	{
		sharkHealth = 0;
		spawntime = Time.time;
		smallobj = GameObject.Find ("smallfishs");
		mediumobj = GameObject.Find ("MediumFishs");
		bigobj = GameObject.Find ("lightfishs");
		sharkobj = GameObject.Find ("BigFishs");
		// Any fish created after the first three seconds of the level is treated as non-static,
		// whatever its Inspector value.
		if (Time.timeSinceLevelLoad > 3) 
		{
			isStatic = false;
		}
		smallGrow = new Vector3(0.0075f,0.0075f,0.0075f);
		BigGrow =new Vector3(0.01f,0.01f,0.01f);
		// Static fish never start sizeCheck, so they never grow or evolve; for the others, the
		// saved score is loaded now and shown after 1.5 s.
		if (!isStatic) 
		{
			score = PlayerPrefs.GetInt ("score");
			StartCoroutine (sizeCheck (0));
			Invoke ("setscore",1.5f);
		}
		
	}
	void setscore()
	{
		// Only the player's fish fetches the Audio component, so every other fish keeps sounds
		// null and skips the sound calls.
		if (ismine) 
		{
			GameObject audioObj = GameObject.Find ("AudioObj");
			sounds = audioObj.GetComponent<Audio>();
			GameObject[] inttexts = GameObject.FindGameObjectsWithTag ("uiscore");
			foreach (GameObject inttext in inttexts) {
				TextMesh txt = inttext.GetComponent<TextMesh> ();
				if (txt != null) 
				{
					txt.text = ""+score;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while proof is set or after the first call. For the player's non-static fish it
	/// spawns a small fish at x 2.6, y 16–22 and z -4–10 as a respawn. killed is cleared even when
	/// the death is blocked, so a blocked kill is not retried.
	/// </summary>
	public void die()
	{
		if (!proof && !dead)
		{
			dead = true;
			int Rz = Random.Range(-4, 11);
			int Ry = Random.Range(16, 23);
			if (ismine && !isStatic)
			{
				smallobj = GameObject.Find ("smallfishs");
				Instantiate(smallobj, new Vector3(2.6f, Ry, Rz), transform.rotation);
			}
			if (sounds != null) 
			{
				sounds.eaten ();
			}
			Destroy (gameObject);

		}
		killed = false;
	}
	IEnumerator sizeCheck(float a)
	{

		// sharkHealth only rises when a shark eats a small fish, so the eleventh such meal ends
		// the shark on the next tick.
		if (sharkHealth > 10) {
			killed = true;
		
		}
		if (killed) {
			die ();
			killed = false;
		}
		// The player's small fish is protected for two seconds after spawning, except within the
		// first 2.5 s of the level.
		if (ismine) 
		{
			if (smallFish && Time.time - spawntime < 2 && Time.timeSinceLevelLoad > 2.5) {
				proof = true;
			} else {
				proof = false;
			}
		}
//growing
		if (canGrow) 
		{
			// Each growth step adds 2 to both size and score, so a fish starting at size 0 needs
			// ten meals to reach the evolve threshold of 20.
			if (ismine) {
				score += 2;
				PlayerPrefs.SetInt ("score", score);
				GameObject[] texts = GameObject.FindGameObjectsWithTag ("uiscore");
				foreach (GameObject text in texts) {
					TextMesh txt = text.GetComponent<TextMesh> ();
					if (txt != null) {
						txt.text = "" + score;
					}
				}
			}
			size += 2;
			canGrow = false;
			// Medium, big and shark fish scale up by 0.01 per axis on each step, small fish by
			// 0.0075.
			if (mediumFish||shark||bigFish) 
			{
				Vector3 locs = transform.localScale;
				locs += BigGrow;
				transform.localScale = locs;
			} 
			else
			{
				Vector3 locs = transform.localScale;
				locs += smallGrow;
				transform.localScale = locs;
			}

			
		}
//evolving
		if (size >= 20 && ismine && !isStatic)  
		{ 
			// The fish is replaced by a copy of the next stage's scene object at the same pose;
			// the shark has no next stage and keeps its object.
			if (smallFish) {
				Instantiate (mediumobj,transform.position,transform.rotation);
				Destroy (gameObject);
			}
			if (mediumFish) {
				Instantiate (bigobj,transform.position,transform.rotation);
				Destroy (gameObject);
			}
			if (bigFish) {
				Instantiate (sharkobj,transform.position,transform.rotation);
				Destroy (gameObject);
			}

		}
		// Restarting itself after one second turns this coroutine into a loop that runs until the
		// object is destroyed.
		yield return new WaitForSeconds (1);
		StartCoroutine (sizeCheck (0));
	}
	void OnCollisionEnter(Collision collider)
	{
		// Any fish eats the food it touches, but only the player's fish plays a sound and counts
		// the meal in foodN.
		if (collider.gameObject.tag == "fishfood") {
			if (ismine) {
				if (sounds != null) {
					sounds.collect ();
				}
				int foodN = PlayerPrefs.GetInt ("foodN");
				foodN++;
				PlayerPrefs.SetInt ("foodN",foodN);
			}
			Destroy (collider.gameObject);
			canGrow = true;
		}
//eat other fishes
//by size
		if (collider.gameObject.tag == "fish")
		{
			// Within a stage the larger size wins, and a tie kills the fish with the greater z (a
			// tie between small fish does nothing). A higher stage kills any lower one unless
			// proof protects it. Both fish run this handler, so each collision is judged from both
			// sides.
			GrowScript cgs = collider.gameObject.GetComponent<GrowScript>(); 
			if (smallFish && cgs.smallFish) 
			{
				if (size > cgs.size) 
				{
					cgs.killed = true;
					cgs.die ();
					canGrow = true;
					if (sounds != null) {
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
				if (size < cgs.size) 
				{
					killed = true;
					die ();
				}

			}
//beside size
			if (mediumFish)
			{
				if (cgs.mediumFish)
				{
					if (size > cgs.size) 
					{ 
						cgs.killed = true;
						cgs.die ();
						canGrow = true;
						if (sounds != null) {
							sounds.eaten ();
						}
						if (ismine && !isStatic) {
							int fishN = PlayerPrefs.GetInt ("fishN");
							fishN++;
							PlayerPrefs.SetInt ("fishN",fishN);
						}
					}
					if (size < cgs.size) 
					{ 
						killed = true;
						die ();
					}
					if (size == cgs.size) 
					{ 

						if (transform.position.z > collider.transform.position.z) {
							killed = true;
							die ();
						}
					}
					
				}
				if (cgs.smallFish)
				{
					 
				cgs.killed = true;
				canGrow=true;
					cgs.die ();
					if (sounds != null) {
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
			}
			if (bigFish)
			{
				if (cgs.bigFish)
				{
					if (size > cgs.size) 
					{ 
						cgs.killed = true;
						cgs.die ();
						canGrow = true;
						if (sounds != null) {
							sounds.eaten ();
						}
						if (ismine && !isStatic) {
							int fishN = PlayerPrefs.GetInt ("fishN");
							fishN++;
							PlayerPrefs.SetInt ("fishN",fishN);
						}
					}
					if (size < cgs.size) 
					{ 
						killed = true;
						die ();
					}
					if (size == cgs.size) 
					{ 

						if (transform.position.z > collider.transform.position.z) {
							killed = true;
							die ();
						}
					}
				
				}
				if (cgs.mediumFish) 
				{
					cgs.killed = true;
					canGrow=true;
					cgs.die ();
					if (sounds != null) 
					{
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}

				}
				if (cgs.smallFish) 
				{
					cgs.killed = true;
					canGrow=true;
					cgs.die ();
					if (sounds != null) 
					{
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
			}
			if (shark) 
			{
				if (cgs.shark)
				{
					if (size > cgs.size) 
					{ 
						cgs.killed = true;
						cgs.die ();
						canGrow = true;
						if (sounds != null) {
							sounds.eaten ();
						}
						if (ismine && !isStatic) {
							int fishN = PlayerPrefs.GetInt ("fishN");
							fishN++;
							PlayerPrefs.SetInt ("fishN",fishN);
						}
					}
					if (size < cgs.size) 
					{ 
						killed = true;
						die ();
					}
					if (size == cgs.size) 
					{ 

						if (transform.position.z > collider.transform.position.z) {
							killed = true;
							die ();
						}
					}

				}
				if (cgs.bigFish)
				{
					cgs.killed = true;
					canGrow=true;
					cgs.die ();
					if (sounds != null) {
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
				if (cgs.mediumFish)
				{
					cgs.killed = true;
					canGrow=true;
					cgs.die ();
					if (sounds != null) {
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
				if (cgs.smallFish)
				{
					cgs.killed = true;
					canGrow=true;
					// Only small fish add to sharkHealth, and the shark dies once the count passes
					// ten.
					sharkHealth++;
					cgs.die ();
					if (sounds != null) {
						sounds.eaten ();
					}
					if (ismine && !isStatic) {
						int fishN = PlayerPrefs.GetInt ("fishN");
						fishN++;
						PlayerPrefs.SetInt ("fishN",fishN);
					}
				}
			}
		}
	}

}
