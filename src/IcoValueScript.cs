using UnityEngine;

/// <summary>
/// A ValueScript with an optional tooltip. When allowed, it shows the localized text for
/// tooltipTextID, or, if that id is null or empty, text derived from the icon's value type.
/// </summary>
public class IcoValueScript : ValueScript 
{
	public bool allowShowTooltip;
	public string tooltipTextID = string.Empty;

	public void onShowTooltip()
	{
		if (!allowShowTooltip)
		{
			return;
		}

		TORVOROToolTipInterface toolTip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
		string info = string.Empty;

		if (tooltipTextID == null || tooltipTextID.Length == 0)
		{
			info = TextsUtils.showIcoValueScriptText(icoValueType);
		}else{
			info = TORVOROLocalization.Get(tooltipTextID);
		}
		toolTip.onShowAsTooltipStatic(info);
	}

}
