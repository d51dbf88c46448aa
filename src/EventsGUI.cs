/*
 * Events panel with a grid of five cells. refreshEvents shows the no-events label when there is no
 * internet connection. Otherwise it shows a progress icon and, after a delay of 2000, hides the
 * icon, shows the no-events label and shrinks the grid to zero.
 */
using UnityEngine;

public class EventsGUI : TORVOROGridGuiPanelInterface
{
	public UILabel lNoEvents;
	public GameObject progressBarIco;

	public override void onShowUpdate()
	{
		// Five cells are made no matter what event data exists.
		createGridWith(5, false);
		updateCounters();
	}

	private void refreshEvents()
	{
		if (!TORVOROConst.isInternetConnection) {
			lNoEvents.gameObject.SetActive(true);
			return;
		}
		progressBarIco.SetActive(true);
		lNoEvents.gameObject.SetActive(false);

		// The delayed callback always ends with an empty grid and the no-events label showing.
		TORVOROThread.onPostStart(this, 2000, delegate() {
			progressBarIco.SetActive(false);
			lNoEvents.gameObject.SetActive(true);
			updateGridToCount(0);
		});
	}

	protected override void OnCreateButton (GameObject newButton, int position){
		BtnEventScript eventButton = newButton.GetComponent<BtnEventScript>();
		eventButton.initAs(position, this);
	}

	protected override void OnUpdateButton (GameObject updateButton, int position){
		BtnEventScript eventButton = updateButton.GetComponent<BtnEventScript>();
		eventButton.refresh();
	}

	public override void onHide()
	{
		base.onHide();
	}
}
