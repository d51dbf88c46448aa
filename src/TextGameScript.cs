/*
 * Plays a label's fall animation with a given text and colour, stops it and hides the label, and
 * reports whether it is playing so a controller can find a free label.
 */
using UnityEngine;


/// <summary>
/// Used only for simple animation
/// </summary>
public class TextGameScript : MonoBehaviour
{

    private Animation fallAnimation;

    private UILabel lLabel;

    public void playAnimation(string text, Color color)
    {
        this.gameObject.SetActive(true);

        // The Animation and UILabel are looked up on first use and cached.
        if (fallAnimation == null)
        {
            fallAnimation = GetComponent<Animation>();
        }

        if (lLabel == null)
        {
            lLabel = GetComponent<UILabel>();
        }

        lLabel.text = text;
        lLabel.color = color;
        fallAnimation.Play();
    }

    public bool isPlaying()
    {
        // Reads the cached Animation, which playAnimation or stopAnimation fills in first.
        return fallAnimation.isPlaying;
    }

    public void stopAnimation()
    {
        if (fallAnimation == null)
        {
            fallAnimation = GetComponent<Animation>();
        }
        if (lLabel == null)
        {
            lLabel = GetComponent<UILabel>();
        }
        fallAnimation.Stop();
        this.gameObject.SetActive(false);
    }
}
