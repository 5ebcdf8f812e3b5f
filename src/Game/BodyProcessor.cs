/*
 * Runs one frame of play while the ship is at a single body. Process turns the body position into
 * the player's tile and reads the ground and air tiles there into GameState transient fields. It
 * then sends keyboard input to the main, terraformer or energy-funnel interface and runs a set of
 * independent timers. All state is shared through the static GameState and ProgramState, so the
 * transient tiles written by GrabGroundAndAir are what mining, building, beaming, docking and
 * refuelling read later in the same call. Each timer keeps its own last-run timestamp and acts
 * only once its interval has passed, and the superstructure scan runs only while a check position
 * is set.
 */
using System;

namespace Game
{
    class BodyProcessor
    {
        /// <summary>
        /// Running total for Collect: reset to zero before each flood fill, incremented by
        /// SearchYardForResource for every matching air tile it clears, then reported and given to
        /// the inventory.
        /// </summary>
        private short resourceCount;

        /// <summary>
        /// Millisecond timestamps of each timer's last run. Each timer compares the current time
        /// with its own value plus its interval: 30 ms for orbit positions, 1000 ms for orbit
        /// angles, 100 ms for mining, 50 ms for active tiles and hives, 10 ms for particles and 200
        /// ms for clouds.
        /// </summary>
        private long lastSystemEntityUpdateTime;
        private long lastSystemEntityAngleTime;
        private long lastMineUpdate;
        private long lastCosmosUpdate;
        private long lastParticlesUpdate;
        private long lastCloudsUpdate;

        /// <summary>
        /// One generator shared by every random choice here: particle directions and ticks, hive
        /// placement, the rare beam-up drops and the entity a Verse Portal adds.
        /// </summary>
        private readonly Random random;

        private Beeper beeper;
        private Input input;

        /// <summary>
        /// Keeps the input source read by every handler and the beeper used for all audio feedback.
        /// </summary>
        public BodyProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            random = new Random();
        }

        public void Process()
        {
            // One timestamp is taken per frame and handed to every timer, so all timers in a call
            // compare against the same instant.
            long currentTime = ProgramUtil.GetMillis();

            System inSystem = GameUtil.GetCurrentSystem();
            Entity entity = GameUtil.GetCurrentEntity(inSystem);

            // Both flags are cleared at the start of every frame; nothing in this class sets them
            // back to true.
            GameState.bodyHasTerraformer = GameState.bodyHasEnergyFunnel = false;

            switch (entity.type)
            {
                // The player tile is the body position plus a per-type middle offset. For example,
                // on rocks a bodyPosX of -10 gives tile column -10 + ROCK_MID_X.
                case Constant.ENTITY_TYPE_ROCKS:
                    GameState.transientPlayerTileX = GameState.bodyPosX + Constant.ROCK_MID_X;
                    GameState.transientPlayerTileZ = GameState.bodyPosZ + Constant.ROCK_MID_Z;
                    break;

                case Constant.ENTITY_TYPE_MOON:
                    // Moons and planets keep their two sides next to each other in the tile grid.
                    // When flipSide is set, the column is shifted by 64 for a moon or 128 for a
                    // planet so it lands in the second half.
                    GameState.transientPlayerTileX = GameState.bodyPosX + Constant.ICE_MID_X + ((GameState.flipSide) ? 64 : 0);
                    GameState.transientPlayerTileZ = GameState.bodyPosZ + Constant.ICE_MID_Z;
                    break;

                case Constant.ENTITY_TYPE_PLANET:
                    GameState.transientPlayerTileX = GameState.bodyPosX + Constant.CLASSM_MID_X + ((GameState.flipSide) ? 128 : 0);
                    GameState.transientPlayerTileZ = GameState.bodyPosZ + Constant.CLASSM_MID_Z;
                    break;

                case Constant.ENTITY_TYPE_GAS_GIANT:
                    GameState.transientPlayerTileX = GameState.bodyPosX + Constant.VOLCANIC_MID_X;
                    GameState.transientPlayerTileZ = GameState.bodyPosZ + Constant.VOLCANIC_MID_Z;
                    break;

                // Space Station and unknown
                default:
                    // Stations and any type not listed use the fixed offsets 16 and 8.
                    GameState.transientPlayerTileX = GameState.bodyPosX + 16;
                    GameState.transientPlayerTileZ = GameState.bodyPosZ + 8;
                    break;
            }

            // Must run before ProcessInterface, because the handlers read the transient ground,
            // air and status fields instead of querying the entity again.
            GrabGroundAndAir(inSystem, entity, GameState.transientPlayerTileX, GameState.transientPlayerTileZ);

            ProcessInterface(inSystem, entity, GameState.transientPlayerTileX, GameState.transientPlayerTileZ);

            // The orbit timers run every frame whatever interface is open.
            ProcessMovingSystemEntitiesTimer(inSystem, currentTime);
            ProcessUpdatingSystemEntitiesTimer(inSystem, currentTime);

            ProcessMiningTimer(currentTime);
            ProcessCurrentTiles(entity, currentTime);
            ProcessParticlesTimer(currentTime);
            ProcessCloudsTimer(entity, currentTime);

            // Both coordinates must be non-negative. CheckAreaForSuperStructure resets them to -1,
            // so each requested check is scanned once.
            if (GameState.checkForSuperStructureX > -1 && GameState.checkForSuperStructureZ > -1)
            {
                CheckAreaForSuperStructure(inSystem, entity, GameState.checkForSuperStructureX, GameState.checkForSuperStructureZ);
            }
        }

