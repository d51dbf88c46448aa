/*
 * Static helpers for a Unity digging game: mineral and upgrade pricing from configuration values
 * read through TORVORO.data(), money formatting, currency checks and purchases, and the consumable
 * player actions (explosives, teleports, holders, shields, drill charges), plus water spreading
 * over the world grid. Currency and item changes go through changeValueFor. It adjusts GC.game()
 * counters, clamping them at zero, or hands other ids to the active world's PlayerController, then
 * refreshes the counters and saves the config. executeActionWithId checks an action's stock, gates
 * it with the player's checkIfPlayerMayDoAction and boss mode, runs the matching private use*
 * helper and consumes units through useActionForId. fibboMoney keeps a one-entry memo in static
 * fields shared by every caller.
 */
using UnityEngine;
using System;

public class GUtils
{
	/// <summary>
	/// Scales cost by a per-star percentage from the config array "diggerStartXFactor". The default
	/// 100 gives a factor of 1.0. Example: a percentage of 150 and cost 1000 give 1.5 * 1000 =
	/// 1500. The multiplication is done in float, and the cast truncates toward zero.
	/// </summary>
	public static long getRecountedValueDependsOnStars(int starCount, long cost)
	{
		//caollas percent * cost 
		float perc = TORVORO.data().getIArrayValue("diggerStartXFactor", starCount, 100) * 0.01f;
		float newCost = cost * perc;
		return (long)newCost;
	}
	

	/// <summary>
	/// Returns the mineral's world cost, reduced in steps as the player's stats for that mineral
	/// grow. The value never drops below 10% of the cost. Ids outside the enum range or the price
	/// table return 0 before any stats or cost lookup.
	/// </summary>
	public static ulong getMineralValueFor(int idMineral, int activeWorld)
	{
        // Ids outside the MineralType range, and ids that have no entry in GameData.mineralPrices, are
        // worth nothing.
        if(idMineral < 0 || idMineral > (int)MineralType.MineralPlant)
        {
            return 0;
        }

        // Minerals which are not exist
        if (idMineral >= GameData.mineralPrices.Length)
        {
            return 0;
        }

        // stats comes from GC.getStatsFor for this mineral in this world, and cost from GameData
        // for the same world and id.
        long stats = GC.getStatsFor((MineralType)idMineral, activeWorld);
		long cost = GameData.getMineralCostFor(activeWorld, idMineral);

		// Stats below the value read from "mineralOneTimeLostValueInPercent" keep the full,
		// unreduced cost.
		if(stats < TORVORO.data().getFloat("mineralOneTimeLostValueInPercent", 0))
		{
			return (ulong)cost;
		}

		// stats / need is long integer division, so only whole multiples count. Example: stats
		// 250, need 100, percent 5 gives 250 / 100 = 2, then 2 * 5 = 10, so 10% is lost. A need of
		// 0 makes this division throw DivideByZeroException.
		float oneTimeLessInRate = (int)(stats / TORVORO.data().getInt("mineralNeedToFindToLostValue", 0) * TORVORO.data().getFloat("mineralOneTimeLostValueInPercent", 0));

		//change it for x*inValue%
		oneTimeLessInRate = 100 - oneTimeLessInRate;
		// The floor keeps the remaining share at 10% or more. With a 95% loss, 100 - 95 = 5 is
		// raised to 10.
		if(oneTimeLessInRate < 10)
		{
			oneTimeLessInRate = 10;
		}
		//to get correct value
		oneTimeLessInRate = oneTimeLessInRate / 100;

		// Continuing the example: 100 - 10 = 90, 90 / 100 = 0.9, and a cost of 1000 gives 900.
		ulong newValue = (ulong) (cost * oneTimeLessInRate);
		return newValue;
	}

	/// <summary>
	/// Returns null and logs an error when the world list is missing or id is out of range, so
	/// callers must handle null.
	/// </summary>
	public static WorldData getWorldDataFor(int id)
	{
		if (GameData.worldPartArray == null || id < 0 || id >= GameData.worldPartArray.Count)
		{
			TORVOROBaseAbstract.e("GetWorldGoalsFor - world part is empty!");
			return null;
		}

		return GameData.worldPartArray[id];
	}

