// The offline Game scene (jobs 16 to 18), loaded through the start as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	static string Do(string command) => Commands.Do(command);
	static void Load() { Scenes.Start(); Do("wait 1"); Do("load Game"); }
	static HandlerScript Handler => GameObject.Find("Handler").GetComponent<HandlerScript>();
	static GrowScript Me => World.Live().Select(g => g.GetComponent<GrowScript>()).FirstOrDefault(s => s != null && s.ismine && !s.isStatic);
	static GameObject Put(GameObject prefab, float y, float z) => UnityEngine.Object.Instantiate(prefab, new Vector3(2.6f, y, z), Quaternion.identity);
	static GameObject Live(string name) => World.Live().FirstOrDefault(g => g.name == name);
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
	// a finger on the screen point that shows world point (2.6, y, z)
	static void TouchAt(float y, float z) => Do(FormattableString.Invariant($"touch {400 + (z - 5f) * 480f / 14f} {240 + (y - 19.5f) * 480f / 14f}"));

	[Fact]
	public void Job16_FishSwimsToFoodEatsItAndTheScoreRisesBy2()
	{
		Load(); Do("wait 3");
		var food = Put(Handler.foodobj, 22f, 8f);
		TouchAt(22f, 8f); Do("wait 1.5"); Do("release"); Do("wait 1"); // grows at its next 1 s tick
		Assert.True(food == null);
		Assert.Equal(12, Pref("score"));
		Assert.Equal(1, Pref("foodN"));
		Assert.Equal(2, Me.size);
		Assert.Equal(0.1575f, Me.transform.localScale.x, 4);
		Assert.Equal("12", Text("ScoreText"));
		Do("wait 6"); // the handler drops food at 10 s and sends fish across from 6 s
		Assert.Contains(World.Live(), g => g.name == "Food(Clone)" && g.transform.position.y == 24f);
		Assert.Contains(World.Live(), g => g.GetComponent<NaturalFish>() != null && Math.Abs(g.GetComponent<Rigidbody>().velocity.z) == 2f);
	}

	[Fact]
	public void Job16_AtSize20TheFishBecomesTheNextKindAndABiggerFishSendsItBackSmall()
	{
		Load(); Do("wait 3.2");
		Assert.Equal(new[] { "UiMedium(Clone)", "UiSmall(Clone)" }, GameObject.FindGameObjectsWithTag("uifish").Select(g => g.name).OrderBy(n => n));
		foreach (var kind in new[] { "MediumFishs(Clone)", "lightfishs(Clone)", "BigFishs(Clone)" })
		{
			Me.size = 18;
			Put(Handler.foodobj, Me.transform.position.y, Me.transform.position.z);
			Do("wait 1.1");
			Assert.Equal(kind, Me.name);
		}
		Assert.True(GameObject.Find("Fish") == null);
		Assert.Equal(16, Pref("score"));
		Do("wait 1.1"); // Gameui: the current kind and the next
		Assert.Equal(new[] { "UiBig(Clone)", "UiSmall(Clone)" }, GameObject.FindGameObjectsWithTag("uifish").Select(g => g.name).OrderBy(n => n));
		TouchAt(Me.transform.position.y, 10f); Do("release");
		Assert.Equal(1, Pref("sharkN")); // the big fish (speed 2.2) counts when first steered

		var shark = Me;
		for (int i = 0; i < 11; i++) Put(Handler.smallobj, shark.transform.position.y, shark.transform.position.z + 1f);
		Do("wait 1.1"); // eleven small fish eaten: sharkHealth over 10, and it dies
		Assert.True(shark == null);
		Assert.Equal("smallfishs(Clone)", Me.name);
		Assert.Equal(11, Pref("fishN"));
	}

	[Fact]
	public void SmallFishEatSmallerOnesAndAreEatenByBiggerOnesThenSafeFor2Seconds()
	{
		Load(); Do("wait 3.2");
		Me.size = 6;
		var prey = Put(Handler.smallobj, 19f, 7f); // size 4: swims left into the player
		Do("wait 1.5");
		Assert.True(prey == null);
		Assert.Equal(8, Me.size);
		Assert.Equal(12, Pref("score"));
		Assert.Equal(1, Pref("fishN"));
		Me.size = 2;
		Put(Handler.smallobj, 19f, Me.transform.position.z + 2f);
		Do("wait 0.5");
		Assert.True(GameObject.Find("Fish") == null);
		Assert.Equal(1, World.Live().Count(g => g.name == "smallfishs(Clone)")); // eaten once, though both fish saw it
		TouchAt(20f, 5f); Do("wait 0.1"); Do("release");
		var me = Me;
		UnityEngine.Object.Instantiate(GameObject.Find("smallfishs")); // a second fish steered after it destroys itself
		TouchAt(20f, 5f); Do("wait 0.1"); Do("release");
		Assert.Equal(1, World.Live().Count(g => g.name == "smallfishs(Clone)"));
		Assert.Same(me.gameObject, GameObject.Find("MineButton").GetComponent<UIVoids>().player);
		Put(Handler.smallobj, me.transform.position.y, me.transform.position.z + 1.5f);
		Do("wait 1");
		Assert.True(me != null && me.proof);
	}

	[Fact]
	public void Job17_MineKillsTheFishItTouchesAndTheHookShrinksIt()
	{
		Load(); Do("wait 3.2");
		TouchAt(19f, 8f); Do("release"); // steered: the buttons now act for this fish
		Do("click MineButton");
		var mine = Live("Mine(Clone)");
		Assert.Equal(4, Pref("mine"));
		TouchAt(25f, 5f); Do("wait 1.5"); Do("release"); // swim up, out of the way
		var prey = Put(Handler.smallobj, mine.transform.position.y, mine.transform.position.z + 6f);
		Do("wait 3");
		Assert.True(prey == null && mine == null);
		Assert.NotNull(Live("Explosion(Clone)"));
		Assert.Equal("4", Text("MineCount"));

		var at = Me.transform.position;
		TouchAt(at.y, at.z + 3f); Do("release"); // face +z
		prey = Put(Handler.smallobj, at.y, at.z + 8f);
		Do("click HookButton");
		Assert.Equal(4, Pref("hook"));
		Do("wait 0.5");
		Assert.NotNull(Live("Bubbles(Clone)"));
		Do("wait 0.5");
		Assert.Equal(2, prey.GetComponent<GrowScript>().size);
		Assert.Null(Live("Hook(Clone)"));
		Do("wait 1");
		Assert.Equal("4", Text("HookCount"));
	}

	[Fact]
	public void MineIsHarmlessFor2SecondsHooksKillFishTooSmallAndEmptyButtonsDropNothing()
	{
		Load(); Do("wait 3.2");
		Do("click MineButton");
		Assert.Null(Live("Mine(Clone)")); // never steered: no player for the button yet
		TouchAt(19f, 8f); Do("release");
		Do("click MineButton");
		var mine = Live("Mine(Clone)");
		TouchAt(25f, 5f); Do("wait 1"); Do("release");
		var early = Put(Handler.smallobj, mine.transform.position.y, mine.transform.position.z + 1f);
		Do("wait 0.5");
		Assert.True(early != null && mine != null);

		var at = Me.transform.position;
		TouchAt(at.y, at.z + 3f); Do("release");
		var prey = Put(Handler.smallobj, at.y, at.z + 8f);
		prey.GetComponent<GrowScript>().size = 0;
		Do("click HookButton");
		Do("wait 1");
		Assert.True(prey == null);

		TouchAt(27f, Me.transform.position.z); Do("release"); // face up, where no fish swims
		Do("click HookButton");
		Do("wait 6.5");
		Assert.NotNull(Live("Hook(Clone)"));
		Do("wait 1"); // a hook that hits nothing ends after 7 s
		Assert.Null(Live("Hook(Clone)"));

		PlayerPrefs.SetInt("hook", 0);
		Do("load Game"); Do("wait 1");
		TouchAt(19f, 8f); Do("release");
		Do("click HookButton");
		Assert.Null(Live("Hook(Clone)"));
		Assert.Equal(0, Pref("hook"));
	}

	[Fact]
	public void Job18_SceneryMovesAsItsCommentsSay()
	{
		Load(); World.RunFrames(1);
		var back = GameObject.Find("BackFish").transform;
		var jelly = GameObject.Find("Jelly").transform;
		var star = GameObject.Find("Starfish").transform;
		float z = back.position.z, y = back.position.y, spin = star.eulerAngles.y;
		// BackMove starts at an edge, facing its way, at a whole height from 16 to 22
		Assert.True((Math.Abs(z + 10f - 0.03f) < 0.001f && back.eulerAngles.y == 0f) || (Math.Abs(z - 20f + 0.03f) < 0.001f && Math.Abs(back.eulerAngles.y - 180f) < 0.01f));
		Assert.True(y >= 16f && y <= 22f && y == Math.Floor(y));
		float icon = 0f, low = 99f, high = 0f;
		int turns = 0;
		float last = z > 0f ? -1f : 1f;
		for (int i = 0; i < 1100; i++)
		{
			World.RunFrames(1);
			icon = Math.Max(icon, Live("UiSmall(Clone)")?.transform.localScale.x ?? 0f);
			low = Math.Min(low, jelly.position.y); high = Math.Max(high, jelly.position.y);
			float dz = back.position.z - z;
			if (Math.Abs(dz) > 1f || Math.Sign(dz) != Math.Sign(last)) turns++; // set() again past the far edge
			else Assert.Equal(0.03f, Math.Abs(dz), 2);
			z = back.position.z; last = dz;
			Assert.True(Math.Abs(star.position.y - 13f) <= 0.31f);
		}
		Assert.True(icon > 0.4f); // the icons pop (lerpScale 1.5x) when Gameui shows them
		Assert.True(low < 16.05f && low > 15.9f && high > 21.95f && high < 22.1f); // JellyFish bobs from 16 to 22
		Assert.True(turns >= 1);
		Assert.NotNull(GameObject.Find("Sparkle")); // SpinMe shows its hidden children after 1 s
		Assert.Equal((spin + 30f * 22f) % 360f, star.eulerAngles.y, 0);

		TouchAt(19f, 8f); Do("release");
		var button = GameObject.Find("MineButton").transform;
		Do("click MineButton"); Do("wait 0.1");
		Assert.True(button.localScale.x > 1.05f); // the button pops
		Do("wait 2.5");
		Assert.Equal(1f, button.localScale.x, 4); // KeepScale puts back what the pop left
	}
}
