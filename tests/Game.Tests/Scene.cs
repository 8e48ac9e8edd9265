/*
 * Supplies a base class for xunit tests that builds scene objects, textures, sounds and animation
 * clips, runs the level for a given time and captures console output, plus a component that
 * records which messages it receives. Each test's constructor resets the engine host, and parallel
 * test runs are switched off so tests never share that reset state at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared scene and cleared PlayerPrefs; the stand-in's state is global.
public abstract class Scene
{
	/// <summary>
	/// Runs before every test body, since xunit builds a new instance for each test.
	/// </summary>
	protected Scene() => EngineHost.Reset();

	protected static GameObject Obj(string name, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	// A script on a new object, its fields set before the object is activated, as a scene would.
	protected static T Add<T>(string name, Action<T> set = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		var script = go.AddComponent<T>();
		set?.Invoke(script);
		go.SetActive(true);
		return script;
	}

	protected static Texture2D Tex(string name) => new Texture2D { name = name };
	protected static AudioClip Sound(string name, float length = 1f) => new AudioClip { name = name, length = length };

	protected static Animation Clips(GameObject parent, params string[] names)
	{
		var child = Obj("Skeleton");
		// The Animation sits on a child named Skeleton, not on the parent itself.
		child.transform.parent = parent.transform;
		var animation = child.AddComponent<Animation>();
		foreach (var name in names)
			animation.AddClip(new AnimationClip { name = name, length = 1f }, name);
		return animation;
	}

	protected static void Run(float seconds) => RunnerLevel.Run(seconds);

	static StringWriter output = new StringWriter();
	protected static string Logged => output.ToString();

	protected static string Log(Action act)
	{
		var old = Console.Out;
		// A fresh writer on each call means Logged holds only the text of the latest Log call, and
		// is empty before any call.
		Console.SetOut(output = new StringWriter());
		// The finally restores the console even if the action throws.
		try { act(); } finally { Console.SetOut(old); }
		return Logged;
	}

	protected static Texture TextureOf(GameObject go) => go.renderer.material.mainTexture;
}

// Stands for the objects that take a script's messages.
public class Recorder : MonoBehaviour
{
	/// <summary>
	/// Each handled message appends its name, so tests can check both order and count.
	/// </summary>
	public readonly List<string> got = new List<string>();
	void onClickedPlay() => got.Add("onClickedPlay");
	void onClickedJump() => got.Add("onClickedJump");
	void onClickedStop() => got.Add("onClickedStop");
	void onHealthEmpty() => got.Add("onHealthEmpty");
	void makeStop() => got.Add("makeStop");
	void OnClick() => got.Add("OnClick");
	void Pick() => got.Add("Pick");
	/// <summary>
	/// The sender argument is kept in the entry.
	/// </summary>
	void OnClicked(string sender) => got.Add("OnClicked " + sender);
	/// <summary>
	/// The time argument is dropped; only the fixed word is recorded.
	/// </summary>
	void displayNeedIndicator(float time) => got.Add("need");
}
