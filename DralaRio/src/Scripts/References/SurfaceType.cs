/*
 * Special surface codes kept apart from the environment database's own SurfaceType.
 */
namespace DralaRio {
	public enum SurfaceType {
		None = 0,
		Acid = 60,
		Flame_Burst = 70,
		Dark_Goo = 80,
		Point_250 = 90
	}
}
