using UnityEngine;

/// <summary>
/// Prefab contents for the panels of the City jobs (see Prefabs).
/// </summary>
public static class CityPrefabs
{
    public static void Register()
    {
        Prefabs.GridItem<BtnChoosePlayerScript>(Prefabs.Of<PlayerListGUI>("Panels/City/DiggersUI"));
        Prefabs.GridItem<BtnUpgradeItemsScript>(Prefabs.Of<UpgradeItemsGUI>("Panels/UpgradeItemsUI"));
        Prefabs.GridItem<BtnUpgradeDiggerScript>((BuyUpgradeGUI)Prefabs.Of<PlayerCardGUI>("Panels/PlayerCardUI").tabs[1]);

        // The money panel: the free pack and the two diamond-priced packs, by their moneyPacks index.
        TORVOROButtonBaseScript[] packs = Prefabs.Of<MoneyGUI>("Panels/MoneyUI").moneyInsideUI.buttonsBuying;
        ((BtnDailyFreePackScript)packs[0]).moneyID = 0;
        ((BtnPacksScript)packs[1]).moneyID = 1;
        ((BtnPacksScript)packs[2]).moneyID = 2;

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
        gems.tabs = new TORVOROGuiPanelInterface[] { store };
    }
}
