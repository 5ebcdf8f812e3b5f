/*
 * Tests the MazeBase cabinet game, which is played inside the interior processor. The constructor
 * docks, walks to the bar, opens the cabinet and starts a new game at level 0. After that, the
 * tests either press keys or move the player directly with Face and then press keys. Helpers
 * search GameState.entities3d and the 20 by 20 wall3dTiles grid for items, exits and doors. The
 * tests check collecting points, climbing levels to a win, keys and doors, leaving the cabinet,
 * and the reachability of many generated maps.
 */
using System.Collections.Generic;
using Game;
using Game.MazeBase;
using Xunit;

namespace Startron.Tests
{
    public class MazeBaseTests
    {
        readonly Input input = new Input();
        readonly Beeper beeper = new Beeper { on = false };
        readonly InteriorProcessor interior;

        // Docked at Space Dock 1, whose bar's arcade cabinet is MazeBase, the player starts a new game
        public MazeBaseTests()
        {
            TestGame.StartInShip();
            interior = new InteriorProcessor(input, beeper);
            GameState.inEntity = 1;
            TestGame.Press(new BodyProcessor(input, beeper).Process, input, "kKey");
            TestGame.Press(interior.Process, input, "spaceKey");
            TestGame.Press(interior.Process, input, "spaceKey"); // the second press skips the walk to the bar
            TestGame.Press(interior.Process, input, "aKey");
            // Opening the cabinet must put the player in room 11 with the game's menu showing. The
            // n press then starts level 0.
            Assert.Equal((11, MazeBaseConstant.STATE_MENU), (GameState.room, MazeBaseGameState.state));
            TestGame.Press(interior.Process, input, "nKey");
            Assert.Equal((MazeBaseConstant.STATE_GAME, 0), (MazeBaseGameState.state, MazeBaseGameState.level));
        }

        void Press(string key)
        {
            TestGame.Press(interior.Process, input, key);
            // This is the same settle rule as the interior tests: 8 camera units per tile and 45
            // degrees per direction step.
            TestGame.RunUntil(interior.Process, () => GameState.camera3dX == GameState.player3dX * 8 && GameState.camera3dZ == GameState.player3dZ * 8
                && GameState.camera3dAngleY == ProgramUtil.WrapValue(GameState.player3dDirection * 45));
        }

        // Puts the player on an open tile beside x, z, facing it, and lets a frame pick up what lies there
        void Face(int x, int z)
        {
            // Each row gives the offset of a standing tile from the target and the direction that
            // faces the target. For a target at 5, 5, the first try is 5, 4 facing 0 (toward +z),
            // then 4, 5 facing 2 (toward +x), then 5, 6 facing 4, then 6, 5 facing 6.
            int[,] sides = { { 0, -1, 0 }, { -1, 0, 2 }, { 0, 1, 4 }, { 1, 0, 6 } };
            for (int i = 0; i < 4; i++)
            {
                int standX = x + sides[i, 0];
                int standZ = z + sides[i, 1];
                if (MiniGameUtil.TileIsPassable(standX, standZ))
                {
                    GameState.player3dX = standX;
                    GameState.player3dZ = standZ;
                    GameState.player3dDirection = (byte)sides[i, 2];
                    // The player was moved without a key, so the camera is updated directly. A
                    // single Process frame then notices what lies ahead.
                    InteriorUtil.UpdateCamera();
                    interior.Process();
                    return;
                }
            }
            // This fails only if all four neighbours are blocked.
            Assert.Fail($"nowhere to stand beside {x},{z}");
        }

        static Entity3D EntityAt(int x, int z)
        {
            foreach (Entity3D entity in GameState.entities3d)
            {
                // Empty slots in entities3d are skipped, and the first entity in array order on
                // the tile is returned.
                if (entity != null && entity.tileX == x && entity.tileZ == z)
                {
                    return entity;
                }
            }
            return null;
        }

        static Entity3D FindEntity(byte type)
        {
            foreach (Entity3D entity in GameState.entities3d)
            {
                // Only entities on passable tiles are returned.
                if (entity != null && entity.type == type && MiniGameUtil.TileIsPassable(entity.tileX, entity.tileZ))
                {
                    return entity;
                }
            }
            return null;
        }

        static (int, int) FindTile(short wall)
        {
            // The scan runs over x first, then z, so the match with the lowest x is found first.
            // The pair -1, -1 means none, which the door test loops on.
            for (int x = 0; x < 20; x++)
            {
                for (int z = 0; z < 20; z++)
                {
                    if (GameState.wall3dTiles[x, z] == wall)
                    {
                        return (x, z);
                    }
                }
            }
            return (-1, -1);
        }

