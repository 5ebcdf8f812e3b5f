/*
 * Generates a fresh 20×20 maze level into the shared GameState grids and then marks it ready to
 * play. A random digger starts at the centre and carves corridors two cells at a time. Along the
 * way it may open small rooms, mark doors in a separate temporaryTiles layer and, from level 1,
 * spawn baddies. Later whole-grid sweeps recheck doors, then scatter the goal, point pickups, keys
 * and warp cores until the level's quotas are met, add tube cells, merge the overlay, paint floors
 * and ceilings, and draw a minimap into a wall texture. All helpers share the static digger
 * position and counters, so they only make sense when driven by CreateNewMap.
 */
using System;

namespace Game.MazeBase
{

    internal class MazeBaseGenerationUtil
    {

        /// <summary>
        /// One shared generator, created once by the static constructor and reused for every map.
        /// </summary>
        private static readonly Random random;
        static MazeBaseGenerationUtil()
        {
            random = new Random();
        }

        private static bool goalPlaced;
        /// <summary>
        /// Overlay for marks (15 from door placement, 14 for the goal) kept out of wall3dTiles
        /// until the end, so digging and placement checks that look for 0 in wall3dTiles still
        /// treat those cells as open.
        /// </summary>
        private static byte[,] temporaryTiles;
        /// <summary>
        /// Running totals that the placement sweep compares against POINTS_PER_LEVEL and
        /// placedDoors.
        /// </summary>
        private static int placedPoints;
        private static int placedDoors;
        private static int placedKeys;

