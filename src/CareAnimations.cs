using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the buddy's care, talk, reaction and idle clips, hiding the user interactions while any
/// non-idle clip runs and bringing them back once it ends.
/// </summary>
public class CareAnimations : MonoBehaviour {
	
	/// <summary>
	/// Each queued return to idle fires this long before a clip ends, so the idle crossfade
	/// finishes as the clip does; for a 2 s clip the idle starts at 1.8 s.
	/// </summary>
	private const float animationFadeTime = 0.2f; 
	
	//Talk Animations
		
		//AudioClips
		public AudioClip audioTalk01;
		public AudioClip audioTalk02;
		public AudioClip audioTalk03;
		
		//AnimationClips
		public AnimationClip animationTalk01;
		public AnimationClip animationTalk02;
		public AnimationClip animationTalk03;

		/// <summary>
		/// currentIndex stays 0 to 2 and picks the next talk clip, so successive clicks play
		/// talk01, talk02, talk03 and then wrap.
		/// </summary>
		private int currentIndex;
		
	//Idle Animations
		public AnimationClip animationHappyIdle;
		public AnimationClip animationSadIdle;
		
	//Feeding Animations
		public AnimationClip animationFeed;
		public GameObject food;
		
	//Cleaning Animations
		public AnimationClip animationClean;
		public GameObject sponge;
	
	//Napping Animations
		public AnimationClip animationNap;
		public GameObject z01;
		public GameObject z02;
		public GameObject z03;
	
	//Reactions 
		public AnimationClip animationHungry;
		public AnimationClip animationDirty;
		public AnimationClip animationTired;
	
	//Level Up
		public AnimationClip animationLevelUp;
	
	//Reference to main animation component
		new Animation animation;
		
		private bool targetFound;
		
	public GameObject gameManager;//this is set in the inspector
	
	private bool animating;
	private string currentIdleAnimation;
	private bool dragging;
	private string currentAnimationClipName;
	
	
	void Awake ()	
	{
		animating = false;
		dragging = false;
		
		targetFound = false;
		
		//Grab animation component on child object
		animation = GetComponentsInChildren<Animation>(true)[0];
		
		//Set wrap mode on all idle animations
		animationHappyIdle.wrapMode = WrapMode.Loop;
		animationSadIdle.wrapMode = WrapMode.Loop;
		
		//Set child GameObjects to be inactive
		
		food.SetActive(false);
		sponge.SetActive(false);
		z01.SetActive(false);
		z02.SetActive(false);
		z03.SetActive(false);
		
		currentAnimationClipName = string.Empty;
	}
	
	void OnClick(){
	StartCoroutine(DelayedClick());
	}
	
	IEnumerator DelayedClick()
    {
    	//Wait for a frame
		yield return null;
	
		// currentIndex+1 turns the 0-based index into the clip suffix, so index 2 requests
		// "talk03".
		playAnimation("talk0" + (currentIndex+1));
	}
	
	public void playAnimation (string animationName){
	// A request is dropped, not queued, if tracking is lost, a talk sound is still playing,
	// another care clip is running, or an item is being dragged.
	if((!targetFound)){
			print("TARGET NOT FOUND---------------------------------------------------------");
		return;
		}else if(audio.isPlaying){
			print("AUDIO IS PLAYING------------------------------------------------------------");
		return;
		}else if(animating){
			print("CURRENTLY ANIMATING: " + currentAnimationClipName+ " ------------------------------------------");
		return;
		}else if(dragging){
			print("CURRENTLY DRAGGING------------------------------------------------------------");
		return;
		}else{
		StartCoroutine(playMyCareAnimation(animationName));
		}
	}
	
	
	/// <summary>
	/// Names not listed in the switch do nothing except replace currentAnimationClipName.
	/// </summary>
	public IEnumerator playMyCareAnimation(string animationName){
			
			//Wait for a frame
			yield return null;
		
			
			//store the animation name in this variable so we know what the last animation played was after the animation ends (used for the levelup). 
			currentAnimationClipName = animationName;
			
			//It may be easier to create three custom object, one for each talk animation, rather than this switch statement. 
			switch(animationName){
				case "talk01":			
					//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
					hideUserInteraction();
				
					// This flag is what blocks other requests until PlayIdleAnimation clears it.
					animating = true;
					
					//Set animation sound
					audio.clip = audioTalk01;
					
					//Play animation sound
					audio.Play();
					
					//Play animation
					animation.CrossFade(animationTalk01.name, animationFadeTime);
					
					//Play idle animation after talking is over
					StartCoroutine(PlayIdleAnimation(animationTalk01.length-animationFadeTime));
					
					//Iterate current index to provide appropriate talk animation order.
					currentIndex = (currentIndex+1)%3;  //currentIndex cycles through 0, 1, and 2 
					
					break;
					
				case "talk02":					
					//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
					hideUserInteraction();
				
					animating = true;
					
					//Set animation sound
					audio.clip = audioTalk02;
					
					//Play animation sound
					audio.Play();
					
					//Play animation
					animation.CrossFade(animationTalk02.name, animationFadeTime);
					
					//Play idle animation after talking is over
					StartCoroutine(PlayIdleAnimation(animationTalk02.length-animationFadeTime));
					
					//Iterate current index to provide appropriate talk animation order.
					currentIndex = (currentIndex+1)%3;  //currentIndex cycles through 0, 1, and 2 
					
					break;
					
					case "talk03":
					//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
					hideUserInteraction();
				
					animating = true;
					
					//Set animation sound
					audio.clip = audioTalk03;
					
					//Play animation sound
					audio.Play();
					
					//Play animation
					animation.CrossFade(animationTalk03.name, animationFadeTime);
					
					//Play idle animation after talking is over
					StartCoroutine(PlayIdleAnimation(animationTalk03.length-animationFadeTime));
					
					//Iterate current index to provide appropriate talk animation order.
					currentIndex = (currentIndex+1)%3;  //currentIndex cycles through 0, 1, and 2
					
					break;
					
					
					// Idle cases clear animating and don't hide interactions, so they can be
					// played on top of any state.
					case "happyIdle":
						animating = false;	
						currentIdleAnimation = "happyIdle";
						animation.CrossFade(animationHappyIdle.name, animationFadeTime);
						
						break;
					
					
					case "sadIdle":
						animating = false;	
						currentIdleAnimation = "sadIdle";
						animation.CrossFade(animationSadIdle.name, animationFadeTime);
						
						break;
				
					
					case "feed":
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
					
						animating = true;
						
						//Show food
						food.SetActive(true);
						
						//Play animation
						animation.CrossFade(animationFeed.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationFeed.length-animationFadeTime));
						break;
					
						
					case "clean":
					
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Show sponge
						sponge.SetActive(true);
						
						//Play animation
						animation.CrossFade(animationClean.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationClean.length-animationFadeTime));
						break;
						
