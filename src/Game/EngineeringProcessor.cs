/*
 * Handles input in the engineering room. The player selects a ship component or add-on slot,
 * repairs damaged components with cargo, raises petroop storage and toggles fuel-to-petroop
 * conversion. When orbiting a landable body next to a shipyard, the player can also remove an
 * installed add-on. Process first tracks the body tile under the player, then handles the room's
 * general keys. Damage is one bool per component in GameState.shipComponents, with true meaning
 * damaged; componentChoice values at or above COMPONENT_A select add-on slots instead of
 * components.
 */
namespace Game
{
    class EngineeringProcessor
    {
        private Beeper beeper;
        private Input input;

        public EngineeringProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            if (GameState.location == Constant.LOCATION_BODY)
            {
                ProcessInteractingWithBody();
            }
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                ProcessGeneralControls();
            }
        }

        private void ProcessInteractingWithBody()
        {
            Entity entity = GameUtil.GetCurrentEntity();

            if (GameState.location == Constant.LOCATION_BODY &&
                (
                    entity.type == Constant.TYPE_CLASS_M ||
                    entity.type == Constant.TYPE_ICE ||
                    entity.type == Constant.TYPE_ROCK ||
                    entity.type == Constant.TYPE_VOLCANIC
                )
            )
            {
                // The player tile is the body scroll position plus the body type's mid offsets;
                // ice and class M add their mid X a second time when flipSide is set.
                int x, z;
                switch (entity.type)
                {
                    case Constant.TYPE_ROCK:
                        x = GameState.bodyPosX + Constant.ROCK_MID_X;
                        z = GameState.bodyPosZ + Constant.ROCK_MID_Z;
                        break;
                    case Constant.TYPE_VOLCANIC:
                        x = GameState.bodyPosX + Constant.VOLCANIC_MID_X;
                        z = GameState.bodyPosZ + Constant.VOLCANIC_MID_Z;
                        break;
                    case Constant.TYPE_ICE:
                        x = GameState.bodyPosX + Constant.ICE_MID_X + (GameState.flipSide ? Constant.ICE_MID_X : 0);
                        z = GameState.bodyPosZ + Constant.ICE_MID_Z;
                        break;
                    case Constant.TYPE_CLASS_M:
                        x = GameState.bodyPosX + Constant.CLASSM_MID_X + (GameState.flipSide ? Constant.CLASSM_MID_X : 0);
                        z = GameState.bodyPosZ + Constant.CLASSM_MID_Z;
                        break;
                    // Can't be reached after the type check; it only gives x and z a definite
                    // value.
                    default:
                        x = 0;
                        z = 0;
                        break;
                }
                // Refreshed on every call, typing or not, so the shared transient tiles follow the
                // player.
                UpdateGroundAndAir(entity, x, z);

                if (!ProgramState.typing && !ProgramState.keyLock)
                {
                    if (input.mKey)
                    {
                        if (ActionUtil.CanPerform(Constant.ACTION_BUILDING))
                        {
                            // Only add-on slots can be removed; with a component selected, M does
                            // nothing and plays no tone.
                            if (GameState.componentChoice >= Constant.COMPONENT_A)
                            {
                                // Removal needs a shipyard anywhere in the 3x3 block centred on
                                // the player tile.
                                if (
                                    entity.GetAir(x - 1, z - 1) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x, z - 1) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x + 1, z - 1) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x - 1, z) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x, z) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x + 1, z) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x - 1, z + 1) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x, z + 1) == Constant.TILE_AIR_SHIPYARD ||
                                    entity.GetAir(x + 1, z + 1) == Constant.TILE_AIR_SHIPYARD
                                )
                                {
                                    // componentChoice - 4 turns the selected slot into an index
                                    // into GameState.addons, and the value stored there is
                                    // removed.
                                    AttributeUtil.Remove(GameState.addons, GameState.addons[GameState.componentChoice - 4]);
                                }
                                else
                                {
                                    beeper.BeepError();
                                    ProgramUtil.SetWarning(ProgramState.language.GetText("warnNoShipFactory"));
                                }
                            }
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                    }
                }
            }
        }

        private void ProcessGeneralControls()
        {
            if (input.pKey || input.spaceKey || input.enterKey)
            {
                // Action codes 4 and 6 are passed to CanPerform as they stand; a refusal goes to
                // FlagCannotPerform.
                if (ActionUtil.CanPerform(4))
                {
                    // Repair runs only for a component slot that is flagged damaged; otherwise
                    // nothing happens and no tone plays.
                    if (GameState.componentChoice < Constant.COMPONENT_A && GameState.shipComponents[GameState.componentChoice])
                    {
                        Repair();
                    }
                }
                else
                {
                    ActionUtil.FlagCannotPerform(beeper);
                }
            }
            else if (input.upKey || input.wKey)
            {
                MoveComponentChoiceUp();
            }
            else if (input.downKey || input.sKey)
            {
                MoveComponentChoiceDown();
            }
            else if (input.gKey)
            {
                if (ActionUtil.CanPerform(4))
                {
                    UpgradePetroopStorage();
                }
                else
                {
                    ActionUtil.FlagCannotPerform(beeper);
                }
            }
            else if (input.fKey)
            {
                if (ActionUtil.CanPerform(6))
                {
                    GameState.convertFuelToPetroop = !GameState.convertFuelToPetroop;
                }
                else
                {
                    ActionUtil.FlagCannotPerform(beeper);
                }
            }
            else if (input.lKey)
            {
                Leave();
            }
            else if (input.eKey || input.vKey)
            {
                // E or V walks to the ship room via Transition, while L returns straight to
                // stargaze.
                GameUtil.Transition(GameState.location, Constant.ROOM_SHIP);
            }
        }

        /// <summary>
        /// Checks each resource line of the component's repair template against cargo before taking
        /// anything, so a shortfall in one resource leaves all cargo untouched. On a shortfall
        /// nothing happens, with no tone or warning. Unlimited mode skips both the check and the
        /// payment.
        /// </summary>
        private void Repair()
        {
            BuildTemplate template = Constant.REPAIR_MENU[GameState.componentChoice];
            bool canAfford = true;
            for (int i = 0; i < template.resources.GetLength(0); i++)
            {
                if (InventoryUtil.GetAmount(GameState.inventory, template.resources[i, 0]) < template.resources[i, 1])
                {
                    canAfford = false;
                }
            }
            if (canAfford || GameState.unlimitedMode)
            {
                beeper.BeepAcknowledge();
                GameState.shipComponents[GameState.componentChoice] = false;
                if (!GameState.unlimitedMode)
                {
                    for (int i = 0; i < template.resources.GetLength(0); i++)
                    {
                        InventoryUtil.Take(GameState.inventory, template.resources[i, 0], template.resources[i, 1]);
                    }
                }
            }
        }

        /// <summary>
        /// The selection runs from COMPONENT_HYPER to 9 and wraps, so up from COMPONENT_HYPER or
        /// below jumps to 9.
        /// </summary>
        private void MoveComponentChoiceUp()
        {
            if (GameState.componentChoice <= Constant.COMPONENT_HYPER)
            {
                GameState.componentChoice = 9;
            }
            else
            {
                GameState.componentChoice--;
            }
        }

        private void MoveComponentChoiceDown()
        {
            // Down from 9 or above wraps back to COMPONENT_HYPER.
            if (GameState.componentChoice >= 9)
            {
                GameState.componentChoice = Constant.COMPONENT_HYPER;
            }
            else
            {
                GameState.componentChoice++;
            }
        }

        /// <summary>
        /// Each upgrade costs 10 petroop and raises maxPetroop by one, up to 15; at 15, presses do
        /// nothing. Example: maxPetroop 14 with 12 petroop in cargo becomes 15 with 2 left.
        /// </summary>
        private void UpgradePetroopStorage()
        {
            if (GameState.maxPetroop < 15)
            {
                if (InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_CARGO_PETROOP) >= 10 || GameState.unlimitedMode)
                {
                    beeper.BeepAcknowledge();
                    if (!GameState.unlimitedMode)
                    {
                        InventoryUtil.Take(GameState.inventory, Constant.TILE_CARGO_PETROOP, 10);
                    }
                    GameState.maxPetroop++;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("petroopUpgradeSuccess", (byte)10, ProgramState.language.GetTileName(Constant.TILE_CARGO_PETROOP)));
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("petroopUpgradeWarning", (byte)10, ProgramState.language.GetTileName(Constant.TILE_CARGO_PETROOP)));
                }
            }
        }

        private void UpdateGroundAndAir(Entity entity, int x, int z)
        {
            // Off the body's width or editable depth, all three shared tiles fall back to floor;
            // the reflection tile is read at the reflection offset from the player tile.
            if (x >= 0 && x < entity.GetWidth() && z >= 0 && z < entity.GetEditableDepth())
            {
                GameState.transientGroundTile = entity.GetGroundRaw(x, z);
                GameState.transientReflectionTile = entity.GetGround(x + GameState.transientReflectionOffsetX, z + GameState.transientReflectionOffsetZ);
                GameState.transientAirTile = entity.GetAirRaw(x, z);
            }
            else
            {
                GameState.transientGroundTile = Constant.TILE_FLOOR;
                GameState.transientReflectionTile = Constant.TILE_FLOOR;
                GameState.transientAirTile = Constant.TILE_FLOOR;
            }
        }

        /// <summary>
        /// Unlike the cargo bay, leaving here rebuilds no interior.
        /// </summary>
        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
