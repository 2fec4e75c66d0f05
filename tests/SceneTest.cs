using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with the example's scenes registered, and drives the game
/// with the example's commands.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineHost.Reset();
		Scenes.Register();
		GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = GamePlayValues.isLevelFailed = false;
	}

	protected static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Commands.Run(line, output);
		return output.ToString();
	}

	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	protected static bool Logged(string text) { return EngineHost.Log.Any(l => l.Contains(text)); }

	protected static T Find<T>() where T : Object { return Object.FindObjectsOfType<T>().First(); }

	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }
}
