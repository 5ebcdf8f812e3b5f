namespace Game
{
    /// <summary>
    /// The four directions of the minigames
    /// </summary>
    static class Direction4
    {
        public const byte UP = 0;
        public const byte RIGHT = 1;
        public const byte DOWN = 2;
        public const byte LEFT = 3;
    }
}
