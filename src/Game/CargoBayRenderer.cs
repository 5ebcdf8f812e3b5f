/*
 * Draws the cargo bay screen. It lays the 30 inventory slots out as a 5-column by 6-row grid. When
 * the UI is shown, it adds a label over the chosen slot, a tile info panel, the key prompts that
 * apply to that slot and a fixed set of general prompts. Every value is read from GameState and
 * ProgramState on each call, and the class keeps no fields of its own. A slot counts as filled
 * only when its item id in column 0 is nonzero and its count in column 1 is positive, and each
 * prompt block repeats that test.
 */
namespace Game {
	class CargoBayRenderer {
		/// <summary>
		/// The grid is drawn first and the UI after it, so labels and panels paint over the cargo.
		/// </summary>
		public void Draw() {
			DrawCargoBay();
			if (ProgramState.showUi) {
				DrawUi();
			}
		}

		private void DrawCargoBay() {
			// Two boxes frame the bay, the second one column and one row inside the first and
			// drawn over it.
			Graphics2D.DrawRoundedBox(8, 12, 5, ProgramState.screenWidth - 12, ProgramState.screenHeight - 9);
			Graphics2D.DrawRoundedBox(0, 14, 6, ProgramState.screenWidth - 14, ProgramState.screenHeight - 10);
			// Slot i sits at column i % 5 and row i / 5, and its cell spans x 16+col*18 to
			// 32+col*18 and y 8+row*7 to 14+row*7. For i = 7 that is column 2, row 1, which gives
			// x 52 to 68 and y 15 to 21.
			for (int i = 0; i < 30; i++) {
				if (GameState.inventory[i, 0] != 0 && GameState.inventory[i, 1] > 0) {
					if (GameState.cargoChoice == i) {
						Graphics2D.DrawRoundedBox(
							8,
							16 + ((i % 5) * 18),
							8 + ((i / 5) * 7),
							32 + ((i % 5) * 18),
							14 + ((i / 5) * 7)
						);
						// The chosen item rests at row offset 7 and rises to 6 on flash frames or
						// while it is the picked-up slot, so it bobs in place.
						ImageDrawUtil.DrawImage(
							Resource.items[GameState.inventory[i, 0]],
							16 + ((i % 5) * 18),
							(ProgramState.flash || GameState.pickedUpCargo == i ? 6 : 7) + ((i / 5) * 7)
						);
					} else {
						// An unchosen item sits at offset 8, or at 6 when it is the picked-up
						// slot, so a held item stays two rows above its neighbours.
						ImageDrawUtil.DrawImage(
							Resource.items[GameState.inventory[i, 0]],
							16 + ((i % 5) * 18),
							(GameState.pickedUpCargo == i ? 6 : 8) + ((i / 5) * 7)
						);
					}
				} else {
					// An empty slot still gets the selection box, so the cursor stays visible when
					// it moves onto nothing.
					if (GameState.cargoChoice == i) {
						Graphics2D.DrawRoundedBox(8, 16 + ((i % 5) * 18), 8 + ((i / 5) * 7), 32 + ((i % 5) * 18), 14 + ((i / 5) * 7));
					}
				}
			}
		}

		/// <summary>
		/// The label goes over the grid, info near the top, context prompts at bottom-left and
		/// general prompts at bottom-right, and transmissions are drawn last near the top middle.
		/// </summary>
		private void DrawUi() {
			DrawCargoLabel();
			DrawCargoInfo(32, 1);
			DrawContextControls(0, ProgramState.screenHeight - 7);
			DrawGeneralControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 7);
			UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
		}

