/*
 * Runs step-by-step tutorials on a single panel. A tutorial name picks a builder that fills a list
 * of steps, each with an id, the id of its successor, an optional hand position and callbacks.
 * showTutorialFor builds the list and shows step 1. Each tap on the panel calls executeStep, which
 * runs the step's callback and then shows the successor, at once or after a delay the callback
 * asked for. Finishing or skipping stores 2 under the tutorial's name in PlayerPrefs, and a
 * tutorial stored with 2 is not shown again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three tutorial names also serve as PlayerPrefs keys. TutorialKey holds the id of the step on
/// screen, then 1 after finish or skip, or -1 when a tutorial could not start.
/// </summary>
public struct TutorialTypes
{
	public static string TutorialKey = "tutorial_key";
	public static string CityTutorial = "cityTutorial";
	public static string GameTutorial = "gameTutorial";
	public static string BaseTutorial = "baseTutorial";
}

public class TutorialCoords
{
	public Vector2 handPos;
	public int nextID;
	public bool hideHand;
	public int tutID = -1;

	/// <summary>
	/// nextDelegate runs when the player taps this step, before its successor is looked up.
	/// preShowDelegate runs as the step is shown, before text and hand are laid out, so it can
	/// still change handPos.
	/// </summary>
	public TutorialActionDelegateWithNextStep nextDelegate;
	public TutorialActionDelegateWithNextStep preShowDelegate;

	public bool isNoText;
	/// <summary>
	/// When true the dialog sits low at y -398; when false it sits high at y 180.
	/// </summary>
	public bool isDialogDefault = true;
	public string textID = string.Empty;

	/// <summary>
	/// Hand constructors show the hand at handNewPos; the ones without a position hide it and show
	/// tap-to-continue. Without nextStepID the next step is ID + 1.
	/// </summary>
	public TutorialCoords(int ID, Vector2 handNewPos, TutorialActionDelegateWithNextStep stepDelegate, bool isDefaultPos = true)
	{
		// The text key is the tutorial name followed by "_step_" and the id, so step 3 of the city
		// tutorial reads "cityTutorial_step_3".
		tutID = ID;
		nextID = ID + 1;
		nextDelegate = stepDelegate;
		hideHand = false;
		handPos = handNewPos;
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

	public TutorialCoords(int ID, TutorialActionDelegateWithNextStep stepDelegate, bool isDefaultPos = true)
	{
		tutID = ID;
		nextID = ID + 1;
		nextDelegate = stepDelegate;
		handPos = Vector2.zero;
		hideHand = true;
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

    public TutorialCoords(int ID, Vector2 handNewPos, int nextStepID, TutorialActionDelegateWithNextStep stepDelegate, bool isDefaultPos = true)
    {
        tutID = ID;
        nextID = nextStepID;
        nextDelegate = stepDelegate;
        hideHand = false;
        handPos = handNewPos;
        textID = "_step_" + ID;
        isDialogDefault = isDefaultPos;
    }

    public TutorialCoords(int ID,  int nextStepID, TutorialActionDelegateWithNextStep stepDelegate, bool isDefaultPos = true)
    {
        tutID = ID;
        nextID = nextStepID;
        nextDelegate = stepDelegate;
        handPos = Vector2.zero;
        hideHand = true;
        textID = "_step_" + ID;
        isDialogDefault = isDefaultPos;
    }

	/// <summary>
	/// Returns the same object so it can follow a constructor in one expression; the panel then
	/// hides its dialog for this step.
	/// </summary>
	public TutorialCoords noText()
	{
		isNoText = true;
		return this;
	}

    /// <summary>
    /// Overrides the successor after construction, as step 16 does to jump from 17 to 28.
    /// </summary>
    public TutorialCoords setNextStep(int nextStepID) {
        nextID = nextStepID;
        return this;
    }
}

public class TutorialController
{
	private static TutorialController instance;
	/// <summary>
	/// Delay in milliseconds before the next step is shown. A step callback sets it through
	/// addWaitTimer, and executeStep reads it after the callback has run and sets it back to 0.
	/// </summary>
	private int waitingTimer = 0;

	/// <summary>
	/// One panel is reused for every step and created on first start.
	/// </summary>
	private TutorialUI lastTutorial = null;
    private List<TutorialCoords> tutorialList = new List<TutorialCoords>();

    /// <summary>
    /// False while a tutorial is on screen; set back to true on finish, skip or a failed start.
    /// </summary>
    public bool allowMoveCamera = true;

	/// <summary>
	/// Prefix for step text keys; it is set to the tutorial name.
	/// </summary>
	public string currentTutorialTextNameOffset = string.Empty;

	public string activeTutorialName = string.Empty;

	private TutorialController()
	{
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The get.</returns>
	public static TutorialController get()
	{
		if (instance == null)
		{
			instance = new TutorialController();
		}
		return instance;
	}

	/// <summary>
	/// Every builder numbers its first step 1, so a list without id 1 ends the tutorial here and
	/// returns false.
	/// </summary>
	private bool startTutorial()
	{
		if (lastTutorial == null)
		{
            lastTutorial = TutorialUI.create();
		}

		TutorialCoords firstStep = getStep(1);
		if (firstStep == null) {
			finishTutorial();
			return false;
		}

        allowMoveCamera = false;
		lastTutorial.showTutorialFor(firstStep);

		return true;
	}

	/// <summary>
	/// Linear search that returns the first step with this id. An unknown id logs a warning and
	/// returns null, which callers treat as the end of the tutorial.
	/// </summary>
	public TutorialCoords getStep(int id)
	{
        for (int i = 0 ; i < tutorialList.Count ; i++) {
			if (tutorialList[i].tutID == id) {
                return tutorialList[i]; 
			}
		}

		TORVOROBaseAbstract.w("Step for tutorial with ID: " + id + " doesn't exist");
		return null;
	}

	/// <summary>
	/// Replaces any earlier value rather than adding to it.
	/// </summary>
	private void addWaitTimer(int msWaiting)
	{
		waitingTimer = msWaiting;
	}

	/* public methods */
	public void onSkipCurrentTutorial()
	{
		// Skipping marks the active tutorial as done, just like finishing, so showTutorialFor will
		// not offer it again.
		if (activeTutorialName != null && activeTutorialName.Length > 0) {
			PlayerPrefs.SetInt(activeTutorialName, 2);
		}

		PlayerPrefs.SetInt(TutorialTypes.TutorialKey, 1);
		PlayerPrefs.Save();

        allowMoveCamera = true;

		//if creating
		if (lastTutorial != null) {
			// destroyOnHide makes onClickClose remove the panel instead of only hiding it.
			lastTutorial.destroyOnHide = true;
			lastTutorial.onClickClose();
		}

		//open city
		if (CitySC.get() != null) {
			// Returns to the city view when a city scene controller exists, otherwise resumes the
			// game UI. If neither exists, only the stored prefs and the panel change.
			CitySC.get().hideAllUI();
            CitySC.get().resumeGame();
			CitySC.get().openCity();
		} else if (UIController.getUI() != null) { //or resume game
            UIController.getUI().resumeGame();
		}
	}

	/// <summary>
	/// Called from the panel's next tap. The callback runs first because it may call addWaitTimer.
	/// With a delay the panel hides its hand, hint and dialog, and a posted callback shows the
	/// successor later. For example, step 9 asks for 1000 ms, so step 11 appears one second after
	/// the tap.
	/// </summary>
	public void executeStep(TutorialCoords tutorialCoords)
	{
		if (tutorialCoords == null)
		{
			TORVOROBaseAbstract.w("TutorialCoords is null!!");
			finishTutorial();
			return;
		}

		TORVOROBaseAbstract.d("Executing step: " + tutorialCoords.tutID);
		if (tutorialCoords.nextDelegate != null) {
			tutorialCoords.nextDelegate();
		}

		// This reads the value the step callback may just have set.
		if (waitingTimer > 0) {
			lastTutorial.onHideUIAndLeaveColider();
			TORVOROThread.onPostStart(TORVORO.instance(), waitingTimer, () =>
			{
				// The timer resets before the successor is looked up, so that step starts without
				// a delay.
				waitingTimer = 0;
                TutorialCoords nextStep = getStep(tutorialCoords.nextID);
				if (nextStep == null) {
					finishTutorial();
					return;
				}
                lastTutorial.showTutorialFor(nextStep);
			});
		}
		else
		{
			waitingTimer = 0;
            TutorialCoords nextStep = getStep(tutorialCoords.nextID);
			if (nextStep == null) {
				finishTutorial();
				return;
			}
            lastTutorial.showTutorialFor(nextStep);
		}
	}

	/* private methods */
	private void finishTutorial()
	{
		// Storing 2 under the tutorial name is what makes showTutorialFor refuse this tutorial
		// later.
		TORVOROBaseAbstract.d("Finishing tutorial...");

		//lock tutorial when finished switching key!
		PlayerPrefs.SetInt(activeTutorialName, 2);
		PlayerPrefs.SetInt(TutorialTypes.TutorialKey, 1);
		PlayerPrefs.Save();

		allowMoveCamera = true;

		if (lastTutorial == null)
		{
			return;
		}
		lastTutorial.destroyOnHide = true;
		lastTutorial.onClickClose();
	}

	/// <summary>
	/// Returns true only when step 1 was shown. If the tutorial cannot start, it is marked done (2)
	/// and TutorialKey is set to -1.
	/// </summary>
	public bool showTutorialFor(string tutorialName)
	{
		// Once this flag is set, by the last shop step, no tutorial of any name is shown.
		if (GC.game().wasTutorialShowed) {
			return false;
		}

		// GetInt returns -1 for a tutorial never stored; 2 means it was finished or skipped.
		if (PlayerPrefs.GetInt(tutorialName, -1) == 2) 
        {            
			return false;
		}

		//showing
		allowMoveCamera = false;
		currentTutorialTextNameOffset = tutorialName;

		//active
		activeTutorialName = tutorialName;

		//change tutorial in tutorial_steps
		setCorrectTutorial();

		//start first step
		if (startTutorial())
		{
			return true;
		}

		allowMoveCamera = true;
		//not showing
		PlayerPrefs.SetInt(tutorialName, 2);
		PlayerPrefs.SetInt(TutorialTypes.TutorialKey, -1);
		PlayerPrefs.Save();

		return false;
	}

	private void setCorrectTutorial()
	{
        if (activeTutorialName == TutorialTypes.BaseTutorial) {
            makeShopBaseTutorial();
        } else if (activeTutorialName == TutorialTypes.CityTutorial) {
            makeCityTutorial();
        } else if (activeTutorialName == TutorialTypes.GameTutorial) {
			makeGameTutorial();
		}
	}

	/// <summary>
	/// Steps 2 to 4 are each built one of two ways with the same id, so the chain 1 to 6 stays
	/// unbroken. When the player needs repair or fuel, or has minerals, the step points the hand at
	/// that shop button; otherwise it is a text-only tap step.
	/// </summary>
	private void makeShopBaseTutorial() {

		tutorialList = new List<TutorialCoords>();

        TutorialCoords tc1 = new TutorialCoords(1, () => {
            // Tapping the first step changes the coin value by 300.
            GUtils.changeValueFor(GameIds.Ico_Coins, 300);
        });
		tutorialList.Add(tc1);

        //click refresh || click next
        if (PlayerController.world().activeLife < PlayerController.get().getMaxLife()) {
            TutorialCoords tc2 = new TutorialCoords(2, new Vector2(-100, -253f), () => {
                RepairFuelSellGUI repairFuelGUI = GameShopUI.create().getTab(ShopGuiTabByID.TAB_REPAIR_FUEL_SELL) as RepairFuelSellGUI;
				repairFuelGUI.onClickedRepair();
            }, false);
            tutorialList.Add(tc2);
        } else {
            TutorialCoords tc2 = new TutorialCoords(2, null); 
            tutorialList.Add(tc2);
        }

        //show fuel || show next
        if (PlayerController.world().activeFuel < PlayerController.get().getMaxFuel()) {
            TutorialCoords tc3 = new TutorialCoords(3, new Vector2(-343f, 0f), () => {
                RepairFuelSellGUI repairFuelGUI = GameShopUI.create().getTab(ShopGuiTabByID.TAB_REPAIR_FUEL_SELL) as RepairFuelSellGUI;
                repairFuelGUI.onClickedRefill();
            });
            tutorialList.Add(tc3);
        } else {
            TutorialCoords tc3 = new TutorialCoords(3, null);
            tutorialList.Add(tc3);
        }

        //show sell minerals || show next
        if (PlayerController.get().getAllNonZeroMineralsCount() > 0) {
            TutorialCoords tc4 = new TutorialCoords(4, new Vector2(227f, -225f), () => {
                RepairFuelSellGUI repairFuelGUI = GameShopUI.create().getTab(ShopGuiTabByID.TAB_REPAIR_FUEL_SELL) as RepairFuelSellGUI;
				repairFuelGUI.onClickedSellAllMinerals();
            });
            tutorialList.Add(tc4);
        } else {
            TutorialCoords tc4 = new TutorialCoords(4, null);
            tutorialList.Add(tc4);
        }

        //click diggers
        TutorialCoords tc5 = new TutorialCoords(5, new Vector2(89f, 244f), () => {
            GameShopUI.create().openTab(ShopGuiTabByID.TAB_DIGGERS_BASIC);
        });
        tutorialList.Add(tc5);

        //show all diggers
        TutorialCoords tc6 = new TutorialCoords(6, () => {
			// The last shop step sets the game-level flag that blocks every later tutorial.
			GC.game().wasTutorialShowed = true;
            finishTutorial();
        });
        tutorialList.Add(tc6);
	}

	private void makeGameTutorial()
	{
		tutorialList = new List<TutorialCoords>();

		//show Tutorial_step_1
		TutorialCoords tc1 = new TutorialCoords(1, () =>
		{
			// Tapping step 1 sets the time scale back to normal speed.
			UnityEngine.Time.timeScale = 1.0f;
		});
		tutorialList.Add(tc1);

		//show Tutorial_step_2 -> Tutorial_step_3
		tutorialList.Add(new TutorialCoords(2, null));
		tutorialList.Add(new TutorialCoords(3, null));

		//show Tutorial_step_4 -> showUserScreen!
		TutorialCoords tc4 = new TutorialCoords(4, Vector2.zero, () =>
		{
			//show user screen without tutorial => delegate
			UIController.getUI().openUserPanel();
		});
		// The hand position is built as zero and filled in here at show time: x from the
		// backpack's summed position, y fixed at 335. The closure writes into tc4 itself.
		tc4.preShowDelegate = () =>
		{
			//calcaulate it
			Vector2 backpackPos = getCorrectLocalPositionFrom(GameGUI.create().tutorialBackpack);
			tc4.handPos = new Vector2(backpackPos.x, 335f);
		};
		tutorialList.Add(tc4);

		tutorialList.Add(new TutorialCoords(5, null));
		tutorialList.Add(new TutorialCoords(6, null));

		//show Tutorial_step 7 & do X
		TutorialCoords tc7 = new TutorialCoords(7, new Vector2(459, 273f), () =>
		{
			// The last game step resumes play and ends the tutorial.
			UIController.getUI().resumeGame();
			finishTutorial();
		});
		tutorialList.Add(tc7);
	}

	/// <summary>
	/// The ids are not consecutive. Step 4 leads to 452 and then to 5, 6 leads to 8, 9 to 11, 14 to
	/// 16 and 16 to 28. Each jump target must exist in the list, or the tutorial ends there.
	/// </summary>
	private void makeCityTutorial()
	{
		tutorialList = new List<TutorialCoords>();

		//show Tutorial_step_1
		TutorialCoords tc1 = new TutorialCoords(1, null);
		tutorialList.Add(tc1);

		//show Tutorial_step_2
		TutorialCoords tc2 = new TutorialCoords(2, () =>
		{ 
            CitySC.get().openCity();
		});
		tutorialList.Add(tc2);

		//click diggers3
		GC.game().getDigger(DiggerTypes.COBRA_H5000_QualityRock).isDiggerUnlocked = false;//ofc to use this test flow
		TutorialCoords tc3 = new TutorialCoords(3, new Vector2(-193f, 22f), () =>
		{
			CitySC.get().openDiggers();
		});
		tutorialList.Add(tc3);

        #region auto show unlock of new diggers
        // Text-only tap step whose successor is the hand step 452.
        TutorialCoords tc4 = new TutorialCoords(4, 452, null);
        tutorialList.Add(tc4);
        // Tapping unlocks and saves the digger, shows a toast and asks for a 2200 ms wait. The
        // toast is hidden at 2000 ms, so it is gone 200 ms before step 5 appears.
        TutorialCoords tc452 = new TutorialCoords(452, new Vector2(-288f, -139f), 5, () => {
            GC.digger(DiggerTypes.COBRA_H5000_QualityRock).unlock();
            GC.get().saveConfig();

            //note
            PlayerListGUI.create().onNotifyFromButton(-10, -10);
            //note
            //congrats
            CongratsUI.create().showTextIcoToastWithoutClose(FactorySprite.factory().getDigger(DiggerTypes.COBRA_H5000_QualityRock), TORVOROLoc.Get("diggerui_unlocked_new_digger"), "" + TextsUtils.getDiggerName(DiggerTypes.COBRA_H5000_QualityRock), null);
            //congrats

            //close after some time automatically!
            addWaitTimer(2200);
            TORVOROThread.onPostStart(TORVORO.instance(), 2000, () => {
                CongratsUI.create().onHide();
            });
            //close after some time automatically!
        }).noText();
        tutorialList.Add(tc452);
        #endregion
        tutorialList.Add(new TutorialCoords(5, null));

		//click diggers -> back to City
		TutorialCoords tc6 = new TutorialCoords(6, new Vector2(444f, 229f), 8, () =>
		{
			CitySC.get().openCity();
		}).noText();
		// Step 6 leads straight to 8; this list has no step 7.
		tutorialList.Add(tc6);

		//click rewards
		TutorialCoords tc8 = new TutorialCoords(8, Vector2.zero, () =>
		{
			CitySC.get().openRewards();
		});
		// Runs at show time: it clears the first reward for the tutorial, then puts the hand at
		// the reward button's summed x with y fixed at 312.
		tc8.preShowDelegate = () =>
		{			
			GC.game().clearFirstRewardForTutorial();
			//calcaulate it
			Vector2 rewardButtonPos = getCorrectLocalPositionFrom(CityGUI.create().btnRewardForTutorial);
			tc8.handPos = new Vector2(rewardButtonPos.x, 312f);
		};
		tutorialList.Add(tc8);

		//collect one
		TutorialCoords tc9 = new TutorialCoords(9, new Vector2(-300f, 128f), 11, () =>
		{
            // Collects reward 0, refreshes the reward panel and delays step 11 by one second.
            RewardGUI.create().onNotifyFromButton(RewardGuiAction.OnCollect, 0);
            RewardGUI.create().onShowUpdate();

            addWaitTimer(1000);

		});
		tutorialList.Add(tc9);

		//click when came back
		TutorialCoords tc11 = new TutorialCoords(11, new Vector2(389f, 251f), () =>
		{
			CitySC.get().openCity();
		}).noText();
		tutorialList.Add(tc11);

        //mark tutorial step as passed
        PlayerPrefs.SetInt("reward_new_0", 0);

        //step after rewards, start free money
        tutorialList.Add(new TutorialCoords(12, null));

        //open money panel
        TutorialCoords tc13 = new TutorialCoords(13, new Vector2(94f, 344f), () => {
            CitySC.get().openMoney();
        });
        tutorialList.Add(tc13);

        //collect money
        TutorialCoords tc14 = new TutorialCoords(14, new Vector2(-233f, -129f), 16, () =>
        {
			MoneyGUI.create().onClaimFreeMoney();
            // Claims the free money and delays step 16 by 1.3 seconds.
            addWaitTimer(1300);
        }).noText();
        tutorialList.Add(tc14);

        //back to City
        TutorialCoords tc16 = new TutorialCoords(16, new Vector2(383f, 202f), () => {
            CitySC.get().openCity();
        }).setNextStep(28);
        // Step 16 was moved past 17 to 28 by setNextStep.
        tutorialList.Add(tc16);


        //clicked world 2
        TutorialCoords tc28 = new TutorialCoords(28, new Vector2(363f, 0f), () => {
            CitySC.get().hideAllUI();
            // Closing the map chooser hides the city UI, resumes the game and reopens the city.
            CitySC.get().openChooseMap().setDelegate((dialogId, dialogReturnType) => {
                CitySC.get().hideAllUI();
                CitySC.get().resumeGame();
                CitySC.get().openCity();
            });
        });
        tutorialList.Add(tc28);

        tutorialList.Add(new TutorialCoords(29, null));
        tutorialList.Add(new TutorialCoords(30, null));
        //clicked world 3
        TutorialCoords tc31 = new TutorialCoords(31, new Vector2(278f, -305f), () => {
            // The last city step presses play on the chosen map and ends the tutorial.
            ChoosePlayerAndMapGUI.create().onClickedLetsPlay();
            finishTutorial();
        });
        tutorialList.Add(tc31);
	}

	/* STATIC */
	public static Vector2 getCorrectLocalPositionFrom(GameObject go) {

		// Adds up local positions from the object through each ancestor, including the root.
		// Example: a button at (10, 0) under a panel at (100, 50) under a root at (0, 0) gives
		// (110, 50). A null object gives zero.
		if (go == null ) {
			return Vector2.zero;
		}

		// With no parent, the object's own local position is the answer.
		if (go.transform.parent == null || go.transform.parent.gameObject == null) {
			return go.transform.localPosition;
		}

		return _getCorrectLocalPositionFrom(go.transform.parent.gameObject, go.transform.localPosition);
	}

	/// <summary>
	/// Recurses up to the root first and then adds this object's offset on the way back down. The
	/// root's own local position is included too.
	/// </summary>
	private static Vector2 _getCorrectLocalPositionFrom(GameObject go, Vector2 currentLocPos) {
        if (go == null) {
            return currentLocPos;
        }
        
        if (go.transform.parent == null) {
            currentLocPos = new Vector2(currentLocPos.x + go.transform.localPosition.x, currentLocPos.y + go.transform.localPosition.y);
            return currentLocPos;
        }

        currentLocPos = _getCorrectLocalPositionFrom(go.transform.parent.gameObject, currentLocPos);
        return new Vector2(currentLocPos.x + go.transform.localPosition.x, currentLocPos.y + go.transform.localPosition.y);
	}


}
