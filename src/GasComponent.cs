/*
 * Starts the gas tile's visual if an Animator is bound: it activates the gas object and plays the
 * "Gas" state from its start at a random speed between 0.8 and 1.1.
 */
using System;
using System.Collections;
using UnityEngine;

public class GasComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        if (mAnim == null)
        {
            return;
        }
        mainParent.gas.SetActive(true);
        mAnim.enabled = true;
        mAnim.speed = UnityEngine.Random.Range(0.8f, 1.1f);
        mAnim.Play("Gas", 0, 0);
    }
}
