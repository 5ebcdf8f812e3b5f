/*
 * Draws one map cell of a two-layer tile grid as coloured text characters through Graphics2D.
 * DrawAirOnGround and DrawScaledAirOnGround are the entry points. They draw the ground layer first
 * and then the air layer, so the air character lands on top of the ground. Each layer goes to one
 * of several drawers. Road and wire ground ids go to a connector drawer, which checks the four
 * neighbouring tiles of the entity and picks a box-drawing glyph. Other ids use the colour and
 * character tables in Constant, or a hand-built sprite. Animation reads shared frame counters in
 * GameState and ProgramState.flash, and flicker effects use one shared Random.
 */
namespace Game {
	internal class TileDrawUtil {

		/// <summary>
		/// One Random shared by every call. It gives the per-draw colour or visibility flicker in
		/// several DrawSpecialAirTile cases, so those cells can change on every redraw even when no
		/// frame counter has changed.
		/// </summary>
		private static readonly global::System.Random random;

		static TileDrawUtil() {
			random = new global::System.Random();
		}

		/// <summary>
		/// drawX/drawY is the screen origin and x/z is the tile position added to it to get the
		/// screen cell. The unshifted x/z is still passed on so the animation patterns follow tile
		/// coordinates. actualTileX, not x, is the column used for the neighbour lookups of
		/// connector tiles. Ground id 0 draws no ground at all. Air ids 0, 15 and 218 draw nothing.
		/// </summary>
		public static void DrawAirOnGround(Entity entity, byte airTile, byte groundTile, int drawX, int drawY, int x, int z, int actualTileX, bool lit, short groundColour) {
			if (groundTile != 0) {
				// AirTileDrawsSpecial is also asked about ground ids. When it is true, the ground
				// tile is drawn as a road or wire connector instead of from the ground tables.
				if (TileUtil.AirTileDrawsSpecial(groundTile)) {
					DrawConnectorGroundTile(entity, groundTile, drawX + x, drawY + z, x, z, actualTileX, groundColour, lit);
				} else {
					DrawNormalGroundTile(groundTile, drawX + x, drawY + z, x, z, groundColour, lit);
				}
			}
			// Air is drawn only after the ground, so whatever the air drawer leaves in place shows
			// the ground colour beneath it.
			switch (airTile) {
				case 0:
				case 15:
				case 218:
					return;

				default:
					if (TileUtil.AirTileDrawsSpecial(airTile)) {
						// These special ids return without drawing here, even though
						// DrawSpecialAirTile has cases for most of them.
						if (airTile == 93 || airTile == 212 || airTile == 213 || airTile == 214 || airTile == 215 || airTile == 216 || airTile == 217) {
							return;
						} else {
							DrawSpecialAirTile(airTile, drawX + x, drawY + z, groundColour, lit);
						}
					} else {
						DrawNormalAirTile(airTile, drawX + x, drawY + z, x, z, lit);
					}
					return;
			}
		}

		/// <summary>
		/// Same routing as DrawAirOnGround, but the screen position is scaled and truncated toward
		/// zero, and the tile coordinates stay unscaled. For example, drawX 10, x 3 and scale 0.5
		/// give (10+3)*0.5 = 6.5, which is drawn at column 6. With scale below 1, neighbouring
		/// tiles can therefore land on the same cell, and the later draw wins.
		/// </summary>
		public static void DrawScaledAirOnGround(Entity entity, byte airTile, byte groundTile, int drawX, int drawY, int x, int z, int actualTileX, bool lit, short groundColour, float scale) {
			if (groundTile != 0) {
				if (TileUtil.AirTileDrawsSpecial(groundTile)) {
					DrawConnectorGroundTile(entity, groundTile, (int)((drawX + x) * scale), (int)((drawY + z) * scale), x, z, actualTileX, groundColour, lit);
				} else {
					DrawNormalGroundTile(groundTile, (int)((drawX + x) * scale), (int)((drawY + z) * scale), x, z, groundColour, lit);
				}
			}
			switch (airTile) {
				case 0:
				case 15:
				case 218:
					return;

				default:
					if (TileUtil.AirTileDrawsSpecial(airTile)) {
						if (airTile == 93 || airTile == 212 || airTile == 213 || airTile == 214 || airTile == 215 || airTile == 216 || airTile == 217) {
							return;
						} else {
							DrawSpecialAirTile(airTile, (int)((drawX + x) * scale), (int)((drawY + z) * scale), groundColour, lit);
						}
					} else {
						DrawNormalAirTile(airTile, (int)((drawX + x) * scale), (int)((drawY + z) * scale), x, z, lit);
					}
					return;
			}
		}

