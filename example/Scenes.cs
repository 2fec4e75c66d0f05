/*
 * Builds each scene of the game in code. Register maps the scene names that EngineHost.Load
 * accepts to builder methods. Each builder creates the GameObjects, adds the game's components and
 * wires the public references they read. Add and Fill give every still-null reference field a
 * child object of its own, so a builder only reparents, deactivates or replaces the parts whose
 * placement or state matters. Row lays out numbered objects 10 apart along x. The City builder
 * places the ground, player cars, crates per level, enemy cars and phase gates.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One builder per scene: each makes what the scene file would hold, the objects, the game's
/// components and every reference they read. Panels start hidden, as in the scenes.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.Register("UISplashScreen", Splash);
		EngineHost.Register("UIMainMenu", MainMenu);
		EngineHost.Register("UIItemSelection", Garage);
		EngineHost.Register("ItemSelectionScene", Items);
		EngineHost.Register("LevelSelectionScene", LevelSelection);
		EngineHost.Register("Objective Scene", Objective);
		EngineHost.Register("RCC City", City);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when there is none; an object made with active false starts hidden.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static GameObject[] Row(string name, int count, float z, Transform parent = null)
	{
		// Row("Car", 4, 0) gives Car 1 at x 0, which is active, then Car 2, 3 and 4 at x 10, 20
		// and 30, which are inactive.
		return Enumerable.Range(0, count).Select(i => Make(name + " " + (i + 1), parent, i == 0, i * 10, 0, z)).ToArray();
	}

	// Adds the component and gives each unset public reference field an object of its own, named
	// after the field, under the component's object.
	static T Add<T>(GameObject g) where T : Component { return Fill(g.AddComponent<T>()); }

	/// <summary>
	/// Fields are read from the static type T, and only those still null are set, so references
	/// assigned before the call survive. Value fields such as ints and arrays such as GameObject[]
	/// are never null-matched or never typed to match, and stay with the builder.
	/// </summary>
	static T Fill<T>(T c) where T : Component
	{
		Transform g = c.transform;
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
		{
			// A Component-typed field gets a new child that carries a component of exactly the
			// field's type.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, g));
			else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, g).transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Make(f.Name, g).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
		}
		return c;
	}

	/// <summary>
	/// The size is a world box centred on the object; a trigger makes a new overlap raise
	/// OnTriggerEnter instead of OnCollisionEnter.
	/// </summary>
	static Collider Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static void Plugin() { Make("GooglePlugin").AddComponent<OziPlugin>(); }

	static void Sound() { Add<MySoundManager>(Make("MySoundManager")); }

	static void Splash()
	{
		Make("UISplashScreen").AddComponent<UISplashScreen>();
		Plugin();
	}

	static void MainMenu()
	{
		UIMainMenu menu = Add<UIMainMenu>(Make("UIMainMenu"));
		menu.exitPanel.SetActive(false);
		menu.rateUsPanel.SetActive(false);
		Sound();
		Manager manager = Add<Manager>(Make("Manager"));
		manager.vehicle_array = Row("Car", 4, 0);
		// Each camera spot sits 6 units behind the car of the same index, at the same x.
		manager.CameraLocations = Row("Spot", 4, -6);
		manager.timesec = 5;
		manager.MainCamera.transform.position = new Vector3(0, 2, -10);
		Plugin();
	}

	static void Garage()
	{
		GameObject[] cars = Row("Car", 4, 0);
		LiveManager live = Add<LiveManager>(Make("LiveManager"));
		live.vehicle_array = cars;
		live.CameraLocations = Row("Spot", 4, -6);
		live.timesec = 5;
		live.MainCamera.transform.position = live.CameraLocations[0].transform.position;
		ItemSelectionScript shop = Add<ItemSelectionScript>(Make("ItemSelectionScript"));
		shop.goItemSelection = cars;
		// Spec rows are children of the shop, so their x offsets are relative to it.
		shop.Item_Spec_Panel = Row("Spec", 4, 0, shop.transform);
		shop.car_price.text = "$0";
		shop.buy_button.SetActive(false);
		shop.Nobalance_Panel.SetActive(false);
		Make("VideoReward").AddComponent<VideoReward>().VideoId = MoPubAds._rewardedOnCarSelection;
		Sound();
	}

	static void Items()
	{
		Make("UIItemSelectionScript").AddComponent<UIItemSelectionScript>().goItemSelection = Row("Item", 4, 0);
	}

	static void LevelSelection()
	{
		UILevelSelection ui = Add<UILevelSelection>(Make("UILevelSelection"));
		ui.totalLevels = 5;
		ui.levelCircles = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject level = Make("Level " + (i + 1), ui.levelsSelection.transform);
			// Level 1 gets no Lock child; levels 2 to 5 each get one.
			if (i > 0) Make("Lock", level.transform);
			ui.levelCircles[i] = Make("Selected", level.transform, false).AddComponent<Image>();
		}
		ui.locked_Panel.SetActive(false);
		Sound();
	}

	static void Objective()
	{
		GameObject screen = Make("_Objective");
		Make("Panel", screen.transform);
		Add<_Objective>(screen).crossButton.SetActive(false);
		Sound();
	}

	static void City()
	{
		// The ground spans y -1 to 0. A car box of height 1 centred at y 1 spans 0.5 to 1.5, so
		// the two don't overlap at the start, because the overlap test is strict.
		Box(Make("Ground", null, true, 0, -0.5f, 0), 1000, 1, 1000).tag = "Track";
		GameManager gm = Add<GameManager>(Make("GameManager"));
		gm.dummy_Vehicle.AddComponent<Rigidbody>();
		gm.dummy_Vehicle.SetActive(false);
		gm.destroy_particle.SetActive(false);
		gm.totalAirImage.SetActive(false);
		gm.totalDriftImage.SetActive(false);
		// One inactive particle object is shared by the HitParticles of every car.
		GameObject sparks = Make("Hit Particles", null, false);
		for (int i = 0; i < 4; i++)
		{
			GameObject car = Make("Player", gm.Player_vehicle_parent.transform, false, 0, 1, 0);
			car.tag = "Player";
			Vehicle(car);
			ForAirTime air = Add<ForAirTime>(car);
			air.castRange = 1;
			// The ray cast from castPoint points down: at world y 0.4 with castRange 1, it reaches
			// the ground top at distance 0.4.
			air.castPoint.transform.localPosition = new Vector3(0, -0.6f, 0);
			air.castPoint.transform.localRotation = Quaternion.Euler(90, 0, 0);
			air.castPoint2.transform.localPosition = new Vector3(0, 0.6f, 0);
			air.castPoint2.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			car.AddComponent<HitParticles>().hit_particles = sparks;
			// The trigger spans local z 2 to 3, just past the car body's 2 to 2. Contacts between
			// a parent and its child are skipped anyway.
			GameObject front = Make("Front", car.transform, true, 0, 0, 2.5f);
			Box(front, 2, 1, 1, true);
			front.AddComponent<RecogniseWhoIsHitter>();
		}
		for (int level = 1; level <= 5; level++)
		{
			GameObject crates = Make("Level " + level, gm.level_parent.transform, false);
			// Level 1 gets ten crates, at x -10 down to -55; the other levels get five each.
			for (int k = 0; k < (level == 1 ? 10 : 5); k++)
			{
				GameObject crate = Make("Crate " + (k + 1), crates.transform, true, -10 - 5 * k, 1, 0);
				Box(crate, 1, 1, 1, true);
				crate.AddComponent<BreakableThings>();
				Make("Parts", crate.transform);
				Make("Frag", crate.transform, false);
			}
		}
		// Simple enemies stand at x 20, 30, 40 and 50; the AI cars stand at x 60 and 70.
		GameObject[] simple = Enemies(gm.Simple_AI_vehicle_parent, "SimpleAI", 4, 20);
		GameObject[] ai = Enemies(gm.AI_vehicle_parent, "AI", 2, 60);
		foreach (string phase in new[] { "Phase 1", "Phase 2" })
		{
			// The gates sit at z 40 and 80, and both hold the same two arrays.
			GameObject gate = Make(phase, null, true, 0, 1, phase == "Phase 1" ? 40 : 80);
			Box(gate, 10, 2, 2, true);
			AISwichHandling switcher = gate.AddComponent<AISwichHandling>();
			// Phase 1 gets SimpleAI 3 and 4 only.
			switcher.ai_array_phase1 = simple.Skip(2).ToArray();
			switcher.ai_array_phase2 = ai;
		}
		Make("Pickup", null, true, 5, 1, -40).AddComponent<Rotation>();

		UINController uin = Make("UINController").AddComponent<UINController>();
		// Set before Fill, so it is kept. Add also fills RCC_Demo's spawnPoint as a child at world
		// (0, 1, 0).
		uin.canvasforrcc_Demo = Add<RCC_Demo>(Make("RCC_Demo", null, true, 0, 1, 0)).gameObject;
		uin.musicImages = new[] { new Sprite { name = "Music On" }, new Sprite { name = "Music Off" } };
		Fill(uin);
		foreach (GameObject panel in new[] { uin.gamePaused, uin.levelCompleted, uin.levelFailed, uin.RateUsPanel }) panel.SetActive(false);
		// The assignment runs right to left: restart_next is moved first, then btn_next takes the
		// same parent.
		uin.btn_next.transform.parent = uin.restart_next.transform.parent = uin.levelCompleted.transform;
		foreach (string name in new[] { "Buttons", "Steering", "Accelerometer", "On" }) Make(name, uin.gamePlay.transform).AddComponent<Button>();
		GameObject.Find("On").AddComponent<Image>();
		// Moving the score texts under their panels makes them hide and show with those panels.
		gm.paused_Level_Score_Text.transform.parent = gm.paused_Total_Score_Text.transform.parent = uin.gamePaused.transform;
		gm.complete_Level_Score_Text.transform.parent = gm.complete_Total_Score_Text.transform.parent = uin.levelCompleted.transform;
		gm.failed_Level_Score_Text.transform.parent = gm.failed_Total_Score_Text.transform.parent = uin.levelFailed.transform;
		Add<timming>(Make("timming"));
		Sound();
	}

	static void Vehicle(GameObject car)
	{
		// The body box is solid, so car-to-car overlaps raise OnCollisionEnter.
		Box(car, 2, 1, 4);
		car.AddComponent<RCC_CarControllerV3>();
		Add<PartsSeparation>(car);
	}

	static GameObject[] Enemies(GameObject parent, string tag, int count, float x)
	{
		GameObject[] cars = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			cars[i] = Make(tag + " " + (i + 1), parent.transform, true, x + 10 * i, 1, 0);
			cars[i].tag = tag;
			Vehicle(cars[i]);
			cars[i].AddComponent<RCC_AICarController>();
		}
		return cars;
	}
}
