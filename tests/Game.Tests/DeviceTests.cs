/*
 * Checks the smaller device-side scripts one at a time: level indicators, a click-to-play
 * character, the photo button, autofocus timing, code entry over the web, motion and fades, and a
 * few logging helpers. Each test builds only the objects it needs with Add and Obj, advances game
 * time with Run or EngineHost.Step, and reads results from textures, colours, active flags or the
 * captured log. The two code-entry tests wait on a web request outside game time, so Await also
 * sleeps in real time between frames.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class DeviceTests : Scene
{
	/// <summary>
	/// One frame of game time, shared with the runner tests so frame counts mean the same in both.
	/// </summary>
	const float Frame = RunnerLevel.Frame;
	static readonly Texture2D[] textures = { Tex("one"), Tex("two"), Tex("three") };

	/// <summary>
	/// Four indicator kinds share the same three textures, so level n should show textures[n - 1]
	/// on each.
	/// </summary>
	static GameObject[] Indicators() => new[]
	{
		Add<HappinessIndicator>("Happiness", i => { i.myTextures = textures; i.gameObject.AddComponent<Renderer>(); }).gameObject,
		Add<LevelIndicator>("Level", i => { i.myTextures = textures; i.gameObject.AddComponent<Renderer>(); }).gameObject,
		Add<SetIndicator>("Set", i => { i.myTextures = textures; i.gameObject.AddComponent<Renderer>(); }).gameObject,
		Add<LevelIndicatorOLD>("LevelOLD", i => { i.myTextures = textures; i.gameObject.AddComponent<Renderer>(); }).gameObject,
	};

	[Fact]
	public void Indicators_ShowTheTextureOfALevel()
	{
		// Set before the indicators are made; with this saved level of 3, the last two still start
		// on textures[0].
		PlayerPrefs.SetInt("Shred Level", 3);
		var indicators = Indicators();
		Assert.Equal(new[] { textures[0], textures[0] }, indicators.Skip(2).Select(TextureOf));
		foreach (var indicator in indicators)
		{
			// Level 2 picks textures[1] on all four, the level counted from one.
			indicator.SendMessage("setIndicator", 2);
			Assert.Same(textures[1], TextureOf(indicator));
		}
		var progress = Add<LevelProgressIndicator>("Progress", p => { (p.textureLocked, p.textureUnlocked) = (textures[0], textures[2]); p.gameObject.AddComponent<Renderer>(); });
		// The progress indicator takes the strings unlocked and locked rather than a number.
		progress.setIndicator("unlocked");
		Assert.Same(textures[2], TextureOf(progress.gameObject));
		progress.setIndicator("locked");
		Assert.Same(textures[0], TextureOf(progress.gameObject));
	}

	[Fact]
	public void Indicators_OnlyLogALevelOutOfRange()
	{
		foreach (var indicator in Indicators())
		{
			// Level 3 first sets textures[2]; 0 and 4, outside 1 to 3, only log Invalid Level and
			// leave that texture in place.
			indicator.SendMessage("setIndicator", 3);
			foreach (var level in new[] { 0, 4 })
				Assert.Contains("Invalid Level", Log(() => indicator.SendMessage("setIndicator", level)));
			Assert.Same(textures[2], TextureOf(indicator));
		}
	}

	[Fact]
	public void ClickToPlay_TalksWhileTheTargetIsFound()
	{
		// The two clips pair with the two sounds by index, each sound two seconds long; idle plays
		// looped from the start.
		var character = Add<ClickToPlay>("Character", c =>
		{
			var clips = Clips(c.gameObject, "idle", "hello", "bye");
			c.gameObject.AddComponent<AudioSource>();
			c.audioClips = new[] { Sound("hello", 2f), Sound("bye", 2f) };
			c.animationClips = new[] { clips["hello"].clip, clips["bye"].clip };
		});
		var animation = character.GetComponentsInChildren<Animation>()[0];
		Assert.True(animation.IsPlaying("idle"));
		Assert.Equal(WrapMode.Loop, animation["idle"].wrapMode);
		// Before TargetFound a click leaves idle playing.
		character.SendMessage("OnClick");
		Run(0.1f);
		Assert.True(animation.IsPlaying("idle"));
		character.TargetFound();
		character.SendMessage("OnClick");
		Run(0.1f);
		Assert.True(animation.IsPlaying("hello") && character.audio.clip.name == "hello");
		// A click while hello's two seconds run is ignored; once they end idle returns and the
		// next click moves on to bye.
		character.SendMessage("OnClick");
		Run(0.1f);
		Assert.True(animation.IsPlaying("hello"));
		Run(2f);
		Assert.True(animation.IsPlaying("idle"));
		character.SendMessage("OnClick");
		Run(0.1f);
		Assert.True(animation.IsPlaying("bye"));
	}

	[Fact]
	public void BuddyCamera_SavesAPhotoAndShowsTheMessage()
	{
		var camera = Add<BuddyCamera>("BuddyCamera", c =>
		{
			c.cameraButton = Obj("CameraButton");
			c.cameraButton.AddComponent<Collider>();
			c.photoSavingMessage = Obj("Saving");
			c.camerSFX = Sound("shutter");
			c.gameObject.AddComponent<AudioSource>();
		});
		Assert.False(camera.photoSavingMessage.activeSelf);
		// Within half a second the log must name weird-animals, while the button is hidden and its
		// collider off.
		string log = Log(() =>
		{
			camera.OnClicked();
			Assert.True(camera.audio.isPlaying);
			Assert.False(camera.cameraButton.activeSelf || camera.cameraButton.collider.enabled);
			Run(0.5f);
		});
		Assert.Contains("weird-animals", log);
		Assert.True(camera.photoSavingMessage.activeSelf);
		// Three seconds later the button and its collider are back and the saving message is gone.
		Run(3f);
		Assert.True(camera.cameraButton.activeSelf && camera.cameraButton.collider.enabled);
		Assert.False(camera.photoSavingMessage.activeSelf);
	}

	[Fact]
	public void SetCameraFocusMode_TriggersAutofocusThreeTimes()
	{
		var arCamera = Obj("ARCamera");
		arCamera.AddComponent<QCARBehaviour>();
		arCamera.AddComponent<SetCameraFocusMode>();
		// Counts the lines of the log captured during the run that name the trigger-auto focus
		// mode.
		int Focused(float seconds) => Log(() => Run(seconds)).Split('\n').Count(l => l.Contains("FOCUS_MODE_TRIGGERAUTO"));
		// None in the first 4.9 s, one by 5.2 s, two over the next 10 s and none in the 20 s
		// after: three in all.
		Assert.Equal(0, Focused(4.9f));
		Assert.Equal(1, Focused(0.3f));
		Assert.Equal(2, Focused(10f));
		Assert.Equal(0, Focused(20f));
	}

	/// <summary>
	/// The dialog box needs a Renderer for its texture and a Collider, which dismissing it turns
	/// off.
	/// </summary>
	GetYourCode CodeEntry() => Add<GetYourCode>("GetYourCode", g =>
	{
		g.textMesh = Obj("Code").AddComponent<TextMesh>();
		g.dialogBox = Obj("DialogBox");
		g.dialogBox.AddComponent<Renderer>();
		g.dialogBox.AddComponent<Collider>();
		g.backButton = Obj("Back");
		(g.successDialog, g.failDialog, g.failedConnectionDialog) = (Tex("success"), Tex("fail"), Tex("failedConnection"));
	});

	// Runs frames in real time until done, for what waits on a web request.
	static void Await(Func<bool> done)
	{
		// At most 400 rounds of 25 ms, about 10 s of real time; it stops early once done holds and
		// never fails by itself, so the caller's asserts report a timeout.
		for (int i = 0; i < 400 && !done(); i++)
		{
			Thread.Sleep(25);
			EngineHost.Step(Frame);
		}
	}

	static void Submit(GetYourCode entry)
	{
		// ClickMessenger delivers the submit click to the entry; the answer is in once the dialog
		// box is active.
		Add<ClickMessenger>("BtnSubmit", m => m.messageReceiver = entry.gameObject).OnClick();
		Await(() => entry.dialogBox.activeSelf);
	}

	// Needs the membership replacement running and http_proxy pointing at it.
	[Fact]
	public void CodeEntry_CutsTheCodeAndShowsTheRefusal()
	{
		var entry = CodeEntry();
		var back = entry.backButton.AddComponent<Recorder>();
		Assert.False(entry.dialogBox.activeSelf);
		entry.OnClick();
		// Six characters typed leave five on show, so the code is cut at five.
		EngineHost.Type("KMNPRS");
		Run(Frame);
		Assert.Equal("KMNPR", entry.textMesh.text);
		Submit(entry);
		Assert.Same(entry.failDialog, TextureOf(entry.dialogBox));
		// Dismissing the refusal hides the dialog and disables its collider without sending
		// anything to the back button, and the bonus game stays locked.
		Add<GUIMessenger>("DialogBox", m => m.messageReceiver = entry.gameObject).OnClick();
		Assert.False(entry.dialogBox.activeSelf || entry.dialogBox.collider.enabled);
		Assert.Empty(back.got);
		Assert.NotEqual("true", PlayerPrefs.GetString("BonusGameUnlocked"));
		// PostURL logs its reply; Await waits for that log line rather than a dialog.
		Assert.Contains("WWW Ok!: result=0|", Log(() =>
		{
			Add<PostURL>("PostURL");
			Await(() => Logged.Contains("WWW"));
		}));
	}

	// Run with http_proxy pointing at the stopped replacement.
	[Fact]
	public void CodeEntry_FailedConnection_ShowsItsDialog()
	{
		// With nothing answering, Submit still returns once the failed-connection dialog is shown.
		var entry = CodeEntry();
		Submit(entry);
		Assert.Same(entry.failedConnectionDialog, TextureOf(entry.dialogBox));
	}

	[Fact]
	public void MotionAndLooks_RunOnGameTime()
	{
		var move = Add<MoveSample>("Move").transform;
		var rotate = Add<RotateSample>("Rotate").transform;
		var burst = Add<AnimationStarburst>("Starburst").transform;
		var grow = Add<animateIN>("AnimateIn", a => { (a.scaleTime, a.fadeTime) = (0.5f, 0.5f); a.gameObject.AddComponent<Renderer>(); });
		var fade = Add<FadeIn>("FadeIn", f => { (f.time, f.delay, f.hideColor, f.showColor) = (1f, 0.5f, new Color(0, 0, 0, 0), Color.white); f.gameObject.AddComponent<Renderer>(); });
		var water = Add<WaterFlow>("Water", w => w.gameObject.AddComponent<Renderer>());
		// ChangeGravity sets gravity when it is added, before any frame runs.
		Add<ChangeGravity>("Gravity");
		Assert.Equal(-25f, Physics.gravity.y);
		Assert.Equal(0f, fade.renderer.material.color.a);
		// After one frame animateIN has set its start values at once: scale and alpha both 0.
		Run(Frame);
		Assert.Equal(0f, grow.transform.localScale.x);
		Assert.Equal(0f, grow.renderer.material.color.a);
		// 36 more frames: the move reaches x 2, animateIN has finished both tweens and the water
		// texture has scrolled the same amount on x and minus y.
		Run(36 * Frame);
		Assert.Equal(2f, move.position.x);
		Assert.Equal(1f, grow.transform.localScale.x);
		Assert.Equal(1f, grow.renderer.material.color.a);
		Assert.Equal(0.115625f, water.renderer.material.mainTextureOffset.x, 5);
		Assert.Equal(-0.115625f, water.renderer.material.mainTextureOffset.y, 5);
		// 9 frames on the rotation reaches 90 on x and the fade is nearly done; 3 frames later
		// FadeIn has turned its object off, and 20 frames after that the move is back at 0.
		Run(9 * Frame);
		Assert.Equal(90f, rotate.eulerAngles.x);
		Assert.True(fade.renderer.material.color.a > 0.9f);
		Run(3 * Frame);
		Assert.False(fade.gameObject.activeSelf);
		Run(20 * Frame);
		Assert.Equal(0f, move.position.x);
		// The starburst still turns after 20 s, so its rotation does not run out.
		Run(20f);
		float turned = burst.eulerAngles.z;
		Run(1f);
		Assert.NotEqual(turned, burst.eulerAngles.z);
	}

	[Fact]
	public void SystemInfoDisplay_ShowsTheDevice()
	{
		Obj("Info").AddComponent<SystemInfoDisplay>();
		// The logged line holds the device type and the machine name, separated by " | ".
		Assert.Contains(" | Desktop | " + Environment.MachineName, Log(() => Run(Frame)));
	}

	[Fact]
	public void TimerUsage_StopsAndRestartsOnClicks()
	{
		var usage = Obj("Timer");
		usage.AddComponent<TimerUsage>();
		Run(2f);
		var timer = usage.GetComponent<Timer>();
		// After 2 s the timer reads 00:02; a click stops it and the time holds for a second, and a
		// second click restarts it from 00:00.
		Assert.Contains("00:02", Log(() => Run(Frame)));
		RunnerLevel.Click(usage);
		float held = timer.GetCurrentTime();
		Run(1f);
		Assert.Equal(held, timer.GetCurrentTime());
		RunnerLevel.Click(usage);
		Assert.True(timer.IsTimerRunning());
		Assert.Contains("00:00", Log(() => Run(Frame)));
	}

	[Fact]
	public void DragCollisionTest_LogsWhatItTouches()
	{
		var item = Obj("Item");
		item.AddComponent<DragCollisionTest>();
		// The collision log names the object hit.
		Assert.Contains("Buddy", Log(() => item.SendMessage("OnCollisionEnter", new Collision(Obj("Buddy")))));
	}
}
