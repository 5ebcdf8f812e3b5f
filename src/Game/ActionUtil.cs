/*
 * Decides whether the crew may perform an action, and signals a refusal with an error beep and a
 * translated warning.
 */
namespace Game {
	class ActionUtil {
		public static bool CanPerform(int actionId) {
			if (GameState.unlimitedMode) {
				return true;
			}
			for (int i = 0; i < 6; i++) {
				// Column 1 of each of the six crew rows picks that member's list of allowed
				// actions.
				foreach (byte allowedAction in Constant.CREW_ACTION_MAP[GameState.crew[i, 1]]) {
					if (allowedAction == actionId) {
						return true;
					}
				}
			}
			return false;
		}

		public static void FlagCannotPerform(Beeper beeper) {
			beeper.BeepError();
			ProgramUtil.SetWarning(ProgramState.language.GetText("warnNoQualification"));
		}
	}
}
