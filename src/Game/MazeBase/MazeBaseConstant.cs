/*
 * Shared compile-time settings for the maze game: entity codes, wall tile types, player sprite
 * frame numbers, map digging counts, tick intervals, game state codes, per-level tables, fog
 * ranges and 3D view scaling. Every member is static, so code reads the values through the class
 * name without an instance.
 */
namespace Game.MazeBase {
    class MazeBaseConstant {
        // Entities.
        public const byte ENT_POINTS = 0;
        public const byte ENT_BADDY = 1;
        public const byte ENT_KEY = 2;

        // Wall tiles.
        public const short TYPE_EXIT = 14;
        public const short TYPE_DOOR = 15;

        // Player frames.
        public const byte PLAYER_RIGHT = 32;
        public const byte PLAYER_RIGHT_LIFT = 36;
        public const byte PLAYER_LEFT = 34;
        public const byte PLAYER_LEFT_LIFT = 34;
        public const byte PLAYER_DAMAGED = 35;
        public const byte PLAYER_RIGHT_DOGGO = 33;
        public const byte PLAYER_RIGHT_DOGGO_LIFT = 39;
        public const byte PLAYER_LEFT_DOGGO = 37;
        public const byte PLAYER_LEFT_DOGGO_LIFT = 37;
        public const byte PLAYER_DAMAGED_DOGGO = 38;

        public const byte MAP_X_MOD = 5;
        public const byte MAP_Z_MOD = 2;

        public const int MAP_DIG_ITERATIONS = 1000;
        /// <summary>
        /// HALF_MAP_DIG_ITERATIONS is half of MAP_DIG_ITERATIONS (500 of 1000), so changing one
        /// means changing the other by hand.
        /// </summary>
        public const int HALF_MAP_DIG_ITERATIONS = 500;

        public const byte VIGNETTE_TIME = 25;

        /// <summary>
        /// The four state codes are distinct bytes 0 to 3, so a state value matches exactly one of
        /// them.
        /// </summary>
        public const byte STATE_MENU = 0;
        public const byte STATE_GAME = 1;
        public const byte STATE_WIN = 2;
        public const byte STATE_LOSE = 3;

        /// <summary>
        /// Both tables hold five entries, so indices 0 to 4 stay in range for either.
        /// </summary>
        public static readonly byte[] POINTS_PER_LEVEL = new byte[] { 4, 6, 8, 16, 1 };
        public static readonly short[] FLOOR_COLOURS = new short[] { 1, 2, 4, 5, 6 };

        public const int BADDY_WALK_SPEED = 1;

        public static short JEFFERIES_TUBE_CHANCE = 10;

        public const int MAZE_BASE_WALL_FOG_RANGE = -40;
        public const int MAZE_BASE_FLOOR_FOG_RANGE = 16;

        public const long ENTITY_THINK_TICK = 2000;
        public const long ENTITY_MOVE_TICK = 100;
        public const long BADDY_ATTACK_TICK = 1000;
        public const long PLAYER_ATTACK_TICK = 5;
        public const long INTERNAL_MOVE_INTERVAL = 10;
        public const long INTERNAL_TURN_INTERVAL = 10;

        /// <summary>
        /// DOUBLE_FOV and HALF_FOV are FOV doubled and halved (120 and 30 for 60), so all three
        /// must change together.
        /// </summary>
        public const double FOV = 60;
        public const double DOUBLE_FOV = 120;
        public const double HALF_FOV = 30;
        public const double HORIZONTAL_SCALE_3D = 108;
        public const double VERTICAL_SCALE_3D = 2;
    }
}
