// The start: one runner level played through the engine stand-in. It does the host's part and no more:
// it builds the level's objects as the scene would, clicks, moves the player onto the token, sends what the
// engine and the level's other objects would send, and prints what the scripts show and store.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Objects built with Scripted wait here inactive. Build activates them together only after every
/// field is set, so in this stub each script's Awake already sees its references. The list is then
/// cleared so a later Build starts empty.
/// </summary>
public static class RunnerLevel
{
	static readonly List<GameObject> scripted = new List<GameObject>();

	// Builds the level's objects, sets their public fields (settings may set more), then activates them.
	public static GameManager Build(Action<GameManager> settings = null)
	{
		// The stub camera casts along +z from its own position shifted by the screen point. With
		// it at x 0, y 0, a mouse position at an object's x and y meets that object's unit box:
		// for BtnJump at (10, -10, 0) the ray starts at (10, -10, -10) and meets the box 9.5 units
		// on.
		var camera = Scripted("Main Camera", new Vector3(0, 0, -10));
		camera.AddComponent<Camera>();
		camera.AddComponent<ObjectClikcer2D>();

		var sounds = Scripted("AudioController", Vector3.zero);
		// Each id becomes a clip of that name lasting 3 seconds of game time; the stub
		// AudioController finds a sound by its clip's name.
		sounds.AddComponent<AudioController>().items = new[] { "countdown", "fadeBuddies", "achievement", "token" }
			.Select(id => new AudioClip { name = id, length = 3f }).ToArray();

		// The player is plain, so it is active at once and has no script; it starts at x -20, away
		// from the token at x 40.
		var player = Plain("Player", new Vector3(-20, 0, 0));
		player.tag = "Player";
		player.AddComponent<Collider>();

		var gm = Scripted("GameManager", Vector3.zero).AddComponent<GameManager>();
		gm.gemGoal = 2;
		gm.tokenGoal = 1;
		gm.player = player;
		gm.btnPlayMsgBox = Button("BtnPlay", 0);
		gm.btnHomeMsgBox = Button("BtnHomeMsgBox", 5);
		gm.btnJump = Button("BtnJump", 10);
		gm.btnStop = Button("BtnStop", 15);
		gm.btnHome = Button("BtnHome", 20);
		gm.timerText = Text("TimerText");
		gm.timerTextShadow = Text("TimerTextShadow");
		gm.gemCountText = Text("GemCountText");
		gm.gemCountTextShadow = Text("GemCountTextShadow");
		gm.gemGoalText = Text("GemGoalText");
		gm.gemGoalTextShadow = Text("GemGoalTextShadow");
		gm.tokenCountText = Text("TokenCountText");
		gm.tokenCountTextShadow = Text("TokenCountTextShadow");
		gm.tokenGoalText = Text("TokenGoalText");
		gm.tokenGoalTextShadow = Text("TokenGoalTextShadow");
		gm.levelCompleteTimerText = Text("LevelCompleteTimerText");
		gm.levelCompleteTimerTextShadow = Text("LevelCompleteTimerTextShadow");
		gm.levelCompleteGemText = Text("LevelCompleteGemText");
		gm.levelCompleteGemTextShadow = Text("LevelCompleteGemTextShadow");
		gm.countDownText = Text("CountDownText");
		gm.countDownTextShadow = Text("CountDownTextShadow");
		gm.health = Plain("Health", Vector3.zero);
		gm.health.AddComponent<SpriteRenderer>();
		gm.health00 = new Sprite { name = "health00" };
		gm.health01 = new Sprite { name = "health01" };
		gm.health02 = new Sprite { name = "health02" };
		gm.health03 = new Sprite { name = "health03" };
		gm.msgBoxGameOver = Plain("MsgBoxGameOver", Vector3.zero);
		gm.msgBoxLevelComplete = Plain("MsgBoxLevelComplete", Vector3.zero);
		gm.starGems = Plain("StarGems", Vector3.zero);
		gm.starTime = Plain("StarTime", Vector3.zero);
		gm.starTokens = Plain("StarTokens", Vector3.zero);
		gm.countDown = Plain("CountDown", Vector3.zero);
		gm.countDownTextMaster = Plain("CountDownTextMaster", Vector3.zero);

		var token = Scripted("Token", new Vector3(40, 0, 0));
		token.AddComponent<Collider>();
		token.AddComponent<Token>();

		// Settings runs while the scripted objects are still inactive, so any field it changes is
		// in place before their Awake.
		settings?.Invoke(gm);
		// Activation follows creation order: camera, AudioController, GameManager, then token.
		foreach (var go in scripted)
			go.SetActive(true);
		scripted.Clear();
		return gm;
	}

