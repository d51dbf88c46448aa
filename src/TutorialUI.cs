using UnityEngine;

public class TutorialUI : TORVOROGuiPanelInterface
{
	public UILabel tvTutorialDesc;
	public DiggerButton nextBtn;
	public GameObject handObj;
	public GameObject dialogObj;
	public GameObject tapToGoNext;
	public UISprite dialogGraphicsPanel;
	public GameObject btnSkip;

	/// <summary>
	/// for creation
	/// </summary>
	/// <returns>The create.</returns>
	public static TutorialUI create()
	{
		return create<TutorialUI>("Panels/Game/TutorialUI", "TutorialUI");
	}

	private TutorialCoords currentTutorial;
	private bool isAlreadyExecuting;

	/// <summary>
	/// Saves the step ID before anything else, so the stored key always names the step currently on
	/// screen even if a delegate below throws.
	/// </summary>
	public void showTutorialFor(TutorialCoords activeTutorial)
	{
		//saving current step
		PlayerPrefs.SetInt(TutorialTypes.TutorialKey, activeTutorial.tutID);
		PlayerPrefs.Save();

		if (GC.game().getDigger(DiggerTypes.COBRA_H5000_QualityRock).isUnlocked())
		{
			btnSkip.SetActive(true);
		}
		else
		{
			btnSkip.SetActive(false);
		}

		// Resetting the guard here re-enables the next button for the new step; onExecuteNext sets
		// it again to block double taps.
		currentTutorial = activeTutorial;
		isAlreadyExecuting = false;

		//execute step
		if (currentTutorial.preShowDelegate != null)
		{
			// Runs before the hand position is applied, so a preShowDelegate can still move
			// handPos for this step.
			currentTutorial.preShowDelegate();
		}

		//change texts on dialog or on image
		if (currentTutorial.isNoText)
		{
			//first hide it
			dialogObj.SetActive(false);
		}
		else
		{
			if (!dialogObj.activeSelf)
			{
				dialogObj.SetActive(true);
			}

			// Key is the tutorial name plus textID, e.g. "cityTutorial" + "_step_3" gives
			// "cityTutorial_step_3".
			tvTutorialDesc.text = TORVOROLoc.Get(TutorialController.get().currentTutorialTextNameOffset + currentTutorial.textID);
			dialogGraphicsPanel.UpdateAnchors();

			//change position to sth else
			if (currentTutorial.isDialogDefault)
			{
				dialogObj.transform.localPosition = new Vector2(dialogObj.transform.localPosition.x, -398f);
			}
			else
			{
				dialogObj.transform.localPosition = new Vector2(dialogObj.transform.localPosition.x, 180f);
			}
		}

		//change position of Hand and show image
		if (!currentTutorial.hideHand)
		{
			// The hand moves only when it will be shown; a hidden-hand step keeps its old
			// position.
			handObj.transform.localPosition = currentTutorial.handPos;
		}

		//show images
		tapToGoNext.SetActive(false);
		handObj.SetActive(false);

		//do normal
		onShow();

		//still something was not fully turned on.
		tvTutorialDesc.Update();

		//showing delayed
		TORVOROThread.onPostStart(GC.get(), 200, () =>
		{
			if (!currentTutorial.hideHand)
			{
				handObj.SetActive(true);
				tapToGoNext.SetActive(false);
			}
			else
			{
                handObj.SetActive(false);
                tapToGoNext.SetActive(true);
			}
		});
	}

	/* Buttons methods */
	/// <summary>
	/// Raises the clicked skip event.
	/// </summary>
	public void onClickedSkip()
	{
		TutorialController.get().onSkipCurrentTutorial();
	}

	/// <summary>
	/// Raises the clicked next event.
	/// </summary>
	public void onClickedNext()
	{
		if (isAlreadyExecuting)
		{
			return;
		}
		onExecuteNext();
	}

	/// <summary>
	/// Used only when we are hitting something on scene
	/// </summary>
	public void onHideUIAndLeaveColider()
	{
		tapToGoNext.SetActive(false);
		handObj.SetActive(false);
		dialogObj.SetActive(false);
	}

	/* private methods */
	private void onExecuteNext()
	{
		// Set before executeStep so a second tap during a step's delegate or wait is ignored.
		isAlreadyExecuting = true;
		TutorialController.get().executeStep(currentTutorial);
	}
}
