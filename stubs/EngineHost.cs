// Stand-in for the Unity player loop: the host's side of the engine stand-in. The example and the
// tests register scene builders, load scenes, run frames, hold keys and read what the game did.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Timer
		{
			public Object target;
			public string method;
			public int dueFrame;
			public long dueTicks;
			public bool Due { get { return frame >= dueFrame && ticks >= dueTicks; } }
		}

		internal sealed class Routine : Timer
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public bool done;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Timer> destroys = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly List<string> log = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string pendingScene;
		internal static System.Random random = new System.Random(1);
		internal static int frame;
		internal static long ticks;

		public const float FrameStep = 0.02f;
		public static string Scene { get; private set; }
		public static string LastUrl { get; internal set; }
		public static bool QuitRequested { get; internal set; }
		public static IReadOnlyList<string> Log { get { return log; } }
		public static IEnumerable<KeyValuePair<string, int>> Prefs { get { return PlayerPrefs.ints; } }
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		internal static long Ticks(float seconds) { return (long)Math.Round(seconds * 1e6); }
		internal static long Due(float seconds) { return ticks + Ticks(seconds); }

		public static void Register(string scene, Action builder) { builders[scene] = builder; }

		// Every object of the scene is destroyed, then the builder registered under that name runs.
		public static void Load(string scene)
		{
			if (!builders.TryGetValue(scene, out Action build))
			{
				Debug.Log("Error: Scene '" + scene + "' couldn't be loaded because it has no builder.");
				return;
			}
			DestroyScene();
			Scene = scene;
			build();
		}

		static void DestroyScene()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) g.DestroyNow();
		}

		public static void Hold(KeyCode key) { held.Add(key); }

		public static void Run(float seconds)
		{
			for (long n = (long)Math.Round((double)Ticks(seconds) / Ticks(FrameStep)); n > 0; n--) Step();
		}

		// One frame: contacts, Start, Update, due coroutines, due Invokes, due destroys, then a
		// pending scene load.
		public static void Step()
		{
			frame++;
			// Each frame lasts a fixed 0.02 s times timeScale, where Unity's frame time varies; so
			// Run(1) steps 1e6 / 20000 = 50 frames, and WaitForSeconds counts the same ticks.
			Time.deltaTime = FrameStep * Time.timeScale;
			ticks += Ticks(Time.deltaTime);
			Contacts();
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				if (b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; b.Send("Start"); }
			}
			foreach (MonoBehaviour b in live.Where(b => b.started))
			{
				if (b && b.enabled && b.gameObject.activeInHierarchy) b.Send("Update");
			}
			foreach (Routine r in routines.ToArray().Where(r => !r.done && r.Due)) Advance(r);
			routines.RemoveAll(r => r.done);
			foreach (Timer t in invokes.ToArray().Where(t => t.Due))
			{
				invokes.Remove(t);
				if (t.target) ((MonoBehaviour)t.target).Send(t.method);
			}
			foreach (Timer t in destroys.ToArray().Where(t => t.Due))
			{
				destroys.Remove(t);
				DestroyNow(t.target);
			}
			held.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		internal static void LoadAtEndOfFrame(string scene) { pendingScene = scene; }

		static void DestroyNow(Object target)
		{
			if (!target) return;
			if (target is GameObject g) { g.DestroyNow(); return; }
			Component c = (Component)target;
			if (c is MonoBehaviour b) b.Sleep();
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		// Runs the coroutine to its next yield: null waits one frame, WaitForSeconds scaled seconds.
		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e)
			{
				r.done = true;
				Debug.Log("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
				return;
			}
			r.dueFrame = frame + 1;
			r.dueTicks = r.body.Current is WaitForSeconds w ? Due(w.seconds) : 0;
		}

		// Pairs that begin to overlap: OnTriggerEnter where either is a trigger, then
		// OnCollisionEnter for the others, to the behaviours of each side's own object.
		static void Contacts()
		{
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any two boxes here can raise contact messages with no Rigidbody, unlike
					// Unity, which needs a Rigidbody on one side. Pairs on one object, or on a
					// parent and its child, are skipped.
					if (a.gameObject == b.gameObject || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in entered.Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
			{
				Send(a, "OnTriggerEnter", b);
				Send(b, "OnTriggerEnter", a);
			}
			foreach ((Collider a, Collider b) in entered.Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger))
			{
				Vector3 lo = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
				Vector3 hi = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
				ContactPoint[] contact = { new ContactPoint { point = (lo + hi) / 2 } };
				Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = contact });
				Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = contact });
			}
		}

		static void Send(Collider to, string message, object arg)
		{
			// Messages go only to the collider's own object, whereas Unity also sends them to the
			// object of the Rigidbody the collider belongs to.
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (b) b.Send(message, arg);
		}

		// Clears the scene, PlayerPrefs, time, keys and what was logged; the builders stay.
		public static void Reset()
		{
			DestroyScene();
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			routines.Clear();
			held.Clear();
			log.Clear();
			touching.Clear();
			PlayerPrefs.DeleteAll();
			pendingScene = Scene = LastUrl = null;
			QuitRequested = false;
			frame = 0;
			ticks = 0;
			random = new System.Random(1);
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}
}
