/*
 * Shared helpers for two mini-games: Spacejack hand scoring and table reset, and tile, wall and
 * entity queries for the MazeBase 3D maze. Spacejack code calls GetTotalsWithAces to score a hand
 * under every high/low ace choice, then GetClosestTotal or GetLowestTotal to reduce those scores
 * to one figure. ResetSpacejack and ResetMazeBase write straight into the static game-state
 * classes, so the next pass of the matching game loop starts from those values. The maze helpers
 * read GameState.wall3dTiles and floor3dTiles, and entity movement goes through TileIsPassable, so
 * walls and wall corners block it.
 */
using Game.Spacejack;

namespace Game {
    class MiniGameUtil {

        /// <summary>
        /// Maps a deck index to its points: the index mod 13, plus 1, gives a rank from 1 to 13,
        /// and ranks above 10 count as 10. E.g. 25 gives 25 % 13 + 1 = 13, scored 10, and 13 gives
        /// 1.
        /// </summary>
        public static byte GetCardValue(byte card) {
            var face = card % 13 + 1;
            return (byte)(face > 10 ? 10 : face);
        }

        /// <summary>
        /// Puts the table back to its start: mode END, an empty pot, no folds, no cards, the bottom
        /// seat first to bet and no winner. The halt flag is left as it is.
        /// </summary>
        public static void ResetSpacejack() {
            SpacejackGameState.mode = SpacejackConstant.END;
            SpacejackGameState.dealCounter = 0;
            SpacejackGameState.pot = 0;
            SpacejackGameState.playerBottomFold = false;
            SpacejackGameState.playerLeftFold = false;
            SpacejackGameState.playerTopFold = false;
            SpacejackGameState.playerRightFold = false;
            // Bets start at -1, so an opponent that has not bet yet never equals the bottom bet in
            // CheckBetsMatch. lastHighestBet starts at 1, which is the lowest bet the bottom seat
            // can place.
            SpacejackGameState.playerBottomBet = -1;
            SpacejackGameState.playerLeftBet = -1;
            SpacejackGameState.playerTopBet = -1;
            SpacejackGameState.playerRightBet = -1;
            SpacejackGameState.lastHighestBet = 1;
            SpacejackGameState.lastCard = 0;
            SpacejackGameState.playerBottomLastCard = 0;
            SpacejackGameState.playerLeftLastCard = 0;
            SpacejackGameState.playerTopLastCard = 0;
            SpacejackGameState.playerRightLastCard = 0;
            // Fresh arrays drop every Card from the previous round and mark all cards as out of
            // play, so GetRandomCard can draw any of them again.
            SpacejackGameState.cardsInPlay = new bool[MiniGameConstant.CARDS_IN_DECK];
            SpacejackGameState.cards = new Card[MiniGameConstant.CARDS_IN_DECK];
            SpacejackGameState.playerBottomHand = new Card[SpacejackConstant.MAX_HAND];
            SpacejackGameState.playerLeftHand = new Card[SpacejackConstant.MAX_HAND];
            SpacejackGameState.playerTopHand = new Card[SpacejackConstant.MAX_HAND];
            SpacejackGameState.playerRightHand = new Card[SpacejackConstant.MAX_HAND];
            SpacejackGameState.playerBetting = SpacejackConstant.BOTTOM_PLAYER;
            SpacejackGameState.playerWon = SpacejackConstant.NO_PLAYER;
            // Gives each opponent a new random frame for the new round.
            Fidget(SpacejackConstant.LEFT_PLAYER);
            Fidget(SpacejackConstant.TOP_PLAYER);
            Fidget(SpacejackConstant.RIGHT_PLAYER);
        }

        /// <summary>
        /// Prepares the maze view: camera height and facing set to 0, an 80×40 3D viewport centred
        /// on the screen, fixed field-of-view values, and the menu state.
        /// </summary>
        public static void ResetMazeBase() {
            GameState.camera3dAngleY = 0;
            GameState.camera3dY = 0;
            // Centring example: a 120×50 screen gives offsets (120 − 80) / 2 = 20 and (50 − 40) /
            // 2 = 5. Integer division rounds odd margins down.
            Graphics3D.SetUp(80, 40, (ProgramState.screenWidth - 80) / 2, (ProgramState.screenHeight - 40) / 2);
            GameState.fov = 67.08161217501922;
            // fovOverlap is fov plus 10, and doubleFov is twice fov.
            GameState.fovOverlap = 77.08161217501922;
            GameState.doubleFov = 134.16322435003843;
            MazeBase.MazeBaseGameState.state = MazeBase.MazeBaseConstant.STATE_MENU;
        }

