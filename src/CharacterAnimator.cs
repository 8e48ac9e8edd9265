/*
 * Cross-fades between four clips on the first Animation component found under this object,
 * inactive children included. playAnimation starts a coroutine that waits one frame, records the
 * requested name, sets the clip's speed and cross-fades to it. Start uses this path to play idle.
 * Idle and run are forced to loop, while hit and jump keep their own wrap mode.
 */
using UnityEngine;
using System.Collections;

/*
 * This script gives the character some life with idle, run, hit and jump animations.
 * Call playAnimation with the name of the animation you need.
 */ 
public class CharacterAnimator : MonoBehaviour {

    public float idleSpeed = 1;
    public float runSpeed = 1;
    public float hitSpeed = 1;
    public float jumpSpeed = 1;
    private const float animationFadeTime = 0.2f;
 
    public AnimationClip idle;
    public AnimationClip run;
    public AnimationClip hit;
    public AnimationClip jump;

    private Animation animation;
    private string currentIdleAnimation;
    private bool animating;
    private string currentAnimationClipName;
    
    void Awake(){

        animating = false;
        // Indexing [0] throws if no Animation exists below this object, and later lookups by clip
        // name expect every clip to be registered in this component.
        animation = GetComponentsInChildren<Animation>(true)[0];
        currentAnimationClipName = string.Empty;
    }

    void Start(){
        playAnimation("idle");
    }

    void OnClick(){
        StartCoroutine(DelayedClick());
    }

    IEnumerator DelayedClick(){
        yield return null;
    }



    // Animations Methods:

    public void playAnimation(string animationName){
        StartCoroutine(playMyCareAnimation(animationName));
    }

    public IEnumerator playMyCareAnimation(string animationName){

        // An unknown name still updates currentAnimationClipName but matches no case, so nothing
        // plays.
        yield return null;
        currentAnimationClipName=animationName;

        switch(animationName){
        case "idle":
            animating = false;
            idle.wrapMode = WrapMode.Loop;
            animation[idle.name].wrapMode = WrapMode.Loop;
            animation[idle.name].speed = idleSpeed;
            animation.CrossFade(idle.name,animationFadeTime);
            break;
        case "run":
            animating = true;
            run.wrapMode = WrapMode.Loop;
            animation[run.name].wrapMode = WrapMode.Loop;
            animation[run.name].speed = runSpeed;
            animation.CrossFade(run.name,animationFadeTime);
            break;
        case "hit":
            animating = true;
            animation[hit.name].speed = hitSpeed;
            animation.CrossFade(hit.name,animationFadeTime);
            break;
        case "jump":
            animating = true;
            animation[jump.name].speed = jumpSpeed;
            // A fade time of zero makes jump replace the current clip at once instead of blending
            // over 0.2 seconds.
            animation.CrossFade(jump.name,0);
            break;
        }
    }
}
