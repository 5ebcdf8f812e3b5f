using System.Runtime.InteropServices; // For Windows / Linux / OSX detection.

using System.IO; // For file writing.
using System.Diagnostics; // To find processes, eg. Timidity and Midi-Tool.


namespace Game {
	class UiUtil {
		// Draw transmission alert, if one exists.
		public static void DrawTransmissions(int x, int y) {
			Transmission transmission = GameUtil.GetCurrentTransmission();
			// Hidden once seen; swapping in the blank label while flashTransmission is false makes
			// it flash.
			if (transmission != null && !transmission.seen) {
				Graphics2D.DrawButton(
					GameState.flashTransmission ? ProgramState.language.GetText("incomingTransmission") : ProgramState.language.incomingTransmissionBlank,
					ProgramState.actionInterfaceColour, x, y, 2, 'r');
			}
		}
		// Draw a countdown clock for days till base destruction.
		public static void DrawCountdownClock(int x, int y) {
			Graphics2D.DrawRoundedBox(4, x, y, x + 12, y + 5);
			// Drawn second, inset one on each side, so it sits inside the outer box.
			Graphics2D.DrawRoundedBox(0, x + 1, y + 1, x + 11, y + 4);
			Graphics2D.DrawRightText("T - " + GameState.destructionCountdown.ToString(), x + 8, y + 2);
		}
	}
}
