// Scene 3, Online: the shared sea, and the Photon prefabs (Unity's Resources) found by name. Fish
// swim in the plane x 2.6, along z (y 16 to 23). The Main Camera at x 12.6 looks along -x (screen
// right is +z, up is +y) with orthographic size 5 about y 19.5, z 3.5, and follows the player's
// fish; the buttons and labels ride on it. Food, AI fish and bonuses are room objects (a PhotonView
// with no owner); the players' fish, mines and hooks are instantiated through Photon.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	// The players' ten kinds in their order of growth: OnlinePG.type 1 to 10.
	static readonly string[] onlineKinds = { "1Small", "9GreenYello", "2Purple", "8Bubble", "10Red", "4Shok", "3Green", "7Hammer", "6Willy", "5Blue" };
	// The AI fish: name, OnlineGrow.type, scale, speed, and where the scene holds one.
	static readonly (string name, int type, float scale, float speed, float y, float z)[] onlineAI =
		{ ("SmallFish", 0, 0.3f, 1.6f, 17f, -3f), ("MediumFish", 3, 0.6f, 1.4f, 22.5f, 12f), ("BigFish", 6, 0.9f, 1.2f, 16f, 15f), ("SharkFish", 9, 1.3f, 1f, 23f, -8f) };

	static void PhotonPrefabs()
	{
		var emotes = new GameObject[6];
		string[] emoteNames = { "non", "smile", "wierd", "angry", "angel", "devil" };
		for (int i = 0; i < 6; i++) emotes[i] = OnlineFx(emoteNames[i], 3f);
		var boom = OnlineFx("explosion", 1f);
		for (int i = 0; i < 10; i++) Resources.Add(onlineKinds[i], World.Prefab(() => PlayerFish(onlineKinds[i], i + 1, emotes)));
		Resources.Add("mine", World.Prefab(() =>
		{
			var p = Obj("mine").Scale(0.5f);
			p.Add<SphereCollider>(); p.Add<PhotonView>();
			p.Add<OnlineMine>(m => m.exp = boom);
			p.Add<DestroyScript>(d => { d.online = true; d.time = 30f; });
			return p;
		}));
		var trail = OnlineFx("hookeffect", 0.5f);
		Resources.Add("hook", World.Prefab(() =>
		{
			var p = Obj("hook").Scale(0.3f);
			p.Add<SphereCollider>(); p.Add<PhotonView>();
			p.Add<hookscript>(h => { h.online = true; h.Speed = 8f; h.effectrate = 0.2f; h.hookeffect = trail; h.exp = boom; });
			return p;
		}));
		Resources.Add("SpeedBonus", World.Prefab(() => OnlineBonus("SpeedBonus", "speedb", 0, 100, 0)));
		Resources.Add("MineBonus", World.Prefab(() => OnlineBonus("MineBonus", "mineb", 0, 100, 0)));
		Resources.Add("HookBonus", World.Prefab(() => OnlineBonus("HookBonus", "hookb", 0, 100, 0)));
		Resources.Add("food", World.Prefab(() => OnlineFood("food", 0, 100, 0)));
		foreach (var ai in onlineAI) Resources.Add(ai.name, World.Prefab(() => OnlineAI(ai.name, ai.type, ai.scale, ai.speed, 0, 100, 0)));
	}

	// A player's fish of kind type: small 1-3, medium 4-6, big 7-9, shark 10.
	static GameObject PlayerFish(string name, int type, GameObject[] emotes)
	{
		bool small = type <= 3, med = type > 3 && type <= 6, big = type > 6 && type < 10, shark = type == 10;
		var p = Obj(name, tag: "Oplayer").Scale(0.4f + 0.06f * type);
		p.Add<Rigidbody>(); p.Add<CapsuleCollider>(); p.Add<Animator>(); p.Add<PhotonView>();
		p.Add<OnlinePG>(g => { g.type = type; g.smallFish = small; g.mediumFish = med; g.bigFish = big; g.shark = shark; });
		p.Add<OnlineMove>(m =>
		{
			m.type = type; m.speed = 5f; m.smallfish = small; m.medfish = med; m.bigfish = big; m.sharkfish = shark;
			m.non = emotes[0]; m.smile = emotes[1]; m.wierd = emotes[2]; m.angry = emotes[3]; m.angel = emotes[4]; m.devil = emotes[5];
		});
		Obj("Spos", 0, 0, 1, p);
		Obj("Trailpos", 0, 0, -1, p).Add<TrailRenderer>(t => t.enabled = false);
		Obj("PlayerName", 0, 2, 0, p).Add<TextMesh>().gameObject.Add<PlayerColor>();
		return p;
	}

	// An AI fish: it hunts smaller players it sees (a trigger) and eats or is eaten on contact.
	static GameObject OnlineAI(string name, int type, float scale, float speed, float x, float y, float z)
	{
		var p = Obj(name, x, y, z, tag: "fish").Scale(scale);
		p.Add<Rigidbody>(); p.Add<CapsuleCollider>(); p.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 4f; });
		p.Add<Animator>(); p.Add<PhotonView>();
		p.Add<OnlineGrow>(g => { g.type = type; g.smallFish = type == 0; g.mediumFish = type == 3; g.bigFish = type == 6; g.shark = type == 9; g.lerpSpeed = 90f; });
		p.Add<FishLookAt>(f => { f.online = true; f.speed = speed; f.lerpSpeed = 90f; f.leftside = -6f; f.rightside = 14f; f.smallFish = type == 0; f.medFish = type == 3; f.bigFish = type == 6; f.shark = type == 9; });
		Obj("Spos", 0, 0, 1, p);
		return p;
	}

	static GameObject OnlineFood(string name, float x, float y, float z, int index = 0)
	{
		var p = Obj(name, x, y, z, tag: "fishfood").Scale(0.3f);
		p.Add<Rigidbody>(); p.Add<SphereCollider>(); p.Add<PhotonView>(); p.Add<FoodScript>(); p.Add<FFindex>(f => f.index = index);
		return p;
	}

	// A bonus: its parent is what the spawner moves away and back.
	static GameObject OnlineBonus(string name, string tag, float x, float y, float z)
	{
		var p = Obj(name + "Holder", x, y, z);
		var b = Obj(name, 0, 0, 0, p, tag).Scale(0.5f);
		b.Add<SphereCollider>(c => c.isTrigger = true); b.Add<Animator>(); b.Add<PhotonView>(); b.Add<BonusScript>();
		return p;
	}

	static GameObject OnlineFx(string name, float life) => World.Prefab(() => { var p = Obj(name); p.Add<DestroyScript>(d => d.time = life); return p; });

	static GameObject Tap(string name, float x, float y, GameObject parent) { var g = Obj(name, x, y, 0, parent); g.Add<BoxCollider>(); return g; }

	static void Online()
	{
		var h = Obj("OnlineHandler");
		h.Add<PhotonView>();
		h.Add<OnlineHandler>(o => { o.foodobj = "food"; o.smallobj = "SmallFish"; o.mediumboj = "MediumFish"; o.bigobj = "BigFish"; o.sharkobj = "SharkFish"; o.waitTime = 9f; });
		h.Add<FishSpawner>(); h.Add<TopScore>();
		Sounds(Obj("AudioObj"));
		Obj("Look", 30f, 19.5f, 3.5f);
		Obj("Rays", -5f, 26f, 5f).Add<LookScript>();
		Obj("left", 2.6f, 19.5f, -11f, tag: "left");
		Obj("right", 2.6f, 19.5f, 18f, tag: "right");

		// Where eaten fish, bonuses and food come back.
		foreach (var (y, z) in new[] { (17f, -9f), (21f, -9f), (17f, 16f), (21f, 16f) }) Obj("spawn", 2.6f, y, z, tag: "spawn");
		foreach (var (y, z) in new[] { (18f, 1f), (21f, 7f), (17f, 10f) }) Obj("bonusspawn", 2.6f, y, z, tag: "bonuss");
		float[][] food = { new[] { 19f, 0f }, new[] { 21f, 5f }, new[] { 17f, 8f } };
		for (int i = 0; i < 3; i++)
		{
			Obj("foodspawn" + (i + 1), 2.6f, food[i][0], food[i][1], tag: "foods");
			OnlineFood("food" + (i + 1), 2.6f, food[i][0], food[i][1], i + 1);
		}

		// The room's own fish, bonuses and a fish passing by.
		foreach (var ai in onlineAI) OnlineAI(ai.name, ai.type, ai.scale, ai.speed, 2.6f, ai.y, ai.z);
		OnlineBonus("SpeedBonus", "speedb", 2.6f, 18f, 1f);
		OnlineBonus("MineBonus", "mineb", 2.6f, 21f, 7f);
		OnlineBonus("HookBonus", "hookb", 2.6f, 17f, 10f);
		Obj("NaturalFish", 2.6f, 24.5f, -5f).Add<Rigidbody>().gameObject.Add<PhotonView>().gameObject.Add<NaturalFOnline>(n => { n.smallFish = true; n.speed = 2f; });

		// The camera, its ten bars (the kind now) and the buttons and labels on it (local x is world +z).
		var cam = MainCamera(12.6f, 19.5f, 3.5f, 5f);
		var bars = new GameObject[10];
		for (int i = 0; i < 10; i++) bars[i] = Obj("bar" + (i + 1), 0, 4.5f, 1, cam);
		cam.Add<CameraScript>(c => { c.one = bars[0]; c.two = bars[1]; c.three = bars[2]; c.four = bars[3]; c.five = bars[4]; c.six = bars[5]; c.seven = bars[6]; c.eight = bars[7]; c.nighn = bars[8]; c.ten = bars[9]; c.zstop = 6f; c.ystopdown = 17f; c.ystopup = 22f; c.speed = 0.5f; });
		Obj("OnlineGameui").Add<OnlineGameui>();
		var hud = Obj("Hud", 0, 0, 1, cam);
		var bar = Obj("Bar", 0, 4.3f, 0, hud);
		bar.transform.localEulerAngles = new Vector3(0f, 90f, 0f); // the size bar lies along world z, as OnlineGameui sets it
		Obj("barButton", 0, 0, -6.1f, bar); Obj("pos1", 0, 0, -6.6f, bar); Obj("pos2", 0, 0, -5.6f, bar);
		var mine = Tap("MineButton", -7, -4, hud);
		mine.Add<OnlineUV>(u => u.mine = true);
		Obj("mineNumber", 0, 0, 0, Obj("mineText", 0, -0.6f, 0, mine)).Add<TextMesh>().gameObject.Add<mineNumber>(n => { n.online = true; n.isMine = true; });
		var hook = Tap("HookButton", -5.5f, -4, hud);
		hook.Add<OnlineUV>(u => u.hook = true);
		Obj("hookNumber", 0, 0, 0, Obj("hookText", 0, -0.6f, 0, hook)).Add<TextMesh>().gameObject.Add<mineNumber>(n => n.online = true);
		Tap("ExitButton", 7.5f, 4, hud).Add<OnlineUV>(u => u.exit = true);
		var ns = Obj("NetScore").Add<NetScore>();
		var top = Tap("TopButton", 7.5f, 2.8f, hud);
		top.Add<Animator>();
		top.Add<OnlineUV>(u => { u.topscore = true; u.ns = ns; });
		var panel = Obj("TopPanel", 4, 0, 0, hud);
		for (int i = 1; i <= 10; i++)
		{
			Obj("name" + i, -1, 3 - i * 0.5f, 0, panel, "topname").Add<Text>();
			Obj("score" + i, 1, 3 - i * 0.5f, 0, panel, "topscore").Add<Text>();
		}
		// The room's players, 1 to 5 by id: TopScore's topnN (coloured) and topscN.
		for (int i = 1; i <= 5; i++)
		{
			Obj("topn" + i, -7.5f, 4.2f - i * 0.5f, 0, hud, "topn").Add<Text>().gameObject.Add<PlayerColor>(c => c.iftext = true);
			Obj("topsc" + i, -6f, 4.2f - i * 0.5f, 0, hud, "tops").Add<Text>();
		}
		// The emotes: nonButton opens the row, the others send their emote.
		var smiles = Obj("SmilePanel", 5, -4, 0, hud);
		smiles.Add<Animator>();
		string[] emote = { "nonButton", "smileButton", "wierdButton", "angryButton", "angelButton", "devilButton" };
		for (int i = 0; i < 6; i++) Tap(emote[i], i * 0.6f, 0, smiles).Add<SmileControll>(s => s.index = i + 1);
	}
}
