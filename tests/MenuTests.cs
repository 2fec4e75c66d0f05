/*
 * Checks the scenes around the levels: the splash, main menu, garage, item list, level selection
 * and objective screens, each loaded by name and driven by waits, clicks and a key press. Two
 * classes load their scene in the constructor, and xUnit builds a new instance for each test, so
 * each of their tests starts on a freshly loaded scene. Outcomes are read from the current scene
 * name, active objects, texts, logged lines, saved preferences and the last opened URL.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		EngineHost.Load("UISplashScreen");
		// The splash is still shown at 1.98 s and the main menu is loaded by 2.02 s.
		Run("wait 1.98");
		Assert.Equal("UISplashScreen", EngineHost.Scene);
		Run("wait 0.04");
		Assert.Equal("UIMainMenu", EngineHost.Scene);
	}
}

public class MainMenuTests : SceneTest
{
	/// <summary>
	/// The wait lets the loaded menu run one step before a test clicks.
	/// </summary>
	public MainMenuTests() { EngineHost.Load("UIMainMenu"); Run("wait 0.02"); }

	[Fact]
	public void ExitAndEscapeShowTheExitPanelNoGoesBackYesQuits()
	{
		// Exit hides the game panel, shows the exit panel and logs an ad request; No reverses
		// this, Escape opens the exit panel again, and Yes asks to quit.
		Run("click OnExitClick");
		Assert.False(Active("gamePanel"));
		Assert.True(Active("exitPanel"));
		Assert.True(Logged("MoPubAds.showAd(interstitial-start-unit)"));
		Run("click OnNoClick");
		Assert.True(Active("gamePanel"));
		Assert.False(Active("exitPanel"));
		Run("key Escape");
		Assert.True(Active("exitPanel"));
		Assert.False(Active("gamePanel"));
		Run("click OnYesClick");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void LinksOpenTheirPagesAndPlayOpensTheGarage()
	{
		Run("click OnMoreGamesClick");
		Assert.Equal("https://games.example/more", EngineHost.LastUrl);
		// Rating stores isRateUsDone = 1 and opens a store page.
		Run("click OnRateUsClick");
		Assert.Equal(1, Pref("isRateUsDone"));
		Assert.Contains("play.google.com/store/apps", EngineHost.LastUrl);
		Run("click OnPlayClick", "wait 0.02");
		Assert.Equal("UIItemSelection", EngineHost.Scene);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidAndTheButtonHidesOnlyWhenTheKeyHoldsOne()
	{
		// Both purchase paths only log that nothing was paid, so the button stays; once the
		// remove-ads key holds 1, a reload hides it.
		Run("click RemoveAds", "click ReStore", "wait 0.02");
		Assert.True(Logged("IAPPlugin.BuyProduct(com.ralnetro.removeads): unpaid"));
		Assert.True(Logged("IAPPlugin.RestorePurchases(): unpaid"));
		Assert.True(Active("rmoveAdbtn"));
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
		EngineHost.Load("UIMainMenu");
		Run("wait 0.02");
		Assert.False(Active("rmoveAdbtn"));
	}

	[Fact]
	public void ShowroomCameraVisitsSpotsZeroOneTwoAndBack()
	{
		Manager manager = Find<Manager>();
		Transform camera = manager.MainCamera.transform;
		Vector3 start = camera.position;
		// The camera glides 5 units a second, so 0.2 s moves it 1.
		Run("wait 0.2");
		Assert.Equal(5 * 0.2f, (camera.position - start).magnitude, 3);
		// It reaches spot 0 by 4.2 s, spot 1 by 10.2 s, spot 2 by 15.2 s and spot 0 again by 20.7
		// s.
		Run("wait 4");
		Assert.Equal(manager.CameraLocations[0].transform.position, camera.position);
		Run("wait 6");
		Assert.Equal(manager.CameraLocations[1].transform.position, camera.position);
		Run("wait 5");
		Assert.Equal(manager.CameraLocations[2].transform.position, camera.position);
		Run("wait 5.5");
		Assert.Equal(manager.CameraLocations[0].transform.position, camera.position);
	}
}

public class GarageTests : SceneTest
{
	public GarageTests() { EngineHost.Load("UIItemSelection"); Run("wait 0.02"); }

	[Fact]
	public void ArrowsWalkTheCarsShowingPriceAndBuyOrSelectByOwnership()
	{
		// A zero balance reads $00, and the first car has no Previous button.
		Assert.Equal("$00", Text("your_Balnce"));
		Assert.False(Active("previousButton"));
		PlayerPrefs.SetInt("car_2", 0);
		Run("click OnForwardClick", "wait 0.02");
		Assert.Equal(new[] { false, true, false, false }, new[] { "Spec 1", "Spec 2", "Spec 3", "Spec 4" }.Select(Active));
		Assert.Equal("$10000", Text("car_price"));
		Assert.True(Active("buy_button"));
		Assert.False(Active("select_button"));
		Assert.True(Active("previousButton"));
		Run("click OnForwardClick");
		Assert.Equal("$20000", Text("car_price"));
		Assert.True(Active("select_button"));
		// Forward stops at the $30000 car and hides its button; Previous likewise stops at the $0
		// car.
		Run("click OnForwardClick", "click OnForwardClick", "wait 0.02");
		Assert.Equal("$30000", Text("car_price"));
		Assert.False(Active("forwardButton"));
		Run("click OnPreviousClick", "click OnPreviousClick");
		Assert.Equal("$10000", Text("car_price"));
		Assert.True(Active("buy_button"));
		Run("click OnPreviousClick", "click OnPreviousClick", "wait 0.02");
		Assert.Equal("$0", Text("car_price"));
		Assert.True(Active("select_button"));
		Assert.False(Active("previousButton"));
	}

	[Fact]
	public void BuyTakesThePriceWhenTheBalanceCoversItElseShowsTheToast()
	{
		PlayerPrefs.SetInt("PlayerTotalCash", 30000);
		// From 30000, buying the $20000 car leaves 10000 and sets car_2 to 1; the $10000 car then
		// takes the rest.
		Run("click OnForwardClick", "click OnForwardClick", "click OnBuyClick", "wait 0.02");
		Assert.Equal(10000, Pref("PlayerTotalCash"));
		Assert.Equal(1, Pref("car_2"));
		Assert.True(Active("select_button"));
		Assert.Equal("$10000", Text("your_Balnce"));
		Run("click OnPreviousClick", "click OnBuyClick");
		Assert.Equal(0, Pref("PlayerTotalCash"));
		// With 0 left, the $30000 car is refused: nothing is taken, no car_3 key is written, and
		// an Android toast is logged.
		Run("click OnForwardClick", "click OnForwardClick", "click OnBuyClick", "wait 0.02");
		Assert.Equal(0, Pref("PlayerTotalCash"));
		Assert.False(PlayerPrefs.HasKey("car_3"));
		Assert.Equal("$00", Text("your_Balnce"));
		Assert.True(Logged("Android: new java.lang.String(Your Balance is Insufficient)"));
		Assert.True(Logged("android.widget.Toast.makeText.show()"));
	}

	[Fact]
	public void SelectSavesTheCarAndOpensLevelsBackOpensTheMenu()
	{
		// Select after one Forward stores VehicleId 1, the zero-based index of the car shown.
		Run("click OnForwardClick", "click OnSelectClick", "wait 0.02");
		Assert.Equal(1, Pref("VehicleId"));
		Assert.Equal("LevelSelectionScene", EngineHost.Scene);
		EngineHost.Load("UIItemSelection");
		Run("click OnBackClick", "wait 0.02");
		Assert.Equal("UIMainMenu", EngineHost.Scene);
	}

	[Fact]
	public void CameraGlidesToTheChosenCarAndTheButtonsStayInRange()
	{
		LiveManager live = Find<LiveManager>();
		Transform camera = live.MainCamera.transform;
		// Five Next clicks stop at index 3, the last of four cars.
		for (int i = 0; i < 5; i++) Run("click NextNutton");
		Assert.Equal(3, live.vehicle_index);
		Assert.True(Active("Car 4"));
		Vector3 before = camera.position;
		// The camera moves 5 units in the first second and sits on spot 3 by 7 s, facing +z.
		Run("wait 1");
		Assert.Equal(5f, (camera.position - before).magnitude, 3);
		Run("wait 6");
		Assert.Equal(live.CameraLocations[3].transform.position, camera.position);
		Assert.Equal(1f, camera.TransformDirection(Vector3.forward).z, 3);
		for (int i = 0; i < 5; i++) Run("click PreviousNutton");
		Assert.Equal(0, live.vehicle_index);
	}
}

public class ItemsTests : SceneTest
{
	[Fact]
	public void ForwardAndPreviousKeepOneItemAndStopAtTheEnds()
	{
		EngineHost.Load("ItemSelectionScene");
		Run("wait 0.02");
		// Five clicks each way stop at Item 4 and at Item 1, with one item shown at a time.
		for (int i = 0; i < 5; i++) Run("click OnForwardClick");
		Assert.Equal(new[] { false, false, false, true }, new[] { "Item 1", "Item 2", "Item 3", "Item 4" }.Select(Active));
		for (int i = 0; i < 5; i++) Run("click OnPreviousClick");
		Assert.Equal(new[] { true, false, false, false }, new[] { "Item 1", "Item 2", "Item 3", "Item 4" }.Select(Active));
		Run("click OnSelectClick", "wait 0.02");
		Assert.Equal("LevelSelectionScene", EngineHost.Scene);
		EngineHost.Load("ItemSelectionScene");
		Run("click OnBackClick", "wait 0.02");
		Assert.Equal("UIMainMenu", EngineHost.Scene);
	}
}

public class LevelSelectionTests : SceneTest
{
	/// <summary>
	/// Gives false when the level has no child of that name; otherwise it reports that child's own
	/// active flag.
	/// </summary>
	static bool Shown(int level, string part)
	{
		Transform t = GameObject.Find("Level " + level).transform.FindChild(part);
		return t != null && t.gameObject.activeSelf;
	}

	[Fact]
	public void FirstRunSeedsOneUnlockedLevelAndOpeningResetsTheLevel()
	{
		// levelNumber is set to 4 first so that the reset to 1 on opening shows; with no
		// unlockedLevels key, the scene writes 1.
		PlayerPrefs.SetInt("levelNumber", 4);
		EngineHost.Load("LevelSelectionScene");
		Run("wait 0.02");
		Assert.Equal(1, Pref("unlockedLevels"));
		Assert.Equal(1, Pref("levelNumber"));
		Assert.True(Logged("MoPubAds.showAd(interstitial-start-unit)"));
		Assert.True(!Shown(1, "Lock") && Shown(2, "Lock"));
	}

	[Fact]
	public void ClicksMarkTheLevelAndOnlyUnlockedOnesCanBePlayed()
	{
		PlayerPrefs.SetInt("unlockedLevels", 3);
		EngineHost.Load("LevelSelectionScene");
		Run("wait 0.02");
		Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(l => Shown(l, "Lock")));
		Run("click OnLevelClick 3");
		Assert.Equal(3, Pref("levelNumber"));
		// Clicking locked level 4 moves the Selected mark to it but leaves levelNumber at 3, so
		// Next shows the locked panel instead of loading.
		Run("click OnLevelClick 4");
		Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(1, 5).Select(l => Shown(l, "Selected")));
		Assert.Equal(3, Pref("levelNumber"));
		Run("click OnNextClick", "wait 0.02");
		Assert.True(Active("locked_Panel"));
		Run("click OkButtonOfLockedPanel");
		Assert.False(Active("locked_Panel"));
		Run("click OnLevelClick 2", "click OnNextClick", "wait 0.02");
		Assert.Equal(2, Pref("levelNumber"));
		Assert.Equal("Objective Scene", EngineHost.Scene);
	}

	[Fact]
	public void BackOpensTheGarageAndIconsOpenTheirPages()
	{
		EngineHost.Load("LevelSelectionScene");
		string[] pages = { "one", "two", "three", "four", "five" };
		for (int i = 1; i <= 5; i++)
		{
			// Icon i opens a store page whose id ends in the i-th word of pages.
			Run("click OnImageClicked " + i);
			Assert.Equal("market://details?id=com.example.game." + pages[i - 1], EngineHost.LastUrl);
		}
		Run("click OnBackClick", "wait 0.02");
		Assert.Equal("UIItemSelection", EngineHost.Scene);
	}
}

public class ObjectiveTests : SceneTest
{
	[Fact]
	public void TheObjectiveIsTypedALetterATenthWithItsSoundThenCrossPlays()
	{
		PlayerPrefs.SetInt("levelNumber", 1);
		EngineHost.Load("Objective Scene");
		Run("wait 0.02");
		// Text is typed one letter per 0.1 s with a sound for each: B at 0.02 s, Bre with three
		// sounds at 0.22 s, and the whole 15-character line by 1.72 s, after which the cross
		// button replaces skip.
		Assert.Equal("B", Text("TutorialText"));
		Run("wait 0.2");
		Assert.Equal("Bre", Text("TutorialText"));
		Assert.Equal(3, Find<_Objective>().source.oneShots.Count);
		Run("wait 1.5");
		Assert.Equal("Break 10 Boxes.", Text("TutorialText"));
		Assert.True(Active("crossButton"));
		Assert.False(Active("skipButton"));
		Run("click CrossButton", "wait 0.02");
		Assert.Equal("RCC City", EngineHost.Scene);
	}

	[Theory]
	[InlineData(4, "Score 1000 drift points.")]
	[InlineData(7, "Score 500 airtime, break 5 boxes and destroy 2 vehicle.")]
	public void SkipShowsTheWholeTextAndLevelsAboveFiveUseLevelFive(int level, string text)
	{
		PlayerPrefs.SetInt("levelNumber", level);
		EngineHost.Load("Objective Scene");
		// Skip shows the whole text at once and swaps the skip button for the cross button; level
		// 7 gets level 5's text.
		Run("wait 0.02", "click SkipClick", "wait 0.2");
		Assert.Equal(text, Text("TutorialText"));
		Assert.True(Active("crossButton"));
		Assert.False(Active("skipButton"));
	}
}
