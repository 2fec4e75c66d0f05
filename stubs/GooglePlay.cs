// Stand-in for the sign-in, leaderboard, analytics and notification plug-ins
// (GooglePlayCenterWrapper, GameAchievementAndroid, GameLeaderboardAndroid, GoogleAnalyticsV4,
// NotificationManager): no account, service or device here. Each call logs what it is asked; no
// sign-in completes.
using System;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
	public static void beginSignIn() { Debug.Log("GooglePlayCenterWrapper.beginSignIn()"); }
	/// <summary>
	/// Returns false even after beginSignIn, so every signed-in branch is skipped; the plug-in
	/// reports true once a sign-in has succeeded.
	/// </summary>
	public static bool isSignedIn() { return false; }
	public static void showLeaderboard(string leaderboardId) { Debug.Log("GooglePlayCenterWrapper.showLeaderboard(" + leaderboardId + ")"); }
	public static void showAchievements() { Debug.Log("GooglePlayCenterWrapper.showAchievements()"); }
	public static void unlockAchievement(string achievementId) { Debug.Log("GooglePlayCenterWrapper.unlockAchievement(" + achievementId + ")"); }
	public static void submitScore(string leaderboardId, int score) { Debug.Log("GooglePlayCenterWrapper.submitScore(" + leaderboardId + ", " + score + ")"); }
}

public static class GameAchievementAndroid
{
	public const string firstach = "firstach";
}

public static class GameLeaderboardAndroid
{
	public const string leaderboard_mafia_crime_city_police_squad = "leaderboard_mafia_crime_city_police_squad";
}

public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 instance;
	public static GoogleAnalyticsV4 getInstance() { return instance ?? (instance = new GoogleAnalyticsV4()); }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("GoogleAnalyticsV4.LogEvent(" + eventCategory + ", " + eventAction + ", " + eventLabel + ", " + value + ")");
	}

	public void LogScreen(string title) { Debug.Log("GoogleAnalyticsV4.LogScreen(" + title + ")"); }
}

public class NotificationManager
{
	public const long INTERVAL_EVERY_DAY = 24 * 60 * 60;

	public class NotificationTime
	{
		public readonly DateTime time;
		public NotificationTime(DateTime time) { this.time = time; }
	}

	static NotificationManager instance;
	public static NotificationManager Instance() { return instance ?? (instance = new NotificationManager()); }

	public void SetCaptian(string caption) { Debug.Log("NotificationManager.SetCaptian(" + caption + ")"); }

	public void RegisterNotification(NotificationTime time, long interval, int id, bool sound, string message)
	{
		Debug.Log("NotificationManager.RegisterNotification(" + time.time.ToString("HH:mm") + ", every " + interval + " s, " + id + ", " + sound + ", " + message + ")");
	}
}
