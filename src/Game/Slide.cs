/*
 * Holds the data of the intro: a Slide with up to three lines of text and its puppets, a
 * SlidePuppet with a position and a velocity, and a Fade. The constructors only store what they
 * are given, apart from Slide reading the length of each line once.
 */
namespace Game
{
    /// <summary>
    /// A slide of the intro: three lines of text that unfurl, and puppets that move over it
    /// </summary>
    class Slide
    {
        public short wipeColour;
        public string topLine = "";
        public string middleLine = "";
        public string bottomLine = "";
        /// <summary>
        /// Only the full constructor sets these three lengths; a slide made with the short
        /// constructor keeps them at 0.
        /// </summary>
        public int topLineLength;
        public int middleLineLength;
        public int bottomLineLength;
        public int textLength;
        public int textX;
        public int textY;
        /// <summary>
        /// An empty array, not null, so a slide with no text also has zero puppets; the full
        /// constructor replaces it with the caller's array.
        /// </summary>
        public SlidePuppet[] slidePuppets = new SlidePuppet[0];
        public int displayFor;

        /// <summary>
        /// A slide with only a wipe colour and a duration: its lines stay empty and it has no
        /// puppets.
        /// </summary>
        public Slide(short wipeColour, int displayFor)
        {
            this.wipeColour = wipeColour;
            this.displayFor = displayFor;
        }

        public Slide(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, SlidePuppet[] slidePuppets, int displayFor)
        {
            this.wipeColour = wipeColour;
            this.topLine = topLine;
            this.middleLine = middleLine;
            this.bottomLine = bottomLine;
            // A null line throws here, so each line must be a string, empty if unused.
            topLineLength = topLine.Length;
            middleLineLength = middleLine.Length;
            bottomLineLength = bottomLine.Length;
            this.textX = textX;
            this.textY = textY;
            this.slidePuppets = slidePuppets;
            this.displayFor = displayFor;
        }
    }

    /// <summary>
    /// An image on an intro slide, which may drift and shake
    /// </summary>
    class SlidePuppet
    {
        public short[,] image;
        public float x;
        public float y;
        public float vx;
        public float vy;
        public bool vibrate;

        /// <summary>
        /// Chains to the full constructor with a velocity of 0 on both axes and vibrate off.
        /// </summary>
        public SlidePuppet(short[,] image, int x, int y) : this(image, x, y, 0, 0, false)
        {
        }

        /// <summary>
        /// Chains to the full constructor with vibrate off.
        /// </summary>
        public SlidePuppet(short[,] image, int x, int y, float vx, float vy) : this(image, x, y, vx, vy, false)
        {
        }

        public SlidePuppet(short[,] image, int x, int y, float vx, float vy, bool vibrate)
        {
            this.image = image;
            this.x = x;
            this.y = y;
            this.vx = vx;
            this.vy = vy;
            this.vibrate = vibrate;
        }
    }

    /// <summary>
    /// A fade of the intro, out (true) or in (false)
    /// </summary>
    class Fade
    {
        public bool fadeDirection;
        public int displayFor;

        public Fade(bool fadeDirection, int displayFor)
        {
            this.fadeDirection = fadeDirection;
            this.displayFor = displayFor;
        }
    }
}
