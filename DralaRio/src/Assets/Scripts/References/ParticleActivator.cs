/// <summary>
/// Particle activation sources, with Default as 0 and Trigger as 1.
/// </summary>
public enum ParticleActivator {
	Default = 0,
	Trigger = 1
}
