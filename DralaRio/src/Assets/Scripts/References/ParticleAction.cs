/// <summary>
/// Particle operations, explicitly numbered as Emission 0, Emit 1 and Play 2.
/// </summary>
public enum ParticleAction {
	Emission = 0,
	Emit = 1,
	Play = 2
}
