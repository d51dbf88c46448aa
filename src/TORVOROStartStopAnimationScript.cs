/*
 * Plays or stops a set of legacy Animation components together. Awake stops them, and
 * playAnimations sets the wrap mode and plays the clip, stopping any other clips on that
 * component.
 */
using UnityEngine;

public class TORVOROStartStopAnimationScript : MonoBehaviour
{
    public Animation[] animations;

    void Awake()
    {
        stopAnimations();
    }

    public void playAnimations(string animationToPlay, WrapMode wrapMode)
    {
        for (int i = 0; i < animations.Length; ++i)
        {
            animations[i].wrapMode = wrapMode;
            animations[i].Play(animationToPlay, PlayMode.StopAll);
        }
    }

    public void stopAnimations()
    {
        for (int i = 0; i < animations.Length; ++i)
        {
            animations[i].Stop();
        }
    }
}
