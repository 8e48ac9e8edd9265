/*
 * Runs a care game in which three timers raise feed, clean and nap needs. The player answers a
 * need by choosing a care item from the menu and releasing it, and two uses given while the need
 * is raised clear it and take one from the current level's quota for that care type. Level
 * progress is checked only when no need is pending; a level-up stops the timers, and
 * autoHideLevelProgress starts them again with the new level's quotas. Other objects are reached
 * through SendMessage with DontRequireReceiver, so a missing handler is skipped without an error.
 * The shared state is currentLevel, the per-level quota fields, and a need flag, count and
 * timer-active flag per care type.
 */
using UnityEngine;
using System.Collections;

public class GameManagerOLD : MonoBehaviour
{
	/// <summary>
	/// feed, clean and nap are the menu buttons, and also the objects that receive startTimer,
	/// stopTimer and the need indicator messages for their care type.
	/// </summary>
	public GameObject feed;
	public GameObject clean;
	public GameObject nap;
	
	/// <summary>
	/// Moved as a whole by makeBtnsActive and makeBtnsInactive.
	/// </summary>
	public GameObject careMaster;
	
	private GameObject[] arrCareBtns;

	/// <summary>
	/// Gate for btnClick; while false, menu clicks are ignored.
	/// </summary>
	private bool btnActiveState;
	
	/// <summary>
	/// Thresholds compared against the currentTime passed to updateFeedTimer, updateCleanTimer and
	/// updateNapTimer; a need fires only once currentTime is strictly greater.
	/// </summary>
	public float feedTimerLength;
	public float cleanTimerLength;
	public float napTimerLength;
	
	/// <summary>
	/// True from the moment checkTimers starts a timer until its update method sees it expire, so
	/// checkTimers never starts the same timer twice.
	/// </summary>
	private bool feedTimerActive;
	private bool cleanTimerActive;
	private bool napTimerActive;
	
    public GameObject animationMaster;


	/// <summary>
	/// Counts care given while the matching need is raised; reset to 0 when it reaches 2.
	/// </summary>
	private int feedCurrentCount;
	private int cleanCurrentCount;
	private int napCurrentCount;

	/// <summary>
	/// Raised when a timer expires and cleared after two counted uses; a raised need lowers
	/// happiness by one and keeps checkTimers from restarting that timer.
	/// </summary>
	private bool feedNeeded;
	private bool cleanNeeded;
	private bool napNeeded;

	public GameObject happinessIndicator;
	public GameObject levelIndicator;

	/// <summary>
	/// Drives every per-level switch in this class; only values 1 to 6 have cases, so any other
	/// value makes those switches do nothing.
	/// </summary>
	public int currentLevel;
	
	/// <summary>
	/// Remaining quotas per level, set in the inspector and counted down in place by
	/// decrementLevelRequirements; a level advances when all three of its quotas are 0.
	/// </summary>
	public int level01Feed;
	public int level01Clean;
	public int level01Nap;
	
	public int level02Feed;
	public int level02Clean;
	public int level02Nap;
	
	public int level03Feed;
	public int level03Clean;
	public int level03Nap;

	public int level04Feed;
	public int level04Clean;
	public int level04Nap;
	
	public int level05Feed;
	public int level05Clean;
	public int level05Nap;
	
	public int level06Feed;
	public int level06Clean;
	public int level06Nap;
	
	
	/// <summary>
	/// Panel shown and hidden by displayLevelProgress and hideLevelProgress; levelProgressState
	/// mirrors whether it is active.
	/// </summary>
	public GameObject levelProgressMaster;
	
	public GameObject level01Progress;
	public GameObject level02Progress;
	public GameObject level03Progress;
	public GameObject level04Progress;
	public GameObject level05Progress;
	public GameObject level06Progress;
	
	private bool levelProgressState;



	/// <summary>
	/// Switched on cumulatively, up to currentLevel, by updateLevelAwards.
	/// </summary>
	public GameObject level01Award;
	public GameObject level02Award;
	public GameObject level03Award;
	public GameObject level04Award;
	public GameObject level05Award;
	public GameObject level06Award;
	
