/// <summary>
/// Particle effect the digger appears with when it is placed.
/// </summary>
public enum PlayerParticleTypes
{
    Teleport
}
