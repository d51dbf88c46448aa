/*
 * Icon with a value label for a reward. The init methods optionally set the reward type, load its
 * sprite through create, and write the value as money or as plain text. The refresh methods change
 * only the label. A localized tooltip appears only when allowShowTooltip is set.
 */
using UnityEngine;

public class IcoRewardScript : MonoBehaviour 
{
	public GameIds icoValueType = GameIds.ActionBomb;

	private UI2DSprite icoSprite;
	public UILabel lValue;

	public bool allowShowTooltip;
	public string tooltipTextID = string.Empty;

	public void initAs(long value)
	{
		create();

		lValue.text = GUtils.formatMoney(value);
	}

	public void initAs(GameIds newType, long value)
	{
		icoValueType = newType;
		
		create();
		
		lValue.text = GUtils.formatMoney(value);
	}

	public void initAs(GameIds newType, ulong value)
	{
		icoValueType = newType;

		create();

		lValue.text = GUtils.formatMoney((long)value);
	}

	public void initAsText(string value)
	{
		create();

		lValue.text = value;
	}

	public void initAsText(GameIds newType, string value)
	{
		icoValueType = newType;

		create();

		lValue.text = value;
	}

	public void refreshAs(long value)
	{
		lValue.text = GUtils.formatMoney(value);
	}

	public void refreshAs(ulong value)
	{
		lValue.text = GUtils.formatMoney((long)value);
	}

	public void refreshAsText(string value)
	{
		lValue.text = value;
	}

	private void create()
	{
		if (icoSprite == null)
		{
			// The sprite component is fetched from this object once and then cached.
			icoSprite = GetComponent<UI2DSprite>();
		}

		// A negative type or a missing sprite factory leaves the current sprite unchanged.
		if (GlobalSprites.factory() == null || (int)icoValueType < 0)
		{
			return;
		}

		icoSprite.sprite2D = GlobalSprites.factory().rewardTypesToGlobalSprites((int)icoValueType);
	}

	public void onShowTooltip()
	{
		if (!allowShowTooltip)
		{
			return;
		}

		TORVOROToolTipInterface toolTip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
		toolTip.onShowAsTooltipStatic(TORVOROLocalization.Get(tooltipTextID));
	}
}
