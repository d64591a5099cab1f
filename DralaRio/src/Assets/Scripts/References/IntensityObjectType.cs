/// <summary>
/// Intensity target kinds: Sprite 0, Object 1 and Particle 2, with Sprite as the default.
/// </summary>
public enum IntensityObjectType {
	Sprite = 0,
	Object,
	Particle
}
