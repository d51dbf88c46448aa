/// <summary>
/// Particle effect of a field (FieldParticleEmiterScript); plays and stops exactly like its base.
/// </summary>
public class StartStopParticleScript : TORVOROStartStopParticleScript
{
}