	/// <summary>
	/// Shown by makeCareItemActive and hidden again on release through InteractiveItemMouseUp; each
	/// collider is switched on and off together with its item.
	/// </summary>
	public GameObject foodItem;
	public GameObject cleanItem;
	public GameObject napItem;

	/// <summary>
	/// Captured in Awake before anything moves the items, and restored by
	/// displayCareItemsCurrentState.
	/// </summary>
	private Vector3 foodOrigPos;
	private Vector3 cleanOrigPos;
	private Vector3 napOrigPos;


			/// <summary>
			/// All clips play through this object's single AudioSource, so each new clip assignment
			/// cuts off the one playing.
			/// </summary>
			public AudioClip foodAudio;
			public AudioClip cleanAudio;
			public AudioClip napAudio;
			public AudioClip levelUpAudio;
			public AudioClip levelProgressAudio;
			public AudioClip levelProgressMasterDisplayAudio;
			public AudioClip levelProgressMasterHideAudio;
			public AudioClip foodActivateAudio;
			public AudioClip cleanActivateAudio;
			public AudioClip napActivateAudio;


	/// <summary>
	/// Hides the care items and records their positions, builds the button list, zeroes the care
	/// state and hides the progress panel, so everything is inactive before Start runs.
	/// </summary>
	void Awake()
	{
		initInteractiveCare();
		initButtons();
		initCareData();
		initLevelProgress();
	}

	// Use this for initialization
	void Start ()
	{
		// currentLevel must be set before initTimers, because checkTimers picks quotas by level.
		// If all level-1 quotas are 0 in the inspector, checkLevelProgress raises the level to 2
		// here and initTimers then starts timers with the level-2 quotas. initLevelAwards runs
		// last so the awards match the level reached.
		initLevelData();
		initTimers();
		initLevelAwards();
	}


	private void initButtons()
	{
		arrCareBtns = new GameObject[3];
		arrCareBtns[0] = feed;
		arrCareBtns[1] = clean;
		arrCareBtns[2] = nap;

		btnActiveState = true;
	}


	/// <summary>
	/// Entry point for the menu buttons with "feed", "clean" or "nap"; any other name activates
	/// nothing but still hides the progress panel.
	/// </summary>
	public void btnClick( string strName )
	{
		print("FUNCTION: btnClick");

		if(!btnActiveState)
			return;

		print("btnActiveState: " + btnActiveState);
		makeCareItemActive(strName);
		hideLevelProgress();
	}

	public void makeBtnsActive()
	{
		print("FUNCTION: makeBtnsActive");

		btnActiveState = true;
		
		// Moves careMaster instantly (time 0) back to local x -2.852304, the x that
		// makeBtnsInactive moves it away from.
		iTween.MoveTo( careMaster, iTween.Hash(
			"x", -2.852304f,
			"time", 0f, 
			"delay", 0f, 
			"islocal", true));
	}
	
	/// <summary>
	/// Disables btnClick and instantly moves careMaster to local x 100; only its local x changes.
	/// </summary>
	public void makeBtnsInactive()
	{
		print("FUNCTION: makeBtnsInactive");

		btnActiveState = false;
		
		iTween.MoveTo( careMaster, iTween.Hash(
			"x", 100f,
			"time", 0f, 
			"delay", 0f, 
			"islocal", true));
	}


	/// <summary>
	/// Each item starts inactive with its collider off until makeCareItemActive enables them; each
	/// item therefore needs a Collider.
	/// </summary>
	private void initInteractiveCare()
	{
		foodOrigPos = foodItem.transform.localPosition;
		foodItem.SetActive(false);
		foodItem.collider.enabled = false;
		
		cleanOrigPos = cleanItem.transform.localPosition;
		cleanItem.SetActive(false);
		cleanItem.collider.enabled = false;
		
		napOrigPos = napItem.transform.localPosition;
		napItem.SetActive(false);
		napItem.collider.enabled = false;
	}


