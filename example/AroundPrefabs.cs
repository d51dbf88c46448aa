using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the Around jobs (see Prefabs).
/// </summary>
public static class AroundPrefabs
{
    public static void Register()
    {
        PuzzleUI puzzle = (PuzzleUI)Prefabs.Of<GameUserUI>("Panels/Game/UserUI").tabs[2];
        puzzle.gridItem = Prefabs.Child<BtnSelectAnimal>(puzzle, "item").gameObject;
        DailyRewardGUI daily = Prefabs.Of<DailyRewardGUI>("Panels/DailyRewardGUI");
        daily.btnRewards = new DailyRewardButton[3];
        for (int i = 0; i < daily.btnRewards.Length; i++)
        {
            daily.btnRewards[i] = Prefabs.Child<DailyRewardButton>(daily, "card" + i);
            // The flip clip's event turns the card over and grants its reward.
            daily.btnRewards[i].GetComponent<Animator>().AddClipEvent("FlipAnim", "onFlipImage");
        }

        // The forge's one tab is crafting; missions and events are panels of their own.
        ForgeBuildingUI forge = Prefabs.Of<ForgeBuildingUI>("Panels/Game/ForgeBuildingUI");
        forge.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<CraftingUI>(forge, "crafting") };
        MissionsGUI missions = Prefabs.Of<MissionsGUI>("Panels/Game/MissionsUI");
        missions.gridItem = Prefabs.Child<BtnMissionsScript>(missions, "item").gameObject;
        EventsGUI events = Prefabs.Of<EventsGUI>("Panels/Game/EventsUI");
        BtnEventScript eventRow = Prefabs.Child<BtnEventScript>(events, "item");
        eventRow.rewards = new IcoValueScript[] { Prefabs.Child<IcoValueScript>(eventRow, "reward") };
        events.gridItem = eventRow.gameObject;

        // Settings: tab 0 the main settings, 1 feedback, 3 the developer panel (DeveloperUI reopens tab 3).
        SettingsGUI settings = Prefabs.Of<SettingsGUI>("Panels/SettingsUI");
        settings.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<SettingsMainGUI>(settings, "main"), Prefabs.Child<FeedbackGUI>(settings, "feedback"), null, Prefabs.Child<DeveloperUI>(settings, "developer") };
    }
}
