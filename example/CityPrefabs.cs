using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the City jobs (see Prefabs).
/// </summary>
public static class CityPrefabs
{
    public static void Register()
    {
        // The city's badges, in the order its buttons index them (0 diamonds, 1 money).
        CityGUI city = Prefabs.Of<CityGUI>("Panels/City/CityUI");
        city.badges = new BadgeScript[6];
        for (int i = 0; i < city.badges.Length; i++)
        {
            city.badges[i] = Prefabs.Child<BadgeScript>(city, "badge" + i);
            city.badges[i].badgeType = (BadgeScript.BadgeType)i;
        }

        // A price (ValueScript) sits in a holder of its own, which its hide() and show() switch.
        BtnChoosePlayerScript digger = Prefabs.GridItem<BtnChoosePlayerScript>(Prefabs.Of<PlayerListGUI>("Panels/City/DiggersUI"));
        digger.valueUnlockDiamonds = Prefabs.Child<ValueScript>(digger, "diamonds/value");
        digger.valueMoneyCost = Prefabs.Child<ValueScript>(digger, "coins/value");
        Prefabs.GridItem<BtnUpgradeItemsScript>(Prefabs.Of<UpgradeItemsGUI>("Panels/UpgradeItemsUI"));
        PlayerCardGUI card = Prefabs.Of<PlayerCardGUI>("Panels/PlayerCardUI");
        Prefabs.GridItem<BtnUpgradeDiggerScript>((BuyUpgradeGUI)card.tabs[1]);
        DiggerStatsGUI stats = (DiggerStatsGUI)card.tabs[0];
        stats.updateCostDiamonds = Prefabs.Child<ValueScript>(stats, "diamonds/value");
        stats.updateCostPills = Prefabs.Child<ValueScript>(stats, "coins/value");
        UpdatePreviewDiggerGUI preview = Prefabs.Of<UpdatePreviewDiggerGUI>("Panels/UpdatePreviewDiggerUI");
        preview.valueMoney = Prefabs.Child<ValueScript>(preview, "coins/value");
        preview.valuePills = Prefabs.Child<ValueScript>(preview, "diamonds/value");

        DialogShowUpdatesDataGUI levelUp = Prefabs.Of<DialogShowUpdatesDataGUI>("Panels/DialogShowUpdatesDataGUI");
        levelUp.updatesObjects = new OneUpdateDataScript[] { Prefabs.Child<OneUpdateDataScript>(levelUp, "level"), Prefabs.Child<OneUpdateDataScript>(levelUp, "upgrades"), Prefabs.Child<OneUpdateDataScript>(levelUp, "max") };

        // The world dialog: a button per world (0 ice, 1 cloud, 2 earth), its play button inside objUnlocked.
        WorldGUI worlds = Prefabs.Of<WorldGUI>("Panels/City/WorldsUI");
        worlds.worlds = new BtnWorldScript[3];
        for (int i = 0; i < worlds.worlds.Length; i++)
        {
            worlds.worlds[i] = Prefabs.Child<BtnWorldScript>(worlds, ((World)i).ToString());
            Prefabs.Child<UIButton>(worlds.worlds[i].objUnlocked.transform, "play").onClick.Add(new EventDelegate(worlds.worlds[i], "onClickedPlay"));
        }

        // The gem shop's first tab is the shop version of DiamondsGUI (no timer): the store products.
        GemsGUI gems = Prefabs.Of<GemsGUI>("Panels/DiamondsMoneyUI");
        DiamondsGUI store = Prefabs.Child<DiamondsGUI>(gems, "diamonds");
        store.timerScript = null;
        store.timeLeftObj = null;
        BtnDiamondsScript pack = Prefabs.Child<BtnDiamondsScript>(store, "pack");
        pack.gemPackId = 0;
        BtnMultiPackScript multi = Prefabs.Child<BtnMultiPackScript>(store, "multi");
        multi.multiPackID = 0;
        store.buttonsBuying = new TORVOROButtonBaseScript[] { pack, Prefabs.Child<BtnCustomDiamondScript>(store, "mega"), multi };
        // Its second tab (pills) holds the money packs, as the money panel does.
        DiamondsGUI money = Prefabs.Child<DiamondsGUI>(gems, "money");
        Prefabs.MoneyPacks(money);
        gems.tabs = new TORVOROGuiPanelInterface[] { store, money };
    }
}
