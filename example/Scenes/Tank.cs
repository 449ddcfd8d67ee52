// Scene 4 (Tank): the aquarium the player feeds and defends. The tank is the plane x = 3, y 16.7 to
// 21.5 (floor 15.31), z -2.5 to 9.5; the camera looks along -x: screen right is +z, up +y. Fish have a
// solid body (SphereCollider: the shark and mines hit it) and a trigger (BoxCollider: the food, the
// smaller fish and the side walls they meet); the walls are solid so the crab bumps into them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	static GameObject TankCoin(string name, int value) => World.Prefab(() =>
	{
		var p = Obj(name, tag: "coins").Scale(0.3f);
		p.Add<SphereCollider>(c => c.isTrigger = true);
		p.Add<CurrencyClick>(c => c.value = value);
		return p;
	});

	// A fish kind: its inspector values, the body and mouth colliders, the model and its two mouth points.
	static GameObject TankFish(string name, int size, float scale, float feedTime, GameObject coin, GameObject coin2, GameObject gold) => World.Prefab(() =>
	{
		var p = Obj(name, tag: "tankfish").Scale(scale);
		p.Add<Rigidbody>(r => r.isKinematic = true);
		p.Add<SphereCollider>(c => c.radius = 0.3f / scale);
		p.Add<BoxCollider>(c => { c.isTrigger = true; c.size = Vector3.one * 0.4f / scale; });
		var model = Obj("Model", 0, 0, 0, p);
		model.Add<SkinnedMeshRenderer>(r => r.material = new Material(name + " healthy"));
		model.Add<Animator>();
		var move = p.Add<TankMovment>(m => { m.speed = 1.5f; m.hungerSpeed = 5; });
		p.Add<TankControl>(t =>
		{
			t.FishSize = size; t.movement = move;
			t.healthy = model.GetComponent<SkinnedMeshRenderer>().material; t.sick = new Material(name + " sick"); t.royal = new Material(name + " royal");
			t.royalTime = 45; t.DropObject = coin; t.DropObject2 = coin2; t.DropObject3 = gold; t.DropTime = 10;
			t.FeedTime = feedTime; t.HungerTimeToDie = 25;
			t.foodPos1 = Obj("FoodPos1", 0, 0, 1.5f, p); t.foodPos2 = Obj("FoodPos2", 0, 0, 0.5f, p);
		});
		return p;
	});

	static void Tank()
	{
		MainCamera(10.3f, 19, 3.5f, 4);
		Sounds(Obj("AudioObj"));

		// The tank's bounds (TankMovment keeps fish inside), where fish look, and the side walls.
		Obj("BottomEdge", 3, 16.7f, 3.5f); Obj("TopEdge", 3, 21.5f, 3.5f); Obj("LeftEdge", 3, 19, -2.5f); Obj("RightEdge", 3, 19, 9.5f);
		Obj("LeftLook", 3, 19, -50, tag: "left"); Obj("RightLook", 3, 19, 50, tag: "right");
		Obj("LeftWall", 3, 19, -22.3f, tag: "leftedge").Add<SphereCollider>(c => c.radius = 20);
		Obj("RightWall", 3, 19, 29.3f, tag: "rightedge").Add<SphereCollider>(c => c.radius = 20);

		// What the handler drops: food of three levels, the mine, the shark.
		var food = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			int level = i + 1;
			food[i] = World.Prefab(() =>
			{
				var p = Obj("Food" + level, tag: "fishfood").Scale(0.3f);
				p.Add<SphereCollider>(c => c.isTrigger = true);
				p.Add<TankFishFood>(f => f.foodType = level);
				return p;
			});
		}
		var explosion = World.Prefab(() => { var p = Obj("Explosion"); p.Add<DestroyScript>(d => d.time = 1); return p; });
		var mine = World.Prefab(() => { var p = Obj("Mine").Scale(0.6f); p.Add<SphereCollider>(); p.Add<TankMine>(m => m.exp = explosion); return p; });
		var shark = World.Prefab(() =>
		{
			var p = Obj("Shark", tag: "Oplayer");
			p.Add<Rigidbody>(r => r.isKinematic = true);
			p.Add<SphereCollider>(c => c.radius = 1);
			var model = Obj("Model", 0, 0, 0, p);
			p.Add<TankAttackerController>(a => { a.fastSpeed = 5; a.slowSpeed = 1; a.speedAdd = 4; a.mator = model.Add<Animator>(); a.foodPos1 = Obj("FoodPos1", 0, 0, 1.5f, p); a.foodPos2 = Obj("FoodPos2", 0, 0, 0.5f, p); });
			return p;
		});

		var canvas = Obj("Canvas");
		Text Label(string n, string t) => Obj(n, 0, 0, 0, canvas).Add<Text>(x => x.text = t);
		GameObject Sign(string n) => Obj(n, 0, 0, 0, canvas);
		Obj("TankHandler").Add<TankHandler>(h => { h.Score = 300; h.scoreText = Label("ScoreText", "300"); h.SharkAttackTime = 60; h.food = food; h.mine = mine; h.attacker = shark; });

		// The fish: three kinds, each dropping bronze, then silver, and gold once royal.
		GameObject bronze = TankCoin("BronzeCoin", 10), silver = TankCoin("SilverCoin", 25), gold = TankCoin("GoldCoin", 50);
		var fishes = new[]
		{
			TankFish("SmallFish", 0, 0.25f, 15, bronze, silver, gold),
			TankFish("MediumFish", 1, 0.4f, 25, silver, silver, gold),
			TankFish("PurpleFish", 2, 0.6f, 35, gold, gold, gold),
		};
		var placed = new (int kind, float y, float z)[] { (0, 18, 0), (0, 19.5f, 3), (0, 17.5f, 6), (1, 20, 8) };
		for (int i = 0; i < placed.Length; i++)
		{
			var f = placed[i];
			Object.Instantiate(fishes[f.kind], new Vector3(3, f.y, f.z), Quaternion.identity).name = fishes[f.kind].name + (i + 1);
		}
		var crab = Obj("TankCrab", 3.5f, 15.31f, 3).Scale(0.5f);
		crab.Add<Rigidbody>(r => r.isKinematic = true);
		crab.Add<BoxCollider>();
		crab.Add<TankCrab>(c => c.Speed = 1.5f);

		// The shop: fish, food level, food count, weapon (UI buttons calling TankGameMenuButtons).
		Obj("TankMenu", 0, 0, 0, canvas).Add<TankGameMenuButtons>(m =>
		{
			m.foodPriceText = Label("FoodPriceText", "50"); m.foodQuantText = Label("FoodQuantText", "150"); m.weaponPriceText = Label("WeaponPriceText", "1000");
			m.foodTypeObjs = new[] { Sign("FoodType1"), Sign("FoodType2"), Sign("FoodType3") };
			m.foodQuantObjs = new[] { Sign("FoodCount1"), Sign("FoodCount2"), Sign("FoodCount3"), Sign("FoodCount4") };
			for (int i = 1; i < 4; i++) { if (i < 3) m.foodTypeObjs[i].SetActive(false); m.foodQuantObjs[i].SetActive(false); }
			m.fishesObjs = fishes;
			m.LeftSide = Obj("LeftSide", 3, 19, -1.5f); m.RightSide = Obj("RightSide", 3, 19, 8.5f);
		});
		Obj("BackButton", 0, 0, 0, canvas).Add<UIVoids>(u => { u.changeScene = true; u.SceneName = "MainMenu"; });
	}
}
