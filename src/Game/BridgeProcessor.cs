/*
 * Handles keyboard input on the ship's bridge once per frame, turns each key into an action on the
 * entity the ship is currently at, and writes every result into the shared static GameState rather
 * than returning values. Process is the single entry point: it routes input to general controls
 * and then to either the self-destruct code entry or the context and action controls. It then
 * clears stale bridge messages and advances a short visual timer that drives the ram and evasion
 * animations. Many actions set the entity's varB to a fixed value per entity type, and Zap later
 * reads that value back to decide what a whale turns into.
 */
using System;

namespace Game
{
    class BridgeProcessor
    {
        /// <summary>
        /// Time in milliseconds of the last encounter-animation tick; starting at 0 means the first
        /// call to ProcessEncounterTimer ticks at once.
        /// </summary>
        private long lastEncounterTick;
        /// <summary>
        /// Shared by Grab for the datachip chance and for the loot rolls and amounts.
        /// </summary>
        private readonly Random random;

        private Beeper beeper;
        private Input input;

        /// <summary>
        /// Keeps the input and beeper for the life of the processor; the Random is seeded by the
        /// runtime default, so loot differs between runs.
        /// </summary>
        public BridgeProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            random = new Random();
        }

        /// <summary>
        /// Keys are ignored while input is locked or text is being typed, but the message timeout
        /// and the encounter timer still run, so animations finish even then.
        /// </summary>
        public void Process()
        {
            long time = ProgramUtil.GetMillis();
            if (!ProgramState.keyLock && !ProgramState.typing)
            {
                // General controls run first in every mode, so in self-destruct mode a single B
                // press both triggers the transition here and aborts the sequence below.
                ProcessGeneralControls();
                // While the destruction system is on, it takes over input: toggling action
                // stations and all action keys are unavailable until it is aborted.
                if (GameState.destructionSystemOn)
                {
                    ProcessSelfDestructControls();
                }
                else
                {
                    ProcessContextControls();
                    if (GameState.actionStations)
                    {
                        ProcessActionControls(GameUtil.GetCurrentEntity());
                    }
                }
            }
            // Bridge messages are cleared 30 seconds after the last one; -1 marks that there is
            // nothing to clear. For example, a message at 10000 ms is reset on the first frame at
            // or after 40000 ms.
            if (GameState.lastBridgeMessageTime > -1 && time >= GameState.lastBridgeMessageTime + 30000)
            {
                GameUtil.ResetBridge();
            }
            ProcessEncounterTimer(time);
        }

        /// <summary>
        /// Any key press first hides the tile info panel, then L and B/V are checked independently,
        /// so pressing both can run Leave and Transition in one frame.
        /// </summary>
        private void ProcessGeneralControls()
        {
            if (input.GetAnyKey())
            {
                GameState.showInfoForTile = -1;
            }
            if (input.lKey)
            {
                Leave();
            }
            if (input.bKey || input.vKey)
            {
                GameUtil.Transition(GameState.location, 0);
            }
        }

