/*
 * Starts the water tile's visual if an Animator is bound: it activates the water object and plays
 * the "Water" state from its start at a random speed between 0.8 and 1.2.
 */
using System;
using System.Collections;
using UnityEngine;

public class WaterComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if (mAnim == null)
        {
            return;
        }
        mainParent.water.SetActive(true);
        mAnim.enabled = true;

        mAnim.speed = UnityEngine.Random.Range(0.8f, 1.2f);
        mAnim.Play("Water", 0, 0);
    }
}
