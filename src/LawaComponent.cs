/*
 * Starts the lava tile's visual if an Animator is bound: it activates the lawa object and plays
 * the "Lawa" state from its start at a random speed between 0.8 and 1.1.
 */
using System;
using System.Collections;
using UnityEngine;

public class LawaComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if (mAnim == null)
        {
            return;
        }
        mainParent.lawa.SetActive(true);
        mAnim.enabled = true;
        mAnim.speed = UnityEngine.Random.Range(0.8f, 1.1f);
        mAnim.Play("Lawa", 0, 0);
    }
}
