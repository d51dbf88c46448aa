/// <summary>
/// The particle starter of the newer prefabs: the same start/stop and end callback. Without any
/// particle system there is nothing to wait for, so the callback runs at once.
/// </summary>
public class RapidStartStopParticleScript : TORVOROStartStopParticleScript
{
    public new void playParticles(OnEndParticleSystemDelegate onEnd = null)
    {
        bool hasParticles = particles != null && particles.Length > 0;
        base.playParticles(hasParticles ? onEnd : null);
        if (!hasParticles && onEnd != null)
        {
            onEnd();
        }
    }
}
