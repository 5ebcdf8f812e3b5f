/*
 * Drives the ship and station interiors through InteriorProcessor one frame at a time, using the
 * shared TestGame helpers, and checks the results in the global GameState. xUnit builds a new
 * instance for each test, so the constructor puts every test back in the ship and builds a fresh
 * processor with its sound off. The Press helper waits for the camera to settle on the player's
 * tile and heading before a test reads the position. Other tests read the rendered screen, the
 * Graphics3D face buffers, the waypoint route tables and the billboard faces of the station map.
 */
using System;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class InteriorTests
    {
        readonly Input input = new Input();
        readonly Beeper beeper = new Beeper { on = false };
        readonly InteriorProcessor interior;

        public InteriorTests()
        {
            // The game state is reset before the processor is built, so no position, room or door
            // state carries over from an earlier test.
            TestGame.StartInShip();
            interior = new InteriorProcessor(input, beeper);
        }

        void Press(string key)
        {
            // A key press alone only starts a move. Settle then runs frames until the move is
            // finished, so the next key starts from a tile at rest.
            TestGame.Press(interior.Process, input, key);
            Settle();
        }

        // Runs frames until the camera has caught up with the player
        void Settle()
        {
            // The camera counts 8 units per tile and 45 degrees per heading step. For example, a
            // player at tile 5, 32 facing direction 2 is settled once the camera is at 40, 256 and
            // its angle is the wrapped value of 90.
            TestGame.RunUntil(interior.Process, () => GameState.camera3dX == GameState.player3dX * 8 && GameState.camera3dZ == GameState.player3dZ * 8
                && GameState.camera3dAngleY == ProgramUtil.WrapValue(GameState.player3dDirection * 45));
        }

        void AssertAt(int x, int z, int direction)
        {
            // The three values are compared as one tuple, so a failure shows the whole position at
            // once. The direction is cast because player3dDirection is a byte.
            Assert.Equal((x, z, direction), (GameState.player3dX, GameState.player3dZ, (int)GameState.player3dDirection));
        }

        // From the overview, b goes to the bridge, and l from there into the corridor
        void EnterCorridor()
        {
            // A throwaway overview processor handles only the b press. After that, the interior
            // processor takes over for l.
            TestGame.Press(new OverviewProcessor(input, beeper).Process, input, "bKey");
            Press("lKey");
            Assert.Equal(5, GameState.room);
        }

        // On the station's surface, k at the dock goes in through the ship's airlock
        void Dock()
        {
            GameState.inEntity = 1;
            TestGame.Press(new BodyProcessor(input, beeper).Process, input, "kKey");
            // Docking has to switch to perspective 1 in room 5 and place the player at tile 28, 32
            // facing direction 2. The station tests then walk from there.
            Assert.Equal((1, 5), (GameState.perspective, GameState.room));
            AssertAt(28, 32, 2);
        }

        [Fact]
        public void TheCorridorIsWalkedAndAutoWalkLeadsIntoTheReadyRoom()
        {
            EnterCorridor();
            AssertAt(5, 32, 6);
            Press("rightKey");
            Press("rightKey");
            Press("upKey");
            Press("upKey"); // a console stands in the way
            Press("dKey");
            AssertAt(6, 33, 0);

            // Auto-walk goes through TestGame.Press without Settle, because the camera can catch
            // up between steps. Settling would stop the test partway, so it waits for the room to
            // change to 17 instead.
            TestGame.Press(interior.Process, input, "mKey");
            TestGame.RunUntil(interior.Process, () => GameState.room == 17);
            AssertAt(9, 36, 0);
        }

        [Fact]
        public void TheCorridorIsDrawnInTheColoursOfItsWallsAndFloor()
        {
            EnterCorridor();
            // Column 60 is sampled at row 30 for the wall and row 59 for the floor. Each is
            // compared with the top-left texel of its texture.
            new InteriorRenderer().Draw();
            // facing the bridge's centre view over the gold floor
            Assert.Equal(Resource.wallTextures[31].bitmap[0, 0], Graphics2D.screen[60, 30].FrontColour);
            Assert.Equal(Resource.floorTextures[5].bitmap[0, 0], Graphics2D.screen[60, 59].FrontColour);
        }

        [Fact]
        public void AFaceNarrowedToAPointBesideTheViewIsLeftOut()
        {
            // The buffers are emptied first, so alphaShardIndex counts only the faces added below.
            Graphics3D.ClearBuffers();

            // the view is 240 columns by 120 rows of pixels: a point's row is the same at both ends of it
            foreach (int column in new[] { -3, ProgramState.doubleScreenX + 3 })
            {
                Graphics3D.AddFaceToOpaqueBuffer(1, column, 60, column, 60, 0);
                Graphics3D.AddFaceToAlphaBuffer(1, column, 60, column, 60, 0);
            }

            Assert.Equal(0, GameState.alphaShardIndex);
        }

        [Fact]
        public void DockedAtAStationTheAirlockOpensAndLeavingWalksBackToIt()
        {
            Dock();
            // Facing direction 2, each up press adds one to x. Two presses therefore take the
            // player from 28, 32 to 30, 32.
            Press("upKey");
            Press("upKey");
            AssertAt(30, 32, 2);

            // The first l starts a walk to the airlock waypoint, and seekingWaypoint returns to -1
            // when the walk ends. The second l, pressed at the airlock, leaves for perspective 0.
            TestGame.Press(interior.Process, input, "lKey");
            TestGame.RunUntil(interior.Process, () => GameState.seekingWaypoint == -1);
            AssertAt(28, 32, 2);
            TestGame.Press(interior.Process, input, "lKey");
            Assert.Equal(0, GameState.perspective);
        }

        [Fact]
        public void TheEndOfTheStationsAlcoveOpensTheSecretWall()
        {
            Dock();
            // The walk starts from waypoint 29. The tile at 37, 19 is checked as blocked first, so
            // ending on 38, 19 proves the wall opened on the way.
            InteriorUtil.Set3DToWaypoint(29);
            Assert.False(InteriorUtil.TileIsPassable(37, 19));
            for (int i = 0; i < 4; i++)
            {
                Press("upKey");
            }
            Press("leftKey");
            Press("leftKey");
            Press("upKey");
            Press("upKey");
            AssertAt(38, 19, 2);
        }

        [Fact]
        public void EveryRouteWalksAlongOpenTilesToItsWaypoint()
        {
            GameState.systems[0].x = 60; // a pirate port, whose hideout door is open
            GameState.systems[0].type = 7;
            Dock();
            byte[,] waypoints = Constant.INTERIOR_WAYPOINTS;
            // Each ordered pair of waypoints is checked, including a waypoint to itself, where the
            // inner loop does nothing.
            for (int from = 0; from < waypoints.GetLength(0); from++)
            {
                for (int to = 0; to < waypoints.GetLength(0); to++)
                {
                    int x = waypoints[from, 0];
                    int z = waypoints[from, 1];
                    // INTERIOR_NAV_ROUTES[at, to] gives the next waypoint toward to. Needing more
                    // hops than there are waypoints means the route goes round in a circle.
                    for (int at = from, hops = 0; at != to; hops++)
                    {
                        Assert.True(hops < waypoints.GetLength(0));
                        at = Constant.INTERIOR_NAV_ROUTES[at, to];
                        // stepping as ProcessPathFinding does
                        while (x != waypoints[at, 0] || z != waypoints[at, 1])
                        {
                            // Math.Sign moves one tile on each axis that still differs. A hop from
                            // 28, 32 to 31, 30 therefore visits 29, 31, then 30, 30, then 31, 30,
                            // and every tile on the way, the target included, must be passable.
                            x += Math.Sign(waypoints[at, 0] - x);
                            z += Math.Sign(waypoints[at, 1] - z);
                            Assert.True(InteriorUtil.TileIsPassable(x, z), $"{from} to {to} crosses {x},{z}");
                        }
                    }
                }
            }
        }

        [Fact]
        public void TheHoldsShowTheCargoAndThePodsTheCrew()
        {
            Assert.Equal(43, BillboardTexture(13, 38)); // potanium ore in slot 2
            Assert.Equal(45, BillboardTexture(15, 37)); // workers in slot 6
            Assert.Equal(70, BillboardTexture(21, 40)); // slot 29 is empty
            Assert.Equal(62, BillboardTexture(20, 29)); // the first catto
            Assert.Equal(70, BillboardTexture(18, 25)); // the sixth bunk is free
        }

        static int BillboardTexture(int x, int z)
        {
            // A billboard is a face with no second node (nodeIndexB is -1), placed at the tile of
            // its only node. The first match below lastFace wins, and -1 means no billboard stands
            // on that tile.
            Map3D map = GameState.spaceStationMap;
            for (int i = 0; i < map.lastFace; i++)
            {
                Face3D face = map.faces[i];
                if (face.nodeIndexB == -1 && map.nodes[face.nodeIndexA].tileX == x && map.nodes[face.nodeIndexA].tileZ == z)
                {
                    return face.textureIndex;
                }
            }
            return -1;
        }
    }
}
