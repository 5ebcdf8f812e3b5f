/*
 * Fixed values for the card game: hand size, target total, round modes, seat numbers, opponent
 * comfort zones, the bet cap and colour tables. The mode values 0 to 5 and seat values 0 to 4 must
 * stay distinct, because the renderer switches on them.
 */
namespace Game.Spacejack {
    class SpacejackConstant {

        /// <summary>
        /// The renderer hides the draw option once the bottom player's card counter reaches this
        /// value.
        /// </summary>
        public const byte MAX_HAND = 5;
        public const byte GOAL_VALUE = 21;
        public const byte AVERAGE_VALUE = 7;

        public const byte END = 0;
        public const byte DEAL = 1;
        public const byte DRAW = 2;
        public const byte OTHER_PLAYERS_DRAW = 3;
        public const byte BET = 4;
        public const byte REVEAL = 5;

        public const byte BOTTOM_PLAYER = 0;
        public const byte LEFT_PLAYER = 1;
        public const byte TOP_PLAYER = 2;
        public const byte RIGHT_PLAYER = 3;
        public const byte NO_PLAYER = 4;

        public const byte LEFT_DRAW_COMFORT_ZONE = 3;
        public const byte TOP_DRAW_COMFORT_ZONE = 2;
        public const byte RIGHT_DRAW_COMFORT_ZONE = 1;

        public const byte LEFT_BET_COMFORT_ZONE = 4;
        public const byte TOP_BET_COMFORT_ZONE = 5;
        public const byte RIGHT_BET_COMFORT_ZONE = 6;

        public const int HIGHEST_BET = 10000;

        /// <summary>
        /// The renderer indexes both colour tables by GameState.inEntity modulo their length, so
        /// any entity number picks a valid entry.
        /// </summary>
        public static readonly short[] CARD_BACK_COLOURS = new short[] { 1, 6, 4, 5 };

        public static readonly short[] TABLE_COLOURS = new short[] { 2, 10, 6, 1, 9 };

    }
}
