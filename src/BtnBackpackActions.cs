/*
 * Shows one backpack action slot, identified by btnID, with the count and icon of the action the
 * player has put in that slot. Empty slots swap to the disabled sprites. A remove click is passed
 * to the parent with code 10.
 */
using UnityEngine;

public class BtnBackpackActions : TORVOROButtonBaseScript
{

	public UI2DSprite icoSprite;
	public UILabel tvCount;
	public GameObject activeSprites;
	public GameObject disableSprites;


	protected override void initButton()
	{
		if (PlayerController.get() == null) {
			return;
		}

		int count = PlayerController.get().getNumberOfActionsForActiveUserActionForPos(btnID);
		GameIds action = PlayerController.get().getActiveUserActionForPos(btnID);

		tvCount.text = "" + count;
		// A negative id gets no icon, but only ActionNone switches the slot to the disabled
		// sprites below.
		if ((int)action < 0 || action == GameIds.ActionNone) {
			icoSprite.sprite2D = null;
		} else {
			icoSprite.sprite2D = GlobalSprites.factory().getActionItem((int)action);
		}


		if(action != GameIds.ActionNone)
		 {
			activeSprites.SetActive(true);
			disableSprites.SetActive(false);
		} else {

			disableSprites.SetActive(true);
			activeSprites.SetActive(false);
		}

	}

	public void onClickedRemoveButton()
	{
		// The parent tells a remove (10) from other notifications by this code.
		notifyParentWithId (10);
	}

}
