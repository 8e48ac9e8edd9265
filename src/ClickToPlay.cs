using UnityEngine;
using System.Collections;

/// <summary>
/// Adding this script to the text's parent trigger on a target find and lost
/// </summary>
public class ClickToPlay : MonoBehaviour 
{
	// ------- Variables -------
	public AudioClip[] audioClips;
	public AnimationClip[] animationClips;
	private int currentIndex;
	private Animation animation;
	
	/// <remarks>
	/// Cross faading animations longer than this causes a world space drag
	/// </remarks>
	private const float animationFadeTime = 0.2f; 
	/// <summary>
	/// Set by TargetFound and TargetLost; clicks do nothing while it is false.
	/// </summary>
	private bool targetFound;

	// Use this for initialization
	private void Awake () 
	{
		// Get the animation from the skeleton
		animation = GetComponentsInChildren<Animation>(true)[0];
		
		// Iterating an Animation yields its states. A state named "idle" is set to loop and starts
		// at once.
		foreach (AnimationState state in animation) 
		{
			// idle animation is used for a pause during dialog
			if (state.name == "idle") 
			{
				// Forcing the play mode to loop
				state.wrapMode = WrapMode.Loop;

				// Must play this animation else no reason for this
				animation.clip = state.clip;
				animation.Play();
			}
			Debug.Log(state.name);
		}
	}

	// ----- Functions --------

	/// Pressing enter will cause windows receive click events.
	/// Adding a delay fixes this.
	private void OnClick() 
	{
		StartCoroutine(DelayedClick());
	}

	private IEnumerator DelayedClick() 
	{
		// Waits exactly one frame, then checks targetFound after that delay.
		yield return null;
		if (targetFound) 
		{
			Debug.Log("Clicked");
			if (!audio.isPlaying) // Disables button spamming
			{
				audio.clip = audioClips[currentIndex];
				audio.Play();
				AnimateCharacter();
				// Audio and animation share currentIndex, so animationClips needs at least as many
				// entries as audioClips. The index wraps to 0 after the last clip.
				currentIndex = (currentIndex + 1) % audioClips.Length;
			}
		}
	}
	
	/// <summary>
	/// Cross fade between animations.
	/// At the end of the current animation goto idle animation. 
	/// Looping iddle animation by fade calls stops the animation and resets its play time to zero.
	/// Solution, queue a second idle animation at zero fade time at the end of the crossfaded animation.
	/// </summary>
	public void AnimateCharacter() 
	{
		AnimationClip currentClip = animationClips[currentIndex];
		// Rewinds the clip so a repeated clip replays from the start instead of resuming.
		animation[currentClip.name].time = 0;
		animation.CrossFade(currentClip.name, animationFadeTime);
		// The idle fade starts animationFadeTime before the audio ends. For example, a 3.0 s clip
		// gives a 2.8 s wait, so the fade finishes with the audio.
		StartCoroutine(PlayIdleAnimation(audio.clip.length - animationFadeTime));
	}
	
	/// <summary>
	/// Play idle animation at the end of non idle animation crossfade.
	/// </summary>
	public IEnumerator PlayIdleAnimation (float timeOut) 
	{
		yield return new WaitForSeconds (timeOut);
		animation.CrossFade("idle", animationFadeTime);
	}

	public void TargetFound() 
	{
		targetFound = true;
	}

	public void TargetLost() 
	{
		targetFound = false;
	}
}
