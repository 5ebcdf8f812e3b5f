namespace Game
{
    /// <summary>
    /// A tile of an entity that changes over time; a system index of -1 marks a free slot
    /// </summary>
    struct ActiveTile
    {
        public readonly int SystemIndex;
        public readonly int EntityIndex;
        public readonly int X;
        public readonly int Z;

        public ActiveTile(int systemIndex, int entityIndex, int x, int z)
        {
            SystemIndex = systemIndex;
            EntityIndex = entityIndex;
            X = x;
            Z = z;
        }

        public static ActiveTile ChangeX(ActiveTile tile, int dx)
        {
            return new ActiveTile(tile.SystemIndex, tile.EntityIndex, tile.X + dx, tile.Z);
        }

        public static ActiveTile ChangeZ(ActiveTile tile, int dz)
        {
            return new ActiveTile(tile.SystemIndex, tile.EntityIndex, tile.X, tile.Z + dz);
        }
    }
}
