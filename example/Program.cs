using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host: registers the scenes, loads the splash screen and runs the commands read from standard
/// input, one a line, until they end or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		EngineHost.Load("UISplashScreen");
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// A failing command is reported and the game goes on, as Unity logs an exception in a handler.
			try { Commands.Run(line, Console.Out); }
			catch (Exception e) { Console.WriteLine(line.Trim() + ": " + (e.InnerException ?? e).Message); }
		}
	}
}

public static class Commands
{
	/// <summary>
	/// click METHOD [ARG], wait SECONDS, key NAME, move OBJECT X Y Z, turn OBJECT X Y Z,
	/// drift on|off, show [OBJECT]; '#' starts a comment.
	/// </summary>
	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "click": Click(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null, output); break;
			case "wait": EngineHost.Run(float.Parse(words[1])); break;
			case "key": EngineHost.Hold(Enum.Parse<KeyCode>(words[1])); EngineHost.Step(); break;
			case "move": Named(words).transform.position = Vector(words); break;
			case "turn": Vector3 degrees = Vector(words); Named(words).transform.rotation = Quaternion.Euler(degrees.x, degrees.y, degrees.z); break;
			case "drift": Object.FindObjectsOfType<RCC_CarControllerV3>().First(c => c.gameObject.CompareTag("Player")).driftingNow = words[1] == "on"; break;
			case "show": Show(rest, output); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
	}

	// Calls the public method on the active behaviour that has it, as a button or a plug-in callback would.
	static void Click(string method, string arg, TextWriter output)
	{
		int count = arg == null ? 0 : 1;
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
			if (m == null) continue;
			m.Invoke(m.IsStatic ? null : b, count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) });
			return;
		}
		output.WriteLine("no active behaviour has " + method);
	}

	// The object name may hold spaces: the last three words are the coordinates.
	static GameObject Named(string[] words)
	{
		return GameObject.Find(string.Join(" ", words.Skip(1).Take(words.Length - 4)));
	}

	static Vector3 Vector(string[] words)
	{
		float[] v = words.Skip(words.Length - 3).Select(float.Parse).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}

	static void Show(string name, TextWriter output)
	{
		Transform root = name.Length > 0 ? GameObject.Find(name).transform : null;
		output.WriteLine("scene: " + EngineHost.Scene);
		if (root != null)
		{
			Tree(root, "", output);
			return;
		}
		output.WriteLine("prefs: " + string.Join(", ", EngineHost.Prefs.Select(p => p.Key + "=" + p.Value)));
		foreach (Text t in Object.FindObjectsOfType<Text>()) output.WriteLine(t.name + ": " + t.text);
	}

	static void Tree(Transform t, string indent, TextWriter output)
	{
		GameObject g = t.gameObject;
		Text text = g.GetComponent<Text>();
		Image image = g.GetComponent<Image>();
		output.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " [" + g.tag + "] " + t.position
			+ (text != null ? " text: " + text.text : "") + (image != null ? " fill: " + image.fillAmount : ""));
		for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), indent + "  ", output);
	}
}
