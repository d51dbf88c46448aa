/*
 * Shows the mineral at position btnID among the non-repeated minerals of the world part selected
 * in the parent ChoosePlayerAndMapGUI, and opens that mineral's tooltip when asked.
 */
using UnityEngine;

public class BtnMineralScript : TORVOROButtonBaseScript {
    
	public UI2DSprite icoSprite;

    protected override void initButton()
    {
        // parentUI must be a ChoosePlayerAndMapGUI or this cast throws; when no mineral exists at
        // btnID, both methods return without changing anything.
        ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI)parentUI;
        WorldData world = GUtils.getWorldDataFor(parent.getSelectedWorldPart());
        RandomizerSmallData data = world.getNonRepeatedMineralFor(btnID);
        if (data == null) return;
        icoSprite.sprite2D = FactorySprite.factory().getMineralSprite(data.isMineral, data.typeOfDataForMap, GC.get().worldID);
    }

    public override void onShowTooltip()
    {
        ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI)parentUI;
        WorldData world = GUtils.getWorldDataFor(parent.getSelectedWorldPart());
        RandomizerSmallData data = world.getNonRepeatedMineralFor(btnID);
        if (data == null) return;
        MineralsTooltip.showMineralTooltip((MineralType)(byte)data.typeOfDataForMap);
    }
}
