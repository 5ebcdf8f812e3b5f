/*
 * Advances the story by checking GameState.storyPoint on each call. When the current stage's
 * condition holds, it sends a transmission from the snarf or origin contact, chosen by
 * GameState.doggos, and moves to the next stage. The checks run in order within one call, so
 * several stages can pass in the same call, for example 0 to 1 and then 1 to 2. Stages 2 and 4
 * scan the current entity's tiles and attach the found coordinates to the transmission.
 */
namespace Game
{
	/// <summary>
	/// Performs the game logic which regards the story
	/// </summary>
	class StoryProcessor
	{
		public void Process()
		{
			// Stage 0A does not change storyPoint, so it sends again on any call where both of its
			// conditions still hold.
			if (GameState.storyPoint == 0 && Story0AComplete())
			{
				if (GameState.doggos)
				{
					GameUtil.SendTransmission(Constant.CONTACT_SNARF_0, 0, 1, ProgramState.language.GetText("story0ADoggo"));
				}
				else
				{
					GameUtil.SendTransmission(Constant.CONTACT_ORIGIN_0, 0, 1, ProgramState.language.GetText("story0ACatto"));
				}
			}

			if (GameState.storyPoint == 0 && Story0BComplete())
			{
				GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, 0, 1, ProgramState.language.GetText("story0B"));

				GameState.storyPoint = 1;
			}

			if (GameState.storyPoint == 1 && Story1Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("story1"));

				GameState.storyPoint = 2;
			}

			if (GameState.storyPoint == 2)
			{
				HandleStory2();
			}

			if (GameState.storyPoint == 3 && Story3Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("story3"));

				GameState.storyPoint = 4;
			}

			if (GameState.storyPoint == 4)
			{
				HandleStory4();
			}

			if (GameState.storyPoint == 5 && Story5Complete())
			{
				GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("story5"));

				GameState.storyPoint = 6;
			}
		}

		private bool Story0AComplete()
		{
			// True only while cosmosClock equals exactly 10 and no transmissions exist.
			return GameState.cosmosClock == 10 && GameState.transmissions.Count == 0;
		}

		private bool Story0BComplete()
		{
			Entity? currentEntity = GameUtil.GetCurrentEntity();
			if (currentEntity != null)
			{
				// Requires standing on plating on a station while in the overview perspective.
				if (currentEntity.type == Constant.ENTITY_TYPE_STATION && currentEntity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) == Constant.TILE_PLATING && GameState.perspective == Constant.PERSPECTIVE_OVERVIEW)
				{
					return true;
				}
			}

			return false;
		}

		private bool Story1Complete()
		{
			// Needs the configured amounts of crayons, IRD bars and stiff fibres, plus at least
			// one of item 128.
			return InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_CRAYONS) >= Constant.STORY_1_1_CRAYONS && InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_IRD_BAR) >= Constant.STORY_1_1_IRD_BARS && InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_STIFF_FIBRES) >= Constant.STORY_1_1_STIFF_FIBRES && InventoryUtil.GetAmount(GameState.inventory, 128) >= 1;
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

				if (currentEntity.type == Constant.ENTITY_TYPE_PLANET || currentEntity.type == Constant.ENTITY_TYPE_MOON || currentEntity.type == Constant.ENTITY_TYPE_ROCKS || currentEntity.type == Constant.ENTITY_TYPE_GAS_GIANT)
				{
					// The !found conditions stop both loops at the first mine over a listed ground
					// tile; until then, x and z hold the last mine scanned.
					for (int a = 0; a < currentEntity.GetWidth() && !found; a++)
					{
						for (int b = 0; b < currentEntity.GetEditableDepth() && !found; b++)
						{
							if (currentEntity.GetAirRaw(a, b) == Constant.TILE_MINE)
							{
								x = a;
								z = b;

								switch (currentEntity.GetGroundRaw(a, b))
								{
									case Constant.TILE_POTANIUM_ORE: case Constant.TILE_RANIUM_ORE: case Constant.TILE_CHRONC_ORE: case Constant.TILE_COBRON_CHUNKS: case Constant.TILE_IRD_ORE: case Constant.TILE_NIPPER_ORE: case Constant.TILE_SUBALT_ORE: case Constant.TILE_GOMIUM_ORE: case Constant.TILE_NITYGEN_GAS: case Constant.TILE_SILITZ_CRYSTALS: case Constant.TILE_SUSNIC_POWDER: case Constant.TILE_LETIN_ORE:
										found = true;
										break;
								}
							}
						}
					}
				}

				// A mine over a listed tile sends story2 with its position and moves to stage 3.
				// Mines elsewhere send story2N on each call without advancing, and no mine sends
				// nothing.
				if (x != -1 && z != -1)
				{
					if (found)
					{
						GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameState.inEntity, x, z, ProgramState.language.GetText("story2"));

						GameState.storyPoint = 3;
					}
					else
					{
						GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("story2N"));
					}
				}
			}
		}

		private bool Story3Complete()
		{
			// Set outside this class; stage 3 waits here until it is true.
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

				if (currentEntity.type == Constant.ENTITY_TYPE_PLANET || currentEntity.type == Constant.ENTITY_TYPE_MOON || currentEntity.type == Constant.ENTITY_TYPE_ROCKS || currentEntity.type == Constant.ENTITY_TYPE_GAS_GIANT)
				{
					for (int a = 0; a < currentEntity.GetWidth(); a++)
					{
						for (int b = 0; b < currentEntity.GetEditableDepth(); b++)
						{
							if (currentEntity.GetAirRaw(a, b) == Constant.TILE_REFINERY)
							{
								x = a;
								z = b;

								// The break leaves only the inner loop, so x and z end at the
								// first refinery in the highest column that has one.
								break;
							}
						}
					}
				}

				if (x != -1 && z != -1)
				{
					// Stage 4 advances as soon as any refinery is found on a planet, moon, rock or
					// gas giant.
					GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameState.inEntity, x, z, ProgramState.language.GetText("story4"));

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
