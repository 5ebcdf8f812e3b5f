namespace Game
{
	/// <summary>
	/// Performs the game logic which regards the story
	/// </summary>
	class StoryProcessor
	{
		public void Process()
		{
			if (GameState.storyPoint == 0 && Story0AComplete())
			{
				if (GameState.doggos)
				{
					GameUtil.SendTransmission(ImageConstants.DOGCOMMANDER, 0, 1, ProgramState.language.GetText("story0ADoggo"));
				}
				else
				{
					GameUtil.SendTransmission(ImageConstants.CATCOMMANDER, 0, 1, ProgramState.language.GetText("story0ACatto"));
				}
			}

			if (GameState.storyPoint == 0 && Story0BComplete())
			{
				GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, 0, 1, ProgramState.language.GetText("story0B"));

				GameState.storyPoint = 1;
			}

			if (GameState.storyPoint == 1 && Story1Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, ProgramState.language.GetText("story1"));

				GameState.storyPoint = 2;
			}

			if (GameState.storyPoint == 2)
			{
				HandleStory2();
			}

			if (GameState.storyPoint == 3 && Story3Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("story3"));

				GameState.storyPoint = 4;
			}

			if (GameState.storyPoint == 4)
			{
				HandleStory4();
			}

			if (GameState.storyPoint == 5 && Story5Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, ProgramState.language.GetText("story5"));

				GameState.storyPoint = 6;
			}
		}

		private bool Story0AComplete()
		{
			return GameState.cosmosClock == 10 && GameState.transmissions.Count == 0;
		}

		private bool Story0BComplete()
		{
			Entity? currentEntity = GameUtil.GetCurrentEntity();
			if (currentEntity != null)
			{
				if (currentEntity.type == TypeUtil.WARPZONE && currentEntity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) == TileUtil.VACUUM && GameState.perspective == ModeUtil.TOP)
				{
					return true;
				}
			}

			return false;
		}

		private bool Story1Complete()
		{
			return InventoryUtil.GetAmount(GameState.inventory, TileUtil.UNOBTANIUM) >= GameConstants.STORY_1_1_UNOBTANIUM && InventoryUtil.GetAmount(GameState.inventory, TileUtil.ANTIMATTER) >= GameConstants.STORY_1_1_ANTIMATTER && InventoryUtil.GetAmount(GameState.inventory, TileUtil.FABRICATOR) >= GameConstants.STORY_1_1_FABRICATOR && InventoryUtil.GetAmount(GameState.inventory, 128) >= 1;
		}

		private void HandleStory2()
		{
			// Find superconductor
			bool found = false;
			Entity? currentEntity = GameUtil.GetCurrentEntity();
			if (currentEntity != null)
			{
				int x = -1;
				int z = -1;

				if (currentEntity.type == TypeUtil.PLANET || currentEntity.type == TypeUtil.MOON || currentEntity.type == TypeUtil.ASTEROIDFIELD || currentEntity.type == TypeUtil.ASTEROIDBELT)
				{
					for (int a = 0; a < currentEntity.GetWidth(); a++)
					{
						for (int b = 0; b < currentEntity.GetEditableDepth(); b++)
						{
							if (currentEntity.GetAirRaw(a, b) == TileUtil.SUPERCONDUCTOR)
							{
								x = a;
								z = b;

								switch (currentEntity.GetGroundRaw(a, b))
								{
									case TileUtil.STEEL: case TileUtil.SILICON: case TileUtil.LEAD: case TileUtil.BOSTONITE: case TileUtil.TERBIUM: case TileUtil.PALLADIUM: case TileUtil.NEMONIUM: case TileUtil.WATER: case TileUtil.GRASS: case TileUtil.PETROOP: case TileUtil.RAILROAD: case TileUtil.MONORAILROAD:
										found = true;
										break;
								}
							}
						}
					}
				}

				if (x != -1 && z != -1)
				{
					if (found)
					{
						GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, GameState.inSystem, GameState.inEntity, x, z, ProgramState.language.GetText("story2"));

						GameState.storyPoint = 3;
					}
					else
					{
						GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("story2N"));
					}
				}
			}
		}

		private bool Story3Complete()
		{
			return GameState.suppliedMineFlag;
		}

		private void HandleStory4()
		{
			// Find proton
			Entity? currentEntity = GameUtil.GetCurrentEntity();
			if (currentEntity != null)
			{
				int x = -1;
				int z = -1;

				if (currentEntity.type == TypeUtil.PLANET || currentEntity.type == TypeUtil.MOON || currentEntity.type == TypeUtil.ASTEROIDFIELD || currentEntity.type == TypeUtil.ASTEROIDBELT)
				{
					for (int a = 0; a < currentEntity.GetWidth(); a++)
					{
						for (int b = 0; b < currentEntity.GetEditableDepth(); b++)
						{
							if (currentEntity.GetAirRaw(a, b) == TileUtil.PROTON)
							{
								x = a;
								z = b;

								break;
							}
						}
					}
				}

				if (x != -1 && z != -1)
				{
					GameUtil.SendTransmission(GameState.doggos ? ImageConstants.DOGCOMMANDER : ImageConstants.CATCOMMANDER, GameState.inSystem, GameState.inEntity, x, z, ProgramState.language.GetText("story4"));

					GameState.storyPoint = 5;
				}
			}
		}

		private bool Story5Complete()
		{
			return GameState.suppliedRefineryFlag;
		}
	}
}
