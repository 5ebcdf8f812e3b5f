/*
 * Lets the player page through received transmissions while the panel is open, marking each one
 * viewed as seen.
 */
namespace Game
{
	/// <summary>
	/// Performs the game logic which regards transmissions
	/// </summary>
	class TransmissionsProcessor
	{
		Input input;

		public TransmissionsProcessor(Input input)
		{
			this.input = input;
		}

		public void Process()
		{
			if (GameState.transmissionsOpen)
			{
				Transmission? transmission = GameUtil.GetCurrentTransmission();
				if (transmission != null)
				{
					transmission.seen = true;

					// Ctrl+up wins if both keys are held. Both directions wrap, so with 3
					// transmissions, up from 0 goes to 2 and down from 2 goes to 0.
					if (input.ctrlUpKey)
					{
						if (GameState.viewingTransmission > 0)
						{
							GameState.viewingTransmission -= 1;
						}
						else
						{
							GameState.viewingTransmission = GameState.transmissions.Count - 1;
						}

						// Sets transmissionStaticUpdate to TRANSMISSION_STATIC_UPDATE milliseconds
						// after the switch.
						GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + Constant.TRANSMISSION_STATIC_UPDATE;
					}
					else if (input.ctrlDownKey)
					{
						if (GameState.viewingTransmission < GameState.transmissions.Count - 1)
						{
							GameState.viewingTransmission += 1;
						}
						else
						{
							GameState.viewingTransmission = 0;
						}

						GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + Constant.TRANSMISSION_STATIC_UPDATE;
					}
				}
			}
		}
	}
}
