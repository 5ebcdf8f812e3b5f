/*
 * Static state for one rock shooting round, shared by the processor and the renderer. alive starts
 * false, so the game opens on the game-over screen; the ship starts at (40, 20), the centre of the
 * play area, and both pools start empty.
 */
namespace Game.RockBlaster {
    class RockBlasterGameState {
        public static bool alive;

        public static byte shipDirection = Direction4.UP;

        public static int shipX = (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH + 1) / 2;
        public static int shipY = (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2;
        /// <summary>
        /// lastBullet and lastRock are ring cursors that point to the next slot to fill in their
        /// 64-entry pools.
        /// </summary>
        public static int lastBullet = 0;
        public static int lastRock = 0;
        public static int rockTicks = 0;
        public static int points = 0;
        public static Bullet[] bullets = new Bullet[RockBlasterConstant.ROCK_BLASTER_BULLETS];
        public static Rock[] rocks = new Rock[RockBlasterConstant.ROCK_BLASTER_ROCKS];
    }
}
