/*
 * Draws the ready room shelf: 16 collectible slots in two rows of eight, each owned collectible as
 * its item image, and a blinking marker and a name button for the slot being looked at. When no
 * collectible is owned, cobwebs and dust labels fill the shelf instead. The UI adds tile info, an
 * info prompt, the general prompts and a shelf-selection hint.
 */
namespace Game {
	class ReadyroomRenderer {
		public void Draw() {
			DrawReadyroom(20, 10);
			if (ProgramState.showUi) {
				DrawUi();
			}
		}

		// The readyroom collectibles.
		private void DrawReadyroom(int x, int y) {
			// The first loop sets this flag and the second loop reads it, so the two loops must
			// stay in this order.
			bool hasCollectibles = false;
			// The outer frame spans x-1..x+81 and y-1..y+18 around an 80 by 17 inner box.
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x - 1, y - 1, x + 80 + 1, y + 17 + 1);
			Graphics2D.DrawBox(7, x, y, x + 80, y + 17);
			for (byte i = 0; i < 16; i++) {
				// Slots 8–15 form the top shelf and 0–7 the bottom, at column offset (i mod 8)*10.
				// The marker sits five columns into the slot, on row y for the top shelf and y+8
				// for the bottom, and only on flash frames. For i = 10 it lands at x+25, y.
				if (GameState.lookingAtCollectible == i && ProgramState.flash && ProgramState.showUi) {
					if (i >= 8) {
						Graphics2D.DrawCharacter(1, '▼', x + 5 + ((i - 8) * 10), y);
					} else {
						Graphics2D.DrawCharacter(1, '▼', x + 5 + (i * 10), y + 8);
					}
				}
				// Slot i maps to tile id i + TILE_COLLECTIBLES_START, and the slot is owned when
				// that id is in collectibles.
				if (AttributeUtil.Contains(GameState.collectibles, (byte)(i + Constant.TILE_COLLECTIBLES_START))) {
					hasCollectibles = true;
					if (i >= 8) {
						ImageDrawUtil.DrawImage(Resource.items[i + Constant.TILE_COLLECTIBLES_START], x + ((i - 8) * 10), y + 1);
					} else {
						ImageDrawUtil.DrawImage(Resource.items[i + Constant.TILE_COLLECTIBLES_START], x + (i * 10), y + 9);
					}
					if (GameState.lookingAtCollectible == i && ProgramState.showUi) {
						// The name button goes just below the frame at y+18.
						Graphics2D.DrawButton(ProgramState.language.GetTileName((byte)(i + Constant.TILE_COLLECTIBLES_START)), ProgramState.actionInterfaceColour, x, y + 18);
					}
				}
			}
			for (byte i = 0; i < 16; i++) {
				if (hasCollectibles) {
					// Once anything is owned, looking at an unowned slot shows the noCollectible
					// text.
					if (!AttributeUtil.Contains(GameState.collectibles, (byte)(i + Constant.TILE_COLLECTIBLES_START))) {
						if (GameState.lookingAtCollectible == i && ProgramState.showUi) {
							Graphics2D.DrawButton(ProgramState.language.GetText("noCollectible"), ProgramState.actionInterfaceColour, x, y + 18);
						}
					}
				} else {
					// With nothing owned, a cobweb goes where i % 6 == 2, which is slots 2, 8 and
					// 14: the bottom shelf at x+20 and the top shelf at x and x+60. Every other
					// slot is labelled as dust.
					if (i % 6 == 2) {
						if (i >= 8) {
							ImageDrawUtil.DrawImage(Resource.cobweb, x + ((i - 8) * 10), y + 1);
						} else {
							ImageDrawUtil.DrawImage(Resource.cobweb, x + (i * 10), y + 9);
						}
					}
					if (GameState.lookingAtCollectible == i && ProgramState.showUi) {
						Graphics2D.DrawButton(ProgramState.language.GetText(i % 6 == 2 ? "cobweb" : "dust"), ProgramState.actionInterfaceColour, x, y + 18);
					}
				}
			}
		}

		private void DrawUi() {
			DrawCollectibleInfo(20, 28);
			DrawContextControls(0, ProgramState.screenHeight - 3);
			DrawGeneralControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 7);
			DrawControlsHelp(18, ProgramState.screenHeight - 3);
			UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
		}

		private void DrawCollectibleInfo(int x, int y) {
			// Can show info for any tile by pressing [i].
			if (GameState.showInfoForTile > -1) {
				// The panel title is the tile name, written over its top edge at x+2.
				Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo((byte)GameState.showInfoForTile), ProgramState.actionInterfaceColour, x, y, 2);
				Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.showInfoForTile), x + 2, y);
			}
		}

		private void DrawContextControls(int x, int y) {
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, 17, ProgramState.screenHeight);
			// Info always available if there's something to look at.
			if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
				Graphics2D.DrawText(ProgramState.language.GetText("info"), x + 1, y + 1, 'i');
			}
		}

		private void DrawGeneralControls(int x, int y) {
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
			Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
			Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
			Graphics2D.DrawText(ProgramState.language.GetText("overview"), x + 1, y + 3, 'v');
			Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 4, 'l');
			Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 5, 'q');
		}

		private void DrawControlsHelp(int x, int y) {
			// The hint box runs from x to x+16, beside the context prompt box.
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + 16, ProgramState.screenHeight);
			Graphics2D.DrawText(ProgramState.language.GetText("shelfSelect"), x + 1, y + 1);
		}
	}
}