					case "nap":
					
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Show sleeping Zs
						z01.SetActive(true);
						z02.SetActive(true);
						z03.SetActive(true);
						
						//Play animation
						animation.CrossFade(animationNap.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationNap.length-animationFadeTime));
						break;
					
					
					case "hungry":
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Play animation
						animation.CrossFade(animationHungry.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationHungry.length-animationFadeTime));
						
						break;
						
						
					case "dirty":
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Play animation
						animation.CrossFade(animationDirty.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationDirty.length-animationFadeTime));
						
						break;
						
					
					
					case "tired":
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Play animation
						animation.CrossFade(animationTired.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationTired.length-animationFadeTime));
						
						break;
						
					
					case "levelup":
						//Hide the useInteractions so they can only happen when the buddy is in the idle state. 
						hideUserInteraction();
						
						animating = true;
						
						//Play animation
						animation.CrossFade(animationLevelUp.name, animationFadeTime);
						
						//Play idle animation after talking is over
						StartCoroutine(PlayIdleAnimation(animationLevelUp.length-animationFadeTime));
						
						break;
			}
	}
	
	public IEnumerator PlayIdleAnimation( float timeOut )
    {
	
		// currentAnimationClipName is read after the wait, so it reflects whatever was last
		// requested, not necessarily the clip that queued this call.
		yield return new WaitForSeconds (timeOut); 
		print("Animation Clip Name: " + currentAnimationClipName);
		print("------------------------------------------------ PLAY IDLE ANIMATION  ------------------------------------------");
		animating = false;
		
		// All props are hidden whichever clip ended, so a new care clip needs no cleanup of its
		// own.
		food.SetActive(false);
		sponge.SetActive(false);
		z01.SetActive(false);
		z02.SetActive(false);
		z03.SetActive(false);
		
		//Update the level up items
		bool booLevelingUp = false;
		if(currentAnimationClipName == "levelup"){booLevelingUp = true;}

		// After a level-up the buttons stay hidden here; bringing them back is left to the game
		// manager.
		if(booLevelingUp){
			//Send message to game manager to update the level
			gameManager.SendMessage("displayAutomatedLevelProgress",SendMessageOptions.DontRequireReceiver);
		}
		
		//NOTE: Overriding the current animation name here with happy idle. 
		currentAnimationClipName = "happyIdle";
		StartCoroutine(playMyCareAnimation("happyIdle"));
		
		//Present the user interactions unless levelling up
		if(!booLevelingUp){
			// The short delay lets the idle crossfade begin before buttons and need states
			// reappear.
			StartCoroutine(showUserInteraction(0.15f));
		}
		
	}
	
	public void setCurrentIdleAnimation(string idleName){
		currentIdleAnimation = idleName;
	}
	
	public IEnumerator updateLevelUp( float timeOut )
    {
		yield return new WaitForSeconds (timeOut); 
		gameManager.SendMessage("updateLevelUp",false,SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator showUserInteraction( float timeOut )
    {
    	//SendMessage should be altered to reference an events 
		//dispatcher when converting code to a live event. 
		yield return new WaitForSeconds (timeOut); 
		gameManager.SendMessage("checkHappiness",SendMessageOptions.DontRequireReceiver);
		gameManager.SendMessage("makeBtnsActive",SendMessageOptions.DontRequireReceiver);
		gameManager.SendMessage("displayCareItemsCurrentState",SendMessageOptions.DontRequireReceiver);

	}
	/// <summary>
	/// These are sent before animating is set, so the buttons are already inactive when the clip
	/// starts.
	/// </summary>
	public void hideUserInteraction()
	{
	
		//SendMessage should be altered to reference an events 
		//dispatcher when converting code to a live event. 
		gameManager.SendMessage("makeBtnsInactive",SendMessageOptions.DontRequireReceiver);
		gameManager.SendMessage("hideCareItemsCurrentState",SendMessageOptions.DontRequireReceiver);
		
	}
	
	public void setDragState(bool newState){
		dragging = newState;
	}
	
	/// <summary>
	/// Tracking can be regained while a care clip runs; the props are hidden again here and the
	/// level display refreshed.
	/// </summary>
	public void TargetFound() {
		targetFound = true;
		
		//make sure all child gameobjects are inactive 
		food.SetActive(false);
		sponge.SetActive(false);
		z01.SetActive(false);
		z02.SetActive(false);
		z03.SetActive(false);
		gameManager.SendMessage("updateLevelAwards",SendMessageOptions.DontRequireReceiver);//set initial level
	}
	
	public void TargetLost() {
		// Only blocks new requests; a running clip and its pending return to idle keep going.
		targetFound = false;
	}
	
}
