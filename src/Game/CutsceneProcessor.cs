/*
 * Plays the current cutscene slide by slide on a 100 ms tick, and returns to the menu when it runs
 * out of slides or any key is pressed.
 */
namespace Game
{
	/// <summary>
	/// Controls cutscenes in the program
	/// </summary>
	class CutsceneProcessor
	{
		/// <summary>
		/// Static, so the tick count on the current slide and the last tick time are shared by
		/// every instance.
		/// </summary>
		static short frameCount = 0;
		static long lastTick = 0;

		Input input;

		public CutsceneProcessor(Input input)
		{
			this.input = input;
		}

		public void Process()
		{
			if (input.GetAnyKey())
			{
				ProgramState.mode = Constant.MODE_MENU;
			}

			long now = ProgramUtil.GetMillis();
			if (now >= lastTick + 100)
			{
				frameCount += 1;
				GameState.cutsceneFrame += 1;

				if (GameState.cutsceneSlide >= Resource.cutscenes[GameState.cutsceneIndex].slides.Length)
				{
					if (GameState.cutsceneIndex == 0)
					{
						ProgramUtil.SetWarning(ProgramState.language.GetText("selfDestructed"));
					}

					ProgramState.mode = Constant.MODE_MENU;
				}
				else
				{
					// A slide advances once frameCount exceeds displayFor, so displayFor 20 shows
					// it for 21 ticks, about 2.1 seconds.
					if (frameCount > Resource.cutscenes[GameState.cutsceneIndex].slides[GameState.cutsceneSlide].displayFor)
					{
						frameCount = 0;
						GameState.cutsceneSlide += 1;
					}
				}

				lastTick = now;
			}
		}
	}
}