	/// <summary>
	/// Restores the three items to the positions recorded in Awake without changing whether they
	/// are active.
	/// </summary>
	public void displayCareItemsCurrentState()
	{
		print("FUNCTION: ------------------------------DISPLAY CURRENT STATE ----------------------------------------------");
		foodItem.transform.localPosition = foodOrigPos;
		cleanItem.transform.localPosition = cleanOrigPos;
		napItem.transform.localPosition = napOrigPos;
	}
	
	
	/// <summary>
	/// Moves each item to local x 100 while keeping y and z, the reverse of
	/// displayCareItemsCurrentState; the active state is untouched.
	/// </summary>
	public void hideCareItemsCurrentState()
	{
		print("------------------------------------------------------------------------------------------------------------");
		print("----------------------------------------HIDE CURRENT STATE -------------------------------------------------");
		print("------------------------------------------------------------------------------------------------------------");
		foodItem.transform.localPosition = new Vector3(100, foodItem.transform.localPosition.y, foodItem.transform.localPosition.z);
		cleanItem.transform.localPosition = new Vector3(100, cleanItem.transform.localPosition.y, cleanItem.transform.localPosition.z);
		napItem.transform.localPosition = new Vector3(100, napItem.transform.localPosition.y, napItem.transform.localPosition.z);
	}
	
	
	/// <summary>
	/// Plays the activation sound and enables the item and its collider for the named care type; an
	/// unknown name skips straight to hiding the progress panel.
	/// </summary>
	public void makeCareItemActive( string strName )
	{
		print("FUNCTION: ++++++++++++++++++++++++++++++++ MAKE ACTIVE: " + strName + " ++++++++++++++++++++++++++++++++++++");
		switch( strName )
		{
		case "feed":
			audio.clip = foodActivateAudio;
			audio.Play();
			foodItem.SetActive(true);
			foodItem.collider.enabled = true;
			break;

		case "clean":
			audio.clip = cleanActivateAudio;
			audio.Play();
			cleanItem.SetActive(true);
			cleanItem.collider.enabled = true;
			break;

		case "nap":
			audio.clip = napActivateAudio;
			audio.Play();
			napItem.SetActive(true);
			napItem.collider.enabled = true;
			break;

		default:
			break;
		}

		hideLevelProgress();
	}

	/// <summary>
	/// Runs on release: it hides the item, plays the care sound and the matching animation, then
	/// counts the care. The default case returns, so an unknown name reaches neither the sound nor
	/// incrementCareCount.
	/// </summary>
	private void makeCareItemInactive( string strName )
	{
		print("FUNCTION: ++++++++++++++++++++++++++++++++ MAKE IN-ACTIVE: " + strName + " ++++++++++++++++++++++++++++++++++++");
		switch( strName )
		{
		case "feed":
			foodItem.SetActive(false);
			foodItem.collider.enabled = false;
			audio.clip = foodAudio;
			audio.Play();
			animateBuddy("feed");
			break;

		case "clean":
			cleanItem.SetActive(false);
			cleanItem.collider.enabled = false;
			audio.clip = cleanAudio;
			audio.Play();
			animateBuddy("clean");
			break;

		case "nap":
			napItem.SetActive(false);
			napItem.collider.enabled = false;
			audio.clip = napAudio;
			audio.Play();
			animateBuddy("nap");
			break;

		default:
			return;
		}

		// Runs for every release, but incrementCareCount counts it only while that need is raised.
		incrementCareCount( strName );
	}


	/// <summary>
	/// Only hides the progress panel; strName is not used.
	/// </summary>
	public void InteractiveItemMouseDown( string strName )
	{
		hideLevelProgress();
	}

	/// <summary>
	/// Maps the item names "itemFood", "itemClean" and "itemNap" to the care names that
	/// makeCareItemInactive expects; other names are ignored.
	/// </summary>
	public void InteractiveItemMouseUp( string strName )
	{
		print("FUNCTION: InteractiveItemMouseUp( " + strName + " )");
		switch( strName )
		{
		case "itemFood":
			makeCareItemInactive("feed");
			break;
			
		case "itemClean":
			makeCareItemInactive("clean");
			break;
			
		case "itemNap":
			makeCareItemInactive("nap");
			break;

		default:
			return;
		}
	}


