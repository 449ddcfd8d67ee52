/*
 * Acts as the tank's hub, reached through the static instance set in Awake: it holds the shared
 * object lists, score, upgrade levels and enemy events. A left click starts ClickCheck, which
 * drops food a frame later unless a clicked object set clickedCoin in the meantime. sharkAttack
 * raises EnemyEnter and spawns the enemy prefab at one of four points; callSharkAttack clears
 * EnemyIn, raises EnemyExit and schedules the next attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TankHandler : MonoBehaviour {

	public event System.Action<GameObject> FoodDrop;
	public int Score;
	public GameObject attacker;
	public Text scoreText;
	public static TankHandler instance;
	public bool EnemyIn;
	public GameObject[] food;
	public event System.Action EnemyEnter;
	public event System.Action EnemyExit;
	public GameObject mine;
	public List<GameObject> allFishes = new List<GameObject>();
	public List<GameObject> foodList = new List<GameObject>();
	public List<GameObject> smallFishList = new List<GameObject>();
	public List<GameObject> medFishList = new List<GameObject>();
	public List<GameObject> purpleFishList = new List<GameObject>();
	public int maxMines = 1;
	public float minesTime = 15;
	public bool clickedCoin;
	public float SharkAttackTime;
	public int maxFood = 1;
	public int foodLevel = 1;
	public int weaponLevel = 1;
	public float DamageToShark = 10;
	private int sharkAttackCount;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		Invoke("sharkAttack", SharkAttackTime);
	
		for(int i = 0 ; i < maxMines; i++)
		{
			StartCoroutine(CreateMines());
		}

	}
	
	void Update()
	{
		// The foodList count caps the pellets present at maxFood; z=7.3 sets the depth used to
		// turn the mouse point into world space.
		if(Input.GetMouseButtonDown(0) && foodList.Count < maxFood)
		{
			Vector3 pos = Input.mousePosition;
			pos.z = 7.3f;
			pos = Camera.main.ScreenToWorldPoint(pos);
			StartCoroutine(ClickCheck(pos));
			
		}
	}

	
	IEnumerator ClickCheck(Vector3 pos)
	{
		// Waiting one frame lets a click handler such as TankMine's OnMouseDown set clickedCoin
		// first, so that click drops no food.
		yield return true;
		if(clickedCoin == false)
		{
			DropFood(foodLevel, pos);
		}
		clickedCoin = false;
	}
	
	public void DropFood(int i, Vector3 pos)
	{
		if(pos.y <= 21.5f && !EnemyIn)
		{
			GameObject newFood = null;
			
			// Each pellet costs its level in score, and food[i - 1] maps levels 1 to 3 onto the
			// array; nothing drops above y=21.5 or while an enemy is in.
			addScore(-i);
			newFood = Instantiate(food[i - 1],pos, transform.rotation);
			foodList.Add(newFood);

		}
	}
	
	public void EnemyArrive()
	{
		if(EnemyEnter != null)
			EnemyEnter();
	}
	
	public void EnemyLeft()
	{
		if(EnemyExit != null)
			EnemyExit();
	}
	
	public void addScore(int sum)
	{
		Score += sum;
		scoreText.text = "" + Score;
	}
	
	public void sharkAttack()
	{
		sharkAttackCount++;
		
		EnemyIn = true;
		if(EnemyEnter != null)
			EnemyEnter();
		Vector3 pos = new Vector3(3, 18, 20);
		// Range(1,5) gives 1 to 4; a 4 keeps the default spawn at (3, 18, 20).
		int posrand = Random.Range(1,5);
		
		switch(posrand)
		{
		case 1:
			pos = new Vector3(3, 18, -20);
			break;
		case 2:
			pos = new Vector3(3, 30, -10);
			break;
		case 3:
			pos = new Vector3(3, 30, 10);
			break;
		}
		Instantiate(attacker,pos, attacker.transform.rotation);
	}
	public void callSharkAttack()
	{
		EnemyIn = false;
		if(EnemyExit != null)
			EnemyExit();
		Invoke("sharkAttack", SharkAttackTime);
		Debug.Log("called shark");
	}
	public IEnumerator DestroyFix(GameObject obj)
	{
		yield return new WaitForSeconds(1.5f);
		if(obj!=null)
			Destroy(obj);
	}
	public IEnumerator CreateMines()
	{
		yield return new WaitForSeconds(minesTime);
		int z = Random.Range(-2,9);
		int y = Random.Range (17,22);
		Instantiate(mine, new Vector3(3,y,z), transform.rotation);
	}
}
