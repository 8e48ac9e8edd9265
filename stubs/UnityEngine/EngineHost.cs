// Stand-in for the game engine, not a rebuild: the host that runs frames, and the engine's time, input,
// scene loading and stored settings. The example and the tests drive the scripts through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingName;
		static AsyncOperation pendingOperation;
		internal static double time;
		internal static int frame;

		// Advances game time by deltaTime and runs one frame: Start, Update, coroutines, OnGUI, then destroys.
		public static void Step(float deltaTime)
		{
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			if (pendingName != null)
			{
				string name = pendingName;
				pendingName = null;
				Load(name);
				pendingOperation.isDone = true;
			}
			var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var script in scripts)
				if (Runs(script) && !script.started)
				{
					script.started = true;
					script.Call("Start", null, out object result);
					if (result is IEnumerator routine)
						script.StartCoroutine(routine);
				}
			foreach (var script in scripts)
				if (Runs(script))
					script.Call("Update", null, out _);
			foreach (var coroutine in coroutines.ToArray())
				if (!coroutine.done && coroutine.frame < frame && Ready(coroutine))
					Resume(coroutine);
			coroutines.RemoveAll(c => c.done);
			foreach (var script in scripts)
				if (Runs(script))
					script.Call("OnGUI", null, out _);
			foreach (var o in toDestroy.ToArray())
				DestroyNow(o);
			toDestroy.Clear();
		}

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.mousePosition = position;
			if (held && !Input.held)
				Input.downFrame = frame + 1;
			Input.held = held;
		}

		public static void Type(string text) => iPhoneKeyboard.open.text += text;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Clears the scene, the registered scenes, time, mouse, keyboard and PlayerPrefs.
		public static void Reset()
		{
			foreach (var g in objects.ToArray())
				DestroyNow(g);
			coroutines.Clear();
			toDestroy.Clear();
			scenes.Clear();
			pendingName = null;
			time = 0;
			frame = 0;
			Input.mousePosition = Vector3.zero;
			Input.held = false;
			Input.downFrame = -1;
			iPhoneKeyboard.open = null;
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = string.Empty;
		}

		static bool Runs(MonoBehaviour script) => script && script.enabled && script.gameObject.activeInHierarchy;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForSeconds _: return time >= c.until - 1e-6;
				case WWW www: return www.isDone;
				// Any other yielded value, a Coroutine included, resumes on the next frame here;
				// Unity waits for a yielded Coroutine to finish.
				default: return true;
			}
		}

		static void Resume(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
			{
				c.done = true;
				return;
			}
			c.waitFor = c.routine.Current;
			c.frame = frame;
			if (c.waitFor is WaitForSeconds wait)
				c.until = time + wait.seconds;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (var c in coroutines)
				if (which(c))
					c.done = true;
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var child in g.transform.children.ToArray())
					DestroyNow(child.gameObject);
				g.transform.parent = null;
				objects.Remove(g);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static void Load(string name)
		{
			foreach (var g in objects.ToArray())
				if (g.transform.parent == null && !g.kept)
					DestroyNow(g);
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(name, out var build))
				build();
		}

		internal static AsyncOperation LoadNextFrame(string name)
		{
			pendingName = name;
			return pendingOperation = new AsyncOperation();
		}
	}

	public static class Time
	{
		public static float time => (float)EngineHost.time;
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool held;
		internal static int downFrame = -1;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 ever reports a press here; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == EngineHost.frame;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel(string name) => EngineHost.Load(name);
		public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadNextFrame(name);
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Reset clears them; Unity keeps PlayerPrefs on disk
		/// between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : string.Empty;
		public static void SetString(string key, string value) => values[key] = value;
	}
}