        /// <summary>
        /// MazeBaseGameState.level indexes POINTS_PER_LEVEL, so it must lie inside that array's
        /// range.
        /// </summary>
        public static void CreateNewMap()
        {

            // Reset per-map counters; placedDoors is recounted after digging instead.
            goalPlaced = false;
            placedPoints = 0;
            placedKeys = 0;
            MazeBaseGameState.keys = 0;

            // All grids are 20×20 and indexed [x, z], matching diggerX and diggerZ.
            GameState.wall3dTiles = new short[20, 20];
            temporaryTiles = new byte[20, 20];
            GameState.floor3dTiles = new byte[20, 20];
            GameState.ceiling3dTiles = new byte[20, 20];
            // A fresh array of 128 slots replaces any entities from the previous map.
            GameState.entities3d = new Entity3D[128];
            GameState.entityCount3d = 0;

            MazeBaseGameState.vignetteTicks = 0;

            GameState.player3dX = GameState.player3dZ = 10;
            GameState.player3dDirection = 0;
            InteriorUtil.UpdateCamera();

            for (int i = 0; i < 20; i++)
            {

                for (int j = 0; j < 20; j++)
                {

                    // Border cells get 19 and every interior cell starts as 13; digging later sets
                    // cells to 0.
                    if (i == 0 || i == 19 || j == 0 || j == 19)
                        GameState.wall3dTiles[i, j] = 19;
                    else
                        GameState.wall3dTiles[i, j] = 13;

                    temporaryTiles[i, j] = 0;
                    GameState.floor3dTiles[i, j] = 0;
                    GameState.ceiling3dTiles[i, j] = 0;

                }

            }

            // Direction of the previous step (0 +Z, 1 +X, 2 -Z, 3 -X); it starts at 0, so a first
            // step in direction 2 already counts as a reversal.
            byte lastDirection = 0;
            diggerX = 10;
            diggerZ = 10;
            Dig();

            // The iteration count includes blocked steps, which still use up a turn.
            for (int i = 0; i < MazeBaseConstant.MAP_DIG_ITERATIONS; i++)
            {

                // Each step moves two cells from the even start 10, so the digger stays on even
                // coordinates between 2 and 18 and odd rows and columns between corridors can
                // remain solid.
                byte direction = (byte)random.Next(4);
                switch (direction)
                {

                    case 0:
                        // Move only if the two cells ahead hold the same value, both untouched 13
                        // or both already dug. diggerZ < 18 keeps diggerZ + 2 inside the array,
                        // and the border value 19 never equals an interior cell, so the walk
                        // cannot reach the edge. Example at diggerZ 16: cells 17 and 18 are both
                        // 13, so both are cleared and the digger ends on 18.
                        if (diggerZ < 18 && GameState.wall3dTiles[diggerX, diggerZ + 1] == GameState.wall3dTiles[diggerX, diggerZ + 2])
                        {
                            diggerZ += 1;
                            Dig();
                            diggerZ += 1;
                            Dig();
                            // Turning straight back (previous direction opposite) may open a room;
                            // repeating the same direction may mark a door. Cases 1 to 3 mirror
                            // this with their own opposite.
                            if (lastDirection == 2)
                                AttemptToDigRoom();
                            if (lastDirection == 0)
                                AttemptToPlaceDoor(i);
                        }
                        else
                        {
                            // A blocked step sends the digger back to the centre rather than
                            // trying another direction.
                            diggerX = 10;
                            diggerZ = 10;
                        }
                        break;

                    case 1:
                        if (diggerX < 18 && GameState.wall3dTiles[diggerX + 1, diggerZ] == GameState.wall3dTiles[diggerX + 2, diggerZ])
                        {
                            diggerX += 1;
                            Dig();
                            diggerX += 1;
                            Dig();
                            if (lastDirection == 3)
                                AttemptToDigRoom();
                            if (lastDirection == 1)
                                AttemptToPlaceDoor(i);
                        }
                        else
                        {
                            diggerX = 10;
                            diggerZ = 10;
                        }
                        break;

                    case 2:
                        if (diggerZ > 1 && GameState.wall3dTiles[diggerX, diggerZ - 1] == GameState.wall3dTiles[diggerX, diggerZ - 2])
                        {
                            diggerZ -= 1;
                            Dig();
                            diggerZ -= 1;
                            Dig();
                            if (lastDirection == 0)
                                AttemptToDigRoom();
                            if (lastDirection == 2)
                                AttemptToPlaceDoor(i);
                        }
                        else
                        {
                            diggerX = 10;
                            diggerZ = 10;
                        }
                        break;

                    case 3:
                        if (diggerX > 1 && GameState.wall3dTiles[diggerX - 1, diggerZ] == GameState.wall3dTiles[diggerX - 2, diggerZ])
                        {
                            diggerX -= 1;
                            Dig();
                            diggerX -= 1;
                            Dig();
                            if (lastDirection == 1)
                                AttemptToDigRoom();
                            if (lastDirection == 3)
                                AttemptToPlaceDoor(i);
                        }
                        else
                        {
                            diggerX = 10;
                            diggerZ = 10;
                        }
                        break;

                }

                // This also runs after a blocked step, when the digger sits at (10, 10) and the
                // check inside rejects it; on level 0 the goal routine adds a baddy instead.
                if (MazeBaseGameState.level > 0)
                    AttemptToPlaceBaddies();
                // Recorded whether or not the step succeeded.
                lastDirection = direction;

            }

            // Later digging may have opened the sides of a marked door, so every mark is rechecked
            // before counting how many keys are needed.
            placedDoors = 0;
            for (int i = 1; i < 19; i++)
                for (int j = 1; j < 19; j++)
                {

                    CleanDoor(i, j);
                    if (temporaryTiles[i, j] == 15)
                        placedDoors++;

                }

            // Whole sweeps repeat until a goal exists, the level's point quota is met and there is
            // a key for each door. Warp cores are not part of the condition, so more can appear on
            // each pass; they write 18 into wall3dTiles, which takes those cells out of later
            // point and key checks.
            while (!goalPlaced || placedPoints < MazeBaseConstant.POINTS_PER_LEVEL[MazeBaseGameState.level] || placedKeys < placedDoors)
                for (int i = 1; i < 19; i++)
                    for (int j = 1; j < 19; j++)
                    {
                        AttemptToPlaceGoal(i, j);
                        AttemptToPlacePoints(i, j);
                        AttemptToPlaceKeys(i, j);
                        AttemptToPlaceWarpCores(i, j);
                    }

            // Tubes are chosen before the overlay is merged, so door and goal cells still read as
            // 0 in wall3dTiles at this point.
            AttemptToPlaceJefferiesTubes();
            // Copy door and goal marks into wall3dTiles, only onto cells still at 0.
            for (int i = 0; i < 20; i++)
                for (int j = 0; j < 20; j++)
                    if (GameState.wall3dTiles[i, j] == 0 && temporaryTiles[i, j] != 0)
                        GameState.wall3dTiles[i, j] = temporaryTiles[i, j];

            // Force the start cell to 0 whatever the passes above put there.
            GameState.wall3dTiles[10, 10] = 0;
            for (int i = 1; i < 19; i++)
            {
                for (int j = 1; j < 19; j++)
                {
                    // Around the goal cell (14), any neighbouring 17 or 19 becomes 13; since i and
                    // j run 1..18, that neighbour can be a border cell, which then loses its 19.
                    if (GameState.wall3dTiles[i, j] == 14)
                    {

                        if (GameState.wall3dTiles[i - 1, j] == 17 || GameState.wall3dTiles[i - 1, j] == 19)
                            GameState.wall3dTiles[i - 1, j] = 13;
                        if (GameState.wall3dTiles[i + 1, j] == 17 || GameState.wall3dTiles[i + 1, j] == 19)
                            GameState.wall3dTiles[i + 1, j] = 13;
                        if (GameState.wall3dTiles[i, j - 1] == 17 || GameState.wall3dTiles[i, j - 1] == 19)
                            GameState.wall3dTiles[i, j - 1] = 13;
                        if (GameState.wall3dTiles[i, j + 1] == 17 || GameState.wall3dTiles[i, j + 1] == 19)
                            GameState.wall3dTiles[i, j + 1] = 13;

                    }
                }
            }

            for (int i = 0; i < 20; i++)
            {

                for (int j = 0; j < 20; j++)
                {

                    // Every cell other than 13 or 19 gets a floor and ceiling; cells whose ceiling
                    // was already set (warp cores and tubes, which also set floor 6) keep both.
                    if (GameState.wall3dTiles[i, j] != 13 && GameState.wall3dTiles[i, j] != 19)
                    {

                        if (GameState.ceiling3dTiles[i, j] == 0)
                            switch (MazeBaseGameState.level)
                            {
                                // Floor is level + 1 for levels 0 to 4, e.g. level 2 gives floor
                                // 3; any other level uses 1.
                                case 0: GameState.floor3dTiles[i, j] = 1; break;
                                case 1: GameState.floor3dTiles[i, j] = 2; break;
                                case 2: GameState.floor3dTiles[i, j] = 3; break;
                                case 3: GameState.floor3dTiles[i, j] = 4; break;
                                case 4: GameState.floor3dTiles[i, j] = 5; break;
                                default: GameState.floor3dTiles[i, j] = 1; break;
                            }

                        if (GameState.ceiling3dTiles[i, j] == 0)
                            GameState.ceiling3dTiles[i, j] = random.Next(2) == 0 ? (byte)1 : (byte)2;

                    }

                }

            }

            // Cell (i, j) is drawn into texture 51 at row 25 - i and column j + 6, covering rows
            // and columns 6..25 with X flipped; e.g. (0, 0) lands at [25, 6].
            for (int i = 0; i < 20; i++)
                for (int j = 0; j < 20; j++)
                    switch (GameState.wall3dTiles[i, j])
                    {
                        case 13:
                        case 17: Resource.wallTextures[51].bitmap[25 - i, j + 6] = 0; break;
                        case 14: Resource.wallTextures[51].bitmap[25 - i, j + 6] = 1; break;
                        case 15: Resource.wallTextures[51].bitmap[25 - i, j + 6] = 4; break;
                        case 18: Resource.wallTextures[51].bitmap[25 - i, j + 6] = 5; break;
                        default: Resource.wallTextures[51].bitmap[25 - i, j + 6] = 15; break;
                    }

            // Point entities and then the player are drawn over the tiles, the player last so it
            // stays on top.
            foreach (Entity3D entity3D in GameState.entities3d)
                if (entity3D != null && entity3D.type == MazeBaseConstant.ENT_POINTS)
                    Resource.wallTextures[51].bitmap[25 - entity3D.tileX, entity3D.tileZ + 6] = 10;
            Resource.wallTextures[51].bitmap[25 - GameState.player3dX, GameState.player3dZ + 6] = 6;

            // Geometry is built only after every tile change above, then the state switches to
            // play.
            GeometryUtil.CalculateGeometry(ref MazeBaseGameState.geometry);
            MazeBaseGameState.state = MazeBaseConstant.STATE_GAME;

        }

