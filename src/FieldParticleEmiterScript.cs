/*
 * Controls a set of particle effects of which playParticles leaves at most one active. Each play
 * first stops and deactivates them all, then activates and starts the one at index i, with an
 * optional end callback.
 */
using UnityEngine;

public class FieldParticleEmiterScript : MonoBehaviour
{
    public StartStopParticleScript[] particles;

    private void Awake()
    {
        stopParticles();
    }
    public void playParticles(int i, OnEndParticleSystemDelegate del)
    {
        stopParticles();
        
		particles[i].gameObject.SetActive (true);
        particles[i].playParticles(del);
    }

	public void playParticles(int i)
	{
		stopParticles();

		particles[i].gameObject.SetActive (true);
		particles[i].playParticles(null);
	}

    public void stopParticles()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].stopParticles();
			particles[i].gameObject.SetActive (false);
        }
    }

	public void delayStopParticles()
	{		
		TORVOROSyncThread.onPostStart (200, delegate() {
			// Unity's overloaded equality makes this true if the component was destroyed before
			// the deferred call ran.
			if(this == null) {
				return;
			}
			stopParticles();
		}); 
 
	}
	
	public bool isParticleActive(int id)
	{
		return particles [id].isActiveAndEnabled;
	}
}
