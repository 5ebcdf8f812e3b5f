/*
 * Describes cutscenes as data: a Cutscene is an array of slides, and each CutsceneSlide holds
 * three lines of text, up to three short grids as images, a display time and a mode number that
 * the code reading them interprets.
 */
namespace Game
{
    /// <summary>
    /// The slides of a cutscene, shown one after another
    /// </summary>
    class Cutscene
    {
        public CutsceneSlide[] slides;

        public Cutscene(CutsceneSlide[] slides)
        {
            this.slides = slides;
        }
    }

    /// <summary>
    /// A slide of a cutscene: three lines of text and up to three images, shown as the mode says
    /// </summary>
    class CutsceneSlide
    {
        public int mode;
        public string topLine;
        public string middleLine;
        public string bottomLine;
        public short[,] image1;
        public short[,] image2;
        public short[,] image3;
        public bool hasImage1;
        public bool hasImage2;
        public bool hasImage3;
        public int displayFor;

        /// <summary>
        /// The shorter constructors chain to the full one with null for the images they leave out,
        /// so the matching has-image flags come out false.
        /// </summary>
        public CutsceneSlide(int mode, string topLine, string middleLine, string bottomLine, short[,] image1, int displayFor) : this(mode, topLine, middleLine, bottomLine, image1, null, null, displayFor)
        {
        }

        public CutsceneSlide(int mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, int displayFor) : this(mode, topLine, middleLine, bottomLine, image1, image2, null, displayFor)
        {
        }

        public CutsceneSlide(int mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short[,] image3, int displayFor)
        {
            this.mode = mode;
            this.topLine = topLine;
            this.middleLine = middleLine;
            this.bottomLine = bottomLine;
            this.image1 = image1;
            this.image2 = image2;
            this.image3 = image3;
            // These flags are worked out once from null checks; assigning an image field later
            // does not update them.
            hasImage1 = image1 != null;
            hasImage2 = image2 != null;
            hasImage3 = image3 != null;
            this.displayFor = displayFor;
        }
    }
}
