/// <summary>
/// Particle spawn timing, with Once as 0 and so the default, and Continuous as 1.
/// </summary>
public enum ParticleSpawnType {
	Once = 0,
	Continuous = 1
}
