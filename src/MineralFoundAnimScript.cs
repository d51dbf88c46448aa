/*
 * Shows a found mineral flying toward the backpack. playAnimationMineral sets the mineral sprite,
 * aims the tween, and plays the tween, mineral and backpack animations. stopAnimationMineral stops
 * them all and hides the object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MineralFoundAnimScript : MonoBehaviour
{
    public Transform toMineralAnimPos;
    public TweenPosition mineralPositionAnim;
    public UnityEngine.Animation backpackAnimation;
    public UnityEngine.Animation mineralAnimation;
    public UI2DSprite mineralSprite;

    public void playAnimationMineral(long foundMineralID)
    {
        this.gameObject.SetActive(true);

        mineralSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral((int)foundMineralID);


        // The tween ends 45 units right of the target's local x, at a fixed height of 170.
        mineralPositionAnim.to = new Vector3(toMineralAnimPos.localPosition.x + 45f, 170f, 0);
        mineralPositionAnim.enabled = true;
        mineralAnimation.wrapMode = WrapMode.Once;
        mineralAnimation.enabled = true;


        mineralPositionAnim.ResetToBeginning();
        mineralPositionAnim.PlayForward();
        mineralAnimation.Play();
        backpackAnimation.Play();
    }


    public void stopAnimationMineral()
    {

        // Unity's equality reports a destroyed component as null, so stopping after destruction
        // returns here; any later exception is swallowed.
        if (this == null)
        {
            return;
        }
        try
        {
            backpackAnimation.Stop();
            mineralAnimation.Stop();
            mineralPositionAnim.ResetToBeginning();
            mineralAnimation.enabled = false;
            mineralPositionAnim.enabled = false;
            this.gameObject.SetActive(false);
        }
        catch (Exception)
        {
        }
    }
}
