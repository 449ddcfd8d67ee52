/*
 * Each test drives the game through the test world: Scenes.Start, text commands run by Commands.Do
 * (wait, click, join, touch, press, load, focus) and World.RunFrames, then checks scene objects,
 * PlayerPrefs and PhotonNetwork state. Most tests begin with Join, which enters the room, sets the
 * AI fish aside and moves the player's fish away, so only the step under test makes anything eat.
 * Me and Pg look the player's fish up by tag on every use, so they follow a replacement fish,
 * while a reference kept in a local goes to Unity null once its fish is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 19 to 22: the online game, joined from the menu through the game's NetworkJoin.
public class OnlineTests
{
	/// <summary>
	/// Searched on every read: after the fish is eaten or changes kind this yields the new object,
	/// which is why tests copy the old one into a local before comparing it with null.
	/// </summary>
	static GameObject Me => GameObject.FindGameObjectWithTag("Ome");
	static OnlinePG Pg => Me.GetComponent<OnlinePG>();

	// From the start into the room as "ann", with the fish past its first (safe) second. As the room
	// opens the AI fish are set aside (returned) and the fish swims off, so nothing is eaten by chance.
	static GameObject[] Join(string button = "OnlineButton")
	{
		Scenes.Start();
		PlayerPrefs.SetString("namee", "ann");
		Commands.Do("wait 1");
		Commands.Do("click " + button);
		Commands.Do("wait 3.5");
		// The fish are collected before they are deactivated, because FindGameObjectsWithTag only
		// finds active objects; Bring later needs this array to switch one back on.
		var fish = GameObject.FindGameObjectsWithTag("fish");
		foreach (var f in fish) f.SetActive(false);
		// Moved off before the last wait so that nothing is eaten while that wait runs.
		Away();
		Commands.Do("wait 4.5");
		return fish;
	}

	static GameObject Bring(GameObject[] fish, string name)
	{
		// First throws if Join returned no fish of that name.
		var f = fish.First(x => x.name == name);
		f.SetActive(true);
		return f;
	}

	// The player's fish swims into the object.
	static void SwimTo(GameObject g)
	{
		Me.transform.position = g.transform.position;
		// Two frames run so that the contact is handled before the caller asserts.
		World.RunFrames(2);
	}

	// The player's fish swims off, away from the places where food and bonuses come back.
	static void Away() => Me.transform.position = new Vector3(2.6f, 24f, -3f);

	[Theory]
	[InlineData("OnlineButton", false)]
	[InlineData("OfflineButton", true)]
	public void JoinFromTheMenuLandsInARoomWithTheSmallFish(string button, bool alone)
	{
		Join(button);
		Assert.Equal(3, Application.loadedLevel);
		// Only the offline button sets offline mode; both buttons end in scene 3 with the local
		// player as master and owner of the single small fish.
		Assert.Equal(alone, PhotonNetwork.offlineMode);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Single(PhotonNetwork.playerList);
		var mine = GameObject.FindGameObjectsWithTag("Ome");
		Assert.Equal("1Small(Clone)", Assert.Single(mine).name);
		Assert.True(mine[0].GetComponent<PhotonView>().isMine);
		Assert.Null(GameObject.Find("OnlineButton"));
		for (int i = 0; i < 4; i++) Commands.Do("join"); // a room takes five players; offline mode has no others
		// Online, ann and the four added players make five, so the fifth join is refused; offline
		// there is no room to join.
		Assert.Equal(alone ? "not in a room" : "the room is full", Commands.Do("join"));
		Assert.Equal(alone ? 1 : 5, PhotonNetwork.playerList.Length);
	}

	[Fact]
	public void WithoutAServerItRetriesAndTheOnlineButtonPlaysAlone()
	{
		Scenes.Start();
		// With the server unreachable, the 4.5 s wait brings three logged connection failures.
		PhotonNetwork.unreachable = true;
		Commands.Do("wait 4.5");
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(3, World.Log.Count(l => l == "Photon: failed to connect"));
		Commands.Do("click OnlineButton");
		Commands.Do("wait 8");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(PhotonNetwork.offlineMode);
		Assert.NotNull(Me);
		Commands.Do("load MainMenu"); Commands.Do("wait 0.1"); // fails again, then the server is back
		PhotonNetwork.unreachable = false;
		Commands.Do("wait 2");
		Assert.Contains("Photon: connected (0.0.2)", World.Log); // the retry keeps the first try's version
	}

	[Fact]
	public void EatingFoodGrowsTheFishAndTheFoodComesBack()
	{
		Join();
		var food = GameObject.Find("food1");
		float scale = Me.transform.localScale.x;
		int size = Pg.size;
		SwimTo(food);
		Away();
		Assert.Equal(size + 1, Pg.size);
		// One food raises the size by one and sets score and foodN, both read from PlayerPrefs.
		Assert.Equal(13, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("foodN"));
		// The eaten food is parked at y 100; after about five more seconds a tagged food stands at
		// that same position.
		Assert.Equal(100f, food.transform.position.y);
		Commands.Do("wait 1");
		// The growth is gradual, so the scale is compared only after a second.
		Assert.True(Me.transform.localScale.x > scale);
		Commands.Do("wait 4.1");
		Assert.Contains(GameObject.FindGameObjectsWithTag("foods"), f => f.transform.position == food.transform.position);
	}

	[Fact]
	public void AtSizeNineTheFishBecomesTheNextKind()
	{
		Join();
		// Size 8 plus one food reaches 9: the fish is replaced by 9GreenYello, the size starts
		// again at 0 and bar2 takes the place of bar1.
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
		var fish = Join();
		var small = Bring(fish, "SmallFish");
		int size = Pg.size;
		SwimTo(small);
		// An AI fish is worth three sizes, against one for food.
		Assert.Equal(size + 3, Pg.size);
		Assert.Equal(1, PlayerPrefs.GetInt("fishN"));
		Commands.Do("wait 1");
		// The eaten AI fish shrinks to zero scale and is back at 0.3 about four seconds later.
		Assert.Equal(Vector3.zero, small.transform.localScale);
		Commands.Do("wait 4");
		Assert.Equal(0.3f, small.transform.localScale.x, 3);
		// Kept so its destruction can be checked once BigFish has eaten it; the new 1Small starts
		// at size 0.
		var me = Me;
		SwimTo(Bring(fish, "BigFish"));
		Commands.Do("wait 1");
		Assert.True(me == null);
		Assert.Equal("1Small(Clone)", Me.name);
		Assert.Equal(0, Pg.size);
		SwimTo(GameObject.Find("food1")); // in its first second
		Assert.Equal(1, PlayerPrefs.GetInt("foodN"));
	}

	[Fact]
	public void TheFishSwimsTowardTheTouchAndTheCameraFollows()
	{
		Join();
		var me = Me.transform;
		var cam = GameObject.Find("Main Camera").transform;
		// With the fish at z 5, the camera settles within 0.1 of that z in three seconds.
		me.position = new Vector3(2.6f, 19.5f, 5f);
		Commands.Do("wait 3");
		Assert.InRange(cam.position.z, 4.9f, 5.1f);
		// Touching screen point (100, 240) for a second draws the fish toward lower z, to between
		// -1 and 2.
		Commands.Do("touch 100 240");
		Commands.Do("wait 1");
		Commands.Do("release");
		Assert.InRange(me.position.z, -1f, 2f);
		Commands.Do("wait 3");
		Assert.InRange(cam.position.z - me.position.z, -0.1f, 0.1f);
		// The camera keeps x 12.6, ten units beyond the fish's x of 2.6.
		Assert.Equal(12.6f, cam.position.x, 3);
		Assert.True(GameObject.Find("Rays").transform.rotation == me.rotation); // LookScript turns with the fish
	}

	[Fact]
	public void TheBarShowsTheSizeAndANewFishComesWhenNoneIsLeft()
	{
		Join();
		Pg.size = 6;
		Commands.Do("wait 1.1");
		// The bar's z scale is 0.05 + size / 18 + 0.001; at size 6 that is 0.05 + 0.3333 + 0.001 =
		// 0.3843, compared to four places.
		Assert.Equal(0.05f + 6f / 18 + 0.001f, GameObject.Find("barButton").transform.localScale.z, 4);
		// Removing the fish over the network leaves no fish tagged for the player; within about
		// two seconds a new 1Small is spawned.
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
		Away();
		// Both buttons hold their count in OnlineUV.mineN; one bonus brings it to 6.
		Assert.Equal(6, uv.mineN);
		Assert.Equal(100f, b.transform.position.y);
		Commands.Do("wait 5.1");
		Assert.Contains(GameObject.FindGameObjectsWithTag("bonuss"), s => s.transform.position == b.transform.position);
	}

	[Fact]
	public void TheSpeedBonusSpeedsTheFishUpForSevenSeconds()
	{
		Join();
		var move = Me.GetComponent<OnlineMove>();
		SwimTo(GameObject.Find("SpeedBonus"));
		Away();
		// The bonus raises speed from 5 to 7.5 and turns the trail on; after 7 s the speed is 5
		// again.
		Assert.Equal(7.5f, move.speed);
		Assert.True(Me.GetComponentInChildren<TrailRenderer>().enabled);
		Commands.Do("wait 7.1");
		Assert.Equal(5f, move.speed);
	}

	[Fact]
	public void TheMineButtonDropsTheFreeMinesFirstAndAMineSendsAFishAway()
	{
		var all = Join();
		PlayerPrefs.SetInt("bm", 1);
		Commands.Do("click MineButton");
		var mine = GameObject.Find("mine(Clone)");
		// With bm at 1 the first mine is free: bm drops to 0 and the mine count is untouched until
		// the second click makes it 5.
		Assert.Equal(0, PlayerPrefs.GetInt("bm"));
		Commands.Do("click MineButton");
		Assert.Equal(5, PlayerPrefs.GetInt("mine"));
		Commands.Do("wait 1");
		// After a second's wait a third click drops another mine, leaving 4.
		Commands.Do("click MineButton");
		Assert.Equal(4, PlayerPrefs.GetInt("mine"));
		// The player's fish moves five units down so that it is off the mine when the AI fish is
		// placed on it.
		Me.transform.position += new Vector3(0, -5, 0);
		var fish = Bring(all, "SmallFish");
		fish.transform.position = mine.transform.position;
		World.RunFrames(2);
		// The mine is destroyed, the fish it touched shrinks to zero and an explosion is spawned.
		Assert.True(mine == null);
		Assert.Equal(Vector3.zero, fish.transform.localScale);
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
	}

	[Fact]
	public void AThrownHookFliesAheadAndSendsTheFishItHitsAway()
	{
		var all = Join();
		// With bh at 0 the throw draws on the hook count, leaving 4.
		PlayerPrefs.SetInt("bh", 0);
		Commands.Do("click HookButton");
		Assert.Equal(4, PlayerPrefs.GetInt("hook"));
		var hook = GameObject.Find("hook(Clone)");
		var fish = Bring(all, "SmallFish");
		// The fish is placed two units ahead along the player's facing, in the hook's path; within
		// 0.3 s the hook is gone and the fish shrunk.
		fish.transform.position = Me.transform.position + Me.transform.rotation * new Vector3(0, 0, 2);
		Commands.Do("wait 0.3");
		Assert.True(hook == null);
		Assert.Equal(Vector3.zero, fish.transform.localScale);
	}

	[Theory]
	[InlineData("focus false", 1)]
	[InlineData("focus true", 3)]
	[InlineData("click ExitButton", 1)]
	public void LostFocusAndTheExitButtonLeaveTheRoomForTheMenu(string command, int scene)
	{
		Join();
		Commands.Do(command);
		Assert.Equal(scene, Application.loadedLevel);
		// Only while still in the room does the player list hold exactly one player.
		Assert.Equal(scene == 3, PhotonNetwork.playerList.Length == 1);
	}

	[Fact]
	public void AnotherPlayersFishIsEatenWhenSmallerAndEatsWhenBigger()
	{
		Join();
		// The added player's fish carries the tag Oplayer and is not owned locally.
		Commands.Do("join");
		var other = GameObject.FindGameObjectWithTag("Oplayer");
		Assert.False(other.GetComponent<PhotonView>().isMine);
		Pg.size = 8;
		SwimTo(GameObject.Find("food1"));
		Commands.Do("wait 2.2");
		// Size 8 plus one food changes the local fish to type 2 within 2.2 s, which is then big
		// enough to eat the other player's fish and count playerN.
		Assert.Equal(2, Pg.type);
		SwimTo(other);
		Assert.True(other == null);
		Assert.Equal(1, PlayerPrefs.GetInt("playerN"));
		// A 2Purple owned by the second player; when the local fish swims into it, the local fish
		// is the one destroyed and a new 1Small replaces it.
		var big = PhotonNetwork.InstantiateAs(PhotonNetwork.playerList[1], "2Purple", new Vector3(2.6f, 17f, 8f), Quaternion.identity);
		Commands.Do("wait 1.1");
		var me = Me;
		SwimTo(big);
		Assert.True(me == null);
		Assert.Equal("1Small(Clone)", Me.name);
		var prey = PhotonNetwork.InstantiateAs(PhotonNetwork.playerList[1], "1Small", new Vector3(2.6f, 17f, -2f), Quaternion.identity);
		Commands.Do("wait 1.1"); // two other players meet: their own phones settle it
		prey.transform.position = big.transform.position;
		World.RunFrames(2);
		// Both remote fish survive the meeting, as no check is made here between them.
		Assert.True(prey != null && big != null);
	}

	[Fact]
	public void TopScoreListsThePlayersAndTheFishWearsTheName()
	{
		Join();
		Commands.Do("join");
		SwimTo(GameObject.Find("food1"));
		Commands.Do("wait 2");
		Assert.Equal("ann", GameObject.Find("topn1").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("1", GameObject.Find("topsc1").GetComponent<UnityEngine.UI.Text>().text);
		// Eating food lists ann with score 1 in the top list and saves 1 under tops.
		Assert.Equal(1, PlayerPrefs.GetInt("tops"));
		var label = Me.GetComponentInChildren<TextMesh>();
		Assert.Equal("ann", label.text);
		// The fish's label shows the saved name in a colour other than opaque white.
		Assert.NotEqual(new Color(1, 1, 1, 1), label.color);
	}

	[Fact]
	public void AnEmoteShowsOverTheFishForThreeSeconds()
	{
		Join();
		var label = Me.GetComponentInChildren<TextMesh>();
		Commands.Do("click nonButton");
		// A single click shows no emote; the second click puts non(Clone) on the fish.
		Assert.Null(Me.transform.Find("non(Clone)"));
		Commands.Do("click nonButton");
		Assert.NotNull(Me.transform.Find("non(Clone)"));
		// While the emote shows, the name label is fully transparent; after three seconds the
		// emote is gone and the alpha is back to 1.
		Assert.Equal(0f, label.color.a);
		Commands.Do("wait 3.1");
		Assert.Null(Me.transform.Find("non(Clone)"));
		Assert.Equal(1f, label.color.a);
		Commands.Do("click smileButton");
		Assert.NotNull(Me.transform.Find("smile(Clone)"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AMasterWithNoFishOrAStillOneIsReplacedByTheLocalPlayer(bool masterHasFish)
	{
		Join();
		var p = PhotonNetwork.AddRemotePlayer();
		if (masterHasFish) PhotonNetwork.InstantiateAs(p, "1Small", new Vector3(2.6f, 17f, -2f), Quaternion.identity);
		PhotonNetwork.SetMasterClient(p);
		var handler = GameObject.Find("OnlineHandler").GetComponent<OnlineHandler>();
		// Handing master to the remote player clears handler.master at once.
		Assert.False(handler.master);
		Commands.Do("wait 4");
		// After 4 s the local player has taken master back only if the remote master has no fish;
		// with a fish that stays still it takes up to three seconds more.
		Assert.Equal(!masterHasFish, PhotonNetwork.isMasterClient);
		Commands.Do("wait 3");
		Assert.True(PhotonNetwork.isMasterClient && handler.master);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void PassersByOldMinesAndDroppedFoodLeaveTheRoom()
	{
		Join();
		var passer = GameObject.Find("NaturalFish");
		Commands.Do("press food2 FFindex.setIndex");
		// setIndex on food2 logs the index it received; destroyI then removes food2.
		Assert.Contains("recived i 2", World.Log);
		Commands.Do("press food2 FFindex.destroyI");
		Assert.Null(GameObject.Find("food2"));
		Commands.Do("click MineButton");
		var mine = GameObject.Find("mine(Clone)");
		Commands.Do("wait 7");
		// Seven seconds remove the NaturalFish passer but not the new mine, which is gone after 23
		// seconds more.
		Assert.True(passer == null);
		Assert.NotNull(mine);
		Commands.Do("wait 23");
		Assert.True(mine == null);
	}
}
