/*
 * Builds a tooltip that describes one mineral: its sprite, its name, its value with a currency
 * icon, and the current world name. showMineralTooltip creates the tooltip from a prefab and fills
 * it through showForMineral, which then shows it. The three special treasures show their own
 * currency at a value of 1. Other minerals reveal their name and coin value only after the world's
 * achievement for that mineral is unlocked, and show as unknown until then.
 */
using System;
using UnityEngine;


public class MineralsTooltip : TORVOROToolTipInterface
{
	public UI2DSprite mineralSprite;

	public UI2DSprite valueSprite;

	public UILabel lName;
	public UILabel lPrice;
	public UILabel lDeep;

	public UILabel lWorld;


	public static MineralsTooltip showMineralTooltip(MineralType minType)
	{
		// Creates a new tooltip view from the prefab on each call, then fills it before returning
		// it.
		MineralsTooltip tooltip = TORVORODialog.CreateViewAsTooltip<MineralsTooltip> ("Prefab/tooltipForMinerals");
		tooltip.showForMineral (minType);
		return tooltip;
	}

	public void showForMineral(MineralType minType)
	{
		// Ids of 31 and above count as non-basic for the fallback sprite lookup.
		bool isBasicMin = (byte)minType >= 31 ? false : true;
		if(FactoryWorldEarthSprite.factory() != null)
		{
			// The world sprite factory is used when it exists. Otherwise the general factory picks
			// the sprite by basic flag, id and world.
			mineralSprite.sprite2D = FactoryWorldEarthSprite.factory ().getMineral ((byte)minType);
		}
		else {
			mineralSprite.sprite2D = FactorySprite.factory ().getMineralSprite (isBasicMin, (byte)minType, GC.get().worldID);
		}

		if(minType == MineralType.Mineral_Special_Treasure_1)
		{
			lName.text = TORVOROLoc.Get ("global_diamond");
			valueSprite.sprite2D = GlobalSprites.factory ().getDiamond();
			lPrice.text = "1";
			lDeep.text = " - ";
		}
		else if(minType == MineralType.Mineral_Special_Treasure_3)
		{
			lName.text = TORVOROLoc.Get("global_wood");
			valueSprite.sprite2D = GlobalSprites.factory ().getWood();
			lPrice.text = "1";
			lDeep.text = " - ";
		}
		else if(minType == MineralType.Mineral_Special_Treasure_2)
		{
			lName.text = TORVOROLoc.Get ("global_pills");
			valueSprite.sprite2D = GlobalSprites.factory ().getPills ();
			lPrice.text = "1";
			lDeep.text = " - ";
		}
		else if(AchievementsUtils.isAchievementUnlocked(GC.get().worldID,minType))
		{
			valueSprite.sprite2D = GlobalSprites.factory().getMoney();
			lName.text = TextsUtils.getMineralName (((byte)minType),GC.get().worldID);
			lPrice.text = "" + GUtils.getMineralValueFor (((byte)minType),GC.get().worldID);
			lDeep.text = " - ";
		}
		else
		{
			lName.text = TORVOROLoc.Get ("global_unknown").ToUpper();
			lPrice.text = " - ";
			lDeep.text = " - ";
			valueSprite.sprite2D = GlobalSprites.factory().getMoney();
		}

		lWorld.text = TORVOROLoc.Get ("worldsui_world_" + GC.get().worldID);

		onShow ();
	}
}
