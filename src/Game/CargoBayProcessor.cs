/*
 * Handles key presses on the cargo bay screen. The player moves a cursor over a grid of inventory
 * slots, rearranges slots, inspects items and jettisons cargo. When orbiting a landable body, the
 * player can also beam the selected item down, spread a stack over a yard, or install an add-on
 * beside a shipyard. Process first works out the body tile under the player and copies its ground,
 * reflection and air tiles into GameState, then handles the grid keys. All state is static in
 * GameState and ProgramState: each inventory row holds an item id in column 0 and a quantity in
 * column 1, and GameState.cargoChoice is the selected row.
 */
namespace Game
{
    class CargoBayProcessor
    {
        /// <summary>
        /// Plays the acknowledge, message and error tones for accepted and refused key presses, and
        /// is handed to ActionUtil.FlagCannotPerform when an action is refused.
        /// </summary>
        private Beeper beeper;
        private Input input;

        /// <summary>
        /// Both dependencies are kept for the object's lifetime; no key handling happens until
        /// Process is called.
        /// </summary>
        public CargoBayProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        /// <summary>
        /// The surface keys (Enter, Space, F) and the grid keys don't overlap, so both handlers can
        /// run in one call without one press doing two things. Typing or keyLock blocks the grid
        /// keys here and the surface keys inside ProcessInteractingWithBody, but the player's tile
        /// is still refreshed while typing.
        /// </summary>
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

