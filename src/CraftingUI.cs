/*
 * Panel whose awake, show and button hooks are all empty, so it shows only what its prefab
 * contains.
 */
using UnityEngine;

public class CraftingUI : RapidPanel
{

    public override void onAwake(TORVOROData data)
    {

    }

    public override void onShowUpdate()
    {

    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {

    }
 

}