        /// <summary>
        /// On a border cell this resets the digger to the centre without clearing, so the outer
        /// ring of 19 cannot be dug through.
        /// </summary>
        private static void Dig()
        {

            if (diggerX == 0 || diggerX == 19 || diggerZ == 0 || diggerZ == 19)
            {

                diggerX = 10;
                diggerZ = 10;
                return;

            }

            GameState.wall3dTiles[diggerX, diggerZ] = 0;

        }

        /// <summary>
        /// Current digger position, read and moved by Dig and the Attempt helpers.
        /// </summary>
        private static int diggerX;
        private static int diggerZ;

        /// <summary>
        /// With 1 in 10 chance, and only outside the central 5..15 square, clears the up to 3×3
        /// block around the digger. Each arm checks &gt; 1 or &lt; 18 so no Dig lands on the border
        /// and resets the digger, and it steps back afterwards, so the walk resumes from the same
        /// cell. Example at (16, 18): it clears (15, 17), (15, 18), (17, 17), (17, 18) and (16,
        /// 17), skipping row 19.
        /// </summary>
        private static void AttemptToDigRoom()
        {

            if (random.Next(10) == 0)
            {

                if (diggerX <= 15 && diggerX >= 5 && diggerZ <= 15 && diggerZ >= 5)
                    return;

                if (diggerX > 1)
                {

                    diggerX -= 1;
                    Dig();

                    if (diggerZ > 1)
                    {

                        diggerZ -= 1;
                        Dig();
                        diggerZ += 1;

                    }

                    if (diggerZ < 18)
                    {

                        diggerZ += 1;
                        Dig();
                        diggerZ -= 1;

                    }
                    diggerX += 1;

                }

                if (diggerX < 18)
                {

                    diggerX += 1;
                    Dig();

                    if (diggerZ > 1)
                    {

                        diggerZ -= 1;
                        Dig();
                        diggerZ += 1;

                    }

                    if (diggerZ < 18)
                    {

                        diggerZ += 1;
                        Dig();
                        diggerZ -= 1;

                    }

                    diggerX -= 1;

                }

                if (diggerZ > 1)
                {

                    diggerZ -= 1;
                    Dig();
                    diggerZ += 1;

                }

                if (diggerZ < 18)
                {

                    diggerZ += 1;
                    Dig();
                    diggerZ -= 1;

                }

            }

        }

