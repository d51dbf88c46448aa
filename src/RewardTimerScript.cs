using UnityEngine;

/// <summary>
/// Counts down from a given number of seconds on a label, one step per customUpdate. When it runs
/// out, it asks the parent reward UI to update its rewards. A negative start clears the label and
/// stops the timer.
/// </summary>
public class RewardTimerScript : TORVOROCustomTimeRefreshScript 
{
	private UILabel lTimer;
	
	private bool isTimerWorking;
	private long startTimeInSeconds;

	[HideInInspector]
	public RewardGUI parentUI;
	
	private void Awake()
	{
		if (lTimer == null)
		{
			lTimer = GetComponent<UILabel>();
		}
		updateNumberPerSecond = 1;
	}
	

	public void startTimerFrom(long timeInSeconds)
	{
		updateNumberPerSecond = 1;

		if (lTimer == null)
		{
			lTimer = GetComponent<UILabel>();
		}

		if (timeInSeconds < 0)
		{
			isTimerWorking = false;
			
			lTimer.text = string.Empty; 
			
			return;
		}
		
		isTimerWorking = true;
		
		startTimeInSeconds = timeInSeconds;
		
		customUpdate();
		
	}
	
	public override void customUpdate()
	{
		if(!isTimerWorking)
		{
			lTimer.text = string.Empty;
			return;
		}
		
		// Shows hours, minutes and seconds; for example, 3725 reads 01:02:05.
		lTimer.text = string.Format("{0:00}:{1:00}:{2:00}",startTimeInSeconds/3600,(startTimeInSeconds/60)%60,startTimeInSeconds%60);
		
		startTimeInSeconds--;
		
		// The call that shows 00:00:00 also finishes the timer, and the count then rests at -1.
		if(startTimeInSeconds < 0)
		{
			startTimeInSeconds = -1;
			
			isTimerWorking = false;
			
			finishTimer();
		}
	}


	void finishTimer()
	{
		if (parentUI == null)
		{
			return;
		}

		parentUI.updateRewards();
	}
}
