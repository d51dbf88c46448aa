/*
 * Pops up a grid of earned reward items with confetti and a delayed close button. Callers pass one
 * item or a list; its count sizes the grid, and OnUpdateButton copies each item's amount and icon
 * into its button and hides extra buttons. When the object is enabled, the items start hidden and
 * appear with the confetti after 100 ms, while the close button fades in after 500 ms and then
 * bounces. Closing through onSaveAndHide saves the player's game when the in-game UI exists,
 * otherwise the city config.
 */
using UnityEngine;
using System.Collections;

public class GlobalRewardAchieveGUI : TORVOROGridGuiPanelInterface
{
    public RapidStartStopParticleScript particleConfeti;
    public RapidShowScript btnCloseShow;
    /// <summary>
    /// Holds GlobalRewardItems entries; each onShowWith call replaces the list rather than adding
    /// to it.
    /// </summary>
    System.Collections.ArrayList itemsToShow = new System.Collections.ArrayList();

    public static GlobalRewardAchieveGUI create()
    {
        return TORVOROGuiPanelInterface.create<GlobalRewardAchieveGUI>("Panels/Game/GlobalRewardAchieveGUI", "GlobalRewardAchieveGUI");
    }

    public GlobalRewardAchieveGUI onShowWithItems(System.Collections.ArrayList items)
    {
        itemsToShow = items;
        return (GlobalRewardAchieveGUI)this.onShow();
    }

    public GlobalRewardAchieveGUI onShowWithItem(GlobalRewardItems item)
    {
        itemsToShow = new System.Collections.ArrayList();
        itemsToShow.Add(item);
        return (GlobalRewardAchieveGUI)this.onShow();

    }

    public override void onShowUpdate()
    {
        btnCloseShow.reset();
        btnCloseShow.gameObject.SetActive(false);
        this.createGridWith(itemsToShow.Count, false);
        this.updateGridToCount(itemsToShow.Count);
        this.updateGrid();
        this.updateCounters();
        particleConfeti.stopParticles();
    }

    void OnEnable()
    {
        this.playAnimation(inAnimationName);
        startPlayingAnimations(itemsToShow.Count);
        GC.get().refreshCounters();
        btnCloseShow.gameObject.SetActive(false);
        btnCloseShow.reset();
        // The 500 ms delay keeps the close button hidden until after the reward items appear at
        // 100 ms.
        TORVOROThread.onPostStart(this, 500, () =>
        {
            btnCloseShow.playFadeIn(() =>
            {
                btnCloseShow.gameObject.SetActive(true);
                btnCloseShow.playBouncing(new Vector3(1, 1, 1), new Vector3(0.9f, 0.9f, 1), 2f);
            });
        });
    }

    void startPlayingAnimations(int numberOfItems)
    {
        this.updateGridToCount(numberOfItems);
        this.updateGrid();
        // Items are hidden first so the delayed pass can reveal them all at once together with the
        // confetti.
        for (var i = 0; i < numberOfItems; i++)
        {
            GameObject item = getObjectAt(i);
            if (item != null)
            {
                item.SetActive(false);
            }
        }

        TORVOROThread.onPostStart(this, 100, () =>
        {
            particleConfeti.playParticles();
            for (var i = 0; i < numberOfItems; i++)
            {
                GameObject item = getObjectAt(i);
                if (item != null)
                {
                    item.SetActive(true);
                    item.GetComponent<GlobalRewardBtnScript>().showButton();
                }
            }
        });
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        var script = newButton.GetComponent<GlobalRewardBtnScript>();
        script.initAs(position, this);
        // New buttons start inactive; startPlayingAnimations reveals them.
        script.gameObject.SetActive(false);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        var script = updateButton.GetComponent<GlobalRewardBtnScript>();
        script.initAs(position, this);
        // Positions past the item count stay hidden, so a reused grid shows no rewards left over
        // from an earlier show.
        if (position < itemsToShow.Count)
        {
            var globalReward = ((GlobalRewardItems)itemsToShow[position]);
            script.attachValues(globalReward.toAdd, globalReward.icoToShow);
        }
        else
        {
            script.gameObject.SetActive(false);
        }
    }

    public void onSaveAndHide()
    {
        if (UIController.getUI() != null)
        {
            PlayerController.get().save(true);
        }
        else
        {
            GC.get().saveConfig();
        }

        this.onClickClose();
    }

    public override void onHide()
    {
        particleConfeti.stopParticles();
        base.onHide();
    }
}
