namespace Game
{
    /// <summary>
    /// A bitmap of palette colours laid on the walls, floors and ceilings of the 3D views, with an optional second frame
    /// </summary>
    class Texture
    {
        public short[,] bitmap;
        public short[,] secondFrame;
        public int width;
        public int height;
        public bool animated;
        public bool isTransparent;

        public Texture(short[,] bitmap, int width, int height)
        {
            this.bitmap = bitmap;
            this.width = width;
            this.height = height;
            isTransparent = false;
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (bitmap[x, y] == Colour.TRANSPARENT)
                    {
                        isTransparent = true;
                    }
                }
            }
        }

        public Texture(Texture source) : this((short[,])source.bitmap.Clone(), source.width, source.height)
        {
            animated = source.animated;
            secondFrame = source.secondFrame == null ? null : (short[,])source.secondFrame.Clone();
        }

        /// <summary>
        /// Draws an image onto the bitmap with its top left corner at x, y; transparent pixels are left out
        /// </summary>
        public void DrawOn(short[,] image, int x, int y)
        {
            for (int i = 0; i < image.GetLength(0); i++)
            {
                for (int j = 0; j < image.GetLength(1); j++)
                {
                    if (image[i, j] != Colour.TRANSPARENT && x + i >= 0 && x + i < width && y + j >= 0 && y + j < height)
                    {
                        bitmap[x + i, y + j] = image[i, j];
                    }
                }
            }
        }
    }
}
