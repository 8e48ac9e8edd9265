/*
 * Exercises the runner game: a level round built by RunnerLevel.Build from countdown to stars and
 * game over, the token pickup, level menu tiles, star totals, the character animator, scene
 * loading and the click routing scripts. Saved progress lives in PlayerPrefs: keys such as
 * axl-01-gems hold "true" or "false" for one star of one character's level, and keys such as
 * axl-highest-level hold an int. Tests write these keys before creating the objects that read
 * them. Sounds are checked through Playing, which counts the AudioController's playing sources by
 * clip name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests : Scene
{
	const float Frame = RunnerLevel.Frame;
	static readonly Sprite locked = new Sprite(), star0 = new Sprite(), star1 = new Sprite(), star2 = new Sprite(), star3 = new Sprite();

	/// <summary>
	/// With no AudioController in the scene the cast gives null and the call throws, so a test must
	/// create one first or get it from RunnerLevel.Build.
	/// </summary>
	static int Playing(string id) =>
		((AudioController)UnityEngine.Object.FindObjectOfType(typeof(AudioController))).GetComponentsInChildren<AudioSource>().Count(s => s.clip.name == id && s.isPlaying);

	[Fact]
	public void LevelRound_CountsDownTimesAndStoresStars()
	{
		// One frame lets the manager fill its texts: zero time and counts, goals of two gems and
		// one token, and the level-complete box showing the 1:20 time goal and 2 gems before play.
		var gm = RunnerLevel.Build();
		var player = gm.player.AddComponent<Recorder>();
		EngineHost.Step(Frame);
		Assert.Equal(new[] { "00:00", "00", "/02", "0", "/1", "1:20", "2" },
			new[] { gm.timerText, gm.gemCountText, gm.gemGoalText, gm.tokenCountText, gm.tokenGoalText, gm.levelCompleteTimerText, gm.levelCompleteGemText }.Select(t => t.text));
		Assert.True(gm.msgBoxLevelComplete.activeSelf);

		// Play hides the box and counts 3, 2, 1 a second apart; the player gets onClickedPlay only
		// after the third second, and the timer starts then, reading 00:02 two seconds later.
		RunnerLevel.Click(gm.btnPlayMsgBox);
		Assert.False(gm.msgBoxLevelComplete.activeSelf);
		Assert.Equal("3", gm.countDownText.text);
		Run(1f);
		Assert.Equal("2", gm.countDownText.text);
		Run(1f);
		Assert.Equal("1", gm.countDownText.text);
		Assert.Empty(player.got);
		Run(1f);
		Assert.Equal(new[] { "onClickedPlay" }, player.got);
		Run(2f);
		Assert.Equal("00:02", gm.timerText.text);

		// The jump button dips to red 0.25 and is back to 1 by 0.5 s; the player gets the clicks
		// as onClicked messages in order.
		RunnerLevel.Click(gm.btnJump);
		Run(0.25f);
		Assert.Equal(0.25f, gm.btnJump.renderer.material.color.r, 2);
		Run(0.25f);
		Assert.Equal(1f, gm.btnJump.renderer.material.color.r, 2);
		RunnerLevel.Click(gm.btnStop);
		Assert.Equal(new[] { "onClickedPlay", "onClickedJump", "onClickedStop" }, player.got);

		// Two gems meet the goal of two, one token the goal of one, and the round is far inside
		// 1:20, so levelComplete shows all three stars and saves them under axl-01.
		gm.SendMessage("updateGemGUI");
		gm.SendMessage("updateGemGUI");
		gm.SendMessage("updateTokenCount");
		Assert.Equal("02", gm.gemCountText.text);
		gm.SendMessage("levelComplete");
		Assert.True(gm.starGems.activeSelf && gm.starTime.activeSelf && gm.starTokens.activeSelf);
		Assert.Equal(new[] { "true", "true", "true" }, new[] { "gems", "time", "tokens" }.Select(k => PlayerPrefs.GetString("axl-01-" + k)));
		Assert.Equal(1, PlayerPrefs.GetInt("axl-highest-level"));
		// Achievement sounds start one per star, 0.75 s apart: one after a frame, three after 1.5
		// s.
		Run(Frame);
		Assert.Equal(1, Playing("achievement"));
		Run(0.75f);
		Assert.Equal(2, Playing("achievement"));
		Run(0.75f);
		Assert.Equal(3, Playing("achievement"));

		RunnerLevel.Click(gm.btnHome);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelRound_StarsNeedTheirGoalOrAnEarlierWin()
	{
		// Fern has already won the level-three gems star and reached level 5.
		PlayerPrefs.SetString("fern-03-gems", "true");
		PlayerPrefs.SetInt("fern-highest-level", 5);
		var gm = RunnerLevel.Build(g =>
		{
			g.playerPrefName = GameManager.playerPrefNames.fern;
			g.playerPrefLevel = GameManager.playerPrefLevels.level03;
			g.tokenGoal = 2;
			g.timeGoal = 1f;
		});
		// The earlier gems win shows its star before play.
		Assert.True(gm.starGems.activeSelf);
		Assert.False(gm.starTokens.activeSelf);
		RunnerLevel.Click(gm.btnPlayMsgBox);
		// 5 s covers the 3 s countdown and 2 s of play, over the 1 s goal; one token is short of
		// two and no gems are taken, yet gems stays true and the highest level stays 5 rather than
		// dropping to 3.
		Run(5f);
		gm.SendMessage("updateTokenCount");
		gm.SendMessage("levelComplete");
		Assert.Equal(new[] { "true", "false", "false" }, new[] { "gems", "time", "tokens" }.Select(k => PlayerPrefs.GetString("fern-03-" + k)));
		Assert.True(gm.starGems.activeSelf);
		Assert.False(gm.starTime.activeSelf || gm.starTokens.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("fern-highest-level"));
	}

	[Fact]
	public void LevelRound_EndsWhenHealthRunsOut()
	{
		var gm = RunnerLevel.Build();
		var player = gm.player.AddComponent<Recorder>();
		RunnerLevel.Click(gm.btnPlayMsgBox);
		Run(4f);
		var sprites = new[] { gm.health00, gm.health01, gm.health02 };
		// Three health to start; each call takes one, showing health02, health01, then health00.
		for (int left = 2; left >= 0; left--)
		{
			gm.SendMessage("updateHealthCount");
			Assert.Same(sprites[left], gm.health.GetComponent<SpriteRenderer>().sprite);
		}
		// At zero the game-over box opens, the jump, stop and home buttons stop taking clicks, the
		// player gets onHealthEmpty then makeStop, and the timer stops.
		Assert.True(gm.msgBoxGameOver.activeSelf);
		Assert.False(gm.btnJump.collider2D.enabled || gm.btnStop.collider2D.enabled || gm.btnHome.collider2D.enabled);
		Assert.Equal(new[] { "onClickedPlay", "onHealthEmpty", "makeStop" }, player.got);
		string time = gm.timerText.text;
		Run(2f);
		Assert.Equal(time, gm.timerText.text);
	}

	[Fact]
	public void Token_SpinsAndCountsOnlyForThePlayer()
	{
		var gm = RunnerLevel.Build();
		// The token comes with the built level and spins by itself.
		var token = GameObject.Find("Token");
		Run(0.5f);
		Assert.NotEqual(0f, token.transform.eulerAngles.z);
		var rock = Obj("Rock");
		// A trigger from an object that is not the player plays nothing; the player's collider,
		// with the player on the token, plays the token sound at once and the count shows a frame
		// later.
		token.SendMessage("OnTriggerEnter", rock.AddComponent<Collider>());
		Assert.Equal(0, Playing("token"));
		gm.player.transform.position = token.transform.position;
		token.SendMessage("OnTriggerEnter", gm.player.collider);
		Assert.Equal(1, Playing("token"));
		Run(Frame);
		Assert.Equal("1", gm.tokenCountText.text);
		// A destroyed Unity object converts to false, so this checks the token was removed.
		Assert.False(token);
	}

	/// <summary>
	/// An iggy level tile with a distinct sprite for locked and for each star count; its hide
	/// colour has alpha 0, so it starts invisible.
	/// </summary>
	static LevelMenu Tile(LevelMenu.playerPrefLevels level) => Add<LevelMenu>("Tile", t =>
	{
		t.gameObject.AddComponent<SpriteRenderer>();
		t.gameObject.AddComponent<Collider>();
		t.playerPrefName = LevelMenu.playerPrefNames.iggy;
		t.playerPrefLevel = level;
		(t.locked, t.star00, t.star01, t.star02, t.star03) = (locked, star0, star1, star2, star3);
		(t.hideColor, t.showColor) = (new Color(1, 1, 1, 0), Color.white);
	});

	[Fact]
	public void LevelTile_ShowsItsStarsAndFades()
	{
		// Highest level 1 opens level 2; its true gems and tokens results make two stars, star2,
		// and the false time result adds none.
		PlayerPrefs.SetInt("iggy-highest-level", 1);
		PlayerPrefs.SetString("iggy-02-gems", "true");
		PlayerPrefs.SetString("iggy-02-time", "false");
		PlayerPrefs.SetString("iggy-02-tokens", "true");
		var tile = Tile(LevelMenu.playerPrefLevels.level02);
		Assert.Same(star2, tile.GetComponent<SpriteRenderer>().sprite);
		Assert.True(tile.collider.enabled);
		Assert.Equal(0f, tile.renderer.material.color.a);
		tile.displayMe(0.5f);
		Run(0.5f);
		Assert.Equal(1f, tile.renderer.material.color.a);
		// Hiding over 0.5 s is halfway after 0.25 s, alpha 0.5.
		tile.hideMe(0.5f);
		Run(0.25f);
		Assert.Equal(0.5f, tile.renderer.material.color.a, 2);
	}

	[Fact]
	public void LevelTile_OpensUpToOneAboveTheHighestLevel()
	{
		// With no saved highest level, level 1 is open with no stars and level 2 is locked with
		// its collider off; at highest 3 the limit moves to level 4.
		Assert.Same(star0, Tile(LevelMenu.playerPrefLevels.level01).GetComponent<SpriteRenderer>().sprite);
		var second = Tile(LevelMenu.playerPrefLevels.level02);
		Assert.Same(locked, second.GetComponent<SpriteRenderer>().sprite);
		Assert.False(second.collider.enabled);
		PlayerPrefs.SetInt("iggy-highest-level", 3);
		Assert.True(Tile(LevelMenu.playerPrefLevels.level04).collider.enabled);
		Assert.False(Tile(LevelMenu.playerPrefLevels.level05).collider.enabled);
	}

	/// <summary>
	/// Stars for one character; the plural marker is shown for a total of 3 and hidden for 1 below.
	/// </summary>
	static StarCount Stars(StarCount.playerPrefNames character) => Add<StarCount>("Stars", s =>
	{
		s.playerPrefName = character;
		s.plural = Obj("Plural");
		s.starCountText = Obj("Text").AddComponent<TextMesh>();
		s.starCountTextShadow = Obj("Shadow").AddComponent<TextMesh>();
	});

	[Fact]
	public void StarCount_TotalsOneCharactersStars()
	{
		// Milton's three true keys count, his false one does not, and shred's key counts only for
		// shred: 3 and 1.
		foreach (var key in new[] { "milton-01-gems", "milton-05-time", "milton-05-tokens", "shred-02-gems" })
			PlayerPrefs.SetString(key, "true");
		PlayerPrefs.SetString("milton-03-gems", "false");
		var milton = Stars(StarCount.playerPrefNames.milton);
		Assert.Equal("3", milton.starCountText.text);
		Assert.Equal("3", milton.starCountTextShadow.text);
		Assert.True(milton.plural.activeSelf);
		var shred = Stars(StarCount.playerPrefNames.shred);
		Assert.Equal("1", shred.starCountText.text);
		Assert.False(shred.plural.activeSelf);
	}

	[Fact]
	public void CharacterAnimator_PlaysEachStateAtItsSpeed()
	{
		var character = Add<CharacterAnimator>("Character", c =>
		{
			var clips = Clips(c.gameObject, "idle", "run", "hit", "jump");
			(c.idle, c.run, c.hit, c.jump) = (clips["idle"].clip, clips["run"].clip, clips["hit"].clip, clips["jump"].clip);
			(c.idleSpeed, c.runSpeed, c.hitSpeed, c.jumpSpeed) = (0.5f, 2f, 3f, 4f);
		});
		var animation = character.GetComponentsInChildren<Animation>()[0];
		// After two frames idle loops at 0.5 speed; each playAnimation switches clip and speed
		// within a frame, and run loops as well.
		Run(2 * Frame);
		Assert.True(animation.IsPlaying("idle"));
		Assert.Equal(WrapMode.Loop, animation["idle"].wrapMode);
		Assert.Equal(0.5f, animation["idle"].speed);
		foreach (var (state, speed) in new[] { ("run", 2f), ("hit", 3f), ("jump", 4f) })
		{
			character.playAnimation(state);
			Run(Frame);
			Assert.True(animation.IsPlaying(state));
			Assert.Equal(speed, animation[state].speed);
		}
		Assert.Equal(WrapMode.Loop, animation["run"].wrapMode);
	}

	[Fact]
	public void SceneOption_LoadsThroughTheLoaderOrAtOnce()
	{
		// Loading Loader builds a LevelLoader, which waits out extraLoadTime before loading
		// Level02: still Loader at 0.9 s, with no LevelLoaderData left, and Level02 by 1.1 s.
		EngineHost.RegisterScene("Loader", () => Add<LevelLoader>("Loader"));
		Add<SceneOption>("Option", o => { o.sceneName = "Level02"; o.extraLoadTime = 1f; }).OnClick();
		Assert.Equal("Loader", Application.loadedLevelName);
		Run(0.9f);
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(LevelLoaderData)));
		Run(0.2f);
		Assert.Equal("Level02", Application.loadedLevelName);
		// With useLoader off the scene loads within the OnClick call.
		Add<SceneOption>("Option", o => { o.useLoader = false; o.sceneName = "Menu"; }).OnClick();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Selections_LoadTheirSceneWhenTheirAnimationEnds()
	{
		Add<AudioController>("Sounds", a => a.items = new[] { Sound("select") });
		var punch = Add<PunchSelection>("Punch", p => { p.sfx = "select"; p.sceneName = "Level01"; p.gameObject.AddComponent<Renderer>(); });
		// The punch plays select at once and loads Level01 between 0.45 s and 0.55 s, by which
		// time its scale is back to 1.
		punch.OnClick();
		Assert.Equal(1, Playing("select"));
		Run(0.45f);
		// No scene has been loaded yet, so the name is empty.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Run(0.1f);
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(1f, punch.transform.localScale.x, 3);

		// The loading overlay starts clear and is mostly faded in before Level02 loads.
		var overlay = Obj("Loading");
		overlay.AddComponent<Renderer>();
		var load = Add<PunchSelectionLoad>("PunchLoad", p => { p.loading = overlay; p.sceneName = "Level02"; });
		Assert.Equal(0f, overlay.renderer.material.color.a);
		load.OnClick();
		Run(0.45f);
		Assert.True(overlay.renderer.material.color.a > 0.8f);
		Run(0.1f);
		Assert.Equal("Level02", Application.loadedLevelName);

		// With goToSceneState off a click only tints red to 0.5 within 0.3 s; turned on, the same
		// click loads Level03.
		var generic = Add<GenericSelection>("Generic", g => { g.sceneName = "Level03"; g.goToSceneState = false; g.gameObject.AddComponent<Renderer>(); });
		generic.OnClick();
		Run(0.3f);
		Assert.Equal(0.5f, generic.renderer.material.color.r, 3);
		Assert.Equal("Level02", Application.loadedLevelName);
		generic.goToSceneState = true;
		generic.OnClick();
		Run(0.3f);
		Assert.Equal("Level03", Application.loadedLevelName);
	}

	[Fact]
	public void Clicks_ReachWhatIsUnderThePointer()
	{
		// The camera sits at z -10 facing the target; the first click arrives as OnClick and, once
		// clickMethodName is set, the second as Pick.
		var clicker = Add<ObjectClicker>("Camera", c => c.gameObject.AddComponent<Camera>());
		clicker.transform.position = new Vector3(0, 0, -10);
		var target = Obj("Target", 5, 5);
		target.AddComponent<Collider>();
		var got = target.AddComponent<Recorder>();
		RunnerLevel.Click(target);
		clicker.clickMethodName = "Pick";
		RunnerLevel.Click(target);
		Assert.Equal(new[] { "OnClick", "Pick" }, got.got);

		// ClickMessenger and GUIMessenger reach the receiver as OnClicked with their own object's
		// name, while HideLevelProgress sends plain OnClick to its levelIndicator.
		Add<ClickMessenger>("BtnSubmit", m => m.messageReceiver = target).OnClick();
		Add<GUIMessenger>("DialogBox", m => m.messageReceiver = target).OnClick();
		Add<HideLevelProgress>("Hide", h => h.levelIndicator = target).OnClick();
		Assert.Equal(new[] { "OnClicked BtnSubmit", "OnClicked DialogBox", "OnClick" }, got.got.Skip(2));

		// ClickPlay logs its object's name and ClickPause a fixed line.
		string log = Log(() =>
		{
			Add<ClickPlay>("BtnPlay").SendMessage("OnClick");
			Add<ClickPause>("BtnPause").OnClick();
		});
		Assert.Contains("BtnPlay", log);
		Assert.Contains("Clicked PAUSE!", log);

		// The tap indicator plays buttonTap through the AudioController and tints green to 0.25 in
		// the same call.
		Add<AudioController>("Sounds", a => a.items = new[] { Sound("buttonTap") });
		var tap = Add<UserButtonTapIndicator>("Tap", t => t.gameObject.AddComponent<Renderer>());
		tap.OnClick();
		Assert.Equal(1, Playing("buttonTap"));
		Assert.Equal(0.25f, tap.renderer.material.color.g);
	}
}
