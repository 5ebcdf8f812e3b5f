namespace Game
{
    /// <summary>
    /// A sprite that moves through a 3D view, such as a key, points or a baddy of MazeBase
    /// </summary>
    class Entity3D
    {
        public int tileX;
        public int tileZ;
        public double realX;
        public double realZ;
        public int type;
        public int node;

        public Entity3D(short tileX, short tileZ, byte type)
        {
            this.tileX = tileX;
            this.tileZ = tileZ;
            realX = tileX * 8.0;
            realZ = tileZ * 8.0;
            this.type = type;
        }
    }
}