        /// <summary>
        /// Acts only for the four landable body types; for any other entity nothing runs and the
        /// shared transient tiles keep whatever values they last had.
        /// </summary>
        private void ProcessInteractingWithBody()
        {
            Entity entity = GameUtil.GetCurrentEntity();

            if (GameState.location == Constant.LOCATION_BODY &&
                (entity.type == Constant.TYPE_CLASS_M ||
                entity.type == Constant.TYPE_ICE ||
                entity.type == Constant.TYPE_ROCK ||
                entity.type == Constant.TYPE_VOLCANIC))
            {
                // The player tile is the body scroll position plus a fixed offset per body type,
                // and ice and class M use a larger X offset when flipSide is set. Example: ice
                // with bodyPosX 10, bodyPosZ 5 and flipSide true gives tile (138, 21).
                int playerTileX, playerTileZ;
                switch (entity.type)
                {
                    case Constant.TYPE_ROCK:
                        playerTileX = GameState.bodyPosX + 32;
                        playerTileZ = GameState.bodyPosZ + 16;
                        break;
                    case Constant.TYPE_VOLCANIC:
                        playerTileX = GameState.bodyPosX + 64;
                        playerTileZ = GameState.bodyPosZ + 32;
                        break;
                    case Constant.TYPE_ICE:
                        playerTileX = GameState.bodyPosX + (GameState.flipSide ? 128 : 64);
                        playerTileZ = GameState.bodyPosZ + 16;
                        break;
                    case Constant.TYPE_CLASS_M:
                        playerTileX = GameState.bodyPosX + (GameState.flipSide ? 256 : 128);
                        playerTileZ = GameState.bodyPosZ + 32;
                        break;
                    // Can't be reached after the type check above, but gives both ints a definite
                    // value so the compiler accepts their use below.
                    default:
                        playerTileX = 0;
                        playerTileZ = 0;
                        break;
                }
                // Runs on every call, even while typing, so the shared transient tiles follow the
                // player before any key is handled.
                UpdateGroundAndAir(entity, playerTileX, playerTileZ);

                // Enter or Space takes priority over F when both are down, so only one surface
                // action happens per call.
                if (!ProgramState.typing && !ProgramState.keyLock)
                {
                    if (input.enterKey || input.spaceKey)
                    {
                        // Beaming needs the transport action; a refusal is reported through
                        // FlagCannotPerform and nothing is placed.
                        if (ActionUtil.CanPerform(Constant.ACTION_TRANSPORT))
                        {
                            BeamDown(entity, playerTileX, playerTileZ);
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                    }
                    else if (input.fKey)
                    {
                        // if we're holding an add-on we may be exchanging/upgrading
                        if (
                            TileUtil.TileIsAddon(GameState.inventory[GameState.cargoChoice, 0]) &&
                            (
                                entity.GetAir(playerTileX - 1, playerTileZ - 1) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX, playerTileZ - 1) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX + 1, playerTileZ - 1) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX - 1, playerTileZ) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX, playerTileZ) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX + 1, playerTileZ) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX - 1, playerTileZ + 1) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX, playerTileZ + 1) == Constant.TILE_AIR_SHIPYARD ||
                                entity.GetAir(playerTileX + 1, playerTileZ + 1) == Constant.TILE_AIR_SHIPYARD
                             )
                        )
                        {
                            // Reached when the held slot is an add-on and at least one of the nine
                            // tiles in the 3x3 block centred on the player is a shipyard. Standing
                            // on or next to the yard is enough, and installing also needs the
                            // building action.
                            if (ActionUtil.CanPerform(Constant.ACTION_BUILDING))
                            {
                                // The id is read once and used both to choose the upgrade and to
                                // take exactly one unit afterwards.
                                byte itemId = (byte)GameState.inventory[GameState.cargoChoice, 0];
                                switch (itemId)
                                {
                                    // Engine colour items have no duplicate check: each use
                                    // overwrites engineColour, even with the same colour, and
                                    // consumes one unit.
                                    case Constant.TILE_CARGO_ENGINE_PINK:
                                        GameState.engineColour = 12;
                                        break;
                                    case Constant.TILE_CARGO_ENGINE_CYAN:
                                        GameState.engineColour = 9;
                                        break;
                                    case Constant.TILE_CARGO_ENGINE_MINT:
                                        GameState.engineColour = 10;
                                        break;
                                    // Each installable add-on is refused if GameState.addons
                                    // already holds it; the early return skips the Take below, so
                                    // the item stays in cargo and only a warning appears.
                                    case Constant.TILE_CARGO_EXTERIOR_MANIPULATOR:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_EXTERIOR_MANIPULATOR))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_EXTERIOR_MANIPULATOR);
                                        }
                                        break;
                                    case Constant.TILE_CARGO_INTEGRITY_FIELD_EMITTER:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_INTEGRITY_FIELD_EMITTER))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_INTEGRITY_FIELD_EMITTER);
                                        }
                                        break;
                                    case Constant.TILE_CARGO_ZOOM_DRIVE:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_ZOOM_DRIVE))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_ZOOM_DRIVE);
                                        }
                                        break;
                                    case Constant.TILE_CARGO_RADIATION_COMPENSATOR:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_RADIATION_COMPENSATOR))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_RADIATION_COMPENSATOR);
                                        }
                                        break;
                                    case Constant.TILE_CARGO_FUEL_PUMP:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_FUEL_PUMP))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_FUEL_PUMP);
                                        }
                                        break;
                                    case Constant.TILE_CARGO_ZIPP_ENGINE:
                                        if (AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_ZIPP_ENGINE))
                                        {
                                            ProgramUtil.SetWarning(ProgramState.language.GetText("alreadyInstalled"));
                                            return;
                                        }
                                        else
                                        {
                                            AttributeUtil.Add(GameState.addons, Constant.TILE_INTERIOR_ADDON_ZIPP_ENGINE);
                                        }
                                        break;
                                }
                                // Reached by every case that didn't return early, so each
                                // successful install or colour change uses up one unit of the held
                                // item.
                                InventoryUtil.Take(GameState.inventory, itemId);
                            }
                            else
                            {
                                // A held add-on next to a shipyard without the building action is
                                // refused outright; it does not fall back to yard filling.
                                ActionUtil.FlagCannotPerform(beeper);
                            }
                        }
                        // otherwise, we may be filling a yard
                        else if (ActionUtil.CanPerform(Constant.ACTION_TRANSPORT))
                        {
                            // Any other F press, a non-add-on item or no shipyard within one tile,
                            // tries to spread the held stack across a yard instead.
                            FillYard(entity, playerTileX, playerTileZ);
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cursor keys move cargoChoice over a grid five slots wide, wrapping at every edge; the
        /// arithmetic keeps the value within 0..29 as long as it starts there. M/P, J, I, L and C/V
        /// are checked in turn, and only the first matching key acts.
        /// </summary>
        private void ProcessGeneralControls()
        {
            if (input.GetAnyKey())
            {
                GameState.showInfoForTile = -1;
            }

            if (input.upKey || input.wKey)
            {
                beeper.BeepAcknowledge();
                // From the top row, up wraps to the same column of the bottom row: slot 3 becomes
                // 28.
                if (GameState.cargoChoice < 5)
                {
                    GameState.cargoChoice += 25;
                }
                else
                {
                    GameState.cargoChoice -= 5;
                }
            }
            else if (input.downKey || input.sKey)
            {
                beeper.BeepAcknowledge();
                // Slots 25..29 form the bottom row; down from there wraps to the top: 27 becomes
                // 2.
                if (GameState.cargoChoice >= 25)
                {
                    GameState.cargoChoice -= 25;
                }
                else
                {
                    GameState.cargoChoice += 5;
                }
            }
            else if (input.leftKey || input.aKey)
            {
                beeper.BeepAcknowledge();
                // Left from the first column jumps to the last column of the same row: 10 becomes
                // 14.
                if (GameState.cargoChoice % 5 == 0)
                {
                    GameState.cargoChoice += 4;
                }
                else
                {
                    GameState.cargoChoice -= 1;
                }
            }
            else if (input.rightKey || input.dKey)
            {
                beeper.BeepAcknowledge();
                // Right from the last column returns to the first column of the same row: 14
                // becomes 10.
                if (GameState.cargoChoice % 5 == 4)
                {
                    GameState.cargoChoice -= 4;
                }
                else
                {
                    GameState.cargoChoice += 1;
                }
            }
            else if (input.mKey || input.pKey)
            {
                // Two-step move, where pickedUpCargo of -1 means no slot is marked. The first
                // press marks the current slot, and the second swaps the marked slot with the
                // current one, rebuilds the cargo bay interior and clears the mark. Pressing twice
                // on the same slot swaps it with itself.
                if (GameState.pickedUpCargo == -1)
                {
                    beeper.BeepMessage();
                    GameState.pickedUpCargo = GameState.cargoChoice;
                }
                else
                {
                    beeper.BeepAcknowledge();
                    InventoryUtil.Swap(GameState.inventory, GameState.pickedUpCargo, GameState.cargoChoice);
                    InteriorUtil.UpdateInteriorCargobay();
                    GameState.pickedUpCargo = -1;
                }
            }
            else if (input.jKey)
            {
                // A pending pick-up is cancelled before jettisoning, so the marked slot can't
                // point at cargo that has just left the ship.
                GameState.pickedUpCargo = -1;
                // The action code 18 is passed to CanPerform as it stands; a refusal goes to
                // FlagCannotPerform.
                if (ActionUtil.CanPerform(18))
                {
                    Jettison(GameUtil.GetCurrentEntity());
                }
                else
                {
                    ActionUtil.FlagCannotPerform(beeper);
                }
            }
            else if (input.iKey)
            {
                // Info needs a real item with a positive quantity; an empty slot gives an error
                // tone and the panel stays hidden.
                if (GameState.inventory[GameState.cargoChoice, 0] != Constant.TILE_FLOOR && GameState.inventory[GameState.cargoChoice, 1] > 0)
                {
                    beeper.BeepAcknowledge();
                    GameState.showInfoForTile = GameState.inventory[GameState.cargoChoice, 0];
                }
                else
                {
                    beeper.BeepError();
                }
            }
            else if (input.lKey)
            {
                Leave();
            }
            else if (input.cKey || input.vKey)
            {
                // L returns straight to the stargaze view, while C or V walks to the ship room via
                // GameUtil.Transition from the current location.
                GameUtil.Transition(GameState.location, Constant.ROOM_SHIP);
            }
        }

        /// <summary>
        /// Places one unit of the selected cargo on body tile (x, z), and the tile decides the
        /// outcome. A grog skin on a tree turns it into grogfruit; any item where the air is grass
        /// or floor replaces the ground tile; otherwise the item becomes the air tile if that spot
        /// is passable.
        /// </summary>
        private void BeamDown(Entity entity, int x, int z)
        {
            // A true entry in shipComponents marks a damaged component (Repair in the engineering
            // room clears it), so a damaged telepop blocks beaming with a warning.
            if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("damagedMisuseTelepopper"));
                return;
            }

            // At the origin, in both system and entity, beaming is ignored with no tone and no
            // message.
            if (GameState.inSystem == Constant.LOCATION_ORIGIN && GameState.inEntity == Constant.LOCATION_ORIGIN)
            {
                return;
            }

            if (GameState.inventory[GameState.cargoChoice, 0] != Constant.TILE_FLOOR && GameState.inventory[GameState.cargoChoice, 1] > 0)
            {
                // Grog Skin
                if (GameState.inventory[GameState.cargoChoice, 0] == Constant.TILE_CARGO_GROG_SKIN && entity.GetAirRaw(x, z) == Constant.TILE_AIR_TREE)
                {
                    // Grog skin on a tree: the tree is converted to grogfruit instead of the skin
                    // being placed as a tile.
                    beeper.BeepAcknowledge();
                    byte resource = (byte)GameState.inventory[GameState.cargoChoice, 0];
                    // Beams of the same resource in a row count up in one message: three skins
                    // show 1, then 2, then 3, and any other resource in between restarts the count
                    // at 1.
                    if (ProgramState.lastMessageResource == resource)
                    {
                        ProgramState.messageQuantity++;
                    }
                    else
                    {
                        ProgramState.lastMessageResource = Constant.TILE_FLOOR;
                        ProgramState.messageQuantity = 1;
                    }
                    ProgramState.lastMessageResource = resource;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
                    entity.SetAir(x, z, Constant.TILE_AIR_GROGFRUIT);
                    InventoryUtil.Take(GameState.inventory, resource);
                    // Checked before the +25 science below, so the colony headline appears only
                    // while the body still has no science, tourism or production rating.
                    if (entity.ratingScience == 0 && entity.ratingTourism == 0 && entity.ratingProduction == 0)
                    {
                        GameState.headline = ProgramState.language.GetText((GameState.doggos ? "eventColonyDoggo" : "eventColonyCatto")) + entity.name;
                    }
                    GameUtil.ModifyEntityRating(entity, Constant.SCIENCE, 25);
                    GameState.activeTilesDirty = true;
                }
                else if (entity.GetAir(x, z) == Constant.TILE_AIR_GRASS || entity.GetAir(x, z) == Constant.TILE_AIR_FLOOR)
                {
                    // Grass or floor air: the item is written into the ground layer and the air
                    // tile is left unchanged.
                    beeper.BeepAcknowledge();
                    byte resource = (byte)GameState.inventory[GameState.cargoChoice, 0];
                    if (ProgramState.lastMessageResource == resource)
                    {
                        ProgramState.messageQuantity++;
                    }
                    else
                    {
                        ProgramState.lastMessageResource = Constant.TILE_FLOOR;
                        ProgramState.messageQuantity = 1;
                    }
                    ProgramState.lastMessageResource = resource;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
                    entity.SetGround(x, z, resource);
                    InventoryUtil.Take(GameState.inventory, resource);

                }
                else
                {
                    // In every other case the item goes into the air layer, but only on a passable
                    // spot. The acknowledge tone plays first, and an error tone and warning follow
                    // if the spot is blocked.
                    beeper.BeepAcknowledge();
                    if (TileUtil.TileIsPassable(entity.GetAirRaw(x, z)))
                    {
                        byte resource = (byte)GameState.inventory[GameState.cargoChoice, 0];
                        if (ProgramState.lastMessageResource == resource)
                        {
                            ProgramState.messageQuantity++;
                        }
                        else
                        {
                            ProgramState.lastMessageResource = Constant.TILE_FLOOR;
                            ProgramState.messageQuantity = 1;
                        }
                        ProgramState.lastMessageResource = resource;
                        ProgramUtil.SetMessage(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
                        entity.SetAir(x, z, resource);
                        InventoryUtil.Take(GameState.inventory, resource);
                        // Only air tile types that count as active mark the active tile set as out
                        // of date.
                        if (TileUtil.AirTileTypeIsActive(resource))
                        {
                            GameState.activeTilesDirty = true;
                        }
                        // Only a rock body whose name is the localized rocks label followed by "
                        // X" is checked, and only right after a placement. Completing the
                        // sanctuary clears it, spawns its cloud at (32, 16), the same offsets used
                        // for the rock player tile above, and sends a transmission from the
                        // contact chosen by the doggos flag.
                        if (entity.type == Constant.TYPE_ROCK && entity.name.Equals(ProgramState.language.GetText("rocks") + " X"))
                        {
                            if (TileUtil.SanctuaryCompleted(entity))
                            {
                                TileUtil.ClearSanctuary(entity);
                                TileUtil.GenerateSanctuaryCloud(entity, 32, 16);
                                GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("sanctuaryRevealed"));
                            }
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.language.GetText("noBeamSite"));
                    }
                }
            }
            else
            {
                // Empty slot or zero quantity: nothing is beamed and the error tone plays.
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("nothingToBeam"));
            }
        }

        /// <summary>
        /// Spreads the whole selected stack over a yard. Each unit goes to the next free spot found
        /// by a flood fill from (x, z), one unit at a time, until the stack or the free spots run
        /// out. It starts only when the player stands on yard ground with a passable air tile; on
        /// other ground nothing happens and no tone plays.
        /// </summary>
        private void FillYard(Entity entity, int x, int z)
        {
            // The damaged telepop and origin guards match BeamDown.
            if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("damagedMisuseTelepopper"));
                return;
            }

            if (GameState.inSystem == Constant.LOCATION_ORIGIN && GameState.inEntity == Constant.LOCATION_ORIGIN)
            {
                return;
            }

            if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0)
            {
                if (entity.GetGround(x, z) == Constant.TILE_GROUND_YARD)
                {
                    beeper.BeepAcknowledge();
                    if (TileUtil.TileIsPassable(entity.GetAirRaw(x, z)))
                    {
                        byte resourceId = (byte)GameState.inventory[GameState.cargoChoice, 0];
                        // The quantity is read once before the loop, so the Take calls inside
                        // don't shorten the loop count.
                        short resourceAmount = GameState.inventory[GameState.cargoChoice, 1];
                        // Declared outside the loop so the number of units placed is still
                        // available after a break.
                        short i;
                        for (i = 0; i < resourceAmount; i++)
                        {
                            // Flood fill state and the -1 sentinels are reset for each unit. If
                            // FindLocationToPlace leaves a sentinel at -1, no free yard tile
                            // remains and the loop stops.
                            GameUtil.ResetFloodFill();
                            GameState.lastFilledX = -1;
                            GameState.lastFilledZ = -1;
                            GameUtil.FindLocationToPlace(entity, x, z, Constant.TILE_GROUND_YARD);
                            if (GameState.lastFilledX == -1 || GameState.lastFilledZ == -1)
                            {
                                break;
                            }
                            entity.SetAir(GameState.lastFilledX, GameState.lastFilledZ, resourceId);
                            InventoryUtil.Take(GameState.inventory, resourceId);
                        }
                        // The message shows the count actually placed: with 5 held and 3 free
                        // spots it reports 3, and 2 stay in cargo. This replaces the running count
                        // used by BeamDown rather than adding to it.
                        ProgramState.messageQuantity = i;
                        ProgramState.lastMessageResource = resourceId;
                        ProgramUtil.SetMessage(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resourceId), ProgramState.messageQuantity));
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.language.GetText("noBeamSite"));
                    }
                }
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("nothingToBeam"));
            }
        }

        /// <summary>
        /// Drops one unit of the selected cargo into space at the ship's system position, with a
        /// particle effect. Grog skins can only be dropped while the current entity is a grog
        /// entity, and seeds and station seeds also try to add a planet or station to the current
        /// system. entity may be null, and each use of it is guarded.
        /// </summary>
        private void Jettison(Entity entity)
        {
            if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0)
            {
                // Grog skins need a non-null grog entity; every other item passes this test.
                if (
                    (GameState.inventory[GameState.cargoChoice, 0] == Constant.TILE_CARGO_GROG_SKIN && entity != null && entity.type == Constant.TYPE_GROG) ||
                    GameState.inventory[GameState.cargoChoice, 0] != Constant.TILE_CARGO_GROG_SKIN
                )
                {
                    beeper.BeepAcknowledge();
                    byte resource = (byte)GameState.inventory[GameState.cargoChoice, 0];
                    // Uses the same repeat counter as BeamDown, so jettisoning the same resource
                    // twice in a row shows 2 on the second message.
                    if (ProgramState.lastMessageResource == resource)
                    {
                        ProgramState.messageQuantity++;
                    }
                    else
                    {
                        ProgramState.lastMessageResource = Constant.TILE_FLOOR;
                        ProgramState.messageQuantity = 1;
                    }
                    ProgramState.lastMessageResource = resource;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("jettisoned", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
                    ParticleUtil.EmitGravityParticle(GameState.systemPosX, GameState.systemPosZ, 0.0f, 0.0f, 500, resource);
                    // The unit is taken before AddPlanet or AddStation runs, so it is used up even
                    // when adding fails with the too-many-entities warning.
                    InventoryUtil.Take(GameState.inventory, resource);
                    // Jettisoning anything while the current entity is a starship replaces it in
                    // its system slot with a nebula-type entity named Husk at the same distance
                    // and angle.
                    if (entity != null && entity.type == Constant.TYPE_STARSHIP)
                    {
                        System system = GameUtil.GetCurrentSystem();
                        system.entities[GameState.inEntity] = new Entity(
                            "Husk",
                            Constant.TYPE_NEBULA,
                            Constant.ATTRIBUTE_NONE,
                            entity.distance,
                            entity.angle
                        );
                    }
                    if (resource == Constant.TILE_CARGO_SEED)
                    {
                        if (GameUtil.AddPlanet())
                        {
                            // The transmission points at the last index of the system's entities
                            // array.
                            GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameUtil.GetCurrentSystem().entities.GetLength(0) - 1, ProgramState.language.GetText("planetCreated"));
                        }
                        else
                        {
                            ProgramUtil.SetWarning(ProgramState.language.GetText("warnTooManyEntities"));
                        }
                    }
                    if (resource == Constant.TILE_CARGO_STATION_SEED)
                    {
                        if (GameUtil.AddStation())
                        {
                            GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, GameState.inSystem, GameUtil.GetCurrentSystem().entities.GetLength(0) - 1, ProgramState.language.GetText("stationCreated"));
                        }
                        else
                        {
                            ProgramUtil.SetWarning(ProgramState.language.GetText("warnTooManyEntities"));
                        }
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("jettisonLifeForms"));
                }
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("nothingToJettison"));
            }
        }

        /// <summary>
        /// The bounds are the body's width and editable depth; off the map, all three shared tiles
        /// fall back to floor. The reflection tile is read at the player tile plus GameState's
        /// reflection offset, through GetGround rather than the raw getter used for the other two.
        /// </summary>
        private void UpdateGroundAndAir(Entity entity, int playerTileX, int playerTileZ)
        {
            if (playerTileX >= 0 && playerTileX < entity.GetWidth() && playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
            {
                GameState.transientGroundTile = entity.GetGroundRaw(playerTileX, playerTileZ);
                GameState.transientReflectionTile = entity.GetGround(playerTileX + GameState.transientReflectionOffsetX, playerTileZ + GameState.transientReflectionOffsetZ);
                GameState.transientAirTile = entity.GetAirRaw(playerTileX, playerTileZ);
            }
            else
            {
                GameState.transientGroundTile = Constant.TILE_FLOOR;
                GameState.transientReflectionTile = Constant.TILE_FLOOR;
                GameState.transientAirTile = Constant.TILE_FLOOR;
            }
        }

        /// <summary>
        /// Rebuilds the cargo bay interior so slot changes show on return, and resets the menu
        /// choice to 0 before going back to the stargaze room.
        /// </summary>
        private void Leave()
        {
            InteriorUtil.UpdateInteriorCargobay();
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
