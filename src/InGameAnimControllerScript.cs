/*
 * Queues console text and plays treasure pop-ups on pooled UI slots. playTextAnim pushes text with
 * a colour onto a stack, and each customUpdate pops one entry and plays it on the first label that
 * is not playing. The mineral, gem and treasure methods each start the first treasure slot that is
 * not active. Awake sets the update rate and resets, which stops every label and slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one console line and its colour while it waits on the stack.
/// </summary>
public class TextWithColorObject : UnityEngine.Object
{
    public string textToShow;
    public Color textColor = Color.white;

    public TextWithColorObject(string text, Color color)
    {
        this.textToShow = text;
        this.textColor = color;
    }
}

/// <summary>
/// Will control all ingame animation like: console, treasures, gems, minerals
/// </summary>
public class InGameAnimControllerScript: TORVOROCustomRealTimeRefreshScript
{
    public TextGameScript[] labelConsoleAnim;
    public FoundTreasureScript[] treasureAnim;

    /// <summary>
    /// A Stack, so the most recently pushed text plays first.
    /// </summary>
    private Stack textToShow = new Stack();

    void Awake()
    {
        // Sets the rate field read by the base class that calls customUpdate.
        updateNumberPerSecond = 3f;
        reset();
    }

    public void reset()
    {
        stopAnimations();
        stopLabels();
    }
    #region OVERRIDES
    public override void customUpdate()
    {
        //adding text to console
        if (textToShow.Count <= 0)
        {
            return;
        }
        // The entry is popped before a free label is searched for, so when all labels are busy it
        // is dropped.
        playTextAnimFromStack((TextWithColorObject)(textToShow.Pop()));

    }
    #endregion
    private void stopLabels()
    {
        for (int index = 0; index < labelConsoleAnim.Length; index++)
        {
            labelConsoleAnim[index].stopAnimation();
        }
    }

    private void playTextAnimFromStack(TextWithColorObject objectData)
    {
        for (int index = 0; index < labelConsoleAnim.Length; index++)
        {
            if (!labelConsoleAnim[index].isPlaying())
            {
                labelConsoleAnim[index].playAnimation(objectData.textToShow, objectData.textColor);
                return;
            }
        }
    }

    public void playTextAnim(string text, Color color)
    {
        // Text sent while time is scaled below 0.1 is ignored rather than queued.
        if (Time.timeScale < 0.1f)
        {
            return;
        }

        textToShow.Push(new TextWithColorObject(text, color));       
    }

    public void clearAll()
    {
        // Replacing the stack drops all pending text, while labels already playing carry on.
        textToShow = new Stack();
    }

    private void stopAnimations()
    {
        for (int index = 0; index < treasureAnim.Length; index++)
        {
            treasureAnim[index].stopAnimations();
            // Deactivating the slot is what lets the play methods see it as free again, since they
            // test isActiveAndEnabled.
            treasureAnim[index].gameObject.SetActive(false); //IMPORTANT
        }
    }

    public void playMineralAnim(long mineralID)
    {
        for (int index = 0; index < treasureAnim.Length; index++)
        {
            // The mineral id keeps only its low byte before it becomes a MineralType, so 258
            // becomes 2.
            if (!treasureAnim[index].isActiveAndEnabled)
            {
                //byte convert to MineralType
                treasureAnim[index].playAnimationMineral((MineralType)((byte)mineralID), TORVOROLoc.Get("console_found_mineral"));
                return;
            }
        }
    }

    public void playGemsAnim(GameIds gemID)
    {
        for (int index = 0; index < treasureAnim.Length; index++)
        {
            if (!treasureAnim[index].isActiveAndEnabled)
            {
                // Once a free slot is found, an id that is not a diamond, wood or pill id returns
                // without playing anything.
                if (gemID == GameIds.Ico_Diamonds || gemID == GameIds.Ico_Diamonds2)
                {
                    treasureAnim[index].playAnimationSpecial(MineralType.Mineral_Special_Treasure_1, TORVOROLoc.Get("console_found_gems"));
                }
                else if (gemID == GameIds.Ico_Wood || gemID == GameIds.Ico_Wood2)
                {
                    treasureAnim[index].playAnimationSpecial(MineralType.Mineral_Special_Treasure_3, TORVOROLoc.Get("console_found_wood"));
                }
                else if (gemID == GameIds.Ico_Pills || gemID == GameIds.Ico_Pills2)
                {
                    treasureAnim[index].playAnimationSpecial(MineralType.Mineral_Special_Treasure_2, TORVOROLoc.Get("console_found_pills"));
                }

                return;
            }
        }
    }

    public void playTreasureAnim(MineralType treasureType)
    {
        for (int index = 0; index < treasureAnim.Length; index++)
        {
            if (!treasureAnim[index].isActiveAndEnabled)
            {
                // Each play method does nothing when every slot is already active.
                treasureAnim[index].playAnimationTreasure(treasureType, TORVOROLoc.Get("console_found_treasure"));
                return;
            }
        }
    }

}
