// Scene 0 (Start) and scene 1 (MainMenu): the objects their scripts look up by name or tag, with
// the inspector values and prefabs of the menu. The camera looks along -x: screen right is +z, up +y.
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	static void StartScene()
	{
		Obj("StoreObj").Add<StoreStartUp>();
		Obj("StartUpStuff").Add<StartUpStuff>(s => s.startScore = 10);
		Obj("unityAdsInt").Add<unityAdsInt>(u => { u.android = false; u.ios = true; });
	}

	static void MainMenu()
	{
		MainCamera(12.6f, 19, 3.5f, 5);
		Sounds(Obj("AudioObj"));
		Sounds(Obj("Sounds"));
		var canvas = Obj("Canvas");
		var ui = Obj("UI");
		ui.Add<Animator>();

		// The menu's buttons (3D, tapped: OnMouseDown).
		Obj("Logo", 0, 4, 0, ui).Add<lerpScale>(l => { l.overTime = 0.5f; l.amount = 1; });
		Obj("PlayButton", 0, 2, 0, ui).Add<UIVoids>(u => { u.changeScene = true; u.SceneName = "Game"; u.setAnim = true; });
		Obj("TankButton", 0, 1, 0, ui).Add<UIVoids>(u => { u.changeScene = true; u.SceneName = "Tank"; });
		Obj("MineButton", 0, 0, -3, ui).Add<UIVoids>(u => u.buyMine = true);
		Obj("HookButton", 0, 0, -2, ui).Add<UIVoids>(u => u.buyHook = true);
		Obj("MuteButton", 0, 0, -1, ui).Add<UIVoids>(u => u.mute = true);
		Obj("NameButton", 0, 0, 0, ui).Add<UIVoids>(u => { u.NameChange = true; u.input = InputRoomPrefab(); });
		Obj("AchievementsButton", 0, 0, 1, ui).Add<UIVoids>(u => { u.Achivments = true; u.Trophy = TrophyPrefab(); });
		Obj("MoreGamesButton", 0, 0, 2, ui).Add<UIVoids>(u => u.moreGames = true);
		Obj("FacebookButton", 0, 0, 3, ui).Add<UIVoids>(u => u.facebookBtn = true);
		Obj("RateButton", 0, 0, 4, ui).Add<UIVoids>(u => u.rateApp = true);
		Obj("menuScore", 0, 5, 0, ui).Add<TextMesh>().gameObject.Add<menuScore>();

		// Play online (a root object: NetworkJoin keeps itself across scenes) and alone (under UI, so it
		// is not kept and the online button alone creates the fish).
		var loading = World.Prefab(() => { var p = Obj("Loading"); p.Add<Text>(t => t.text = "Loading..."); p.Add<InsUiStart>(); return p; });
		Obj("OnlineButton", 0, 3, -1).Add<NetworkJoin>(n => { n.isOffline = false; n.loading = loading; });
		Obj("OfflineButton", 0, 3, 1, ui).Add<NetworkJoin>(n => { n.isOffline = true; n.loading = loading; });

		// The fish the player steers in the menu.
		Obj("MenuFish", 2.6f, 19, 3.5f).Add<MoveScript>(m => { m.isMenuScene = true; m.offsetmenu = 10; m.speed = 3; m.smooth = 0.95f; m.leftEdge = -6; m.rightEdge = 13; m.leftSpawn = 12; m.rightSpawn = -5; });

		// Shop.
		var noadsPop = World.Prefab(() =>
		{
			var p = Obj("NoAdsPop");
			Obj("NoAdsPopBuy", 0, 0, -1, p).Add<noAdsButtonScript>(n => n.noads = true);
			Obj("NoAdsPopClose", 0, 0, 1, p).Add<UIVoids>(u => u.destroyparent = true);
			return p;
		});
		Obj("ShopVoidHandler").Add<ShopVoidHandler>(s => s.noadsobj = noadsPop);
		Obj("NoAdsButton", 0, -1, -1, ui).Add<noAdsButtonScript>(n => n.noads = true);
		Obj("RestoreButton", 0, -1, 1, ui).Add<noAdsButtonScript>(n => n.restore = true);
		Obj("ShopScore", 0, 0, 0, canvas, "candyt").Add<Text>();

		// Ads, daily gift, tutorial.
		var rewardAds = World.Prefab(() =>
		{
			var p = Obj("RewardAds");
			Obj("WatchVideo", 0, 0, 0, p).Add<ChartBoostStarter>(c => c.RewardSugar = 300);
			Obj("RewardAdsClose", 0, 1, 0, p).Add<UIVoids>(u => u.destroyparent = true);
			return p;
		});
		Obj("RewardAdsCaller").Add<RewardAdsCaller>(r => r.RewardAds = rewardAds);
		Obj("IntAdShow").Add<IntAdShow>();
		Obj("TimerScript").Add<TimerScript>();
		Obj("Tutorial", 0, 0, 0, canvas).Add<TutorialScript>();

		// More games panel, with its secret buttons (UI buttons calling MoreGames).
		var more = Obj("MoreGames", 0, 0, 0, canvas, "moregames");
		more.Add<MoreGames>();
		Obj("MoreGamesScore", 0, 1, 0, more, "candyt").Add<Text>();

		// Facebook.
		Obj("Interactive Console").Add<InteractiveConsole>();
		Obj("FBLogin", 0, -2, -1, canvas).Add<Button>();
		Obj("FBPost", 0, -2, 1, canvas).Add<Button>();
		Obj("FacebookHandler").Add<FacebookHandler>(f => f.Reward = 300);
		Obj("Testing").Add<Testing>(t => { t.inter = GameObject.Find("Interactive Console").GetComponent<InteractiveConsole>(); t.overTime = 0.2f; t.source = Vector3.one; t.target = Vector3.one * 1.2f; });

		// Top scores: NetScore keeps itself across scenes; its labels name1..10 and score1..10.
		var top = Obj("TopPanel", 0, 0, 0, canvas);
		Obj("NetScore").Add<NetScore>(n => n.text = top.Add<Text>());
		for (int i = 1; i <= 10; i++)
		{
			Obj("name" + i, -1, -i * 0.5f, 0, top, "topname").Add<Text>();
			Obj("score" + i, 1, -i * 0.5f, 0, top, "topscore").Add<Text>();
		}
	}

	static void Sounds(GameObject g)
	{
		g.Add<AudioSource>();
		g.Add<Audio>(a =>
		{
			a.clickSound = new AudioClip("click"); a.eatenSound = new AudioClip("eaten"); a.collectSound = new AudioClip("collect");
			a.mineSound = new AudioClip("mine"); a.hookSound = new AudioClip("hook");
		});
	}

	// The name input: InputRoom (moves itself under Canvas) with its SetName button.
	static GameObject InputRoomPrefab() => World.Prefab(() =>
	{
		var p = Obj("InputRoom");
		p.Add<InputField>();
		p.Add<InputRoom>();
		Obj("SetName", 0, -1, 0, p).Add<SetName>();
		return p;
	});

	// Achievements: for food, player, shark and fish a text (AchiveText), its bar and its reward button.
	static GameObject TrophyPrefab()
	{
		var pop = World.Prefab(() =>
		{
			var p = Obj("PopReward");
			p.Add<UIVoids>(u => u.destroy = true);
			Obj("RewardText", 0, 0, 0, p).Add<TextMesh>().gameObject.Add<RewardText>();
			return p;
		});
		return World.Prefab(() =>
		{
			var p = Obj("Trophy");
			Obj("TrophyClose", 0, 3, 3, p).Add<UIVoids>(u => u.destroyparent = true);
			Tier(p, "Food", 1, 1, 10, 50, 200, 500, 1000, pop);
			Tier(p, "Player", 0, 1, 5, 20, 50, 100, 300, pop);
			Tier(p, "Shark", -1, 1, 5, 10, 25, 50, 100, pop);
			Tier(p, "Fish", -2, 1, 10, 30, 100, 300, 1000, pop);
			return p;
		});
	}

	static void Tier(GameObject trophy, string kind, float y, int m1, int m2, int m3, int m4, int m5, int m6, GameObject pop)
	{
		var btn = Obj(kind + "Button", 0, y, 2, trophy).Add<Button>(b => b.interactable = false);
		var text = Obj(kind + "Text", 0, y, -2, trophy).Add<TextMesh>().gameObject.Add<AchiveText>(a =>
		{
			a.food = kind == "Food"; a.player = kind == "Player"; a.shark = kind == "Shark"; a.fish = kind == "Fish";
			a.max1 = m1; a.max2 = m2; a.max3 = m3; a.max4 = m4; a.max5 = m5; a.max6 = m6;
			a.btn = btn; a.PopReward = pop;
		});
		Obj(kind + "Bar", 0, y, 0, trophy).Add<AchiveBar>(b =>
		{
			b.food = text.food; b.player = text.player; b.shark = text.shark; b.fish = text.fish; b.info = text;
		});
	}
}
