/*
 * Draws the engineering screen when the UI is shown. It includes a pie timer for fuel-to-petroop
 * conversion and a central panel listing the four ship components with blinking damage tags, the
 * fitted addons, repair costs, the petroop bar and the upgrade and conversion prompts. Context and
 * general key prompts are drawn alongside. The single cursor value componentChoice selects a row:
 * values below COMPONENT_A index shipComponents and REPAIR_MENU, and larger ones select addon
 * slots. Every value is read from GameState and ProgramState, and the class keeps no fields.
 */
namespace Game {
	class EngineeringRenderer {
		public void Draw() {
			if (ProgramState.showUi) {
				DrawUi();
			}
		}

		private void DrawUi() {
			DrawPetroopConversionPie(ProgramState.halfMidScreenX, ProgramState.midScreenY + 11);
			DrawEngineeringInterface();
			DrawContextControls(0, ProgramState.screenHeight - 3);
			DrawGeneralControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 7);
			UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
		}

		private void DrawPetroopConversionPie(int x, int y) {
			// The frame spans x-8..x+9 and y-4..y+5 around a disc of radius 6 and a ring of radius
			// 7.
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x - 6 - 2, y - 3 - 1, x + 6 + 3, y + 3 + 2);
			// The number of ticks for a full turn is shorter or longer depending on whether the
			// rate converter addon is fitted.
			int threshold = AttributeUtil.Contains(GameState.addons, Constant.ADDON_ID_RATE_CONVERTER) ? Constant.FUEL_CONVERSION_RATE_CONVERTER : Constant.FUEL_CONVERSION_RATE_NORMAL;
			// The float division keeps partial progress, so 25 ticks out of 100 gives 90 degrees
			// rather than truncating to 0.
			int degs = (int)(((float)GameState.fuelConversionTicks / (float)threshold) * 360);
			SpaceDrawUtil.DrawFilledCircle(8, x, y, 6);
			// The slice is drawn over the filled disc, so the covered arc grows with progress.
			SpaceDrawUtil.DrawPieSlice(1, x, y, 6, 0, degs);
			SpaceDrawUtil.DrawCircle(15, x, y, 7);
		}

		private void DrawEngineeringInterface() {
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 20, ProgramState.midScreenY - 10, ProgramState.midScreenX + 20, ProgramState.midScreenY + 19);
			Graphics2D.DrawText(ProgramState.language.GetText("engineering"), ProgramState.midScreenX - 19, ProgramState.midScreenY - 9);
			Graphics2D.DrawLine(15, ProgramState.midScreenX - 19, ProgramState.midScreenY - 8, ProgramState.midScreenX + 19, ProgramState.midScreenY - 8);
			// Draw left and right side cursors.
			for (short i = 0; i < 10; i++) {
				Graphics2D.DrawText("[", ProgramState.midScreenX - 19, ProgramState.midScreenY + i - 6);
				Graphics2D.DrawText("]", ProgramState.midScreenX + 18, ProgramState.midScreenY + i - 6);
			}
			Graphics2D.DrawText(ProgramState.language.GetText("shipComponents"), ProgramState.midScreenX - 19, ProgramState.midScreenY - 7);
			// Component names start at midX-17 on rows midY-6 to midY-3, which are the cursor rows
			// for componentChoice 0 to 3.
			Graphics2D.DrawText(ProgramState.language.GetText("cosmosDrive"), ProgramState.midScreenX - 17, ProgramState.midScreenY - 6);
			Graphics2D.DrawText(ProgramState.language.GetText("systemDrive"), ProgramState.midScreenX - 17, ProgramState.midScreenY - 5);
			Graphics2D.DrawText(ProgramState.language.GetText("communications"), ProgramState.midScreenX - 17, ProgramState.midScreenY - 4);
			Graphics2D.DrawText(ProgramState.language.GetText("telepopper"), ProgramState.midScreenX - 17, ProgramState.midScreenY - 3);
			// Draw damaged indicators.
			if (GameState.shipComponents[0] && ProgramState.flash) {
				// The tag starts one column after the name, at midX-16 plus the name length, and
				// is drawn only on flash frames, so it blinks.
				Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), 4, ProgramState.midScreenX - 16 + ProgramState.language.GetText("cosmosDrive").Length, ProgramState.midScreenY - 6);
			}
			if (GameState.shipComponents[1] && ProgramState.flash) {
				Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), 4, ProgramState.midScreenX - 16 + ProgramState.language.GetText("systemDrive").Length, ProgramState.midScreenY - 5);
			}
			if (GameState.shipComponents[2] && ProgramState.flash) {
				Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), 4, ProgramState.midScreenX - 16 + ProgramState.language.GetText("communications").Length, ProgramState.midScreenY - 4);
			}
			if (GameState.shipComponents[3] && ProgramState.flash) {
				Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), 4, ProgramState.midScreenX - 16 + ProgramState.language.GetText("telepopper").Length, ProgramState.midScreenY - 3);
			}
			// Draw component cursor.
			Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 20, ProgramState.midScreenY + GameState.componentChoice - 6);
			Graphics2D.DrawCharacter(4, '←', ProgramState.midScreenX + 19, ProgramState.midScreenY + GameState.componentChoice - 6);
			// Draw addons.
			for (short i = 0; i < GameState.addons.Length; i++) {
				switch (GameState.addons[i]) {
					case 1:
						Graphics2D.DrawText(ProgramState.language.GetText("grabberAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
					case 2:
						Graphics2D.DrawText(ProgramState.language.GetText("wormholeAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
					case 6:
						Graphics2D.DrawText(ProgramState.language.GetText("zoomDriveAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
					case 7:
						Graphics2D.DrawText(ProgramState.language.GetText("radiationCompensatorAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
					case 8:
						Graphics2D.DrawText(ProgramState.language.GetText("fuelPumpAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
					case 9:
						Graphics2D.DrawText(ProgramState.language.GetText("zippEngineAddon"), ProgramState.midScreenX - 17, ProgramState.midScreenY + i - 2);
						break;
				}
			}
			// Draw description line.
			Graphics2D.DrawLine(15, ProgramState.midScreenX - 19, ProgramState.midScreenY + 4, ProgramState.midScreenX + 19, ProgramState.midScreenY + 4);
			// Draw repair materials.
			if (GameState.componentChoice < Constant.COMPONENT_A && GameState.shipComponents[GameState.componentChoice] == true) {
				BuildTemplate buildTemplate = Constant.REPAIR_MENU[GameState.componentChoice];
				Graphics2D.DrawText(ProgramState.language.GetText("repairCost"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 5, 'p');
				for (int i = 0; i < buildTemplate.resources.GetLength(0); i++) {
					Graphics2D.DrawText(
						ProgramState.language.GetTileName(buildTemplate.resources[i, 0]) + " (" +
						InventoryUtil.GetAmount(GameState.inventory, buildTemplate.resources[i, 0]) + "/" +
						buildTemplate.resources[i, 1] + ")",
						ProgramState.midScreenX - 19, ProgramState.midScreenY + 6 + i
					);
				}
			}
			// Draw petroop section.
			Graphics2D.DrawLine(15, ProgramState.midScreenX - 19, ProgramState.midScreenY + 8, ProgramState.midScreenX + 19, ProgramState.midScreenY + 8);
			Graphics2D.DrawText(ProgramState.language.GetText("petroop"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 9);
			// The box is maxPetroop*2 columns wide and each unit of petroop fills two cells. With
			// petroop 3 and max 5, cells midX-19..midX-14 are filled, the box ends at midX-9 and
			// the text "3/5" starts at midX-8.
			Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 19, ProgramState.midScreenY + 10, ProgramState.midScreenX + (GameState.maxPetroop * 2) - 19, ProgramState.midScreenY + 13);
			for (short i = 0; i < GameState.petroop * 2; i++) {
				Graphics2D.DrawCharacter(13, 0, '█', ProgramState.midScreenX + i - 19, ProgramState.midScreenY + 11);
			}
			Graphics2D.DrawText(
				GameState.petroop + "/" + GameState.maxPetroop,
				ProgramState.midScreenX + (GameState.maxPetroop * 2) - 18, ProgramState.midScreenY + 11
			);
			// Draw fuel conversion.
			Graphics2D.DrawLine(15, ProgramState.midScreenX - 19, ProgramState.midScreenY + 13, ProgramState.midScreenX + 19, ProgramState.midScreenY + 13);
			// Petroop containment upgrade.
			if (GameState.maxPetroop < 15 && ActionUtil.CanPerform(Constant.ACTION_BUILDING)) {
				// The upgrade prompt appears only while capacity is below 15 and building is
				// allowed. The line under it shows petroop cargo held against 10.
				Graphics2D.DrawText(
					ProgramState.language.GetText("upgradePetroop"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 14, 'g'
				);
				Graphics2D.DrawText(
					"(" + ProgramState.language.GetTileName(Constant.TILE_CARGO_PETROOP) + " " + InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_CARGO_PETROOP) + "/" + 10 + ")",
					ProgramState.midScreenX - 18, ProgramState.midScreenY + 15
				);
			}
			// The light shows whether fuel conversion is currently on.
			ImageDrawUtil.DrawTrafficLight(GameState.convertFuelToPetroop, ProgramState.midScreenX - 19, ProgramState.midScreenY + 16);
			// When action 6 is allowed the prompt carries key f. Otherwise the same text is drawn
			// without a key, so the current state is still visible.
			if (ActionUtil.CanPerform(6)) {
				Graphics2D.DrawText(ProgramState.language.GetText(GameState.convertFuelToPetroop ? "convertFuelOn" : "convertFuelOff"), ProgramState.midScreenX - 17, ProgramState.midScreenY + 16, 'f');
			} else {
				Graphics2D.DrawText(ProgramState.language.GetText(GameState.convertFuelToPetroop ? "convertFuelOn" : "convertFuelOff"), ProgramState.midScreenX - 17, ProgramState.midScreenY + 16);
			}
			// This compares fuel held against FUEL_TO_PETROOP_MAKE_SIZE.
			Graphics2D.DrawText(
				"(" + ProgramState.language.GetTileName(Constant.TILE_FUEL) + " " + InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_FUEL) + "/" + Constant.FUEL_TO_PETROOP_MAKE_SIZE + ")",
				ProgramState.midScreenX - 18, ProgramState.midScreenY + 17
			);
			// The clock and the blinking block are drawn only while the destruction system is on
			// and the countdown is above zero.
			if (GameState.destructionSystemOn && GameState.destructionCountdown > 0) {
				UiUtil.DrawCountdownClock(ProgramState.midScreenX - 6, 2);
				if (ProgramState.flash) {
					Graphics2D.DrawCharacter(4, '█', 92, 33);
				}
			}
		}

		private void DrawContextControls(int x, int y) {
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 17, ProgramState.screenHeight);
			// Repair is only available on main component choice rows.
			if (GameState.componentChoice < Constant.COMPONENT_A) {
				// Repair also needs the selected component to be damaged and action 4 to be
				// allowed.
				if (GameState.shipComponents[GameState.componentChoice] == true && ActionUtil.CanPerform(4)) {
					Graphics2D.DrawText(ProgramState.language.GetText("repair"), x + 1, y + 1, 'p');
				}
			} else { // Remove is available on all addon rows.
				if (GameState.location == Constant.LOCATION_BODY) {
					// The addon slot is componentChoice minus COMPONENT_A. Remove is offered only
					// at a body and only when that slot holds a nonzero id.
					if (GameState.addons[GameState.componentChoice - Constant.COMPONENT_A] > 0) {
						Graphics2D.DrawText(ProgramState.language.GetText("remove"), x + 1, y + 1, 'm');
					}
				}
			}
		}

		private void DrawGeneralControls(int x, int y) {
			// These are the same five general prompts as in the other rooms, with ‼ added while
			// flashTransmission is false.
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
			Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
			Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
			Graphics2D.DrawText(ProgramState.language.GetText("overview"), x + 1, y + 3, 'v');
			Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 4, 'l');
			Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 5, 'q');
		}
	}
}