	/// <summary>
	/// Zeroes the counts and clears all needs before Start begins the timers.
	/// </summary>
	private void initCareData()
	{
		feedCurrentCount = 0;
		cleanCurrentCount = 0;
		napCurrentCount = 0;
		
		feedNeeded = false;
		cleanNeeded = false;
		napNeeded = false;
	}
	
	/// <summary>
	/// Care only counts while that need is raised. Two counted uses clear the need and take one off
	/// the current level's quota, and its timer starts again while quota remains; for example a
	/// quota of 3 feeds needs 6 feeds given while hungry.
	/// </summary>
	private void incrementCareCount(string careType)
	{
		switch(careType)
		{
		case "feed":
			// A use given while no need is raised does nothing, so the count can reach 2 only
			// through care given while needed.
			if( feedNeeded )
				feedCurrentCount++;
			
			if(feedCurrentCount >= 2)
			{
				feedNeeded = false;
				feedCurrentCount = 0;
				feed.SendMessage("hideNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
				
				decrementLevelRequirements("feed");
				// Restarts the feed timer only if this level's feed quota is still above 0; once
				// it reaches 0, no more feed needs arise on this level.
				checkTimers();
			}
			break;
			
		case "clean":
			if( cleanNeeded )
				cleanCurrentCount++;
			
			if(cleanCurrentCount >= 2)
			{
				cleanNeeded = false;
				cleanCurrentCount = 0;
				clean.SendMessage("hideNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
				
				decrementLevelRequirements("clean");
				checkTimers();
			}
			break;
			
		case "nap":
			if( napNeeded )
				napCurrentCount++;
			
			if(napCurrentCount >= 2)
			{
				napNeeded = false;
				napCurrentCount = 0;
				nap.SendMessage("hideNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
				
				decrementLevelRequirements("nap");
				checkTimers();
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Clears the needs but not the counts or timers; a cleared need lets checkTimers start that
	/// timer again on its next call, provided the timer is not active.
	/// </summary>
	public void resetAllNeeds()
	{
		feedNeeded = false;
		cleanNeeded = false;
		napNeeded = false;
	}

	private void initHappiness()
	{

	}

	/// <summary>
	/// Happiness is 4 minus one per raised need. For example, feed and nap needed gives 2, and all
	/// three needed gives 1.
	/// </summary>
	public void checkHappiness()
	{
		int hapVal = 4;
		
		if(feedNeeded)
			hapVal--;
		
		if(cleanNeeded)
			hapVal--;
		
		if(napNeeded)
			hapVal--;
		
		// The receiver gets a value from 1 to 4.
		happinessIndicator.SendMessage("setIndicator", hapVal, SendMessageOptions.DontRequireReceiver);
		
		// Progress is checked only when no need is pending, so a level cannot advance while any
		// need is raised.
		if(hapVal == 4)
		{
			setCurrentIdleAnimation("happyIdle");

			checkLevelProgress();
		}
	}








	private void initLevelData()
	{
		currentLevel = 1;
		checkLevelProgress();
	}
	
	/// <summary>
	/// On reaching all-zero quotas the level rises by one and the timers stop; level 6 never
	/// advances.
	/// </summary>
	public void checkLevelProgress()
	{
		switch(currentLevel)
		{
		case 1:
			print("checkLevelProgress: level01Feed = " + level01Feed);
			if(level01Feed == 0 && level01Clean == 0 && level01Nap == 0)
			{
				// Only one level is gained per call, even if the next level's quotas are already
				// 0; a later call checks that next level.
				currentLevel += 1;

				audio.clip = levelUpAudio;
				audio.Play();

				animateBuddy("levelup");
				stopTimers();
			}
			break;
			
		case 2:
			if(level02Feed == 0 && level02Clean == 0 && level02Nap == 0)
			{
				currentLevel += 1;

				audio.clip = levelUpAudio;
				audio.Play();

				animateBuddy("levelup");
				stopTimers();
			}
			break;
			
		case 3:
			if(level03Feed == 0 && level03Clean == 0 && level03Nap == 0)
			{
				currentLevel += 1;

				audio.clip = levelUpAudio;
				audio.Play();

				animateBuddy("levelup");
				stopTimers();
			}
			break;
			
		case 4:
			if(level04Feed == 0 && level04Clean == 0 && level04Nap == 0)
			{
				currentLevel += 1;

				audio.clip = levelUpAudio;
				audio.Play();

				animateBuddy("levelup");
				stopTimers();
			}
			break;

		case 5:
			if(level05Feed == 0 && level05Clean == 0 && level05Nap == 0)
			{
				currentLevel += 1;

				audio.clip = levelUpAudio;
				audio.Play();

				animateBuddy("levelup");
				stopTimers();
			}
			break;

		case 6:
			if(level06Feed == 0 && level06Clean == 0 && level06Nap == 0)
			{
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Takes one from the current level's counter for the given care type; any other type, or a
	/// level outside 1 to 6, changes nothing.
	/// </summary>
	public void decrementLevelRequirements( string careType )
	{
		switch(currentLevel)
		{
		case 1:
			if( careType == "feed" )
			{
				print("decrementLevelRequirements: level01Feed = " + level01Feed );
				level01Feed--;
				print("decrementLevelRequirements: level01Feed = " + level01Feed );
			}
			if( careType == "clean" )
				level01Clean--;
			if( careType == "nap" )
				level01Nap--;
		
			break;
			
		case 2:
			print("decrement LEVEL 2");
			if( careType == "feed" )
				level02Feed--;
			if( careType == "clean" )
				level02Clean--;
			if( careType == "nap" )
				level02Nap--;
			break;
			
		case 3:
			print("decrement LEVEL 3");
			if( careType == "feed" )
				level03Feed--;
			if( careType == "clean" )
				level03Clean--;
			if( careType == "nap" )
				level03Nap--;
			break;
			
		case 4:
			if( careType == "feed" )
				level04Feed--;
			if( careType == "clean" )
				level04Clean--;
			if( careType == "nap" )
				level04Nap--;
			break;
			
		case 5:
			if( careType == "feed" )
				level05Feed--;
			if( careType == "clean" )
				level05Clean--;
			if( careType == "nap" )
				level05Nap--;
			break;
			
		case 6:
			if( careType == "feed" )
				level06Feed--;
			if( careType == "clean" )
				level06Clean--;
			if( careType == "nap" )
				level06Nap--;
			break;
			
		default:
			break;
		}
	}














	/// <summary>
	/// The panel starts hidden, with levelProgressState false.
	/// </summary>
	private void initLevelProgress()
	{
		hideLevelProgress();
	}

	/// <summary>
	/// Levels 1 through currentLevel show "unlocked" and the rest "locked". For example,
	/// currentLevel 3 unlocks levels 1 to 3 and locks 4 to 6; any other level sends nothing.
	/// </summary>
	public void updateLevelProgress()
	{
		switch(currentLevel)
		{
		case 1:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			break;

		case 2:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			break;
			
		case 3:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			break;
			
		case 4:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			break;
			
		case 5:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "locked", SendMessageOptions.DontRequireReceiver);
			break;
			
		case 6:
			level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level02Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level03Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level04Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level05Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			level06Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
			break;
			
		default:
			break;
		}
	}




	/// <summary>
	/// Plays the display sound and activates the panel only when it is hidden. It does not refresh
	/// the indicators; btnClickLevelProgress and showNewlyAchievedLevel do that through
	/// updateLevelProgress.
	/// </summary>
	public void displayLevelProgress()
	{
		if(!levelProgressState)
		{
			audio.clip = levelProgressMasterDisplayAudio;
			audio.Play();

			levelProgressMaster.SetActive(true);
			levelProgressState = true;
		}
		
	}


	

	/// <summary>
	/// Hides the panel without a sound. Callers that close an open panel play
	/// levelProgressMasterHideAudio themselves, while care actions hide it silently.
	/// </summary>
	public void hideLevelProgress()
	{
		levelProgressMaster.SetActive(false);
		levelProgressState = false;
	}

	/// <summary>
	/// Timers restart and the care menu comes back after the timeout whether or not the panel was
	/// still open, which resumes play after the level-up pause set by stopTimers.
	/// </summary>
	public IEnumerator autoHideLevelProgress( float timeOut )
	{
		yield return new WaitForSeconds( timeOut );

		// A click may already have closed the panel, so the hide sound plays only if it is still
		// open.
		if(levelProgressState)
		{
			audio.clip = levelProgressMasterHideAudio;
			audio.Play();
			hideLevelProgress();
		}

		makeBtnsActive();
		displayCareItemsCurrentState();
		startTimers();
	}

	/// <summary>
	/// Shows the panel at once and starts two coroutines on one timeline. At 1.75 s the level
	/// indicator, awards and progress show the new level, and at 5.0 s the panel closes and play
	/// resumes.
	/// </summary>
	public void displayAutomatedLevelProgress()
	{
		StartCoroutine(showNewlyAchievedLevel(1.75f)); 
		StartCoroutine(autoHideLevelProgress(5.0f)); 

		displayLevelProgress();
		level01Progress.SendMessage("setIndicator", "unlocked", SendMessageOptions.DontRequireReceiver);
	}


	public IEnumerator showNewlyAchievedLevel( float timeOut )
	{
		yield return new WaitForSeconds( timeOut );

		// Reads currentLevel when the wait ends, not when the coroutine started.
		levelIndicator.SendMessage("setIndicator", currentLevel, SendMessageOptions.DontRequireReceiver);
		
		if(levelProgressState)
		{
			audio.clip = levelProgressAudio;
			audio.Play();
		}
		
		updateLevelAwards();
		updateLevelProgress();
	}


	
	/// <summary>
	/// Toggles the panel; opening it also refreshes the progress indicators after showing it.
	/// </summary>
	public void btnClickLevelProgress()
	{
		if( levelProgressState )
		{
			audio.clip = levelProgressMasterHideAudio;
			audio.Play();
			hideLevelProgress();
		}
		else
		{
			displayLevelProgress();
			updateLevelProgress();
		}
	}

	private void initLevelAwards()
	{
		updateLevelAwards();
	}
	
	/// <summary>
	/// Uses the same cumulative pattern as updateLevelProgress: awards 1 through currentLevel are
	/// active and the rest inactive; other levels change nothing.
	/// </summary>
	public void updateLevelAwards()
	{
		switch( currentLevel )
		{
		case 1:
			level01Award.SetActive(true);
			level02Award.SetActive(false);
			level03Award.SetActive(false);
			level04Award.SetActive(false);
			level05Award.SetActive(false);
			level06Award.SetActive(false);
			break;

		case 2:
			level01Award.SetActive(true);
			level02Award.SetActive(true);
			level03Award.SetActive(false);
			level04Award.SetActive(false);
			level05Award.SetActive(false);
			level06Award.SetActive(false);
			break;
			
		case 3:
			level01Award.SetActive(true);
			level02Award.SetActive(true);
			level03Award.SetActive(true);
			level04Award.SetActive(false);
			level05Award.SetActive(false);
			level06Award.SetActive(false);
			break;
			
		case 4:
			level01Award.SetActive(true);
			level02Award.SetActive(true);
			level03Award.SetActive(true);
			level04Award.SetActive(true);
			level05Award.SetActive(false);
			level06Award.SetActive(false);
			break;
			
		case 5:
			level01Award.SetActive(true);
			level02Award.SetActive(true);
			level03Award.SetActive(true);
			level04Award.SetActive(true);
			level05Award.SetActive(true);
			level06Award.SetActive(false);
			break;
			
		case 6:
			level01Award.SetActive(true);
			level02Award.SetActive(true);
			level03Award.SetActive(true);
			level04Award.SetActive(true);
			level05Award.SetActive(true);
			level06Award.SetActive(true);
			break;
			
		default:
			break;
		}
	}















	private void initTimers()
	{
		startTimers();
	}
	
	private void resetTimers()
	{
		stopTimers();
		startTimers();
		
	}
	
	/// <summary>
	/// Only the timers whose quota remains on the current level are started, each told which
	/// callback name to report to; checkTimers sets their active flags so none is started a second
	/// time.
	/// </summary>
	private void startTimers()
	{
		checkTimers();
	}
	
	/// <summary>
	/// Each stopTimer message carries the same callback name that startTimer was given.
	/// </summary>
	private void stopTimers()
	{
		feed.SendMessage("stopTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
		clean.SendMessage("stopTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
		nap.SendMessage("stopTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	/// <summary>
	/// Fires once currentTime is strictly greater than feedTimerLength; for example, with a length
	/// of 30, a call with 30 does nothing. It clears the active flag, stops the timer, raises the
	/// need and shows the sad idle.
	/// </summary>
	public void updateFeedTimer(float currentTime)
	{
		if(currentTime > feedTimerLength)
		{
			feedTimerActive = false;
			feed.SendMessage("stopTimer", SendMessageOptions.DontRequireReceiver);
			feed.SendMessage("displayNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
			
			feedNeeded = true;

			animateBuddy("hungry");
			setCurrentIdleAnimation("sadIdle");

			// feedNeeded is now true, so this call won't restart the feed timer, but it can start
			// other timers that are idle and still have quota.
			checkTimers();
		}
	}
	
	/// <summary>
	/// Same steps as updateFeedTimer for the clean need, with the "dirty" animation.
	/// </summary>
	public void updateCleanTimer(float currentTime)
	{
		if(currentTime > cleanTimerLength)
		{
			cleanTimerActive = false;
			clean.SendMessage("stopTimer", SendMessageOptions.DontRequireReceiver);
			clean.SendMessage("displayNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
			
			cleanNeeded = true;

			animateBuddy("dirty");
			setCurrentIdleAnimation("sadIdle");
			
			checkTimers();
		}
	}
	
	/// <summary>
	/// Same steps as updateFeedTimer for the nap need, with the "tired" animation.
	/// </summary>
	public void updateNapTimer(float currentTime)
	{
		if(currentTime > napTimerLength)
		{
			napTimerActive = false;
			nap.SendMessage("stopTimer", SendMessageOptions.DontRequireReceiver);
			nap.SendMessage("displayNeedIndicator", 0.25f, SendMessageOptions.DontRequireReceiver);
			
			napNeeded = true;

			animateBuddy("tired");
			setCurrentIdleAnimation("sadIdle");
			
			checkTimers();
		}
	}





	/// <summary>
	/// Starts each timer whose current-level quota is above 0, whose timer is not active and whose
	/// need is not raised. For example, on level 2 with level02Feed at 0, the feed timer is never
	/// started.
	/// </summary>
	public void checkTimers()
	{
		switch(currentLevel)
		{
		case 1:
			print("checkTimers: level01Feed = " + level01Feed);
			if( level01Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level01Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level01Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			print("checkTimers: level01Feed = " + level01Feed);
			break;
			
		case 2:
			print("Lever 2 Timer Check");
			if( level02Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level02Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level02Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			break;
			
		case 3:
			print("Lever 2 Timer Check");
			if( level03Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level03Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level03Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			break;
			
		case 4:
			if( level04Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level04Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level04Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			break;
			
		case 5:
			if( level05Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level05Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level05Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			break;
			
		case 6:
			if( level06Feed > 0 && !feedTimerActive && !feedNeeded)
			{
				feed.SendMessage("startTimer", "updateFeedTimer", SendMessageOptions.DontRequireReceiver);
				feedTimerActive = true;
			}
			
			if( level06Clean > 0 && !cleanTimerActive && !cleanNeeded)
			{
				clean.SendMessage("startTimer", "updateCleanTimer", SendMessageOptions.DontRequireReceiver);
				cleanTimerActive = true;
			}
			
			if( level06Nap > 0 && !napTimerActive && !napNeeded)
			{
				nap.SendMessage("startTimer", "updateNapTimer", SendMessageOptions.DontRequireReceiver);
				napTimerActive = true;
			}
			break;
			
		default:
			break;
		}
	}




	/// <summary>
	/// Forwards the name to animationMaster; with DontRequireReceiver, a missing handler is
	/// skipped.
	/// </summary>
	public void animateBuddy(string animationName)
	{
		animationMaster.SendMessage("playAnimation", animationName, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Callers pass "sadIdle" when a need is raised and "happyIdle" when happiness reaches 4.
	/// </summary>
	public void setCurrentIdleAnimation(string idleName)
	{
		animationMaster.SendMessage("setCurrentIdleAnimation", idleName, SendMessageOptions.DontRequireReceiver);

	}
}
