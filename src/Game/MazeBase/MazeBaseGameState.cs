/*
 * Static fields give every user one shared copy of the maze game's running data, from state and
 * facing to score, health, keys, camera angle and 3D geometry; nothing here resets itself.
 */
namespace Game.MazeBase {
    class MazeBaseGameState {
        public static bool attacking;

        public static byte state;

        public static byte direction;
        public static byte swordPosition;
        public static byte playerFrame;

        public static short vignetteColour;
        public static short vignetteTicks;

        public static int level;

        public static int points;
        public static int health;
        public static int keys;
        public static int camAngle;
        public static int tileCount;

        public static Map3D geometry;
    }
}
