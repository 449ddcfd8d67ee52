using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 23: the Tank scene, loaded through the start and played with taps, clicks and waits.
public class TankTests
{
	static TankHandler Load()
	{
		Scenes.Start();
		Commands.Do("wait 1");
		Commands.Do("load Tank");
		UnityEngine.Random.InitState(1); // the tank's own draws, whatever the menu drew before
		World.RunFrames(1);
		return TankHandler.instance;
	}

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static TankControl[] Fish(int size) => Tagged("tankfish").Select(g => g.GetComponent<TankControl>()).Where(f => f.FishSize == size).ToArray();
	static Material Skin(TankControl f) => f.GetComponentInChildren<SkinnedMeshRenderer>().material;
	static string Press(string call) => Commands.Do("press TankMenu TankGameMenuButtons." + call);

	// Plays until ok (at most the given seconds), tapping away each mine as it comes (11 taps, before
	// it is armed) so that only the rule under test decides which fish live, unless mines are the test.
	static bool Until(Func<bool> ok, float seconds, bool clearMines = true)
	{
		for (int i = 0; i < seconds / Time.deltaTime && !ok(); i++)
		{
			for (GameObject m; clearMines && (m = GameObject.Find("Mine(Clone)")) != null;) TapOn(m);
			World.RunFrames(1);
		}
		return ok();
	}
	static void Play(float seconds) => Until(() => false, seconds);

	// A finger on the screen point over tank point (y, z) (the camera looks along -x: right is +z).
	static string Touch(float y, float z)
	{
		float unit = Screen.height / (2 * Camera.main.orthographicSize);
		var cam = Camera.main.transform.position;
		return Commands.Do(FormattableString.Invariant($"touch {Screen.width / 2f + (z - cam.z) * unit} {Screen.height / 2f + (y - cam.y) * unit}"));
	}
	static void Tap(float y, float z) { Touch(y, z); Commands.Do("release"); World.RunFrames(1); }
	// A tap on an object: the finger (TankHandler sees it) and the object's OnMouseDown, in one tap.
	static void TapOn(GameObject g)
	{
		Touch(g.transform.position.y, g.transform.position.z);
		Commands.Do("click " + g.name);
		Input.Release();
	}

	[Fact]
	public void TapDropsFoodWhereTappedForItsPrice()
	{
		var h = Load();
		Tap(20, 5);
		var food = Assert.Single(Tagged("fishfood"));
		Assert.Equal(5, food.transform.position.z, 2);
		Assert.InRange(food.transform.position.y, 19.8f, 20f);
		Assert.Equal(299, h.Score);
		Assert.Equal("299", GameObject.Find("ScoreText").GetComponent<Text>().text);
	}

	[Fact]
	public void FoodWaitsForTheLastOneAndStaysUnderTheWaterLine()
	{
		var h = Load();
		Tap(20, 5);
		Tap(20, 2);
		Assert.Single(Tagged("fishfood"));
		Assert.True(Until(() => h.foodList.Count == 0, 3)); // it sank and melted away
		Tap(22, 2);
		Assert.Empty(Tagged("fishfood"));
		Assert.Equal(299, h.Score);
	}

	[Fact]
	public void HungryFishEatsTheFoodAndIsHealthyAgain()
	{
		var h = Load();
		Play(15.5f);
		var hungry = Fish(0);
		Assert.All(hungry, f => { Assert.False(f.eated); Assert.Equal(f.sick, Skin(f)); });
		var at = hungry[0].transform.position;
		Tap(Math.Min(at.y + 0.5f, 21), at.z);
		Assert.True(Until(() => hungry.Any(f => f.eated), 3));
		World.RunFrames(1);
		var fed = hungry.First(f => f.eated);
		Assert.Equal(fed.healthy, Skin(fed));
		Assert.Equal(0, fed.hungryDuration);
		Assert.Empty(h.foodList);
	}

