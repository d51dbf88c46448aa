// Stand-in for NGUI's UITweener (NGUI UI library, not rebuilt): an enabled tween advances its factor each
// Update (scaled or unscaled time) and applies it through OnUpdate; a finished Once tween disables itself,
// as in NGUI.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    private float mFactor;
    private float mDirection = 1f;
    private float mDelayLeft;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.delay = delay;
        comp.mDelayLeft = delay;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        mDelayLeft = delay;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        mDelayLeft = delay;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: f = 1f - Mathf.Cos(f * Mathf.PI * 0.5f); break;
            case Method.EaseOut: f = Mathf.Sin(f * Mathf.PI * 0.5f); break;
            case Method.EaseInOut: f = f - Mathf.Sin(f * Mathf.PI * 2f) / (Mathf.PI * 2f); break;
        }
        // NGUI passes the eased value through the tweener's animationCurve before OnUpdate; this
        // stub has no curve and hands the eased value straight on.
        OnUpdate(f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected virtual void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            return;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;
        bool finished = false;
        if (style == Style.Loop)
        {
            mFactor = mFactor > 1f ? mFactor - 1f : (mFactor < 0f ? mFactor + 1f : mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        else if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, finished);
        if (finished)
        {
            // NGUI then runs the tweener's onFinished delegates; this stub has no such list, so a
            // finished tween only disables itself.
            enabled = false;
        }
    }
}
