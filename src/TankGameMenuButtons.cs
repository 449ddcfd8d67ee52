/*
 * Handles the shop buttons, each of which spends TankHandler.Score. Buying a fish spawns
 * fishesObjs[type] at a random spot between LeftSide and RightSide, and the upgrades raise
 * foodLevel up to 3, maxFood up to 5 and weaponLevel up to 5, refreshing price labels and
 * indicator objects. Each purchase first checks that Score covers the cost, then charges it
 * through addScore with a negative amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankGameMenuButtons : MonoBehaviour {

	private TankHandler tankHandler;

	public Text foodPriceText;
	public Text foodQuantText;
	public Text weaponPriceText;

	public GameObject[] foodTypeObjs;
	public GameObject[] foodQuantObjs;
	public GameObject[] fishesObjs;
	public GameObject[] weaponsObjs;
	public GameObject LeftSide;
	public GameObject RightSide;

	public int fish0price = 200, fish1price = 1000, fish2price = 5000;
	/// <summary>
	/// Indexed by the type passed to CreateFish together with fishesObjs, so type must be 0 to 2.
	/// </summary>
	public int[] fishprice = {200,1000,5000};
	public int foodPrice = 50, foodQuantPrice = 150, weaponPrice = 1000;

	// Use this for initialization
	void Start () 
	{
		tankHandler = TankHandler.instance;
	}

	public void CreateFish(int type)
	{
		if(tankHandler.Score >= fishprice[type])
		{
			float posZ = Random.Range(LeftSide.transform.position.z, RightSide.transform.position.z);
			float posY = Random.Range(16.7f , 21);
			float posX = 3;
			Vector3 pos = new Vector3(posX, posY, posZ);
			Instantiate(fishesObjs[type], pos , fishesObjs[type].transform.rotation);
			tankHandler.addScore(-fishprice[type]);
		}
	}
	
	public void UpgradeFood()
	{
		// Cost is foodPrice times the current level: 50 at level 1 and 100 at level 2, and level 3
		// is the cap.
		if(tankHandler.Score >= foodPrice * tankHandler.foodLevel && tankHandler.foodLevel < 3)
		{
			tankHandler.addScore(-(foodPrice * tankHandler.foodLevel));
			tankHandler.foodLevel += 1;
			foodPriceText.text = "" + foodPrice * tankHandler.foodLevel;
			if(tankHandler.foodLevel == 3)
				foodPriceText.text = "max";
			for(int i = 0; i < foodTypeObjs.Length; i ++)
			{
				
				// Only the indicator at index foodLevel-1 stays active, e.g. level 2 shows
				// foodTypeObjs[1].
				if( i == tankHandler.foodLevel - 1)
				{
					foodTypeObjs[i].SetActive(true);
				}
				else
				foodTypeObjs[i].SetActive(false);
			}
		}
	}
	
	public void UpgradeFoodCount()
	{
		if(tankHandler.Score >= foodQuantPrice && tankHandler.maxFood < 5)
		{
			tankHandler.addScore(-foodQuantPrice);
			tankHandler.maxFood += 1;
			if(tankHandler.maxFood == 5)
				foodQuantText.text = "max";
			if(tankHandler.maxFood != 5)
			{
				for(int i = 0; i < foodQuantObjs.Length; i ++)
				{
					if( i == tankHandler.maxFood - 1)
					{
						foodQuantObjs[i].SetActive(true);
					}
					else if(foodQuantObjs[i].activeSelf)
					foodQuantObjs[i].SetActive(false);
				}
			}
		}
	}
	
	public void UpgradeWeapon()
	{
		// Cost scales the same way: 1000, 2000, 3000 and 4000 for levels 1 to 4.
		if(tankHandler.Score >= weaponPrice * tankHandler.weaponLevel && tankHandler.weaponLevel < 5)
		{
			tankHandler.addScore(-(weaponPrice * tankHandler.weaponLevel));
			tankHandler.weaponLevel += 1;
			weaponPriceText.text = "" + weaponPrice * tankHandler.weaponLevel;
			if(tankHandler.weaponLevel == 5)
				weaponPriceText.text = "max";
		}
	}
}
