/*
 * Drives the city level through scripted moves, waits, turns and clicks and checks scoring,
 * damage, timers, level goals, completion and failure. CityTest seeds the level and vehicle
 * preferences before loading the scene, and its helpers chain position steps into crate breaks,
 * rams, wrecks and flights that both test classes build on. Rewards show as levelCash during play
 * and as the saved PlayerTotalCash once a level ends: 5000 is added on completion and 2000 taken
 * on failure (500 becomes -1500, 0 becomes -2000).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays a level of the RCC City scene as the level selection leaves it: the car drives by moves.
/// </summary>
public abstract class CityTest : SceneTest
{
	/// <summary>
	/// Both preferences are written before the load so the scene can read them as it starts; the
	/// short wait lets the setup run before a test checks the level, car and HUD.
	/// </summary>
	protected static void Play(int level, int vehicle = 0)
	{
		PlayerPrefs.SetInt("levelNumber", level);
		PlayerPrefs.SetInt("VehicleId", vehicle);
		EngineHost.Load("RCC City");
		Run("wait 0.02");
	}

	protected static GameManager Game { get { return GameManager.Instance; } }
	protected static Image Health(string car) { return GameObject.Find(car).GetComponent<PartsSeparation>().healthbar; }

	/// <summary>
	/// Crate k, counted from zero, is hit at x = -10 - 5k, so Crates(3) visits -10, -15 and -20;
	/// the car is then parked at (0, 1, -20).
	/// </summary>
	protected static void Crates(int count)
	{
		for (int k = 0; k < count; k++) Run("move Player " + (-10 - 5 * k) + " 1 0", "wait 0.02");
		Run("move Player 0 1 -20", "wait 0.02");
	}

	// The front trigger and the body touch the enemy in the same frame, then the car backs off.
	protected static void Ram(float x) { Run("move Player " + x + " 1 -3.5", "wait 0.02", "move Player 0 1 -20", "wait 0.02"); }

	/// <summary>
	/// Each ram is followed by two seconds because a ram right after another does no damage, as
	/// ThreeRamsTwoSecondsApartWreckAnEnemy shows by health staying at 0.6; three counted rams
	/// wreck the enemy.
	/// </summary>
	protected static void Wreck(float x)
	{
		for (int i = 0; i < 3; i++) { Ram(x); Run("wait 2"); }
	}

	/// <summary>
	/// Holds the car at height 10 for the given time and then sets it down for a step; at the rate
	/// of 5 counts per 0.1 s seen in the air-time test, Fly(10) counts 500.
	/// </summary>
	protected static void Fly(float seconds) { Run("move Player 0 10 0", "wait " + seconds, "move Player 0 1 0", "wait 0.02"); }
}

public class LevelTests : CityTest
{
	[Fact]
	public void SetupTurnsOnTheLevelAndCarAndItsHud()
	{
		Play(4, 2);
		Assert.True(Game.level_parent.transform.GetChild(3).gameObject.activeSelf);
		// The level number counts from one and the vehicle id from zero: level 4 turns on level
		// child 3, and vehicle 2 turns on only car child 2.
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Game.Player_vehicle_parent.transform.GetChild(i).gameObject.activeSelf));
		Assert.Equal("4", Game.level_Num.text);
		Assert.True(Game.totalDriftImage.activeSelf);
		Assert.False(Game.level_Box_count_Image.activeSelf || Game.level_Car_count_Image.activeSelf || Game.totalAirImage.activeSelf);
		Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
		// Playing again reloads the scene, and the new level's behaviour type replaces the old
		// one.
		Play(3);
		Assert.Equal(RCC_Settings.BehaviorType.Fun, RCC_Settings.Instance.behaviorType);
		Assert.True(Game.totalAirImage.activeSelf && Game.level_Box_count_Image.activeSelf);
	}

	[Fact]
	public void ACrateBreaksOnceAndIsGoneLater()
	{
		Play(2);
		// Crate 1 is hit, the car backs off and comes back; the second touch does not count again,
		// so the count stays 1 and cash stays 1000.
		Run("move Player -10 1 0", "wait 0.02", "move Player 0 1 -20", "wait 0.02", "move Player -10 1 0", "wait 0.02");
		Assert.Equal(1, Game.box_count);
		Assert.Equal("1", Game.level_box_count.text);
		Assert.Equal(1000, Game.levelCash);
		Transform crate = GameObject.Find("Crate 1").transform;
		Assert.False(crate.FindChild("Parts").gameObject.activeSelf);
		Assert.True(crate.FindChild("Frag").gameObject.activeSelf);
		// The broken crate is still there 8.3 s later and gone by 8.5 s.
		Run("wait 8.3");
		Assert.True(Active("Crate 1"));
		Run("wait 0.2");
		Assert.False(Active("Crate 1"));
	}

	[Fact]
	public void LevelOneCompletesTwoSecondsAfterTenCrates()
	{
		Play(1);
		// Crates(9) reaches x = -50; the copy placed at -55 makes the count 11, one past the ten
		// the goal needs.
		Crates(9);
		Run("wait 3");
		Assert.False(GamePlayValues.islevelCompleted);
		Object.Instantiate(GameObject.Find("Crate 10"), new Vector3(-55, 1, 1), Quaternion.identity);
		// 1.9 s after the last break the total is still 0, and by 2.04 s it is 5000, so completion
		// comes about two seconds after the goal is met.
		Run("move Player -55 1 0", "wait 1.9");
		Assert.Equal(11, Game.box_count);
		Assert.Equal(0, Pref("PlayerTotalCash"));
		Run("wait 0.14");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelCompleted"));
	}

	[Fact]
	public void ThreeRamsTwoSecondsApartWreckAnEnemy()
	{
		Play(2);
		Ram(20);
		// One ram takes the enemy from 1 to 0.6 and the player from 1 to 0.97.
		Assert.Equal(0.6f, Health("SimpleAI 1").fillAmount, 3);
		Assert.Equal(0.97f, Health("Player").fillAmount, 3);
		// An immediate second ram leaves the enemy at 0.6, so the later rams wait two seconds.
		Ram(20);
		Assert.Equal(0.6f, Health("SimpleAI 1").fillAmount, 3);
		Run("wait 2");
		Ram(20);
		Run("wait 2");
		Ram(20);
		// Four rams, the second of them wasted, wreck the enemy: levelCash gains 2000, the counter
		// reads 1, and a dummy copy appears at (20, 1, 0) with an upward velocity of 1000.
		Assert.False(Active("SimpleAI 1"));
		Assert.Equal(2000, Game.levelCash);
		Assert.Equal("1", Game.level_Car_count.text);
		GameObject dummy = GameObject.Find("dummy_Vehicle(Clone)");
		Assert.Equal(new Vector3(20, 1, 0), dummy.transform.position);
		Assert.Equal(1000f, dummy.GetComponent<Rigidbody>().velocity.y);
		Assert.True(Active("destroy_particle(Clone)"));
	}

	[Fact]
	public void OnlyAFrontHitDamagesAnEnemyAndEnemiesDoNotHurtEachOther()
	{
		Play(2);
		// Touching the enemy from z 3.5 instead of -3.5 hurts only the player; placing one enemy
		// against the other then changes neither bar.
		Run("move Player 20 1 3.5", "wait 0.02");
		Assert.Equal(1f, Health("SimpleAI 1").fillAmount);
		Assert.Equal(0.97f, Health("Player").fillAmount, 3);
		Run("move SimpleAI 2 20 1 0.5", "wait 0.02");
		Assert.Equal(1f, Health("SimpleAI 1").fillAmount);
		Assert.Equal(1f, Health("SimpleAI 2").fillAmount);
	}

	[Fact]
	public void TheLevelFailsWhenThePlayersHealthRunsOut()
	{
		Play(2);
		PlayerPrefs.SetInt("PlayerTotalCash", 500);
		// With 0.03 left, one ram's 0.03 damage empties the bar and the level fails, taking 2000
		// from the saved 500.
		Health("Player").fillAmount = 0.03f;
		Ram(20);
		Assert.Equal(-1500, Pref("PlayerTotalCash"));
		Assert.True(Active("levelFailed"));
	}

	[Fact]
	public void PartEventsFiveSecondsApartCostAHundredDownToZeroAndDetachEachPartOnce()
	{
		Play(2);
		Run("wait 40");
		Game.levelCash = 250;
		// Ten contacts within a second cost only one charge: 250 - 100 = 150.
		for (int i = 0; i < 10; i++) Run("move Player 20 1 3.5", "wait 0.02", "move Player 0 1 -20", "wait 0.02");
		Assert.Equal(150, Game.levelCash);
		// Nine more, five seconds apart, take 150 to 50 and then to 0, and later charges stop at
		// zero.
		for (int i = 0; i < 9; i++) Run("wait 5", "move Player 20 1 3.5", "wait 0.02", "move Player 0 1 -20", "wait 0.02");
		Assert.Equal(0, Game.levelCash);
		PartsSeparation car = Object.FindObjectsOfType<PartsSeparation>().First(p => p.tag == "Player");
		GameObject[] parts = { car.door_left, car.door_right, car.bonut, car.front_grill, car.skull, car.drum1, car.drum2 };
		// A part that came off its car has no parent and exactly one Rigidbody, while a part still
		// attached has none.
		Assert.All(parts, p => Assert.Equal(p.transform.parent == null ? 1 : 0, Object.FindObjectsOfType<Rigidbody>().Count(r => r.gameObject == p)));
		Assert.InRange(parts.Count(p => p.transform.parent == null), 2, 7);
	}
}

public class GoalTests : CityTest
{
	[Fact]
	public void LevelTwoCompletesThreeSecondsAfterFiveCratesAndTwoWrecks()
	{
		Play(2);
		Crates(5);
		// Five crates and one wreck do not finish level 2, as the check three seconds later shows;
		// the second wreck does.
		Wreck(20);
		Run("wait 3");
		Assert.False(GamePlayValues.islevelCompleted);
		Wreck(30);
		// Nothing is paid 0.9 s after the second wreck, and 5000 is paid after another 1.2 s.
		Run("wait 0.9");
		Assert.Equal(0, Pref("PlayerTotalCash"));
		Run("wait 0.2", "wait 1");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelCompleted"));
	}

	[Fact]
	public void AirTimeCountsAFramePerFrameAndLandingAddsItToTheTotal()
	{
		Play(3);
		// 0.1 s in the air shows 5, one count per 0.02 s.
		Run("move Player 0 10 0", "wait 0.1");
		Assert.Equal("5 s", Game.liveAirTimeText.text);
		Time.timeScale = 0.5f;
		Run("wait 0.04", "move Player 0 1 0", "wait 0.02");
		Assert.Equal("0", Game.liveAirTimeText.text);
		Assert.Equal("6 s", Game.totalAirTimeText.text);
		Time.timeScale = 1;
		// Turned over in the air, 0.06 s adds 3 to the earlier 6, making 9 on landing; righting
		// the car on the ground afterwards adds nothing.
		Run("move Player 0 10 0", "wait 0.06", "turn Player 0 0 180", "move Player 0 1 0", "wait 0.02");
		Assert.Equal("0", Game.liveAirTimeText.text);
		Assert.Equal("9 s", Game.totalAirTimeText.text);
		Run("wait 0.2");
		Assert.Equal("0", Game.liveAirTimeText.text);
		Run("turn Player 0 0 0", "wait 0.02");
		Assert.Equal("9 s", Game.totalAirTimeText.text);
	}

	[Fact]
	public void LevelThreePaysForFiveHundredAirAndCompletesWithFiveCrates()
	{
		Play(3);
		Crates(5);
		Run("wait 3.1");
		Assert.False(GamePlayValues.islevelCompleted);
		Fly(10);
		Fly(0.1f);
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.False(Game.totalAirImage.activeSelf);
		Run("wait 2.76");
		Assert.False(GamePlayValues.islevelCompleted);
		Run("wait 0.2");
		Assert.True(Active("levelCompleted"));
	}

	[Fact]
	public void LevelFourCountsDriftFramesAndPaysOnceAtAThousand()
	{
		Play(4);
		// A first short drift scores nothing; after 3 s, 0.08 s of drift shows 3, and 19.96 s more
		// adds 997 for exactly 1000, which pays 1000 into levelCash once.
		Run("drift on", "wait 0.1", "drift off", "wait 0.02");
		Assert.Equal("", Game.Drift_Total_Score_Text.text);
		Run("wait 3", "drift on", "wait 0.08");
		Assert.Equal("3", Game.Drift_Score_Text.text);
		Run("drift off", "wait 0.02");
		Assert.Equal("3", Game.Drift_Total_Score_Text.text);
		Assert.Equal("", Game.Drift_Score_Text.text);
		Run("drift on", "wait 19.96", "drift off", "wait 0.02");
		Assert.Equal("1000", Game.Drift_Total_Score_Text.text);
		Assert.Equal(1000, Game.levelCash);
		Run("wait 1");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelCompleted"));
		// Restarting after completion keeps the saved 5000 and opens the objective scene.
		Run("click OnRestartClick", "wait 0.02");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.Equal("Objective Scene", EngineHost.Scene);
	}

	[Fact]
	public void LevelFiveNeedsAirCratesAndWrecksAndHasThreeHundredAndTwoSeconds()
	{
		Play(5);
		// The clock shows minutes, seconds and hundredths of the time left: 302 s minus the first
		// 0.02 s reads 05:01:98.
		Assert.Equal("05:01:98", Find<timming>().textTime.text);
		Crates(5);
		Wreck(20);
		Wreck(30);
		Run("wait 3.1");
		Assert.False(GamePlayValues.islevelCompleted);
		Fly(10);
		Run("wait 2.9");
		Assert.Equal(0, Pref("PlayerTotalCash"));
		Run("wait 0.2");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelCompleted"));
	}

	[Fact]
	public void TheTimerCountsDownAndFailsTheLevelAtZero()
	{
		Play(1);
		timming timer = Find<timming>();
		Assert.Equal("01:39:98", timer.textTime.text);
		// 1.03 - 0.02 = 1.01 reads 00:01:01; two more steps reach zero, which fails the level,
		// takes 2000 and sets timeScale to 0.
		timer.count = 1.03f;
		Run("wait 0.02");
		Assert.Equal("00:01:01", timer.textTime.text);
		Assert.False(GamePlayValues.isLevelFailed);
		Run("wait 0.04");
		Assert.Equal(-2000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelFailed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ThePlayerCrossingAPhaseGateSwitchesWhichEnemiesDrive()
	{
		Play(1);
		// Reads canControl of the two SimpleAI enemies and the two AI enemies, in that order.
		bool[] Driving() { return new[] { "SimpleAI 3", "SimpleAI 4", "AI 1", "AI 2" }.Select(n => GameObject.Find(n).GetComponent<RCC_CarControllerV3>().canControl).ToArray(); }
		Assert.Equal(new[] { true, true, false, false }, Driving());
		// The player crossing z 80 hands driving from the first pair to the second; an enemy
		// crossing does nothing, and the player's way back swaps the pairs again.
		Run("move Player 0 1 80", "wait 0.02");
		Assert.Equal(new[] { false, false, true, true }, Driving());
		Run("move AI 1 0 1 40", "wait 0.02");
		Assert.Equal(new[] { false, false, true, true }, Driving());
		Run("move Player 0 1 40", "wait 0.02");
		Assert.Equal(new[] { true, true, false, false }, Driving());
		// With all four SimpleAI cars in the first phase list, a round trip still ends with the
		// starting pair driving.
		GameObject.Find("Phase 1").GetComponent<AISwichHandling>().ai_array_phase1 = Enumerable.Range(1, 4).Select(i => GameObject.Find("SimpleAI " + i)).ToArray();
		Run("move Player 0 1 80", "wait 0.02", "move Player 0 1 40", "wait 0.02");
		Assert.Equal(new[] { true, true, false, false }, Driving());
	}

	[Fact]
	public void EachContactLeavesAParticleForTwoSeconds()
	{
		Play(2);
		Run("move Player 20 1 3.5", "wait 0.02");
		// The particle sits at z 1.75, half of the player's 3.5, and is gone after two seconds.
		Assert.Equal(new Vector3(20, 1, 1.75f), GameObject.Find("Hit Particles(Clone)").transform.position);
		Run("wait 1.9");
		Assert.True(Active("Hit Particles(Clone)"));
		Run("wait 0.1");
		Assert.False(Active("Hit Particles(Clone)"));
	}

	[Fact]
	public void ThePickupTurnsTenDegreesASecond()
	{
		Play(1);
		Transform pickup = GameObject.Find("Pickup").transform;
		Vector3 before = pickup.TransformDirection(Vector3.forward);
		Run("wait 1");
		Vector3 after = pickup.TransformDirection(Vector3.forward);
		// The forward directions one second apart have a dot product of cos 10°, and up stays
		// vertical, so the pickup turns 10° about the vertical axis.
		Assert.Equal(System.Math.Cos(10 * System.Math.PI / 180), before.x * after.x + before.z * after.z, 4);
		Assert.Equal(1f, pickup.TransformDirection(Vector3.up).y, 4);
	}

	[Fact]
	public void ClosingTheRewardedOfferFailsTheLevel()
	{
		Play(1);
		// Closing the offer hides its panel and fails the level.
		Run("click CrossByRewarded", "wait 0.02");
		Assert.False(Active("rewarded_video_panel"));
		Assert.True(Active("levelFailed"));
	}
}
