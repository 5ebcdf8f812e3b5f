/*
 * Drives the space-level processors over a one-system galaxy that the constructor builds around a
 * single planet. One test checks that entering a system counts it as visited only once, and the
 * other checks that orbiting sets a ship heading in range.
 */
using Game;
using Xunit;

namespace Startron.Tests
{
    public class SpaceTests
    {
        private readonly Input input = new Input();

        public SpaceTests()
        {
            TestGame.Start();
            GameUtil.ResetPlayer();
            Game.System home = new Game.System("Cattus", 12, 0, 0, 0);
            home.entities = new Entity[] { new Entity("Cattus Prime", 3, 0, 40, 0) };
            GameState.systems = new Game.System[] { home };
            GameState.systemCount = 1;
            GameState.inSystem = 0;
            ProgramState.keyLock = false;
        }

        [Fact]
        public void ASystemIsCountedAsVisitedOnlyTheFirstTimeItIsEntered()
        {
            CosmosProcessor cosmos = new CosmosProcessor(input, TestGame.Beeper());
            // Each pass resets the perspective and availability before pressing iKey, so the
            // system is entered twice, yet visitedSystems must stay at 1.
            for (int i = 0; i < 2; i++)
            {
                GameState.perspective = 0;
                GameState.systemAvailable = true;
                input.iKey = true;
                cosmos.Process();
                input.Reset();
            }

            Assert.True(GameState.systems[0].visited);
            Assert.Equal(1, GameState.visitedSystems);
        }

        [Fact]
        public void TheShipOrbitingABodyPointsOneOfTheTwelveWays()
        {
            Entity planet = GameState.systems[0].entities[0];
            GameState.inEntity = 0;
            GameState.perspective = 0;
            GameState.parkingOrbit = false;
            // west of the planet, where the angle to it is below 180 degrees
            GameState.systemPosX = planet.x - 5;
            GameState.systemPosZ = planet.z - 1;

            new SystemProcessor(input, TestGame.Beeper()).Process();

            // Only the range 0 to 12 inclusive is checked here, not a particular heading.
            Assert.InRange(GameState.shipDirection, 0, 12);
        }
    }
}
