/*
 * Shows one world part, chosen by btnID, in the world part list of ChoosePlayerAndMapGUI. Locked
 * parts show the required user level and cannot be clicked. Unlocked parts show their passed
 * state, goal and mineral counts, and the digger already playing there. onAwake caches the
 * UISprite and DiggerButton of the same object, which refresh, setAsSelected and onClickedButton
 * all use afterwards.
 */
using UnityEngine;

public class BtnPartWorldScript : TORVOROButtonBaseScript {

    private UISprite backgroundSprite;
    private DiggerButton buttonClicable;
    public UILabel lName;
    public UILabel lDeep;
    public UILabel lLevel;

    public UILabel numberOfGoals;
    public UILabel numberOfMinerals;

    public GameObject objUnlocked;
    public GameObject objAlreadyDone;
    public GameObject objLocked;
    public UI2DSprite objAlreadyPlaying;

    public override void onAwake()
    {
        backgroundSprite = GetComponent<UISprite>();
        buttonClicable = GetComponent<DiggerButton>();
    }

    protected override void initButton()
    {
        refresh();
    }

    public void setAsSelected(bool isSelected)
    {
        if (isSelected)
        {
            backgroundSprite.color = Color.yellow;
        }
        else
        {
            // Deselecting sets grey and then refreshes, and refresh overwrites that color with
            // green or white for unlocked parts.
            backgroundSprite.color = new Color(0.65f, 0.65f, 0.65f);
            refresh();
        }
    }

    public override void refresh()
    {
        ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI)parentUI;
        // A null parent stops the refresh; a parent of another type makes the cast throw instead.
        if (parent == null) return;
        WorldData world = GUtils.getWorldDataFor(btnID);
        if(world == null) return;

        lName.text = TORVOROLoc.Get("chooseworldpartui_mission_title") + " " + world.ID;
        lDeep.text = string.Empty + world.deepData;
        objAlreadyPlaying.gameObject.SetActive(false);
        
        bool isPreviousLevelCompleted = GC.game().isLevelPassed(world.ID - 1);
        // The first part has no earlier level, so an ID of 0 or below counts as if its predecessor
        // were passed.
        if(world.ID <= 0) isPreviousLevelCompleted = true;

        // We know what world part is, should we show it or does it unlocked.
        if (world.userMinLevel <= GC.game().getUserLevel() && isPreviousLevelCompleted)
        {
            objUnlocked.SetActive(true);
            objLocked.SetActive(false);
            buttonClicable.enabled = true;

            if (GC.game().isLevelPassed(world.ID))
            {
                objAlreadyDone.SetActive(true);
                backgroundSprite.color = Color.green;
            }
            else
            {
                objAlreadyDone.SetActive(false);
                backgroundSprite.color = Color.white;
            }
            SaveWorld saveWorld = PlayerController.world();
            if (saveWorld != null && saveWorld.worldPart == world.ID)
            {
                objAlreadyDone.SetActive(false);
                objAlreadyPlaying.gameObject.SetActive(true);
                objAlreadyPlaying.sprite2D = PlayerUILoader.loadPlayerSprite(saveWorld.diggerSettingsId);
            }
            else
            {
                objAlreadyPlaying.gameObject.SetActive(false);
            }

            numberOfGoals.text = string.Empty + world.availableGoals.Length;
            numberOfMinerals.text = string.Empty + world.getNonRepeatedAvailableMinerals().Count;
        }
        else
        {
            objLocked.SetActive(true);
            objUnlocked.SetActive(false);
            // The label shows one above userMinLevel, so a minimum of 4 reads as LVL 5.
            lLevel.text = "LVL " + (world.userMinLevel + 1);
            buttonClicable.enabled = false;
            UIUtils.setGradient(backgroundSprite, false, false);
        }
    }

    public override void onClickedButton()
    {
        // Locked parts have their DiggerButton disabled by refresh, so their clicks are dropped
        // here with no sound.
        if (!buttonClicable.enabled) return;

        FactorySound.factory().playChangeTab();
        notifyParentWithId();
    }
}
