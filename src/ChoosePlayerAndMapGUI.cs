/*
 * Panel for choosing a world part, viewing its goals and minerals, picking a digger, and starting,
 * continuing or restarting a game. worldPart, worldType and playerID hold the selection, and
 * activePlayingPart marks the part of the loaded save when it belongs to the shown world. That
 * field decides whether Play and Change digger or Continue and Restart are shown. updateGoalsFor
 * is the central refresh: it stores worldPart, toggles buttons, checks that a digger is unlocked
 * and rebuilds the goal and mineral grids through updateAllGrids. Switching world goes through
 * updateActiveWorld, which reloads world data and resets to part 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChoosePlayerAndMapGUI : TORVOROGridGuiPanelInterface
{

	/// <summary>
	/// Stays -1 until the first updateGoalsFor, which clamps it to 0.
	/// </summary>
	private int worldPart = -1;
    private World worldType;
    private MapWorldType mapType;

	/// <summary>
	/// -1 means no digger chosen yet; onShowUpdate replaces it with the standard digger.
	/// </summary>
	private int playerID = -1;
    
    public UIScrollView mainScroll;
    public LevelPanelScript selectedDiggerPanel;

    public BtnWorldGoalsScript oneGoalObj;
    public UIGrid goalGridPanel;
    private List<GameObject> listOfGoals = new List<GameObject>();
    
    public BtnMineralScript oneMineralObj;
    public UIGrid mineralGridPanel;
    private List<GameObject> listOfMinerals = new List<GameObject>();
    /// <summary>
    /// Reassigned in updateAllGrids before the mineral grid callback reads it.
    /// </summary>
    private ArrayList availableMinerals;

    public UIScrollView mineralScroll;
    public UIScrollView goalScroll;

    public GameObject btnPlay;
    public GameObject btnContinue;
    public GameObject btnChangePlayer;
    public GameObject btnRestart;
    
    public GameObject availableDigger;
    public GameObject noDigger;

	/// <summary>
	/// -1 when no loaded save belongs to the shown world.
	/// </summary>
	private int activePlayingPart = -1;

	public static ChoosePlayerAndMapGUI create()
	{
		ChoosePlayerAndMapGUI gui = TORVOROGuiPanelInterface.create<ChoosePlayerAndMapGUI>("Panels/City/ChooseWorldPartUI", "ChooseWorldPartUI");
        gui.removeDelegatesOnHide = false;//test of global use this guy multipple times, we need to bring him back every time
        return gui;
	}
   
	public int getSelectedWorldPart(){
		return worldPart;
	}

	public int getSelectedWorld(){
        // Returns the world enum as its byte value.
        return (byte)worldType;
	}

	//called on show
	public override void onShowUpdate ()
	{
        // Set again on every show, since the digger and world pickers reopen this panel through
        // onShow.
        removeDelegatesOnHide = false;
		// One button is created per world data entry; OnCreateButton hides the ones whose data
		// isn't available.
		createGridWith (GUtils.getWorldDataSize(), true);
        if(playerID == -1){
            playerID = DiggerTypes.STANDARD;
        }

		// The part currently being played is taken from the loaded world, or -1 when another
		// world is shown; it stays -1 when no world is loaded.
		if (PlayerController.get () != null && PlayerController.world () != null) {
			activePlayingPart = PlayerController.world ().world == (byte)worldType ? PlayerController.world ().worldPart : -1;
		}
		// On the first show worldPart is -1, which updateGoalsFor clamps to part 0.
		updateGoalsFor (worldPart);
		updatePlayerData ();
        
        TORVOROBaseAbstract.d("WORLD: " + worldType + " MISS: " + worldPart);
    }

	/// <summary>
	/// Switches to the saved game's world, reloading data only if the world changed, selects the
	/// saved part, and lets onShowUpdate recompute activePlayingPart.
	/// </summary>
	public void showCurrentMapAsActive(){
		if (PlayerController.get () != null && PlayerController.world () != null) {
			World prevWorld = worldType;
			worldType = (World)PlayerController.world().world;
			updateActiveWorld(prevWorld);
			updateGoalsFor (PlayerController.world ().worldPart);
			onShowUpdate ();
		}
		updateGrid ();
	}

	public void showNextMapAsActive(){
		if (PlayerController.get () == null || PlayerController.world () == null) {
			return ;
		}
		activePlayingPart = PlayerController.world ().worldPart;
		// Selects the part after the saved one, e.g. saved part 2 selects part 3, which differs
		// from activePlayingPart, so Play is offered rather than Continue.
		updateGoalsFor (activePlayingPart + 1);
	}

	protected override void OnCreateButton(GameObject newButton, int position)
    {
        if (!GUtils.isAvailableWorldDataFor(position))
        {
            newButton.SetActive(false);
            return;
        }
        newButton.SetActive(true);

        BtnPartWorldScript button = newButton.GetComponent<BtnPartWorldScript>();
        button.initAs(position, this);
        button.setAsSelected(worldPart == position);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        if (!GUtils.isAvailableWorldDataFor(position))
        {
            updateButton.SetActive(false);
            return;
        }
        updateButton.SetActive(true);

        BtnPartWorldScript button = updateButton.GetComponent<BtnPartWorldScript>();
        button.refresh();
        button.setAsSelected(worldPart == position);
    }


    public override void onNotifyFromButton(int btnID, int actionID)
    {
        // The button id is the world part index; actionID is not used.
        updateGoalsFor(btnID);
    }
    
   
    
    
    private void updateGoalsFor(int setGoalsFor)
	{
		worldPart = setGoalsFor;
		// Only worldPart is clamped; the unclamped argument is still compared with
		// activePlayingPart below.
		if (worldPart < 0) {
			worldPart = 0;
		}

        bool diggerUnlockedState = false;
		// The part of the running save gets Continue and Restart, and its digger panel shows the
		// save's digger.
		if (activePlayingPart >= 0 && setGoalsFor == activePlayingPart) {
			btnPlay.SetActive (false);
			btnContinue.SetActive (true);
			btnChangePlayer.SetActive (false);
			btnRestart.SetActive (true);

			if (PlayerController.world () != null) {
				selectedDiggerPanel.showLevel (PlayerController.world (). diggerSettingsId);
                //check if this digger is awailable
                diggerUnlockedState = GC.digger(PlayerController.world().diggerSettingsId).isUnlocked();
            } else {
                // Without a loaded world, fall back to the standard digger when the chosen one is
                // locked.
                diggerUnlockedState = GC.digger(playerID).isUnlocked();
                if(diggerUnlockedState == false)
                {
                    diggerUnlockedState = GC.digger(DiggerTypes.STANDARD).isUnlocked();
                    playerID = DiggerTypes.STANDARD;
                }
            }
		} else {
			btnPlay.SetActive (true);
			btnContinue.SetActive (false);
			btnRestart.SetActive (false);
			btnChangePlayer.SetActive (true);

            diggerUnlockedState = GC.digger(playerID).isUnlocked();
            if(diggerUnlockedState == false)
            {
                diggerUnlockedState = GC.digger(DiggerTypes.STANDARD).isUnlocked();
                playerID = DiggerTypes.STANDARD;
            }

			// Refreshes the digger panel, since playerID may just have fallen back to the standard
			// digger.
			updatePlayerData ();
		}
        
        // If no usable digger is unlocked, Play and Continue are both hidden, so no game can start
        // from here.
        if(diggerUnlockedState)
        {
            availableDigger.SetActive(true);
            noDigger.SetActive(false);

        } else {
            availableDigger.SetActive(false);
            noDigger.SetActive(true);

            btnPlay.SetActive(false);
            btnContinue.SetActive(false);
        }

		mineralScroll.ResetPosition ();
		goalScroll.ResetPosition ();
		updateAllGrids ();
	}

	private void updateAllGrids()
	{
        //first update our main grid in case we changed world
        updateGrid();

        WorldData wd = GUtils.getWorldDataFor(worldPart);
        if (wd == null)
        {
            // Without world data for this part, the goal and mineral grids keep their previous
            // contents.
            return;
        }

		availableMinerals = wd.getNonRepeatedAvailableMinerals ();

        // Grids are first grown to the needed count, then each entry is initialised or hidden by
        // the callbacks below.
        TORVOROGridGuiPanelInterface.createGridWith(goalGridPanel, oneGoalObj.gameObject, ref listOfGoals, wd.availableGoals.Length);
        TORVOROGridGuiPanelInterface.createGridWith(mineralGridPanel, oneMineralObj.gameObject, ref listOfMinerals, availableMinerals.Count);
        
        //reposition others
        TORVOROGridGuiPanelInterface.updateGridToCount(goalGridPanel, ref listOfGoals, wd.availableGoals.Length, (updateButton, position)=>
        {
            if (wd.availableGoals.Length <= position)
            {
                updateButton.SetActive(false);
                return;
            }
            updateButton.SetActive(true);

            BtnWorldGoalsScript button = updateButton.GetComponent<BtnWorldGoalsScript>();
            button.initAs(position, this);
            string valueToSet = null;
            // Live progress is shown only for the part of the loaded save; other parts pass null.
            if (worldPart == activePlayingPart) {
                GoalData gd = wd.getGoalFor (position);
                if (gd.type == GameIds.Goal_Digger_Level) {
                    // Digger level goals display the stored value plus one, e.g. stored 0 shows
                    // "1".
                    valueToSet = "" + (PlayerController.world ().getGoalValueFor (gd.getGoalValueAsID ()) + 1);
                } else {
					valueToSet = "" + PlayerController.world ().getGoalValueFor (gd.getGoalValueAsID ());
                }
				if( gd.type == GameIds.Goal_Dig_Deep ){
					// Dig-deep goals add 1000 per part and override the value above, e.g. part 2
					// with stored 350 shows "2350".
					int depth = worldPart * 1000;
					valueToSet = "" + (PlayerController.world ().getGoalValueFor (gd.getGoalValueAsID ()) + depth);
				}
			} 
			button.updateActiveValue (valueToSet);
        });

        TORVOROGridGuiPanelInterface.updateGridToCount(mineralGridPanel, ref listOfMinerals, availableMinerals.Count, (updateButton, position)=>
        {
            if (availableMinerals.Count <= position)
            {
                updateButton.SetActive(false);
                return;
            }
            updateButton.SetActive(true);

            BtnMineralScript button = updateButton.GetComponent<BtnMineralScript>();
            button.initAs(position, this);
        });
    }

	private void updatePlayerData()
	{
		selectedDiggerPanel.showLevel (playerID);
	}

    public void onClickedLetsPlay()
    {
        // An existing save is only overwritten after the player confirms.
        if (TORVOROFilesUtils.ExistSave ("gameSave", "saves/")) {
            DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_start_new_game_when_we_have_old"), TORVOROLoc.Get("global_warning"),
            new DelegateOnDialogClicked((dialogId, dialog) =>{
                if(dialog == TORVORODialogButtonType.Yes){
                    GC.get().startNewGame(worldType, worldPart, mapType, playerID);
                }
            }));
        }else{
            GC.get().startNewGame(worldType, worldPart, mapType, playerID);
        }
    }

    public void onClickedRestartGame()
    {
        DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_start_new_game_when_we_have_old"), TORVOROLoc.Get("global_warning"),
        new DelegateOnDialogClicked((dialogId, dialog) =>{
            if(dialog == TORVORODialogButtonType.Yes){
                // The save is deleted and the world cleared first; activePlayingPart -1 then makes
                // updateGoalsFor show Play instead of Continue.
                TORVOROFilesUtils.DeleteSave ("gameSave", "saves/");
                PlayerController.get ().clearWorld();
				activePlayingPart = -1;
				btnPlay.SetActive (true);
				btnContinue.SetActive (false);
				btnRestart.SetActive (false);
				btnChangePlayer.SetActive (true);
				updateGoalsFor(worldPart);
				updateGrid();
            }
        }));
    }

    public void onClickedContinue()
    {
		GC.get().loadOurGame();
    }

	public void onClickedChangePlayer()
	{
		OurDiggerListUI diggerList = CitySC.get ().openOurDiggers ();
		// The digger list starts on the current playerID; Yes returns the new id as an int, and
		// any answer reopens this panel.
		diggerList.setAsWithReturn (playerID);

		diggerList.setDelegateWithReturn (new DelegateOnDialogClickedWithReturn ((dialogId, dialog, returnObj) =>{
			if(dialog == TORVORODialogButtonType.Yes){
				playerID = (int)returnObj;
			}
			onShow();
        }));

	}
	
	public void onClickedChangeWorld(){
        mainScroll.ResetPosition();
     
        // This panel is hidden while the world picker is open and reshown from its delegate.
        onHide();//hide me first
		WorldGUI.create().onShow().setDelegateWithReturn(
		  new DelegateOnDialogClickedWithReturn((dialogId, dialogReturnType, returnObj) => {
            //to prevent double press we have to use this trick
            World previousWorld = worldType;
		    if( dialogReturnType == TORVORODialogButtonType.Yes)
	        {
                // Index 0 selects ice, 1 cloud and 2 earth; any other value keeps the current
                // world.
                switch((int)returnObj)
                {
                    case 0: worldType = World.ice; break;
                    case 1: worldType = World.cloud; break;
                    case 2: worldType = World.earth; break;
                    default:                        
                        break;
                }
	        }
            onShow();
            // Passed the previous world, so data is reloaded only when the selection really
            // changed.
            updateActiveWorld(previousWorld);

            mainScroll.ResetPosition();
        }));
	}

	private void updateActiveWorld(World prevWorld){
        if(prevWorld == worldType) {
            //nothing to change - to prevent double click
            return;
        }
        
		// World data is reloaded before the grid is resized to the new world's part count and
		// selection resets to part 0.
		GC.get().reloadDataForNewWorld ((byte)worldType);
		updateGridToCount (GUtils.getWorldDataSize ());
		worldPart = 0;
		updateGoalsFor (worldPart);
		updatePlayerData ();
		updateAllGrids ();
        
        mainScroll.ResetPosition();
	}
}
