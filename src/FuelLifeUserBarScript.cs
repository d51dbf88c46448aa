/*
 * Refreshes the in-game HUD on each customUpdate. It shows the life and fuel bars and their
 * numbers, backpack and action capacity, depth, and the aura grid. normalUpdate returns early
 * until a player is found, then updates navigation and the auras. It blinks a bar's tween while
 * that bar is at or below 0.15.
 */
using UnityEngine;

public class FuelLifeUserBarScript : TORVOROCustomTimeRefreshScript 
{
	public UIProgressBar lifeBar;
	public UIProgressBar fuelBar;

	public UILabel tvDistance;
	public UILabel tvBackpack;
	public UILabel tvActions;

	public UILabel lLife;
	public UILabel lFuel;

	private Player player;

	public UITweener lifeAnim;
	public UITweener fuelAnim;

	private int worldOffset;

	private PlayerNavigationScript navScript;

	public AuraControllerScript auraController;

	private void Awake()
	{
		navScript = GetComponent<PlayerNavigationScript>();
		navScript.initPlayerNavigation();

		updateNumberPerSecond = 4;

		auraController.forceRecreate();
		normalUpdate();
	}

	private void Start()
	{
		// The depth label subtracts worldPart * 1000 from the player's row; for example, part 2 at
		// row 2150 shows 150.
		worldOffset = PlayerController.world().worldPart * 1000;

		auraController.forceRecreate();
		normalUpdate();
	}

	public override void customUpdate()
	{
		// Skips the refresh while time is nearly stopped (scale below 0.1) and the tutorial allows
		// camera movement.
		if (Time.timeScale < 0.1f && TutorialController.get ().allowMoveCamera)
		{
			return;
		}

		normalUpdate();
	}

	private void normalUpdate()
	{
		if (player == null)
		{
			if (GameSC.get() != null)
			{
				player = InGameController.getPlayer();
			}

			tvDistance.text = " - ";
			
			if (player == null)
			{
				return;
			}
		}

		navScript.updateNavigation(player);
		updateAuraList();

		lifeBar.value = PlayerController.get().getCurrentLifeValue();
		fuelBar.value = PlayerController.get().getCurrentFuelValue();

		// Values above 1 are truncated to whole numbers; 1 or less keep one decimal, so 0.46 shows
		// as "0.5".
		if (PlayerController.world().activeLife > 1)
		{
			lLife.text = "" + (int)PlayerController.world().activeLife;
		}else
		{
			lLife.text = string.Format ("{0:0.0}",PlayerController.world().activeLife);
		}


		if (PlayerController.world().activeFuel > 1)
		{
			lFuel.text = "" + (int)PlayerController.world().activeFuel;
		}else
		{
			lFuel.text = string.Format ("{0:0.0}",PlayerController.world().activeFuel);
		}

		tvBackpack.text = "" + PlayerController.get().getCurrentMineralCapacity() + "/" + PlayerController.get().getMaxMineralCapacity();
		
		tvActions.text = "" + PlayerController.get().getCurrentActionCapacity() + "/" + PlayerController.get().getMaxActionsCapacity();

		//Hide tweening
		if (lifeBar.value <= 0.15f)
		{
			// Checking isActiveAndEnabled first starts the tween once per drop below the
			// threshold, not on every refresh.
			if (!lifeAnim.isActiveAndEnabled)
			{
				lifeAnim.enabled = true;
				lifeAnim.PlayForward();
			}
		}else
		{
			if (lifeAnim.isActiveAndEnabled)
			{
				lifeAnim.enabled = false;
			}
		}

		if (fuelBar.value <= 0.15f)
		{
			if (!fuelAnim.isActiveAndEnabled)
			{
				fuelAnim.enabled = true;
				fuelAnim.PlayForward();
			}
		}else
		{
			if (fuelAnim.isActiveAndEnabled)
			{
				fuelAnim.enabled = false;
			}
		}

		tvDistance.text = "" + (player.getPlayerFieldY()-worldOffset);
	}

	private void updateAuraList()
	{
		// A flag from the player controller forces a full rebuild; otherwise only vanished auras
		// are removed.
		if (PlayerController.get().isNeedUpdateAuraAndSetAsFalse())
		{
			auraController.forceRecreate();
			return;
		}

		auraController.forceUpdate();
	}
}