	static GameObject Plain(string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	static GameObject Scripted(string name, Vector3 position)
	{
		var go = Plain(name, position);
		go.SetActive(false);
		scripted.Add(go);
		return go;
	}

	/// <summary>
	/// Buttons sit 5 units apart and their boxes are half a unit wide, so a click at one button's
	/// position hits only that button.
	/// </summary>
	static GameObject Button(string name, float x)
	{
		var button = Plain(name, new Vector3(x, -10, 0));
		button.AddComponent<Renderer>();
		button.AddComponent<Collider2D>();
		return button;
	}

	static TextMesh Text(string name) => Plain(name, Vector3.zero).AddComponent<TextMesh>();

	// One frame: a power of two, so game time adds up exactly.
	public const float Frame = 1f / 32;

	// Presses the mouse over the object for a frame, as a player's tap would.
	public static void Click(GameObject target)
	{
		EngineHost.SetMouse(target.transform.position, true);
		EngineHost.Step(Frame);
		// A press is recorded only when the button was not already held, so without this release
		// the next Click would not count as a new press.
		EngineHost.SetMouse(target.transform.position, false);
	}

	public static void Run(float seconds, float step = Frame)
	{
		// The 1e-4 margin keeps rounding from adding a step: Run(1f) at 1/32 steps exactly 32
		// times, and Run(Frame) steps once.
		for (float t = 0; t < seconds - 1e-4f; t += step)
			EngineHost.Step(step);
	}
}

public static class Program
{
	public static void Main()
	{
		// Reset also empties PlayerPrefs, so the values printed at the end come only from this
		// run.
		EngineHost.Reset();
		var gm = RunnerLevel.Build();
		EngineHost.Step(RunnerLevel.Frame);
		Show("At start", gm);

		RunnerLevel.Click(gm.btnPlayMsgBox);
		Console.WriteLine("Play clicked; goal box shown: " + gm.msgBoxLevelComplete.activeSelf);
		string shown = null;
		// 100 frames of 1/32 s cover 3.125 s of game time; each new non-empty countdown text is
		// printed once.
		for (int i = 0; i < 100; i++)
		{
			if (gm.countDownText.text != shown && gm.countDownText.text != string.Empty)
				Console.WriteLine("Countdown: " + (shown = gm.countDownText.text));
			RunnerLevel.Run(RunnerLevel.Frame);
		}

		RunnerLevel.Run(3f);
		Console.WriteLine("Timer: " + gm.timerText.text);
		RunnerLevel.Click(gm.btnJump);
		Console.WriteLine("Jump clicked");

		var token = GameObject.Find("Token");
		gm.player.transform.position = token.transform.position;
		// The stub sends no physics events, so moving the player triggers nothing; this message
		// stands in for the engine's trigger call, with the player's Collider as its argument.
		token.SendMessage("OnTriggerEnter", gm.player.collider);
		// Any Destroy queued during the message takes effect at the end of this frame, before Find
		// looks for the token again.
		EngineHost.Step(RunnerLevel.Frame);
		// The cast uses Object's bool conversion, which is false for null, so this prints False
		// once no active object named Token is left.
		Console.WriteLine("Token picked up: " + gm.tokenCountText.text + gm.tokenGoalText.text + ", token left: " + (bool)GameObject.Find("Token"));

		gm.SendMessage("updateGemGUI");
		gm.SendMessage("updateGemGUI");
		RunnerLevel.Run(1f);
		gm.SendMessage("levelComplete");
		RunnerLevel.Run(2.5f);
		Show("Level complete", gm);
		// GetString gives an empty string for a key that is missing or holds an int; GetInt gives
		// 0 for a missing key.
		foreach (var key in new[] { "axl-01-gems", "axl-01-time", "axl-01-tokens" })
			Console.WriteLine("PlayerPrefs " + key + " = " + PlayerPrefs.GetString(key));
		Console.WriteLine("PlayerPrefs axl-highest-level = " + PlayerPrefs.GetInt("axl-highest-level"));
	}

	static void Show(string title, GameManager gm)
	{
		Console.WriteLine("== " + title);
		Console.WriteLine("Timer " + gm.timerText.text + " | gems " + gm.gemCountText.text + gm.gemGoalText.text +
			" | tokens " + gm.tokenCountText.text + gm.tokenGoalText.text);
		Console.WriteLine("Goal box: time " + gm.levelCompleteTimerText.text + ", gems " + gm.levelCompleteGemText.text +
			", shown " + gm.msgBoxLevelComplete.activeSelf);
		Console.WriteLine("Stars: gems " + gm.starGems.activeSelf + ", time " + gm.starTime.activeSelf + ", tokens " + gm.starTokens.activeSelf);
	}
}