	[Fact]
	public void StarvingFishTurnsOverAndDies()
	{
		var h = Load();
		TankControl f = null;
		Assert.True(Until(() => (f = Fish(0).FirstOrDefault(x => x.hungryDuration > x.HungerTimeToDie)) != null, 50));
		Assert.Equal(f.sick, Skin(f));
		var fish = f.gameObject;
		Play(3.1f);
		Assert.True(fish == null);
		Assert.DoesNotContain(fish, h.allFishes);
	}

	[Fact]
	public void MediumFishHuntsASmallOneAndTurnsRoyalInTime()
	{
		var h = Load();
		var medium = Fish(1).Single();
		Assert.True(Until(() => !medium.eated, 30));
		int small = h.smallFishList.Count;
		Assert.True(Until(() => medium.eated, 10));
		Assert.Equal(medium.healthy, Skin(medium));
		Assert.Equal(small - 1, h.smallFishList.Count);
		Play(1.6f);
		Assert.Equal(small - 1, Fish(0).Length);
		// Alive at royalTime, it turns royal and drops gold.
		Assert.True(Until(() => medium.isRoyal, 25));
		Assert.Equal(medium.royal, Skin(medium));
		Assert.Equal(medium.DropObject3, medium.DropObject);
	}

	[Fact]
	public void TappedCoinPaysOnceAndTheCrabCollectsTheOthers()
	{
		var h = Load();
		GameObject coin = null;
		Assert.True(Until(() => (coin = Tagged("coins").FirstOrDefault()) != null, 20));
		coin = GameObject.Find(coin.name);
		int score = h.Score, value = coin.GetComponent<CurrencyClick>().value;
		Touch(coin.transform.position.y, coin.transform.position.z); // one tap: the finger and the coin's OnMouseDown
		Commands.Do("click " + coin.name);
		Commands.Do("click " + coin.name);
		Commands.Do("release");
		Assert.Empty(Tagged("fishfood"));
		Play(0.6f);
		Assert.True(coin == null);
		Assert.Equal(score + value, h.Score);

		// No more taps: the crab walks the floor and each coin it meets pays its value.
		var seen = new Dictionary<GameObject, int>();
		score = h.Score;
		for (int i = 0; i < 1500; i++)
		{
			foreach (var c in Tagged("coins")) seen.TryAdd(c, c.GetComponent<CurrencyClick>().value);
			World.RunFrames(1);
		}
		int paid = seen.Where(c => c.Key == null).Sum(c => c.Value);
		Assert.True(paid > 0);
		Assert.Equal(score + paid, h.Score);
	}

	[Fact]
	public void SharkEatsAFishAndDiesToTaps()
	{
		var h = Load();
		Assert.True(Until(() => h.EnemyIn, 70));
		var shark = GameObject.FindGameObjectWithTag("Oplayer");
		foreach (var f in Tagged("tankfish")) UnityEngine.Object.Destroy(f);
		Assert.True(Until(() => World.Log.Contains("Error: No Fishes Left"), 2)); // an empty tank stops it
		Assert.Equal(0, shark.GetComponent<TankAttackerController>().speed);
		Press("CreateFish 0"); // a fresh fish: it hunts again
		Assert.True(Until(() => shark.GetComponent<TankAttackerController>().speed > 0, 0.5f));
		int score = h.Score;
		Tap(20, 3.5f);
		Assert.Empty(Tagged("fishfood")); // no food while the shark is in
		Assert.Equal(score, h.Score);
		Assert.True(Until(() => shark.GetComponentInChildren<Animator>().values.ContainsKey("eat"), 20));
		Play(1.5f);
		Assert.Empty(h.allFishes);
		for (int i = 0; i < 9; i++) Commands.Do("click Shark(Clone)");
		Assert.True(h.EnemyIn);
		Commands.Do("click Shark(Clone)");
		Assert.False(h.EnemyIn);
		Assert.Contains("called shark", World.Log);
		Commands.Do("wait 3.1");
		Assert.True(shark == null);
	}

