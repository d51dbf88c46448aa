/*
 * Shows one unlocked action the player can pick into the backpack: its owned count, its icon, and
 * whether it can still be chosen. Here btnID is the action id itself, and refreshAs lets a list
 * reuse the button for another id.
 */
using System;
using UnityEngine;

public class BtnBackpackActionsChoose : TORVOROButtonBaseScript
{

	public UI2DSprite icoSprite;
	public UILabel tvCount;

	private DiggerButton btnInside;

	public override void onAwake ()
	{
		btnInside = GetComponent<DiggerButton> ();
	}


	protected override void initButton()
	{
		// Locked actions hide the whole button, so a list shows only unlocked ones.
		if(!GC.game().isUnlockedAction((GameIds)btnID))
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);


		// Counts and icons are looked up under btnID+200, not under btnID.
		int count = PlayerController.get ().getActionNumberForId ((GameIds)(btnID+200));

		tvCount.text = "" + count;
		icoSprite.sprite2D = GlobalSprites.factory().getActionItem (btnID+200);

		// An action already in a slot stays visible but disabled, so it can't be picked twice.
		if (PlayerController.get().isActionAlreadySelected((GameIds)btnID)) {
			btnInside.disableBtn ();
		} else {
			btnInside.enableBtn ();
		}
	}

	public override void refreshAs(int position)
	{
		btnID = position;
		initButton ();
	}

	public override void onClickedButton()
	{
		notifyParentWithId (-1);
	}

}
