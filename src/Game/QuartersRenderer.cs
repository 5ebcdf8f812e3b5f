/*
 * Draws the crew quarters: the scene, six crew slots at fixed positions with animation frames, a
 * highlight and name for the selected slot, and a countdown clock during destruction. When the UI
 * is shown it also adds crew action info and key prompts. A timestamp and a random source kept
 * between calls throttle how often crew frames change.
 */
using System;

namespace Game {
	class QuartersRenderer {
		/// <summary>
		/// This holds the time of the last animation roll in ProgramUtil.GetMillis units. It starts
		/// at 0, so the first check passes as soon as the clock reads 500 or more.
		/// </summary>
		private long lastMovementTime;
		private readonly Random random;

		public QuartersRenderer() {
			lastMovementTime = 0L;
			random = new Random();
		}

		public void Draw() {
			DrawQuarters();
			if (ProgramState.showUi) {
				DrawUi();
			}
		}

		private void DrawQuarters() {
			ImageDrawUtil.DrawScene(Resource.quartersScene);
			long now = ProgramUtil.GetMillis();
			// The roll happens at most once per 500 ms and succeeds 1 time in 10, or 1 in 2 while
			// the destruction system is on. The timestamp updates even when the roll fails, which
			// keeps rolls at least 500 apart.
			if (now >= lastMovementTime + 500) {
				if (random.Next(GameState.destructionSystemOn ? 2 : 10) == 0) {
					GameUtil.UpdateCrewFrames();
				}
				lastMovementTime = now;
			}
			for (int i = 0; i < 6; i++) {
				int offsetX, offsetY;
				// default shares case 0's offsets, so both variables are always assigned.
				switch (i) {
					case 0: // Lin.
					default:
						offsetX = 24;
						offsetY = 53;
						break;
					case 1: // AA.
						offsetX = 94;
						offsetY = 53;
						break;
					case 2: // RR.
						offsetX = 15;
						offsetY = 30;
						break;
					case 3: // SMS.
						offsetX = 101;
						offsetY = 33;
						break;
					case 4: // BB.
						offsetX = 19;
						offsetY = 13;
						break;
					case 5: // Grog.
						offsetX = 87;
						offsetY = 13;
						break;
				}
				if (GameState.selectedCrewMember == i) {
					// A crew value above 0 in column 0 means the slot is occupied. An occupied
					// selected slot gets a box and a name button above it, while an empty selected
					// slot gets a neutral box only on flash frames.
					if (GameState.crew[GameState.selectedCrewMember, 0] > 0) {
						Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, offsetX - 1, offsetY - 2, offsetX + 7, offsetY + 5);
						Graphics2D.DrawButton(LanguageUtil.GetCrewName(GameState.crew[i, 0], GameState.crew[i, 1]), ProgramState.actionInterfaceColour, offsetX - 1, offsetY - 4);
					} else {
						if (ProgramState.flash) {
							Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, offsetX - 1, offsetY - 2, offsetX + 7, offsetY + 5);
						}
					}
					if (GameState.crew[i, 0] > 0) {
						// The selected crew member is drawn one row higher on non-flash frames, so
						// it bobs.
						ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[i], offsetX, ProgramState.flash ? offsetY : offsetY - 1);
					}
				} else {
					if (GameState.crew[i, 0] > 0) {
						ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[i], offsetX, offsetY);
					}
				}
			}
			// Draw ready room hatch blinken light.
			if (GameState.destructionSystemOn && GameState.destructionCountdown > 0) {
				UiUtil.DrawCountdownClock(54, 5);
			}
		}

		private void DrawUi() {
			DrawCrewInfo(20, 8);
			DrawContextControls(0, ProgramState.screenHeight - 4);
			DrawGeneralControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 7);
			UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
		}

		private void DrawCrewInfo(int x, int y) {
			if (GameState.showInfoForCrew > -1) {
				string crewInfo = "";
				// Each action name gets a bullet, and <br/> is placed only between entries, so 3
				// actions yield 2 breaks and none trailing.
				byte[] crewActions = Constant.CREW_ACTION_MAP[GameState.showInfoForCrew];
				int crewActionCount = 0;
				foreach (byte crewAction in crewActions) {
					crewInfo += "• " + ProgramState.language.GetActionName(crewAction);
					if (crewActionCount < crewActions.GetLength(0) - 1) {
						crewInfo += "<br/>";
					}
					crewActionCount++;
				}
				Graphics2D.DrawMultilineButton(crewInfo, ProgramState.actionInterfaceColour, x, y, 2);
				// The title is written over the panel's top edge at x+2.
				Graphics2D.DrawText(ProgramState.language.GetText("crewActions"), x + 2, y);
			}
		}

		private void DrawContextControls(int x, int y) {
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 21, ProgramState.screenHeight);
			// Prompts appear only when the selected slot is occupied.
			if (GameState.crew[GameState.selectedCrewMember, 0] > 0) {
				Graphics2D.DrawText(ProgramState.language.GetText("info"), x + 1, y + 1, 'i');
				if (GameState.selectedCrewMember > 0) {
					// Can dismiss all crew except Lin.
					Graphics2D.DrawText(ProgramState.language.GetText("dismiss"), x + 1, y + 2, 'm');
				}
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
	}
}
