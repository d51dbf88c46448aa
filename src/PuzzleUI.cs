/*
 * Puzzle panel with a grid of three animal buttons, the chosen animal's skeleton and a claim
 * reward button. lastID holds the selection; selectAnimalWithID loads or reuses that skeleton in
 * loadedAnimalsObjects, hides the others, refreshes the grid and sets the claim button and
 * nothing-found label. Skeletons are loaded lazily per index and destroyed on hide, and
 * recheckArray rebuilds the list after hide has nulled it. Claiming marks the reward taken, shows
 * a reward dialog and applies diamonds, coins and experience when the dialog answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleUI : RapidGridPanel
{
    public GameObject parentForAnimal;
    public GameObject btnClaimReward;
    public UILabel lNothingFound;

    private List<GameObject> loadedAnimalsObjects = new List<GameObject>();

    private int lastID = -1;
    /// <summary>
    /// Overwritten with 3 in onAwake.
    /// </summary>
    private int numberOfAnimals = 10;


    public override void onAwake(TORVOROData data)
    {
        // The grid and the skeleton list are both sized by this count, so every animal id must be
        // below it.
        numberOfAnimals = 3;
		createGridWith (numberOfAnimals, true);

        // The first awake selects animal 0; a later awake keeps the previous selection.
        if (lastID == -1)
        {
            lastID = 0;
        }
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnSelectAnimal button = newButton.GetComponent<BtnSelectAnimal>();
        button.initAs(position, this);
        // Only the selected animal's button is disabled.
        button.setButtonState(lastID == position);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        BtnSelectAnimal button = updateButton.GetComponent<BtnSelectAnimal>();
        button.initAs(position, this);
        button.setButtonState(lastID == position);
    }

    public override void onShowUpdate()
    {
        selectAnimalWithID(lastID);
        unlockAchievementsForBones();
    }

    private void unlockAchievementsForBones()
    {

    }

    /*******************************************************
	 * 	UI STUFF
	 *******************************************************/

    void selectAnimalWithID(int ID)
    {
        lastID = ID;
        updateAnimalWithID(ID);
        updateAllVisibilityForAnimals();
        this.updateGrid();

        // No unlocked parts shows the label; the claim button needs every part unlocked and the
        // reward still available.
        if (BonesUpdaterScript.getNumberOfUnlockedParts(ID) == 0)
        {
            btnClaimReward.SetActive(false);
            lNothingFound.gameObject.SetActive(true);
        }
        else
        {
            lNothingFound.gameObject.SetActive(false);

            if (BonesUpdaterScript.isAvailableForUnlock(ID))
            {
                if (BonesUpdaterScript.isAwailableForClaim (ID))
                {
                    btnClaimReward.SetActive(true);
                } else {
                    btnClaimReward.SetActive(false);
                }
            } else {
                btnClaimReward.SetActive(false);
            }
        }
    }

    private void updateAnimalWithID(int animID)
    {
        recheckArray();
        // animID indexes the list directly, so it must be below numberOfAnimals.
        GameObject animalObject = loadedAnimalsObjects[animID];
        // Unity's == null is also true for a destroyed object, so a destroyed skeleton is loaded
        // again here.
        if (animalObject == null)
        {
            loadedAnimalsObjects[animID] = BonesUpdaterScript.loadAnimalAs((PuzzleAnimalType)animID);
            loadedAnimalsObjects[animID].transform.SetParent(parentForAnimal.transform);
            // Scale and position are reset so the skeleton sits at the parent's origin.
            loadedAnimalsObjects[animID].transform.localScale = Vector3.one;
			loadedAnimalsObjects[animID].transform.localPosition = Vector3.zero;
            animalObject = loadedAnimalsObjects[animID];
        }
        BonesUpdaterScript bonesUpdater = animalObject.GetComponent<BonesUpdaterScript>();
        animalObject.SetActive(true);
        bonesUpdater.updateBonesAs((PuzzleAnimalType)animID);
    }

    private void recheckArray()
    {
        // After onHide the list is null, or a count change makes it the wrong size; either way it
        // is replaced by one null slot per animal.
        if (loadedAnimalsObjects == null || loadedAnimalsObjects.Count != numberOfAnimals)
        {
            loadedAnimalsObjects = new List<GameObject>();
            for (int i = 0; i < numberOfAnimals; i++)
            {
                loadedAnimalsObjects.Add(null);
            }
        }
    }

    private void updateAllVisibilityForAnimals()
    {
        recheckArray();
        for (int i = 0; i < loadedAnimalsObjects.Count; i++)
        {
            GameObject animalObject = loadedAnimalsObjects[i];
            if (animalObject == null)
            {
                continue;
            }

            if (lastID == i)
            {
                BonesUpdaterScript bonesUpdater = animalObject.GetComponent<BonesUpdaterScript>();
                animalObject.SetActive(true);
                bonesUpdater.updateBonesAs((PuzzleAnimalType)i);
            }
            else
            {
                animalObject.SetActive(false);
            }
        }
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        selectAnimalWithID(btnID);
    }

    public void onClickGetReward()
    {
        btnClaimReward.SetActive(false);

        ArrayList items = new ArrayList();
        int[] rewards = TORVORO.data().getIArray("animalPuzzleFoundAll");
        // The config must hold exactly three values: diamonds, money and experience; otherwise
        // nothing is granted, but the button stays hidden.
        if (rewards == null || rewards.Length != 3)
        {
            return;
        }
        items.Add(GlobalRewardItems.create(rewards[0], GlobalSprites.factory().getDiamond()));
        items.Add(GlobalRewardItems.create(rewards[1], GlobalSprites.factory().getMoney()));
        items.Add(GlobalRewardItems.create(rewards[2], GlobalSprites.factory().getExp()));

        // The reward is marked taken before the dialog, and onShowUpdate then re-evaluates the
        // claim button.
        GC.game().getRewardForPuzzleAnimal((PuzzleAnimalType)lastID);
        FactorySound.factory().playClaimRewards();

        onShowUpdate();
        
        GlobalRewardAchieveGUI.create().onShowWithItems(items)
            .setDelegate(new DelegateOnDialogClicked((dialogId, dialog) =>
            {
                // Values are applied only when the dialog delegate fires; the save happens after
                // coins and diamonds but before experience.
                GUtils.changeValueFor(GameIds.Ico_Coins, rewards[1]);
                GUtils.changeValueFor(GameIds.Ico_Diamonds, rewards[0]);
                PlayerController.get().save(true);
                GUtils.changeValueFor(GameIds.Ico_Exp, rewards[2]);
            })); ;
    }

    public override void onHide()
    {
		for (int i = 0; i < loadedAnimalsObjects.Count; i++) {
			Destroy(loadedAnimalsObjects [i]);
		}
        // Nulled so recheckArray builds a fresh list on the next show.
        loadedAnimalsObjects = null;
		base.onHide ();
    }

}
