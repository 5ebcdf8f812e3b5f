/*
 * Applies tile rules to an Entity's two layers, ground and air. AddTile and DeconstructTile change
 * tiles, and both record the touched coordinates in GameState.checkForSuperStructureX and Z.
 * DeconstructTile can also give cargo to GameState.inventory, show a running "received" message
 * through ProgramState, and set GameState.activeTilesDirty when an active air tile is involved.
 * Most other methods are membership tests over tile numbers, and DeconstructTile and
 * CheckForSuperStructure rely on them. The rest match multi-tile patterns, grow tiles at random
 * spots, consume resource tiles near a position and manage five fixed sanctuary positions.
 */
using System;

namespace Game {
    class TileUtil {
        private static readonly Random random = new Random();
        /// <summary>
        /// Places the tile on the ground layer when TileIsGround says so, and on the air layer
        /// otherwise. Because TileIsGround lists only non-ground numbers, any unlisted value, 0
        /// included, lands on the ground. The coordinates are stored first, so they name this tile
        /// as the last one changed.
        /// </summary>
        public static void AddTile(Entity entity, int tileX, int tileZ, byte type) {
            GameState.checkForSuperStructureX = tileX;
            GameState.checkForSuperStructureZ = tileZ;
            if (TileIsGround(type)) {
                entity.SetGroundRaw(tileX, tileZ, type);
            } else {
                entity.SetAirRaw(tileX, tileZ, type);
            }
        }

