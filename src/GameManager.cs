/*
 * Runs one level's HUD and flow: gem, token and health counts, an on-screen timer, a start
 * countdown and three stars saved per character and level. Awake sets everything up in a fixed
 * order, and the level-complete box starts out showing goals and earlier stars as a start screen.
 * Button clicks come back here as btnClick; the play button starts countDownTimer, which ends in
 * startGame enabling controls and the timer. Every text value is written twice, to a text mesh and
 * its shadow.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	//Member Variables - Player
	public GameObject player;

	//Member Variables - BTNs
	public GameObject btnJump;
	public GameObject btnStop;
	public GameObject btnHome;

	//Member Variables - Timer
	public TextMesh timerText;
	public TextMesh timerTextShadow;
	/// <summary>
	/// Created in initTimer on this same object; startTimer resets it so it counts from the end of
	/// the countdown, and displayMsgLevelComplete reads it for the time star.
	/// </summary>
	private Timer timer;
	/// <summary>
	/// checkTimer reschedules itself only while this is true, so stopTimer ends the once-a-second
	/// display refresh at its next wake.
	/// </summary>
	private bool timerActive;

	//Member Variables - Gems
	public TextMesh gemCountText;
	public TextMesh gemCountTextShadow;
	public TextMesh gemGoalText;
	public TextMesh gemGoalTextShadow;
	public int gemGoal;
	private int gemCount;

	//Member Variables - Tokens
	public TextMesh tokenCountText;
	public TextMesh tokenCountTextShadow;
	public TextMesh tokenGoalText;
	public TextMesh tokenGoalTextShadow;
	public int tokenGoal;
	private int tokenCount;

	//Member Variabples - HEALTH
	public int healthCount = 3;
	private int healthCountOrig;
	public GameObject health;
	private SpriteRenderer healthSpriteRenderer;
	public Sprite health00;
	public Sprite health01;
	public Sprite health02;
	public Sprite health03;

	//Member Variables - Timer Goal Met
	public float timeGoal = 80.0f;

	//Member Variables - MsgBoxes
	public GameObject msgBoxGameOver;
	public GameObject msgBoxLevelComplete;
	
	public TextMesh levelCompleteTimerText;
	public TextMesh levelCompleteTimerTextShadow;
	
	public TextMesh levelCompleteGemText;
	public TextMesh levelCompleteGemTextShadow;

	public GameObject starGems;
	public GameObject starTime;
	public GameObject starTokens;
	
	public GameObject btnPlayMsgBox;
	public GameObject btnHomeMsgBox;
	public TextMesh countDownText;
	public TextMesh countDownTextShadow;
	public GameObject countDown;
	public GameObject countDownTextMaster;
	/// <summary>
	/// Counted down in place by countDownTimer and not reset here, so the countdown runs once per
	/// scene load.
	/// </summary>
	public int countDownTotal = 3;

	//Member Variables - Player Prefs
	public playerPrefNames playerPrefName;
	public playerPrefLevels playerPrefLevel = playerPrefLevels.level01;
		//Keys
	private string gemsKey;
	private string timeKey;
	private string tokensKey;

	//Member Variables - enums
	public enum playerPrefNames {
		axl, fern, milton, iggy, shred
	}

	public enum playerPrefLevels {
		/// <summary>
		/// Explicit values make the cast to int give the level number, e.g. level03 gives 3, which
		/// initPlayerPrefs pads to "03".
		/// </summary>
		level01 = 1, level02 = 2, level03 = 3, level04 = 4, level05 = 5
	}

	/// <summary>
	/// initPlayerPrefs has to run first because initMsgBoxes reads the keys it builds; initButtons
	/// leaves jump and stop unclickable until startGame.
	/// </summary>
	void Awake () 
	{
		initPlayerPrefs();
		initButtons();
		initTimer();
		initGems();
		initTokens();
		initHealth();
		initMsgBoxes();
	}

	void Start () 
	{

	}

	void initPlayerPrefs ()
	{
		string prefName = playerPrefName.ToString();
		string prefLevel = ((int)playerPrefLevel).ToString();
		if (prefLevel.Length <= 1) {
			prefLevel = "0" + prefLevel;
		}

		// Example: fern on level03 gives the prefix "fern-03-", so the keys are "fern-03-gems",
		// "fern-03-time" and "fern-03-tokens".
		string strStart = prefName + "-" + prefLevel + "-";
		gemsKey = strStart + "gems";
		timeKey = strStart + "time";
		tokensKey = strStart + "tokens";
	}

	void initButtons () 
	{
		// Adding ClickedObject by name makes each button's OnClick arrive here as btnClick with
		// the button itself as argument.
		btnJump.AddComponent("ClickedObject");
		btnStop.AddComponent("ClickedObject");
		btnHome.AddComponent("ClickedObject");
		btnPlayMsgBox.AddComponent("ClickedObject");
		makeBtnsInactive();
	}

	public void makeBtnsInactive () 
	{
		btnJump.collider2D.enabled = false;
		btnStop.collider2D.enabled = false;
	}

	/// <summary>
	/// Tells buttons apart by object reference; a click from any other object falls through and
	/// does nothing.
	/// </summary>
	public void btnClick (GameObject goClicked) 
	{
		// Turning the play button's collider off keeps a second tap from starting another
		// countdown.
		if (goClicked == btnPlayMsgBox) {
			btnPlayMsgBox.collider2D.enabled = false;
			displayMsgLevelCompleteGOAL();
		} else if (goClicked == btnJump) {
			// Dims the button to dark grey over 0.25 s; btnJumpON waits 0.30 s, just past the dim,
			// then restores white over 0.15 s, giving a short press flash.
			iTweenExtensions.ColorTo(btnJump, new Color (0.25f, 0.25f, 0.25f, 1.00f), 0.25f, 0.00f);
			StartCoroutine (btnJumpON(0.30f));
			player.SendMessage("onClickedJump", SendMessageOptions.DontRequireReceiver);
		} else if (goClicked == btnStop) {
			iTweenExtensions.ColorTo(btnStop, new Color (0.25f, 0.25f, 0.25f, 1.00f), 0.25f, 0.00f);
			StartCoroutine (btnStopON(0.30f));
			player.SendMessage("onClickedStop", SendMessageOptions.DontRequireReceiver);
		} else if (goClicked == btnHome) {
			Application.LoadLevel("Menu");
		} else {
		}
	}

	public IEnumerator btnJumpON (float timeOut) 
	{
		yield return new WaitForSeconds (timeOut);
		iTweenExtensions.ColorTo(btnJump, new Color (1.00f, 1.00f, 1.00f, 1.00f), 0.15f, 0.00f);
	}

	public IEnumerator btnStopON (float timeOut) 
	{
		yield return new WaitForSeconds (timeOut);
		iTweenExtensions.ColorTo(btnStop, new Color (1.00f, 1.00f, 1.00f, 1.00f), 0.15f, 0.00f);
	}

	public void makeBtnsActive () 
	{
		btnJump.collider2D.enabled = true;
		btnStop.collider2D.enabled = true;
		btnHome.collider2D.enabled = true;
	}

	void initTimer () 
	{
		timerActive = false;
		timer = Timer.StartTimer(gameObject);
		timer.StopTimer();
		timerText.text = "00:00";
		timerTextShadow.text = "00:00";
	}

	/// <summary>
	/// Reset before start so the count begins at zero, then the first display refresh is scheduled
	/// one second out.
	/// </summary>
	void startTimer ()
	{
		timer.ResetTimer();
		timer.StartTimer();
		timerActive = true;
		StartCoroutine (checkTimer (1.00f));
	}

	void stopTimer ()
	{
		timer.StopTimer();
		timerActive = false;
	}

	public IEnumerator checkTimer (float timeOut) {
		yield return new WaitForSeconds (timeOut);
		if (timerActive) {
			float time = timer.GetCurrentTime();
			int minutes = Mathf.FloorToInt(time / 60F);
			// Example: 83.7 s gives minutes 1 and seconds FloorToInt(83.7 - 60) = 23, shown as
			// "01:23".
			int seconds = Mathf.FloorToInt(time - minutes * 60);
			string formattedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
			timerText.text = formattedTime;
			timerTextShadow.text = formattedTime;
			// Each wake schedules the next, so the display updates about once a second and can
			// trail the timer by up to a second.
			StartCoroutine (checkTimer (1.00f));
		}
	}

	void initGems ()
	{
		gemCount = 0;
		// "00" pads to two digits, e.g. 5 shows as "05"; the goal gets a leading slash, e.g.
		// "/12". Tokens use "0" instead, with no padding.
		string formattedGemCount = string.Format("{0:00}", gemCount);
		gemCountText.text = formattedGemCount;
		gemCountTextShadow.text = formattedGemCount;
		formattedGemCount = string.Format("/{0:00}", gemGoal);
		gemGoalText.text = formattedGemCount;
		gemGoalTextShadow.text = formattedGemCount;
	}

	/// <summary>
	/// Adds exactly one per call with no cap; the star test uses &gt;=, so any count at or above
	/// gemGoal earns it.
	/// </summary>
	public void updateGemGUI ()
	{
		gemCount = gemCount + 1;
		string formattedGemCount = string.Format("{0:00}", gemCount);
		gemCountText.text = formattedGemCount;
		gemCountTextShadow.text = formattedGemCount;
	}

	void initTokens ()
	{
		tokenCount = 0;
		string formattedTokenCount = string.Format("{0:0}", tokenCount);
		tokenCountText.text = formattedTokenCount;
		tokenCountTextShadow.text = formattedTokenCount;
		formattedTokenCount = string.Format("/{0:0}", tokenGoal);
		tokenGoalText.text = formattedTokenCount;
		tokenGoalTextShadow.text = formattedTokenCount;
	}

	public void updateTokenCount ()
	{
		tokenCount = tokenCount + 1;
		string formattedTokenCount = string.Format("{0:0}", tokenCount);
		tokenCountText.text = formattedTokenCount;
		tokenCountTextShadow.text = formattedTokenCount;
	}

	void initHealth () 
	{
		healthCountOrig = healthCount;
		healthSpriteRenderer = health.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Subtracts before the switch, so starting from 3 the first hit shows health02, the second
	/// health01 and the third reaches default. Case 3 is reached only when healthCount began above
	/// 3.
	/// </summary>
	public void updateHealthCount ()
	{
		healthCount = healthCount - 1;
		switch (healthCount) {
		case 3:
			healthSpriteRenderer.sprite = health03;
			break;
		case 2:
			healthSpriteRenderer.sprite = health02;
			break;
		case 1:
			healthSpriteRenderer.sprite = health01;
			break;
		// Zero and every negative value land here, so each call after health is gone repeats the
		// whole game-over sequence.
		default:
			healthSpriteRenderer.sprite = health00;
			makeBtnsInactive();
			stopTimer();
			player.SendMessage("onHealthEmpty", SendMessageOptions.DontRequireReceiver);
			displayMsgBoxGameOver();
			btnHome.collider2D.enabled = false;
			player.SendMessage("makeStop", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}

	/// <summary>
	/// Puts the level-complete box into its pre-game form: play button shown, home hidden,
	/// countdown cleared, goals filled in, and stars lit from what was saved earlier for this
	/// character and level.
	/// </summary>
	void initMsgBoxes ()
	{
		btnHomeMsgBox.SetActive(false);
		btnPlayMsgBox.SetActive(true);
		countDownTextShadow.text = string.Empty;
		countDownText.text = string.Empty;
		countDown.SetActive(false);

		// Example: the default 80 s gives 1 minute and 20 seconds, shown as "1:20"; minutes are
		// not padded here, unlike the running timer.
		int minutes = Mathf.FloorToInt(timeGoal / 60F);
		int seconds = Mathf.FloorToInt(timeGoal - minutes * 60);
		string formattedTime = string.Format("{0:0}:{1:00}", minutes, seconds);
		levelCompleteTimerText.text = formattedTime;
		levelCompleteTimerTextShadow.text = formattedTime;

		levelCompleteGemText.text = gemGoal.ToString();
		levelCompleteGemTextShadow.text = gemGoal.ToString();

		hideMsgBoxGameOver ();

		string isGemKey = PlayerPrefs.GetString (gemsKey);
		string isTimeKey = PlayerPrefs.GetString (timeKey);
		string isTokenKey = PlayerPrefs.GetString (tokensKey);

		// Only the exact string "true" lights a star; "false", any other value or a missing key
		// leaves it hidden.
		if (isGemKey == "true") {
			starGems.SetActive(true);
		} else {
			starGems.SetActive(false);		
		}

		if (isTimeKey == "true") {
			starTime.SetActive(true);
		} else {
			starTime.SetActive(false);
		}

		if (isTokenKey == "true") {
			starTokens.SetActive(true);
		} else {
			starTokens.SetActive(false);
		}

		msgBoxLevelComplete.SetActive(true);
	}

	/// <summary>
	/// Reached from the play button: plays the countdown sounds, hides the box, shows the first
	/// number popping in from zero scale, then schedules the first tick 0.92 s later.
	/// </summary>
	public void displayMsgLevelCompleteGOAL ()
	{
		AudioController.Play ("countdown", 0.75f, 0.40f, 0.00f);
		AudioController.Play ("fadeBuddies", 1.00f, 3.75f, 2.10f);
		hideMsgLevelComplete();
		countDownText.text = countDownTotal.ToString();
		countDownTextShadow.text = countDownTotal.ToString();
		countDown.SetActive(true);
		float scaleTime = 0.40f;
		float scaleDelay = 0.00f;
		iTweenExtensions.ScaleFrom(countDownTextMaster, new Vector3(0.00f, 0.00f ,0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);
		StartCoroutine( countDownTimer(0.92f));
	}

	/// <summary>
	/// With countDownTotal 3 the number reads 3, then 2 after 0.92 s, 1 after 1.84 s and 0 after
	/// 2.76 s, when startGame clears it in the same frame.
	/// </summary>
	public IEnumerator countDownTimer (float timeOut) {
		yield return new WaitForSeconds (timeOut);
		countDownTotal = countDownTotal - 1;
		countDownText.text = countDownTotal.ToString();
		countDownTextShadow.text = countDownTotal.ToString();
		float scaleTime = 0.40f;
		float scaleDelay = 0.00f;
		iTweenExtensions.ScaleFrom(countDownTextMaster, new Vector3(0.00f, 0.00f ,0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);
		if (countDownTotal <= 0) {
			startGame ();
		} else {
			StartCoroutine( countDownTimer (timeOut));
		}
	}

	public void startGame ()
	{
		player.SendMessage("onClickedPlay", SendMessageOptions.DontRequireReceiver);
		btnStop.collider2D.enabled = true;
		btnHome.collider2D.enabled = true;
		btnJump.collider2D.enabled = true;
		countDownTextShadow.text = string.Empty;
		countDownText.text = string.Empty;
		countDown.SetActive(false);
		startTimer();
	}

	public void levelComplete ()
	{
		displayMsgLevelComplete();
	}

	void displayMsgBoxGameOver ()
	{
		msgBoxGameOver.SetActive(true);
	}

	void hideMsgBoxGameOver () 
	{
		msgBoxGameOver.SetActive(false);
	}

	/// <summary>
	/// Scores the finished level: swaps the box to its home-button form, raises the character's
	/// highest level, then shows and saves "true" for each star earned now or saved before, else
	/// hides it and saves "false", so a saved star stays.
	/// </summary>
	void displayMsgLevelComplete ()
	{
		btnHomeMsgBox.SetActive(true);
		btnPlayMsgBox.SetActive(false);
		msgBoxLevelComplete.SetActive(true);

		float scaleTime = 0.75f;
		float scaleDelay = 0.00f;
		float scaleTimeBetweenStars = 0.75f;

		string isGemKey = PlayerPrefs.GetString (gemsKey);
		string isTimeKey = PlayerPrefs.GetString (timeKey);
		string isTokenKey = PlayerPrefs.GetString (tokensKey);

		string highestLevelKey = playerPrefName.ToString () + "-highest-level";
		// GetInt returns 0 for a missing key, so the first finish records this level; the stored
		// value only ever rises.
		int playerHighestLevel = PlayerPrefs.GetInt (highestLevelKey);
		if (playerHighestLevel < (int)playerPrefLevel) {
			playerHighestLevel = (int)playerPrefLevel;
		}

		PlayerPrefs.SetInt(highestLevelKey,playerHighestLevel);

		if (gemCount >= gemGoal || isGemKey == "true") {
			starGems.SetActive(true);
			iTweenExtensions.ScaleFrom(starGems, new Vector3(0.00f, 0.00f ,0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);
			AudioController.Play ("achievement", 1.00f, scaleDelay, 0.00f);
			PlayerPrefs.SetString(gemsKey,"true");
		} else {
			starGems.SetActive(false);
			PlayerPrefs.SetString(gemsKey,"false");
		}

		float time = timer.GetCurrentTime();
		if (time <= timeGoal || isTimeKey == "true") {
			starTime.SetActive(true);
			// Each star after the gem star waits another 0.75 s for its pop and sound; e.g. with
			// gems and tokens earned but time missed, the delays are 0 and 0.75 s.
			scaleDelay = scaleDelay + scaleTimeBetweenStars;
			iTweenExtensions.ScaleFrom(starTime, new Vector3(0.00f, 0.00f ,0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);
			AudioController.Play ("achievement", 1.00f, scaleDelay, 0.00f);
			PlayerPrefs.SetString(timeKey,"true");
		} else {
			starTime.SetActive(false);
			PlayerPrefs.SetString(timeKey,"false");
		}

		if (tokenCount >= tokenGoal || isTokenKey == "true") {
			starTokens.SetActive(true);
			scaleDelay = scaleDelay + scaleTimeBetweenStars;
			iTweenExtensions.ScaleFrom(starTokens, new Vector3(0.00f, 0.00f ,0.00f), scaleTime, scaleDelay, EaseType.easeOutBack);
			AudioController.Play ("achievement", 1.00f, scaleDelay, 0.00f);
			PlayerPrefs.SetString(tokensKey,"true");
		} else {
			starTokens.SetActive(false);
			PlayerPrefs.SetString(tokensKey,"false");
		}
	}

	void hideMsgLevelComplete () 
	{
		msgBoxLevelComplete.SetActive(false);
	}
}
