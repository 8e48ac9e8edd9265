/*
 * Drives the buddy care scene through game time and checks what the player sees: need indicators,
 * buddy animations and sounds, happiness and level textures, and the level progress panel. Build
 * wires a GameManagerOLD, a CareAnimations buddy, three CareButtons and three DragTest items by
 * hand, much of it through reflection on public field names, and must run before anything that
 * reads those fields. Feed performs one whole feeding as the player would. Tests interleave Feed
 * with Run, which advances game time, so each assertion lands at a known moment; CareTimers is the
 * one test that needs no Build.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CareTests : Scene
{
	/// <summary>
	/// levels holds six level textures; the happiness indicator gets only the first four, so
	/// levels[3] is the highest it can show here.
	/// </summary>
	static readonly Texture2D[] levels = Enumerable.Range(1, 6).Select(i => Tex("level" + i)).ToArray();
	static readonly Texture2D locked = Tex("locked"), unlocked = Tex("unlocked");
	static readonly AudioClip open = Sound("open"), close = Sound("close");
	GameManagerOLD gm;
	CareAnimations buddy;
	Animation clips;
	CareButton feed;
	GameObject[] progress, awards;

	// The buddy care scene: the feed need comes after feedAfter seconds, the others never.
	void Build(int feedQuota = 1, float feedAfter = 2f, float talkLength = 1f)
	{
		var manager = new GameObject("GameManager");
		var buddyObject = new GameObject("Buddy");
		// Both objects stay inactive while components are added and fields wired, so that Awake
		// and OnEnable, which Unity runs on activation, only run at the end of Build with every
		// reference in place.
		manager.SetActive(false);
		buddyObject.SetActive(false);
		manager.AddComponent<AudioSource>();
		buddyObject.AddComponent<AudioSource>();
		gm = manager.AddComponent<GameManagerOLD>();
		buddy = buddyObject.AddComponent<CareAnimations>();
		buddy.gameManager = manager;
		clips = Clips(buddyObject, "Talk01", "Talk02", "Talk03", "HappyIdle", "SadIdle", "Feed", "Clean", "Nap", "Hungry", "Dirty", "Tired", "LevelUp");
		// Each clip goes to the CareAnimations field named animation plus its state name, so
		// Talk01 fills animationTalk01 and LevelUp fills animationLevelUp; a name with no such
		// public field makes GetField return null and SetValue throw.
		foreach (AnimationState state in clips)
			typeof(CareAnimations).GetField("animation" + state.name).SetValue(buddy, state.clip);
		(buddy.audioTalk01, buddy.audioTalk02, buddy.audioTalk03) = (Sound("talk01", talkLength), Sound("talk02"), Sound("talk03"));
		(buddy.food, buddy.sponge, buddy.z01, buddy.z02, buddy.z03) = (Obj("Food"), Obj("Sponge"), Obj("Z1"), Obj("Z2"), Obj("Z3"));

		var camera = Obj("GuiCamera").AddComponent<Camera>();
		foreach (var care in new[] { "feed", "clean", "nap" })
		{
			// A need indicator's alpha is its visible state: the hide colour has alpha 0 and the
			// show colour alpha 1, which NeedShown and Shown read back.
			var button = Add<CareButton>(care, b =>
			{
				b.gameManager = manager;
				b.needIndicator = Obj(care + "Need");
				b.needIndicator.AddComponent<Renderer>();
				(b.needIndicatorHideColor, b.needIndicatorShowColor) = (new Color(1, 1, 1, 0), Color.white);
			});
			// The button object lands in the GameManagerOLD field named by the loop string, so
			// feed, clean and nap must match those field names exactly.
			typeof(GameManagerOLD).GetField(care).SetValue(gm, button.gameObject);
		}
		feed = gm.feed.GetComponent<CareButton>();
		// Each pair names a GameManagerOLD field and the object made for it; every DragTest shares
		// the manager, the buddy and the camera made above, and gets a Collider.
		foreach (var (field, name) in new[] { ("foodItem", "itemFood"), ("cleanItem", "itemClean"), ("napItem", "itemNap") })
			typeof(GameManagerOLD).GetField(field).SetValue(gm, Add<DragTest>(name, d =>
			{
				(d.gameManager, d.animationManager, d.guiCamera) = (manager, buddyObject, camera);
				d.gameObject.AddComponent<Collider>();
			}).gameObject);

		(gm.feedTimerLength, gm.cleanTimerLength, gm.napTimerLength) = (feedAfter, 1000f, 1000f);
		(gm.level01Feed, gm.level02Feed) = (feedQuota, 1);
		// The clean and nap timers were set to 1000 s above, so within these tests only the feed
		// need rises unless a test shortens them after Build.
		gm.careMaster = Obj("CareMaster");
		gm.animationMaster = buddyObject;
		gm.happinessIndicator = Add<HappinessIndicator>("Happiness", h => { h.myTextures = levels.Take(4).ToArray(); h.gameObject.AddComponent<Renderer>(); }).gameObject;
		gm.levelIndicator = Add<LevelIndicator>("LevelIndicator", l => { l.gameManager = manager; l.myTextures = levels; l.gameObject.AddComponent<Renderer>(); }).gameObject;
		gm.levelProgressMaster = Obj("LevelProgress");
		(gm.levelProgressMasterDisplayAudio, gm.levelProgressMasterHideAudio) = (open, close);
		progress = new GameObject[6];
		awards = new GameObject[6];
		// Fills level01Progress to level06Progress and level01Award to level06Award; i = 0 gives
		// level01Progress. progress[i] and awards[i] keep the same objects so asserts can read
		// them.
		for (int i = 0; i < 6; i++)
		{
			progress[i] = Add<LevelProgressIndicator>("Progress" + i, p => { (p.textureLocked, p.textureUnlocked) = (locked, unlocked); p.gameObject.AddComponent<Renderer>(); }).gameObject;
			awards[i] = Obj("Award" + i);
			typeof(GameManagerOLD).GetField("level0" + (i + 1) + "Progress").SetValue(gm, progress[i]);
			typeof(GameManagerOLD).GetField("level0" + (i + 1) + "Award").SetValue(gm, awards[i]);
		}
		// Activation here runs the components' startup code now that every field is set.
		manager.SetActive(true);
		buddyObject.SetActive(true);
		// Without this, a click on the buddy only logs TARGET NOT FOUND, as the refusal test
		// shows.
		buddy.TargetFound();
	}

	// A tap on the feed button, then the food dragged onto the buddy and dropped.
	void Feed()
	{
		// The food item is only active after the feed button is clicked, so the drag below would
		// reach nothing otherwise.
		feed.OnClick();
		Assert.True(gm.foodItem.activeSelf);
		gm.foodItem.SendMessage("OnMouseDown");
		// The pointer moves to (3, 4, 0) while held, and the drag puts the item at that height.
		EngineHost.SetMouse(new Vector3(3, 4, 0), false);
		gm.foodItem.SendMessage("OnMouseDrag");
		Assert.Equal(4f, gm.foodItem.transform.position.y);
		// Dropping hides the item and starts the Feed clip within 0.1 s; with the final 1.1 s,
		// every Feed call advances exactly 1.2 s of game time.
		gm.foodItem.SendMessage("OnMouseUp");
		Assert.False(gm.foodItem.activeSelf);
		Run(0.1f);
		Assert.True(clips.IsPlaying("Feed"));
		Run(1.1f);
	}

	/// <summary>
	/// 0 means the need is hidden and 1 that it shows, from the hide and show colours set in Build.
	/// </summary>
	float NeedShown => Shown(gm.feed);
	static float Shown(GameObject care) => care.GetComponent<CareButton>().needIndicator.renderer.material.color.a;

	[Fact]
	public void CareLoop_RaisesNeedsAndLevelsUpWhenTheQuotaIsMet()
	{
		// Quota 1 and a feed need after 2 s: hidden at 0.1 s, hungry and shown at 3.3 s.
		Build();
		Run(0.1f);
		Assert.Equal(0f, NeedShown);
		Run(3.2f);
		Assert.True(clips.IsPlaying("Hungry"));
		Assert.Equal(1f, NeedShown);
		// With the need left open a further second, happiness shows levels[2].
		Run(1f);
		Assert.Same(levels[2], TextureOf(gm.happinessIndicator));
		// Two feedings meet a quota of one: the first leaves the need shown, the second hides it,
		// plays LevelUp and lifts happiness to levels[3].
		Feed();
		Assert.Equal(1f, NeedShown);
		Feed();
		Assert.Equal(0f, NeedShown);
		Assert.True(clips.IsPlaying("LevelUp"));
		Assert.Same(levels[3], TextureOf(gm.happinessIndicator));
		// The progress panel opens within a second of levelling up; two seconds later the level
		// indicator shows the second texture and the first two awards and progress marks are on.
		Run(1f);
		Assert.True(gm.levelProgressMaster.activeSelf);
		Run(2f);
		Assert.Same(levels[1], TextureOf(gm.levelIndicator));
		Assert.Equal(new[] { true, true, false }, awards.Take(3).Select(a => a.activeSelf));
		Assert.Equal(new[] { unlocked, unlocked, locked }, progress.Take(3).Select(TextureOf));
		// After 3.5 s the panel has closed and the care master sits at the asserted local x; 2.5 s
		// later the feed need has come back.
		Run(3.5f);
		Assert.False(gm.levelProgressMaster.activeSelf);
		Assert.Equal(-2.852304, gm.careMaster.transform.localPosition.x, 4);
		Run(2.5f);
		Assert.True(clips.IsPlaying("Hungry"));
	}

	[Fact]
	public void Care_CountsOnlyWhileNeededAndTakesOneFromTheQuotaPerTwo_ThenTheNeedComesBack()
	{
		// With quota 2 the first feeding ends at 1.2 s, before the need rises at 2 s, and does not
		// count.
		Build(feedQuota: 2);
		Feed();
		// By 4.2 s the need shows; the next two feedings hide it but take the quota only from 2 to
		// 1, so the level stays 1.
		Run(3f);
		Assert.Equal(1f, NeedShown);
		Feed();
		Assert.Equal(1f, NeedShown);
		Feed();
		Assert.Equal(0f, NeedShown);
		Run(0.2f);
		Assert.True(clips.IsPlaying("HappyIdle"));
		Assert.Same(levels[3], TextureOf(gm.happinessIndicator));
		Assert.Equal(1, gm.currentLevel);
		// With quota still left, the need shows again 2 s later.
		Run(2f);
		Assert.Equal(1f, NeedShown);
	}

	// Feed's timer, restarted when its need is met, keeps running when the clean need rises; nap, with
	// no quota on this level, never rises.
	[Fact]
	public void CareTimers_StartOnceAndOnlyWhileTheQuotaRemains()
	{
		// Feed need at 1.5 s; each Feed lasts 1.2 s, so the two feedings run from 3.1 s to 5.5 s,
		// past the clean need due at 4.5 s.
		Build(feedQuota: 2, feedAfter: 1.5f);
		(gm.cleanTimerLength, gm.level01Clean, gm.napTimerLength) = (4.5f, 1, 1f);
		Run(3.1f);
		Feed();
		Feed();
		Assert.Equal(0f, NeedShown);
		// At 6.7 s the restarted feed timer has shown the need again.
		Run(1.2f);
		Assert.Equal(1f, NeedShown);
		Assert.Equal(1f, Shown(gm.clean));
		Assert.Equal(0f, Shown(gm.nap));
	}

	[Fact]
	public void Talk_PlaysTheThreeTalksInTurnThenIdle()
	{
		// feedAfter 1000 keeps hunger from interrupting; the fourth click checks that the talks
		// wrap back to Talk01, and each sound's clip name is its state name in lower case.
		Build(feedAfter: 1000f);
		foreach (var talk in new[] { "Talk01", "Talk02", "Talk03", "Talk01" })
		{
			buddy.SendMessage("OnClick");
			Run(0.1f);
			Assert.True(clips.IsPlaying(talk));
			Assert.Equal(talk.ToLower(), buddy.audio.clip.name);
			Assert.True(buddy.audio.isPlaying);
			Run(1f);
			Assert.True(clips.IsPlaying("HappyIdle"));
		}
	}

	[Fact]
	public void PlayAnimation_IsRefusedWhileBusyOrTheTargetIsLost()
	{
		// talkLength 3 is passed with the talk01 sound, so after talk01's animation ends 1.1 s
		// later its audio is still playing and the last request is refused.
		Build(feedAfter: 1000f, talkLength: 3f);
		buddy.TargetLost();
		string log = Log(() => { buddy.SendMessage("OnClick"); Run(0.1f); });
		Assert.Contains("TARGET NOT FOUND", log);
		buddy.TargetFound();
		// Each refusal is checked on its own: dragging, then hungry still animating 0.1 s after it
		// starts, then talk01's audio outlasting its clip.
		buddy.setDragState(true);
		Assert.Contains("CURRENTLY DRAGGING", Log(() => buddy.playAnimation("nap")));
		buddy.setDragState(false);
		buddy.playAnimation("hungry");
		Run(0.1f);
		Assert.Contains("CURRENTLY ANIMATING", Log(() => buddy.playAnimation("nap")));
		Run(1f);
		buddy.playAnimation("talk01");
		Run(1.1f);
		Assert.True(clips.IsPlaying("HappyIdle"));
		Assert.Contains("AUDIO IS PLAYING", Log(() => buddy.playAnimation("nap")));
		Run(0.1f);
		Assert.False(clips.IsPlaying("Nap"));
	}

	[Fact]
	public void LevelProgress_OpensAndClosesOnClicks()
	{
		// Clicking the level indicator opens the panel and plays the open clip through the
		// GameManagerOLD's own AudioSource; at level one only the first progress mark is unlocked.
		Build(feedAfter: 1000f);
		Run(0.1f);
		Assert.False(gm.levelProgressMaster.activeSelf);
		gm.levelIndicator.SendMessage("OnClick");
		Assert.True(gm.levelProgressMaster.activeSelf);
		Assert.Same(open, gm.audio.clip);
		Assert.Equal(new[] { unlocked, locked, locked }, progress.Take(3).Select(TextureOf));
		Add<HideLevelProgress>("Hide", h => h.levelIndicator = gm.levelIndicator).OnClick();
		Assert.False(gm.levelProgressMaster.activeSelf);
		Assert.Same(close, gm.audio.clip);
	}

	[Fact]
	public void CareTimers_ShowEachNeedEveryInterval()
	{
		// CareTimers alone sends to the three need objects, and each Recorder lists what its
		// object received over 6.1 s.
		var timers = Add<CareTimers>("CareTimers", t =>
		{
			(t.feed, t.clean, t.nap) = (Obj("feed"), Obj("clean"), Obj("nap"));
			(t.feedInterval, t.cleanInterval, t.napInterval) = (1.5f, 2.5f, 5f);
		});
		var needs = new[] { timers.feed, timers.clean, timers.nap }.Select(g => g.AddComponent<Recorder>()).ToArray();
		Run(6.1f);
		Assert.Equal(new[] { 3, 2, 1 }, needs.Select(n => n.got.Count));
	}
}
