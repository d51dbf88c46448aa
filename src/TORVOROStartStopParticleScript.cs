/*
 * Plays a set of particle systems and reports when they end. Update runs only while a delegate is
 * stored. As soon as any system is no longer alive it calls the delegate once, stops all systems
 * and clears the delegate.
 */
using UnityEngine;

public class TORVOROStartStopParticleScript : MonoBehaviour
{
    public ParticleSystem[] particles;
    private OnEndParticleSystemDelegate endDelegate = null;
    
    void Awake()
    {
        stopParticles();
    }

    public void playParticles(OnEndParticleSystemDelegate del)
    {
        // Replaces any pending delegate, so only the latest caller is notified.
        endDelegate = del;
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Play();
        }
    }

    public void stopParticles()
    {
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Stop();
        }
    }

    void Update()
    {
        if (endDelegate == null)
        {
            return;
        }

        for (int i = 0; i < particles.Length; ++i)
        {
            // The first system found not alive ends the whole group, even if others are still
            // emitting.
            if (particles[i].IsAlive() == false)
            {
                if (endDelegate != null)
                {
                    endDelegate();
                }
                stopParticles();
                endDelegate = null;
                break;
            }
        }

    }
}
