// A plain stand-in for the Unity engine, not Unity itself: the frame loop that its host (the example) drives,
// with time, keys, coroutines, saved settings, quitting and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	//the stand-in's own entry for its host: scenes, key presses and frames
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal double resume;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string sceneToLoad;
		static double time;

		public static bool quit;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		internal static bool HasScene(string name) => scenes.ContainsKey(name);

		//every object not kept by DontDestroyOnLoad goes, and the scene of that name is built
		public static void Load(string name)
		{
			Remove(objects.Where(o => !Root(o).kept).ToList());
			scenes[name]();
		}

		//takes an object the scene builds only to copy it out of the scene, with its children
		public static void Prefab(GameObject prefab)
		{
			foreach (var made in Tree(prefab))
				objects.Remove(made);
		}

		public static void Press(KeyCode key) => pressed.Add(key);

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			keys = new HashSet<KeyCode>(pressed);
			pressed.Clear();

			var fresh = Behaviours().Where(b => !b.started).ToList();
			foreach (var behaviour in fresh.Where(b => !b.awoken))
				behaviour.awoken = behaviour.Send("Awake");
			foreach (var behaviour in fresh)
				behaviour.started = behaviour.Send("Start");

			Triggers();

			foreach (var behaviour in Behaviours().Where(b => b.started))
				behaviour.Send("Update");

			foreach (var running in routines.ToList())
				if (routines.Contains(running) && time >= running.resume)
					Resume(running);

			Remove(doomed.SelectMany(Tree).Distinct().ToList());
			doomed.Clear();
			keys.Clear();
			if (sceneToLoad != null)
			{
				Load(sceneToLoad);
				sceneToLoad = null;
			}
		}

		internal static void Resume(Routine running)
		{
			if (running.routine.MoveNext())
				running.resume = time + (running.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			else
				routines.Remove(running);
		}

		static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

		//OnTriggerEnter to every behaviour on both objects when two colliders begin to overlap, once until they part
		static void Triggers()
		{
			var colliders = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>())
						behaviour.Send("OnTriggerEnter", b);
					foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>())
						behaviour.Send("OnTriggerEnter", a);
				}
			touching = now;
		}

		static void Remove(List<GameObject> gone)
		{
			foreach (var made in gone)
			{
				made.destroyed = true;
				objects.Remove(made);
				made.transform.parent?.children.Remove(made.transform);
			}
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
		}

		static IEnumerable<GameObject> Tree(GameObject root) =>
			new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

		static GameObject Root(GameObject made) => made.transform.parent == null ? made : Root(made.transform.parent.gameObject);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { A, C, D, E, Q, W, X, Z, Alpha1, Alpha2, Keypad1, Keypad2, Keypad3, Keypad4, Keypad6, Keypad7, Keypad8, Keypad9 }

	public static class Input
	{
		//true only in the frame for which the key was pressed
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		//counted in game time
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Application
	{
		//ends the frame loop
		public static void Quit() => Engine.quit = true;
	}

	//kept in a plain key=value text file in the working folder
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

		public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		//at the end of the frame; an unknown name is reported and nothing changes
		public static void LoadScene(string sceneName)
		{
			if (Engine.HasScene(sceneName))
				Engine.sceneToLoad = sceneName;
			else
				Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded: no scene is built under that name");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		float fill = 1;

		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class InputField : Component { }
}