        [Fact]
        public void ALevelIsWalkedItsPointsCollectedAndItsExitsLeadToTheLastLevelsWin()
        {
            // Picks a key by whichever neighbour of the starting tile 10, 10 is open, checked in
            // the order 10, 11, then 10, 9, then 9, 10. If none of those is open, d is used.
            string step = MiniGameUtil.TileIsPassable(10, 11) ? "upKey" : MiniGameUtil.TileIsPassable(10, 9) ? "downKey" : MiniGameUtil.TileIsPassable(9, 10) ? "aKey" : "dKey";
            Press(step);
            Assert.NotEqual((10, 10), (GameState.player3dX, GameState.player3dZ));

            Entity3D points = FindEntity(MazeBaseConstant.ENT_POINTS);
            Face(points.tileX, points.tileZ);
            int pointsBefore = MazeBaseGameState.points;
            Press("spaceKey");
            Assert.Equal(pointsBefore + 1, MazeBaseGameState.points);
            // A collected point must also vanish from its tile, not just add to the score.
            Assert.Null(EntityAt(points.tileX, points.tileZ));

            // POINTS_PER_LEVEL has one entry per level. Using each level's exit must move to the
            // next level, and the last exit must win.
            for (int level = 0; level < MazeBaseConstant.POINTS_PER_LEVEL.Length; level++)
            {
                Assert.Equal((MazeBaseConstant.STATE_GAME, level), (MazeBaseGameState.state, MazeBaseGameState.level));
                (int exitX, int exitZ) = FindTile(MazeBaseConstant.TYPE_EXIT);
                Face(exitX, exitZ);
                Press("spaceKey");
            }
            Assert.Equal(MazeBaseConstant.STATE_WIN, MazeBaseGameState.state);
        }

        [Fact]
        public void ADoorOpensOnlyWithAKey()
        {
            // A generated map can have no door, so maps are made again until one does.
            while (FindTile(MazeBaseConstant.TYPE_DOOR).Item1 == -1)
            {
                MazeBaseGenerationUtil.CreateNewMap();
            }
            (int doorX, int doorZ) = FindTile(MazeBaseConstant.TYPE_DOOR);
            Face(doorX, doorZ);
            // Without a key, space leaves the door tile unchanged.
            Press("spaceKey");
            Assert.Equal(MazeBaseConstant.TYPE_DOOR, GameState.wall3dTiles[doorX, doorZ]);

            Entity3D key = FindEntity(MazeBaseConstant.ENT_KEY);
            Face(key.tileX, key.tileZ);
            Press("spaceKey");
            Assert.Equal(1, MazeBaseGameState.keys);

            Face(doorX, doorZ);
            Press("spaceKey");
            // Once the door opens, up steps onto its tile. Opening it must also use up the key.
            Press("upKey");
            Assert.Equal((doorX, doorZ, 0), (GameState.player3dX, GameState.player3dZ, MazeBaseGameState.keys));
        }

        [Fact]
        public void LeavingReturnsToTheBarOfTheStationAsItWas()
        {
            TestGame.Press(interior.Process, input, "lKey");
            Assert.Equal(1, GameState.room);
            // The waypoints are stored as bytes, so the position is cast to match. Waypoint 28 is
            // where the player stood in the bar before playing.
            Assert.Equal((Constant.INTERIOR_WAYPOINTS[28, 0], Constant.INTERIOR_WAYPOINTS[28, 1]), ((byte)GameState.player3dX, (byte)GameState.player3dZ));
            Assert.True(InteriorUtil.TileIsPassable(29, 32)); // the airlock is still open
        }

        [Fact]
        public void EveryGeneratedLevelsExitCanBeReachedWithAKeyForEachDoor()
        {
            for (int i = 0; i < 50; i++)
            {
                // The 50 maps cycle through the levels, since the level is i modulo the level
                // count.
                MazeBaseGameState.level = i % MazeBaseConstant.POINTS_PER_LEVEL.Length;
                MazeBaseGenerationUtil.CreateNewMap();
                bool[,] reached = new bool[20, 20];
                Queue<(int, int)> open = new Queue<(int, int)>();
                // A breadth-first search from the starting tile treats doors as open, because each
                // door is meant to have a key. The exit counts as found once a reached tile is
                // next to it.
                open.Enqueue((10, 10));
                reached[10, 10] = true;
                bool exitReached = false;
                while (open.Count > 0)
                {
                    (int x, int z) = open.Dequeue();
                    foreach ((int nextX, int nextZ) in new[] { (x + 1, z), (x - 1, z), (x, z + 1), (x, z - 1) })
                    {
                        short wall = GameState.wall3dTiles[nextX, nextZ];
                        exitReached |= wall == MazeBaseConstant.TYPE_EXIT;
                        if (!reached[nextX, nextZ] && (MiniGameUtil.TileIsPassable(nextX, nextZ) || wall == MazeBaseConstant.TYPE_DOOR))
                        {
                            reached[nextX, nextZ] = true;
                            open.Enqueue((nextX, nextZ));
                        }
                    }
                }
                Assert.True(exitReached);
                int keys = 0;
                foreach (Entity3D entity in GameState.entities3d)
                {
                    keys += entity != null && entity.type == MazeBaseConstant.ENT_KEY ? 1 : 0;
                }
                int doors = 0;
                foreach (short wall in GameState.wall3dTiles)
                {
                    doors += wall == MazeBaseConstant.TYPE_DOOR ? 1 : 0;
                }
                // Counting every key entity and every door tile checks that keys and doors come in
                // equal numbers. The search above does not check whether the keys themselves can
                // be reached.
                Assert.Equal(doors, keys);
            }
        }
    }
}