        /// <summary>
        /// Reads the arming code one key per frame: D, E, A, then D. A wrong key does not reset
        /// progress; it simply does not advance, so D, X, E, A, D still arms.
        /// </summary>
        private void ProcessSelfDestructControls()
        {
            // Abort is checked before the countdown test, so B works both during code entry and
            // after the countdown has started.
            if (input.bKey)
            {
                AbortSelfDestruct();
            }

            // Once armed, the countdown is positive and further code keys are ignored until it
            // reaches 0 or the sequence is aborted.
            if (GameState.destructionCountdown > 0)
            {
                // Do nothing
                return;
            }

            switch (GameState.destructionCode)
            {
                // destructionCode counts correct keys entered so far, from 0 to 3; the fourth key
                // arms and resets it rather than incrementing to 4.
                case 0:
                    // Entry 1 - D
                    if (input.dKey)
                    {
                        beeper.BeepAcknowledge();
                        GameState.destructionCode++;
                    }
                    break;
                case 1:
                    // Entry 2 - E
                    if (input.eKey)
                    {
                        beeper.BeepAcknowledge();
                        GameState.destructionCode++;
                    }
                    break;
                case 2:
                    // Entry 3 - A
                    if (input.aKey)
                    {
                        beeper.BeepAcknowledge();
                        GameState.destructionCode++;
                    }
                    break;
                case 3:
                    // Entry 4 - D
                    if (input.dKey)
                    {
                        beeper.BeepAcknowledge();
                        InitiateSelfDestruct();
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores all three destruction fields to their idle values and refreshes the interior
        /// readout so it stops showing a countdown.
        /// </summary>
        private void AbortSelfDestruct()
        {
            GameState.destructionSystemOn = false;
            GameState.destructionCountdown = 0;
            GameState.destructionCode = 0;
            InteriorUtil.UpdateInteriorCountdownReadout();
        }

        /// <summary>
        /// Starts a 30-unit countdown and clears the code so a later re-entry starts from the first
        /// key again; the readout is refreshed to show the new value.
        /// </summary>
        private void InitiateSelfDestruct()
        {
            GameState.destructionCountdown = 30;
            GameState.destructionCode = 0;
            InteriorUtil.UpdateInteriorCountdownReadout();
        }

        /// <summary>
        /// T flips action stations; the action keys below are handled only while it is on.
        /// </summary>
        private void ProcessContextControls()
        {
            if (input.tKey)
            {
                GameState.actionStations = !GameState.actionStations;
            }
        }

        /// <summary>
        /// The else-if chain allows at most one action per frame, with earlier keys winning. For
        /// example, A and J held together only hail.
        /// </summary>
        private void ProcessActionControls(Entity currentEntity)
        {
            if (input.aKey)
            {
                Hail(currentEntity);
            }
            else if (input.jKey)
            {
                Jam(currentEntity);
            }
            else if (input.nKey)
            {
                Scan(currentEntity);
            }
            else if (input.hKey)
            {
                ToggleShields(currentEntity);
            }
            else if (input.iKey)
            {
                BeamIn(currentEntity);
            }
            else if (input.oKey)
            {
            }
            else if (input.gKey)
            {
                Grab(currentEntity);
            }
            else if (input.pKey)
            {
                PrepareForRam(currentEntity);
            }
            else if (input.wKey)
            {
                BackAway(currentEntity);
            }
            else if (input.sKey)
            {
                EvasiveManeuvers(currentEntity);
            }
            else if (input.kKey)
            {
                ToggleParkingOrbit();
            }
            else if (input.fKey)
            {
                FireFutons(currentEntity);
            }
            else if (input.zKey)
            {
                Zap(currentEntity);
            }
            else if (input.dKey)
            {
                ActivateDestructionSystem();
            }
        }

        /// <summary>
        /// The order matters: the system check comes first, so a disabled hail beeps even with
        /// nothing in range, and only then is a missing entity reported.
        /// </summary>
        private void Hail(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_HAIL))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null)
            {
                GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("nothingToHail"));
                return;
            }

