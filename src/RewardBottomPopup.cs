using UnityEngine;

public class RewardBottomPopup : MonoBehaviour
{
	public UI2DSprite icoSprite;
	public UILabel tvHowMuch;
	public UILabel lTitle;

	private Animator rewardAnimator;
	private int showCount = 0;
	public UISprite rewardColor;

	/// <summary>
	/// Shows the popup, then schedules the hide animation after timeToHide; any coroutines still
	/// running on this object are stopped first, and the hide of an earlier show is skipped.
	/// </summary>
	public void showRewardCollected(Sprite rewardSprite, string rewardText, string title, int timeToHide)
	{
		// The Animator is looked up lazily and enabled on first use, so the popup can be shown
		// before anything else has touched it.
		if (rewardAnimator == null)
		{
			rewardAnimator = GetComponent<Animator>();
			rewardAnimator.enabled = true;
		}

		this.gameObject.SetActive(true);

		tvHowMuch.text = rewardText;
		lTitle.text = title;

		icoSprite.sprite2D = rewardSprite;

		// Alpha is reset to 1 because the hide animation may have left it faded out.
		rewardColor.alpha = 1f;

		rewardAnimator.Play("tooltipShowToCenterAnim");
		StopAllCoroutines();
		int shown = ++showCount;
		
		TORVOROThread.onPostStart(GC.get(), timeToHide, delegate
		{
			if (shown == showCount)
			{
				rewardAnimator.Play("tooltipHideToBottomAnim");
			}
		});
	}
	
	public void hideReward()
	{
		if (rewardAnimator == null)
		{
			rewardAnimator = GetComponent<Animator>();
			rewardAnimator.enabled = true;
		}
		
		this.gameObject.SetActive(false);
	}
}
