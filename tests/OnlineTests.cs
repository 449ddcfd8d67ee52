using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 19 to 22: the online game, joined from the menu through the game's NetworkJoin.
public class OnlineTests
{
	static GameObject Me => GameObject.FindGameObjectWithTag("Ome");
	static OnlinePG Pg => Me.GetComponent<OnlinePG>();

	// From the start into the room, with the player's fish past its first (safe) second.
	static void Join(string button = "OnlineButton")
	{
		Scenes.Start();
		Commands.Do("wait 1");
		Commands.Do("click " + button);
		Commands.Do("wait 8");
	}

	// No AI fish hunts the player's fish for the rest of the test.
	static void Calm()
	{
		foreach (var f in GameObject.FindGameObjectsWithTag("fish")) f.SetActive(false);
	}

	// The player's fish swims into the object.
	static void SwimTo(GameObject g)
	{
		Me.transform.position = g.transform.position;
		World.RunFrames(2);
	}

	[Theory]
	[InlineData("OnlineButton", false)]
	[InlineData("OfflineButton", true)]
	public void JoinFromTheMenuLandsInARoomWithTheSmallFish(string button, bool alone)
	{
		Join(button);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(alone, PhotonNetwork.offlineMode);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Single(PhotonNetwork.playerList);
		var mine = GameObject.FindGameObjectsWithTag("Ome");
		Assert.Equal("1Small(Clone)", Assert.Single(mine).name);
		Assert.True(mine[0].GetComponent<PhotonView>().isMine);
		Assert.Null(GameObject.Find("OnlineButton"));
	}

	[Fact]
	public void WithoutAServerItRetriesAndTheOnlineButtonPlaysAlone()
	{
		Scenes.Start();
		PhotonNetwork.unreachable = true;
		Commands.Do("wait 4.5");
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(3, World.Log.Count(l => l == "Photon: failed to connect"));
		Commands.Do("click OnlineButton");
		Commands.Do("wait 8");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(PhotonNetwork.offlineMode);
		Assert.NotNull(Me);
	}

	[Fact]
	public void EatingFoodGrowsTheFishAndTheFoodComesBack()
	{
		Join();
		var food = GameObject.Find("food1");
		float scale = Me.transform.localScale.x;
		SwimTo(food);
		Assert.Equal(1, Pg.size);
		Assert.Equal(13, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("foodN"));
		Assert.Equal(100f, food.transform.position.y);
		Commands.Do("wait 1");
		Assert.True(Me.transform.localScale.x > scale);
		Commands.Do("wait 4.1");
		Assert.Contains(GameObject.FindGameObjectsWithTag("foods"), f => f.transform.position == food.transform.position);
	}

	[Fact]
	public void AtSizeNineTheFishBecomesTheNextKind()
	{
		Join();
		Pg.size = 8;
		SwimTo(GameObject.Find("food2"));
		Commands.Do("wait 1.1");
		Assert.Equal("9GreenYello(Clone)", Me.name);
		Assert.Equal(0, Pg.size);
		Assert.NotNull(GameObject.Find("bar2"));
		Assert.Null(GameObject.Find("bar1"));
	}

	[Fact]
	public void ItEatsASmallerAIFishAndABiggerOneEatsIt()
	{
		Join();
		var small = GameObject.Find("SmallFish");
		SwimTo(small);
		Assert.Equal(3, Pg.size);
		Assert.Equal(1, PlayerPrefs.GetInt("fishN"));
		Commands.Do("wait 1");
		Assert.Equal(Vector3.zero, small.transform.localScale);
		Commands.Do("wait 4");
		Assert.Equal(0.3f, small.transform.localScale.x, 3);
		var me = Me;
		SwimTo(GameObject.Find("BigFish"));
		Commands.Do("wait 1");
		Assert.True(me == null);
		Assert.Equal("1Small(Clone)", Me.name);
		Assert.Equal(0, Pg.size);
	}