            switch (currentEntity.type)
            {
                // Ships always get the hailed message, then a personal transmission picked by the
                // entity's index modulo 3. For example, entity 4 gives 4 % 3 = 1 and the Guttelus
                // text, while entity 6 gives 0 and the pirate branch.
                case Constant.ENTITY_TYPE_SHIP:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("hailedTransmission"));
                    Transmission t = GameUtil.GetCurrentTransmission();
                    switch (GameState.inEntity % 3)
                    {
                        case 0:
                            // The test asks whether the current transmission did not come from
                            // this entity, so the first hail sends the greeting and repeat hails
                            // do not resend it.
                            if (t == null || t.systemIndex != GameState.inSystem || t.entityIndex != GameState.inEntity)
                            {
                                GameUtil.SendTransmission(Constant.TRANSMISSION_TYPE_PERSONAL, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("pirateTransmission", currentEntity.name));
                            }
                            else if (!t.text.Equals(ProgramState.language.GetText("pirateClue")))
                            {
                                GameUtil.SendTransmission(Constant.TRANSMISSION_TYPE_PERSONAL, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("pirateClue"));
                                if (GameState.storyPoint == 6)
                                {
                                    GameState.storyPoint = 7;
                                }
                            }
                            break;
                        case 1:
                            if (t == null || t.systemIndex != GameState.inSystem || t.entityIndex != GameState.inEntity)
                            {
                                GameUtil.SendTransmission(Constant.TRANSMISSION_TYPE_PERSONAL, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("pilotTransmissionGuttelus", currentEntity.name));
                            }
                            break;
                        case 2:
                            if (t == null || t.systemIndex != GameState.inSystem || t.entityIndex != GameState.inEntity)
                            {
                                GameUtil.SendTransmission(Constant.TRANSMISSION_TYPE_PERSONAL, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("pilotTransmissionDrengelus", currentEntity.name));
                            }
                            break;
                    }
                    break;
                case Constant.ENTITY_TYPE_WORM:
                case Constant.ENTITY_TYPE_HEART:
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("noResponse"));
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    // Hailing, scanning, raising shields, evading and firing at a whale all set
                    // varB to 30, which Zap later turns into a glowing heart.
                    currentEntity.varB = 30; // Count set to 30
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("noResponse"));
                    break;
                default:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("nothingToHail"));
                    break;
            }
        }

        /// <summary>
        /// Sorts targets into inanimate, large, ship, worm and whale; types outside these cases
        /// produce no message at all.
        /// </summary>
        private void Jam(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_JAM))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null)
            {
                GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("nothingToJam"));
                return;
            }

            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_ROCKS:
                case Constant.ENTITY_TYPE_MATERIAL:
                case Constant.ENTITY_TYPE_HEART:
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("jamInanimate"));
                    break;
                case Constant.ENTITY_TYPE_MOON:
                case Constant.ENTITY_TYPE_PLANET:
                case Constant.ENTITY_TYPE_GAS_GIANT:
                case Constant.ENTITY_TYPE_STATION:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("jamLargeObject"));
                    break;
                case Constant.ENTITY_TYPE_SHIP:
                    // Jamming a whale sets 60, the same value as ramming; a later Zap on a whale
                    // with varB 60 makes it attack.
                    currentEntity.varB = 5; // Count set to 5
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("jamShip"));
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("jamWorm"));
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    currentEntity.varB = 60; // Count set to 60
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("jamWhale"));
                    break;
            }
        }

        /// <summary>
        /// Every type listed gets its own scan text; only the whale also changes state, setting
        /// varB to 30 like a hail.
        /// </summary>
        private void Scan(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_SCAN))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }
            
            if (currentEntity == null)
            {
                GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("nothingToScan"));
                return;
            }

            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_ROCKS:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanRocks"));
                    break;
                case Constant.ENTITY_TYPE_MOON:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanMoon"));
                    break;
                case Constant.ENTITY_TYPE_PLANET:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanPlanet"));
                    break;
                case Constant.ENTITY_TYPE_GAS_GIANT:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanGasGiant"));
                    break;
                case Constant.ENTITY_TYPE_MATERIAL:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanMaterial"));
                    break;
                case Constant.ENTITY_TYPE_SHIP:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanShip"));
                    break;
                case Constant.ENTITY_TYPE_STATION:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanStation"));
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanWorm"));
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    // No trailing comment here, but this is the same 30 that Zap checks to yield a
                    // heart.
                    currentEntity.varB = 30;
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanWhale"));
                    break;
                case Constant.ENTITY_TYPE_HEART:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanHeart"));
                    break;
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("scanHusk"));
                    break;
            }
        }

        /// <summary>
        /// No system check is made here, so shields can be toggled even when other actions are
        /// unavailable. Entity reactions happen only when shields are being raised, not when
        /// lowered.
        /// </summary>
        private void ToggleShields(Entity currentEntity)
        {
            GameState.shields = !GameState.shields;
            if (GameState.shields && currentEntity != null)
            {
                switch (currentEntity.type)
                {
                    case Constant.ENTITY_TYPE_SHIP:
                        currentEntity.varB = 1; // Count set to 1
                        GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("shieldsShip"));
                        break;
                    case Constant.ENTITY_TYPE_WHALE:
                        currentEntity.varB = 30; // Count set to 30
                        break;
                }
            }
        }

        /// <summary>
        /// Besides the system check, beaming needs a target, an available body and the transporter
        /// add-on; any one missing gives the same message.
        /// </summary>
        private void BeamIn(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_BEAM_IN))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null || !GameState.bodyAvailable || !AttributeUtil.Contains(GameState.addons, Constant.ADDON_ID_TRANSPORTER))
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("notBeamable"));
                return;
            }

            // Only hearts and husks can be beamed in; every other type leaves the entity in place
            // and returns before any beep.
            byte id;
            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_HEART:
                    id = Constant.TILE_ID_KNOWLEDGE;
                    break;
                case Constant.ENTITY_TYPE_HUSK:
                    id = Constant.TILE_ID_MEMORIES;
                    break;
                default:
                    ProgramUtil.SetMessage(ProgramState.language.GetText("notBeamable"));
                    return;
            }
            beeper.BeepAcknowledge();
            // The entity is removed by clearing its slot at the current system and entity index,
            // so currentEntity is expected to be the object in that slot.
            GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
            ProgramUtil.SetMessage(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(id), 1));
            InventoryUtil.Give(GameState.inventory, id);
        }

        /// <summary>
        /// Passes the system check and then only posts a message.
        /// </summary>
        private void BeamOut()
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_BEAM_OUT))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }
            GameUtil.AddLeftBridgeMessage(ProgramState.language.GetText("comingSoon"));
        }

        /// <summary>
        /// Grab has no system check of its own, unlike BeamIn, but needs the same target, body and
        /// transporter conditions.
        /// </summary>
        private void Grab(Entity currentEntity)
        {
            if (currentEntity == null || !GameState.bodyAvailable || !AttributeUtil.Contains(GameState.addons, Constant.ADDON_ID_TRANSPORTER))
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("nothingToGrab"));
                return;
            }

            byte id;
            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_MATERIAL:
                    beeper.BeepAcknowledge();
                    // The slot is cleared before the loot is decided, while the local reference
                    // still lets the headline read the entity's name below.
                    GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;

                    // The datachip can drop only while it is not already owned, with a 1 in 10
                    // chance from random.Next(10) == 0; once it is owned, every grab of material
                    // gives loot.
                    if (!AttributeUtil.Contains(GameState.collectibles, Constant.COLLECTIBLE_ID_DATACHIP) && random.Next(10) == 0)
                    {
                        AttributeUtil.Add(GameState.collectibles, Constant.COLLECTIBLE_ID_DATACHIP);
                        InteriorUtil.UpdateInteriorShelves();
                        ProgramUtil.SetMessage(ProgramState.language.GetText("collectedCollectible", ProgramState.language.GetTileName(Constant.COLLECTIBLE_ID_DATACHIP)));
                        GameState.headline = ProgramState.language.GetText("eventCollectible") + currentEntity.name;
                    }
                    else
                    {
                        // Four independent rolls each pick at most one row of the loot table, so
                        // one grab gives up to four stacks.
                        for (int j = 0; j < 4; j++)
                        {
                            // The roll is 0 to 99. Column 2 of each row is a cumulative upper
                            // bound and the previous row's bound is the lower one, so the rows cut
                            // 0 to 99 into consecutive bands. A roll at or above the last row's
                            // bound gives nothing for that pass.
                            int roll = random.Next(100);
                            byte lowerBound = 0;
                            for (int k = 0; k < Constant.MATERIAL_LOOT_TABLE.GetLength(0); k++)
                            {
                                if (roll >= lowerBound && roll < Constant.MATERIAL_LOOT_TABLE[k, 2])
                                {
                                    // Column 0 is the item id, and random.Next(1, x) excludes x,
                                    // so the amount ranges from 1 to column 1 minus 1.
                                    InventoryUtil.Give(GameState.inventory, (byte)Constant.MATERIAL_LOOT_TABLE[k, 0], (byte)random.Next(1, Constant.MATERIAL_LOOT_TABLE[k, 1]));
                                }
                                // The lower bound is carried forward whether or not this row
                                // matched, which keeps each band starting where the last one
                                // ended.
                                lowerBound = (byte)Constant.MATERIAL_LOOT_TABLE[k, 2];
                            }
                        }
                        ProgramUtil.SetMessage(ProgramState.language.GetText("receivedLoot"));
                    }
                    break;
                // Same result as beaming in a heart: the slot is cleared and one knowledge tile is
                // given.
                case Constant.ENTITY_TYPE_HEART:
                    id = Constant.TILE_ID_KNOWLEDGE;
                    beeper.BeepAcknowledge();
                    GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(id), 1));
                    InventoryUtil.Give(GameState.inventory, id);
                    break;
                case Constant.ENTITY_TYPE_HUSK:
                    id = Constant.TILE_ID_MEMORIES;
                    beeper.BeepAcknowledge();
                    GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(id), 1));
                    InventoryUtil.Give(GameState.inventory, id);
                    break;
                default:
                    ProgramUtil.SetMessage(ProgramState.language.GetText("nothingToGrab"));
                    break;
            }
        }

        /// <summary>
        /// Small objects are destroyed outright before the ram; large objects only produce a
        /// message with no ram, and so take no damage.
        /// </summary>
        private void PrepareForRam(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_RAM))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null)
            {
                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("nothingToRam"));
                return;
            }

            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_MATERIAL:
                case Constant.ENTITY_TYPE_HEART:
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("ramMaterials"));
                    // Clears the slot through GetCurrentSystem, which is expected to be the same
                    // system BeamIn and Grab index by inSystem.
                    GameUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
                    Ram();
                    break;
                case Constant.ENTITY_TYPE_ROCKS:
                case Constant.ENTITY_TYPE_MOON:
                case Constant.ENTITY_TYPE_PLANET:
                case Constant.ENTITY_TYPE_GAS_GIANT:
                case Constant.ENTITY_TYPE_STATION:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("ramLargeObject"));
                    break;
                case Constant.ENTITY_TYPE_SHIP:
                    currentEntity.varB = 5; // Count set to 5
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("ramShip"));
                    Ram();
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("ramWorm"));
                    Ram();
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    currentEntity.varB = 60; // Count set to 60
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("ramWhale"));
                    Ram();
                    break;
            }
        }

        /// <summary>
        /// Shifts the bridge view 2 left and 2 down, turns on ram lines and always applies random
        /// damage. With a countdown of 5 and one tick per 50 ms in ProcessEncounterTimer, the view
        /// is re-centred after about 250 ms.
        /// </summary>
        private void Ram()
        {
            GameState.drawEvasion = false;
            GameState.drawRamLines = true;
            GameState.bridgeDrawOffsetX = ProgramState.midScreenX - 2;
            GameState.bridgeDrawOffsetY = ProgramState.midScreenY + 2;
            GameState.encounterCountdown = 5;
            GameUtil.AddRandomDamage(true);
        }

        /// <summary>
        /// Only ships and whales change state here: ships set varB to 1 and whales to 20. A whale
        /// at 20 falls into Zap's plain destroy branch.
        /// </summary>
        private void BackAway(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_BACK_AWAY))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null)
            {
                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("nothingToBackAway"));
                return;
            }

            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_MATERIAL:
                case Constant.ENTITY_TYPE_HEART:
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("backAwayMaterials"));
                    break;
                case Constant.ENTITY_TYPE_ROCKS:
                case Constant.ENTITY_TYPE_MOON:
                case Constant.ENTITY_TYPE_PLANET:
                case Constant.ENTITY_TYPE_GAS_GIANT:
                case Constant.ENTITY_TYPE_STATION:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("backAwayLargeObject"));
                    break;
                case Constant.ENTITY_TYPE_SHIP:
                    currentEntity.varB = 1; // Count set to 1
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("backAwayShip"));
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("backAwayWorm"));
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    currentEntity.varB = 20; // Count set to 20
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("backAwayWhale"));
                    break;
            }
        }

        /// <summary>
        /// Static and large objects only get a message; ships, worms and whales start the evasion
        /// animation through Evade.
        /// </summary>
        private void EvasiveManeuvers(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_EVADE))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity == null)
            {
                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("nothingToEvade"));
                return;
            }

            switch (currentEntity.type)
            {
                case Constant.ENTITY_TYPE_ROCKS:
                case Constant.ENTITY_TYPE_MATERIAL:
                case Constant.ENTITY_TYPE_STATION:
                case Constant.ENTITY_TYPE_HEART:
                case Constant.ENTITY_TYPE_HUSK:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("evadeStatic"));
                    break;
                case Constant.ENTITY_TYPE_MOON:
                case Constant.ENTITY_TYPE_PLANET:
                case Constant.ENTITY_TYPE_GAS_GIANT:
                    GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("evadeLargeObject"));
                    break;
                case Constant.ENTITY_TYPE_SHIP:
                    currentEntity.varB = 5; // Count set to 5
                    Evade();
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    Evade();
                    break;
                case Constant.ENTITY_TYPE_WHALE:
                    currentEntity.varB = 30; // Count set to 30
                    Evade();
                    break;
            }
        }

        /// <summary>
        /// Toggles parking orbit only when the system is available, otherwise beeps.
        /// </summary>
        private void ToggleParkingOrbit()
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_PARKING_ORBIT))
            {
                ActionUtil.FlagCannotPerform(beeper);
            }
            else
            {
                GameState.parkingOrbit = !GameState.parkingOrbit;
            }
        }

        /// <summary>
        /// A countdown of 20 ticks, with 18 degrees added each tick, sweeps 20 × 18 = 360 degrees.
        /// The view therefore makes one full sideways swing over about one second. drawRamLines is
        /// cleared so the two animations do not overlap.
        /// </summary>
        private void Evade()
        {
            GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("evadeObject"));
            GameState.drawRamLines = false;
            GameState.drawEvasion = true;
            GameState.encounterCountdown = 20;
        }

        /// <summary>
        /// Limited to once per 30 seconds, but the timestamp is updated on every press, including
        /// refused ones. For example, firing at 0 s and pressing again at 20 s and 45 s is refused
        /// both times, because 45 s is not later than 20 s plus 30 s.
        /// </summary>
        private void FireFutons(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_FIRE_FUTONS))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            long millis = ProgramUtil.GetMillis();
            // Entity reactions happen only when the shot actually fires; a refused press changes
            // no varB.
            if (millis > GameState.lastFutonJoke + 30000)
            {
                if (currentEntity != null)
                {
                    switch (currentEntity.type)
                    {
                        case Constant.ENTITY_TYPE_SHIP:
                            currentEntity.varB = 3; // Count set to 3
                            break;
                        case Constant.ENTITY_TYPE_WHALE:
                            currentEntity.varB = 30; // Count set to 30
                            break;
                    }
                }
                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("futonsFired"));
            }
            else
            {
                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("noFutonsFired"));
            }
            GameState.lastFutonJoke = millis;
        }

        /// <summary>
        /// A null target does nothing and posts no message, unlike most actions. Stations, planets,
        /// ships and other unlisted types get the no-effect message.
        /// </summary>
        private void Zap(Entity currentEntity)
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_ZAP))
            {
                ActionUtil.FlagCannotPerform(beeper);
                return;
            }

            if (currentEntity != null)
            {
                switch (currentEntity.type)
                {
                    case Constant.ENTITY_TYPE_MATERIAL:
                    case Constant.ENTITY_TYPE_HEART:
                    case Constant.ENTITY_TYPE_HUSK:
                    case Constant.ENTITY_TYPE_WORM:
                        GameUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
                        GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("zapDestroy"));
                        break;
                    case Constant.ENTITY_TYPE_WHALE:
                        // The whale outcome depends on the varB left by earlier actions. For
                        // example, scanning then zapping (30) leaves a glowing heart at the same
                        // distance and angle, jamming or ramming then zapping (60) makes it
                        // attack, and backing away then zapping (20) destroys it.
                        if (currentEntity.varB == 30)
                        {
                            GameUtil.GetCurrentSystem().entities[GameState.inEntity] = new Entity("Glowing heart", Constant.ENTITY_TYPE_HEART, 0, currentEntity.distance, currentEntity.angle);
                            GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("zapHeart"));
                        }
                        else
                        {
                            if (currentEntity.varB == 60)
                            {
                                // The attacking whale is removed and the ram animation is repeated
                                // inline. Damage applies only when shields are down, unlike Ram,
                                // which always damages.
                                GameUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
                                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("zapAttacked"));
                                GameState.drawEvasion = false;
                                GameState.drawRamLines = true;
                                GameState.bridgeDrawOffsetX = ProgramState.midScreenX - 2;
                                GameState.bridgeDrawOffsetY = ProgramState.midScreenY + 2;
                                GameState.encounterCountdown = 5;
                                if (!GameState.shields)
                                {
                                    GameUtil.AddRandomDamage(true);
                                }
                            }
                            else
                            {
                                GameUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
                                GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("zapDestroy"));
                            }
                        }
                        break;
                    default:
                        GameUtil.AddRightBridgeMessage(ProgramState.language.GetText("zapNoEffect"));
                        break;
                }
            }
        }

        /// <summary>
        /// Only turns the system on; from the next frame Process routes input to the D, E, A, D
        /// code entry instead of the action keys.
        /// </summary>
        private void ActivateDestructionSystem()
        {
            if (!ActionUtil.CanPerform(Constant.SECONDARY_SYSTEM_LIST_ID_ACTIVATE_SELF_DESTRUCT_SEQUENCE))
            {
                ActionUtil.FlagCannotPerform(beeper);
            }
            else
            {
                GameState.destructionSystemOn = true;
            }
        }

        /// <summary>
        /// Runs at most once per 50 ms whatever the frame rate, and each tick decrements
        /// encounterCountdown by one. For example, a countdown of 5 lasts five ticks, about 250 ms.
        /// </summary>
        private void ProcessEncounterTimer(long currentTime)
        {
            if (currentTime >= lastEncounterTick + 50)
            {
                if (GameState.encounterCountdown > 0)
                {
                    if (GameState.drawEvasion)
                    {
                        // WrapValue keeps the angle in range as 18 is added each tick, and the
                        // sine of it moves the view up to 5 units either side of the screen
                        // centre.
                        GameState.evasionAngle = ProgramUtil.WrapValue(GameState.evasionAngle + 18);
                        GameState.bridgeDrawOffsetX = (short)(ProgramState.midScreenX + (Math.Sin(GameState.evasionAngle * Constant.DEGREES_TO_RADIANS) * 5.0));
                    }
                    GameState.encounterCountdown--;
                }
                else
                {
                    // With no countdown left, every tick clears ram lines and re-centres the view,
                    // undoing the offsets that Ram and Evade set. drawEvasion itself is left as it
                    // was.
                    GameState.drawRamLines = false;
                    GameState.bridgeDrawOffsetX = ProgramState.midScreenX;
                    GameState.bridgeDrawOffsetY = ProgramState.midScreenY;
                }
                lastEncounterTick = currentTime;
            }
        }

        /// <summary>
        /// Leaves the bridge by resetting the menu choice and setting room to 5.
        /// </summary>
        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = 5;
        }
    }
}
