/*
 * Holds a bullet's grid position, direction and remaining lifetime in movement steps; both
 * construction and reuse set these through Initialise.
 */
namespace Game.RockBlaster {
    class Bullet {
        public byte dir;
        public int x, y;
        public int ticks;

        public Bullet(byte dir, int x, int y) {
            Initialise(dir, x, y);
        }

        public void Initialise(byte dir, int x, int y) {
            this.dir = dir;
            this.x = x;
            this.y = y;
            // Vertical bullets get 20 steps and horizontal ones 40, half the 40-row height and the
            // 80-column width, so each crosses half the play area.
            if (dir == Direction4.UP || dir == Direction4.DOWN) {
                ticks = RockBlasterConstant.ROCK_BLASTER_BULLET_VERTICAL_TICKS;
            }
            else {
                ticks = RockBlasterConstant.ROCK_BLASTER_BULLET_HORIZONTAL_TICKS;
            }
        }
    }
}
