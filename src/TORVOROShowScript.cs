using System;
using UnityEngine;

/// <summary>
/// Show effects of a widget: a fade-in that reports its end, and a scale bounce that repeats until
/// reset. The fade end is timed on the game host, so it also arrives for an object that is
/// inactive meanwhile (callers activate it in the callback).
/// </summary>
public class TORVOROShowScript : MonoBehaviour
{
    public float fadeInTime = 0.3f;

    private int fadeGeneration = 0;
    private bool isBouncing = false;
    private Vector3 bounceFrom;
    private Vector3 bounceTo;
    private float bounceTime;
    private float bouncePeriod;

    private void setAlpha(float alpha)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = alpha;
        }
    }

    /// <summary>
    /// Back to the start: any pending fade is dropped without its callback, the bounce stops and
    /// the scale returns to 1.
    /// </summary>
    public void reset()
    {
        fadeGeneration++;
        isBouncing = false;
        transform.localScale = Vector3.one;
    }

    public void playFadeIn(Action onDone)
    {
        fadeGeneration++;
        int generation = fadeGeneration;
        setAlpha(0f);
        TweenAlpha.Begin(gameObject, fadeInTime, 1f);
        TORVOROThread.onPostStart(TORVORO.instance(), (int)(fadeInTime * 1000), () =>
        {
            if (this == null || generation != fadeGeneration)
            {
                return;
            }
            setAlpha(1f);
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    /// <summary>
    /// Scales back and forth between from and to, one full swing every period seconds.
    /// </summary>
    public void playBouncing(Vector3 from, Vector3 to, float period)
    {
        bounceFrom = from;
        bounceTo = to;
        bouncePeriod = period;
        bounceTime = 0;
        isBouncing = true;
        transform.localScale = from;
    }

    void Update()
    {
        if (!isBouncing || bouncePeriod <= 0)
        {
            return;
        }
        bounceTime += Time.unscaledDeltaTime;
        float wave = (1f - Mathf.Cos(bounceTime / bouncePeriod * 2f * Mathf.PI)) * 0.5f;
        transform.localScale = Vector3.Lerp(bounceFrom, bounceTo, wave);
    }
}
