/*
 * Plays a short fly-to-target animation for a found resource. playAnimation maps the id to a
 * sprite and an index into toGemAnimPos and endElemetAnimation, aims the position tween at that
 * target, and starts the tween, the mineral animation and the matching end animation.
 * stopAnimations halts all of them and hides the object.
 */
using UnityEngine;

public class GemsFoundAnimScript : MonoBehaviour
{

    public Animation[] endElemetAnimation;
    public Transform[] toGemAnimPos;

    int idForAnim = 0;

    public TweenPosition gemPositionAnim;
    public UnityEngine.Animation mineralAnimation;
    public UI2DSprite animaterSprite;

    /// <summary>
    /// Vertical offset added to the target's local y.
    /// </summary>
    float offsetY = 345f;



    public void playAnimation(GameIds idGame)
    {
        // Index 0 is diamonds, 1 pills, 2 coins and 3 wood, so both arrays need at least four
        // entries.
        idForAnim = 0;
        if (idGame == GameIds.Ico_Diamonds || idGame == GameIds.Ico_Diamonds2)
        {
            animaterSprite.sprite2D = GlobalSprites.factory().getDiamond();
            idForAnim = 0;
        }
        else if (idGame == GameIds.Ico_Pills || idGame == GameIds.Ico_Pills2)
        {
            animaterSprite.sprite2D = GlobalSprites.factory().getPills();
            idForAnim = 1;
        }
        else if (idGame == GameIds.Ico_Coins)
        {
            animaterSprite.sprite2D = GlobalSprites.factory().getMoney();
            idForAnim = 2;
        }
        else if (idGame == GameIds.Ico_Wood || idGame == GameIds.Ico_Wood2)
        {
            animaterSprite.sprite2D = GlobalSprites.factory().getWood();
            idForAnim = 3;
        }
        else
        {
            // Any other id hides the animation and logs an error.
            stopAnimations();
            TORVOROBaseAbstract.e("Wrong gameId for gems animation: " + idGame);
            return;
        }

        this.gameObject.SetActive(true);
        // For a target at local (100, 50), the tween ends at (120, 395).
        gemPositionAnim.to = new Vector3(toGemAnimPos[idForAnim].localPosition.x + 20f, toGemAnimPos[idForAnim].localPosition.y + offsetY, 0);
        gemPositionAnim.enabled = true;
        mineralAnimation.wrapMode = WrapMode.Once;
        mineralAnimation.enabled = true;


        // Resetting first makes the tween start from its beginning even if it ran before.
        gemPositionAnim.ResetToBeginning();
        gemPositionAnim.PlayForward();
        mineralAnimation.Play();
        endElemetAnimation[idForAnim].Play();
    }

    public void stopAnimations()
    {
        for (int index = 0; index < endElemetAnimation.Length; index++)
        {
            endElemetAnimation[index].Stop();
        }

        mineralAnimation.Stop();
        gemPositionAnim.ResetToBeginning();
        mineralAnimation.enabled = false;
        gemPositionAnim.enabled = false;
        this.gameObject.SetActive(false);
    }
}
