using System;

namespace Game
{
	/// <summary>
	/// Performs the game logic which regards game events
	/// </summary>
	class EventsProcessor
	{
		/// <summary>
		/// This field is static, so the guard holds across instances. Each cosmos clock value is
		/// handled once however often Process runs, and clock 0 is never handled.
		/// </summary>
		static long lastCosmosClock = 0;

		static readonly Random random = new Random();

		public void Process()
		{
			if (GameState.cosmosClock > 0 && GameState.cosmosClock != lastCosmosClock)
			{
				// Various events

				GameUtil.CheckForDamage();

				// Meteor
				if ((GameState.cosmosClock % 1000) == 0)
				{
					GenerateMeteor();
				}

				// Petroop conversion
				if (GameState.convertFuelToPetroop)
				{
					GameState.fuelConversionTicks += 1;

					int fuelConversionRate = AttributeUtil.Contains(GameState.addons, Constant.ADDON_ID_RATE_CONVERTER) == true ? Constant.FUEL_CONVERSION_RATE_CONVERTER : Constant.FUEL_CONVERSION_RATE_NORMAL;

					// In unlimited mode a conversion is attempted on every clock value. The count
					// resets even when GeneratePetroop makes nothing because the store is full or
					// fuel is short.
					if (GameState.fuelConversionTicks >= fuelConversionRate || GameState.unlimitedMode)
					{
						GeneratePetroop();

						GameState.fuelConversionTicks = 0;
					}
				}

				lastCosmosClock = GameState.cosmosClock;
			}
		}

		private void GenerateMeteor()
		{
			// Establish an entity somewhere that a meteor can land
			for (int a = 128; a > 0; a--)
			{
				int randomSystemID = random.Next(GameState.systemCount);
				Game.System randomSystem = GameState.systems[randomSystemID];

				if (randomSystem.entities.Length > 0)
				{
					int randomEntityID = random.Next(randomSystem.entities.Length);
					Entity randomEntity = randomSystem.entities[randomEntityID];

					switch (randomEntity.type)
					{
						case Constant.ENTITY_TYPE_PLANET: case Constant.ENTITY_TYPE_MOON: case Constant.ENTITY_TYPE_ROCKS: case Constant.ENTITY_TYPE_GAS_GIANT:
							for (int b = 128; b > 0; b--)
							{
								if (PlaceMeteorOnEntity(randomEntity))
								{
									// The message goes only to a player inside that entity. The
									// headline reaches a player whose current system is within
									// distance 32.
									if (GameState.inSystem == randomSystemID && GameState.inEntity == randomEntityID)
									{
										ProgramUtil.SetMessage(ProgramState.language.GetText("meteorLanded"));
									}

									if (Game.System.DistanceBetween(randomSystem, GameUtil.GetCurrentSystem()) < 32)
									{
										GameState.headline = ProgramState.language.GetText("eventMeteor") + randomEntity.name + ProgramState.language.GetText("eventIn") + randomSystem.name + ProgramState.language.GetText("eventSystem");
									}

									return;
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Establishes a tile somewhere in an entity that a meteor can land on.
		/// </summary>
		private bool PlaceMeteorOnEntity(Entity randomEntity)
		{
			// x spans the full width, covering both sides, while z stays within the editable
			// depth. A meteor lands only where there is ground and the air tile is below
			// TILE_WARP_PAD.
			int randomX = random.Next(randomEntity.GetWidth());
			int randomZ = random.Next(randomEntity.GetEditableDepth());

			if (randomEntity.GetGroundRaw(randomX, randomZ) > 0 && randomEntity.GetAirRaw(randomX, randomZ) < Constant.TILE_WARP_PAD)
			{
				randomEntity.SetAirRaw(randomX, randomZ, Constant.TILE_METEOR);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Performs the petroop generation logic
		/// </summary>
		private void GeneratePetroop()
		{
			if (GameState.petroop < GameState.maxPetroop)
			{
				if (InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_FUEL) >= Constant.FUEL_TO_PETROOP_MAKE_SIZE || GameState.unlimitedMode)
				{
					// Fuel is taken only outside unlimited mode. The outer test keeps petroop from
					// rising above maxPetroop.
					if (!GameState.unlimitedMode)
					{
						InventoryUtil.Take(GameState.inventory, Constant.TILE_FUEL, Constant.FUEL_TO_PETROOP_MAKE_SIZE);
					}

					GameState.petroop += 1;

					ProgramUtil.SetMessage(ProgramState.language.GetText("fuelConvertSuccess", Constant.FUEL_TO_PETROOP_MAKE_SIZE, ProgramState.language.GetTileName(Constant.TILE_FUEL)));
				}
			}
		}
	}
}
