namespace Game
{
    /// <summary>
    /// Helpers for the 17 colour palette: 0-15 are the console colours, 16 is transparent
    /// </summary>
    static class Colour
    {
        public const short WHITE = 15;
        public const short TRANSPARENT = 16;

        /// <summary>
        /// The lighter shade of a colour: dark colours become their bright twin, bright colours become white
        /// </summary>
        public static short Brighten(short colour)
        {
            if (colour == 0) return 8;
            if (colour == 8) return 7;
            if (colour > 0 && colour < 7) return (short)(colour + 8);
            if (colour == TRANSPARENT) return TRANSPARENT;
            return WHITE;
        }

        /// <summary>
        /// The darker shade of a colour: bright colours become their dark twin, dark colours become black
        /// </summary>
        public static short Darken(short colour)
        {
            if (colour == WHITE) return 7;
            if (colour == 7) return 8;
            if (colour > 8 && colour < 15) return (short)(colour - 8);
            if (colour == TRANSPARENT) return TRANSPARENT;
            return 0;
        }

        /// <summary>
        /// The opposite colour on the palette
        /// </summary>
        public static short Invert(short colour)
        {
            if (colour == TRANSPARENT) return TRANSPARENT;
            return (short)(WHITE - colour);
        }
    }
}
