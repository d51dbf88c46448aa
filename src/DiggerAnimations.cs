/*
 * Drives the digger's animation state by setting named parameters and triggers on its Animator,
 * and clears its Spine skeleton on reset. Both components are fetched in Awake, so every method
 * needs Awake to have run.
 */
using UnityEngine;
using Spine.Unity;

public class DiggerAnimations : MonoBehaviour {

    Animator mainAnimator;
    SkeletonAnimation skeletonAnim;

    void Awake() {
        mainAnimator = GetComponent<Animator>();
        skeletonAnim = GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Speeds are zeroed and the digging flags set before the trigger, so the animator sees a
    /// still, digging state when it fires.
    /// </summary>
    public void playDigHorizontal() {
        mainAnimator.SetFloat("speedY", 0);
        mainAnimator.SetFloat("speedX", 0);     
        mainAnimator.SetBool("isDigging",true);
        mainAnimator.SetBool("isFlying",false);
        mainAnimator.SetTrigger("digHorizontal");
    }

    public void playDigDown() {
        mainAnimator.SetFloat("speedY", 0);
        mainAnimator.SetFloat("speedX", 0);
        mainAnimator.SetBool("isDigging",true);
        mainAnimator.SetBool("isFlying",false);
        mainAnimator.SetTrigger("digDown");
    }

    public void updateIsDead(bool isDead) {
        mainAnimator.SetBool("isDead",isDead);
    }

    public void updateSleep(bool isSleeping) {
        mainAnimator.SetBool("sleep",isSleeping);
    }

    public void updateSpeed(float speedX, float speedY, float velX, float velY) {
        mainAnimator.SetFloat("speedY",speedY);
        mainAnimator.SetFloat("speedX",speedX);
        mainAnimator.SetFloat("velX",velX);
        mainAnimator.SetFloat("velY",velY);
    }

    public void setTrigger(string trigger) {
        mainAnimator.SetTrigger(trigger);
    }

    public void updateBools(bool isDigging, bool isFlying) {
        mainAnimator.SetBool("isDigging",isDigging);
        mainAnimator.SetBool("isFlying",isFlying);
    }

    /// <summary>
    /// Clears the skeleton state, then sets an empty animation on track 0 with zero mix duration.
    /// </summary>
    public void reset() {
        skeletonAnim.ClearState();
        skeletonAnim.state.SetEmptyAnimation(0,0);
    }
}
