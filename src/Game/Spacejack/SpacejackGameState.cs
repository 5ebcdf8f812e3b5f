/*
 * Static fields hold one card round's state, shared by every class that uses them;
 * SpacejackRenderer only reads them.
 */
namespace Game.Spacejack {
    class SpacejackGameState {
        /// <summary>
        /// When halt is set, the renderer hides the bottom player's betting controls and the result
        /// message at reveal.
        /// </summary>
        public static bool halt;
        public static bool playerBottomFold;
        public static bool playerLeftFold;
        public static bool playerTopFold;
        public static bool playerRightFold;

        /// <summary>
        /// These arrays are null until assigned, and the renderer loops over cards directly, so
        /// cards must be set before the first draw.
        /// </summary>
        public static bool[] cardsInPlay;

        /// <summary>
        /// Holds one of SpacejackConstant's mode codes; the renderer treats any other value like
        /// END.
        /// </summary>
        public static byte mode;
        public static byte dealCounter;

        public static byte lastCard;
        public static byte playerBottomLastCard;
        public static byte playerLeftLastCard;
        public static byte playerTopLastCard;
        public static byte playerRightLastCard;

        /// <summary>
        /// playerBetting and playerWon hold seat numbers; the renderer compares them with the
        /// SpacejackConstant seats.
        /// </summary>
        public static byte playerBetting;
        public static byte playerWon;

        public static byte leftFrame;
        public static byte topFrame;
        public static byte rightFrame;

        /// <summary>
        /// The renderer shows pot during betting and reveal, while the win message reports lastPot
        /// as the winnings.
        /// </summary>
        public static int pot;
        public static int lastPot;

        public static int playerBottomBet;
        public static int playerLeftBet;
        public static int playerTopBet;
        public static int playerRightBet;
        public static int lastHighestBet;

        public static Card[] cards;

        public static Card[] playerBottomHand;
        public static Card[] playerLeftHand;
        public static Card[] playerTopHand;
        public static Card[] playerRightHand;

    }
}