		private void DrawCargoInfo(int x, int y) {
			// A value of -1 hides the panel. Any other value is cast to byte as a tile id, and the
			// tile name is written over the panel's top edge at x+2.
			if (GameState.showInfoForTile > -1) {
				Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo((byte)GameState.showInfoForTile), ProgramState.actionInterfaceColour, x, y, 2);
				Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.showInfoForTile), x + 2, y);
			}
		}

		private void DrawCargoLabel() {
			// The noCargo text stays for an empty slot. A filled slot gets its name followed by
			// its count, such as "(x4)".
			string label = ProgramState.language.GetText("noCargo");
			if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
				label = ProgramState.language.GetTileName((byte)GameState.inventory[GameState.cargoChoice, 0]) +
					" (x" + GameState.inventory[GameState.cargoChoice, 1] + ")";
			}
			// The label is centred on the slot's left edge by subtracting half its length. With
			// cargoChoice 6 (column 1, row 1) and a 10-character label, x = 16 + 18 - 5 = 29 and y
			// = 2 + 7 = 9.
			Graphics2D.DrawButton(label, 9, 16 + ((GameState.cargoChoice % 5) * 18) - (label.Length / 2), 2 + ((GameState.cargoChoice / 5) * 7), 3);
		}

		private void DrawContextControls(int x, int y) {
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, 19, ProgramState.screenHeight);
			// The info, beam-down, fill-yard and fit-addon prompts all sit inside this filled-slot
			// check.
			if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
				Graphics2D.DrawText(ProgramState.language.GetText("info"), x + 1, y + 1, 'i');
				// Beam down.
				if (ActionUtil.CanPerform(Constant.ACTION_TRANSPORT) && GameState.location == Constant.LOCATION_BODY) {
					Entity entity = GameUtil.GetCurrentEntity();
					if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) {
						if (GameState.inSystem != 0 || GameState.inEntity != 0) {
							if (
								GameState.inSystem != GameState.lintorianSystem &&
								GameState.inSystem != GameState.beeboopSystem &&
								GameState.inSystem != GameState.grogSystem &&
								GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0
							) {
								int worldPosX;
								int worldPosZ;
								// The world point is bodyPos plus an offset that depends on the
								// entity type, and moons and planets shift a further 64 or 128 in
								// x when flipSide is set. For a planet at bodyPos (10, 5) with
								// flipSide set, the point is (266, 37). The default case only
								// satisfies definite assignment, because the type test above
								// already limits entity.type to the four handled cases.
								switch (entity.type) {
									case Constant.ENTITY_TYPE_GAS_GIANT:
										worldPosX = GameState.bodyPosX + 64;
										worldPosZ = GameState.bodyPosZ + 32;
										break;
									case Constant.ENTITY_TYPE_ROCKS:
										worldPosX = GameState.bodyPosX + 32;
										worldPosZ = GameState.bodyPosZ + 16;
										break;
									case Constant.ENTITY_TYPE_MOON:
										worldPosX = GameState.bodyPosX + 64 + (GameState.flipSide ? 64 : 0);
										worldPosZ = GameState.bodyPosZ + 16;
										break;
									case Constant.ENTITY_TYPE_PLANET:
										worldPosX = GameState.bodyPosX + 128 + (GameState.flipSide ? 128 : 0);
										worldPosZ = GameState.bodyPosZ + 32;
										break;
									default:
										worldPosX = worldPosZ = 0;
										break;
								}
								// Fill yard.
								if (
									!TileUtil.TileIsAddon(GameState.inventory[GameState.cargoChoice, 0]) && 
									entity.GetGround(worldPosX, worldPosZ) == Constant.TILE_GROUND_YARD
								) {
									// Fill yard shows only for a non-addon item on a yard ground
									// tile. It shares key f and row y+2 with fit addon, but the
									// two never appear together because their TileIsAddon tests
									// are opposite.
									Graphics2D.DrawText(ProgramState.language.GetText("fillYard"), x + 1, y + 2, 'f');
								}
								// Beam down is offered whenever the gate above passes, whether or
								// not fill yard is.
								Graphics2D.DrawText(ProgramState.language.GetText("beamDown"), x + 1, y + 3, ' ');
							}
						}
					}
				}
				// Fit addon.
				if (ActionUtil.CanPerform(Constant.ACTION_BUILDING) && GameState.location == Constant.LOCATION_BODY) {
					// This uses the same gate as beam-down except that it checks the building
					// action, and the world point is recomputed the same way.
					Entity entity = GameUtil.GetCurrentEntity();
					if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) {
						if (GameState.inSystem != 0 || GameState.inEntity != 0) {
							if (
								GameState.inSystem != GameState.lintorianSystem &&
								GameState.inSystem != GameState.beeboopSystem &&
								GameState.inSystem != GameState.grogSystem &&
								GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0
							) {
								int worldPosX;
								int worldPosZ;
								switch (entity.type) {
									case Constant.ENTITY_TYPE_GAS_GIANT:
										worldPosX = GameState.bodyPosX + 64;
										worldPosZ = GameState.bodyPosZ + 32;
										break;
									case Constant.ENTITY_TYPE_ROCKS:
										worldPosX = GameState.bodyPosX + 32;
										worldPosZ = GameState.bodyPosZ + 16;
										break;
									case Constant.ENTITY_TYPE_MOON:
										worldPosX = GameState.bodyPosX + 64 + (GameState.flipSide ? 64 : 0);
										worldPosZ = GameState.bodyPosZ + 16;
										break;
									case Constant.ENTITY_TYPE_PLANET:
										worldPosX = GameState.bodyPosX + 128 + (GameState.flipSide ? 128 : 0);
										worldPosZ = GameState.bodyPosZ + 32;
										break;
									default:
										worldPosX = worldPosZ = 0;
										break;
								}
								// Fit addon needs an addon item and a shipyard air tile somewhere
								// in the 3×3 square centred on the point. For the point (266, 37)
								// that covers x 265..267 and z 36..38.
								if (
									TileUtil.TileIsAddon(GameState.inventory[GameState.cargoChoice, 0]) && 
									(
										entity.GetAir(worldPosX - 1, worldPosZ - 1) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX, worldPosZ - 1) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX + 1, worldPosZ - 1) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX - 1, worldPosZ) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX, worldPosZ) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX + 1, worldPosZ) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX - 1, worldPosZ + 1) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX, worldPosZ + 1) == Constant.TILE_AIR_SHIPYARD ||
										entity.GetAir(worldPosX + 1, worldPosZ + 1) == Constant.TILE_AIR_SHIPYARD
									)
								) {
									Graphics2D.DrawText(ProgramState.language.GetText("fitAddon"), x + 1, y + 2, 'f');
								}
							}
						}
					}
				}
			}
			// These prompts sit outside the filled-slot block, so a held item can still be offered
			// for placing on an empty slot. A pickedUpCargo value of -1 means nothing is held.
			if (ActionUtil.CanPerform(18)) {
				if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
					if (GameState.pickedUpCargo == -1) {
						Graphics2D.DrawText(ProgramState.language.GetText("moveCargo"), x + 1, y + 4, 'm');
					} else {
						Graphics2D.DrawText(ProgramState.language.GetText("placeCargo"), x + 1, y + 4, 'p');
					}
					// Jettison appears for any filled slot, whether or not something is held.
					Graphics2D.DrawText(ProgramState.language.GetText("jettison"), x + 1, y + 5, 'j');
				} else {
					if (GameState.pickedUpCargo > -1) {
						Graphics2D.DrawText(ProgramState.language.GetText("placeCargo"), x + 1, y + 4, 'p');
					}
				}
			}
		}

		private void DrawGeneralControls(int x, int y) {
			// The same five prompts appear in the other room renderers, and the transmissions
			// entry gets ‼ appended while flashTransmission is false.
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
			Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
			Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
			Graphics2D.DrawText(ProgramState.language.GetText("overview"), x + 1, y + 3, 'v');
			Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 4, 'l');
			Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 5, 'q');
		}
	}
}
