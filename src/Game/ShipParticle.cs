namespace Game
{
    /// <summary>
    /// A spark left behind the ship on the body and system views
    /// </summary>
    class ShipParticle
    {
        public int dir;
        public int x;
        public int y;
        public int ticks;
        public short colour;
        public short lowColour;

        public ShipParticle(byte dir, int x, int y, int ticks, short colour)
        {
            Initialise(dir, x, y, ticks, colour);
        }

        public void Initialise(byte dir, int x, int y, int ticks, short colour)
        {
            this.dir = dir;
            this.x = x;
            this.y = y;
            this.ticks = ticks;
            this.colour = colour;
            lowColour = Colour.Darken(colour);
        }
    }
}
