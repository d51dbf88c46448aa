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

        // The forge's one tab is crafting.
        ForgeBuildingUI forge = Prefabs.Of<ForgeBuildingUI>("Panels/Game/ForgeBuildingUI");
        forge.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<CraftingUI>(forge, "crafting") };

        // Settings: tab 0 the main settings, 1 feedback, 3 the developer panel (DeveloperUI reopens tab 3).
        SettingsGUI settings = Prefabs.Of<SettingsGUI>("Panels/SettingsUI");
        settings.tabs = new TORVOROGuiPanelInterface[] { Prefabs.Child<SettingsMainGUI>(settings, "main"), Prefabs.Child<FeedbackGUI>(settings, "feedback"), null, Prefabs.Child<DeveloperUI>(settings, "developer") };
    }
}
