using UnityEngine;
using Spine.Unity;

/// <summary>
/// Drives the Spine animation of a digger shown in the UI: idle in a loop, and a short dig when
/// tapped, after which it returns to idle.
/// </summary>
public class PlayerForUI : MonoBehaviour
{
    private const string IDLE_ANIMATION = "idle";
    private static readonly string[] CLICK_ANIMATIONS = new string[] { "digHorizontal", "digDown" };
    private const float CLICK_ANIMATION_TIME = 1f;

    private SkeletonAnimation skeletonAnim;
    private float timeToIdle = 0f;
    private int clickCount = 0;

    public void createPlayer(SkeletonAnimation skeleton)
    {
        skeletonAnim = skeleton;
        playIdle();
    }

    /// <summary>
    /// Each tap plays the next reaction in turn; a tap during a reaction restarts the timer.
    /// </summary>
    public void onClicked()
    {
        if (skeletonAnim == null)
        {
            return;
        }
        string animationName = CLICK_ANIMATIONS[clickCount % CLICK_ANIMATIONS.Length];
        clickCount++;
        skeletonAnim.state.SetAnimation(0, animationName, false);
        timeToIdle = CLICK_ANIMATION_TIME;
    }

    private void playIdle()
    {
        timeToIdle = 0f;
        if (skeletonAnim == null)
        {
            return;
        }
        skeletonAnim.state.SetAnimation(0, IDLE_ANIMATION, true);
    }

    private void Update()
    {
        if (timeToIdle <= 0f)
        {
            return;
        }
        // UI panels may pause the game, so the reaction runs on real time.
        timeToIdle -= Time.unscaledDeltaTime;
        if (timeToIdle <= 0f)
        {
            playIdle();
        }
    }
}
