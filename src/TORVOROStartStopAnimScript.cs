/*
 * Plays or stops a set of Animators together. Awake stops them, and playAnimations sets each one's
 * speed and restarts the given state from its beginning on every layer.
 */
using UnityEngine;

public class TORVOROStartStopAnimScript : MonoBehaviour
{
    public Animator[] animators;

    void Awake()
    {
        stopAnimations();
    }

    public void playAnimations(string animationToPlay, float speedTime)
    {
        for (int i = 0; i < animators.Length; ++i)
        {
            animators[i].speed = speedTime;
            // Layer -1 and normalized time 0 restart the state from the start even if it is
            // already playing.
            animators[i].Play(animationToPlay, -1, 0.0f);
        }
    }

    public void stopAnimations()
    {
        for (int i = 0; i < animators.Length; ++i)
        {
            animators[i].StopPlayback();
        }
    }
}
