/*
 * Fixed sizes, timings and scores for the rock shooting game; the play area covers columns 0 to 79
 * and rows 0 to 39 inclusive, because the processor wraps only past these maxima.
 */
namespace Game.RockBlaster {
    class RockBlasterConstant {
        public const byte ROCK_BLASTER_BULLETS = 64;

        public const byte ROCK_BLASTER_BULLET_HORIZONTAL_TICKS = 40;
        public const byte ROCK_BLASTER_BULLET_VERTICAL_TICKS = 20;

        public const byte ROCK_BLASTER_ROCKS = 64;
        public const byte ROCK_BLASTER_SPAWN_RATE = 200;

        public const byte ROCK_BLASTER_BIG_ROCK_RADIUS = 6;
        public const byte ROCK_BLASTER_SMALL_ROCK_RADIUS = 3;

        public const byte ROCK_BLASTER_MINIMUM_HEALTH = 2;
        public const byte ROCK_BLASTER_MAXIMUM_HEALTH = 10;

        /// <summary>
        /// Rocks with health above 5 count as big; a hit that brings health from 6 to 5 shatters
        /// the rock.
        /// </summary>
        public const byte ROCK_BLASTER_BIG_ROCK_THRESHOLD = 5;

        public const byte ROCK_BLASTER_BIG_ROCK_POINTS = 100;
        public const byte ROCK_BLASTER_SMALL_ROCK_POINTS = 10;

        public const byte ROCK_BLASTER_PLAY_AREA_WIDTH = 79;
        public const byte ROCK_BLASTER_PLAY_AREA_HEIGHT = 39;

        public const int ROCK_BLASTER_START_HIGH_SCORE = 1337;
        /// <summary>
        /// Compared against millisecond timestamps, so firing is limited to one bullet per 250 ms.
        /// </summary>
        public const int BULLET_DELAY = 250;
        public const float IDLE_SPEED = 0.06f;
        public const float SHATTER_SPEED = 0.2f;
    }
}
