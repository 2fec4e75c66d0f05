using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	static void Play(int level, int vehicle = 0)
	{
		PlayerPrefs.SetInt("levelNumber", level);
		PlayerPrefs.SetInt("VehicleId", vehicle);
		EngineHost.Load("RCC City");
		Run("wait 0.02");
	}

	static GameManager Game { get { return GameManager.Instance; } }
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static Image Health(string car) { return GameObject.Find(car).GetComponent<PartsSeparation>().healthbar; }

	static void Crates(int count)
	{
		for (int k = 0; k < count; k++) Run("move Player " + (-10 - 5 * k) + " 1 0", "wait 0.02");
		Run("move Player 0 1 -20", "wait 0.02");
	}

	// The front trigger and the body touch the enemy in the same frame, then the car backs off.
	static void Ram(string enemy, float x)
	{
		Run("move Player " + x + " 1 -3.5", "wait 0.02", "move Player 0 1 -20", "wait 0.02");
	}

	static void Wreck(string enemy, float x)
	{
		for (int i = 0; i < 3; i++) { Ram(enemy, x); Run("wait 2"); }
	}

	static void Fly(float seconds) { Run("move Player 0 10 0", "wait " + seconds, "move Player 0 1 0", "wait 0.02"); }

	[Fact]
	public void SetupTurnsOnTheLevelAndCarAndItsHud()
	{
		Play(4, 2);
		Assert.True(Game.level_parent.transform.GetChild(3).gameObject.activeSelf);
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Game.Player_vehicle_parent.transform.GetChild(i).gameObject.activeSelf));
		Assert.Equal("4", Game.level_Num.text);
		Assert.True(Game.totalDriftImage.activeSelf);
		Assert.False(Game.level_Box_count_Image.activeSelf || Game.level_Car_count_Image.activeSelf || Game.totalAirImage.activeSelf);
		Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
		Play(3);
		Assert.Equal(RCC_Settings.BehaviorType.Fun, RCC_Settings.Instance.behaviorType);
		Assert.True(Game.totalAirImage.activeSelf && Game.level_Box_count_Image.activeSelf);
	}

	[Fact]
	public void ACrateBreaksOnceAndIsGoneLater()
	{
		Play(2);
		Run("move Player -10 1 0", "wait 0.02", "move Player 0 1 -20", "wait 0.02", "move Player -10 1 0", "wait 0.02");
		Assert.Equal(1, Game.box_count);
		Assert.Equal("1", Game.level_box_count.text);
		Assert.Equal(1000, Game.levelCash);
		Transform crate = GameObject.Find("Crate 1").transform;
		Assert.False(crate.FindChild("Parts").gameObject.activeSelf);
		Assert.True(crate.FindChild("Frag").gameObject.activeSelf);
		Run("wait 8.3");
		Assert.True(Active("Crate 1"));
		Run("wait 0.2");
		Assert.False(Active("Crate 1"));
	}

	[Fact]
	public void LevelOneCompletesTwoSecondsAfterTenCrates()
	{
		Play(1);
		Crates(9);
		Run("wait 3");
		Assert.False(GamePlayValues.islevelCompleted);
		Run("move Player -55 1 0", "wait 1.9");
		Assert.Equal(0, Pref("PlayerTotalCash"));
		Run("wait 0.14");
		Assert.Equal(5000, Pref("PlayerTotalCash"));
		Assert.True(Active("levelCompleted"));
	}

	[Fact]
	public void ThreeRamsTwoSecondsApartWreckAnEnemy()
	{
		Play(2);
		Ram("SimpleAI 1", 20);
		Assert.Equal(0.6f, Health("SimpleAI 1").fillAmount, 3);
		Assert.Equal(0.97f, Health("Player").fillAmount, 3);
		Ram("SimpleAI 1", 20);
		Assert.Equal(0.6f, Health("SimpleAI 1").fillAmount, 3);
		Run("wait 2");
		Ram("SimpleAI 1", 20);
		Run("wait 2");
		Ram("SimpleAI 1", 20);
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
		Health("Player").fillAmount = 0.03f;
		Ram("SimpleAI 1", 20);
		Assert.Equal(-1500, Pref("PlayerTotalCash"));
		Assert.True(Active("levelFailed"));
	}

	[Fact]
	public void PartEventsCostAHundredDownToZeroAndDetachEachPartOnce()
	{
		Play(2);
		Run("wait 40");
		Game.levelCash = 250;
		for (int i = 0; i < 9; i++) Run("move Player 20 1 3.5", "wait 0.02", "move Player 0 1 -20", "wait 0.02");
		Assert.Equal(0, Game.levelCash);
		PartsSeparation car = Object.FindObjectsOfType<PartsSeparation>().First(p => p.tag == "Player");
		GameObject[] parts = { car.door_left, car.door_right, car.bonut, car.front_grill, car.skull, car.drum1, car.drum2 };
		Assert.All(parts, p => Assert.Equal(p.transform.parent == null ? 1 : 0, Object.FindObjectsOfType<Rigidbody>().Count(r => r.gameObject == p)));
		Assert.InRange(parts.Count(p => p.transform.parent == null), 2, 7);
	}
}
