namespace Game
{
    /// <summary>
    /// The map of the ship and station interior: walls, floors, ceilings, textures, waypoints and the routes between them
    /// </summary>
    static partial class Constant
    {
        public static readonly short[,] INTERIOR_GEOMETRY = new short[64, 64];
        public static readonly byte[,] INTERIOR_FLOORS = new byte[64, 64];
        public static readonly byte[,] INTERIOR_CEILINGS = new byte[64, 64];
        public static readonly byte[,] INTERIOR_TEXTURES = new byte[64, 64];
        public static readonly byte[,] INTERIOR_WAYPOINTS = new byte[40, 3];
        public static readonly int[,] INTERIOR_NAV_ROUTES = new int[40, 40];
        public static readonly int[,] SCRATCHED_WALL_WINDOWS = new int[0, 2];
        public static readonly int[,] SCRATCHED_DOORS = new int[0, 2];
        public static readonly int[,] SCRATCHED_CEILING_WINDOWS = new int[0, 2];
    }
}