        /// <summary>
        /// Picks a new animation frame for one opponent, and the left seat's range argument depends
        /// on GameState.doggos. Any other seat value, including the bottom seat, changes nothing.
        /// </summary>
        public static void Fidget(byte player) {
            switch (player) {
                case SpacejackConstant.LEFT_PLAYER:
                    SpacejackGameState.leftFrame = GameUtil.GetRandomFrame(GameState.doggos ? (byte) 7 : (byte) 1);
                    break;
                case SpacejackConstant.TOP_PLAYER:
                    SpacejackGameState.topFrame = GameUtil.GetRandomFrame(4);
                    break;
                case SpacejackConstant.RIGHT_PLAYER:
                    SpacejackGameState.rightFrame = GameUtil.GetRandomFrame(2);
                    break;
            }
        }

        /// <summary>
        /// Returns 16 totals, one for each bit pattern j. A clear bit counts that suit's ace as 11
        /// (bit 0 hearts, 1 diamonds, 2 clubs, 3 spades), and a set bit scores it through
        /// GetCardValue. j = 0 counts every ace high and j = 15 counts none. Suits missing from the
        /// hand make entries repeat, so a hand with no aces yields 16 equal totals.
        /// </summary>
        public static int[] GetTotalsWithAces(Card[] hand) {
            var totals = new int[16];
            for (byte j = 0; j < 16; j++) {
                totals[j] = GetTotal(hand, (j & 1) == 0, (j & 2) == 0, (j & 4) == 0, (j & 8) == 0);
            }
            return totals;
        }

