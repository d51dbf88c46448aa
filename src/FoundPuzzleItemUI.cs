/*
 * Popup for a found puzzle item, created so it is destroyed when hidden. showAsUnlockNewPuzzle
 * fills the experience and diamond labels from data keys, using 0 when a key is missing. It then
 * shows the popup, refreshes the counters and returns itself.
 */
using UnityEngine;

public class FoundPuzzleItemUI : NewLevelPanelUI
{
	public UILabel lExpToAdd;
	public UI2DSprite puzzleSprite;

	public static FoundPuzzleItemUI createFoundPuzzle()
	{
		FoundPuzzleItemUI foundPuzzleItemUI = TORVOROGuiPanelInterface.create<FoundPuzzleItemUI>("Panels/FoundPuzzleItemUI", "FoundPuzzleItemUI");
		foundPuzzleItemUI.destroyOnHide = true;
		return foundPuzzleItemUI;
	}

	public FoundPuzzleItemUI showAsUnlockNewPuzzle()
	{
		lExpToAdd.text = "" + TORVORO.data().getInt("expPerFoundPuzzleItem", 0);
		lDiamondsToAdd.text = "" + TORVORO.data().getInt("diamondsPerFoundPuzzleItem", 0);
		onShow();
		showPopup();
		GC.get().refreshCounters();
		return this;
	}
}
