namespace Game
{
    /// <summary>
    /// Static helpers that set up and retexture the 3D interior. They write into the GameState tile
    /// arrays allocated by SetUp3DInterior and into the faces of the given map.
    /// </summary>
    internal class InteriorUtil
    {
        // When the players docks at start, this method is called. This calculates the shape of the ship
        // that the player is currently in. This includes windows, doors, cargo bay, and the many shapes that
        // are used to represent a station.
        public static void InitialiseStation()
        {
            // The welcome wall, and the status wall are always the same.
            ChangeTile(GameState.spaceStationMap, 29, 32, 4, 6);

            // In and out door textures are dependent on which entity the player uses to enter. This way, arriving
            // ships can be in a different direction to departing ships.
            ChangeTile(GameState.spaceStationMap, 37, 41, GameState.inEntity % 2 == 0 ? (byte)6 : (byte)13);

            // One entity in three (inEntity % 3 == 2) gets texture 70 on this tile. All the others
            // get texture 11.
            if (GameState.inEntity % 3 == 2)
            {
                ChangeTile(GameState.spaceStationMap, 40, 45, 70);
            }
            else
            {
                ChangeTile(GameState.spaceStationMap, 40, 45, 11);
            }

            // Most blocks are affected on whether the player arrives at a legal or illegal port.
            System currentSystem = GameUtil.GetCurrentSystem();
            Entity currentEntity = GameUtil.GetCurrentEntity(currentSystem);
            // The tiles below switch between two texture sets depending on whether this entity is
            // a pirate port.
            bool isPort = GameUtil.IsEntityPiratePort(currentSystem, currentEntity);

            // Each table row is an (x, z) tile pair. GetLength(0) is the number of rows.
            for (int i = 0; i < Constant.SCRATCHED_WALL_WINDOWS.GetLength(0); i++)
            {
                ChangeTile(GameState.spaceStationMap, Constant.SCRATCHED_WALL_WINDOWS[i, 0], Constant.SCRATCHED_WALL_WINDOWS[i, 1], isPort ? (byte)7 : (byte)3);
            }
            for (int i = 0; i < Constant.SCRATCHED_DOORS.GetLength(0); i++)
            {
                ChangeTile(GameState.spaceStationMap, Constant.SCRATCHED_DOORS[i, 0], Constant.SCRATCHED_DOORS[i, 1], isPort ? (byte)8 : (byte)5);
            }
            for (int i = 0; i < Constant.SCRATCHED_CEILING_WINDOWS.GetLength(0); i++)
            {
                // Ceiling windows are written only into ceiling3dTiles. No face is retextured
                // here, unlike the wall changes above.
                GameState.ceiling3dTiles[Constant.SCRATCHED_CEILING_WINDOWS[i, 0], Constant.SCRATCHED_CEILING_WINDOWS[i, 1]] = isPort ? (byte)8 : (byte)2;
            }
            // This also changes the tile's shape. Shape 4 is passable in WallIsPassable and shape
            // 2 is not, so the tile can be walked through only at a pirate port.
            ChangeTile(GameState.spaceStationMap, 43, 23, isPort ? (short)4 : (short)2, isPort ? (byte)15 : (byte)5);
        }

        // Stations are specifically designed for the real-time 3D mini-game to take place in. Ships are designed to accomodate
        // for navigation. This one block is different from the others.
        public static void InitialiseShip()
        {
            // At (29, 32), InitialiseStation sets passable shape 4, while this sets shape 2, which
            // blocks walking.
            ChangeTile(GameState.spaceStationMap, 29, 32, 2, 5);
        }

