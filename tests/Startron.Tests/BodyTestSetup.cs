using Game;

namespace Startron.Tests
{
    /// <summary>
    /// Puts a fresh player over the middle of a field of bare rock, entity 1 of the home system, as the surface view has it
    /// </summary>
    static class BodyTestSetup
    {
        public static Entity StartOnRocks()
        {
            TestGame.Start();
            GameUtil.ResetPlayer();
            // Clears the warning so tests can compare it afterwards.
            ProgramState.warning = null;

            // Every ground tile is set to 98, so the whole map starts as bare rock.
            Entity rocks = new Entity("Rocks A", 1, 0, 60, 90);
            for (int x = 0; x < rocks.GetWidth(); x++)
            {
                for (int z = 0; z < rocks.GetEditableDepth(); z++)
                {
                    rocks.SetGroundRaw(x, z, 98);
                }
            }
            // The systems array is replaced by this one system with two entities, the rocks at
            // index 1.
            Game.System home = new Game.System("Cattus", 12, 0, 0, 0);
            home.entities = new Entity[] { new Entity("Cattus Prime", 3, 0, 40, 0), rocks };
            GameState.systems = new Game.System[] { home };
            GameState.inEntity = 1;
            // The build choice is reset because BuildFromMenu scrolls from the current choice.
            GameState.buildChoice = 0;
            GameState.mineTick = 0;
            return rocks;
        }

        /// <summary>
        /// The tile under the ship, whose position on the rocks is the middle of the map
        /// </summary>
        public const int SHIP_X = 32;
        public const int SHIP_Z = 16;
    }
}
