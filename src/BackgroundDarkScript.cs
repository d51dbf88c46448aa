/*
 * Fades a translucent black UISprite backdrop in each time its object is enabled, and resets the
 * fade when the object is disabled. setAsDark picks the target alpha: 0.2 for the light variant
 * and 0.45 otherwise. OnEnable then tweens the object's alpha from 0 up to that value over 0.6
 * seconds.
 */
using UnityEngine;

public class BackgroundDarkScript : MonoBehaviour
{
    public bool isLightColor;

    UISprite backgroundSprite;
    TweenAlpha tweenAlpha;
    Color backgroundDarkColor = new Color(0, 0, 0, 0.45f);
    Color backgroundLightColor = new Color(0, 0, 0, 0.2f);
    /// <summary>
    /// End value of the fade tween; setAsDark overwrites it before every fade.
    /// </summary>
    float startAlpha = 1; //for fade effects

    void OnEnable()
    {
        // Must run before the tween is configured so that tweenAlpha.to uses the alpha for the
        // current isLightColor.
        setAsDark();
        if (tweenAlpha == null)
        {
            // Created once and reused on later enables; the settings below overwrite whatever
            // Begin configured.
            tweenAlpha = TweenAlpha.Begin(gameObject, 1, 1, 0);
        }
        tweenAlpha.duration = 0.6f;
        tweenAlpha.from = 0;
        tweenAlpha.to = startAlpha;
        tweenAlpha.style = UITweener.Style.Once;
        // Keeps the fade running when the game's time scale is zero.
        tweenAlpha.ignoreTimeScale = true;
        tweenAlpha.method = UITweener.Method.EaseIn;
        tweenAlpha.PlayForward();
    }

    void OnDisable()
    {
        if (tweenAlpha != null)
        {
            tweenAlpha.StopAllCoroutines();
            // Puts alpha back at 0 so the next enable fades in from transparent.
            tweenAlpha.ResetToBeginning();
        }
    }

    void setAsDark()
    {
        // startAlpha is set before the sprite lookup, so the fade target is right even when no
        // UISprite is found and the method returns early.
        if(isLightColor == true)
        {
            startAlpha = backgroundLightColor.a;
        }
        else
        {
            startAlpha = backgroundDarkColor.a;
        }

        if (backgroundSprite == null)
        {
            backgroundSprite = GetComponent<UISprite>();
        }
        if (backgroundSprite == null)
        {
            return;
        }

        if (isLightColor == true)
        {
            backgroundSprite.color = backgroundLightColor;
            startAlpha = backgroundLightColor.a;
        }
        else
        {
            backgroundSprite.color = backgroundDarkColor;
            startAlpha = backgroundDarkColor.a;
        }
    }
}