        // Every update frame, this method checks what cargo is in the cargo bay. This is managed by the new
        // inventory system.
        public static void UpdateInteriorCargobay()
        {
            // The face array is scanned only up to the first null entry, so any faces after a null
            // are never updated.
            foreach (Face3D f in GameState.spaceStationMap.faces)
            {
                if (f == null)
                {
                    break;
                }
                // Only faces whose nodeIndexB is -1 are retextured here.
                if (f.nodeIndexB == -1)
                {
                    // The first node always represents the bottom left corner.
                    int x = GameState.spaceStationMap.nodes[f.nodeIndexA].tileX;
                    int z = GameState.spaceStationMap.nodes[f.nodeIndexA].tileZ;
                    // The cargo area covers x 13–21 and z 36–40, which is five slots per column.
                    // Columns 15, 16, 18, 19 and 21 start at slots 5, 10, 15, 20 and 25. Every
                    // other column in range shows slots 0–4. For example, x 18 and z 38 shows slot
                    // 17.
                    if (x >= 13 && z >= 36 && x <= 21 && z <= 40)
                    {
                        f.textureIndex = x switch
                        {
                            15 => GetCargoTexture(GameState.inventory[5 + (z - 36), 0]),
                            16 => GetCargoTexture(GameState.inventory[10 + (z - 36), 0]),
                            18 => GetCargoTexture(GameState.inventory[15 + (z - 36), 0]),
                            19 => GetCargoTexture(GameState.inventory[20 + (z - 36), 0]),
                            21 => GetCargoTexture(GameState.inventory[25 + (z - 36), 0]),
                            _ => GetCargoTexture(GameState.inventory[z - 36, 0])
                        };
                    }
                }
            }
        }

        // Get the asset associated with a particular cargo type.
        private static int GetCargoTexture(short cargoType)
        {
            // Type 0 is an empty slot and uses texture 70. The ranges after it are 1–31 → 43,
            // 32–85 → 44, 86–113 → 45, 114–144 → 46, 145–153 → 47, and 154 upward → 48. Negative
            // values also fall into the first range.
            if (cargoType == 0)
            {
                return 70;
            }
            if (cargoType < 32)
            {
                return 43;
            }
            if (cargoType < 86)
            {
                return 44;
            }
            if (cargoType < 114)
            {
                return 45;
            }
            if (cargoType < 145)
            {
                return 46;
            }
            if (cargoType < 154)
            {
                return 47;
            }
            return 48;
        }

