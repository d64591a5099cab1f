/*
 * Damage kinds with constant cycle counts and amounts for poison, fire and slow; Poison is
 * implicitly 1, which leaves 2 unnamed.
 */
namespace DralaRio.Database {

	public enum DamageType {
		Default = 0,
		Poison,
		Fire = 3,
		Slow = 4,
		Explosion = 5
	}

	public struct DamageCycles {
		public const int POISON = 8;
		public const int FIRE = 3;
		public const int SLOW = 5;
	}

	public struct DamageValues {
		public const int POISON = 1;
		public const int FIRE = 2;
		public const int SLOW = 2;
	}
}
