/*
 * Surface kinds with fixed codes, plus float constants for gravity and speed in each medium;
 * Gravity and Speed hold only consts, so they are read by type name, as Speed.WATER.
 */
namespace DralaRio.Database.Environment {

    /// <summary>
    /// Shares its name with DralaRio.SurfaceType; code inside this namespace resolves to this one
    /// first.
    /// </summary>
    public enum SurfaceType {
        None = 0,
        Stone = 1,
        Rock = 2,
        Gravel = 3,
        Metal = 4,
        Water = 5,
        Organic = 6,
        Wood = 7,
        Damage = 8,
        Dark_Liquid = 80,
        Impact_Test = 99
    }

    public struct Gravity {
        public const float WATER = 3F;
        public const float QUICKSAND = 3F;
        public const float OIL = 1F;
    }

    public struct Speed {
        public const float WATER = 3F;
        public const float WATERADDITIONALFORCE = 140F;
        public const float QUICKSAND = 2F;
        public const float OIL = 4F;
        public const float LADDER = 4F;
    }
}
