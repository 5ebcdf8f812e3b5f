/*
 * Builds the 3D mesh of a tile map into a Map3D from the tile arrays in GameState.
 * CalculateGeometry reads a 20 by 20 grid and adds only exposed tiles; CalculateNewGeometry reads
 * a 64 by 64 grid and picks a shape from each wall code and a texture from texture3dTiles. Both
 * then add one billboard per non-null entity. Each Add helper appends nodes at even-numbered grid
 * points around the tile centre and builds faces from indices relative to nodeStart, then bumps
 * GameState.tileCount3d. GameState.recalculating3dGeometry is true for the whole rebuild and is
 * cleared on every exit path, including the overflow returns.
 */
namespace Game
{
    internal class GeometryUtil
    {
        public static void CalculateGeometry(ref Map3D geometry)
        {
            // Set before the map is replaced, so the flag covers the time when geometry is empty
            // or partly built.
            GameState.recalculating3dGeometry = true;
            // Assigning through ref replaces the caller's map with a fresh one; tileCount3d is
            // reset alongside it so both counts start from zero.
            geometry = new Map3D(2048, 2048, true, true);
            GameState.tileCount3d = 0;
            bool overflow = false;
            int x;
            int z = 0;
            // x and z are declared outside the loops so that the overflow warning can report them
            // after the loops end.
            for (x = 0; x < 20 && overflow == false; x++)
            {
                for (z = 0; z < 20 && overflow == false; z++)
                {
                    // The room check is made once per tile before any node is added, not before
                    // each AddNode call.
                    if (geometry.lastNode < 2048)
                    {
                        if (MiniGameUtil.WallIsExposed(x, z))
                        {
                            switch (GameState.wall3dTiles[x, z])
                            {
                                case 13:
                                    // For example, tile (10,4) gets texture 51 because 10 % 5 is 0
                                    // and 4 is even, while tile (10,3) gets 49.
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, x % 5 == 0 && z % 2 == 0 ? (byte)51 : (byte)49);
                                    break;
                                case 14:
                                    AddBillboardTile(ref geometry, x, z, geometry.lastNode, 50);
                                    break;
                                case 15:
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, 52);
                                    break;
                                case 16:
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, 53);
                                    break;
                                case 17:
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, 54);
                                    break;
                                case 18:
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, 55);
                                    // This billboard is added after the wall's four nodes, so its
                                    // nodeStart is the new lastNode and it shares the same tile.
                                    AddBillboardTile(ref geometry, x, z, geometry.lastNode, 56);
                                    break;
                                case 19:
                                    AddWallTile(ref geometry, x, z, geometry.lastNode, 57);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The inner loop's z++ still runs once after this, and then the outer
                        // loop's x++ runs once too, which ends both loops.
                        overflow = true;
                    }
                }
            }
            if (overflow)
            {
                // Because of that extra increment on each counter, x - 1 and z - 1 name the tile
                // that overflowed; overflow found at tile (3,7) leaves x at 4 and z at 8, and
                // (3,7) is reported.
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorNodeOverflow", x - 1, z - 1));
                GameState.recalculating3dGeometry = false;
                return;
            }
            // i counts every slot in entities3d, null ones included, so the reported number is the
            // array index of the entity that did not fit.
            int i = 0;
            foreach (Entity3D e in GameState.entities3d)
            {
                if (e != null)
                {
                    if (geometry.lastNode < 2048)
                    {
                        // The entity keeps the index of its billboard's single node, which is the
                        // value of lastNode before the billboard is added.
                        e.node = geometry.lastNode;
                        AddBillboardTile(ref geometry, e.tileX, e.tileZ, geometry.lastNode, MiniGameUtil.GetEntityTextureId(e));
                    }
                    else
                    {
                        overflow = true;
                        break;
                    }
                }
                i++;
            }
            if (overflow)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorNodeOverflow") + "E: " + i.ToString());
                GameState.recalculating3dGeometry = false;
                return;
            }
            GameState.recalculating3dGeometry = false;
        }
        public static void CalculateNewGeometry(ref Map3D geometry)
        {
            GameState.recalculating3dGeometry = true;
            geometry = new Map3D(2048, 2048, true, true);
            GameState.tileCount3d = 0;
            bool overflow = false;
            int x;
            int z = 0;
            // Same two-phase build as CalculateGeometry, but over the full 64 by 64 interior with
            // no exposure test; every wall code without a case below adds nothing.
            for (x = 0; x < 64 && overflow == false; x++)
            {
                for (z = 0; z < 64 && overflow == false; z++)
                {
                    if (geometry.lastNode < 2048)
                    {
                        switch (GameState.wall3dTiles[x, z])
                        {
                            case 1:
                                // A plain wall with texture 0 adds neither nodes nor faces, and
                                // tileCount3d is not increased.
                                if (GameState.texture3dTiles[x, z] == 0)
                                {
                                    break;
                                }
                                else if (GameState.texture3dTiles[x, z] == 26)
                                {
                                    // Texture 26 gets only the south-side edge of the wall; see
                                    // AddNewDopefishWallTile.
                                    AddNewDopefishWallTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                }
                                else
                                {
                                    AddNewWallTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                }
                                break;
                            case 10:
                                AddNewBillboardTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 2:
                            case 4:
                                AddNewHorizontalTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 3:
                            case 5:
                                AddNewLongitudinalTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 11:
                                if (GameState.texture3dTiles[x, z] != 22)
                                {
                                    // Code 11 stacks a wall of texture 21 (or 25 when the tile
                                    // texture is 22) behind a billboard that uses the tile's own
                                    // texture.
                                    AddNewWallTileWithoutCulling(ref geometry, x, z, geometry.lastNode, 21);
                                }
                                else
                                {
                                    AddNewWallTileWithoutCulling(ref geometry, x, z, geometry.lastNode, 25);
                                }
                                AddNewBillboardTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 6:
                                AddNewNorthEastTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 7:
                                AddNewSouthEastTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 9:
                                AddNewNorthWestTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 8:
                                AddNewSouthWestTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 12:
                                AddNewWallTileWithoutCulling(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                break;
                            case 13:
                                if ((GameState.texture3dTiles[x, z] >= 62) && (GameState.texture3dTiles[x, z] <= 68))
                                {
                                    // Both branches add a wall of texture 17 and then a billboard
                                    // with the tile's texture.
                                    AddNewWallTileWithoutCulling(ref geometry, x, z, geometry.lastNode, 17);
                                    AddNewBillboardTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                }
                                else
                                {
                                    AddNewWallTileWithoutCulling(ref geometry, x, z, geometry.lastNode, 17);
                                    AddNewBillboardTile(ref geometry, x, z, geometry.lastNode, GameState.texture3dTiles[x, z]);
                                }
                                break;
                        }
                    }
                    else
                    {
                        overflow = true;
                    }
                }
            }
            if (overflow)
            {
                // Same trick as in CalculateGeometry: both counters ran one step past the failing
                // tile.
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorNodeOverflow", x - 1, z - 1));
                GameState.recalculating3dGeometry = false;
                return;
            }
            int i = 0;
            foreach (Entity3D e in GameState.entities3d)
            {
                if (e != null)
                {
                    if (geometry.lastNode < 2048)
                    {
                        e.node = geometry.lastNode;
                        // Entities are added with AddBillboardTile here as well, which builds the
                        // same single-node face as AddNewBillboardTile.
                        AddBillboardTile(ref geometry, e.tileX, e.tileZ, geometry.lastNode, MiniGameUtil.GetEntityTextureId(e));
                    }
                    else
                    {
                        overflow = true;
                        break;
                    }
                }
                i++;
            }
            if (overflow)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorNodeOverflow") + "E: " + i.ToString());
                GameState.recalculating3dGeometry = false;
                return;
            }
            GameState.recalculating3dGeometry = false;
        }

        /// <summary>
        /// Adds the four corners of tile (x,z) on a grid of double resolution, where the tile
        /// centre is (2x,2z); tile (3,5) gets nodes (5,9), (7,9), (7,11) and (5,11) in that order.
        /// nodeStart must be the node count before these calls, which is why callers pass
        /// geometry.lastNode.
        /// </summary>
        private static void AddWallTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 + 1, x, z);
            geometry.AddNode(x * 2 - 1, z * 2 + 1, x, z);


            // Each side gets a face only if the neighbour on that side is inside the 20 by 20
            // grid, has a wall code of at least 0 and a floor above 0. The four nodes are added
            // even when no side qualifies.
            if ((z > 0 && GameState.wall3dTiles[x, z - 1] > -1 && GameState.floor3dTiles[x, z - 1] > 0))
            {
                // Nodes 0 and 1 form the side facing z - 1; the pairs go round the square, 1-2
                // toward x + 1, 2-3 toward z + 1 and 3-0 toward x - 1.
                geometry.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
            }
            if ((x < 19 && GameState.wall3dTiles[x + 1, z] > -1 && GameState.floor3dTiles[x + 1, z] > 0))
            {
                geometry.AddFaceWithCull(1 + nodeStart, 2 + nodeStart, texture);
            }
            if ((z < 19 && GameState.wall3dTiles[x, z + 1] > -1 && GameState.floor3dTiles[x, z + 1] > 0))
            {
                geometry.AddFaceWithCull(2 + nodeStart, 3 + nodeStart, texture);
            }
            if ((x > 0 && GameState.wall3dTiles[x - 1, z] > -1 && GameState.floor3dTiles[x - 1, z] > 0))
            {
                geometry.AddFaceWithCull(3 + nodeStart, nodeStart, texture);
            }


            // Counted once per tile, however many faces were added.
            GameState.tileCount3d++;
        }

        /// <summary>
        /// Two segments crossing at the tile centre, one along x and one along z, each added in
        /// both node orders.
        /// </summary>
        private static void AddCrossTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2, x, z);
            geometry.AddNode(x * 2 + 1, z * 2, x, z);
            geometry.AddNode(x * 2, z * 2 + 1, x, z);
            geometry.AddNode(x * 2, z * 2 - 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);
            geometry.AddFace(1 + nodeStart, nodeStart, texture);
            geometry.AddFace(2 + nodeStart, 3 + nodeStart, texture);
            geometry.AddFace(3 + nodeStart, 2 + nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// A single node at the tile centre with a one-node face; the interior update code finds
        /// these faces by nodeIndexB being -1.
        /// </summary>
        private static void AddBillboardTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2, z * 2, x, z);

            geometry.AddFace(nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// Same corner layout as AddWallTile, but the neighbour test uses the 64 by 64 bounds and
        /// ignores the floor array.
        /// </summary>
        private static void AddNewWallTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 + 1, x, z);
            geometry.AddNode(x * 2 - 1, z * 2 + 1, x, z);


            if ((z > 0 && GameState.wall3dTiles[x, z - 1] > -1))
            {
                geometry.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
            }
            if ((x < 63 && GameState.wall3dTiles[x + 1, z] > -1))
            {
                geometry.AddFaceWithCull(1 + nodeStart, 2 + nodeStart, texture);
            }
            if ((z < 63 && GameState.wall3dTiles[x, z + 1] > -1))
            {
                geometry.AddFaceWithCull(2 + nodeStart, 3 + nodeStart, texture);
            }
            if ((x > 0 && GameState.wall3dTiles[x - 1, z] > -1))
            {
                geometry.AddFaceWithCull(3 + nodeStart, nodeStart, texture);
            }


            GameState.tileCount3d++;
        }

        /// <summary>
        /// Identical to AddNewWallTile except that faces go through AddFace instead of
        /// AddFaceWithCull.
        /// </summary>
        private static void AddNewWallTileWithoutCulling(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 + 1, x, z);
            geometry.AddNode(x * 2 - 1, z * 2 + 1, x, z);


            if ((z > 0 && GameState.wall3dTiles[x, z - 1] > -1))
            {
                geometry.AddFace(nodeStart, 1 + nodeStart, texture);
            }
            if ((x < 63 && GameState.wall3dTiles[x + 1, z] > -1))
            {
                geometry.AddFace(1 + nodeStart, 2 + nodeStart, texture);
            }
            if ((z < 63 && GameState.wall3dTiles[x, z + 1] > -1))
            {
                geometry.AddFace(2 + nodeStart, 3 + nodeStart, texture);
            }
            if ((x > 0 && GameState.wall3dTiles[x - 1, z] > -1))
            {
                geometry.AddFace(3 + nodeStart, nodeStart, texture);
            }


            GameState.tileCount3d++;
        }

        /// <summary>
        /// Adds only the two corners on the z - 1 side, so at most one face is built, and only when
        /// that neighbour is in bounds with a wall code of at least 0.
        /// </summary>
        private static void AddNewDopefishWallTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);


            if ((z > 0 && GameState.wall3dTiles[x, z - 1] > -1))
            {
                geometry.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
            }


            GameState.tileCount3d++;
        }

        private static void AddNewBillboardTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2, z * 2, x, z);

            geometry.AddFace(nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// One segment through the tile centre at 2x, from 2z - 1 to 2z + 1, added in both node
        /// orders.
        /// </summary>
        private static void AddNewHorizontalTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2, z * 2 - 1, x, z);
            geometry.AddNode(x * 2, z * 2 + 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);
            geometry.AddFace(1 + nodeStart, nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// One segment through the tile centre at 2z, from 2x - 1 to 2x + 1, added in both node
        /// orders.
        /// </summary>
        private static void AddNewLongitudinalTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2, x, z);
            geometry.AddNode(x * 2 + 1, z * 2, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);
            geometry.AddFace(1 + nodeStart, nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// A single diagonal from corner (2x + 1, 2z + 1) to (2x - 1, 2z - 1). AddNewSouthWestTile
        /// uses the same diagonal with its endpoints swapped, so only node order separates the two.
        /// </summary>
        private static void AddNewNorthEastTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 + 1, z * 2 + 1, x, z);
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);

            GameState.tileCount3d++;
        }

        /// <summary>
        /// The other diagonal, from (2x + 1, 2z - 1) to (2x - 1, 2z + 1); AddNewNorthWestTile uses
        /// it in reverse order.
        /// </summary>
        private static void AddNewSouthEastTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 - 1, z * 2 + 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);

            GameState.tileCount3d++;
        }

        private static void AddNewNorthWestTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 + 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 - 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);

            GameState.tileCount3d++;
        }

        private static void AddNewSouthWestTile(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
        {
            geometry.AddNode(x * 2 - 1, z * 2 - 1, x, z);
            geometry.AddNode(x * 2 + 1, z * 2 + 1, x, z);

            geometry.AddFace(nodeStart, 1 + nodeStart, texture);

            GameState.tileCount3d++;
        }
    }
}
