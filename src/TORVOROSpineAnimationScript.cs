/*
 * Switches a Spine skeleton to a named animation whenever an Animator state is entered. Additive
 * states go on track 1 and others replace track 0, and the same speed is applied to the Spine
 * track and the Animator.
 */
using UnityEngine;
using Spine.Unity;

public class TORVOROSpineAnimationScript : StateMachineBehaviour
{
	SkeletonAnimation skeletonAnim;

	public bool isAdditive = false;
	public bool isLoop = true;
    public string animationName = string.Empty;
    public float animationSpeed = 1.0f;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The SkeletonAnimation is looked up on the animator's object once and then cached.
		if (skeletonAnim == null)
		{
			skeletonAnim = animator.GetComponent<SkeletonAnimation>();
		}

		if (isAdditive == true)
		{
			Spine.TrackEntry track = skeletonAnim.state.SetAnimation(1, animationName, isLoop);
			track.timeScale = animationSpeed;
			animator.speed = animationSpeed;
		}
		else
		{
			Spine.TrackEntry track = skeletonAnim.state.SetAnimation(0, animationName, isLoop);
			track.timeScale = animationSpeed;
			animator.speed = animationSpeed;
		}
	}
}
