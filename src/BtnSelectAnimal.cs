/*
 * Grid button for one puzzle animal, using btnID as the animal type index. It shows the animal's
 * icon, an "unlocked / total" bone count and a done mark once every part is unlocked. On click it
 * disables itself to mark the selection, plays a tab sound and notifies its parent panel.
 */
using UnityEngine;

public class BtnSelectAnimal : TORVOROButtonBaseScript
{

    public UI2DSprite icoAnimal;
    public GameObject icoDone;
    public UILabel lNumber;

    private DiggerButton btnInside;


    public override void onAwake()
    {
        // setButtonState uses btnInside, so this lookup must run before initButton or any
        // selection call.
        btnInside = GetComponent<DiggerButton>();
        icoDone.SetActive(false);
    }

    protected override void initButton()
    {
        icoAnimal.sprite2D = GlobalSprites.factory().getPuzzleAnimalIcoFor((PuzzleAnimalType)btnID);
        setButtonState(false);

		int unlockedBones = 0;
		// Counts parts the same way as BonesUpdaterScript.getNumberOfUnlockedParts.
		for (int i = 0; i < GameData.NumberOfAnimalParts[btnID]; i++) {
			if (GC.game().isPuzzleAnimalPartUnlocked(i, (PuzzleAnimalType)btnID)) {
				unlockedBones++;
			}
        }

		if (unlockedBones == GameData.NumberOfAnimalParts[btnID])
        {
            icoDone.SetActive(true);
        }
        else
        {
            icoDone.SetActive(false);
        }

		// For example, 3 of 5 parts unlocked gives "3 / 5".
		lNumber.text = "" + unlockedBones + " / " + GameData.NumberOfAnimalParts[btnID];
    }

    public override void onClickedButton()
    {
        // The selected button is disabled so it can't be pressed again until another selection
        // re-enables it.
        setButtonState(true);
        FactorySound.factory().playChangeTab();
        notifyParentWithId(-1);
    }

    public void setButtonState(bool isSelected)
    {
        if (isSelected)
        {
            btnInside.disableBtn();
        }
        else
        {
            btnInside.enableBtn();
        }
    }
}