	[Fact]
	public void MineKillsTheFishThatTouchesItAndBurstsAfterElevenTaps()
	{
		var h = Load();
		GameObject mine = null;
		Assert.True(Until(() => (mine = GameObject.Find("Mine(Clone)")) != null, 17, false));
		Until(() => mine == null, 0.75f, false); // armed after 0.7 s, unless a fish swam into it first
		if (mine != null)
		{
			var far = Fish(0).OrderBy(f => (f.transform.position - mine.transform.position).magnitude).Last();
			far.transform.position = mine.transform.position;
			World.RunFrames(1);
		}
		Assert.True(mine == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		var fish = Tagged("tankfish").Where(g => g.GetComponent<TankMovment>().isDead).ToList();
		Assert.NotEmpty(fish);
		Commands.Do("wait 3.1");
		Assert.All(fish, g => Assert.True(g == null));

		Assert.True(Until(() => (mine = GameObject.Find("Mine(Clone)")) != null, 16, false)); // the next one
		for (int i = 0; i < 10; i++) TapOn(mine);
		Assert.True(mine != null);
		TapOn(mine);
		World.RunFrames(1);
		Assert.True(mine == null);
		Assert.Empty(Tagged("fishfood")); // a tap on the mine drops no food

		Assert.True(Until(() => (mine = GameObject.Find("Mine(Clone)")) != null, 16, false));
		Until(() => mine == null, 0.75f, false);
		mine.transform.position = GameObject.Find("TankCrab").transform.position; // armed, it meets the crab
		World.RunFrames(1);
		Assert.True(mine == null);
		Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void BuyingAFishAndEachUpgradeCostTheirPrice()
	{
		var h = Load();
		Press("CreateFish 0");
		Assert.Equal(100, h.Score);
		var bought = GameObject.Find("SmallFish(Clone)");
		Assert.InRange(bought.transform.position.z, -1.6f, 8.6f); // LeftSide to RightSide
		Press("CreateFish 1"); // 1000: too dear
		Assert.Null(GameObject.Find("MediumFish(Clone)"));
		Assert.Equal(100, h.Score);

		h.addScore(1150);
		Press("UpgradeFood");
		Assert.Equal(2, h.foodLevel);
		Assert.Equal("100", GameObject.Find("FoodPriceText").GetComponent<Text>().text);
		Assert.Null(GameObject.Find("FoodType1"));
		Assert.NotNull(GameObject.Find("FoodType2"));
		Press("UpgradeFoodCount");
		Assert.Equal(2, h.maxFood);
		Assert.NotNull(GameObject.Find("FoodCount2"));
		Press("UpgradeWeapon");
		Assert.Equal(2, h.weaponLevel);
		Assert.Equal("2000", GameObject.Find("WeaponPriceText").GetComponent<Text>().text);
		Assert.Equal(1250 - 50 - 150 - 1000, h.Score);
		Tap(20, 3.5f); // food of level 2 costs 2
		Assert.NotNull(GameObject.Find("Food2(Clone)"));
		Assert.Equal(48, h.Score);
	}

	[Fact]
	public void UpgradesStopAtTheirMaximum()
	{
		var h = Load();
		h.addScore(20000 - 300);
		for (int i = 0; i < 6; i++) { Press("UpgradeFood"); Press("UpgradeFoodCount"); Press("UpgradeWeapon"); }
		Assert.Equal((3, 5, 5), (h.foodLevel, h.maxFood, h.weaponLevel));
		Assert.Equal(20000 - (50 + 100) - 4 * 150 - (1000 + 2000 + 3000 + 4000), h.Score);
		foreach (var t in new[] { "FoodPriceText", "FoodQuantText", "WeaponPriceText" })
			Assert.Equal("max", GameObject.Find(t).GetComponent<Text>().text);
	}
}
