/*
 * Holds one character with foreground and background colour values for display.
 */
namespace Game
{

    public struct ColouredChar
    {
        public char Character;
        public short FrontColour;
        public short BackColour;
    }

}