        /// <summary>
        /// 1 in 100 chance per call; rejected when either digger coordinate is 10, so never on the
        /// centre row or column, or when any entity already occupies the cell.
        /// </summary>
        private static void AttemptToPlaceBaddies()
        {

            if (random.Next(100) == 0 && diggerX != 10 && diggerZ != 10)
            {

                foreach (Entity3D entity3D in GameState.entities3d)
                    if (entity3D != null && entity3D.tileX == diggerX && entity3D.tileZ == diggerZ)
                        return;

                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, diggerX, diggerZ);

            }

        }

        /// <summary>
        /// Only in iterations after HALF_MAP_DIG_ITERATIONS and with 1 in 2 chance. The cell must
        /// lie outside the central 5..15 square and be a straight corridor piece: 13 on both sides
        /// along one axis and 0 at both ends along the other. The mark goes into temporaryTiles so
        /// it does not block further digging.
        /// </summary>
        private static void AttemptToPlaceDoor(int iterations)
        {

            if (iterations <= MazeBaseConstant.HALF_MAP_DIG_ITERATIONS || random.Next(2) != 0)
                return;

            if (diggerX > 15 || diggerX < 5 || diggerZ > 15 || diggerZ < 5)
                if (GameState.wall3dTiles[diggerX - 1, diggerZ] == 13 && GameState.wall3dTiles[diggerX + 1, diggerZ] == 13 && GameState.wall3dTiles[diggerX, diggerZ - 1] == 0 && GameState.wall3dTiles[diggerX, diggerZ + 1] == 0
                    || GameState.wall3dTiles[diggerX, diggerZ - 1] == 13 && GameState.wall3dTiles[diggerX, diggerZ + 1] == 13 && GameState.wall3dTiles[diggerX - 1, diggerZ] == 0 && GameState.wall3dTiles[diggerX + 1, diggerZ] == 0)
                    temporaryTiles[diggerX, diggerZ] = 15;

        }

