/*
 * Lets the player open, edit and close a multi-line captain's log. The grave key toggles the log,
 * and up, down and enter move between its lines. The line under the cursor is edited through the
 * shared ProgramState.typedString, so every move first writes that string back into
 * GameState.captainsLog and then loads the new line into it.
 */
namespace Game
{
	/// <summary>
	/// Performs the game logic which regards captains log
	/// </summary>
	class CaptainsLogProcessor
	{
		Input input;

		public CaptainsLogProcessor(Input input)
		{
			this.input = input;
		}

		public void Process()
		{
			// Closing commits the typed text to the current line, or runs it as a command if it
			// starts with "/". Opening closes the transmissions panel and loads the current line
			// for editing.
			if (input.gravKey)
			{
				if (GameState.captainsLogOpen)
				{
					if (ProgramState.typedString.StartsWith("/"))
					{
						GameUtil.ParseCommand(ProgramState.typedString);
					}
					else
					{
						GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
					}
				}
				else
				{
					GameState.transmissionsOpen = false;

					ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
				}

				GameState.captainsLogOpen = !GameState.captainsLogOpen;
				// Typing mode follows the log's open state.
				ProgramState.typing = GameState.captainsLogOpen;
			}

			if (GameState.captainsLogOpen)
			{
				if (ProgramState.typedString.Length >= GameState.captainsLogWidth)
				{
					// Keeps the line shorter than the log width: with a width of 40, a
					// 40-character string is cut to its first 39 characters.
					ProgramState.typedString = ProgramState.typedString.Substring(0, GameState.captainsLogWidth - 1);
				}

				if (!ProgramState.keyLock)
				{
					if (input.upKey)
					{
						if (GameState.captainsLogLine > 0)
						{
							MoveCursorUp();
						}
					}

					if (input.downKey || input.enterKey)
					{
						if (GameState.captainsLogLine < 15)
						{
							MoveCursorDown();
						}
						else
						{
							ResetCursor();
						}
					}
				}
			}
		}

		/// <summary>
		/// Performs logic for moving the captains log cursor up
		/// </summary>
		private void MoveCursorUp()
		{
			GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
			GameState.captainsLogLine -= 1;

			ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
		}

		/// <summary>
		/// Performs logic for moving the captains log cursor down
		/// </summary>
		private void MoveCursorDown()
		{
			GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
			GameState.captainsLogLine += 1;

			ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
		}

		/// <summary>
		/// Performs logic for resetting the captains log cursor
		/// </summary>
		private void ResetCursor()
		{
			GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
			GameState.captainsLogLine = 0;

			ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
		}
	}
}