        /// <summary>
        /// Reads the tiles under the player into GameState and classifies the air tile into
        /// transientAirStatus, which later code in the frame uses without reading the entity again.
        /// </summary>
        private void GrabGroundAndAir(System system, Entity entity, int playerTileX, int playerTileZ)
        {
            // Both flags depend only on system.type. Types 1 and 7 count as system level, and
            // onSurface is true for every other type except 3. Only the handling of air tile 110
            // uses onSurface.
            bool systemLevel = system.type == 1 || system.type == 7;

            bool onSurface = !systemLevel && system.type != 3;

            int startX = 0;
            int endX = entity.GetEditableWidth();
            // Moons and planets expose one side at a time: columns 0 to editable width - 1
            // normally, or editable width up to full width when flipSide is set. Tiles on the
            // hidden side count as outside the body. Deconstruct, ProcessBuilding and BuildPlan
            // repeat the same range check.
            if (entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_MOON)
            {
                startX = (GameState.flipSide) ? entity.GetEditableWidth() : 0;
                endX = (GameState.flipSide) ? entity.GetWidth() : entity.GetEditableWidth();
            }

            // Reset first, so that air tiles the switch does not list, and positions off the body,
            // leave the status at 0.
            GameState.transientAirStatus = 0;

            if (playerTileX >= startX && playerTileX < endX && playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
            {
                GameState.transientGroundTile = entity.GetGroundRaw(playerTileX, playerTileZ);
                // The reflection is sampled at a fixed fraction of the body position plus half the
                // width, or plus an eighth of the depth for Z. Example: editable width 64 and
                // bodyPosX 10 give (32 + 10) * 0.2 = 8.4, truncated to 8 columns. The lookup uses
                // GetGround rather than the Raw variant.
                GameState.transientReflectionOffsetX = (int)((entity.GetEditableWidth() / 2 + GameState.bodyPosX) * 0.2f);
                GameState.transientReflectionOffsetZ = (int)((entity.GetEditableDepth() / 8 + GameState.bodyPosZ) * 0.2f);
                GameState.transientReflectionTile = entity.GetGround(playerTileX + GameState.transientReflectionOffsetX, playerTileZ + GameState.transientReflectionOffsetZ);

                // Stations have no air read here; their air tile is forced to 0, which leaves the
                // status at 0.
                GameState.transientAirTile = (entity.type == Constant.ENTITY_TYPE_STATION) ? (byte)0 : entity.GetAirRaw(playerTileX, playerTileZ);

                // Maps the air tile to a status number. Tiles 86 to 92 give 1, and tiles 105 to
                // 108, 112, 113 and 117 give 2. Toggle swaps tiles between these two groups, so
                // toggling moves the status between 1 and 2. Tiles 110, 111 and 121 pick between
                // two statuses by inspecting neighbours.
                switch (GameState.transientAirTile)
                {
                    case 93:
                    case 94:
                    case 95:
                    case 96:
                    case 97:
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                    case 104:
                    case 109:
                        GameState.transientAirStatus = 0;
                        break;

                    // Off the surface the result is always 5. On the surface it is 6 when a
                    // neighbour has ground 101, otherwise 7.
                    case 110:
                        if (onSurface)
                        {
                            if (TileUtil.TileIsAdjacentToGround(entity, playerTileX, playerTileZ, 101))
                            {
                                GameState.transientAirStatus = 6;
                            }
                            else
                            {
                                GameState.transientAirStatus = 7;
                            }
                        }
                        else
                        {
                            GameState.transientAirStatus = 5;
                        }
                        break;

                    case 111:
                        // Status 8 when any neighbour has ground 1, air 1 or air 32, otherwise 9.
                        if (TileUtil.TileIsAdjacentToGround(entity, playerTileX, playerTileZ, 1) || TileUtil.TileIsAdjacentToAir(entity, playerTileX, playerTileZ, 1) || TileUtil.TileIsAdjacentToAir(entity, playerTileX, playerTileZ, 32))
                        {
                            GameState.transientAirStatus = 8;
                        }
                        else
                        {
                            GameState.transientAirStatus = 9;
                        }
                        break;

                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 112:
                    case 113:
                    case 117:
                        GameState.transientAirStatus = 2;
                        break;

                    case 86:
                    case 87:
                    case 88:
                    case 89:
                    case 90:
                    case 91:
                    case 92:
                        GameState.transientAirStatus = 1;
                        break;

                    case 121:
                        // Status 4 if any neighbour has ground 101 or 100, or air 94 or 122;
                        // otherwise 3.
                        if (TileUtil.TileIsAdjacentToGround(entity, playerTileX, playerTileZ, 101) ||
                            TileUtil.TileIsAdjacentToGround(entity, playerTileX, playerTileZ, 100) ||
                            TileUtil.TileIsAdjacentToAir(entity, playerTileX, playerTileZ, 94) ||
                            TileUtil.TileIsAdjacentToAir(entity, playerTileX, playerTileZ, 122)
                        )
                        {
                            GameState.transientAirStatus = 4;
                        }
                        else
                        {
                            GameState.transientAirStatus = 3;
                        }
                        break;
                }
            }
            else
            {
                // Off the body all three tiles read as 0. The dock, refuel and tile-211 checks in
                // ProcessMainInterface therefore match nothing.
                GameState.transientGroundTile = 0;
                GameState.transientReflectionTile = 0;
                GameState.transientAirTile = 0;
            }
        }

        /// <summary>
        /// userInterface selects the handler: 1 for the terraformer, 2 for the energy funnel,
        /// anything else for the main interface. InterfaceWith opens the other two, and their exit
        /// keys set it back to 0.
        /// </summary>
        private void ProcessInterface(System inSystem, Entity entity, int playerTileX, int playerTileZ)
        {
            switch (GameState.userInterface)
            {
                default:
                    ProcessMainInterface(inSystem, entity, playerTileX, playerTileZ);
                    break;

                case 1:
                    ProcessTerraformerInterface(entity);
                    break;

                case 2:
                    ProcessEnergyFunnelInterface(inSystem, entity, playerTileX, playerTileZ);
                    break;
            }
        }

        /// <summary>
        /// While a mining countdown runs (mineTick above 0), no main-interface input is handled at
        /// all, so the player can neither move nor act until ProcessMiningTimer ends it. Input is
        /// also handled only in the overview perspective.
        /// </summary>
        private void ProcessMainInterface(System inSystem, Entity entity, int playerTileX, int playerTileZ)
        {
            if (GameState.mineTick == 0)
            {
                if (GameState.perspective == Constant.PERSPECTIVE_OVERVIEW)
                {
                    // Movement limits for the body position per entity type. For a planet, X
                    // ranges from -192 to 64 and Z from -48 to 48. Stations and unknown types
                    // share the rocks limits.
                    switch (entity.type)
                    {
                        case Constant.ENTITY_TYPE_ROCKS:
                            ProcessMovement(entity, -64, 64, -32, 32);
                            break;

                        case Constant.ENTITY_TYPE_MOON:
                            ProcessMovement(entity, -96, 32, -24, 24);
                            break;

                        case Constant.ENTITY_TYPE_PLANET:
                            ProcessMovement(entity, -192, 64, -48, 48);
                            break;

                        case Constant.ENTITY_TYPE_GAS_GIANT:
                            ProcessMovement(entity, -128, 128, -64, 64);
                            break;

                        default:
                            ProcessMovement(entity, -64, 64, -32, 32);
                            break;
                    }

                    if (input.GetAnyKey())
                    {
                        GameState.showInfoForTile = -1;
                    }

                    // keyLock and typing block every action key below; Dock sets keyLock.
                    if (!ProgramState.keyLock && !ProgramState.typing)
                    {
                        if (input.iKey)
                        {
                            beeper.BeepMessage();
                            if (entity.type == Constant.ENTITY_TYPE_STATION)
                            {
                                GameState.showInfoForTile = entity.GetGround(playerTileX, playerTileZ);
                            }
                            else
                            {
                                byte airTile = entity.GetAir(playerTileX, playerTileZ);
                                if (airTile == 0 || airTile == 15)
                                {
                                    GameState.showInfoForTile = entity.GetGround(playerTileX, playerTileZ);
                                }
                                else
                                {
                                    GameState.showInfoForTile = airTile;
                                }
                            }
                        }

                        if (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_GAS_GIANT || entity.type == Constant.ENTITY_TYPE_STATION)
                        {
                            // Actions that change the body are refused at the origin (system and
                            // entity both equal to LOCATION_ORIGIN) and anywhere in the three
                            // listed alien systems. ProcessBuildableEntity and CheckForHives
                            // repeat this guard.
                            if (GameState.inSystem != Constant.LOCATION_ORIGIN || GameState.inEntity != Constant.LOCATION_ORIGIN)
                            {
                                if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                                {
                                    // T or Backspace wins over M, and M wins over the keys in the
                                    // inner branch, so at most one of these actions runs per
                                    // frame. Each action is first checked with
                                    // ActionUtil.CanPerform, and a refusal goes through
                                    // FlagCannotPerform.
                                    if (input.tKey || input.backSpaceKey)
                                    {
                                        if (ActionUtil.CanPerform(Constant.ACTION_DECONSTRUCT))
                                        {
                                            Deconstruct(inSystem, entity, playerTileX, playerTileZ);
                                        }
                                        else
                                        {
                                            ActionUtil.FlagCannotPerform(beeper);
                                        }
                                    }
                                    else if (input.mKey)
                                    {
                                        if (ActionUtil.CanPerform(Constant.ACTION_MINE))
                                        {
                                            Mine(entity);
                                        }
                                        else
                                        {
                                            ActionUtil.FlagCannotPerform(beeper);
                                        }
                                    }
                                    else
                                    {
                                        // On stations only deconstruct and mine are reachable, and
                                        // Mine itself does nothing on a station.
                                        if (entity.type != Constant.ENTITY_TYPE_STATION)
                                        {
                                            if (input.lKey)
                                            {
                                                if (ActionUtil.CanPerform(Constant.ACTION_HARVEST))
                                                {
                                                    Collect(entity, playerTileX, playerTileZ);
                                                }
                                                else
                                                {
                                                    ActionUtil.FlagCannotPerform(beeper);
                                                }
                                            }
                                            else if (input.iKey)
                                            {
                                                beeper.BeepAcknowledge();
                                                InterfaceWith();
                                            }
                                            else if (input.gKey)
                                            {
                                                beeper.BeepAcknowledge();
                                                Toggle(entity, playerTileX, playerTileZ);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Called for every entity type, but it acts only on rocks, moons, planets
                        // and gas giants that pass the same location guard.
                        ProcessBuildableEntity(entity, playerTileX, playerTileZ);

                        // F flips between the two sides of a moon or planet and is ignored
                        // elsewhere. G, Space and K are checked only when F is not pressed.
                        // Because G may also have reached Toggle above, one G press can toggle a
                        // tile and dock in the same frame.
                        if (input.fKey)
                        {
                            if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
                            {
                                beeper.BeepMessage();
                                GameState.flipSide = !GameState.flipSide;
                            }
                        }
                        else if (input.gKey || input.spaceKey || input.kKey)
                        {
                            // Dock
                            if (GameState.transientGroundTile == 104 || GameState.transientAirTile == 104)
                            {
                                // Docking and refuelling match their tile in either the ground or
                                // the air layer, with docking tested first. Dock itself acts only
                                // when the ground tile is 104.
                                Dock();
                            }
                            // Re-fuel
                            else if (GameState.transientGroundTile == 126 || GameState.transientAirTile == 126)
                            {
                                Refuel(entity);
                            }
                            else if (GameState.transientAirTile == 211)
                            {
                                // Air tile 211 starts cutscene 1 from its first frame and slide.
                                // It clears the air at the fixed tile (32, 16) rather than at the
                                // player's tile and gives one seed cargo.
                                ProgramState.mode = Constant.MODE_CUTSCENE;
                                GameState.cutsceneIndex = 1;
                                GameState.cutsceneFrame = 0;
                                GameState.cutsceneSlide = 0;
                                entity.SetAir(32, 16, 0);
                                InventoryUtil.Give(GameState.inventory, Constant.TILE_CARGO_SEED);
                            }
                        }
                        else if (input.oKey)
                        {
                            beeper.BeepMessage();
                            // O leaves the body for the system level.
                            ZoomOut(entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the body position one tile per frame for each held direction, within the inclusive
        /// limits passed in. Pressing up and down together cancels out. shipDirection keeps the
        /// last direction handled, in the order up 0, down 2, left 3, right 1, so right wins when
        /// several keys are held. Each step calls CheckFlippers, which may jump the position to the
        /// other side.
        /// </summary>
        private void ProcessMovement(Entity entity, int minBodyPosX, int maxBodyPosX, int minBodyPosZ, int maxBodyPosZ)
        {
            if (!ProgramState.typing)
            {
                if (ActionUtil.CanPerform(Constant.ACTION_MOVE))
                {
                    if (input.upKey || input.wKey)
                    {
                        // The test is strict, so the limit itself is still reachable: on a planet,
                        // Z can step from -47 to -48, but not beyond.
                        if (GameState.bodyPosZ > minBodyPosZ)
                        {
                            GameState.bodyPosZ--;
                        }
                        GameState.shipDirection = 0;
                        CheckFlippers(entity, beeper);
                    }

                    if (input.downKey || input.sKey)
                    {
                        if (GameState.bodyPosZ < maxBodyPosZ)
                        {
                            GameState.bodyPosZ++;
                        }
                        GameState.shipDirection = 2;
                        CheckFlippers(entity, beeper);
                    }

                    if (input.leftKey || input.aKey)
                    {
                        if (GameState.bodyPosX > minBodyPosX)
                        {
                            GameState.bodyPosX--;
                        }
                        GameState.shipDirection = 3;
                        CheckFlippers(entity, beeper);
                    }

                    if (input.rightKey || input.dKey)
                    {
                        if (GameState.bodyPosX < maxBodyPosX)
                        {
                            GameState.bodyPosX++;
                        }
                        GameState.shipDirection = 1;
                        CheckFlippers(entity, beeper);
                    }

                    // The position is saved on the entity on every frame in which movement is
                    // allowed, whether or not it changed.
                    entity.lastPlayerX = GameState.bodyPosX;
                    entity.lastPlayerZ = GameState.bodyPosZ;
                }
                else
                {
                    // A refusal is flagged only when a movement key is actually held, so idle
                    // frames make no sound.
                    if (input.upKey || input.wKey || input.downKey || input.sKey || input.leftKey || input.aKey || input.rightKey || input.dKey)
                    {
                        ActionUtil.FlagCannotPerform(beeper);
                    }
                }
            }
        }

        /// <summary>
        /// When the COMPONENT_TELEPOP flag is set, deconstruction is refused with a warning.
        /// Otherwise, on the visible side of the body, penalties and effects that need the current
        /// tile run first, and then TileUtil.DeconstructTile removes the tile under the player.
        /// </summary>
        private void Deconstruct(System inSystem, Entity entity, int playerTileX, int playerTileZ)
        {
            if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("damagedUseTelepopper"));
            }
            else
            {
                beeper.BeepAcknowledge();

                int startX = 0;
                int endX = entity.GetEditableWidth();
                if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
                {
                    if (GameState.flipSide)
                    {
                        startX = entity.GetEditableWidth();
                        endX = entity.GetWidth();
                    }
                }

                if (playerTileX >= startX && playerTileX < endX && playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
                {
                    // Destroying air tile 205 sends a transmission, sets the headline, adds 1000
                    // to the fine and lowers rating 0 by 150.
                    if (entity.GetAirRaw(playerTileX, playerTileZ) == 205)
                    {
                        GameUtil.SendTransmission(GameState.doggos ? (byte)27 : (byte)0, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("primeDirective"));
                        GameState.headline = ProgramState.language.GetText((GameState.doggos) ? "eventHiveDestroyDoggo" : "eventHiveDestroyCatto") + entity.name;
                        GameState.fine += 1000;
                        GameUtil.ModifyEntityRating(entity, 0, -150);
                    }

                    // Particles and the station-damage check happen only when there is something
                    // to remove: any ground tile, or any air tile on a non-station body. Eight
                    // particles are emitted at the body position.
                    if (entity.GetGroundRaw(playerTileX, playerTileZ) != 0 || (entity.type != Constant.ENTITY_TYPE_STATION && entity.GetAirRaw(playerTileX, playerTileZ) != 0))
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            EmitParticle(GameState.bodyPosX, GameState.bodyPosZ);
                        }

                        CheckForSpaceStationDamage(inSystem, entity);
                    }

                    if (entity.type != Constant.ENTITY_TYPE_STATION)
                    {
                        // The air tile is read for the rating change before DeconstructTile runs,
                        // so the rated tile is the one being removed.
                        CheckTileDestroyedRatings(entity, entity.GetAirRaw(playerTileX, playerTileZ));
                    }

                    TileUtil.DeconstructTile(entity, playerTileX, playerTileZ, true);
                }
            }
        }

        /// <summary>
        /// Starts a countdown instead of mining at once: 20 timer steps normally, or 40 when the
        /// telepopper flag is set. At 100 ms per step that is 2 or 4 seconds, during which the main
        /// interface ignores input. ProcessMiningTimer grants the resource when the count reaches
        /// 1. Off stations the acknowledge beep sounds even if the ground is not minable.
        /// </summary>
        private void Mine(Entity entity)
        {
            if (entity.type != Constant.ENTITY_TYPE_STATION)
            {
                beeper.BeepAcknowledge();
                if (TileUtil.TileIsMinableOrExtractable(GameState.transientGroundTile))
                {
                    if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
                    {
                        ProgramUtil.SetWarning(ProgramState.language.GetText("telepopperMiningDoubled"));
                        GameState.mineTick = 40;
                    }
                    else
                    {
                        GameState.mineTick = 20;
                    }
                }
            }
        }

        /// <summary>
        /// Harvests every tile of one resource from a connected yard of ground 109. The player must
        /// stand on ground 109 under a non-passable air tile, and that air tile is the resource.
        /// Example: three connected yard tiles holding the resource plus one holding something else
        /// give 3 of it and leave the fourth tile unchanged.
        /// </summary>
        private void Collect(Entity entity, int x, int z)
        {
            if (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT || entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
            {
                if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("damagedMisuseTelepopper"));
                }
                else
                {
                    byte airTile = entity.GetAirRaw(x, z);
                    if (TileUtil.TileIsPassable(airTile) || entity.GetGroundRaw(x, z) != 109)
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.language.GetText("warnHarvest"));
                    }
                    else
                    {
                        // The visited map is cleared over its whole 256 by 128 extent before each
                        // search; marks left from an earlier harvest would otherwise stop the fill
                        // early.
                        for (int i = 0; i < 256; i++)
                        {
                            for (int j = 0; j < 128; j++)
                            {
                                GameState.floodFillMap[i, j] = false;
                            }
                        }

                        resourceCount = 0;

                        // Harvested air becomes 15 on planets and 0 elsewhere, the same values
                        // BeamUp and BuildGreyOrb write when emptying air.
                        byte empty = (entity.type == Constant.ENTITY_TYPE_PLANET) ? (byte)15 : (byte)0;
                        SearchYardForResource(entity, x, z, airTile, empty);

                        beeper.BeepAcknowledge();
                        // The same count is shown in the message, added to the inventory and
                        // stored as the last message quantity, so a following pickup of the same
                        // item continues from it.
                        ProgramUtil.SetMessage(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(airTile), resourceCount));
                        InventoryUtil.Give(GameState.inventory, airTile, resourceCount);
                        ProgramState.lastMessageResource = airTile;
                        ProgramState.messageQuantity = resourceCount;
                    }
                }
            }
        }

        /// <summary>
        /// Recursive four-way flood fill. A tile is entered only if its ground is 109 and it is not
        /// yet marked, so the fill stays inside the yard and visits each tile once. Matching air
        /// tiles are emptied and counted, while non-matching ones are passed through untouched.
        /// Recursion depth grows with the size of the yard.
        /// </summary>
        private void SearchYardForResource(Entity entity, int x, int z, short resource, byte empty)
        {
            if (!(entity.GetGroundRaw(x, z) != 109 || GameState.floodFillMap[x, z]))
            {
                GameState.floodFillMap[x, z] = true;
                if (entity.GetAirRaw(x, z) == resource)
                {
                    entity.SetAirRaw(x, z, empty);
                    resourceCount++;
                }
                SearchYardForResource(entity, x, (z + 1), resource, empty);
                SearchYardForResource(entity, x, (z - 1), resource, empty);
                SearchYardForResource(entity, (x - 1), z, resource, empty);
                SearchYardForResource(entity, (x + 1), z, resource, empty);
            }
        }

        /// <summary>
        /// Opens the interface for the superstructure under the player. Tile 215 opens the
        /// terraformer (interface 1). Tile 216 or 217 opens the energy funnel (interface 2), with
        /// the aim starting at the current system and entity. Any other tile leaves the interface
        /// unchanged.
        /// </summary>
        private void InterfaceWith()
        {
            if (GameState.transientAirTile == 215)
            {
                GameState.userInterface = 1;
            }
            else if (GameState.transientAirTile == 216 || GameState.transientAirTile == 217)
            {
                GameState.energyFunnelAimSystem = GameState.inSystem;
                GameState.energyFunnelAimEntity = GameState.inEntity;
                GameState.userInterface = 2;
            }
        }

        /// <summary>
        /// Swaps each tile with its partner (105 and 89, 106 and 90, 107 and 91, 108 and 92, 112
        /// and 88, 113 and 87, 117 and 86), so applying it twice restores the tile. Other tiles are
        /// left as they are, but the active-tile list is still marked dirty and gets re-sorted on
        /// the next tile update.
        /// </summary>
        private void Toggle(Entity entity, int x, int z)
        {
            switch (entity.GetAir(x, z))
            {
                case 105: { entity.SetAir(x, z, 89); break; }
                case 106: { entity.SetAir(x, z, 90); break; }
                case 107: { entity.SetAir(x, z, 91); break; }
                case 108: { entity.SetAir(x, z, 92); break; }
                case 112: { entity.SetAir(x, z, 88); break; }
                case 113: { entity.SetAir(x, z, 87); break; }
                case 117: { entity.SetAir(x, z, 86); break; }
                case 89: { entity.SetAir(x, z, 105); break; }
                case 90: { entity.SetAir(x, z, 106); break; }
                case 91: { entity.SetAir(x, z, 107); break; }
                case 92: { entity.SetAir(x, z, 108); break; }
                case 88: { entity.SetAir(x, z, 112); break; }
                case 87: { entity.SetAir(x, z, 113); break; }
                case 86: { entity.SetAir(x, z, 117); break; }
            }

            GameState.activeTilesDirty = true;
        }

        private void ProcessBuildableEntity(Entity entity, int playerTileX, int playerTileZ)
        {
            // Planet or Gas Giant or Moon or Object:
            if (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_GAS_GIANT)
            {
                if (GameState.inSystem != Constant.LOCATION_ORIGIN || GameState.inEntity != Constant.LOCATION_ORIGIN)
                {
                    if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                    {
                        if (input.uKey)
                        {
                            ToggleBuildMenu();
                        }

                        if (GameState.buildMenuOpen)
                        {
                            ProcessBuildMenu();

                            if (input.enterKey || input.spaceKey)
                            {
                                ProcessBuilding(entity, playerTileX, playerTileZ);
                            }
                            else if (input.iKey)
                            {
                                beeper.BeepMessage();
                                GameState.showInfoForTile = Constant.BUILD_MENU[GameState.buildChoice].tile;
                            }
                            else if (input.pKey)
                            {
                                BuildPlan(entity, playerTileX, playerTileZ);
                            }
                        }
                        else
                        {
                            if (input.enterKey || input.spaceKey)
                            {
                                if (ActionUtil.CanPerform(Constant.ACTION_HARVEST))
                                {
                                    BeamUp(entity, playerTileX, playerTileZ);
                                }
                                else
                                {
                                    ActionUtil.FlagCannotPerform(beeper);
                                }
                            }
                            else if (input.pKey)
                            {
                                BuildPlan(entity, playerTileX, playerTileZ);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opening the menu gives an acknowledge beep and closing it a message beep, so the sound
        /// tells the new state.
        /// </summary>
        private void ToggleBuildMenu()
        {
            GameState.buildMenuOpen = !GameState.buildMenuOpen;
            if (GameState.buildMenuOpen)
            {
                beeper.BeepAcknowledge();
            }
            else
            {
                beeper.BeepMessage();
            }
        }

        /// <summary>
        /// Ctrl+Up and Ctrl+Down step through BUILD_MENU with wrap-around: from 0, Up goes to the
        /// last entry, and from the last entry, Down goes to 0.
        /// </summary>
        private void ProcessBuildMenu()
        {
            if (input.ctrlUpKey)
            {
                beeper.BeepMessage();
                if (GameState.buildChoice > 0)
                {
                    GameState.buildChoice--;
                }
                else
                {
                    GameState.buildChoice = Constant.BUILD_MENU.Length - 1;
                }
            }
            else if (input.ctrlDownKey)
            {
                beeper.BeepMessage();
                if (GameState.buildChoice < Constant.BUILD_MENU.Length - 1)
                {
                    GameState.buildChoice++;
                }
                else
                {
                    GameState.buildChoice = 0;
                }
            }
        }

        /// <summary>
        /// Checks, in order, that the player is on the visible part of the body, that the chosen
        /// template is affordable (or unlimited mode is on), and that the tile can be placed there.
        /// Each failure gives its own warning. Only after all three pass is ActionUtil consulted
        /// and the template built.
        /// </summary>
        private void ProcessBuilding(Entity entity, int playerTileX, int playerTileZ)
        {
            int startX = 0;
            int endX = entity.GetEditableWidth();
            if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
            {
                if (GameState.flipSide)
                {
                    startX = entity.GetEditableWidth();
                    endX = entity.GetWidth();
                }
            }

            if (playerTileX >= startX && playerTileX < endX && playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
            {
                BuildTemplate buildTemplate = Constant.BUILD_MENU[GameState.buildChoice];

                bool hasSufficientResources = true;
                // resources is a two-column table: column 0 is the item, column 1 the amount
                // needed. Every row is checked, and one short row is enough to refuse. Example:
                // rows (A, 2) and (B, 5), with 2 of A and 4 of B held, fail on B.
                for (int i = 0; i < buildTemplate.resources.GetLength(0); i++)
                {
                    if (InventoryUtil.GetAmount(GameState.inventory, buildTemplate.resources[i, 0]) < buildTemplate.resources[i, 1])
                    {
                        hasSufficientResources = false;
                    }
                }

                if (hasSufficientResources || GameState.unlimitedMode)
                {
                    bool canPlace;

                    // Tile 105 may only go on minable ground, and tile 106 may go on any ground.
                    // All other tiles need ground 98 or 99, except that on rocks or gas giants a
                    // tile that does not require ground may also go on ground 0.
                    if (buildTemplate.tile == 105)
                    {
                        canPlace = TileUtil.TileIsMinable(GameState.transientGroundTile);
                    }
                    else if (buildTemplate.tile == 106)
                    {
                        canPlace = true;
                    }
                    else
                    {
                        // On an Object or Gas Giant, tiles that need no ground may also be built on empty space.
                        canPlace = (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) ?
                            (TileUtil.RequiresGround(buildTemplate.tile)) ? GameState.transientGroundTile == 98 || GameState.transientGroundTile == 99 : GameState.transientGroundTile == 0 || GameState.transientGroundTile == 98 || GameState.transientGroundTile == 99
                            :
                            GameState.transientGroundTile == 98 || GameState.transientGroundTile == 99;
                    }

                    // Whatever the ground rule decides, the air tile must be passable and must not
                    // be 218, the value ClearArea writes around superstructures.
                    canPlace = canPlace && TileUtil.TileIsPassable(GameState.transientAirTile);
                    // Always requires an empty air square.

                    canPlace = canPlace && (GameState.transientAirTile != 218); // Can't build on top of infrastructure

                    if (canPlace)
                    {
                        if (ActionUtil.CanPerform(Constant.ACTION_BUILD))
                        {
                            beeper.BeepAcknowledge();
                            BuildTemplate(entity, playerTileX, playerTileZ, buildTemplate);
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetWarning(ProgramState.language.GetText("buildWarningNotClear"));
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("buildWarningInsufficient"));
                }
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("buildWarningInvalid"));
            }
        }

        /// <summary>
        /// Places the plan template. It uses the same side and depth range as building but skips
        /// the resource check, the ActionUtil check and the ground rule; the air only has to be
        /// passable and neither 17 nor 218.
        /// </summary>
        private void BuildPlan(Entity entity, int playerTileX, int playerTileZ)
        {
            int startX = 0;
            int endX = entity.GetEditableWidth();
            if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
            {
                if (GameState.flipSide)
                {
                    startX = entity.GetEditableWidth();
                    endX = entity.GetWidth();
                }
            }

            if (playerTileX >= startX && playerTileX < endX && playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
            {
                BuildTemplate buildTemplate = Constant.PLAN_BUILD_TEMPLATE;

                bool canPlace = (GameState.transientAirTile != 17);

                canPlace = canPlace && TileUtil.TileIsPassable(GameState.transientAirTile);
                // Always requires an empty air square.

                canPlace = canPlace && (GameState.transientAirTile != 218); // Can't build on top of infrastructure.

                if (canPlace)
                {
                    beeper.BeepAcknowledge();
                    BuildTemplate(entity, playerTileX, playerTileZ, buildTemplate);
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("buildWarningNotClear"));
                }
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("buildWarningInvalid"));
            }
        }

        /// <summary>
        /// Shared by building and plans: adds the tile, applies its rating bonus and consumes the
        /// template's resources unless unlimited mode is on. It then reports the result and marks
        /// active tiles for re-sorting when the new tile is an active type. Cargo tiles are
        /// reported as beamed down with a count of 1.
        /// </summary>
        private void BuildTemplate(Entity entity, int x, int z, BuildTemplate buildTemplate)
        {
            byte tile = buildTemplate.tile;
            TileUtil.AddTile(entity, x, z, tile);
            CheckTileBuiltRatings(entity, tile);

            if (!GameState.unlimitedMode)
            {
                for (int i = 0; i < buildTemplate.resources.GetLength(0); i++)
                {
                    InventoryUtil.Take(GameState.inventory, buildTemplate.resources[i, 0], buildTemplate.resources[i, 1]);
                }
            }

            if (TileUtil.IsCargo(tile))
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(tile), 1));
            }
            else
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("built", ProgramState.language.GetTileName(tile)));
            }

            if (TileUtil.AirTileTypeIsActive(tile))
            {
                GameState.activeTilesDirty = true;
            }
        }

        /// <summary>
        /// Rating changes for building: 122 adds 15 to rating 0 and 10 to rating 1, 123 adds 25 to
        /// rating 1, and 94 adds 5 to rating 1. CheckTileDestroyedRatings requests the same amounts
        /// negated, so building and later removing one of these tiles asks for a net change of
        /// zero. Other tiles change nothing.
        /// </summary>
        private void CheckTileBuiltRatings(Entity entity, byte tile)
        {
            switch (tile)
            {
                case 122:
                    GameUtil.ModifyEntityRating(entity, 0, 15);
                    GameUtil.ModifyEntityRating(entity, 1, 10);
                    break;

                case 123:
                    GameUtil.ModifyEntityRating(entity, 1, 25);
                    break;

                case 94:
                    GameUtil.ModifyEntityRating(entity, 1, 5);
                    break;
            }
        }

        private void CheckTileDestroyedRatings(Entity entity, byte tile)
        {
            switch (tile)
            {
                case 122:
                    GameUtil.ModifyEntityRating(entity, 0, -15);
                    GameUtil.ModifyEntityRating(entity, 1, -10);
                    break;

                case 123:
                    GameUtil.ModifyEntityRating(entity, 1, -25);
                    break;

                case 94:
                    GameUtil.ModifyEntityRating(entity, 1, -5);
                    break;
            }
        }

        /// <summary>
        /// Takes what is under the player into the ship. It tries, in order: a collectible air tile
        /// (at or above TILE_COLLECTIBLES_START), a cargo air tile, ground 100 or 101, air 116,
        /// then air 120. Only the first match acts, and an error beep sounds if none matches. The
        /// telepopper flag blocks every case.
        /// </summary>
        private void BeamUp(Entity entity, int playerTileX, int playerTileZ)
        {
            if (GameState.shipComponents[Constant.COMPONENT_TELEPOP])
            {
                beeper.BeepError();
                ProgramUtil.SetWarning(ProgramState.language.GetText("damagedMisuseTelepopper"));
            }
            else if (GameState.transientAirTile >= Constant.TILE_COLLECTIBLES_START)
            {
                beeper.BeepAcknowledge();
                AttributeUtil.Add(GameState.collectibles, GameState.transientAirTile);
                // A new collectible is added to the set and the interior shelves are refreshed to
                // match.
                InteriorUtil.UpdateInteriorShelves();
                ProgramUtil.SetMessage(ProgramState.language.GetText("collectedCollectible", ProgramState.language.GetTileName(GameState.transientAirTile)));
                GameState.headline = ProgramState.language.GetText("eventCollectible") + entity.name;

                // The emptied air becomes 15 on planets and 0 elsewhere, matching Collect.
                if (entity.type != Constant.ENTITY_TYPE_PLANET)
                {
                    entity.SetAirRaw(playerTileX, playerTileZ, 0);
                }
                else
                {
                    entity.SetAirRaw(playerTileX, playerTileZ, 15);
                }
            }
            else if (TileUtil.IsCargo(GameState.transientAirTile) && (!(GameState.transientAirTile == 97) || (GameState.transientAirTile == 97) && (GameState.transientGroundTile == 109)))
            {
                beeper.BeepAcknowledge();
                byte transientAirTile = GameState.transientAirTile;
                InventoryUtil.Give(GameState.inventory, transientAirTile);
                // Consecutive pickups of the same item grow the count in the message: beaming the
                // same tile up three times in a row shows x1, x2, x3, and a different item
                // restarts at 1. Mining and Collect share lastMessageResource and messageQuantity,
                // so their pickups continue the same run.
                if (ProgramState.lastMessageResource == transientAirTile)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }

                ProgramState.lastMessageResource = transientAirTile;

                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(transientAirTile) + " (x" + ProgramState.messageQuantity.ToString() + ")"));

                if (entity.type != Constant.ENTITY_TYPE_PLANET)
                {
                    entity.SetAirRaw(playerTileX, playerTileZ, 0);
                }
                else
                {
                    entity.SetAirRaw(playerTileX, playerTileZ, 15);
                }
            }
            else if (GameState.transientGroundTile == 100 || GameState.transientGroundTile == 101)
            {
                beeper.BeepAcknowledge();
                // Ground 100 or 101 yields item 96, and the ground is replaced with 98, or 99 on
                // planets; ClearArea uses the same pair for bare ground.
                byte tile = 96;
                InventoryUtil.Give(GameState.inventory, tile);
                if (ProgramState.lastMessageResource == tile)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }

                ProgramState.lastMessageResource = tile;

                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x" + ProgramState.messageQuantity.ToString() + ")"));

                if (entity.type != Constant.ENTITY_TYPE_PLANET)
                {
                    entity.SetGroundRaw(playerTileX, playerTileZ, 98);
                }
                else
                {
                    entity.SetGroundRaw(playerTileX, playerTileZ, 99);
                }
            }
            else if (GameState.transientAirTile == 116)
            {
                beeper.BeepAcknowledge();
                // One draw in 25 (4%) gives 114 instead of 18. The air tile then becomes 115, so
                // this branch does not match that tile again until it is 116 once more.
                byte tile = (random.Next(25) == 0) ? (byte)114 : (byte)18;
                InventoryUtil.Give(GameState.inventory, tile);
                if (ProgramState.lastMessageResource == tile)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }

                ProgramState.lastMessageResource = tile;

                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x" + ProgramState.messageQuantity.ToString() + ")"));

                entity.SetAirRaw(playerTileX, playerTileZ, 115);
            }
            else if (GameState.transientAirTile == 120)
            {
                beeper.BeepAcknowledge();
                // Same pattern: 1 in 25 gives 118, otherwise 129, and the air tile becomes 119.
                byte tile = (random.Next(25) == 0) ? (byte)118 : (byte)129;
                InventoryUtil.Give(GameState.inventory, tile);
                if (ProgramState.lastMessageResource == tile)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }

                ProgramState.lastMessageResource = tile;

                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x" + ProgramState.messageQuantity.ToString() + ")"));