	[Fact]
	public void TheFishSwimsTowardTheTouchAndTheCameraFollows()
	{
		Join();
		var me = Me.transform;
		var cam = GameObject.Find("Main Camera").transform;
		float z = me.position.z;
		Commands.Do("touch 100 240");
		Commands.Do("wait 1");
		Commands.Do("release");
		Assert.True(me.position.z < z - 3);
		Commands.Do("wait 3");
		Assert.InRange(cam.position.z - me.position.z, -0.1f, 0.1f);
		Assert.Equal(12.6f, cam.position.x, 3);
	}

	[Fact]
	public void TheBarShowsTheSizeAndANewFishComesWhenNoneIsLeft()
	{
		Join();
		Pg.size = 6;
		Commands.Do("wait 1.1");
		Assert.Equal(0.05f + 6f / 18 + 0.001f, GameObject.Find("barButton").transform.localScale.z, 4);
		PhotonNetwork.Destroy(Me);
		Commands.Do("wait 2.1");
		Assert.Equal("1Small(Clone)", Me.name);
	}

	[Theory]
	[InlineData("MineBonus", "MineButton")]
	[InlineData("HookBonus", "HookButton")]
	public void ABonusAddsOneToItsButtonAndComesBackLater(string bonus, string button)
	{
		Join();
		var uv = GameObject.Find(button).GetComponent<OnlineUV>();
		var b = GameObject.Find(bonus);
		SwimTo(b);
		Assert.Equal(6, uv.mineN);
		Assert.Equal(100f, b.transform.position.y);
		Commands.Do("wait 5.1");
		Assert.Contains(GameObject.FindGameObjectsWithTag("bonuss"), s => s.transform.position == b.transform.position);
	}

	[Fact]
	public void TheSpeedBonusSpeedsTheFishUpForSevenSeconds()
	{
		Join();
		Calm();
		var move = Me.GetComponent<OnlineMove>();
		SwimTo(GameObject.Find("SpeedBonus"));
		Me.transform.position += new Vector3(0, 4, 0);
		Assert.Equal(7.5f, move.speed);
		Assert.True(Me.GetComponentInChildren<TrailRenderer>().enabled);
		Commands.Do("wait 7.1");
		Assert.Equal(5f, move.speed);
	}

	[Fact]
	public void TheMineButtonDropsTheFreeMinesFirstAndAMineSendsAFishAway()
	{
		Join();
		PlayerPrefs.SetInt("bm", 1);
		Commands.Do("click MineButton");
		var mine = GameObject.Find("mine(Clone)");
		Assert.Equal(0, PlayerPrefs.GetInt("bm"));
		Commands.Do("click MineButton");
		Assert.Equal(5, PlayerPrefs.GetInt("mine"));
		Commands.Do("wait 1");
		Commands.Do("click MineButton");
		Assert.Equal(4, PlayerPrefs.GetInt("mine"));
		Me.transform.position += new Vector3(0, 5, 0);
		var fish = GameObject.Find("SmallFish");
		fish.transform.position = mine.transform.position;
		World.RunFrames(2);
		Assert.True(mine == null);
		Assert.Equal(Vector3.zero, fish.transform.localScale);
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
	}

	[Fact]
	public void AThrownHookFliesAheadAndSendsTheFishItHitsAway()
	{
		Join();
		PlayerPrefs.SetInt("bh", 0);
		Commands.Do("click HookButton");
		Assert.Equal(4, PlayerPrefs.GetInt("hook"));
		var hook = GameObject.Find("hook(Clone)");
		var fish = GameObject.Find("SmallFish");
		fish.transform.position = Me.transform.position + Me.transform.rotation * new Vector3(0, 0, 4);
		Commands.Do("wait 0.6");
		Assert.True(hook == null);
		Assert.Equal(Vector3.zero, fish.transform.localScale);
	}

	[Fact]
	public void TheExitButtonLeavesForTheMenu()
	{
		Join();
		Commands.Do("click ExitButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(PhotonNetwork.connected && PhotonNetwork.playerList.Length > 0);
	}
}
