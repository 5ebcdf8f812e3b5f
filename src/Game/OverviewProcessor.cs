/*
 * Reacts to keys in the exterior overview when neither key lock nor text entry is active. B clears
 * the bridge chat buffers and transitions to room 13, C transitions to room 14, E to room 15, and
 * R toggles transmissions.
 */
namespace Game
{
	class OverviewProcessor
	{
		Beeper beeper;
		Input input;
		
		public OverviewProcessor(Input input, Beeper beeper)
		{
			this.input = input;
			this.beeper = beeper;
		}
		
		public void Process()
		{
			if (!ProgramState.keyLock && !ProgramState.typing)
			{
				ProcessPerspectiveControls();
				ProcessGeneralControls();
			}
		}
		
		private void ProcessPerspectiveControls()
		{
			if (input.bKey)
			{
				GameState.leftBridgeChat = new string[6];
				GameState.rightBridgeChat = new string[6];
				GameUtil.Transition(GameState.location, 1, 13);
			}
			else if (input.cKey)
				GameUtil.Transition(GameState.location, 1, 14);
			else if (input.eKey)
				GameUtil.Transition(GameState.location, 1, 15);
		}
		
		private void ProcessGeneralControls()
		{
			if (input.rKey)
			{
				GameUtil.ToggleTransmissions();
			}
		}
	}
}