                entity.SetAirRaw(playerTileX, playerTileZ, 119);
            }
            else
            {
                beeper.BeepError();
            }
        }

        /// <summary>
        /// Enters the ship interior when the ground under the player is 104. It sets up the 3D
        /// interior, places the player at (28, 32) facing direction 2 and updates the camera before
        /// the transition starts. Waypoint targets are cleared, and keyLock is set, which the main
        /// interface checks before handling action keys.
        /// </summary>
        private void Dock()
        {
            if (GameState.transientGroundTile == 104)
            {
                beeper.BeepAcknowledge();

                InteriorUtil.SetUp3DInterior();
                GameState.player3dX = 28;
                GameState.player3dZ = 32;
                GameState.player3dDirection = 2;

                InteriorUtil.UpdateCamera();

                GameState.moveToWaypoint = -1;
                GameState.seekingWaypoint = -1;

                GameUtil.Transition(GameState.location, 1, 5);

                ProgramState.keyLock = true;
            }
        }

        /// <summary>
        /// Adds one unit of fuel when below the maximum. More than 250 chits are needed unless
        /// unlimited mode is on. The charge is reduced by half the entity's science rating, using
        /// integer division: science 100 costs 200, and science 1 costs 250.
        /// </summary>
        private void Refuel(Entity entity)
        {
            if (GameState.petroop < GameState.maxPetroop)
            {
                if ((GameState.chits > 250) || GameState.unlimitedMode)
                {
                    beeper.BeepAcknowledge();
                    GameState.chits -= 250 - entity.ratingScience / 2;
                    GameState.petroop++;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("fuelPumpSuccess", (short)250));
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("fuelPumpWarning", (short)250));
                }
            }
            else
            {
                beeper.BeepMessage();
                ProgramUtil.SetMessage(ProgramState.language.GetText("fuelPumpFull"));
            }
        }

        /// <summary>
        /// Leaves the body for the system level. The current location becomes the last one, the
        /// entity's absentTime is set to the cosmos clock, and the system-level position starts at
        /// the entity's orbit coordinates. The transient tiles, the funnel beam counter and the
        /// build menu are all reset.
        /// </summary>
        private void ZoomOut(Entity entity)
        {
            GameState.lastSystem = GameState.inSystem;
            GameState.lastEntity = GameState.inEntity;

            entity.absentTime = GameState.cosmosClock;

            GameState.systemPosX = entity.x;
            GameState.systemPosZ = entity.z;

            GameState.transientAirTile = 0;
            GameState.transientReflectionTile = 0;
            GameState.transientGroundTile = 0;

            GameUtil.Transition(1, GameState.perspective);
            GameState.energyFunnelFired = 0;
            GameState.buildMenuOpen = false;

            // Leaving either Grog body at story point 9 sends a transmission and moves the story
            // to 10. At story point 10, destroying a Grog body with the funnel grants the station
            // seed.
            if (GameState.storyPoint == 9)
            {
                if (entity.name.Equals("Grog α") || entity.name.Equals("Grog ß"))
                {
                    GameUtil.SendTransmission(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("grogEnergyFunnels2"));
                    GameState.storyPoint = 10;
                }
            }
        }

        /// <summary>
        /// On planets, Left and Right cycle subType through two separate rings, 0-1-2-3 and
        /// 5-6-7-8, in opposite directions; a value outside these rings, such as 4, is left
        /// unchanged. T and G add trees or grass on any entity type, and L or O return to the main
        /// interface.
        /// </summary>
        private void ProcessTerraformerInterface(Entity entity)
        {
            if (!ProgramState.typing)
            {
                if (entity.type == Constant.ENTITY_TYPE_PLANET)
                {
                    if (input.leftKey)
                    {
                        beeper.BeepMessage();
                        switch (entity.subType)
                        {
                            case 0: { entity.subType = 3; break; }
                            case 1: { entity.subType = 0; break; }
                            case 2: { entity.subType = 1; break; }
                            case 3: { entity.subType = 2; break; }
                            case 5: { entity.subType = 8; break; }
                            case 6: { entity.subType = 5; break; }
                            case 7: { entity.subType = 6; break; }
                            case 8: { entity.subType = 7; break; }
                        }
                    }

                    if (input.rightKey)
                    {
                        beeper.BeepMessage();
                        switch (entity.subType)
                        {
                            case 0: { entity.subType = 1; break; }
                            case 1: { entity.subType = 2; break; }
                            case 2: { entity.subType = 3; break; }
                            case 3: { entity.subType = 0; break; }
                            case 5: { entity.subType = 6; break; }
                            case 6: { entity.subType = 7; break; }
                            case 7: { entity.subType = 8; break; }
                            case 8: { entity.subType = 5; break; }
                        }
                    }
                }

                if (input.tKey)
                {
                    beeper.BeepAcknowledge();
                    TileUtil.AddTreeToEntity(entity);
                }

                if (input.gKey)
                {
                    beeper.BeepAcknowledge();
                    TileUtil.AddGrassToEntity(entity);
                }

                if (input.lKey || input.oKey)
                {
                    beeper.BeepMessage();
                    GameState.userInterface = 0;
                }
            }
        }

        /// <summary>
        /// Funnel controls work only on entities with a science rating of at least 100, or in
        /// unlimited mode; L returns to the main interface in every case.
        /// </summary>
        private void ProcessEnergyFunnelInterface(System inSystem, Entity entity, int playerTileX, int playerTileZ)
        {
            if (entity.ratingScience >= 100 || GameState.unlimitedMode)
            {
                ProcessGeneralEnergyFunnel(inSystem, entity, playerTileX, playerTileZ);
                ProcessAimingEnergyFunnel(entity, playerTileX, playerTileZ);
            }

            if (!ProgramState.typing && input.lKey)
            {
                beeper.BeepMessage();
                GameState.userInterface = 0;
            }
        }

        /// <summary>
        /// Charging: standing on funnel tile 216 in a system with a sun, F plays cutscene 2 and
        /// calls Downgrade on the system. It also turns the tile into 217, the state that
        /// ProcessAimingEnergyFunnel and InterfaceWith treat as charged.
        /// </summary>
        private void ProcessGeneralEnergyFunnel(System inSystem, Entity entity, int playerTileX, int playerTileZ)
        {
            if (GameState.transientAirTile == 216 && GameUtil.SystemHasSun(inSystem) && input.fKey)
            {
                ProgramState.mode = Constant.MODE_CUTSCENE;
                GameState.cutsceneIndex = 2;
                GameState.cutsceneFrame = 0;
                GameState.cutsceneSlide = 0;
                inSystem.Downgrade();
                entity.SetAirRaw(playerTileX, playerTileZ, 217);
                entity.hasChargedEnergyFunnel = true;
            }
        }

        /// <summary>
        /// Aiming applies only to a charged funnel (217). energyFunnelZoomedIn chooses between
        /// picking an entity inside the aimed system and moving between systems.
        /// </summary>
        private void ProcessAimingEnergyFunnel(Entity entity, int playerTileX, int playerTileZ)
        {
            if (GameState.transientAirTile == 217)
            {
                System aimedSystem = GameState.systems[GameState.energyFunnelAimSystem];

                if (GameState.energyFunnelZoomedIn)
                {
                    ProcessAimingEnergyFunnelAtSystemLevel(entity, playerTileX, playerTileZ, aimedSystem);
                }
                else
                {
                    ProcessAimingEnergyFunnelAtCosmosLevel(aimedSystem);
                }
            }
        }

        /// <summary>
        /// Up and Down step the aimed entity index with wrap-around; with 4 entities, Up from 0
        /// goes to 3. O switches back to system-to-system aiming.
        /// </summary>
        private void ProcessAimingEnergyFunnelAtSystemLevel(Entity entity, int playerTileX, int playerTileZ, System aimedSystem)
        {
            if (input.upKey || input.wKey)
            {
                beeper.BeepMessage();
                if (GameState.energyFunnelAimEntity > 0)
                {
                    GameState.energyFunnelAimEntity--;
                }
                else
                {
                    GameState.energyFunnelAimEntity = aimedSystem.entities.Length - 1;
                }
            }
            else if (input.downKey || input.sKey)
            {
                beeper.BeepMessage();
                if (GameState.energyFunnelAimEntity < aimedSystem.entities.Length - 1)
                {
                    GameState.energyFunnelAimEntity++;
                }
                else
                {
                    GameState.energyFunnelAimEntity = 0;
                }
            }

            if (input.oKey)
            {
                GameState.energyFunnelZoomedIn = false;
            }

            // The aimed slot may be null because firing clears slots, and an empty array has no
            // slot 0; both cases block firing. Aiming at the player's own entity gives a warning
            // instead.
            if (aimedSystem.entities.Length > 0 && aimedSystem.entities[GameState.energyFunnelAimEntity] != null)
            {
                if (input.pKey)
                {
                    if (GameState.energyFunnelAimSystem == GameState.inSystem && GameState.energyFunnelAimEntity == GameState.inEntity)
                    {
                        ProgramUtil.SetWarning(ProgramState.language.GetText("energyFunnelSelf"));
                    }
                    else
                    {
                        // Named targets trigger story transmissions. The two Grog bodies also
                        // grant the station seed when the story is at 10, and they move the story
                        // to 11 or 12.
                        switch (aimedSystem.entities[GameState.energyFunnelAimEntity].name)
                        {
                            case "Cattus Prime":
                            case "Doggus Prime":
                                GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("cattusPrimeDestroyed"));
                                break;

                            case "Beep bop":
                                GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("beeboopsDestroyed"));
                                break;

                            case "Lintor Prime":
                                GameUtil.SendTransmission(GameState.doggos ? Constant.CONTACT_SNARF_0 : Constant.CONTACT_ORIGIN_0, ProgramState.language.GetText("lintoriansDestroyed"));
                                break;

                            case "Grog α":
                                GameUtil.SendTransmission(0, ProgramState.language.GetText("grogADestroyed"));
                                if (GameState.storyPoint == 10) { InventoryUtil.Give(GameState.inventory, Constant.TILE_CARGO_STATION_SEED); }
                                GameState.storyPoint = 11;
                                break;

                            case "Grog ß":
                                GameUtil.SendTransmission(0, ProgramState.language.GetText("grogBDestroyed"));
                                if (GameState.storyPoint == 10) { InventoryUtil.Give(GameState.inventory, Constant.TILE_CARGO_STATION_SEED); }
                                GameState.storyPoint = 12;
                                break;
                        }

                        // Firing removes the target from its system's array, returns the funnel to
                        // uncharged 216 and starts the beam. energyFunnelFired counts down from 16
                        // once per second in ProcessMovingSystemEntitiesTimer. energyFunnelDrawToX
                        // climbs from 0 by one every 10 ms in ProcessParticlesTimer, up to 255.
                        aimedSystem.entities[GameState.energyFunnelAimEntity] = null;

                        entity.SetAirRaw(playerTileX, playerTileZ, 216);
                        GameState.energyFunnelFired = 16;
                        GameState.energyFunnelFiredPosX = GameState.bodyPosX;
                        GameState.energyFunnelFiredPosY = GameState.bodyPosZ;
                        GameState.energyFunnelDrawToX = 0;
                        GameState.userInterface = 0;
                        entity.hasChargedEnergyFunnel = false;
                    }
                }
            }
        }

        private void ProcessAimingEnergyFunnelAtCosmosLevel(System aimedSystem)
        {
            if (input.upKey || input.wKey)
            {
                if (aimedSystem.n > -1 && GameState.systems[aimedSystem.n] != null)
                {
                    beeper.BeepMessage();
                    GameState.energyFunnelAimSystem = aimedSystem.n;
                    GameState.energyFunnelAimEntity = 0;
                }
                else
                {
                    beeper.BeepError();
                }
            }
            else if (input.downKey || input.sKey)
            {
                if (aimedSystem.s > -1 && GameState.systems[aimedSystem.s] != null)
                {
                    beeper.BeepMessage();
                    GameState.energyFunnelAimSystem = aimedSystem.s;
                    GameState.energyFunnelAimEntity = 0;
                }
                else
                {
                    beeper.BeepError();
                }
            }
            else if (input.leftKey || input.aKey)
            {
                if (aimedSystem.w > -1 && GameState.systems[aimedSystem.w] != null)
                {
                    beeper.BeepMessage();
                    GameState.energyFunnelAimSystem = aimedSystem.w;
                    GameState.energyFunnelAimEntity = 0;
                }
                else
                {
                    beeper.BeepError();
                }
            }
            else if (input.rightKey || input.dKey)
            {
                if (aimedSystem.e > -1 && GameState.systems[aimedSystem.e] != null)
                {
                    beeper.BeepMessage();
                    GameState.energyFunnelAimSystem = aimedSystem.e;
                    GameState.energyFunnelAimEntity = 0;
                }
                else
                {
                    beeper.BeepError();
                }
            }

            if (input.iKey)
            {
                GameState.energyFunnelZoomedIn = true;
            }
        }

        /// <summary>
        /// Once per second, each entity in the current system advances its angle by one, wrapping
        /// 359 back to 0, so a full orbit takes 360 seconds. The funnel beam counter is decremented
        /// on the same tick.
        /// </summary>
        private void ProcessMovingSystemEntitiesTimer(System inSystem, long currentTime)
        {
            if (currentTime >= lastSystemEntityAngleTime + 1000)
            {
                if (GameState.energyFunnelFired > 0)
                {
                    GameState.energyFunnelFired--;
                }

                foreach (Entity entity in inSystem.entities)
                {
                    if (entity != null)
                    {
                        entity.angle++;
                        if (entity.angle >= 360)
                        {
                            entity.angle -= 360;
                        }
                    }
                }

                lastSystemEntityAngleTime = currentTime;
            }
        }

        /// <summary>
        /// Every 30 ms, each entity's position is recomputed from its angle and distance, with Z
        /// scaled by 0.5 to flatten the orbit. Example: angle 0 and distance 100 give x = 0 and z =
        /// -50.
        /// </summary>
        private void ProcessUpdatingSystemEntitiesTimer(System inSystem, long currentTime)
        {
            if (currentTime >= lastSystemEntityUpdateTime + 30)
            {
                if (inSystem.entities.Length > 0)
                {
                    foreach (Entity entity in inSystem.entities)
                    {
                        if (entity != null)
                        {
                            entity.x = (int)(Math.Sin(entity.angle * Constant.DEGREES_TO_RADIANS) * entity.distance);
                            entity.z = (int)(-Math.Cos(entity.angle * Constant.DEGREES_TO_RADIANS) * 0.5 * entity.distance);
                        }
                    }
                }
                lastSystemEntityUpdateTime = currentTime;
            }
        }

        /// <summary>
        /// Counts mineTick down once per 100 ms. The resource is granted on the step where the
        /// count is 1, just before it reaches 0, using the ground tile GrabGroundAndAir read this
        /// frame. If that tile is no longer minable or extractable, the countdown simply ends with
        /// nothing given.
        /// </summary>
        private void ProcessMiningTimer(long currentTime)
        {
            if (currentTime >= lastMineUpdate + 100)
            {
                if (GameState.mineTick > 0)
                {
                    if (GameState.mineTick == 1)
                    {
                        if (TileUtil.TileIsMinableOrExtractable(GameState.transientGroundTile))
                        {
                            beeper.BeepAcknowledge();
                            byte transientGroundTile = GameState.transientGroundTile;
                            InventoryUtil.Give(GameState.inventory, transientGroundTile);
                            if (ProgramState.lastMessageResource == transientGroundTile)
                            {
                                ProgramState.messageQuantity++;
                            }
                            else
                            {
                                ProgramState.lastMessageResource = 0;
                                ProgramState.messageQuantity = 1;
                            }

                            ProgramState.lastMessageResource = transientGroundTile;

                            ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(GameState.transientGroundTile) + " (x" + ProgramState.messageQuantity.ToString() + ")"));

                            // Eight particles mark a completed mine, the same burst Deconstruct
                            // emits.
                            for (int i = 0; i < 8; i++)
                            {
                                EmitParticle(GameState.bodyPosX, GameState.bodyPosZ);
                            }
                        }
                    }

                    GameState.mineTick--;
                }
                lastMineUpdate = currentTime;
            }
        }

        /// <summary>
        /// Every 50 ms, and only while cosmosTick is 0, refreshes the active tiles of editable
        /// bodies, re-sorting them when something marked them dirty. The hive check then runs for
        /// every entity type.
        /// </summary>
        private void ProcessCurrentTiles(Entity entity, long currentTime)
        {
            if (currentTime >= lastCosmosUpdate + 50)
            {
                if (GameState.cosmosTick == 0)
                {
                    if (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        GameUtil.UpdateFirstFreeActiveTile();
                        GameUtil.CheckEntityForActiveTiles(entity, GameState.inSystem, GameState.inEntity);
                        if (GameState.activeTilesDirty)
                        {
                            GameUtil.SortActiveTiles();
                        }
                    }
                    CheckForHives(entity);
                }
                lastCosmosUpdate = currentTime;
            }
        }

        /// <summary>
        /// Tries each top-left corner in the 5 by 5 window ending at the check position, so a
        /// structure whose corner lies up to four tiles up or left of the checked tile is found.
        /// Example: a check at (10, 10) tries corners 6 to 10 on both axes, 25 positions. The first
        /// match is built and the scan stops; the check position is cleared even when nothing is
        /// found.
        /// </summary>
        private void CheckAreaForSuperStructure(System system, Entity entity, int x, int z)
        {
            bool superStructureFound = false;

            int startX = GameState.checkForSuperStructureX - 4;
            int endX = GameState.checkForSuperStructureX;
            int startZ = GameState.checkForSuperStructureZ - 4;
            int endZ = GameState.checkForSuperStructureZ;

            for (int i = startX; i <= endX && !superStructureFound; i++)
            {
                for (int j = startZ; j <= endZ && !superStructureFound; j++)
                {
                    switch (TileUtil.FindSuperStructure(entity, i, j))
                    {
                        case 212: // Verse Portal
                            BuildVersePortal(system, entity, i, j);
                            superStructureFound = true;
                            break;

                        case 213: // Particle Accelerator
                            BuildParticleAccelerator(entity, i, j);
                            superStructureFound = true;
                            break;

                        case 214: // Ship Factory
                            BuildShipFactory(system, entity, i, j);
                            superStructureFound = true;
                            break;

                        case 215: // Terraformer
                            BuildTerraformer(entity, i, j);
                            superStructureFound = true;
                            break;

                        case 216: // Energy Funnel
                            BuildEnergyFunnel(entity, i, j);
                            superStructureFound = true;
                            break;

                        case 206: // Grey Orb
                            BuildGreyOrb(entity, i, j);
                            superStructureFound = true;
                            break;
                    }
                }
            }
            GameState.checkForSuperStructureX = GameState.checkForSuperStructureZ = -1;
        }

        /// <summary>
        /// Clears a 5 by 5 area with the portal at its centre and recolours the system's space with
        /// a random value from 1 to 3. It then appends one new entity of one of two randomly chosen
        /// kinds. Apart from the generated name, each kind differs from call to call only in two
        /// random arguments: 40 to 179, and a multiple of 10 from 0 to 350.
        /// </summary>
        private void BuildVersePortal(System system, Entity entity, int x, int z)
        {
            ClearArea(entity, x, z, 5);
            entity.SetAirRaw(x + 2, z + 2, 212);
            system.spaceColour = (byte)(1 + random.Next(3));

            // Arrays have fixed length, so the entities are copied into an array one slot longer,
            // the new entity goes into the last slot, and the result is copied into the system's
            // replacement array.
            Entity[] tempEntities = new Entity[system.entities.Length + 1];
            int i = 0;
            foreach (Entity e in system.entities)
            {
                tempEntities[i] = e;
                i++;
            }

            if (random.Next(2) == 0)
            {
                tempEntities[tempEntities.Length - 1] = new Entity(LanguageUtil.GenerateUnknownName(), 8, 0, random.Next(40, 180), random.Next(36) * 10, true, 30, 4, 100);
            }
            else
            {
                tempEntities[tempEntities.Length - 1] = new Entity(LanguageUtil.GenerateUnknownName(), 9, 0, random.Next(40, 180), random.Next(36) * 10, false, 20, 100, 25);
            }

            system.entities = new Entity[tempEntities.Length];

            i = 0;
            foreach (Entity e in tempEntities)
            {
                system.entities[i] = e;
                i++;
            }
        }

        private void BuildParticleAccelerator(Entity entity, int x, int z)
        {
            ClearArea(entity, x, z, 5);
            entity.SetAirRaw(x + 2, z + 2, 213);
        }

        /// <summary>
        /// Ship factories use a 3 by 3 area with the factory at (x+1, z+1). The area is built even
        /// when AddShip fails; only the message differs.
        /// </summary>
        private void BuildShipFactory(System system, Entity entity, int x, int z)
        {
            ClearArea(entity, x, z, 3);
            entity.SetAirRaw(x + 1, z + 1, 214);
            if (GameUtil.AddShip())
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("newShip"));
            }
            else
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("warnTooManyEntities"));
            }
        }

        private void BuildTerraformer(Entity entity, int x, int z)
        {
            ClearArea(entity, x, z, 5);
            entity.SetAirRaw(x + 2, z + 2, 215);
        }

        private void BuildEnergyFunnel(Entity entity, int x, int z)
        {
            ClearArea(entity, x, z, 5);
            entity.SetAirRaw(x + 2, z + 2, 216);
        }

        /// <summary>
        /// Unlike the other structures, the grey orb does not call ClearArea. The 5 by 5 air is
        /// emptied (15 on planets, 0 elsewhere), the ground stays as it was, and 206 goes at the
        /// centre.
        /// </summary>
        private void BuildGreyOrb(Entity entity, int x, int z)
        {
            byte emptiness = (entity.type == Constant.ENTITY_TYPE_PLANET) ? (byte)15 : (byte)0;
            for (int i = x; i < x + 5; i++)
            {
                for (int j = z; j < z + 5; j++)
                {
                    entity.SetAirRaw(i, j, emptiness);
                }
            }
            entity.SetAirRaw(x + 2, z + 2, 206);
        }

        /// <summary>
        /// Fills a size-by-size square starting at (x, z) with bare ground (99 on planets, 98
        /// elsewhere) and air 218, which building and plans refuse to overwrite. Callers then place
        /// the structure tile over the centre.
        /// </summary>
        private void ClearArea(Entity entity, int x, int z, int size)
        {
            byte bareGround = (entity.type == Constant.ENTITY_TYPE_PLANET) ? (byte)99 : (byte)98;
            for (int i = x; i < x + size; i++)
            {
                for (int j = z; j < z + size; j++)
                {
                    entity.SetGroundRaw(i, j, bareGround);
                    entity.SetAirRaw(i, j, 218);
                }
            }
        }

        /// <summary>
        /// Runs when the cosmos clock is a positive multiple of 700, the current entity index is
        /// divisible by 3, the location passes the origin and alien-system guard, and the body is a
        /// moon or planet. One random tile from either side is picked: ground 98 to 101 with
        /// passable air gains hive 205, ground 205 is deconstructed, and anything else is left
        /// alone.
        /// </summary>
        private void CheckForHives(Entity entity)
        {
            if (GameState.cosmosClock > 0 && GameState.cosmosClock % 700 == 0)
            {
                if (GameState.inEntity % 3 == 0)
                {
                    if (GameState.inSystem != Constant.LOCATION_ORIGIN || GameState.inEntity != Constant.LOCATION_ORIGIN)
                    {
                        if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                        {
                            if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
                            {
                                int targetX = random.Next(entity.GetWidth());
                                int targetZ = random.Next(entity.GetEditableDepth());

                                byte tile = entity.GetGroundRaw(targetX, targetZ);
                                switch (tile)
                                {
                                    // Is a type of ground that can be covered by Alien Hive Mounds...
                                    case 98:
                                    case 99:
                                    case 100:
                                    case 101:
                                        if (TileUtil.TileIsPassable(entity.GetAirRaw(targetX, targetZ)))
                                        {
                                            entity.SetAirRaw(targetX, targetZ, 205);
                                        }
                                        break;

                                    case 205:
                                        TileUtil.DeconstructTile(entity, targetX, targetZ, false);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every 10 ms: advances the funnel beam's draw position (capped at 255) and emits one
        /// engine particle in the ship's engine colour if the body moved since the last tick. It
        /// then steps every particle slot.
        /// </summary>
        private void ProcessParticlesTimer(long currentTime)
        {
            if (currentTime >= lastParticlesUpdate + 10)
            {
                if (GameState.energyFunnelDrawToX < 255)
                {
                    GameState.energyFunnelDrawToX++;
                }

                if (GameState.bodyPosX != GameState.lastBodyPosX || GameState.bodyPosZ != GameState.lastBodyPosZ)
                {
                    EmitParticle(8, GameState.bodyPosX, GameState.bodyPosZ, random.Next(50), GameState.engineColour);
                }

                // The position is stored after the comparison, so the next tick compares against
                // this one.
                GameState.lastBodyPosX = GameState.bodyPosX;
                GameState.lastBodyPosZ = GameState.bodyPosZ;

                foreach (ShipParticle shipParticle in GameState.shipParticles)
                {
                    ParticleUtil.ProcessShipParticle(shipParticle);
                }

                lastParticlesUpdate = currentTime;
            }
        }

        /// <summary>
        /// Every 200 ms, advances the moon, planet or gas giant cloud map, each passed with its own
        /// pair of numbers; other entity types have no clouds to update.
        /// </summary>
        private void ProcessCloudsTimer(Entity entity, long currentTime)
        {
            if (currentTime >= lastCloudsUpdate + 200)
            {
                switch (entity.type)
                {
                    case Constant.ENTITY_TYPE_MOON:
                        GameUtil.ProcessClouds(ref GameState.moonCloudMap, 160, 40);
                        break;

                    case Constant.ENTITY_TYPE_PLANET:
                        GameUtil.ProcessClouds(ref GameState.planetCloudMap, 320, 80);
                        break;

                    case Constant.ENTITY_TYPE_GAS_GIANT:
                        GameUtil.ProcessClouds(ref GameState.gasGiantCloudMap, 320, 80);
                        break;
                }

                lastCloudsUpdate = currentTime;
            }
        }

        /// <summary>
        /// Particles use a ring of slots. The slot at lastShipParticle is created on first use and
        /// reinitialised afterwards, then the index advances and wraps at 256, so the 257th
        /// particle reuses the first slot. This overload picks a random direction from 0 to 7 and a
        /// ticks value from 0 to 19, with colour 7.
        /// </summary>
        private void EmitParticle(int x, int z)
        {
            if (GameState.shipParticles[GameState.lastShipParticle] == null)
            {
                GameState.shipParticles[GameState.lastShipParticle] = new ShipParticle((byte)random.Next(0, 8), x, z, random.Next(20), 7);
            }
            else
            {
                GameState.shipParticles[GameState.lastShipParticle].Initialise((byte)random.Next(0, 8), x, z, random.Next(20), 7);
            }

            GameState.lastShipParticle++;

            if (GameState.lastShipParticle >= 256)
            {
                GameState.lastShipParticle = 0;
            }
        }

        /// <summary>
        /// Same ring handling, with direction, position, ticks and colour all supplied by the
        /// caller. The engine trail passes direction 8, outside the 0 to 7 range the other overload
        /// draws.
        /// </summary>
        private void EmitParticle(byte dir, int x, int y, int ticks, short colour)
        {
            if (GameState.shipParticles[GameState.lastShipParticle] == null)
            {
                GameState.shipParticles[GameState.lastShipParticle] = new ShipParticle(dir, x, y, ticks, colour);
            }
            else
            {
                GameState.shipParticles[GameState.lastShipParticle].Initialise(dir, x, y, ticks, colour);
            }

            GameState.lastShipParticle++;

            if (GameState.lastShipParticle >= 256)
            {
                GameState.lastShipParticle = 0;
            }
        }

        /// <summary>
        /// Jumps the ship between the two sides of a moon or planet when it reaches a flipper. The
        /// camera terms cancel, so the triggers depend only on the body position. With editable
        /// width 64, reaching (-66, 0) jumps to X 0 and reaching (2, 0) jumps to X -64; each jump
        /// toggles flipSide and snaps the camera X. Both tests use positions computed before any
        /// jump, so at most one jump happens per call.
        /// </summary>
        private void CheckFlippers(Entity entity, Beeper beeper)
        {
            if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET)
            {
                int width = entity.GetEditableWidth();

                int playerPosScreenX = (GameState.bodyPosX - GameState.camPosX) + ProgramState.midScreenX;
                int playerPosScreenY = (GameState.bodyPosZ - GameState.camPosZ) + ProgramState.midScreenY;

                int leftFlipperPosScreenX = (ProgramState.midScreenX - width) - GameState.camPosX;
                int leftFlipperPosScreenY = (ProgramState.midScreenY - entity.GetEditableDepth() / 2) - GameState.camPosZ;

                if (playerPosScreenX == leftFlipperPosScreenX - 2 && playerPosScreenY == leftFlipperPosScreenY + entity.GetEditableDepth() / 2)
                {
                    beeper.BeepAcknowledge();
                    GameState.bodyPosX += width + 2;
                    GameState.camPosX = GameState.bodyPosX;
                    GameState.flipSide = !GameState.flipSide;
                }

                if (playerPosScreenX == leftFlipperPosScreenX + width + 2 && playerPosScreenY == leftFlipperPosScreenY + entity.GetEditableDepth() / 2)
                {
                    beeper.BeepAcknowledge();
                    GameState.bodyPosX -= width + 2;
                    GameState.camPosX = GameState.bodyPosX;
                    GameState.flipSide = !GameState.flipSide;
                }
            }
        }

        /// <summary>
        /// Only stations are affected: the headline names the station and its system, and the fine
        /// grows by 250. The damage transmission is sent only if it is not already the current one,
        /// so repeated hits while it is showing do not send it again.
        /// </summary>
        private void CheckForSpaceStationDamage(System system, Entity entity)
        {
            if (entity.type == Constant.ENTITY_TYPE_STATION)
            {
                GameState.headline = ProgramState.language.GetText("eventSpaceStationAttack") + entity.name + ProgramState.language.GetText("eventIn") + system.name + ProgramState.language.GetText("eventSystem");
                GameState.fine += 250;
                Transmission transmission = GameUtil.GetCurrentTransmission();
                if (transmission == null || !transmission.text.Equals(ProgramState.language.GetText("spaceStationDamage")))
                {
                    GameUtil.SendTransmission(5, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("spaceStationDamage"));
                }
            }
        }
    }
}