		/// <summary>
		/// Builds the four connection flags in north, east, south, west order. North is z-1 and
		/// east is actualTileX+1. A side counts as connected when the neighbour's ground or air id
		/// passes the matching ConnectsRoad or ConnectsWire test, so a connector joins up with
		/// items in either layer. Any id other than the two handled here only raises a warning and
		/// leaves the cell undrawn.
		/// </summary>
		public static void DrawConnectorGroundTile(Entity entity, byte groundTile, int drawX, int drawY, int x, int z, int actualTileX, short groundColour, bool tileLit) {
			switch (groundTile) {
				case 192:
					DrawConnector(
						groundTile,
						drawX, drawY, groundColour, tileLit,
						TileUtil.ConnectsRoad(entity.GetGround(actualTileX, z - 1)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX, z - 1)),
						TileUtil.ConnectsRoad(entity.GetGround(actualTileX + 1, z)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX + 1, z)),
						TileUtil.ConnectsRoad(entity.GetGround(actualTileX, z + 1)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX, z + 1)),
						TileUtil.ConnectsRoad(entity.GetGround(actualTileX - 1, z)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX - 1, z))
					);
					return;

				case 196:
					DrawConnector(
						groundTile,
						drawX, drawY, groundColour, tileLit,
						TileUtil.ConnectsWire(entity.GetGround(actualTileX, z - 1)) || TileUtil.ConnectsWire(entity.GetAir(actualTileX, z - 1)),
						TileUtil.ConnectsWire(entity.GetGround(actualTileX + 1, z)) || TileUtil.ConnectsWire(entity.GetAir(actualTileX + 1, z)),
						TileUtil.ConnectsWire(entity.GetGround(actualTileX, z + 1)) || TileUtil.ConnectsWire(entity.GetAir(actualTileX, z + 1)),
						TileUtil.ConnectsWire(entity.GetGround(actualTileX - 1, z)) || TileUtil.ConnectsWire(entity.GetAir(actualTileX - 1, z))
					);
					return;

				default:
					ProgramUtil.SetWarning("Trying to draw connector for " + groundTile);
					return;
			}
		}

		/// <summary>
		/// Gets colours and the glyph by indexing the Constant ground tables with the tile id. So
		/// every id that reaches this method must be a valid index in all three tables. Id 0 draws
		/// nothing.
		/// </summary>
		public static void DrawNormalGroundTile(byte groundTile, int drawX, int drawY, int x, int z, short dynamicSoilColour, bool tileLit) {
			if (groundTile != 0) {
				short groundForeground = 15;
				short groundBackground = 16;
				short actualColour = 16;
				char groundCharacter = ' ';

				if (groundTile > 0) {
					groundBackground = actualColour = Constant.GROUND_BACK_COLOURS[groundTile];
				}
				if (groundTile > 0) {
					groundCharacter = Constant.GROUND_CHARACTERS[groundTile];
					groundForeground = Constant.GROUND_FRONT_COLOURS[groundTile];
				}

				// Table background 17 is a placeholder for the caller's dynamicSoilColour. Table
				// background 18 is a flashing background.
				if (groundBackground == 17) {
					groundBackground = dynamicSoilColour;
				} else if (groundBackground == 18) {
					// On a flash tick the background is colour 4. Otherwise it is actualColour,
					// which is still the raw table value 18.
					groundBackground = ProgramState.flash ? (short)4 : actualColour;
				}

				// Ground id 1 shows its character only on one cell of each 7-by-4 block of tiles:
				// the cell whose x%7 and z%4 equal the current fluid frame. All other cells of
				// that id show a blank over the background. For example, x 9 and z 6 give (2,2),
				// so the glyph appears only while fluidFrameX is 2 and fluidFrameZ is 2. Negative
				// coordinates give negative remainders and never match a non-negative frame.
				if (groundTile == 1) {
					int frameX = x % 7;
					int frameZ = z % 4;
					if (frameX != GameState.fluidFrameX || frameZ != GameState.fluidFrameZ) {
						groundCharacter = ' ';
					}
				}

				// Lighting brightens only the background. The foreground colour stays the same
				// whether the tile is lit or not.
				Graphics2D.DrawCharacter(groundForeground, tileLit ? Colour.Brighten(groundBackground) : groundBackground, groundCharacter, drawX, drawY);
			}
		}

		/// <summary>
		/// Ids 0, 15 and 218 skip the table lookup and keep the defaults: a blank character in
		/// colour 15 over background 16. Every other id must be a valid index into the three
		/// Constant air tables.
		/// </summary>
		public static void DrawNormalAirTile(byte airTile, int drawX, int drawY, int x, int z, bool tileLit) {
			short airForeground = 15;
			short airBackground = 16;
			char airCharacter = ' ';

			switch (airTile) {
				case 0:
				case 15:
				case 218:
					break;

				default:
					airCharacter = Constant.AIR_CHARACTERS[airTile];
					airForeground = Constant.AIR_FRONT_COLOURS[airTile];
					airBackground = Constant.AIR_BACK_COLOURS[airTile];
					break;
			}

			// Air id 1 keeps its glyph only where (x%7, z%4) is (0,0) or (2,2), so it appears
			// twice in each 7-by-4 block of tiles. For example, x 14 and z 8 give (0,0) and show
			// the glyph, while x 15 and z 8 give (1,0) and show a blank.
			if (airTile == 1) {
				int frameX = x % 7;
				int frameZ = z % 4;
				if (!((frameX == 0 && frameZ == 0) || (frameX == 2 && frameZ == 2))) {
					airCharacter = ' ';
				}
			}

			// Background 16 calls the overload with no background argument. Background 18 does the
			// same except on flash ticks, when it forces background 4. Only the last branch
			// applies lighting, which brightens the table background.
			if (airBackground == 16) {
				Graphics2D.DrawCharacter(airForeground, airCharacter, drawX, drawY);
			} else if (airBackground == 18) {
				if (ProgramState.flash) {
					Graphics2D.DrawCharacter(airForeground, 4, airCharacter, drawX, drawY);
				} else {
					Graphics2D.DrawCharacter(airForeground, airCharacter, drawX, drawY);
				}
			} else {
				Graphics2D.DrawCharacter(airForeground, tileLit ? Colour.Brighten(airBackground) : airBackground, airCharacter, drawX, drawY);
			}
		}

		public static void DrawSpecialAirTile(byte airTile, int drawX, int drawY, short groundColour, bool lit) {
			// The id cases only run when the anchor cell is inside the screen. This also keeps the
			// screen[drawX, drawY] read in case 97 within the buffer.
			if (drawX >= 0 && drawX < ProgramState.screenWidth && drawY >= 0 && drawY < ProgramState.screenHeight) {
				switch (airTile) {
					case 16:
						// Each redraw picks foreground 15 or 11 with equal odds from the shared
						// Random, so the cell flickers.
						Graphics2D.DrawCharacter(random.Next(2) == 0 ? (short)15 : (short)11, 0, '█', drawX, drawY);
						break;

					case 17:
						// Draws on about two of three calls. On the other calls the cell keeps
						// whatever was drawn there before, for example the ground.
						if (random.Next(3) != 0) {
							Graphics2D.DrawCharacter(10, 5, '░', drawX, drawY);
						}
						break;

					case 35:
						Graphics2D.DrawCharacter(random.Next(2) == 0 ? (short)10 : (short)2, groundColour, '▲', drawX, drawY);
						break;

					case 97: {
						// Reads the background already in the screen buffer at this cell. The
						// result therefore depends on the ground having been drawn first. A
						// background of 3 or 11 shows the glyph on every frame.
						short bg = Graphics2D.screen[drawX, drawY].BackColour;
						if (bg == 3 || bg == 11) {
							Graphics2D.DrawCharacter(15, '☺', drawX, drawY);
						} else {
							// The three tileFrame tests are the same as (drawX%3 + drawY%3) % 3 ==
							// tileFrame, so a diagonal stripe of glyphs moves by one column each
							// frame. For example, drawX 5 and drawY 7 give remainders 2 and 1,
							// summing to 3 and so to 0, so the cell is drawn only on frame 0. When
							// tileFrame is outside 0..2, no cell is drawn.
							int remainderX = drawX % 3;
							int remainderY = drawY % 3;
							if ((GameState.tileFrame == 0 && ((remainderX == 0 && remainderY == 0) || (remainderX == 2 && remainderY == 1) || (remainderX == 1 && remainderY == 2))) ||
								(GameState.tileFrame == 1 && ((remainderX == 2 && remainderY == 2) || (remainderX == 1 && remainderY == 0) || (remainderX == 0 && remainderY == 1))) ||
								(GameState.tileFrame == 2 && ((remainderX == 0 && remainderY == 2) || (remainderX == 1 && remainderY == 1) || (remainderX == 2 && remainderY == 0)))
							) {
								Graphics2D.DrawCharacter(15, '☺', drawX, drawY);
							}
						}
						break;
					}

					case 104:
						Graphics2D.DrawCharacter(lit ? (short)7 : (short)8, ProgramState.flash ? (short)4 : (short)1, '◘', drawX, drawY);
						break;

					case 105:
						Graphics2D.DrawCharacter(0, groundColour, ProgramState.flash ? '¥' : 'Y', drawX, drawY);
						break;

					case 106:
						Graphics2D.DrawCharacter(1, groundColour, ProgramState.flash ? '±' : '+', drawX, drawY);
						break;

					case 107:
						Graphics2D.DrawCharacter(0, groundColour, ProgramState.flash ? 'A' : 'Å', drawX, drawY);
						break;

					case 108:
						Graphics2D.DrawCharacter(0, groundColour, ProgramState.flash ? 'n' : 'ñ', drawX, drawY);
						break;

					case 112:
						// Flash swaps both the background, between groundColour and 12, and the
						// glyph, between '◘' and '◙'.
						Graphics2D.DrawCharacter(0, ProgramState.flash ? groundColour : (short)12, ProgramState.flash ? '◘' : '◙', drawX, drawY);
						break;

					case 113:
						Graphics2D.DrawCharacter(0, groundColour, ProgramState.flash ? 'ì' : 'í', drawX, drawY);
						break;

					case 117:
						Graphics2D.DrawCharacter(ProgramState.flash ? (short)5 : (short)4, 15, '⌂', drawX, drawY);
						break;

					case 127: {
						// Uses the same moving diagonal stripe as case 97: the 'z' appears where
						// (drawX%3 + drawY%3) % 3 equals tileFrame. Cells off the stripe only get
						// foreground 11, so whatever character is already there stays, in a new
						// colour.
						int remainderX = drawX % 3;
						int remainderY = drawY % 3;
						if ((GameState.tileFrame == 0 && ((remainderX == 0 && remainderY == 0) || (remainderX == 2 && remainderY == 1) || (remainderX == 1 && remainderY == 2))) ||
							(GameState.tileFrame == 1 && ((remainderX == 2 && remainderY == 2) || (remainderX == 1 && remainderY == 0) || (remainderX == 0 && remainderY == 1))) ||
							(GameState.tileFrame == 2 && ((remainderX == 0 && remainderY == 2) || (remainderX == 1 && remainderY == 1) || (remainderX == 2 && remainderY == 0)))
						) {
							Graphics2D.DrawCharacter(15, ProgramState.flash ? 'Z' : 'z', drawX, drawY);
						} else {
							Graphics2D.SetForeground(11, drawX, drawY);
						}
						break;
					}

					case 131:
						Graphics2D.DrawCharacter(random.Next(2) == 0 ? (short)10 : (short)2, groundColour, '♠', drawX, drawY);
						break;

					case 140:
						Graphics2D.DrawCharacter(random.Next(2) == 0 ? (short)10 : (short)6, 5, '░', drawX, drawY);
						break;

					case 142:
						Graphics2D.DrawCharacter(lit ? (short)7 : (short)8, random.Next(2) == 0 ? (short)1 : (short)11, '◘', drawX, drawY);
						break;

					case 204:
						Graphics2D.DrawCharacter(lit ? (short)8 : (short)0, groundColour, ProgramState.flash ? 'X' : '┼', drawX, drawY);
						break;

					case 205:
						// Here the glyph follows the tile animation frame, not the flash state:
						// '╬' on frame 0 and '┼' on every other frame.
						Graphics2D.DrawCharacter(lit ? (short)4 : (short)12, groundColour, GameState.tileFrame == 0 ? '╬' : '┼', drawX, drawY);
						break;

					case 211:
						Graphics2D.DrawCharacter(random.Next(2) == 0 ? (short)15 : (short)11, 0, '◘', drawX, drawY);
						break;

					// A multi-cell sprite around the anchor. Four '♦' are two cells away and the
					// centre is '@'. The ring of eight cells around the centre is redrawn from the
					// tileFrame case below.
					case 212:
						Graphics2D.DrawCharacter(10, 5, '♦', drawX - 2, drawY);
						Graphics2D.DrawCharacter(10, 5, '♦', drawX + 2, drawY);
						Graphics2D.DrawCharacter(10, 5, '♦', drawX, drawY - 2);
						Graphics2D.DrawCharacter(10, 5, '♦', drawX, drawY + 2);
						Graphics2D.DrawCharacter(12, 0, '@', drawX, drawY);
						// Frames 1 and 2 have their own layouts. Frame 0 and any other value fall
						// to the default layout.
						switch (GameState.tileFrame) {
							default:
								Graphics2D.DrawCharacter(0, 0, ' ', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX - 1, drawY);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX + 1, drawY);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX, drawY + 1);
								Graphics2D.DrawCharacter(0, 0, ' ', drawX + 1, drawY + 1);
								break;

							case 1:
								Graphics2D.DrawCharacter(5, 0, '▀', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 0, ' ', drawX - 1, drawY);
								Graphics2D.DrawCharacter(0, 0, ' ', drawX + 1, drawY);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX, drawY + 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX + 1, drawY + 1);
								break;

							case 2:
								Graphics2D.DrawCharacter(0, 0, ' ', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '▄', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(5, 0, '█', drawX - 1, drawY);
								Graphics2D.DrawCharacter(5, 0, '█', drawX + 1, drawY);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(5, 0, '▀', drawX, drawY + 1);
								Graphics2D.DrawCharacter(0, 0, ' ', drawX + 1, drawY + 1);
								break;
						}
						break;

					case 213:
						Graphics2D.DrawCharacter(11, groundColour, '0', drawX, drawY);
						// The centre '0' stays fixed. Each frame redraws the 5-by-5 body around it
						// and differs only in which edge cells use foreground 11 instead of 15, so
						// the highlight moves from frame to frame.
						switch (GameState.tileFrame) {
							default:
								Graphics2D.DrawCharacter(11, 15, '¶', drawX, drawY - 2);
								Graphics2D.DrawCharacter(11, groundColour, '▄', drawX - 2, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX, drawY - 1);
								Graphics2D.DrawCharacter(11, groundColour, '▀', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 2, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '█', drawX - 2, drawY);
								Graphics2D.DrawCharacter(11, 15, '▄', drawX + 2, drawY);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 2, drawY + 1);
								Graphics2D.DrawCharacter(11, groundColour, '▄', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 1, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 2, drawY + 1);
								Graphics2D.DrawCharacter(11, 15, '8', drawX, drawY + 2);
								break;

							case 1:
								Graphics2D.DrawCharacter(11, 15, '¶', drawX, drawY - 2);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 2, drawY - 1);
								Graphics2D.DrawCharacter(11, groundColour, '▀', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(11, groundColour, '▄', drawX + 2, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '█', drawX - 2, drawY);
								Graphics2D.DrawCharacter(15, groundColour, '█', drawX + 2, drawY);
								Graphics2D.DrawCharacter(11, groundColour, '▀', drawX - 2, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 1, drawY + 1);
								Graphics2D.DrawCharacter(11, groundColour, '▀', drawX + 2, drawY + 1);
								Graphics2D.DrawCharacter(11, 15, '8', drawX, drawY + 2);
								break;

							case 2:
								Graphics2D.DrawCharacter(11, 15, '¶', drawX, drawY - 2);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 2, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(11, groundColour, '▀', drawX, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 2, drawY - 1);
								Graphics2D.DrawCharacter(11, 15, '▀', drawX - 2, drawY);
								Graphics2D.DrawCharacter(11, 15, '▀', drawX + 2, drawY);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 2, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▄', drawX, drawY + 1);
								Graphics2D.DrawCharacter(11, groundColour, '▄', drawX + 1, drawY + 1);
								Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 2, drawY + 1);
								Graphics2D.DrawCharacter(11, 15, '8', drawX, drawY + 2);
								break;
						}
						break;

					case 214:
						Graphics2D.DrawCharacter(0, 15, 'Φ', drawX, drawY);
						// The centre 'Φ' stays fixed and the eight surrounding glyphs change with
						// tileFrame. The default layout covers frame 0 and any value other than 1
						// or 2.
						switch (GameState.tileFrame) {
							default:
								Graphics2D.DrawCharacter(0, 15, 'n', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '♦', drawX - 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '_', drawX + 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '↑', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '←', drawX, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '▲', drawX + 1, drawY + 1);
								break;

							case 1:
								Graphics2D.DrawCharacter(0, 15, 'n', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '♦', drawX - 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '\\', drawX + 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '↑', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '▲', drawX, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '←', drawX + 1, drawY + 1);
								break;

							case 2:
								Graphics2D.DrawCharacter(0, 15, 'ⁿ', drawX - 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '▒', drawX + 1, drawY - 1);
								Graphics2D.DrawCharacter(0, 15, '♦', drawX - 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '\\', drawX + 1, drawY);
								Graphics2D.DrawCharacter(0, 15, '▲', drawX - 1, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '←', drawX, drawY + 1);
								Graphics2D.DrawCharacter(0, 15, '←', drawX + 1, drawY + 1);
								break;
						}
						break;

					case 215:
						// A still 5-by-5 sprite with no frame or flash dependence. Its cells use
						// foreground 7 over the ground colour, so the block matches whatever
						// ground colour the caller passes.
						Graphics2D.DrawCharacter(7, groundColour, 'Ä', drawX, drawY);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX, drawY - 2);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX - 1, drawY - 1);
						Graphics2D.DrawCharacter(7, groundColour, '▀', drawX, drawY - 1);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX + 1, drawY - 1);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX - 2, drawY);
						Graphics2D.DrawCharacter(7, groundColour, '▒', drawX - 1, drawY);
						Graphics2D.DrawCharacter(7, groundColour, '▒', drawX + 1, drawY);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX + 2, drawY);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX - 2, drawY + 1);
						Graphics2D.DrawCharacter(7, groundColour, '▒', drawX - 1, drawY + 1);
						Graphics2D.DrawCharacter(7, groundColour, '▒', drawX + 1, drawY + 1);
						Graphics2D.DrawCharacter(7, groundColour, '█', drawX + 2, drawY + 1);
						Graphics2D.DrawCharacter(7, groundColour, '▀', drawX - 1, drawY + 2);
						Graphics2D.DrawCharacter(7, groundColour, '▀', drawX, drawY + 2);
						Graphics2D.DrawCharacter(7, groundColour, '▀', drawX + 1, drawY + 2);
						break;

					case 216:
						// A still 5-by-5 sprite. The top and bottom rows use the ground colour as
						// background, and the inner cells are forced to background 0. Case 217
						// below has the same layout with background 9 in place of 0.
						Graphics2D.DrawCharacter(10, 0, '±', drawX, drawY);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 1, drawY - 2);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX, drawY - 2);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 1, drawY - 2);
						Graphics2D.DrawCharacter(15, 0, '█', drawX - 2, drawY - 1);
						Graphics2D.DrawCharacter(15, 0, '▀', drawX - 1, drawY - 1);
						Graphics2D.DrawCharacter(0, 0, ' ', drawX, drawY - 1);
						Graphics2D.DrawCharacter(15, 0, '▀', drawX + 1, drawY - 1);
						Graphics2D.DrawCharacter(15, 0, '█', drawX + 2, drawY - 1);
						Graphics2D.DrawCharacter(15, 0, '█', drawX - 2, drawY);
						Graphics2D.DrawCharacter(0, 0, ' ', drawX - 1, drawY);
						Graphics2D.DrawCharacter(0, 0, ' ', drawX + 1, drawY);
						Graphics2D.DrawCharacter(15, 0, '█', drawX + 2, drawY);
						Graphics2D.DrawCharacter(15, 0, '█', drawX - 2, drawY + 1);
						Graphics2D.DrawCharacter(15, 0, '▄', drawX - 1, drawY + 1);
						Graphics2D.DrawCharacter(0, 0, ' ', drawX, drawY + 1);
						Graphics2D.DrawCharacter(15, 0, '▄', drawX + 1, drawY + 1);
						Graphics2D.DrawCharacter(15, 0, '█', drawX + 2, drawY + 1);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 1, drawY + 2);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX, drawY + 2);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 1, drawY + 2);
						break;

					case 217:
						Graphics2D.DrawCharacter(10, 9, '±', drawX, drawY);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX - 1, drawY - 2);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX, drawY - 2);
						Graphics2D.DrawCharacter(15, groundColour, '▄', drawX + 1, drawY - 2);
						Graphics2D.DrawCharacter(15, 9, '█', drawX - 2, drawY - 1);
						Graphics2D.DrawCharacter(15, 9, '▀', drawX - 1, drawY - 1);
						Graphics2D.DrawCharacter(9, 9, ' ', drawX, drawY - 1);
						Graphics2D.DrawCharacter(15, 9, '▀', drawX + 1, drawY - 1);
						Graphics2D.DrawCharacter(15, 9, '█', drawX + 2, drawY - 1);
						Graphics2D.DrawCharacter(15, 9, '█', drawX - 2, drawY);
						Graphics2D.DrawCharacter(9, 9, ' ', drawX - 1, drawY);
						Graphics2D.DrawCharacter(9, 9, ' ', drawX + 1, drawY);
						Graphics2D.DrawCharacter(15, 9, '█', drawX + 2, drawY);
						Graphics2D.DrawCharacter(15, 9, '█', drawX - 2, drawY + 1);
						Graphics2D.DrawCharacter(15, 9, '▄', drawX - 1, drawY + 1);
						Graphics2D.DrawCharacter(9, 9, ' ', drawX, drawY + 1);
						Graphics2D.DrawCharacter(15, 9, '▄', drawX + 1, drawY + 1);
						Graphics2D.DrawCharacter(15, 9, '█', drawX + 2, drawY + 1);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX - 1, drawY + 2);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX, drawY + 2);
						Graphics2D.DrawCharacter(15, groundColour, '▀', drawX + 1, drawY + 2);
						break;

					case 239: {
						// drawX and drawY are non-negative here, so the remainders are 0 or 1.
						// sameParity is true on one colour of a checkerboard. Comparing it with
						// flash swaps the two colours on every flash tick. For example, cell (4,6)
						// has sameParity true, so with flash true it draws foreground 7 on
						// background 8, and with flash false it draws 8 on 7.
						bool sameParity = (drawX % 2 == 0 && drawY % 2 == 0) || (drawX % 2 == 1 && drawY % 2 == 1);
						if (sameParity == ProgramState.flash) {
							Graphics2D.DrawCharacter(7, 8, '■', drawX, drawY);
						} else {
							Graphics2D.DrawCharacter(8, 7, '■', drawX, drawY);
						}
						break;
					}

					default:
						// An id not handled above draws nothing and only raises a warning.
						ProgramUtil.SetWarning("Trying to draw special tile for " + airTile);
						break;
				}
			}
		}
		
		/// <summary>
		/// Picks the glyph from the four connection flags. The checks run in order: all four sides,
		/// then each three-sided case, then the four corners. After that, any mix with neither
		/// north nor south gives the horizontal glyph, and what is left with neither east nor west
		/// gives the vertical one. So a tile with no connections, or only an east one, draws the
		/// horizontal glyph, and a tile with only a north link draws the vertical one.
		/// </summary>
		public static void DrawConnector(byte tile, int x, int y, short groundColour, bool lit, bool n, bool e, bool s, bool w) {
			switch (tile) {
				case 196:
					char wireConnection = '┼';
					if (n && e && s && w) {
						wireConnection = '┼';
					} else if (!n && e && s && w) {
						wireConnection = '┬';
					} else if (n && !e && s && w) {
						wireConnection = '┤';
					} else if (n && e && !s && w) {
						wireConnection = '┴';
					} else if (n && e && s && !w) {
						wireConnection = '├';
					} else if (!n && !e && s && w) {
						wireConnection = '┐';
					} else if (!n && e && s && !w) {
						wireConnection = '┌';
					} else if (n && !e && !s && w) {
						wireConnection = '┘';
					} else if (n && e && !s && !w) {
						wireConnection = '└';
					} else if (!n && !s) {
						wireConnection = '─';
					} else if (!e && !w) {
						wireConnection = '│';
					}
					// Wire uses foreground 1 with single-line glyphs. Road uses foreground 0 with
					// double-line glyphs. In both, lighting brightens only the ground-colour
					// background.
					Graphics2D.DrawCharacter(1, lit ? Colour.Brighten(groundColour) : groundColour, wireConnection, x, y);
					break;

				case 192:
				// Any id other than the wire id, including unknown ones, is drawn with the road
				// glyph set.
				default:
					char roadConnection = '╬';
					if (n && e && s && w) {
						roadConnection = '╬';
					} else if (!n && e && s && w) {
						roadConnection = '╦';
					} else if (n && !e && s && w) {
						roadConnection = '╣';
					} else if (n && e && !s && w) {
						roadConnection = '╩';
					} else if (n && e && s && !w) {
						roadConnection = '╠';
					} else if (!n && !e && s && w) {
						roadConnection = '╗';
					} else if (!n && e && s && !w) {
						roadConnection = '╔';
					} else if (n && !e && !s && w) {
						roadConnection = '╝';
					} else if (n && e && !s && !w) {
						roadConnection = '╚';
					} else if (!n && !s) {
						roadConnection = '═';
					} else if (!e && !w) {
						roadConnection = '║';
					}
					Graphics2D.DrawCharacter(0, lit ? Colour.Brighten(groundColour) : groundColour, roadConnection, x, y);
					break;
			}
		}
	}
}
