/*
 * Drives the game's screens and plugin calls through the example's text commands, then checks
 * scene objects, player preferences, static game flags and the engine log. ScreenTests builds on
 * CityTest and uses its Play(level) to enter a level before testing pause, completion, failure,
 * menu, controls, sound and respawn. PluginTests builds on SceneTest, whose constructor resets the
 * engine, and loads scenes by name to see which ad, purchase, sign-in and analytics calls are
 * logged. Most steps follow a click with "wait 0.02" so per-frame code can react before the
 * asserts run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : CityTest
{
	/// <summary>
	/// Counts every matching log line rather than testing for any, so repeated ad shows can be told
	/// apart; the log is not cleared between steps of a test, so counts add up across the whole
	/// test.
	/// </summary>
	static int Count(string text) { return EngineHost.Log.Count(l => l.Contains(text)); }

	/// <summary>
	/// Enters the level, raises the completed flag directly instead of driving to the goal, then
	/// waits so the game notices the flag and shows its completion screen; called several times in
	/// a row to count completions.
	/// </summary>
	static void Complete(int level)
	{
		Play(level);
		GamePlayValues.islevelCompleted = true;
		Run("wait 0.02");
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheCashResumeRunsAgain()
	{
		Play(2);
		PlayerPrefs.SetInt("PlayerTotalCash", 7000);
		Game.levelCash = 300;
		AudioSource music = Find<MySoundManager>().my_AudioSource;
		music.Play();
		// Pausing is expected to zero timeScale, swap the gameplay panel for the paused one, stop
		// the music, and copy levelCash and the saved total into the paused texts.
		Run("click OnPauseClick", "wait 0.02");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("gamePaused") && !Active("gamePlay") && !music.isPlaying);
		Assert.Equal("300", Game.paused_Level_Score_Text.text);
		Assert.Equal("7000", Game.paused_Total_Score_Text.text);
		Run("click OnResumeClick", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Assert.True(!Active("gamePaused") && Active("gamePlay") && music.isPlaying);
	}

	[Fact]
	public void CompletionShowsTheCashMovesOnAndAsksForARatingEverySecondTimeUntilRated()
	{
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Play(2);
		PlayerPrefs.SetInt("PlayerTotalCash", 1000);
		Game.levelCash = 500;
		// Completion is triggered by the flag alone; the wait that follows lets the game react to
		// it.
		GamePlayValues.islevelCompleted = true;
		Run("wait 0.02");
		Assert.True(Active("levelCompleted") && Active("btn_next"));
		Assert.Equal("500", Game.complete_Level_Score_Text.text);
		// The total shown is the saved cash plus the level cash: 1000 + 500 = 1500.
		Assert.Equal("1500", Game.complete_Total_Score_Text.text);
		// Finishing level 2 with 2 levels unlocked moves both levelNumber and unlockedLevels to 3.
		Assert.Equal(new[] { 3, 3 }, new[] { Pref("levelNumber"), Pref("unlockedLevels") });
		Assert.Equal(1, Count("MoPubAds.showAd(interstitial-gameplay-end-unit)"));
		Assert.False(Active("RateUsPanel"));
		Complete(1);
		// Completing level 1 afterwards moves levelNumber to 2 but leaves unlockedLevels at 3, so
		// replaying an earlier level does not lower it.
		Assert.Equal(new[] { 2, 3 }, new[] { Pref("levelNumber"), Pref("unlockedLevels") });
		// The prompt shows on the second completion but not the first; after Later, the third
		// completion is skipped and the fourth shows it again.
		Assert.True(Active("RateUsPanel"));
		Run("click OnLaterClickUINController");
		Assert.False(Active("RateUsPanel"));
		Complete(1);
		Complete(1);
		Assert.True(Active("RateUsPanel"));
		Run("click OnRateUsClickUINController");
		Assert.False(Active("RateUsPanel"));
		// Rating stores both preferences as 1 and opens the store page; after that, two more
		// completions, one of which would fall on an every-second turn, no longer show the panel.
		Assert.Equal(new[] { 1, 1 }, new[] { Pref("RatingDoneByUser"), Pref("isRateUsDone") });
		Assert.Contains("play.google.com/store/apps", EngineHost.LastUrl);
		Complete(1);
		Complete(1);
		Assert.False(Active("RateUsPanel"));
	}

	[Fact]
	public void OnTheLastLevelRestartTakesNextsPlaceAndReplaysTheSameLevel()
	{
		// On the last level, completion hides Next and puts the restart button where Next was,
		// while levelNumber still advances to 6.
		Complete(5);
		Assert.False(Active("btn_next"));
		Assert.Equal(GameObject.Find("levelCompleted").transform.FindChild("btn_next").position, GameObject.Find("restart_next").transform.position);
		Assert.Equal(6, Pref("levelNumber"));
		Run("click OnRestartClick", "wait 0.02");
		// Restart steps levelNumber back to 5, so the same level is replayed, and loads the
		// objective scene.
		Assert.Equal(5, Pref("levelNumber"));
		Assert.Equal("Objective Scene", EngineHost.Scene);
	}

	[Fact]
	public void FailureShowsTheCashOrZeroWhenNothingIsSaved()
	{
		Play(1);
		PlayerPrefs.SetInt("PlayerTotalCash", 2000);
		Game.levelCash = 400;
		// This click leads to the failure screen, whose total is 2000 + 400 = 2400, and one
		// end-of-gameplay ad is logged.
		Run("click CrossByRewarded", "wait 0.02");
		Assert.True(Active("levelFailed"));
		Assert.Equal("400", Game.failed_Level_Score_Text.text);
		Assert.Equal("2400", Game.failed_Total_Score_Text.text);
		Assert.Equal(1, Count("MoPubAds.showAd(interstitial-gameplay-end-unit)"));
		Run("click OnMenuClick", "wait 0.02");
		Play(1);
		// With a negative saved total, the asserts below expect the level text to show 0 and the
		// total text to stay empty.
		PlayerPrefs.SetInt("PlayerTotalCash", -2000);
		Game.levelCash = 400;
		Run("click CrossByRewarded", "wait 0.02");
		Assert.Equal("0", Game.failed_Level_Score_Text.text);
		Assert.Equal("", Game.failed_Total_Score_Text.text);
	}

	[Fact]
	public void MenuShowsTheAdOnlyAfterPauseAndNextOpensLevelSelection()
	{
		// The one ad counted after Menu comes from the completion itself, so Menu from the
		// completion screen adds none.
		Complete(1);
		Run("click OnMenuClick", "wait 0.02");
		Assert.Equal("UIMainMenu", EngineHost.Scene);
		Assert.Equal(1, Count("MoPubAds.showAd(interstitial-gameplay-end-unit)"));
		Play(1);
		// Menu reached from the pause screen adds an ad of its own, raising the count to 2.
		Run("click OnPauseClick", "wait 0.02", "click OnMenuClick", "wait 0.02");
		Assert.Equal(2, Count("MoPubAds.showAd(interstitial-gameplay-end-unit)"));
		Assert.Equal("UIMainMenu", EngineHost.Scene);
		Complete(1);
		Run("click OnNextClick", "wait 0.02");
		Assert.Equal("LevelSelectionScene", EngineHost.Scene);
	}

	[Fact]
	public void ControlButtonsLeaveOnlyTheChosenOneNotInteractable()
	{
		Play(1);
		// Reads the interactable flag of the three control buttons in this fixed order, so each
		// expected array lines up with Buttons, Steering, Accelerometer.
		bool[] Interactable() { return new[] { "Buttons", "Steering", "Accelerometer" }.Select(n => GameObject.Find(n).GetComponent<Button>().interactable).ToArray(); }
		Run("click OnButtonControlClick");
		// The chosen control turns non-interactable while the others are re-enabled, and its flag
		// replaces the previous one.
		Assert.Equal(new[] { false, true, true }, Interactable());
		Run("click OnAccelerometerControlClick");
		Assert.Equal(new[] { true, true, false }, Interactable());
		Assert.True(GamePlayValues.isAccelerometerConrtol && !GamePlayValues.isButtonsConrtol);
		Run("click OnSteeringControlClick");
		Assert.Equal(new[] { true, false, true }, Interactable());
		Assert.True(GamePlayValues.isSteeringConrtol && !GamePlayValues.isAccelerometerConrtol);
	}

	[Fact]
	public void MusicButtonTogglesTheFlagAndTheSprite()
	{
		Play(1);
		// One click turns the music flag off and sets the off sprite; a second click restores
		// both.
		Run("click OnMusicOnClick");
		Assert.False(GamePlayValues.isMusicOn);
		Assert.Equal("Music Off", GameObject.Find("On").GetComponent<Image>().overrideSprite.name);
		Run("click OnMusicOnClick");
		Assert.True(GamePlayValues.isMusicOn);
		Assert.Equal("Music On", GameObject.Find("On").GetComponent<Image>().overrideSprite.name);
	}

	[Fact]
	public void MoreGamesOpensItsPage()
	{
		Play(1);
		Run("click OnMoreGamesClick");
		Assert.Equal("https://games.example/more", EngineHost.LastUrl);
	}

	[Fact]
	public void AWatchedVideoUnlocksTheNextLevelOnlyFromTheFrontier()
	{
		// With 3 unlocked, level 2 lies behind the frontier: a watched video leaves unlockedLevels
		// at 3 but still moves on to item selection, while on level 3 it raises the count to 4.
		PlayerPrefs.SetInt("unlockedLevels", 3);
		Play(2);
		GamePlayValues.isLevelFailed = true;
		// The video button clears the failed flag before the video completes.
		Run("click OnNextVideoClick");
		Assert.False(GamePlayValues.isLevelFailed);
		Run("click OnNextVideoCompleted done", "wait 0.02");
		Assert.Equal(3, Pref("unlockedLevels"));
		Assert.Equal("ItemSelectionScene", EngineHost.Scene);
		Play(3);
		Run("click OnNextVideoCompleted done");
		Assert.Equal(4, Pref("unlockedLevels"));
	}

	[Fact]
	public void RespawnPutsTheCarUprightAtTheSpawnPoint()
	{
		Play(1);
		// The car is moved and tilted first so respawn must reset both position and rotation; the
		// up check allows rounding to 4 decimal places.
		Run("move Player 30 4 -8", "turn Player 0 40 170", "click OnRespawnClick");
		Transform car = GameObject.Find("Player").transform;
		Assert.Equal(new Vector3(0, 1, 0), car.position);
		Assert.Equal(1f, car.TransformDirection(Vector3.up).y, 4);
	}

	[Fact]
	public void LeavingTheSceneClearsTheCompletedFlag()
	{
		Play(1);
		GamePlayValues.islevelCompleted = true;
		// Loading another scene, with no click, is enough to clear the completed flag.
		EngineHost.Load("UIMainMenu");
		Assert.False(GamePlayValues.islevelCompleted);
	}

	[Fact]
	public void EffectsPlayTheirClipAndEndSoundsPauseEverySource()
	{
		Play(1);
		MySoundManager sound = Find<MySoundManager>();
		// A second AudioSource lets the test check that end-of-level sounds pause other sources,
		// not just the manager's own.
		AudioSource other = new GameObject("Engine").AddComponent<AudioSource>();
		foreach (string effect in new[] { "FireSound", "FireSoundAI", "DestroySound", "CollisionSound", "HealthSound", "ButtonSound" }) Run("click " + effect);
		// oneShots records clips in call order, so each of the six effect commands must map onto
		// its own clip.
		Assert.Equal(new[] { sound.fire_Sound, sound.fire_Sound_AI, sound.destroy_Sound, sound.collision_Sound, sound.health_Sound, sound.button_Sound }, sound.my_AudioSource.oneShots);
		other.Play();
		sound.LevelCompleteSound();
		Assert.True(!other.isPlaying && sound.my_AudioSource.isPlaying);
		Assert.Equal(sound.level_complete_Sound, sound.my_AudioSource.oneShots.Last());
		other.Play();
		sound.LevelFailSound();
		Assert.True(!other.isPlaying && sound.my_AudioSource.isPlaying);
		Assert.Equal(sound.level_fail_Sound, sound.my_AudioSource.oneShots.Last());
		sound.PauseGameSound();
		Assert.False(sound.my_AudioSource.isPlaying);
		sound.UnPauseGameSound();
		Assert.True(sound.my_AudioSource.isPlaying);
	}
}

public class PluginTests : SceneTest
{
	[Fact]
	public void RewardedVideoIsRequestedAtStartShownByItsButtonAndRequestedAgain()
	{
		EngineHost.Load("UIItemSelection");
		Run("wait 0.02", "click ShowVideo_ButtonClick", "click OnVideoComplete_Event");
		// Substring(9, IndexOf('(') - 9) drops the nine-character prefix and the argument list,
		// e.g. "MoPubAds.showRewardVideo(x)" becomes "showRewardVideo"; the expected order is init
		// and request at scene start, show on click, then a fresh request on completion.
		Assert.Equal(new[] { "initializeRewardVideo", "requestRewardVideo", "showRewardVideo", "requestRewardVideo" },
			EngineHost.Log.Where(l => l.StartsWith("MoPubAds.")).Select(l => l.Substring(9, l.IndexOf('(') - 9)));
		Assert.True(Logged("(rewarded-car-selection-unit)"));
	}

	[Fact]
	public void AwakeRegistersTheAdUnitsAndTheReminderOnceARun()
	{
		// The flag is a private static that outlives scene loads, so reflection clears it; the two
		// loads must then register the ad units and the reminder only once.
		typeof(OziPlugin).GetField("PluginIntitalized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		EngineHost.Load("UISplashScreen");
		EngineHost.Load("UIMainMenu");
		Assert.Equal(new[] { "addBannerAdUnit(banner-unit)", "addInterstitialAdUnit(interstitial-start-unit)", "addInterstitialAdUnit(interstitial-gameplay-end-unit)", "addRewardedAdUnit(rewarded-car-selection-unit)", "initMoPubPlugin()", "showLogs(True)" },
			EngineHost.Log.Where(l => l.StartsWith("MoPubAds.")).Select(l => l.Substring(9)));
		Assert.Single(EngineHost.Log, l => l.StartsWith("NotificationManager.RegisterNotification(") && l.Contains(", every 86400 s, 2, True, Get Back"));
		// Off the Android platform, no bridge lines are logged.
		Assert.False(Logged("Android:"));
	}

	[Fact]
	public void OnAndroidAwakeHandsThePluginItsListenerAndContext()
	{
		// Setting the platform sends Awake down the Android path; the expected order is get the
		// instance, set the listener, fetch the activity, pass it as context, then flag the build.
		Application.platform = RuntimePlatform.Android;
		EngineHost.Load("UISplashScreen");
		Assert.Equal(new[] { "com.plugin.firebase.OziPlugin.instance()", "com.plugin.firebase.OziPlugin.instance.SetUnityCallbackListener(GooglePlugin)", "com.unity3d.player.UnityPlayer.currentActivity", "com.plugin.firebase.OziPlugin.instance.setMainContext(com.unity3d.player.UnityPlayer.currentActivity)", "com.plugin.firebase.OziPlugin.instance.setIsUnityBuild(True)" },
			EngineHost.Log.Where(l => l.StartsWith("Android: ")).Select(l => l.Substring(9)));
	}

	[Theory]
	[InlineData("click CreatBanner|click ShowBanner|click HideBanner", "MoPubAds.initBanner(banner-unit, TopLeft)|MoPubAds.showBanner(banner-unit)|MoPubAds.hideBanner(banner-unit)")]
	[InlineData("click LoadInterstitital|click ShowInterstitital|click LoadGPAd|click ShowGPAd", "MoPubAds.loadAd(interstitial-start-unit)|MoPubAds.showAd(interstitial-start-unit)|MoPubAds.loadAd(interstitial-gameplay-end-unit)|MoPubAds.showAd(interstitial-gameplay-end-unit)")]
	[InlineData("click InitRewardedVideoAd|click LoadRewardedVideo|click ShowRewardedVideo", "*** Unity ***  Init Rewarded Ads |*** Unity ***  Fetching Rewarded Ads |*** Unity ***  Showing Rewarded Ads ")]
	[InlineData("click InitNativeAd|click ShowNativeAd|click HideNativeAd", "MoPubAds.initNativeAd(350, 150, 0, 100, GRAVITY_TOP)|MoPubAds.ShowNativeAd()|MoPubAds.HideNativeAd()")]
	[InlineData("click QueryInventory|click BuyProduct coins|click RestorePurchases|click setDebuggingEnabled true", "IAPPlugin.QueryInventory(): unpaid, nothing owned|IAPPlugin.BuyProduct(coins): unpaid, nothing owned|IAPPlugin.RestorePurchases(): unpaid, nothing owned|IAPPlugin.setDebuggingEnabled(True): unpaid, nothing owned")]
	[InlineData("click GoogleSignIn|click ShowLeaderboard board|click ShowAchievements|click UnlockAchievement|click SubmitScore 70", "GooglePlayCenterWrapper.beginSignIn()|GooglePlayCenterWrapper.beginSignIn()|GooglePlayCenterWrapper.showLeaderboard(board)|GooglePlayCenterWrapper.showAchievements()|GooglePlayCenterWrapper.unlockAchievement(firstach)|GooglePlayCenterWrapper.submitScore(leaderboard_mafia_crime_city_police_squad, 70)")]
	[InlineData("click LogEvent|click LogScreen Garage", "GoogleAnalyticsV4.LogEvent(<Event_Name>, <Event_Category>, <Event Label>, 1)|GoogleAnalyticsV4.LogScreen(Garage)")]
	public void PluginCallsReachTheirPlugIn(string commands, string asked)
	{
		EngineHost.Load("UISplashScreen");
		// Only lines logged after the splash scene's own setup are compared, and sign-in progress
		// lines are filtered out; the sign-in row still expects two beginSignIn calls before the
		// leaderboard one.
		int start = EngineHost.Log.Count;
		Run(commands.Split('|'));
		Assert.Equal(asked.Split('|'), EngineHost.Log.Skip(start).Where(l => !l.StartsWith("Login Google")));
	}

	[Fact]
	public void NativeCallbacksLoadTheContentFirstThenRaiseTheirEvents()
	{
		EngineHost.Load("UISplashScreen");
		List<string> heard = new List<string>();
		// Each handler records whether the content load had been logged by the time it ran, which
		// shows LoadAdContent comes before the events.
		Action<string> hear = name => heard.Add(name + (Logged("NativeAds.LoadAdContent()") ? " after content" : ""));
		Action[] handlers =
		{
			() => hear("app install"), () => hear("content"), () => hear("loaded"), () => hear("failed"), () => hear("opened"), () => hear("left"), () => hear("closed"),
		};
		OziPlugin.onPopulateAppInstallAdLoadedEvent += handlers[0];
		OziPlugin.onPopulateContentAdLoadedEvent += handlers[1];
		OziPlugin.NativeonAdLoadedEvent += handlers[2];
		OziPlugin.NativeonAdFailedToLoadEvent += handlers[3];
		OziPlugin.NativeonAdOpenedEvent += handlers[4];
		OziPlugin.NativeonAdLeftApplicationEvent += handlers[5];
		OziPlugin.NativeonAdClosedEvent += handlers[6];
		Run("click onPopulateAppInstallAdLoaded", "click onPopulateContentAdLoaded", "click NativeonAdLoaded", "click NativeonAdFailedToLoad 3", "click NativeonAdOpened", "click NativeonAdLeftApplication", "click NativeonAdClosed");
		// The events are static, so the handlers are removed to stop them firing into this list in
		// later tests.
		OziPlugin.onPopulateAppInstallAdLoadedEvent -= handlers[0];
		OziPlugin.onPopulateContentAdLoadedEvent -= handlers[1];
		OziPlugin.NativeonAdLoadedEvent -= handlers[2];
		OziPlugin.NativeonAdFailedToLoadEvent -= handlers[3];
		OziPlugin.NativeonAdOpenedEvent -= handlers[4];
		OziPlugin.NativeonAdLeftApplicationEvent -= handlers[5];
		OziPlugin.NativeonAdClosedEvent -= handlers[6];
		Assert.Equal(new[] { "app install after content", "content after content", "loaded after content", "failed after content", "opened after content", "left after content", "closed after content" }, heard);
		// Seven callbacks produce only two content loads, so not every callback loads content.
		Assert.Equal(2, EngineHost.Log.Count(l => l == "NativeAds.LoadAdContent()"));
	}

	[Fact]
	public void PurchaseEventsLog()
	{
		EngineHost.Load("UISplashScreen");
		OziPlugin plugin = Find<OziPlugin>();
		// The handlers are called directly to check the log format; the restore line is matched
		// only on its SKU part.
		plugin.PurchaseSuccessfullEvent("ads", "com.ralnetro.removeads", 1.5f);
		plugin.RestorePurchaseSuccessfullEvent("ads", "com.ralnetro.removeads", 1.5f);
		Assert.True(Logged("GooglePlugin  *** PurchaseSuccessfullEvent  { SkuId: com.ralnetro.removeads } : { CategoryName: ads } : { Value: 1.5 }"));
		Assert.True(Logged("GooglePlugin  *** RestorePurchaseSuccessfullEvent  { SkuId: com.ralnetro.removeads }"));
	}
}
