namespace Game
{
    /// <summary>
    /// A tile that can be built or repaired, and the resources it takes: rows of {tile, amount}
    /// </summary>
    class BuildTemplate
    {
        public byte tile;
        public byte[,] resources;

        public BuildTemplate(byte tile, byte[,] resources)
        {
            this.tile = tile;
            this.resources = resources;
        }
    }
}
