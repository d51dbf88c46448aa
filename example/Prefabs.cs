using UnityEngine;

/// <summary>
/// The host's part of the prefabs: what their inspector holds where the game's code indexes it
/// (arrays of buttons, tabs, grid item templates). Each prefab is the blank placeholder that
/// Resources.Load gives for its path; this fills it in before the game instantiates it.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        PlayerCardGUI card = Of<PlayerCardGUI>("Panels/PlayerCardUI");
        card.tabs = new TORVOROGuiPanelInterface[] { Child<DiggerStatsGUI>(card, "stats"), Child<BuyUpgradeGUI>(card, "upgrades") };
        MoneyPacks(Of<MoneyGUI>("Panels/MoneyUI").moneyInsideUI);
        CityPrefabs.Register();
        RunPrefabs.Register();
        AroundPrefabs.Register();
        ShopPrefabs.Register();
    }

    public static T Of<T>(string path) where T : Component
    {
        return ((GameObject)Resources.Load(path, typeof(GameObject))).GetComponent<T>();
    }

    public static T Child<T>(Component parent, string name) where T : Component
    {
        return parent.transform.Find(name).gameObject.GetComponent<T>();
    }

    /// <summary>The money packs of a panel: the free pack and the two diamond-priced packs, by their moneyPacks index.</summary>
    public static void MoneyPacks(DiamondsGUI panel)
    {
        BtnDailyFreePackScript free = Child<BtnDailyFreePackScript>(panel, "free");
        free.moneyID = 0;
        BtnPacksScript pack1 = Child<BtnPacksScript>(panel, "pack1");
        pack1.moneyID = 1;
        BtnPacksScript pack2 = Child<BtnPacksScript>(panel, "pack2");
        pack2.moneyID = 2;
        panel.buttonsBuying = new TORVOROButtonBaseScript[] { free, pack1, pack2 };
    }

    /// <summary>A list panel's item template carries the panel's own button type.</summary>
    public static T GridItem<T>(TORVOROScrollGridGuiPanelInterface panel) where T : TORVOROButtonBaseScript
    {
        T item = Child<T>(panel, "item");
        panel.gridItem = item.gameObject;
        return item;
    }
}