        /// <summary>
        /// Drops a door mark whose cell no longer has that straight-corridor shape once all digging
        /// is done.
        /// </summary>
        private static void CleanDoor(int i, int k)
        {

            if (temporaryTiles[i, k] == 15)
                if (!((GameState.wall3dTiles[i - 1, k] == 13 && GameState.wall3dTiles[i + 1, k] == 13 && GameState.wall3dTiles[i, k - 1] == 0 && GameState.wall3dTiles[i, k + 1] == 0) 
                        || (GameState.wall3dTiles[i, k - 1] == 13 && GameState.wall3dTiles[i, k + 1] == 13 && GameState.wall3dTiles[i - 1, k] == 0 && GameState.wall3dTiles[i + 1, k] == 0)))
                    temporaryTiles[i, k] = 0;

        }

        /// <summary>
        /// 1 in 10 chance per open, unmarked cell until the level's POINTS_PER_LEVEL entry is
        /// reached.
        /// </summary>
        private static void AttemptToPlacePoints(int i, int k)
        {

            if (GameState.wall3dTiles[i, k] == 0 && temporaryTiles[i, k] == 0 && random.Next(10) == 0 && placedPoints < MazeBaseConstant.POINTS_PER_LEVEL[MazeBaseGameState.level])
            {

                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_POINTS, i, k);
                placedPoints++;

            }

        }

        /// <summary>
        /// Keys go only on open, unmarked cells with both coordinates 6..14 and neither equal to
        /// 10, at 1 in 3 chance, until their count matches placedDoors; with no surviving doors
        /// none are placed.
        /// </summary>
        private static void AttemptToPlaceKeys(int i, int k)
        {

            if (GameState.wall3dTiles[i, k] == 0 && temporaryTiles[i, k] == 0 && i < 15 && i > 5 && k < 15 && k > 5
                    && i != 10 && k != 10 && random.Next(3) == 0 && placedKeys < placedDoors)
            {

                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_KEY, i, k);
                placedKeys++;

            }

        }

        /// <summary>
        /// With 1 in 2 chance, an interior cell at the centre of a fully open 3×3 block and holding
        /// no entity becomes 18 with floor 6 and ceiling 3. The range test at the top keeps the
        /// neighbour reads inside the array.
        /// </summary>
        private static void AttemptToPlaceWarpCores(int i, int k)
        {

            if (i <= 0 || i >= 19 || k <= 0 || k >= 19 || random.Next(2) != 0)
                return;

            if (GameState.wall3dTiles[i - 1, k - 1] == 0 && GameState.wall3dTiles[i, k - 1] == 0 && GameState.wall3dTiles[i + 1, k - 1] == 0
                    && GameState.wall3dTiles[i - 1, k] == 0 && GameState.wall3dTiles[i, k] == 0 && GameState.wall3dTiles[i + 1, k] == 0
                    && GameState.wall3dTiles[i - 1, k + 1] == 0 && GameState.wall3dTiles[i, k + 1] == 0 && GameState.wall3dTiles[i + 1, k + 1] == 0)
            {

                foreach (Entity3D entity3D in GameState.entities3d)
                    if (entity3D != null && entity3D.tileX == i && entity3D.tileZ == k)
                        return;

                GameState.wall3dTiles[i, k] = 18;
                GameState.floor3dTiles[i, k] = 6;
                GameState.ceiling3dTiles[i, k] = 3;

            }

        }

        /// <summary>
        /// Each interior 13 cell has a 1 in JEFFERIES_TUBE_CHANCE chance to become 17 (floor 6,
        /// ceiling 1). It qualifies on one axis when its two neighbours across that axis are 13
        /// and, along it, both neighbours are passable non-doors, or one is a passable non-door and
        /// the other is not passable; otherwise continue skips it. The scan writes in place, so a
        /// new 17 is seen by later cells' checks.
        /// </summary>
        private static void AttemptToPlaceJefferiesTubes()
        {

            for (int i = 1; i < 19; i++)
                for (int k = 1; k < 19; k++)
                    if (GameState.wall3dTiles[i, k] == 13)
                    {

                        bool isWallWest = GameState.wall3dTiles[i - 1, k] == 13;
                        bool isWallEast = GameState.wall3dTiles[i + 1, k] == 13;
                        bool isWallNorth = GameState.wall3dTiles[i, k - 1] == 13;
                        bool isWallSouth = GameState.wall3dTiles[i, k + 1] == 13;
                        bool isNarrowWest = MiniGameUtil.WallIsPassable(GameState.wall3dTiles[i - 1, k]);
                        bool isNarrowEast = MiniGameUtil.WallIsPassable(GameState.wall3dTiles[i + 1, k]);
                        bool isNarrowNorth = MiniGameUtil.WallIsPassable(GameState.wall3dTiles[i, k - 1]);
                        bool isNarrowSouth = MiniGameUtil.WallIsPassable(GameState.wall3dTiles[i, k + 1]);
                        bool isDoorWest = MiniGameUtil.WallIsDoor(GameState.wall3dTiles[i - 1, k]);
                        bool isDoorEast = MiniGameUtil.WallIsDoor(GameState.wall3dTiles[i + 1, k]);
                        bool isDoorNorth = MiniGameUtil.WallIsDoor(GameState.wall3dTiles[i, k - 1]);
                        bool isDoorSouth = MiniGameUtil.WallIsDoor(GameState.wall3dTiles[i, k + 1]);

                        if (random.Next(MazeBaseConstant.JEFFERIES_TUBE_CHANCE) == 0)
                        {

                            // Entered when the north/south axis does not qualify; the inner test
                            // then tries the west/east axis.
                            if (!(isWallWest && isWallEast)
                                    || (!(isNarrowNorth && !isDoorNorth && isNarrowSouth && !isDoorSouth)
                                    && !(!isNarrowNorth && isNarrowSouth && !isDoorSouth)
                                    && !(!isNarrowSouth && isNarrowNorth && !isDoorNorth)))
                            {

                                if (!(isWallNorth && isWallSouth)
                                        || (!(isNarrowWest && !isDoorWest && isNarrowEast && !isDoorEast)
                                        && !(!isNarrowWest && isNarrowEast && !isDoorEast)
                                        && !(!isNarrowEast && isNarrowWest && !isDoorWest)))
                                    continue;

                            }

                            GameState.wall3dTiles[i, k] = 17;
                            GameState.floor3dTiles[i, k] = 6;
                            GameState.ceiling3dTiles[i, k] = 1;

                        }

                    }

        }

        /// <summary>
        /// With 1 in 5 chance, an open unmarked cell outside the central 5..15 square with 13 on
        /// three sides gets the goal mark 14 in temporaryTiles. On level 0 a baddy is also added on
        /// the open fourth side; e.g. with 13 at k - 1 but not at k + 1 it goes to (i, k + 1).
        /// </summary>
        private static void AttemptToPlaceGoal(int i, int k)
        {

            if (goalPlaced || random.Next(5) != 0 || GameState.wall3dTiles[i, k] != 0 || temporaryTiles[i, k] != 0)
                return;

            if (i <= 15 && i >= 5 && k <= 15 && k >= 5)
                return;

            if ((GameState.wall3dTiles[i - 1, k] == 13 && GameState.wall3dTiles[i + 1, k] == 13 && GameState.wall3dTiles[i, k + 1] == 13)
                    || (GameState.wall3dTiles[i - 1, k] == 13 && GameState.wall3dTiles[i + 1, k] == 13 && GameState.wall3dTiles[i, k - 1] == 13)
                    || (GameState.wall3dTiles[i, k - 1] == 13 && GameState.wall3dTiles[i, k + 1] == 13 && GameState.wall3dTiles[i + 1, k] == 13)
                    || (GameState.wall3dTiles[i, k - 1] == 13 && GameState.wall3dTiles[i, k + 1] == 13 && GameState.wall3dTiles[i - 1, k] == 13))
            {
                temporaryTiles[i, k] = 14;
                goalPlaced = true;

                if (MazeBaseGameState.level == 0)
                {

                    if (GameState.wall3dTiles[i, k - 1] == 13 && GameState.wall3dTiles[i, k + 1] != 13)
                        MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i, k + 1);
                    else if (GameState.wall3dTiles[i, k - 1] != 13 && GameState.wall3dTiles[i, k + 1] == 13)
                        MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i, k - 1);
                    else if (GameState.wall3dTiles[i - 1, k] == 13 && GameState.wall3dTiles[i + 1, k] != 13)
                        MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i + 1, k);
                    else if (GameState.wall3dTiles[i - 1, k] != 13 && GameState.wall3dTiles[i + 1, k] == 13)
                        MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i - 1, k);

                }

            }

        }

    }

}
