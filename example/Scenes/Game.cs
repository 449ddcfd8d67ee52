// Scene 2, Game: the offline sea. Fish swim in the plane x 2.6, along z (y 16 to 24). The Main
// Camera at x 12.6 looks along -x (screen right is +z, up is +y) with orthographic size 7 about
// y 19.5, z 5: the screen spans y 12.5 to 26.5, so a touch above its bottom 75 pixels maps above
// y 14.7 at MoveScript's depth 10, onto x 2.6. The bottom strip holds the mine and hook buttons.
// The four kinds the player's fish becomes wait out of sight (y -50), found by name.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly float[] fishScale = { 0.15f, 0.2f, 0.25f, 0.35f };
	static readonly float[] fishSpeed = { 3f, 2.8f, 2.5f, 2.2f };

	// A fish of kind 0 small, 1 medium, 2 light (bigFish), 3 big (shark): tag fish, Rigidbody, collider, GrowScript.
	static GameObject Fish(string name, int kind, float y, float z, Action<GrowScript> set = null)
	{
		var g = Build.Obj(name, 2.6f, y, z, tag: "fish").Scale(fishScale[kind]);
		g.Add<Rigidbody>();
		g.Add<SphereCollider>(c => c.radius = 4f);
		g.Add<GrowScript>(s => { s.smallFish = kind == 0; s.mediumFish = kind == 1; s.bigFish = kind == 2; s.shark = kind == 3; set?.Invoke(s); });
		return g;
	}

	// The player's fish: MoveScript and GrowScript, ismine; static ones stay still until cloned.
	static GameObject Player(string name, int kind, float y, float z, bool isStatic)
	{
		var g = Fish(name, kind, y, z, s => { s.ismine = true; s.isStatic = isStatic; });
		g.Add<MoveScript>(m => { m.isStatic = isStatic; m.speed = fishSpeed[kind]; m.smooth = 0.95f; m.leftEdge = -6f; m.rightEdge = 16f; m.leftSpawn = -5.5f; m.rightSpawn = 15.5f; });
		return g;
	}

	static GameObject Effect(string name, float life) => World.Prefab(() => { var p = Build.Obj(name); p.Add<DestroyScript>(d => d.time = life); return p; });

	static GameObject Icon(string name) => World.Prefab(() => { var p = Build.Obj(name, tag: "uifish").Scale(0.3f); p.Add<lerpScale>(l => l.overTime = 0.3f); return p; });

	static void Game()
	{
		Build.MainCamera(12.6f, 19.5f, 5f, 7f);
		Sounds(Build.Obj("AudioObj"));

		// the player's fish, and the kinds it becomes
		Player("Fish", 0, 19f, 5f, false);
		Player("smallfishs", 0, -50f, -100f, true);
		Player("MediumFishs", 1, -50f, -90f, true);
		Player("lightfishs", 2, -50f, -80f, true);
		Player("BigFishs", 3, -50f, -70f, true);

		// the sea's own fish and food
		var food = World.Prefab(() => { var p = Build.Obj("Food", tag: "fishfood").Scale(0.3f); p.Add<Rigidbody>(); p.Add<SphereCollider>(c => c.radius = 1f); return p; });
		GameObject Natural(string name, int kind) => World.Prefab(() =>
		{
			var p = Fish(name, kind, 0f, 0f, s => s.size = 4);
			p.Add<NaturalFish>(n => { n.smallFish = kind == 0; n.mediumFish = kind == 1; n.bigFish = kind == 2; n.shark = kind == 3; });
			return p;
		});
		Build.Obj("Handler").Add<HandlerScript>(h => { h.foodobj = food; h.smallobj = Natural("SmallFish", 0); h.mediumboj = Natural("MediumFish", 1); h.bigobj = Natural("LightFish", 2); h.sharkobj = Natural("BigFish", 3); });

		// the mine and the hook
		var explosion = Effect("Explosion", 1f);
		var mine = World.Prefab(() => { var p = Build.Obj("Mine").Scale(0.5f); p.Add<SphereCollider>(); p.Add<mineScript>(m => m.exp = explosion); return p; });
		var hook = World.Prefab(() =>
		{
			var p = Build.Obj("Hook").Scale(0.3f);
			p.Add<SphereCollider>(); p.Add<PhotonView>();
			p.Add<hookscript>(h => { h.Speed = 8f; h.effectrate = 0.2f; h.hookeffect = Effect("Bubbles", 0.5f); h.exp = explosion; });
			return p;
		});

		// the HUD, between the camera and the fish (x 8)
		foreach (var (name, kind, z, prefab) in new[] { ("MineButton", "Mine", -4f, mine), ("HookButton", "Hook", -2f, hook) })
		{
			var b = Build.Obj(name, 8f, 13.6f, z);
			b.Add<BoxCollider>();
			b.Add<UIVoids>(u => { u.mine = kind == "Mine"; u.hook = kind == "Hook"; u.mineobj = prefab; });
			b.Add<KeepScale>();
			var badge = Build.Obj(kind + "Badge", 0.5f, 0.5f, 0f, b);
			Build.Obj(kind + "Count", 0f, 0f, 0f, badge).Add<TextMesh>().gameObject.Add<mineNumber>(n => n.isMine = kind == "Mine");
		}
		var ui = Build.Obj("Gameui", 8f, 25.6f, 8f);
		ui.Add<Gameui>(g => { g.smallobj = Icon("UiSmall"); g.mediumboj = Icon("UiMedium"); g.bigobj = Icon("UiLight"); g.sharkobj = Icon("UiBig"); });
		Build.Obj("barButton", 0f, 0f, -6.1f, ui).transform.localScale = new Vector3(0.2f, 0.2f, 0.05f);
		Build.Obj("pos1", 0f, 0f, -8f, ui);
		Build.Obj("pos2", 0f, 0f, -4.5f, ui);
		Build.Obj("ScoreText", 8f, 25.6f, 14f, tag: "uiscore").Add<TextMesh>();

		// scenery behind the fish
		Build.Obj("BackFish", -3f, 18f, 0f).Scale(0.2f).Add<BackMove>(b => { b.speed = 1.5f; b.ydown = 16f; b.yup = 23f; b.leftz = -10f; b.rightz = 20f; });
		Build.Obj("Jelly", 0f, 18f, 12f).Scale(0.3f).Add<JellyFish>(j => { j.down = 16f; j.up = 22f; j.speed = 1f; });
		var star = Build.Obj("Starfish", 0f, 13f, -2f).Scale(0.5f);
		star.Add<SpinMe>(s => { s.speed = 30f; s.updown = true; s.upamount = 0.3f; s.upspeed = 0.3f; });
		Build.Obj("Sparkle", 0f, 1f, 0f, star).SetActive(false);
	}
}
