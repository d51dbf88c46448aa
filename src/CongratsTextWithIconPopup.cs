using UnityEngine;

/// <summary>
/// Congratulation popup of CongratsUI: an icon between a title and a bottom title, with stars and
/// an optional close button. The finish delegate runs when the stars end.
/// </summary>
public class CongratsTextWithIconPopup : MonoBehaviour
{
    public UI2DSprite icoSprite;
    public UILabel lTitle;
    public UILabel lBottomTitle;
    public GameObject btnClose;
    public TORVOROStartStopParticleScript particles;

    public void showPopup(Sprite spriteToShow, string bottomTitle, string title, OnEndParticleSystemDelegate finishDelegate)
    {
        showPopup(spriteToShow, bottomTitle, title, true, finishDelegate);
    }

    public void showPopup(Sprite spriteToShow, string bottomTitle, string title, bool withClose, OnEndParticleSystemDelegate finishDelegate)
    {
        gameObject.SetActive(true);

        icoSprite.sprite2D = spriteToShow;
        lTitle.text = title;
        lBottomTitle.text = bottomTitle;
        // Without the close button the popup waits to be hidden by its caller.
        btnClose.SetActive(withClose);

        particles.gameObject.SetActive(true);
        particles.playParticles(finishDelegate);
    }

    public void hidePopup()
    {
        particles.stopParticles();
        particles.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
