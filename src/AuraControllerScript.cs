/*
 * Keeps a grid of aura buttons in step with the player's aura counts. forceRecreate rebuilds the
 * id list from scratch; forceUpdate drops ids whose count fell to zero, and resizes the grid only
 * when the list length changed. The base grid calls OnCreateButton and OnUpdateButton for each
 * slot, and both hide slots past the end of the list.
 */
using UnityEngine;
using System.Collections;

public class AuraControllerScript : TORVOROGridGuiPanelInterface
{
	private ArrayList auraList = new ArrayList();
	private int lastArrayCount;

	protected override void OnCreateButton(GameObject newButton, int position)
	{
		BtnAuraScript script = newButton.GetComponent<BtnAuraScript>();
		if (auraList.Count <= position)
		{
			newButton.SetActive(false);
			return;
		}

		script.initAs((int)auraList[position], this);
		newButton.SetActive(true);
	}

	protected override void OnUpdateButton(GameObject updateButton, int position)
	{
		BtnAuraScript script = updateButton.GetComponent<BtnAuraScript>();

		if (auraList.Count <= position)
		{
			updateButton.SetActive(false);
			return;
		}
		updateButton.SetActive(true);
		
		script.refreshAs((int)auraList[position]);
	}
	
	// Aura
	public void forceRecreate()
	{
		createGridWith(1);
		if (auraList != null)
		{
			auraList.Clear();
		}

		auraList = new ArrayList();
				
		// Scans ids 200 through 249 and keeps, in id order, only those with a positive aura count.
		for (int i = 0; i < 50; i++)
		{
			int count = PlayerController.get().getAura((GameIds)(200 + i));
			if (count > 0)
			{
				auraList.Add((GameIds)(200 + i));
			}
		}

		createGridWith(auraList.Count);
		updateGridToCount(auraList.Count);
		updateGrid();
	}

	public void forceUpdate()
	{

		for (int i = 0; i < auraList.Count; i++)
		{
			GameIds id = (GameIds)auraList[i];
			
			if (PlayerController.get().getAura(id) <= 0)
			{
				auraList.RemoveAt(i);
				// Steps back so the element that RemoveAt shifted into slot i is still checked.
				i--;
			}
		}

		if (lastArrayCount != auraList.Count)
		{
			createGridWith(auraList.Count);
			updateGridToCount(auraList.Count);
		}

		updateGrid();
	
		lastArrayCount = auraList.Count;
	}
}