        private static int GetTotal(Card[] hand, bool heartsAceHigh, bool diamondsAceHigh, bool clubsAceHigh, bool spadesAceHigh) {
            var sum = 0;
            foreach (var card in hand) {
                if (card != null) {
                    // Only the four named ace faces can score 11. Every other card, and any ace
                    // whose flag is false, is scored by GetCardValue. Null slots are skipped, so
                    // partly filled hand arrays work.
                    if (heartsAceHigh && card.face == MiniGameConstant.HEARTS_ACE || diamondsAceHigh && card.face == MiniGameConstant.DIAMONDS_ACE || clubsAceHigh && card.face == MiniGameConstant.CLUBS_ACE || spadesAceHigh && card.face == MiniGameConstant.SPADES_ACE) {
                        sum += 11;
                    } else {
                        sum += GetCardValue(card.face);
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Returns the total nearest the goal on either side. Because the comparison is strict, the
        /// earlier entry is kept on a tie: with goal 21, and 19 listed before 23, it returns 19. An
        /// empty array returns 0.
        /// </summary>
        public static int GetClosestTotal(int[] totals, int goal) {
            var closestTotal = 0;
            var leastDifference = int.MaxValue;
            foreach (var total in totals) {
                var difference = global::System.Math.Abs(total - goal);
                if (difference < leastDifference) {
                    closestTotal = total;
                    leastDifference = difference;
                }
            }
            return closestTotal;
        }

        /// <summary>
        /// Returns the smallest entry, which callers use as the bust test. An empty array returns
        /// int.MaxValue.
        /// </summary>
        public static int GetLowestTotal(int[] totals) {
            var lowestTotal = int.MaxValue;
            foreach (var total in totals) {
                if (total < lowestTotal) {
                    lowestTotal = total;
                }
            }
            return lowestTotal;
        }

        /// <summary>
        /// Appends at index entityCount3d and then advances the count. The array must have room at
        /// that index, or the store throws. Coordinates are narrowed to short.
        /// </summary>
        public static void AddEntity(byte type, int x, int z) {
            GameState.entities3d[GameState.entityCount3d] = new Entity3D((short)x, (short)z, type);
            GameState.entityCount3d++;
        }

        /// <summary>
        /// Clears every entity on the given tile, however many there are, and leaves null gaps.
        /// entityCount3d is not changed, so AddEntity keeps writing after the highest index already
        /// used.
        /// </summary>
        public static void RemoveEntity(int x, int z) {
            for (var i = 0; i < GameState.entities3d.Length; i++) {
                var entity = GameState.entities3d[i];
                if (entity != null && entity.tileX == x && entity.tileZ == z) {
                    GameState.entities3d[i] = null;
                }
            }
        }

        public static bool WallIsPassable(short wall) {
            return (wall is 0 or 4 or 5 or 10 or 11 or 16);
        }

        public static bool WallIsDoor(short wall) {
            return (wall is 15 or 17);
        }

        /// <summary>
        /// Every floor value counts as passable, so passability depends on the wall code alone.
        /// </summary>
        public static bool FloorIsPassable(byte floor) {
            return true;
        }

        /// <summary>
        /// Indexes both grids directly, so x and z must lie inside them.
        /// </summary>
        public static bool TileIsPassable(int x, int z) {
            return WallIsPassable(GameState.wall3dTiles[x, z]) && FloorIsPassable(GameState.floor3dTiles[x, z]);
        }

        public static bool TileIsBlocked(int x, int z) {
            return !TileIsPassable(x, z);
        }

        /// <summary>
        /// Of these see-through codes, 0 and 16 are also passable under WallIsPassable, while 14 is
        /// not.
        /// </summary>
        public static bool TileIsTransparent(short tile) {
            return tile is 0 or 14 or 16;
        }

        /// <summary>
        /// True when any of the four neighbours is transparent or a door. Each bound test runs
        /// first, so edge tiles skip neighbours outside a 20×20 grid (indices 0 to 19).
        /// </summary>
        public static bool WallIsExposed(int x, int z)
        {
            return x > 0 && (TileIsTransparent(GameState.wall3dTiles[x - 1, z]) || WallIsDoor(GameState.wall3dTiles[x - 1, z]))
                || x < 19 && (TileIsTransparent(GameState.wall3dTiles[x + 1, z]) || WallIsDoor(GameState.wall3dTiles[x + 1, z]))
                || z > 0 && (TileIsTransparent(GameState.wall3dTiles[x, z - 1]) || WallIsDoor(GameState.wall3dTiles[x, z - 1]))
                || z < 19 && (TileIsTransparent(GameState.wall3dTiles[x, z + 1]) || WallIsDoor(GameState.wall3dTiles[x, z + 1]));
        }

        /// <summary>
        /// Copies the entity's fine position into its geometry node at a quarter of the scale, so
        /// realX 10 becomes node x 2.5.
        /// </summary>
        public static void UpdateEntity(Entity3D entity) {
            var node = MazeBase.MazeBaseGameState.geometry.nodes[entity.node];
            node.x = entity.realX / 4d;
            node.z = entity.realZ / 4d;
        }

        /// <summary>
        /// Moves one tile, and only when the target tile is passable. A diagonal move also needs
        /// both orthogonal neighbours passable, so an entity cannot slip between two wall corners.
        /// North is +z and east is +x. An unrecognised direction leaves the entity where it is.
        /// </summary>
        public static void AttemptToMoveEntityInDirection(Entity3D entity, byte direction) {
            switch (direction) {
                case Constant.FACING_NORTH:
                    if (TileIsPassable(entity.tileX, entity.tileZ + 1)) {
                        entity.tileZ++;
                    }
                    break;
                case Constant.FACING_NORTH_EAST:
                    if (TileIsPassable(entity.tileX, entity.tileZ + 1) &&
                        TileIsPassable(entity.tileX + 1, entity.tileZ) &&
                        TileIsPassable(entity.tileX + 1, entity.tileZ + 1)
                    ) {
                        entity.tileX++;
                        entity.tileZ++;
                    }
                    break;
                case Constant.FACING_EAST:
                    if (TileIsPassable(entity.tileX + 1, entity.tileZ)) {
                        entity.tileX++;
                    }
                    break;
                case Constant.FACING_SOUTH_EAST:
                    if (TileIsPassable(entity.tileX, entity.tileZ - 1) &&
                        TileIsPassable(entity.tileX + 1, entity.tileZ) &&
                        TileIsPassable(entity.tileX + 1, entity.tileZ - 1)
                    ) {
                        entity.tileX++;
                        entity.tileZ--;
                    }
                    break;
                case Constant.FACING_SOUTH:
                    if (TileIsPassable(entity.tileX, entity.tileZ - 1)) {
                        entity.tileZ--;
                    }
                    break;
                case Constant.FACING_SOUTH_WEST:
                    if (TileIsPassable(entity.tileX, entity.tileZ - 1) &&
                        TileIsPassable(entity.tileX - 1, entity.tileZ) &&
                        TileIsPassable(entity.tileX - 1, entity.tileZ - 1)
                    ) {
                        entity.tileX--;
                        entity.tileZ--;
                    }
                    break;
                case Constant.FACING_WEST:
                    if (TileIsPassable(entity.tileX - 1, entity.tileZ)) {
                        entity.tileX--;
                    }
                    break;
                case Constant.FACING_NORTH_WEST:
                    if (TileIsPassable(entity.tileX, entity.tileZ + 1) &&
                        TileIsPassable(entity.tileX - 1, entity.tileZ) &&
                        TileIsPassable(entity.tileX - 1, entity.tileZ + 1)
                    ) {
                        entity.tileX--;
                        entity.tileZ++;
                    }
                    break;
            }
        }

        /// <summary>
        /// Unrecognised entity types fall back to texture 50.
        /// </summary>
        public static byte GetEntityTextureId(Entity3D entity) {
            switch (entity.type) {
                case MazeBase.MazeBaseConstant.ENT_POINTS:
                    return 58;
                case MazeBase.MazeBaseConstant.ENT_KEY:
                    return 61;
                case MazeBase.MazeBaseConstant.ENT_BADDY:
                    return 59;
                default:
                    return 50;
            }
        }

    }
}
