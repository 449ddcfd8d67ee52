// The Start and MainMenu scenes (jobs 1 to 14, and TDGAME of job 15), run through the start as a player would.
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string Do(string command) => Commands.Do(command);
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static void Set(string key, int v) => PlayerPrefs.SetInt(key, v);
	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	/// <summary>
	/// A name without a TextMesh falls back to the UI Text component, so both kinds of label read
	/// the same way.
	/// </summary>
	static string Text(string name) => Get<TextMesh>(name)?.text ?? Get<UnityEngine.UI.Text>(name).text;
	/// <summary>
	/// One second after the Start scene the store object has already loaded MainMenu, level 1, as
	/// Job1 checks.
	/// </summary>
	static void Launch() { Scenes.Start(); Do("wait 1"); }

	[Fact]
	public void Job1_FirstLaunchSeedsOnceAndTheStoreLoadsTheMenuAndStays()
	{
		Launch();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Get<Soomla.Store.Example.StoreStartUp>("StoreObj"));
		// The first start seeds score 10, mine 5, hook 5 and marks started; loading Start again
		// keeps 42 and 1, so seeding happens only while started is unset.
		Assert.Equal((10, 5, 5, 1), (Pref("score"), Pref("mine"), Pref("hook"), Pref("started")));
		Set("score", 42); Set("mine", 1);
		Do("load Start"); Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal((42, 1, 5), (Pref("score"), Pref("mine"), Pref("hook")));
	}

	[Fact]
	public void Job2_MenuScoreShowsTheSavedScoreEachSecond()
	{
		Launch(); Do("wait 1");
		Assert.Equal("10", Text("menuScore"));
		Set("score", 77); Do("wait 1");
		Assert.Equal("77", Text("menuScore"));
	}

	[Fact]
	public void Job3_BuyMineFor100AndHookFor250RefusedWhenShort()
	{
		Launch();
		Do("click MineButton");
		Assert.Equal((10, 5), (Pref("score"), Pref("mine")));
		Set("score", 400);
		Do("click MineButton"); Do("click HookButton");
		// 400 - 100 for the mine - 250 for the hook leaves 50, so the next hook at 250 is refused
		// and hook stays 6.
		Assert.Equal((50, 6, 6), (Pref("score"), Pref("mine"), Pref("hook")));
		Do("click HookButton");
		Assert.Equal((50, 6), (Pref("score"), Pref("hook")));
		var fish = Find("MenuFish"); // the menu's fish swims toward the touch, and is the buttons' player
		// A touch right of and above the fish draws it toward larger z and y, and steering makes
		// it the player the buttons act on.
		Do("touch 700 400"); Do("wait 0.5");
		Assert.True(fish.transform.position.z > 4f && fish.transform.position.y > 19.5f);
		Assert.Same(fish, Get<UIVoids>("MineButton").player);
	}

	[Fact]
	public void Job4_MuteTogglesTheSoundAndButtonsPop()
	{
		Scenes.Start(); Do("wait 0.5");
		Assert.InRange(Find("Logo").transform.localScale.x, 1.4f, 1.5f); // the Logo's lerpScale grows it to 1.5
		Do("wait 0.6");
		var sound = Get<AudioSource>("AudioObj");
		Do("click MuteButton");
		Assert.True(sound.mute);
		Assert.Equal(1, Pref("mute"));
		Assert.Contains(sound.played, c => c.name == "click");
		Do("wait 0.1");
		Assert.True(Find("MuteButton").transform.localScale.x > 1.05f);
		Do("wait 0.5"); Do("click MuteButton");
		Assert.False(sound.mute);
		Assert.Equal(0, Pref("mute"));
		Assert.InRange(Find("Logo").transform.localScale.x, 1f, 1.05f); // and back
	}

	[Fact]
	public void Job5_SceneButtonsLoadTheirScenesTheAnimatedOneAfterTheExitAnimation()
	{
		Launch();
		Do("click PlayButton");
		// PlayButton only sets the exit trigger to 2; the scene changes a second later, while
		// TankButton loads level 4 at once.
		Assert.Equal(2, Get<Animator>("UI").values["exit"]);
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Launch();
		Do("click TankButton");
		Assert.Equal(4, Application.loadedLevel);
		Do("click BackButton"); // straight after the load: the script has started before the tap
		Assert.Equal(1, Application.loadedLevel);
	}

	// The start keeps the prefs in a file between starts: the second start neither seeds nor shows the tutorial.
	[Fact]
	public void Job1_TheStartKeepsThePrefsBetweenStarts()
	{
		// Pointing XDG_DATA_HOME at a fresh temporary folder gives this test its own prefs file;
		// the finally block restores the variable, the console and deletes the folder.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), was = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
		var output = Console.Out;
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
		// Each call runs the whole program with the given lines as console input and returns
		// everything it printed.
		string Start(string input)
		{
			var o = new StringWriter();
			Console.SetIn(new StringReader(input)); Console.SetOut(o);
			Program.Main(new string[0]);
			return o.ToString();
		}
		try
		{
			// The first run mutes, dismisses the tutorial for good and plays until the score is
			// 12, two above the seeded 10.
			Start("wait 1\nclick MuteButton\npress Tutorial TutorialScript.never\nclick PlayButton\nwait 11\ntouch 229 394\nwait 2\nrelease\nwait 1\n");
			// prefs prints the named keys and list prints the live objects, so a missing Tutorial
			// shows never was kept across starts.
			string again = Start("wait 1\nprefs score mute tut started\nlist\n");
			Assert.Contains("score=12 mute=1 tut=1 started=1", again);
			Assert.DoesNotContain("Tutorial", again);
		}
		finally
		{
			Console.SetOut(output); Console.SetIn(new StringReader(""));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", was);
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void Job5_LinkButtonsOpenTheirPagesRateAtMostOnceIn2SecondsAndCloseButtonsDestroy()
	{
		Launch(); Do("wait 1");
		Do("click MoreGamesButton"); Do("click FacebookButton");
		Do("click RateButton"); Do("click RateButton");
		// Interstitials are filtered out because they may appear on launch; the second RateButton
		// click inside 2 s opens nothing, and the one after the wait adds the third URL.
		Assert.Equal(new[] { "more apps" }, Chartboost.Shown.Where(s => s != "interstitial"));
		Assert.Equal(new[] { "fb://page/100000000000000", "market://details?id=com.example.fishgame" }, Application.OpenedURLs);
		Do("wait 2"); Do("click RateButton");
		Assert.Equal(3, Application.OpenedURLs.Count);
		Do("click AchievementsButton");
		Assert.NotNull(Find("Trophy(Clone)"));
		Do("click TrophyClose");
		Assert.Null(Find("Trophy(Clone)"));
		Do("press ShopVoidHandler ShopVoidHandler.InsNoads"); Do("click NoAdsPopClose");
		Assert.Null(Find("NoAdsPop(Clone)"));
	}

	[Fact]
	public void Job6_FirstVisitAsksTheNameWhichIsSaved()
	{
		Launch(); Do("wait 0.2");
		var input = Find("InputRoom(Clone)");
		Assert.Equal("Canvas", input.transform.parent.name);
		// Saving the name stores it under namee, sets insname to 1 and removes the input, so later
		// menu visits skip the prompt until NameButton reopens it.
		Do("type InputRoom(Clone) Ann"); Do("press SetName SetName.nameset");
		Assert.Equal("Ann", PlayerPrefs.GetString("namee"));
		Assert.Equal(1, Pref("insname"));
		Assert.Null(Find("InputRoom(Clone)"));
		Do("load MainMenu"); Do("wait 2");
		Assert.Null(Find("InputRoom(Clone)"));
		Do("click NameButton");
		Assert.NotNull(Find("InputRoom(Clone)"));
	}

	[Fact]
	public void Job7_AchievementsUnlockPayAndShowTheReward()
	{
		Scenes.Start(); Set("foodN", 5); Do("wait 1");
		Do("click AchievementsButton"); Do("wait 0.5");
		// With foodN 5 the food tier reads 5 of 10 and only FoodButton is enabled, since the other
		// counters are 0.
		Assert.Equal(("5/10", "0/1", "0/1", "0/1"), (Text("FoodText"), Text("PlayerText"), Text("SharkText"), Text("FishText")));
		Assert.Equal(0.31f, Find("FoodBar").transform.localScale.z, 3);
		Assert.True(Get<UnityEngine.UI.Button>("FoodButton").interactable);
		Assert.False(Get<UnityEngine.UI.Button>("PlayerButton").interactable);
		Do("press FoodText AchiveText.rewardVoid");
		// The reward pays 300, taking the score from 10 to 310, and raises both foodA and foodCA
		// to 1; pressing again, or pressing a locked tier, pays nothing.
		Assert.Equal((310, 1, 1), (Pref("score"), Pref("foodA"), Pref("foodCA")));
		Assert.Equal("300", Text("RewardText"));
		Do("click PopReward(Clone)");
		Assert.Null(Find("PopReward(Clone)"));
		Do("press FoodText AchiveText.rewardVoid"); Do("press PlayerText AchiveText.rewardVoid");
		Assert.Equal(310, Pref("score"));
		Do("click TrophyClose"); // past the last tier: the sixth is unlocked once
		// With playerA and playerCA at 5 and a high count, opening achievements lifts playerA to 6
		// just once and enables its button.
		Set("playerN", 300); Set("playerA", 5); Set("playerCA", 5);
		Do("click AchievementsButton");
		Assert.Equal(6, Pref("playerA"));
		Assert.True(Get<UnityEngine.UI.Button>("PlayerButton").interactable);
	}

	[Fact]
	public void Job8_TutorialOkHidesItOnceNeverForGood()
	{
		Launch();
		// ok hides the tutorial for this visit only; never keeps it hidden on the following visit
		// too.
		Do("press Tutorial TutorialScript.ok"); Assert.Null(Find("Tutorial"));
		Do("load MainMenu"); Do("wait 0.1"); Assert.NotNull(Find("Tutorial"));
		Do("press Tutorial TutorialScript.never"); Assert.Null(Find("Tutorial"));
		Do("load MainMenu"); Do("wait 0.1"); Assert.Null(Find("Tutorial"));
	}

	[Fact]
	public void Job9_ShopGrantsNothingWhenUnpaidAnd5000WhenPaid()
	{
		Launch();
		// With the default market answer neither the coins nor no-ads are granted; once Market
		// answers true the same purchase adds 5000.
		Do("press ShopVoidHandler ShopVoidHandler.buy5000sugar"); Do("click NoAdsButton"); Do("click RestoreButton"); Do("wait 0.1");
		Assert.Equal((10, 0), (Pref("score"), Pref("noads")));
		SoomlaStore.Market = id => true; // the tests' paid answer
		Do("press ShopVoidHandler ShopVoidHandler.buy5000sugar"); Do("wait 0.1");
		Assert.Equal(5010, Pref("score"));
	}

	// With this seed the menu's first draws are R = 1 (RewardAdsCaller) and 1 (IntAdShow).
	static void LaunchNamed(int noads) { Scenes.Start(); Set("insname", 1); Set("noads", noads); UnityEngine.Random.InitState(SEED); Do("wait 1"); }
	const int SEED = 1;

	[Fact]
	public void Job10_RewardedVideoIsOfferedAndPays300()
	{
		LaunchNamed(0);
		Assert.NotNull(Find("RewardAds(Clone)"));
		Do("click WatchVideo"); Do("wait 0.1");
		Assert.Equal(310, Pref("score"));
		Assert.Null(Find("RewardAds(Clone)"));
		// noads 1 means no-ads was bought, so neither the video offer nor any Chartboost ad
		// appears.
		LaunchNamed(1); // no ads bought: no offer, no interstitial
		Assert.Null(Find("RewardAds(Clone)"));
		Assert.Empty(Chartboost.Shown);
	}

	[Fact]
	public void Job11_InterstitialShowsWhenAdsAreOnAndUnityAdsIsReady()
	{
		LaunchNamed(0);
		Assert.Equal(new[] { "interstitial" }, Chartboost.Shown);
		Assert.True(UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone"));
	}

	[Fact]
	public void Job12_DailyGiftRefillsTheFreeMinesAndHooks()
	{
		var now = DateTime.UtcNow;
		// Each visit stores a last-gift date relative to now and the free counts bm and bh, then
		// reloads the menu to let it compare.
		void Visit(int year, int hour, int bm, int bh, int day = 0)
		{
			Set("yearad", year); Set("monthad", now.Month); Set("dayad", now.Day - day); Set("hourad", hour); Set("bm", bm); Set("bh", bh);
			Do("load MainMenu"); Do("wait 1.1");
		}
		Launch();
		// An older year refills both counts to 5 and stores the current year.
		Visit(now.Year - 1, 99, 2, 0); // a new year
		Assert.Equal((5, 5, now.Year), (Pref("bm"), Pref("bh"), Pref("yearad")));
		// Two hours on raises bm from 1 to 3 while bh stops at 5, and the current hour is stored.
		Visit(now.Year, now.Hour - 2, 1, 4); // two hours later
		Assert.Equal((3, 5, now.Hour), (Pref("bm"), Pref("bh"), Pref("hourad")));
		// Within the same hour nothing is added.
		Visit(now.Year, now.Hour, 1, 0); // the same hour
		Assert.Equal((1, 0), (Pref("bm"), Pref("bh")));
		// A different day refills both to 5 even though only an hour has passed.
		Visit(now.Year, now.Hour - 1, 1, 0, day: 1); // a new day, an hour later
		Assert.Equal((5, 5), (Pref("bm"), Pref("bh")));
	}

	[Fact]
	public void Job13_FacebookPostPays300OnceADay()
	{
		Launch();
		// Posting before login pays nothing; after login the FBLogin panel is moved off screen to
		// y 1000.
		Do("press FacebookHandler FacebookHandler.post"); // not logged in yet
		Do("press FacebookHandler FacebookHandler.login");
		Assert.Equal(1000f, Find("FBLogin").transform.position.y);
		Do("press FacebookHandler FacebookHandler.post"); Do("wait 0.1");
		// The first post pays 300 and records today, so a second post on the same day pays nothing
		// and the post button is disabled.
		Assert.Equal((310, DateTime.UtcNow.Day), (Pref("score"), Pref("dayfb")));
		Do("load MainMenu"); Do("wait 1");
		Do("press FacebookHandler FacebookHandler.post"); Do("wait 0.1");
		Assert.Equal(310, Pref("score"));
		Assert.False(Get<UnityEngine.UI.Button>("FBPost").interactable);
	}

	[Fact]
	public void Job14_MoreGamesSecretCodePays300Once()
	{
		// Each key is pressed in order as a call to the MoreGames method of that name.
		static void Code(params string[] keys) { foreach (var k in keys) Do("press MoreGames MoreGames." + k); }
		Launch();
		// threeb in place of the second oneb spoils the sequence, so nothing is paid.
		Code("twob", "twob", "fourb", "fourb", "oneb", "threeb", "oneb", "checkb"); // a wrong key breaks it
		Assert.Equal(10, Pref("score"));
		// resetb clears the earlier entry so the right sequence counts; it pays 300 once, sets fr
		// to 1, refreshes ShopScore and closes MoreGames.
		Code("moregames", "facebookpage", "resetb", "twob", "twob", "fourb", "fourb", "oneb", "oneb", "checkb");
		Assert.Contains("more apps", Chartboost.Shown);
		Assert.Equal("fb://page/000000000000000", Application.OpenedURLs.Single());
		Assert.Equal((310, 1), (Pref("score"), Pref("fr")));
		Assert.Equal("310", Text("ShopScore"));
		Assert.Null(Find("MoreGames")); // exit
		Do("load MainMenu");
		// With fr set the same code pays nothing more, and exit still closes the panel.
		Code("twob", "twob", "fourb", "fourb", "oneb", "oneb", "checkb");
		Assert.Equal(310, Pref("score"));
		Code("exit");
		Assert.Null(Find("MoreGames"));
	}

	[Fact]
	public void Job15_TDGameOpensItsStorePage()
	{
		Launch();
		Do("press NetScore NetScore.TDGAME");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.towerdefense", Application.OpenedURLs.Last());
	}
}