        // Every update frame, check which fruit are placed on the shelves in the equipment shop. These are
        // placed here by the traders one by one.
        public static void UpdateInteriorShelves()
        {
            // Clear the shelves of items before drawing any fruit.
            Resource.wallTextures[40] = new Texture(Resource.emptyShelves);
            Resource.wallTextures[41] = new Texture(Resource.emptyShelves);
            Resource.wallTextures[42] = new Texture(Resource.emptyShelves);
            bool hasFruit = false;
            // The sixteen collectibles spread over shelf textures 40–42, three per texture per
            // row. Indices 0–8 go on the lower row (y 14) and 9–15 on the upper row (y 0). i % 3 *
            // 11 gives x 0, 11 or 22. For example, i = 7 draws on texture 42 at x 11, y 14.
            for (byte i = 0; i < 16; i++)
            {
                if (AttributeUtil.Contains(GameState.collectibles, (byte)(i + Constant.TILE_COLLECTIBLES_START)))
                {
                    hasFruit = true;
                    if (i < 3)
                    {
                        Resource.wallTextures[40].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 14);
                    }
                    else if (i < 6)
                    {
                        Resource.wallTextures[41].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 14);
                    }
                    else if (i < 9)
                    {
                        Resource.wallTextures[42].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 14);
                    }
                    else if (i < 12)
                    {
                        Resource.wallTextures[40].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 0);
                    }
                    else if (i < 15)
                    {
                        Resource.wallTextures[41].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 0);
                    }
                    else
                    {
                        Resource.wallTextures[42].DrawOn(Resource.items[i + Constant.TILE_COLLECTIBLES_START], i % 3 * 11, 0);
                    }
                }
            }
            // When no collectibles are held, each shelf gets a cobweb instead.
            if (!hasFruit)
            {
                Resource.wallTextures[40].DrawOn(Resource.cobweb, 0, 0);
                Resource.wallTextures[41].DrawOn(Resource.cobweb, 11, 14);
                Resource.wallTextures[42].DrawOn(Resource.cobweb, 22, 0);
            }
        }

        // This whilst the destruct countdown is ongoing, the countdown readout on the status wall will display the
        // number of seconds that the player has left to survive.
        public static void UpdateInteriorCountdownReadout()
        {
            // The readout is shown only while the countdown is above zero. At zero the else branch
            // restores the normal wall even if destruction is still on.
            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0)
            {
                // The wall is rebuilt from a blank copy each frame so the previous digits are
                // cleared.
                Resource.wallTextures[34] = new Texture(Resource.emptyShipWall2);
                // The units digit always sits at x 16, so one- and two-digit values line up. For
                // example, 27 draws "2" at 12 and "7" at 16.
                if (GameState.destructionCountdown > 9)
                {
                    Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown / 10], 12, 3);
                    Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown % 10], 16, 3);
                }
                else
                {
                    Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown], 16, 3);
                }
                Resource.wallTextures[34].animated = false; // Stop every second wall tile from flickering.
                // Destruct activator is animting, and countdown readout which replaces the health readout is static.
                Resource.wallTextures[12].animated = true;
                Resource.wallTextures[16].animated = true;
            }
            else
            {
                Resource.wallTextures[34] = new Texture(Resource.safeShipWall2);
                Resource.wallTextures[34].animated = true;
                // A lot cooler if the destruct activator is static, and health readout is animated.
                Resource.wallTextures[12].animated = false;
                Resource.wallTextures[16].animated = false; 
            }
        }

        // Every update frame, this method check the crew placed on the quarters. This is managed by the
        // new inventory system.
        public static void UpdateInteriorQuarters()
        {
            foreach (Face3D f in GameState.spaceStationMap.faces)
            {
                if (f == null)
                {
                    break;
                }
                if (f.nodeIndexB == -1)
                {
                    // The first node always represents the bottom left corner.
                    int x = GameState.spaceStationMap.nodes[f.nodeIndexA].tileX;
                    int z = GameState.spaceStationMap.nodes[f.nodeIndexA].tileZ;
                    if (x >= 18 && z >= 25 && x <= 20 && z <= 29)
                    {
                        int texture;
                        if (x == 20 && z == 25)
                        {
                            texture = GetCrewTexture(GameState.crew[4, 0]);
                        }
                        else if (x == 20 && z == 27)
                        {
                            texture = GetCrewTexture(GameState.crew[2, 0]);
                        }
                        else if (x == 20 && z == 29)
                        {
                            texture = GetCrewTexture(GameState.crew[0, 0]);
                        }
                        else if (x == 18 && z == 25)
                        {
                            texture = GetCrewTexture(GameState.crew[5, 0]);
                        }
                        else if (x == 18 && z == 27)
                        {
                            texture = GetCrewTexture(GameState.crew[3, 0]);
                        }
                        else
                        {
                            texture = GetCrewTexture(GameState.crew[1, 0]);
                        }
                        f.textureIndex = texture;
                    }
                }
            }
        }

        // Get the asset for a particular member of crew.
        private static int GetCrewTexture(byte crewType)
        {
            return crewType switch
            {
                1 => 62,
                2 => 63,
                3 => 64,
                4 => 65,
                5 => 66,
                6 => 67,
                7 => 68,
                _ => 70,
            };
        }

        // Builds the tile maps and geometry of the 3D interior from the interior map, and sets up the 3D view.
        public static void SetUp3DInterior()
        {
            // Fresh 64×64 arrays replace any earlier interior, so changes made by ChangeTile do
            // not carry over between setups.
            GameState.wall3dTiles = new short[64, 64];
            GameState.floor3dTiles = new byte[64, 64];
            GameState.ceiling3dTiles = new byte[64, 64];
            GameState.texture3dTiles = new byte[64, 64];
            GameState.entities3d = new Entity3D[128];
            // The 120×60 viewport is centred. On a 200×100 screen it sits at (40, 20).
            Graphics3D.SetUp(120, 60, (ProgramState.screenWidth - 120) / 2, (ProgramState.screenHeight - 60) / 2);
            for (int x = 0; x < 64; x++)
            {
                for (int z = 0; z < 64; z++)
                {
                    // Tiles are copied out of the constant tables, so later ChangeTile calls edit
                    // the copies and never the tables.
                    GameState.wall3dTiles[x, z] = Constant.INTERIOR_GEOMETRY[x, z];
                    GameState.floor3dTiles[x, z] = Constant.INTERIOR_FLOORS[x, z];
                    GameState.ceiling3dTiles[x, z] = Constant.INTERIOR_CEILINGS[x, z];
                    GameState.texture3dTiles[x, z] = Constant.INTERIOR_TEXTURES[x, z];
                }
            }
            // Geometry must be calculated after the tile arrays are filled, because ChangeTile
            // later retextures the faces it produces.
            GeometryUtil.CalculateNewGeometry(ref GameState.spaceStationMap);
            GameState.fov = 100.62241826252883;
            GameState.fovOverlap = 102.62241826252883;
            // fovOverlap is fov + 2 and doubleFov is fov × 2.
            GameState.doubleFov = 201.24483652505765; // 2*FOV
        }

        // Returns true if there is a diagonal wall at the specified tile location. This is used to stop the player
        // walking diagonally into a wall.
        public static bool TileIsDiagonal(int x, int z)
        {
            // Shapes 6–9 are the diagonal walls. WallIsPassable also treats them as blocking.
            switch (GameState.wall3dTiles[x, z])
            {
                case 6:
                case 7:
                case 8:
                case 9: return true;
                default: return false;
            }
        }

        // Return true if the specified tile is passable. This is false for walls, and for empty floor spaces.
        public static bool TileIsPassable(int x, int z)
        {
            // Because FloorIsPassable returns true for every floor, passability here depends on
            // the wall shape alone.
            return WallIsPassable(GameState.wall3dTiles[x, z]) && FloorIsPassable(GameState.floor3dTiles[x, z]);
        }

        // Returns true if the specified floor tile does not count as bedrock.
        public static bool FloorIsPassable(byte floor)
        {
            return true;
        }

        // Returns true if the specified wall type is not a wall, or diagonal wall.
        public static bool WallIsPassable(short wall)
        {
            // Only shapes 0, 4 and 5 can be walked through. Every other shape blocks, including
            // the diagonals 6–9.
            return wall == 0 || wall == 4 || wall == 5;
        }

        // Changes a tile into a specified texture that the wall can be, whilst retaining its shape and type.
        public static void ChangeTile(Map3D map, int x, int z, byte newTexture)
        {
            // The texture changes but wall3dTiles keeps the tile's shape. Every face whose first
            // node lies on the tile is retextured, and its transparency is re-read, so newTexture
            // must index into wallTextures.
            GameState.texture3dTiles[x, z] = newTexture;
            foreach (Face3D f in map.faces)
            {
                if (f == null)
                {
                    break;
                }
                if (map.nodes[f.nodeIndexA].tileX == x && map.nodes[f.nodeIndexA].tileZ == z)
                {
                    f.textureIndex = newTexture;
                    f.isTransparent = (Resource.wallTextures[f.textureIndex].isTransparent);
                }
            }
        }

        // Changes a tile into a specified shape and texture. This can also be used to change door and window
        // positions.
        public static void ChangeTile(Map3D map, int x, int z, short newTile, byte newTexture)
        {
            // The faces are only retextured, not rebuilt. The new shape therefore takes effect
            // through wall3dTiles lookups such as TileIsPassable, while the existing faces keep
            // their geometry.
            GameState.wall3dTiles[x, z] = newTile;
            GameState.texture3dTiles[x, z] = newTexture;
            foreach (Face3D f in map.faces)
            {
                if (f == null)
                {
                    break;
                }
                if (map.nodes[f.nodeIndexA].tileX == x && map.nodes[f.nodeIndexA].tileZ == z)
                {
                    f.textureIndex = newTexture;
                    f.isTransparent = (Resource.wallTextures[f.textureIndex].isTransparent);
                }
            }
        }

        // Moves the player to a given waypoint location.
        public static void Set3DToWaypoint(int waypointIndex)
        {
            // Each waypoint row holds a tile x, a tile z and a direction, in that order.
            GameState.player3dX = Constant.INTERIOR_WAYPOINTS[waypointIndex, 0];
            GameState.player3dZ = Constant.INTERIOR_WAYPOINTS[waypointIndex, 1];
            GameState.player3dDirection = Constant.INTERIOR_WAYPOINTS[waypointIndex, 2];
            UpdateCamera();
        }

        // Syncs the camera position and angle with the player position.
        public static void UpdateCamera()
        {
            // The camera works in units eight times the tile size, and each direction step is 45°.
            // For example, tile 5 gives camera 40, and direction 3 gives an angle of 135.
            GameState.camera3dX = 8 * GameState.player3dX;
            GameState.camera3dZ = 8 * GameState.player3dZ;
            GameState.camera3dAngleY = GameState.player3dDirection * 45;
        }
    }
}