	/// <summary>
	/// Runs the same bounds check as getWorldDataFor but without logging, so callers can test an id
	/// before fetching it.
	/// </summary>
	public static bool isAvailableWorldDataFor(int id)
	{
		if (GameData.worldPartArray == null || id < 0 || id >= GameData.worldPartArray.Count)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns 0 with an error log when the world list has not been set.
	/// </summary>
	public static int getWorldDataSize()
	{
		if (GameData.worldPartArray == null)
		{
			TORVOROBaseAbstract.e("GetWorldGoalsFor - world part is empty!");
			return 0;
		}

		return GameData.worldPartArray.Count;
	}

	/// <summary>
	/// n = 0 returns startValue and n = 1 returns secValue. For larger n, secValue is grown n times
	/// by staged percentages. Example with the defaults: n = 2 gives 670 * 1.4 = 938, then 938 *
	/// 1.4 = 1313.2, returned as 1313. A negative n runs no growth steps and returns secValue.
	/// </summary>
	public static ulong fibboMoney(int n, ulong startValue = 450, ulong secValue = 670)
	{   
		if (n == 0) return startValue;
		if (n == 1) return secValue;
		
		// Memo of the last result. prevValue starts at 1 and 1 counts as unset, so nothing is
		// reused until a real value has been stored. Only the last n and secValue are kept;
		// startValue does not change the result for n >= 2.
		if (prevN == n && prevSecValue == secValue && prevValue != 1)
		{
			return prevValue;
		}
	
		// The growth is accumulated in float, so large results carry float rounding before the
		// final ulong cast.
		float prev = secValue;
		
		// The rate depends on the step index i: 40% for steps 0–3, 20% for 4–9, 13% for 10–29, 5%
		// for 30–49, 2% for 50–79, 0.5% for 80–119 and 0.05% after that.
		for (var i = 0; i <  n; i++)
		{
			if (i < 4)
			{
				prev += prev * 0.4f;
			}
			else if (i < 10)
			{
				prev += prev * 0.2f;
			}
			else if (i < 30)
			{
				prev += prev * 0.13f;
			}
			else if (i < 50)
			{
				prev += prev * 0.05f;
			}
			else if (i < 80)
			{
				prev += prev * 0.02f;
			}
			else if (i < 120)
			{	
				prev += prev * 0.005f;
			}
			else
			{ 
				prev += prev * 0.0005f;
			}
		}

		// updating test fm
		if (prev > 1000000f)
		{	
			if (prev < 10000000f)
			{
				prev = prev / 1000f * 1000f;
			}
			else if (prev < 10000000000)
			{
				prev = prev / 1000000f * 1000000f;
			}
		}
		
		// Stores the memo so a repeat call with the same n and secValue skips the loop. Any call
		// with n >= 2 replaces the stored entry.
		prevN = n;
		prevSecValue = secValue;
		prevValue = (ulong)prev;

		return (ulong)prev;
	}
	
	/// <summary>
	/// prevN, prevSecValue and prevValue are shared static state with no locking, and any call with
	/// n &gt;= 2 overwrites them.
	/// </summary>
	private static int prevN = -1;
	private static ulong prevSecValue = 0;
	private static ulong prevValue = 1;

	/// <summary>
	/// Returns itemPrice unchanged; 500 stays 500.
	/// </summary>
	public static long getRecountedUpdatePrice(long itemPrice)
	{		
		return itemPrice;
	}

	/// <summary>
	/// Returns mineralPrice unchanged.
	/// </summary>
	public static long getRecountedMineralPrice(long mineralPrice)
	{				
		return mineralPrice;
	}

	/// <summary>
	/// Labels are truncated, not rounded. Below 100,000 the raw digits are shown. Below 10,000,000
	/// it uses whole thousands (2,345,678 gives "2345K"). Below 10^10 it uses millions, below 10^13
	/// billions, and above that trillions. Negative values take the first branch and print as they
	/// are.
	/// </summary>
	public static string formatMoney(long value)
	{
		if (value < 100*1000)
		{
			return string.Empty + value;
		}
		else if (value < 10000*1000)
		{
			float newValue = value * 0.001f;
			return string.Format("{0}K", (long)newValue);
		}
		else if (value < 10000*1000* (long)1000)
		{
			float newValue = value * 1e-06f;
			return string.Format("{0}M", (long)newValue);
		}
		else if (value < 10000*1000* (long)1000* (long)1000)
		{
			float newValue = value * 1e-09f;
			return string.Format("{0}B", (long)newValue);
		}
		else
		{
			float newValue = value * 1e-12f;
			return string.Format("{0}T", (long)newValue);
		}

	}

	/// <summary>
	/// Below 1,000 the raw digits are shown, and below 1,000,000 whole thousands (45,678 gives
	/// "45K"). Larger values show millions with one decimal, so 3,400,000 gives "3.4M".
	/// </summary>
	public static string formatMoneyShort(long value)
	{
		if (value < 1000)
		{
			return string.Empty + value;
		}
		else if (value < 1000000)
		{
			float newValue = value * 0.001f;
			return string.Format("{0}K", (long)newValue);
		}
		else
		{
			float newValue = value * 1e-06f;
			
			// The "0.0" format follows the current culture, so the decimal separator can be a
			// comma.
			return string.Format("{0:0.0}M", newValue);
		}
	}

	/// <summary>
	/// Returns the digger's canUserUpgrade result for diggerID.
	/// </summary>
	public static bool canPlayerUpdateElements(int diggerID)
	{
		if (GC.digger(diggerID).canUserUpgrade() == false)
		{
			return false;
		}
		
		return true;
	}	

	/// <summary>
	/// These four checks use &gt;=, so holding exactly the cost counts as affordable.
	/// </summary>
	public static bool isAwailableForPlayerMoney(long costItem)
	{
		if (GC.game().money >= costItem)
		{
			return true;
		}
		return false;
	}
	
	public static bool isAwailableForPlayerWood(long costItem)
	{
		if (GC.game().wood >= costItem)
		{
			return true;
		}
		return false;
	}
	
	public static bool isAwailableForPlayerDiamonds(long diamondsNeed)
	{
		if (GC.game().diamonds >= diamondsNeed)
		{
			return true;
		}	
		return false;
	}
	
	public static bool isAwailableForPlayerPills(long cost)
	{
		if (GC.game().pills >= cost)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// When money is enough, the cost is deducted through changeValueFor and true is returned
	/// without calling onFinishBuying; the caller acts on the return value. Otherwise a click sound
	/// plays, the conversion dialog opens with the cost and callback, and false is returned.
	/// </summary>
	public static bool tryToBuyForMoney(long cost, DelegateOnFinishBuying onFinishBuying)
	{
		if (GC.game().money >= cost)
		{
			GUtils.changeValueFor(GameIds.Ico_Coins, -cost);
			return true;
		}
		
		FactorySound.factory().playClickButton();
		ConvertDialogUI.create().onShowAs(cost, onFinishBuying);
		
		return false;
	}
	
	public static bool tryToBuyForWoods(long cost, DelegateOnFinishBuying onFinishBuying)
	{
		if (GC.game().wood >= cost)
		{
			GUtils.changeValueFor(GameIds.Ico_Wood, -cost);
			return true;
		}
		FactorySound.factory().playClickButton();
		// Opens the gems screen on tab 1. Any button click in that dialog calls
		// onFinishBuying(false), whatever the button was.
		GemsGUI.create().onShow().openTab(1).setDelegate(new DelegateOnDialogClicked((dialogId, dialogReturnType) =>
		{
			onFinishBuying(false);
		}));
		
		return false;
	}
	
	public static bool tryToBuyForDiamonds(long cost, DelegateOnFinishBuying onFinishBuying)
	{
		if (GC.game().diamonds >= cost)
		{
			GUtils.changeValueFor(GameIds.Ico_Diamonds, -cost);
			return true;
		}
		FactorySound.factory().playClickButton();
		// Same flow as tryToBuyForWoods, but with diamonds and tab 0 of the gems screen.
		GemsGUI.create().onShow().openTab(0).setDelegate(new DelegateOnDialogClicked((dialogId, dialogReturnType) =>
		{
			onFinishBuying(false);
		}));
		
		return false;
	}
	
	public static bool tryToBuyForMoneyAndDiamonds(long costMoney, long costDiamonds, DelegateOnFinishBuying onFinishBuying)
	{
		// Both balances are checked before either is deducted, so neither currency is taken unless
		// both are enough.
		if (GC.game().money >= costMoney && GC.game().diamonds >= costDiamonds)
		{
			changeValueFor(GameIds.Ico_Coins, -costMoney);
			changeValueFor(GameIds.Ico_Diamonds, -costDiamonds);
			
			GC.get().refreshCounters();
			return true;
		}
		FactorySound.factory().playClickButton();
		ConvertDialogUI.create().onShowAs(costMoney, costDiamonds, onFinishBuying);

		return false;
	}
	
	/// <summary>
	/// Tiered price. Below 10 each unit costs 2 (5 gives 10). From 10 to below 50 it is 20 plus 4
	/// per unit over 10 (30 gives 100). From 50 to below 100 it is 60 plus 6 per unit over 50 (75
	/// gives 210). From 100 up every unit costs 12 (100 gives 1200). Fractions are truncated by the
	/// long casts.
	/// </summary>
	public static long recountFuelPrice(float needFuel)
	{
		long sum = 0;
		if(needFuel < 10)
		{
			sum = (long)(needFuel * 2);
			return sum;
		}
		
		if(needFuel < 50)
		{
			long fuelPrice = (long)((needFuel - 10) * 4);
			sum = fuelPrice + 20;
			return sum;
		}
		
		if(needFuel < 100)
		{
			long fuelPrice = (long)((needFuel - 50) * 6);
			sum = fuelPrice + 20 + 40;
			return sum;
		}

		sum = (long)(needFuel * 12);
		return sum;
	}

	/// <summary>
	/// Uses the same tiers and numbers as recountFuelPrice, so 30 gives 100 here as well.
	/// </summary>
	public static long recountLifePrice(float needFuel)
	{
		long sum = 0;
		if (needFuel < 10)
		{
			sum = (long)(needFuel * 2);
			return sum;
		}

		if (needFuel < 50)
		{
			long fuelPrice = (long)((needFuel - 10) * 4);
			sum = fuelPrice + 20;
			return sum;
		}

		if (needFuel < 100)
		{
			long fuelPrice = (long)((needFuel - 50) * 6);
			sum = fuelPrice + 20 + 40;
			return sum;
		}

		sum = (long)(needFuel * 12);
		return sum;
	}

	/// <summary>
	/// Coins, diamonds, pills and wood (each together with its IceWorld special id) change a
	/// GC.game() counter and are clamped at zero. With money 50 and amount -80, money ends at 0.
	/// Other ids, except experience, go to the active world's player.
	/// </summary>
	public static void changeValueFor(GameIds gameID, long amount)
	{
		if (gameID == GameIds.Ico_Coins || gameID == GameIds.Id_IceWorld_Mineral_Special_Coins)
		{
			GC.game().money += amount;
			if(GC.game().money < 0)
			{
				GC.game().money = 0;
			}
		}
		else if (gameID == GameIds.Ico_Diamonds || gameID == GameIds.Id_IceWorld_Mineral_Special_Treasure_1)
		{
			GC.game().diamonds += amount;
			if (GC.game().diamonds < 0)
			{
				GC.game().diamonds = 0;
			}
		}
		else if (gameID == GameIds.Ico_Pills || gameID == GameIds.Id_IceWorld_Mineral_Special_Treasure_2)
		{
			GC.game().pills += amount;
			if (GC.game().pills < 0)
			{
				GC.game().pills = 0;
			}
		}
		else if (gameID == GameIds.Ico_Wood || gameID == GameIds.Id_IceWorld_Mineral_Special_Treasure_3)
		{
			GC.game().wood += amount;
			if (GC.game().wood < 0)
			{
				GC.game().wood = 0;
			}
		}		
		else if (gameID == GameIds.Ico_Exp)
		{
			// Experience is cast to int and returns early, so counters are not refreshed and the
			// config is not saved for it.
			GC.game().increaseUserExperience((int)amount);
			return;
		}
		else
		{
			addToTheActiveWorldGame(gameID, amount);
		}

		// Every path that reaches here refreshes the counters and saves the config, so each change
		// is persisted at once.
		GC.get().refreshCounters();
		GC. get().saveConfig();
	}

	/// <summary>
	/// Applies an id to the live game session. Without a PlayerController or world it logs an error
	/// and drops the amount.
	/// </summary>
	private static void addToTheActiveWorldGame(GameIds gameID, long amount)
	{
		if (PlayerController.get() == null || PlayerController.world() == null)
		{
			TORVOROBaseAbstract.e("No active game for reward!!!");
			return;
		}

		// game id iteams - enums
		if (gameID >= GameIds.Id_NormalWorld_Mineral_Coal && gameID <= GameIds.Id_IceWorld_Mineral_Last)
		{
			// The range test depends on the GameIds enum order. Every id from
			// Id_NormalWorld_Mineral_Coal to Id_IceWorld_Mineral_Last is passed as an int to
			// removeMineralFor with the amount.
			PlayerController.get().removeMineralFor((int)gameID, (int)amount);
			return;
		}

		// action and other items
		switch(gameID)
		{
			case GameIds.Ico_Life:
				PlayerController.get().repairLifeBy(gameID, amount);
				break;
			case GameIds.Ico_Fuel:
				PlayerController.get().refilFuelBy(gameID, amount);
				break;
			default:
				// The amount is cast to short, so values beyond the short range do not survive
				// unchanged in an unchecked context.
				PlayerController.get().addActionNumberForId(gameID, (short)amount);
				break;
		}
	}

	/// <summary>
	/// Returns false when the player has none of the action, or when the action's gate or placement
	/// fails. Ids without a case in the switch, such as ActionLaser, fall through and return true
	/// without consuming anything.
	/// </summary>
	public static bool executeActionWithId(GameIds id)
	{
		int actionCount = PlayerController.get().getActionNumberForId(id);
		
		if (actionCount <= 0)
		{
			return false;
		}
		else
		{
			// Reset first, so lastUsedAction names an explosive only if one was used in this call.
			Player.lastUsedAction = GameIds.ActionNone;
			Player player = InGameController.getPlayer();

			bool canMakeAction = player.checkIfPlayerMayDoAction();

			switch (id)
			{
				case GameIds.ActionDynamite:
					// In boss mode the explosives skip both the canMakeAction gate and the blast.
					// They are still recorded in lastUsedAction and consumed.
					if (!BossCageController.isBossMode())
					{
						if (!canMakeAction)
						{
							return false;
						}

						FactorySound.factory().playBombDynamiteExplosion();
						GUtils.useDynamite(player, player.getPlayerFieldX(), player.getPlayerFieldY());
					}
					
					Player.lastUsedAction = GameIds.ActionDynamite;
					PlayerController.get().useActionForId(id);
					break;

				case GameIds.ActionBomb:
					if(!BossCageController.isBossMode())
					{
						if (!canMakeAction)
						{
							return false;
						}

						FactorySound.factory().playBombDynamiteExplosion();
						GUtils.useBomb(player, player.getPlayerFieldX(), player.getPlayerFieldY());
					}

					Player.lastUsedAction = GameIds.ActionBomb;
					PlayerController.get().useActionForId(id);
					break;

				case GameIds.ActionMegaBomb:
					if (!BossCageController.isBossMode())
					{
						if (!canMakeAction)
						{
							return false;
						}

						FactorySound.factory().playBombDynamiteExplosion();
						GUtils.useMegaBomb(player, player.getPlayerFieldX(), player.getPlayerFieldY());
					}

					Player.lastUsedAction = GameIds.ActionMegaBomb;
					PlayerController.get().useActionForId(id);
					break;

				case GameIds.ActionFuel:
				case GameIds.ActionHugeFuel:
					// Fuel and repair actions have no canMakeAction gate. They always consume one
					// unit and play a sound.
					PlayerController.get().refilFuelBy(id, -1);
					PlayerController.get().useActionForId(id );
					FactorySound.factory().playShopRefill();
					break;

				case GameIds.ActionRepairTools:
				case GameIds.ActionHugeRepairTools:
					PlayerController.get().repairLifeBy(id, -1);
					PlayerController.get().useActionForId(id);
					FactorySound.factory().playShopRepair();
					break;

				case GameIds.ActionTeleport:
					if (!canMakeAction)
					{
						return false;
					}

					// No useActionForId here: useTeleport consumes the action itself, and at
					// upgrade level 2 or more only when the dialog answer is Yes.
					useTeleport(player, player.getPlayerFieldX(), player.getPlayerFieldY());
					break;

				case GameIds.ActionStationTeleport:
					if (!canMakeAction)
					{
						return false;
					}

					// A station teleport is consumed only when the teleport was actually placed.
					// Each refusal has already shown its own dialog.
					if (useStationTeleport(player, player.getPlayerFieldX(), player.getPlayerFieldY()))
					{
						FactorySound.factory().playBuildTeleport();
						PlayerController.get().useActionForId(id);
						return true;
					}
						return false;
					
				case GameIds.ActionGoldenDrill:
					if (!canMakeAction)
					{
						return false;
					}

					useGoldenDrill();
					PlayerController.get().useActionForId(id);
					return true;

				case GameIds.ActionWoodenHoler:
					if (!canMakeAction)
					{
						return false;
					}

					if (useWoodenHolder(player.getPlayerFieldX(), player.getPlayerFieldY()))
					{
						FactorySound.factory().playBuildTeleport();
						
						int X = player.getPlayerFieldX();
						int Y = player.getPlayerFieldY();
						
						// Refreshes the three cells in row Y + 1 (X - 1 to X + 1) around the newly
						// placed holder.
						GameWorldHelper.updateActualStatus(X - 1, Y + 1);
						GameWorldHelper.updateActualStatus(X, Y + 1);
						GameWorldHelper.updateActualStatus(X + 1, Y + 1);
						
						PlayerController.get().useActionForId(id);
						return true;
					}

					return false;

				case GameIds.ActionArmorGas:
				case GameIds.ActionArmorIce:
				case GameIds.ActionArmorLawa:
				case GameIds.ActionArmorWater:
				case GameIds.ActionArmorExplosion:
				case GameIds.ActionArmorHit:
					if (!canMakeAction)
					{
						return false;
					}

					FactorySound.factory().playAddShield();
					useShield(id);
					PlayerController.get().useActionForId(id);
					return true;
			}

		}

		return true;
	}

	/// <summary>
	/// The number of charges comes from the player's level for Ico_Armor_Water: 2, plus 2 for each
	/// of levels 1 to 4, plus 4 more above level 4. Level 0 gives 2, level 3 gives 8 and level 5
	/// gives 14.
	/// </summary>
	private static void useGoldenDrill()
	{
		int lvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Armor_Water);
		int charges = 2;

		if (lvl > 0) charges += 2;
		if (lvl > 1) charges += 2;
		if (lvl > 2) charges += 2;
		if (lvl > 3) charges += 2;
		if (lvl > 4) charges += 4;
		
		FactorySound.factory().playAddShield();
		PlayerController.get().addAura(GameIds.ActionGoldenDrill, charges);
	}

	/// <summary>
	/// The level is read for the id 200 below shieldID. Strength is 5, then +10, +15, +20, +20 and
	/// +50 as that level rises, so level 0 gives 5, level 2 gives 30 and level 5 gives 120.
	/// </summary>
	private static void useShield(GameIds shieldID)
	{
		int shieldID_Level = PlayerController.get().getActionLevelFor(shieldID - 200);
		int strength = 5;

		if (shieldID_Level > 0) strength += 10;
		if (shieldID_Level > 1) strength += 15;
		if (shieldID_Level > 2) strength += 20;
		if (shieldID_Level > 3) strength += 20;
		if (shieldID_Level > 4) strength += 50;
		
		PlayerController.get().addAura(shieldID, strength);
	}

	/// <summary>
	/// Makes the player immortal and schedules the switch back through
	/// TORVOROSyncThread.onPostStart with 100.
	/// </summary>
	private static void userActionBombImmortality(Player player)
	{
		player.setAsImmortal(true);
		
		TORVOROSyncThread.onPostStart(100, delegate()
		{
			// Player has a transform, so it is a Unity object, and !player is true once it has
			// been destroyed. The callback then leaves it alone.
			if (!player)
			{
				return;
			}
	
			player.setAsImmortal(false);
		});
	}


	/// <summary>
	/// Hits a vertical line above and below the player's cell but never the cell itself. The reach
	/// is 1 cell, plus 1 for each level of Ico_Digging_Power up to 3, so level 0 hits ±1 and level
	/// 3 or more hits ±4.
	/// </summary>
	private static void useDynamite(Player player, int fieldX, int fieldY) 
    {
        int lvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Digging_Power);

		userActionBombImmortality(player);
		
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 1);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);

        if (lvl > 0)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 2);
		}
        if (lvl > 1)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 3);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 3);
		}
        
		if (lvl > 2)
		{
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 4);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 4);
		}
    }

    /// <summary>
    /// Uses the Ico_Digging_Consumption level. Level 0 hits the 4 direct neighbours. Level 1 adds
    /// the cells 2 away in a straight line, level 2 adds the 4 diagonal neighbours, level 3 adds
    /// the cells 3 away, and level 4 adds the (±2, ±2) corners. That makes 4, 8, 12, 16 and 20
    /// cells.
    /// </summary>
    private static void useBomb(Player player, int fieldX, int fieldY) 
    {
        int lvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Digging_Consumption);

		userActionBombImmortality(player);
		
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 1);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY);

		if (lvl > 0)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY);
		}

        if (lvl > 1)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 1);
        }
        
		if (lvl > 2)
		{
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 3, fieldY);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 3);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 3);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 3, fieldY);
        }
        
		if (lvl > 3)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY - 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY - 2);
        }
    }

    /// <summary>
    /// Uses the Ico_Engine_Consumption level. It always hits the 8 cells 1 and 2 away in a straight
    /// line. Level 1 adds the 4 diagonals, level 2 adds the 8 cells at (±2, ±1) and (±1, ±2), and
    /// level 3 adds the cells 3 away: 8, 12, 20 and 24 cells in all.
    /// </summary>
    private static void useMegaBomb(Player player, int fieldX, int fieldY) 
    {
        int lvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Engine_Consumption);

		userActionBombImmortality(player);
		
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 1);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY);

        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 2);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 2);
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY);

		if (lvl > 0)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 1);
        }

        if (lvl > 1)
        {
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 2, fieldY - 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY + 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 2, fieldY - 1);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY + 2);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 2);
        }
        
		if (lvl > 2)
		{
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 3, fieldY);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 3);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 3);
			GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 3, fieldY);
        }
    }
	
	
	/// <summary>
	/// Each refusal pauses the game and shows a one-button dialog whose callback resumes it. True
	/// is returned only when the world cell was turned into a teleport.
	/// </summary>
	private static bool useStationTeleport(Player player, int fieldX, int fieldY)
    {
        if (!PlayerController.world().checkIfWeCanBuildTeleport())
        {
            UIController.getUI().pauseGame();

            DialogUtils.showDialogYes(new DelegateOnDialogClicked(delegate (int dialogId, TORVORODialogButtonType dialog)
            {
                UIController.getUI().resumeGame();
            }), TORVOROLoc.Get("dialog_cant_build_more_teleports"));

            return false;
        }

        // The allowed count is 2 + 2 × the Ico_Capacity_Items level. At level 1, 4 teleports are
        // allowed, and building is refused once 4 exist.
        int teleportLvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Capacity_Items) * 2;
        int lvlNeedToBuild = teleportLvl + 2;
        int numberOfTeleports = PlayerController.world().getNumberOfBuildedTeleports();
		
        if (lvlNeedToBuild <= numberOfTeleports)
        {
        	UIController.getUI().pauseGame();

            DialogUtils.showDialogYes(new DelegateOnDialogClicked(delegate (int dialogId, TORVORODialogButtonType dialog)
            {
                UIController.getUI().resumeGame();
            }), TORVOROLoc.Get("dialog_cant_build_need_to_upgrade_teleports"));

            return false;
        }

        if (GameWorldHelper.getWorld(fieldX, fieldY) != MineralType.MineralEmpty)
        {
            UIController.getUI().pauseGame();

            DialogUtils.showDialogYes(new DelegateOnDialogClicked(delegate (int dialogId, TORVORODialogButtonType dialog)
            {
                UIController.getUI().resumeGame();
            }), TORVOROLoc.Get("dialog_cant_build_teleport_place_is_not_empty"));

            return false;
        }

        if (GameWorldHelper.updateWorld(MineralType.MineralTeleport, fieldX, fieldY))
        {
            // The world registry receives fieldX and the negated fieldY.
            PlayerController.world().buildTeleportIfCan(fieldX, -fieldY);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The behaviour depends on the Ico_Life_Max level. A negative level matches no branch and does
    /// nothing.
    /// </summary>
    private static void useTeleport(Player player, int fieldX, int fieldY)
    {
        int lvl = PlayerController.get().getActionLevelFor(GameIds.Ico_Life_Max);

        if (lvl == 0)
        {
		    PlayerController.get().useActionForId(GameIds.ActionTeleport);
            // Range(int, int) excludes its upper bound, so X is an integer from 5 to xSize - 1 and
            // Y is 1, 2 or 3.
            float X = UnityEngine.Random.Range(5, PlayerController.world().xSize);
            float Y = UnityEngine.Random.Range(1, 4);
            InGameController.get().teleportPlayerToCoordinates(X, Y);
            return;
        }

		if (lvl == 1)
        {
			PlayerController.world().checkIfWeCanBuildTeleport();
		    PlayerController.get().useActionForId(GameIds.ActionTeleport);
            // Moves the player to the base or teleport that getNearestBaseOrTeleport returns for
            // the current position.
            Vector3 pos = BaseControllerScript.getNearestBaseOrTeleport(player.transform.position);
            InGameController.get().teleportPlayerToCoordinates(pos.x, pos.y);
            return;
        }

        if (lvl >= 2)
        {
		    // At level 2 or more the game pauses for the teleport screen. The action is consumed
		    // only on Yes, and the game resumes for any answer.
		    UIController.getUI().pauseGame();

            TeleportGUI.create(new DelegateOnDialogClicked(delegate (int dialogId, TORVORODialogButtonType dialog)
            {
                if (dialog == TORVORODialogButtonType.Yes)
                {
                    PlayerController.get().useActionForId(GameIds.ActionTeleport);
                }

                UIController.getUI().resumeGame();
            })).onShow();
            return;
        }
    }

    /// <summary>
    /// Refuses a non-empty cell with a dialog, as useStationTeleport does. Otherwise it returns
    /// updateWorld's result for placing the holder.
    /// </summary>
    private static bool useWoodenHolder(int fieldX, int fieldY)
    {
        if (GameWorldHelper.getWorld(fieldX, fieldY) != MineralType.MineralEmpty)
        {
            UIController.getUI().pauseGame();

            DialogUtils.showDialogYes(new DelegateOnDialogClicked(delegate (int dialogId, TORVORODialogButtonType dialog)
            {
                UIController.getUI().resumeGame();
            }), TORVOROLoc.Get("dialog_cant_build_holder_place is not empty"));

            return false;
        }

        return GameWorldHelper.updateWorld(MineralType.MineralWoodHolder, fieldX, fieldY);
    }

    public static bool userCanDig(MineralType mineralType)
    {
		// A golden-drill charge is spent on every dig check while charges remain, even for
		// minerals that could be dug without one.
		int golden = PlayerController.get().getAura(GameIds.ActionGoldenDrill);
		if (golden > 0)
		{
			PlayerController.get().setAura(GameIds.ActionGoldenDrill, golden - 1);
			ConsoleUtils.onPlayText(TORVOROLoc.Get("console_used_golden_drill"), Color.white);

			// These hard minerals pass only when a charge was present. Any other mineral falls
			// through to the normal checks below, and the charge is still gone.
			if (mineralType == MineralType.MineralHardToDestroy_1 ||
					mineralType == MineralType.MineralHardToDestroy_2   ||
					mineralType == MineralType.MineralHardToDestroy_AlmostDestroyed_1 ||
					mineralType == MineralType.MineralHardToDestroy_AlmostDestroyed_2 ||
					mineralType == MineralType.MineralStone_0           ||
					mineralType == MineralType.MineralExplosionStone_0  ||
					mineralType == MineralType.MineralExplosionStone_1)
			{
				return true;
			}
		}

		// This range check depends on the order of the MineralType enum. Every mineral from
		// Sand up to Helium3 can be dug.
		if (mineralType >= MineralType.MineralSand && mineralType <= MineralType.MineralHelium3)
        {
			return true;
		}
		
        if (mineralType >= MineralType.MineralShop1 && mineralType <= MineralType.MineralShop4)
        {
			return true;
		}

		if ((mineralType == MineralType.MineralMine_0) || (mineralType == MineralType.MineralMine_1) || (mineralType == MineralType.MineralWater_0))
		{
			return true;
		}
        
		if (mineralType == MineralType.MineralGroundOnly)
        {
			return true;
		}

		return false;
    }

    /// <summary>
    /// Returns false for a null or dead player, and also for ids without a case. Explosives pass in
    /// boss mode whatever canMakeAction says. Fuel and repair always pass.
    /// </summary>
    public static bool canPlayerMakeAnAction(Player playerToCheck, GameIds item)
    {
        if (playerToCheck == null || playerToCheck.isPlayerDead())
        {
            return false;
        }

        bool canMakeAction = playerToCheck.checkIfPlayerMayDoAction();

        switch (item)
        {
            case GameIds.ActionDynamite:
            case GameIds.ActionBomb:
            case GameIds.ActionMegaBomb:
				if(!BossCageController.isBossMode() && !canMakeAction)
                {
                    return false;
                }
                return true;
                    
            case GameIds.ActionWoodenHoler:
            case GameIds.ActionMetalHolder:
            case GameIds.ActionTeleport:
            case GameIds.ActionStationTeleport:
                if (!canMakeAction)
                {
                    return false;
                }
                return true;

            case GameIds.ActionLaser:
            case GameIds.ActionGoldenDrill:
            case GameIds.ActionArmorGas:
            case GameIds.ActionArmorIce:
            case GameIds.ActionArmorLawa:
            case GameIds.ActionArmorWater:
            case GameIds.ActionArmorExplosion:
            case GameIds.ActionArmorHit:
                if (!canMakeAction)
                {
                    return false;
                }
                return true;
            
                
            case GameIds.ActionRepairTools:
            case GameIds.ActionHugeRepairTools:
            case GameIds.ActionFuel:
            case GameIds.ActionHugeFuel:
                return true;

            default:
                break;
        }
        return false;
    }


	/// <summary>
	/// Floods the cell and its left and right neighbours. Each one that becomes water spreads
	/// further through _updateFieldAfterWater.
	/// </summary>
	public static void updateFieldWater(int fieldX, int fieldY)
    {
    	_updateFieldAfterWater(fieldX, fieldY, 0);
		
		_updateFieldAfterWater(fieldX - 1, fieldY, 0);
		_updateFieldAfterWater(fieldX + 1, fieldY, 0);
    }

    /// <summary>
    /// The cell itself is converted without spreading. Spreading starts from row fieldY - 1 at the
    /// same column and at its left and right neighbours.
    /// </summary>
    public static void updateFieldHorizontallyWater(int fieldX, int fieldY)
    {
		updateFieldAfterWater(fieldX, fieldY);
		_updateFieldAfterWater(fieldX, fieldY - 1, 0);
		
		_updateFieldAfterWater(fieldX - 1, fieldY - 1, 0);
		_updateFieldAfterWater(fieldX + 1, fieldY - 1, 0);
    }

    /// <summary>
    /// The recursion stops at a cell that did not become water, or once lvl passes 4. A start at 0
    /// can therefore convert cells up to 5 steps away. It spreads left, right and to fieldY - 1,
    /// never to fieldY + 1. A cell already turned into water is no longer Empty, so a second visit
    /// stops there.
    /// </summary>
    private static void _updateFieldAfterWater(int fieldX, int fieldY, int lvl)
	{
		if (!updateFieldAfterWater(fieldX, fieldY))return;

		if (lvl > 4) return;
		
		lvl++;
		FactorySound.factory().playWaterHit();
		
		_updateFieldAfterWater(fieldX - 1, fieldY, lvl);
		_updateFieldAfterWater(fieldX + 1, fieldY, lvl);
		_updateFieldAfterWater(fieldX, fieldY - 1, lvl);
	}
	
    /// <summary>
    /// Returns true only when an Empty or Death cell became water, and only that case keeps
    /// spreading. Lava becomes stone and the Sand–Helium3 range becomes bare ground. Both return
    /// false, so water stops at them. Other types are left unchanged.
    /// </summary>
    private static bool updateFieldAfterWater(int fieldX, int fieldY)
    {
        MineralType fieldType = GameWorldHelper.getWorld(fieldX, fieldY);

		if (fieldType == MineralType.MineralEmpty || fieldType == MineralType.MineralDeath)
		{
		    GameWorldHelper.updateWorld(MineralType.MineralWater_0, fieldX, fieldY);
		    return true;
		}
		else if (fieldType == MineralType.MineralLawa_0 || fieldType == MineralType.MineralLawa_1)
		{
		    GameWorldHelper.updateWorld(MineralType.MineralStone_0, fieldX, fieldY);
        }
		else if (fieldType >= MineralType.MineralSand && fieldType <= MineralType.MineralHelium3)
		{
            GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, fieldX, fieldY);
        }
        
        return false;
    }

    /// <summary>
    /// Returns the length of the DiggerData level array that matches the upgrade, or 0 for any id
    /// not listed.
    /// </summary>
    public static int getMaxCountForUpgrade(GameIds updateID, DiggerData dd)
    {
        switch(updateID)
        {
            case GameIds.Ico_Digging_Power:
                return dd.level_digging_power.Length;
            case GameIds.Ico_Digging_Consumption:
                return dd.level_digging_consumption.Length;
            case GameIds.Ico_Digging_Speed:
                return dd.level_digging_speed.Length;
            case GameIds.Ico_Engine_Consumption:
                return dd.level_engine_consumption.Length;
            case GameIds.Ico_Engine_Fly_Speed:
                return dd.level_engine_fly_speed.Length;
            case GameIds.Ico_Engine_Drive_Speed:
                return dd.level_engine_drive_speed.Length;
            case GameIds.Ico_Fuel_Max:
                return dd.level_fuel.Length;
            case GameIds.Ico_Life_Max:
                return dd.level_life.Length;
            case GameIds.Ico_Capacity_Items:
                return dd.level_capacity_items.Length;
            case GameIds.Ico_Capacity_Minerals:
                return dd.level_capacity_minerals.Length;
            case GameIds.Ico_Other_Refresh_Time:
                return dd.level_other_refresh_time.Length;
            case GameIds.Ico_Armor_Gas:
                return dd.level_armor_gas.Length;
            case GameIds.Ico_Armor_Ice:
                return dd.level_armor_ice.Length;
            case GameIds.Ico_Armor_Water:
                return dd.level_armor_water.Length;
            case GameIds.Ico_Armor_Lawa:
                return dd.level_armor_lawa.Length;
            case GameIds.Ico_Armor_Explosion:
                return dd.level_armor_explosions.Length;
            case GameIds.Ico_Armor_Hit:
                return dd.level_armor_hit.Length;
            case GameIds.Ico_Better_Prices:
                return dd.level_lower_items_price.Length;
            case GameIds.Ico_Better_Mineral_Price:
                return dd.level_better_mieral_price.Length;
            case GameIds.Ico_Regeneration:
                return dd.level_regeneration.Length;
            case GameIds.Ico_Map_Range:
                return dd.level_map_range.Length;
            case GameIds.Ico_GPS_Range:
                return dd.level_gps_range.Length;
            default:
                return 0;
        }
    }



    /// <summary>
    /// Sets up one icon per level slot. Slots at index getMaxLevelFor - 1 or higher are hidden and
    /// skip the rest of the loop. Visible slots are selected below the player's level and disabled
    /// from the config cap onwards. Example: max 6 shows indices 0–4; with player level 2 and cap
    /// 3, slots 0–1 are selected and slots 3–4 are disabled.
    /// </summary>
    public static void showUserLevelsProgress(int diggerID, GameIds upgradeID, IcoOneLvlScript[] levelOne)
    {
        PlayerDiggerSettings dts = GC.digger(diggerID);
        int playerLevelForThisDigger = dts.getLevelFor(upgradeID);
        int curPlayerLevel = dts.getCurrentLevel();
        // The cap comes from "maxLevelOfUpdateDependsOnDiggerLevel" at the digger's current level.
        // It defaults to 99, which leaves every visible slot enabled.
        int maxLevelForDepends = TORVORO.data().getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", curPlayerLevel, 99);
        int maxLevelForThisDigger = dts.getMaxLevelFor(upgradeID) - 1;

		for (int i = 0; i < levelOne.Length; i++)
		{
            if (i >= maxLevelForThisDigger)
            {
                levelOne[i].gameObject.SetActive(false);
                continue;
            }
            else
            {
				
				levelOne[i].gameObject.SetActive(true);
			}



            if (i < playerLevelForThisDigger)
			{
				levelOne[i].refreshAndSelect(true);
            }
			else
			{
				levelOne[i].refreshAndSelect(false);
            }

            if (i < maxLevelForDepends)
			{
				levelOne[i].setAsDisabled(false);
            }
            else
            {
				levelOne[i].setAsDisabled(true);
			}
		}
	}
}