        /// <summary>
        /// Removes what the player takes off a tile, deciding by entity type and by what sits on
        /// the air layer. Stations only ever clear the ground tile, and they return early, which
        /// skips the active-tile check at the end. On other entities, a passable air tile (other
        /// than 239) means the ground tile is removed, a collectible air tile is refused with a
        /// warning, and any other air tile is removed. When giveResourcesToPlayer is set and the
        /// removed tile IsCargo, one unit goes to the inventory.
        /// </summary>
        public static void DeconstructTile(Entity entity, int tileX, int tileZ, bool giveResourcesToPlayer) {
            GameState.checkForSuperStructureX = tileX;
            GameState.checkForSuperStructureZ = tileZ;
            byte groundTile = entity.GetGroundRaw(tileX, tileZ);
            if (entity.type == Constant.ENTITY_TYPE_STATION) {
                if (giveResourcesToPlayer && IsCargo(groundTile)) {
                    InventoryUtil.Give(GameState.inventory, groundTile);
                    // The message counts a streak of the same resource. Removing three tiles of
                    // type 2 in a row shows x1, x2, then x3, while a different resource restarts
                    // the count at 1.
                    if (ProgramState.lastMessageResource == groundTile) {
                        ProgramState.messageQuantity++;
                    } else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity = 1;
                    }
                    ProgramState.lastMessageResource = groundTile;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(groundTile) + " (x" + ProgramState.messageQuantity + ")"));
                }
                entity.SetGroundRaw(tileX, tileZ, 0);
                return;
            }
            byte airTile = entity.GetAirRaw(tileX, tileZ);
            // Tile 239 is passable but is excluded here, so it goes through the air-tile branches
            // below instead of exposing the ground.
            if (TileIsPassable(airTile) && airTile != 239) {
                switch (entity.type) {
                    // Moons replace the ground with 98 and planets with 99, but only when the
                    // ground tile is not passable. All other entity types get ground 0 without
                    // that check.
                    case Constant.ENTITY_TYPE_MOON:
                        if (!TileIsPassable(groundTile)) {
                            if (giveResourcesToPlayer && IsCargo(groundTile)) {
                                InventoryUtil.Give(GameState.inventory, groundTile);
                                if (ProgramState.lastMessageResource == groundTile) {
                                    ProgramState.messageQuantity++;
                                } else {
                                    ProgramState.lastMessageResource = 0;
                                    ProgramState.messageQuantity = 1;
                                }
                                ProgramState.lastMessageResource = groundTile;
                                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(groundTile) + " (x" + ProgramState.messageQuantity + ")"));
                            }
                            // AddTile routes 98 to the ground layer, because TileIsGround has no
                            // case for it.
                            AddTile(entity, tileX, tileZ, 98);
                        }
                        break;
                    case Constant.ENTITY_TYPE_PLANET:
                        if (!TileIsPassable(groundTile)) {
                            if (giveResourcesToPlayer && IsCargo(groundTile)) {
                                InventoryUtil.Give(GameState.inventory, groundTile);
                                if (ProgramState.lastMessageResource == groundTile) {
                                    ProgramState.messageQuantity++;
                                } else {
                                    ProgramState.lastMessageResource = 0;
                                    ProgramState.messageQuantity = 1;
                                }
                                ProgramState.lastMessageResource = groundTile;
                                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(groundTile) + " (x" + ProgramState.messageQuantity + ")"));
                            }
                            AddTile(entity, tileX, tileZ, 99);
                        }
                        break;
                    default:
                        if (giveResourcesToPlayer && IsCargo(groundTile)) {
                            InventoryUtil.Give(GameState.inventory, groundTile);
                            if (ProgramState.lastMessageResource == groundTile) {
                                ProgramState.messageQuantity++;
                            } else {
                                ProgramState.lastMessageResource = 0;
                                ProgramState.messageQuantity = 1;
                            }
                            ProgramState.lastMessageResource = groundTile;
                            ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(groundTile) + " (x" + ProgramState.messageQuantity + ")"));
                        }
                        AddTile(entity, tileX, tileZ, 0);
                        break;
                }
            } else if (airTile >= Constant.TILE_COLLECTIBLES_START) {
                ProgramUtil.SetMessage(ProgramState.language.GetText("collectibleWarning"));
            } else {
                if (giveResourcesToPlayer && IsCargo(airTile)) {
                    InventoryUtil.Give(GameState.inventory, airTile);
                    if (ProgramState.lastMessageResource == airTile) {
                        ProgramState.messageQuantity++;
                    } else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity = 1;
                    }
                    ProgramState.lastMessageResource = airTile;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(airTile) + " (x" + ProgramState.messageQuantity + ")"));
                }
                // Non-planet entities leave 0 in the air layer, while planets refill it with 15,
                // which TileIsPassable also accepts. Tiles 113 and 87 also reset the ground below
                // them to 98, or to 99 on planets.
                if (entity.type != Constant.ENTITY_TYPE_PLANET) {
                    if (airTile == 113 || airTile == 87) {
                        entity.SetGroundRaw(tileX, tileZ, 98);
                    }
                    // Types 212, 213 and 215 to 217 clear a 5 by 5 block centred on the tile and
                    // reset hasChargedEnergyFunnel; type 214 clears 3 by 3. Example: tile 214 at
                    // (10, 10) clears x and z from 9 to 11. The blocks are cleared with SetAir,
                    // while the single-tile default uses SetAirRaw.
                    switch (airTile) {
                        case 212:
                        case 213:
                        case 215:
                        case 216:
                        case 217: {
                            entity.hasChargedEnergyFunnel = false;
                            for (int x = tileX - 2; x <= tileX + 2; x++) {
                                for (int z = tileZ - 2; z <= tileZ + 2; z++) {
                                    entity.SetAir(x, z, 0);
                                }
                            }
                            break;
                        }
                        case 214: {
                            for (int x = tileX - 1; x <= tileX + 1; x++) {
                                for (int z = tileZ - 1; z <= tileZ + 1; z++) {
                                    entity.SetAir(x, z, 0);
                                }
                            }
                            break;
                        }
                        default: {
                            entity.SetAirRaw(tileX, tileZ, 0);
                            break;
                        }
                    }
                } else {
                    // Same as the non-planet branch, except that 99 goes under 113 and 87 and 15
                    // is left in the air layer.
                    if (airTile == 113 || airTile == 87) {
                        entity.SetGroundRaw(tileX, tileZ, 99);
                    }
                    switch (airTile) {
                        case 212:
                        case 213:
                        case 215:
                        case 216:
                        case 217: {
                            entity.hasChargedEnergyFunnel = false;
                            for (int x = tileX - 2; x <= tileX + 2; x++) {
                                for (int z = tileZ - 2; z <= tileZ + 2; z++) {
                                    entity.SetAir(x, z, 15);
                                }
                            }
                            break;
                        }
                        case 214: {
                            for (int x = tileX - 1; x <= tileX + 1; x++) {
                                for (int z = tileZ - 1; z <= tileZ + 1; z++) {
                                    entity.SetAir(x, z, 15);
                                }
                            }
                            break;
                        }
                        default: {
                            entity.SetAirRaw(tileX, tileZ, 15);
                            break;
                        }
                    }
                }
            }
            // Uses the air value read before any change, so the flag is raised even on the warning
            // path if that tile type is active.
            if (AirTileTypeIsActive(airTile)) {
                GameState.activeTilesDirty = true;
            }
        }

        /// <summary>
        /// The two lists below do not overlap, so a tile counts as one or the other.
        /// </summary>
        public static bool TileIsMinableOrExtractable(byte type) {
            return TileIsMinable(type) || TileIsExtractable(type);
        }

        public static bool TileIsMinable(byte type) {
            switch (type) {
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 12:
                case 13:
                case 14:
                    return true;
                default:
                    return false;
            }
        }

        public static bool TileIsExtractable(byte type) {
            switch (type) {
                case 1:
                case 11:
                case 15:
                case 16:
                case 204:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The passable tiles are 0, 15, 17, 218 and 239. DeconstructTile and the 255 wildcard in
        /// CheckForSuperStructure rely on this set.
        /// </summary>
        public static bool TileIsPassable(byte type) {
            switch (type) {
                case 0:
                case 15:
                case 17:
                case 218:
                case 239:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Works by exclusion: the listed numbers are air tiles and return false, and every other
        /// value, including 0, 98 and 99, counts as ground.
        /// </summary>
        public static bool TileIsGround(byte type) {
            switch (type) {
                case 18:
                case 32: case 33: case 34: case 35: case 36: case 37: case 38: case 39:
                case 40: case 41: case 42: case 43: case 44: case 45: case 46: case 47:
                case 64:
                case 65:
                case 86: case 87: case 88: case 89: case 90: case 91: case 92:
                case 94:
                case 95:
                case 97:
                case 103:
                case 105: case 106: case 107: case 108:
                case 110: case 111: case 112: case 113: case 114: case 115: case 116: case 117:
                case 118: case 119: case 120: case 121: case 122: case 123: case 124: case 125:
                case 127: case 128: case 129: case 130: case 131: case 132: case 133: case 134:
                case 135: case 136: case 137: case 138: case 139: case 140: case 141: case 142:
                case 143: case 144: case 145: case 146: case 147: case 148: case 149: case 150:
                case 151: case 152: case 153:
                case 204:
                case 206: case 207: case 208: case 209: case 210: case 211: case 212: case 213:
                case 214: case 215: case 216: case 217:
                case 237:
                case 238:
                case 239:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Every tile except 109, 192 and 196 reports that it needs ground.
        /// </summary>
        public static bool RequiresGround(byte type) {
            switch (type) {
                case 109:
                case 192:
                case 196:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True for the 15 listed numbers; 192 connects roads here but is absent from ConnectsWire.
        /// </summary>
        public static bool ConnectsRoad(byte type) {
            switch (type) {
                case 89:
                case 90:
                case 91:
                case 92:
                case 103:
                case 105:
                case 106:
                case 107:
                case 108:
                case 111:
                case 121:
                case 122:
                case 123:
                case 124:
                case 192:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for 20 listed numbers; 89 to 92, 105 to 108, 111 and 122 to 124 also appear in
        /// ConnectsRoad.
        /// </summary>
        public static bool ConnectsWire(byte type) {
            switch (type) {
                case 86:
                case 88:
                case 89:
                case 90:
                case 91:
                case 92:
                case 105:
                case 106:
                case 107:
                case 108:
                case 110:
                case 111:
                case 112:
                case 113:
                case 117:
                case 122:
                case 123:
                case 124:
                case 125:
                case 196:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tests whether the pattern fits the map with its first cell at (x, z). The map is indexed
        /// [x, z], while the pattern is read as [tileZ, tileX]. Any cell that falls outside the map
        /// fails the whole match, so x = -1 returns false at once; an empty pattern always matches.
        /// A pattern value of 254 accepts map tile 98 or 99, 255 accepts any passable tile or 97 or
        /// 127, and every other value must match exactly.
        /// </summary>
        public static bool CheckForSuperStructure(byte[,] map, byte[,] pattern, int x, int z) {
            int mapWidth = map.GetLength(0);
            int mapHeight = map.GetLength(1);
            int patternWidth = pattern.GetLength(0);
            int patternHeight = pattern.GetLength(1);
            for (int tileX = 0; tileX < patternWidth; tileX++) {
                for (int tileZ = 0; tileZ < patternHeight; tileZ++) {
                    if (x + tileX < 0 || x + tileX >= mapWidth || z + tileZ < 0 || z + tileZ >= mapHeight) {
                        return false;
                    }
                    bool good = false;
                    if (pattern[tileZ, tileX] == 254) {
                        if (map[x + tileX, z + tileZ] == 98 || map[x + tileX, z + tileZ] == 99) {
                            good = true;
                        }
                    } else if (pattern[tileZ, tileX] == 255) {
                        if (TileIsPassable(map[x + tileX, z + tileZ]) || map[x + tileX, z + tileZ] == 127 || map[x + tileX, z + tileZ] == 97) {
                            good = true;
                        }
                    } else {
                        if (map[x + tileX, z + tileZ] == pattern[tileZ, tileX]) {
                            good = true;
                        }
                    }
                    if (!good) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Picks one random tile in the editable area and moves it one step along 98 to 99 to 101,
        /// or from 100 to 101. Any other ground value is left alone, so a call can change nothing.
        /// </summary>
        public static void AddTreeToEntity(Entity entity) {
            int tileX = random.Next(entity.GetWidth());
            int tileZ = random.Next(entity.GetEditableDepth());
            if (entity.GetGroundRaw(tileX, tileZ) == 98) {
                entity.SetGroundRaw(tileX, tileZ, 99);
            } else if (entity.GetGroundRaw(tileX, tileZ) == 99) {
                entity.SetGroundRaw(tileX, tileZ, 101);
            } else if (entity.GetGroundRaw(tileX, tileZ) == 100) {
                entity.SetGroundRaw(tileX, tileZ, 101);
            }
        }

        /// <summary>
        /// Works like AddTreeToEntity, but the chain is 98 to 99 to 100, and 100 stays as it is.
        /// </summary>
        public static void AddGrassToEntity(Entity entity) {
            int tileX = random.Next(entity.GetWidth());
            int tileZ = random.Next(entity.GetEditableDepth());
            if (entity.GetGroundRaw(tileX, tileZ) == 98) {
                entity.SetGroundRaw(tileX, tileZ, 99);
            } else if (entity.GetGroundRaw(tileX, tileZ) == 99) {
                entity.SetGroundRaw(tileX, tileZ, 100);
            }
        }

        /// <summary>
        /// Frees a slot by storing a new ActiveTile whose four values are all -1.
        /// </summary>
        public static void ClearActiveTile(int activeTileIndex) {
            GameState.activeTiles[activeTileIndex] = new ActiveTile(-1, -1, -1, -1);
        }

        /// <summary>
        /// Lists the 19 active air types; DeconstructTile sets activeTilesDirty when it touches one
        /// of them.
        /// </summary>
        public static bool AirTileTypeIsActive(byte tile) {
            switch (tile) {
                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 110:
                    case 111:
                    case 112:
                    case 113:
                    case 114:
                    case 115:
                    case 117:
                    case 118:
                    case 119:
                    case 121:
                    case 124:
                    case 204:
                    case 205:
                    case 213:
                    case 217: {
                        return true;
                    }
                    default: {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Consumes one matching air tile among the four orthogonal neighbours, checked left,
        /// right, z - 1, then z + 1, and replaces the first match with replaceWith. A request for
        /// 127 succeeds without consuming anything while hasChargedEnergyFunnel is set. Returns
        /// false when no neighbour matches.
        /// </summary>
        public static bool UseConnectedResource(Entity entity, int x, int z, byte resource, byte replaceWith) {
            if (resource == 127 && entity.hasChargedEnergyFunnel) {
                return true;
            }
            if (entity.GetAir(x - 1, z) == resource) {
                entity.SetAirRaw(x - 1, z, replaceWith);
                return true;
            }
            if (entity.GetAir(x + 1, z) == resource) {
                entity.SetAirRaw(x + 1, z, replaceWith);
                return true;
            }
            if (entity.GetAir(x, z - 1) == resource) {
                entity.SetAirRaw(x, z - 1, replaceWith);
                return true;
            }
            if (entity.GetAir(x, z + 1) == resource) {
                entity.SetAirRaw(x, z + 1, replaceWith);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same rule over a 5 by 5 square that includes (x, z) itself, scanned x-major
        /// from the lowest corner, and replaces only the first match. Example: for (10, 10) the
        /// scan starts at (8, 8), then (8, 9), and reaches (9, 8) after all five z values at x = 8.
        /// </summary>
        public static bool UseResource(Entity entity, int x, int z, byte resource, byte replaceWith) {
            if (resource == 127 && entity.hasChargedEnergyFunnel) {
                return true;
            }
            for (int tileX = x - 2; tileX <= x + 2; tileX++) {
                for (int tileZ = z - 2; tileZ <= z + 2; tileZ++) {
                    if (entity.GetAir(tileX, tileZ) == resource) {
                        entity.SetAirRaw(tileX, tileZ, replaceWith);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the cargo tiles, the ones DeconstructTile hands to the inventory. Any value
        /// outside the listed cases, including a negative one, is not cargo.
        /// </summary>
        public static bool IsCargo(short tile) {
            switch (tile) {
                    case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 8: case 9: case 10:
                    case 12: case 13: case 14:
                    case 18:
                    case 32: case 33: case 34: case 35: case 36: case 37: case 38: case 39:
                    case 40: case 41: case 42: case 43: case 44: case 45: case 46: case 47:
                    case 64:
                    case 65:
                    case 96:
                    case 97:
                    case 114:
                    case 118:
                    case 128: case 129: case 130: case 131: case 132: case 133: case 134: case 135:
                    case 136: case 137: case 138: case 139: case 140: case 141: case 142: case 143:
                    case 144: case 145: case 146: case 147: case 148: case 149: case 150: case 151:
                    case 152: case 153:
                    case 206: case 207: case 208: case 209: case 210:
                    case 237:
                    case 238:
                        return true;
                    default:
                        return false;
            }
        }

        /// <summary>
        /// True for the 14 listed tiles only.
        /// </summary>
        public static bool TileCanBeToggled(byte tile) {
            switch (tile) {
                    case 86:
                    case 87:
                    case 88:
                    case 89:
                    case 90:
                    case 91:
                    case 92:
                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 112:
                    case 113:
                    case 117:
                        return true;
                    default:
                        return false;
            }
        }

        /// <summary>
        /// True for the 29 listed air tiles only.
        /// </summary>
        public static bool AirTileDrawsSpecial(byte tile) {
            switch (tile) {
                    case 16:
                    case 17:
                    case 35:
                    case 93:
                    case 97:
                    case 104:
                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 112:
                    case 113:
                    case 117:
                    case 127:
                    case 131:
                    case 140:
                    case 142:
                    case 192:
                    case 196:
                    case 204:
                    case 205:
                    case 211:
                    case 212:
                    case 213:
                    case 214:
                    case 215:
                    case 216:
                    case 217:
                    case 239:
                        return true;
                    default:
                        return false;
            }
        }

        /// <summary>
        /// Addons are exactly 145 to 153, and IsCargo accepts all of them as well.
        /// </summary>
        public static bool TileIsAddon(short tile) {
            switch (tile) {
                case 145:
                case 146:
                case 147:
                case 148:
                case 149:
                case 150:
                case 151:
                case 152:
                case 153:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks only at the four orthogonal neighbours, never at diagonals or the tile itself.
        /// </summary>
        public static bool TileIsAdjacentToGround(Entity entity, int x, int z, byte groundTile) {
            return entity.GetGround(x - 1, z) == groundTile || entity.GetGround(x + 1, z) == groundTile || entity.GetGround(x, z - 1) == groundTile || entity.GetGround(x, z + 1) == groundTile;
        }

        public static bool TileIsAdjacentToAir(Entity entity, int x, int z, byte airTile) {
            return entity.GetAir(x - 1, z) == airTile || entity.GetAir(x + 1, z) == airTile || entity.GetAir(x, z - 1) == airTile || entity.GetAir(x, z + 1) == airTile;
        }

        /// <summary>
        /// Matches each super structure as a ground pattern at (x, z) and an air pattern at the
        /// same x but GetEditableDepth further along z in the same map, so both layers must fit.
        /// The first match in the order listed wins and its tile number is returned; 0 is returned
        /// when none fits.
        /// </summary>
        public static byte FindSuperStructure(Entity entity, int x, int z) {
            if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_VERSE_PORTAL_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_VERSE_PORTAL_AIR, x, z + entity.GetEditableDepth())) {
                return 212;
            } else if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR, x, z + entity.GetEditableDepth())) {
                return 213;
            } else if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_SHIP_FACTORY_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_SHIP_FACTORY_AIR, x, z + entity.GetEditableDepth())) {
                return 214;
            } else if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_TERRAFORMER_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_TERRAFORMER_AIR, x, z + entity.GetEditableDepth())) {
                return 215;
            } else if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_AIR, x, z + entity.GetEditableDepth())) {
                return 216;
            } else if (CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_ORB_GROUND, x, z) && CheckForSuperStructure(entity.GetMap(), Constant.SUPER_STRUCTURE_ORB_AIR, x, z + entity.GetEditableDepth())) {
                return 206;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// The sanctuary is complete only when each of the five fixed positions holds its own tile
        /// from 206 to 210.
        /// </summary>
        public static bool SanctuaryCompleted(Entity entity) {
            return entity.GetAir(32, 8) == 206 && entity.GetAir(16, 16) == 207 && entity.GetAir(48,16) == 208 && entity.GetAir(24,24) == 209 && entity.GetAir(40,24) == 210;
        }

        /// <summary>
        /// Puts tile 16 back at the same five positions that SanctuaryCompleted checks.
        /// </summary>
        public static void ClearSanctuary(Entity entity) {
            entity.SetAir(32, 8, 16);
            entity.SetAir(16, 16, 16);
            entity.SetAir(48, 16, 16);
            entity.SetAir(24, 24, 16);
            entity.SetAir(40, 24, 16);
        }

        /// <summary>
        /// Flips each air tile hit at radius 1 to 5, for every whole degree, between 16 and 0, but
        /// only inside the fixed bounds 0 to 62 in x and 0 to 30 in z. Truncation makes many angle
        /// and radius pairs land on the same tile, and each hit flips it again, so the result
        /// depends on how often a tile is hit. Example: for non-negative x and z at radius 1, only
        /// angle 0 reaches (x + 1, z), while angles 1 to 89 truncate to (x, z) itself.
        /// </summary>
        public static void GenerateSanctuaryCloud(Entity entity, int x, int z) {
            for (int angle = 0; angle < 360; angle++) {
                for (int radius = 1; radius < 6; radius++) {
                    int tileX = (int)(x + Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * radius);
                    int tileZ = (int)(z + Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * radius);
                    if (tileX >= 0 && tileX < 63 && tileZ >= 0 && tileZ < 31) {
                        if (entity.GetAir(tileX, tileZ) == 16) {
                            entity.SetAir(tileX, tileZ, 0);
                        } else {
                            entity.SetAir(tileX, tileZ, 16);
                        }
                    }
                }
            }
            // The centre is set to 211 last, which overrides all its flips.
            entity.SetAir(x, z, 211);
        }
    }
}
