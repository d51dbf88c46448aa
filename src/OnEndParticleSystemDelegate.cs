/// <summary>
/// Called when a particle effect or animation has finished.
/// </summary>
public delegate void OnEndParticleSystemDelegate();
