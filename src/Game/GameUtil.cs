/*
 * Static helpers that hold most of the game's rule logic and change the shared static GameState
 * directly instead of returning new objects. ResetPlayer builds a new game by calling
 * ResetActiveTiles, then ResetShip, which resets bridge chat, log, inventory and crew, and then
 * GiveStartCrew, so a new game starts with three crew. During play, transitions move the player
 * between locations and rooms. Transmissions and bridge lines go into a growing list and two fixed
 * six-line buffers. Active tiles from rocky bodies across the cosmos are gathered into a slot pool
 * kept sorted by system then entity. The flood-fill helpers share GameState.floodFillMap and a
 * cancel flag, and one unseeded Random feeds crew frames, damage rolls and new entities.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    class GameUtil
    {
        /// <summary>
        /// Created once in the static constructor; every random choice in this class draws from
        /// this one generator.
        /// </summary>
        static readonly Random random;

        #region initialisation and reset

        static GameUtil()
        {
            random = new Random();
        }

        /// <summary>
        /// Returns the player-facing fields to new-game values. The headline depends on
        /// GameState.doggos, so that flag must be set before this runs. bankChits is zeroed here
        /// before ResetShip runs, so ResetShip's chit formula gives exactly 5000 chits on a new
        /// game.
        /// </summary>
        public static void ResetPlayer()
        {
            GameState.playerDataObfuscated = false;
            GameState.storyPoint = 0;
            GameState.visitedSystems = 0;
            GameState.rockBlasterHighScore = 1337;
            GameState.lintorianSystem = -1;
            GameState.beeboopSystem = -1;
            GameState.grogSystem = -1;
            // Zeroing the angle and its lerped copy together leaves no gap between them after a
            // reset.
            GameState.galaxyAngle = GameState.lerpedGalaxyAngle = 0.0f;
            GameState.cosmosClock = 0;
            GameState.headline = ProgramState.language.GetText(GameState.doggos ? "eventSpaceDoggo" : "eventSpaceCatto");
            // Transmissions start empty, so GetCurrentTransmission returns null until
            // SendTransmission adds one.
            GameState.transmissions = new List<Transmission>();
            GameState.cargoChoice = 0;
            GameState.bankChits = 0;
            GameState.buildMenuOpen = false;
            GameState.convertFuelToPetroop = true;
            GameState.transmissionsOpen = false;
            GameState.shields = false;
            GameState.moveToWaypoint = -1;
            GameState.seekingWaypoint = -1;
            ResetActiveTiles();
            ResetShip();
            GiveStartCrew();
        }

        /// <summary>
        /// Allocates the 256 by 128 flood-fill grid and a fixed pool of 8192 active tile slots, and
        /// clears each slot through TileUtil.ClearActiveTile. lastActiveTile is the end of the used
        /// range at the front of the pool. UpdateFirstFreeActiveTile, TileIsInActiveTiles and
        /// SortActiveTiles all stop there, so a reset to zero makes the whole pool count as unused.
        /// </summary>
        static void ResetActiveTiles()
        {
            GameState.floodFillMap = new bool[256, 128];
            GameState.activeTiles = new ActiveTile[8192];
            for (int i = 0; i < 8192; ++i)
                TileUtil.ClearActiveTile(i);
            GameState.lastActiveTile = 0;
        }

        /// <summary>
        /// Puts the ship, its position and its finances back to starting values. ResetPlayer and
        /// SelfDestruct both call it, and it leaves story point, visited systems and bank chits
        /// alone. Chits are topped up to 5000 minus the banked amount: 1200 banked gives 3800, and
        /// 5000 or more banked gives 0.
        /// </summary>
        static void ResetShip()
        {
            GameState.perspective = 0;
            GameState.location = 2;
            GameState.addons = new byte[6];
            GameState.shipComponents = new bool[4];
            GameState.collectibles = new byte[16];
            GameState.engineColour = 9;
            GameState.inventory = new short[30, 4];
            GameState.cosmosPosX = 0;
            GameState.cosmosPosZ = 0;
            GameState.systemPosX = 0;
            GameState.systemPosZ = 0;
            GameState.bodyPosX = 0;
            GameState.bodyPosZ = 0;
            GameState.player3dX = 28;
            GameState.player3dZ = 32;
            GameState.player3dDirection = 0;
            GameState.inSystem = 0;
            GameState.inEntity = GameState.targetEntity = 0;
            GameState.chits = GameState.bankChits < 5000 ? 5000 - GameState.bankChits : 0;
            GameState.fine = 0;
            GameState.petroop = 5;
            GameState.maxPetroop = 5;
            // Allocated here so that ResetCaptainsLog, called below, has an array to fill.
            GameState.captainsLog = new string[16];
            GameState.flipSide = false;
            GameState.room = 5;
            GameState.destructionCode = 0;
            GameState.destructionCountdown = 0;
            // Wall textures 12 and 16 stop animating when the destruction countdown is cleared.
            // They live in Resource rather than GameState, so this change also outlasts the reset
            // of GameState fields.
            Resource.wallTextures[12].animated = false;
            Resource.wallTextures[16].animated = false;
            GameState.destructionSystemOn = false;
            GameState.actionStations = false;
            GameState.suppliedMineFlag = false;
            GameState.suppliedRefineryFlag = false;
            GameState.camPosX = GameState.camPosZ = 0;
            GameState.moveToWaypoint = -1;
            GameState.seekingWaypoint = -1;
            // These four helpers run after the arrays above are allocated. ResetInventory fills
            // the inventory made a few lines earlier, and ResetCrew builds the single-member crew.
            ResetBridge();
            ResetCaptainsLog();
            ResetInventory();
            ResetCrew();
        }

        /// <summary>
        /// Each side keeps six chat lines. The last index counts how many lines are filled so far,
        /// and a lastBridgeMessageTime of -1 marks that no message has arrived since the reset.
        /// </summary>
        public static void ResetBridge()
        {
            GameState.leftBridgeChat = new string[6];
            GameState.rightBridgeChat = new string[6];
            GameState.lastLeftBridgeChatIndex = 0;
            GameState.lastRightBridgeChatIndex = 0;
            GameState.lastBridgeMessageTime = -1;
        }

        /// <summary>
        /// Fills all 16 log entries with empty strings so readers get "" rather than null.
        /// </summary>
        static void ResetCaptainsLog()
        {
            for (int i = 0; i < 16; ++i)
                GameState.captainsLog[i] = "";
        }

        /// <summary>
        /// Gives the fixed starting stock of nine item kinds; each call passes an item id and a
        /// count to InventoryUtil.Give.
        /// </summary>
        static void ResetInventory()
        {
            InventoryUtil.Give(GameState.inventory, 132, 10);
            InventoryUtil.Give(GameState.inventory, 134, 25);
            InventoryUtil.Give(GameState.inventory, 3, 10);
            InventoryUtil.Give(GameState.inventory, 141, 20);
            InventoryUtil.Give(GameState.inventory, 135, 20);
            InventoryUtil.Give(GameState.inventory, 136, 4);
            InventoryUtil.Give(GameState.inventory, 97, 5);
            InventoryUtil.Give(GameState.inventory, 114, 5);
            InventoryUtil.Give(GameState.inventory, 129, 5);
        }

        /// <summary>
        /// Replaces the crew grid with six empty rows and adds one member of species 7 when doggos
        /// is set, else species 1. Column 0 of each row holds the species and column 1 the type,
        /// and a row of two zeros is an empty slot.
        /// </summary>
        public static void ResetCrew()
        {
            GameState.crew = new byte[6, 2];
            AddCrew(GameState.doggos ? (byte)7 : (byte)1, 1);
        }

        /// <summary>
        /// Starts from an empty grid, as ResetCrew does, then adds members of types 1, 2 and 7.
        /// Calling it after ResetCrew therefore replaces that single member rather than adding to
        /// it.
        /// </summary>
        public static void GiveStartCrew()
        {
            GameState.crew = new byte[6, 2];
            AddCrew(GameState.doggos ? (byte)7 : (byte)1, 1);
            AddCrew(GameState.doggos ? (byte)7 : (byte)1, 2);
            AddCrew(GameState.doggos ? (byte)7 : (byte)1, 7);
        }

        #endregion

        #region game flow

        // reset the ship and cancel missions when there is a self destruct
        public static void SelfDestruct()
        {
            // Starts the cutscene at its first slide and frame before any other state changes.
            ProgramState.mode = Constant.MODE_CUTSCENE;
            GameState.cutsceneIndex = 0;
            GameState.cutsceneFrame = 0;
            GameState.cutsceneSlide = 0;
            System system = GetCurrentSystem();
            // Ships and stations also get a headline naming them and their system. Material,
            // whale, worm, heart and husk entities are only removed, and any other type stays.
            // Removal nulls the slot, so the entities array keeps its length and readers must
            // allow null entries. With no current entity, only ResetShip runs.
            Entity destruction = GetCurrentEntity(system);
            if (destruction != null)
            {
                switch (destruction.type)
                {
                    case Constant.ENTITY_TYPE_SHIP:
                    case Constant.ENTITY_TYPE_STATION:
                        GameState.headline = ProgramState.language.GetText("eventDestructEntity") + destruction.name + ProgramState.language.GetText("eventIn") + system.name + ProgramState.language.GetText("eventSystem");
                        system.entities[GameState.inEntity] = null;
                        break;
                    case Constant.ENTITY_TYPE_MATERIAL:
                    case Constant.ENTITY_TYPE_WHALE:
                    case Constant.ENTITY_TYPE_WORM:
                    case Constant.ENTITY_TYPE_HEART:
                    case Constant.ENTITY_TYPE_HUSK:
                        system.entities[GameState.inEntity] = null;
                        break;
                }
            }
            // ResetShip sets inSystem and inEntity to 0, so it must run after the slot above has
            // been cleared using the old inEntity.
            ResetShip();
        }

        // set the first empty crew spot to the species and type
        public static bool AddCrew(byte species, byte type)
        {
            // Scans slots 0 to 5 and fills the first one whose species and type are both zero.
            // When all six are full, nothing changes and false is returned. Adding species 0 with
            // type 0 would leave a slot that still reads as empty.
            bool added = false;
            for (byte i = 0; i < 6 && !added; ++i)
                if (GameState.crew[i, 0] == 0 && GameState.crew[i, 1] == 0)
                {
                    GameState.crew[i, 0] = species;
                    GameState.crew[i, 1] = type;
                    added = true;
                }
            return added;
        }

        /// <summary>
        /// Clearing both columns makes the slot empty again for AddCrew. index must be 0 to 5 to
        /// fit the grid.
        /// </summary>
        public static void RemoveCrew(byte index)
        {
            GameState.crew[index, 0] = 0;
            GameState.crew[index, 1] = 0;
        }

        /// <summary>
        /// Species 1 to 6 each own a block of four frames starting at 4 times (species minus 1), so
        /// species 3 gives 8 to 11. Species 7 uses 27 to 30. Any other species, including 0 for an
        /// empty crew slot, gets frame 0.
        /// </summary>
        public static byte GetRandomFrame(byte species)
        {
            switch (species)
            {
                case 1: return (byte)random.Next(4);
                case 2: return (byte)(4 + random.Next(4));
                case 3: return (byte)(8 + random.Next(4));
                case 4: return (byte)(12 + random.Next(4));
                case 5: return (byte)(16 + random.Next(4));
                case 6: return (byte)(20 + random.Next(4));
                case 7: return (byte)(27 + random.Next(4));
            }
            return 0;
        }

        /// <summary>
        /// Rolls for damage only when cosmosClock is a positive multiple of 5000, such as 5000 or
        /// 10000; a clock of 0 never triggers it.
        /// </summary>
        public static void CheckForDamage()
        {
            if (GameState.cosmosClock > 0 && GameState.cosmosClock % 5000 == 0)
                AddRandomDamage(false);
        }

        /// <summary>
        /// Picks one of four components at random. If that component is already damaged, the call
        /// does nothing, so the more parts are broken the more rolls are wasted instead of moving
        /// to a working part. misuse only chooses which warning text is shown.
        /// </summary>
        public static void AddRandomDamage(bool misuse)
        {
            switch (random.Next(4))
            {
                case 0: if (GameState.shipComponents[0]) return; GameState.shipComponents[0] = true; ProgramUtil.SetWarning(ProgramState.language.GetText(misuse ? "damagedMisuseCosmosDrive" : "damagedUseCosmosDrive")); return;
                case 1: if (GameState.shipComponents[1]) return; GameState.shipComponents[1] = true; ProgramUtil.SetWarning(ProgramState.language.GetText(misuse ? "damagedMisuseSystemDrive" : "damagedUseSystemDrive")); return;
                case 2: if (GameState.shipComponents[2]) return; GameState.shipComponents[2] = true; ProgramUtil.SetWarning(ProgramState.language.GetText(misuse ? "damagedMisuseCommunications" : "damagedUseCommunications")); return;
                case 3: if (GameState.shipComponents[3]) return; GameState.shipComponents[3] = true; ProgramUtil.SetWarning(ProgramState.language.GetText(misuse ? "damagedMisuseTelepopper" : "damagedUseTelepopper")); return;
            }
        }

        /// <summary>
        /// The headline test reads the rating before ModifyRating applies the change, so it fires
        /// for a positive amount when that rating already equals 255. Type 0 checks ratingScience,
        /// type 1 checks ratingTourism, and other types never set a headline.
        /// </summary>
        public static void ModifyEntityRating(Entity entity, byte ratingType, short amount)
        {
            if (amount > 0)
                switch (ratingType)
                {
                    case 0: if (entity.ratingScience == 255) GameState.headline = ProgramState.language.GetText("eventScience") + entity.name; break;
                    case 1: if (entity.ratingTourism == 255) GameState.headline = ProgramState.language.GetText("eventTourism") + entity.name; break;
                }
            entity.ModifyRating(ratingType, amount);
        }

        public static void SendTransmission(byte frame, string text)
        {
            SendTransmission(frame, -1, -1, -1, -1, text);
        }

        public static void SendTransmission(byte frame, int systemIndex, string text)
        {
            SendTransmission(frame, systemIndex, -1, -1, -1, text);
        }

        public static void SendTransmission(byte frame, int systemIndex, int entityIndex, string text)
        {
            SendTransmission(frame, systemIndex, entityIndex, -1, -1, text);
        }

        /// <summary>
        /// The shorter overloads pass -1 for each value they leave out. Each new transmission is
        /// appended and becomes the one being viewed, so viewingTransmission points at the newest
        /// entry after every send.
        /// </summary>
        public static void SendTransmission(byte frame, int systemIndex, int entityIndex, int bodyX, int bodyZ, string text)
        {
            GameState.transmissions.Add(new Transmission(frame, systemIndex, entityIndex, bodyX, bodyZ, text));
            GameState.viewingTransmission = GameState.transmissions.Count - 1;
        }

        public static void AddLeftBridgeMessage(string message)
        {
            if (GameState.lastLeftBridgeChatIndex < 6)
            {
                GameState.leftBridgeChat[GameState.lastLeftBridgeChatIndex] = message;
                ++GameState.lastLeftBridgeChatIndex;
            }
            else
            {
                for (int i = 0; i < 5; ++i)
                    GameState.leftBridgeChat[i] = GameState.leftBridgeChat[i + 1];
                GameState.leftBridgeChat[5] = message;
            }
            GameState.lastBridgeMessageTime = ProgramUtil.GetMillis();
            GameState.transmissionsOpen = false;
        }

        /// <summary>
        /// Same six-line scroll as the left side, on its own array and index but sharing
        /// lastBridgeMessageTime with it.
        /// </summary>
        public static void AddRightBridgeMessage(string message)
        {
            if (GameState.lastRightBridgeChatIndex < 6)
            {
                GameState.rightBridgeChat[GameState.lastRightBridgeChatIndex] = message;
                ++GameState.lastRightBridgeChatIndex;
            }
            else
            {
                for (int i = 0; i < 5; ++i)
                    GameState.rightBridgeChat[i] = GameState.rightBridgeChat[i + 1];
                GameState.rightBridgeChat[5] = message;
            }
            GameState.lastBridgeMessageTime = ProgramUtil.GetMillis();
            GameState.transmissionsOpen = false;
        }

        #endregion

        #region fetch current objects

        /// <summary>
        /// Returns null when inSystem is negative or past the end of the systems array, so callers
        /// must check the result.
        /// </summary>
        public static System GetCurrentSystem()
        {
            if (GameState.inSystem > -1 && GameState.inSystem < GameState.systems.Length)
                return GameState.systems[GameState.inSystem];
            return null;
        }

        public static Entity GetCurrentEntity()
        {
            return GetCurrentEntity(GetCurrentSystem());
        }

        /// <summary>
        /// Returns null when the system is null or inEntity is out of range. A slot nulled by
        /// SelfDestruct or SetLocation also comes back as null.
        /// </summary>
        public static Entity GetCurrentEntity(System inSystem)
        {
            if (inSystem != null && GameState.inEntity > -1 && GameState.inEntity < inSystem.entities.Length)
                return inSystem.entities[GameState.inEntity];
            return null;
        }

        /// <summary>
        /// Maps a system type to an orbit size. Types not listed, such as 1 to 5, 7, 8 and anything
        /// above 16, get 24.
        /// </summary>
        public static int GetSystemOrbitSize(byte type)
        {
            switch (type)
            {
                case 6: return 6;
                case 9: return 10;
                case 10: return 10;
                case 11: return 10;
                case 12: return 14;
                case 13: return 16;
                case 14: return 18;
                case 15: return 24;
                case 16: return 22;
            }
            return 24;
        }
        #endregion

        #region actions

        /// <summary>
        /// Without a room argument, room 13 is used, which SetRoom sends to waypoint 0.
        /// </summary>
        public static void Transition(byte location, byte perspective)
        {
            Transition(location, perspective, 13);
        }

        /// <summary>
        /// With cinematics on, it only records the target and starts stage 1 when no transition is
        /// running; a request made during a running transition is dropped. With cinematics off, the
        /// location, perspective and room are applied at once and the stage goes back to 0.
        /// </summary>
        public static void Transition(byte location, byte perspective, byte room)
        {
            ProgramState.wipeColour = 0;
            GameState.showInfoForTile = -1;
            GameState.showInfoForCrew = -1;
            // Crew frames are rerolled on every call, even when the transition request itself is
            // dropped.
            UpdateCrewFrames();
            if (GameState.transitionCinematics)
            {
                if (ProgramState.transitionStage == 0)
                {
                    ProgramState.transitionStage = 1;
                    GameState.seekingLocation = location;
                    GameState.seekingPerspective = perspective;
                    GameState.seekingRoom = room;
                }
            }
            else
            {
                ProgramState.transitionStage = 0;
                GameState.seekingLocation = location;
                GameState.seekingPerspective = perspective;
                GameState.seekingRoom = room;
                SetLocation(location);
                GameState.perspective = perspective;
                SetRoom(room);
            }
        }

        /// <summary>
        /// Moves the 3D player to a waypoint chosen by room. Rooms 7, 9 and 11 share room 1's
        /// waypoint, the same grouping SimplifyRoom uses. Rooms not listed, such as 2 and 5, keep
        /// the current position.
        /// </summary>
        public static void SetRoom(byte room)
        {
            GameState.room = room;
            switch (GameState.room)
            {
                case 0: InteriorUtil.Set3DToWaypoint(13); break;
                case 1:
                case 7:
                case 9:
                case 11: InteriorUtil.Set3DToWaypoint(28); break;
                case 3:
                case 4: InteriorUtil.Set3DToWaypoint(26); break;
                case 6: InteriorUtil.Set3DToWaypoint(35); break;
                case 8: InteriorUtil.Set3DToWaypoint(37); break;
                case 10: InteriorUtil.Set3DToWaypoint(33); break;
                case 12: InteriorUtil.Set3DToWaypoint(39); break;
                case 13: InteriorUtil.Set3DToWaypoint(0); break;
                case 14: InteriorUtil.Set3DToWaypoint(10); break;
                case 15: InteriorUtil.Set3DToWaypoint(19); break;
                case 16: InteriorUtil.Set3DToWaypoint(15); break;
                case 17: InteriorUtil.Set3DToWaypoint(4); break;
            }
            // At a station, the tile 16 across and 8 down from bodyPosX/Z is read, and ground type
            // 104 there selects the station interior. Any other ground, or not being at a station,
            // builds the ship interior.
            Entity entity = GetCurrentEntity();
            if ((entity != null) && (entity.type == Constant.ENTITY_TYPE_STATION))
            {
                GameState.transientPlayerTileX = GameState.bodyPosX + 16;
                GameState.transientPlayerTileZ = GameState.bodyPosZ + 8;
                if (entity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) == 104) InteriorUtil.InitialiseStation();
                else InteriorUtil.InitialiseShip();
            }
            else InteriorUtil.InitialiseShip();
            // These refreshes run after the interior is built so that they apply to the new
            // layout.
            InteriorUtil.UpdateInteriorCargobay();
            InteriorUtil.UpdateInteriorShelves();
            InteriorUtil.UpdateInteriorCountdownReadout();
            InteriorUtil.UpdateInteriorQuarters();
        }
        /// <summary>
        /// Before the location changes, a station or rocks entity that reports IsEmpty is removed
        /// by nulling its slot, which leaves the array length unchanged.
        /// </summary>
        public static void SetLocation(byte location)
        {
            if (GameState.inSystem > -1 && GameState.inEntity > -1 && GameState.systems[GameState.inSystem].entities.Length > 0)
            {
                Entity entity = GameState.systems[GameState.inSystem].entities[GameState.inEntity];
                if (entity != null)
                    if (entity.type == Constant.ENTITY_TYPE_STATION || entity.type == Constant.ENTITY_TYPE_ROCKS)
                        if (entity.IsEmpty())
                            GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
            }
            GameState.location = location;
        }

        /// <summary>
        /// Types 1 to 7 and 17 have no sun; every other type has one.
        /// </summary>
        public static bool SystemHasSun(System system)
        {
            switch (system.type)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 17:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only types 1, 6 and 17 to 24 have interference.
        /// </summary>
        public static bool SystemHasInterference(System system)
        {
            switch (system.type)
            {
                case 1: return true;
                case 6: return true;
                case 17: return true;
                case 18: return true;
                case 19: return true;
                case 20: return true;
                case 21: return true;
                case 22: return true;
                case 23: return true;
                case 24: return true;
            }
            return false;
        }

        /// <summary>
        /// Folds rooms 7, 9 and 11 into room 1. Passing the simplified room to
        /// GetCurrentMenuFromRoom then gives the bar menu for all four of them.
        /// </summary>
        public static byte SimplifyRoom(byte room)
        {
            switch (room)
            {
                case 7:
                case 9:
                case 11:
                    return 1;
            }
            return room;
        }

        /// <summary>
        /// Rooms with no shop return null, and so do 7, 9 and 11 unless they are simplified first.
        /// </summary>
        public static ShopItem[] GetCurrentMenuFromRoom(byte room)
        {
            switch (room)
            {
                case 1: return Constant.BAR_MENU;
                case 3: return Constant.PARTS_MENU;
                case 4: return Constant.ADDONS_MENU;
                case 6: return Constant.SCRAP_MENU;
                case 8: return Constant.PIRATE_MENU;
            }
            return null;
        }

        /// <summary>
        /// Orbit size by entity type; unlisted types get 7.
        /// </summary>
        public static int GetOrbitSize(short type)
        {
            switch (type)
            {
                case 1: return 2;
                case 3: return 9;
                case 4: return 9;
                case 5: return 2;
                case 6: return 2;
                case 7: return 2;
            }
            return 7;
        }

        /// <summary>
        /// Warnings appear only when the panel opens in a system with interference. If
        /// AttributeUtil.Contains finds 7 among the addons, the neutralised text is shown instead
        /// of the interference text. Closing the panel shows nothing.
        /// </summary>
        public static void ToggleTransmissions()
        {
            GameState.transmissionsOpen = !GameState.transmissionsOpen;
            if (GameState.transmissionsOpen)
                if (SystemHasInterference(GameState.systems[GameState.inSystem]))
                    if (AttributeUtil.Contains(GameState.addons, 7))
                        ProgramUtil.SetWarning(ProgramState.language.GetText("interferenceNeutralised"));
                    else ProgramUtil.SetWarning(ProgramState.language.GetText("interference"));
        }

        /// <summary>
        /// A station counts as a pirate port only when its system lies outside the square from -50
        /// to 50 on x or z and the system type is 1, 3 or 7. For example, x 51, z 0 with type 3
        /// qualifies, but x 50 does not.
        /// </summary>
        public static bool IsEntityPiratePort(System system, Entity entity)
        {
            if (entity == null) return false;
            if (entity.type == Constant.ENTITY_TYPE_STATION &&
                (system.x > 50 || system.x < -50 || system.z > 50 || system.z < -50) &&
                (system.type == 1 || system.type == 3 || system.type == 7)) return true;
            return false;
        }

        /// <summary>
        /// Indexes 0, 3, 6 and so on add 5. Among the other indexes, even ones take 5 off prices
        /// above 5. The result is clamped to 0 to 99999. For price 20: index 3 gives 25, index 4
        /// gives 15, and index 5 stays 20.
        /// </summary>
        public static int AdjustBuyPrice(int price, int entityIndex)
        {
            if (entityIndex % 3 == 0) price += 5;
            else if (price > 5 && entityIndex % 2 == 0) price -= 5;
            if (price < 0) price = 0;
            if (price > 99999) price = 99999;
            return price;
        }

        /// <summary>
        /// Multiples of 4 add 1; otherwise multiples of 5 take 1 off a positive price, so index 20
        /// counts as a multiple of 4 and gains. For price 10: index 8 gives 11, index 15 gives 9,
        /// and index 7 stays 10. The result is clamped to 0 to 99999.
        /// </summary>
        public static int AdjustSellPrice(int price, int entityIndex)
        {
            if (entityIndex % 4 == 0) price += 1;
            else if (price > 0 && entityIndex % 5 == 0) price -= 1;
            if (price < 0) price = 0;
            if (price > 99999) price = 99999;
            return price;
        }
        #endregion

        #region maps

        /// <summary>
        /// Scrolls each row one column left and moves the first column to the end, so a row holding
        /// a b c becomes b c a. width and height must match the map's first and second dimensions.
        /// </summary>
        public static void ProcessClouds(ref bool[,] cloudMap, int width, int height)
        {
            for (int y = 0; y < height; ++y)
            {
                bool firstColumn = cloudMap[0, y];
                for (int x = 0; x < width; ++x)
                {
                    if (x < width - 1)
                        cloudMap[x, y] = cloudMap[x + 1, y];
                    else cloudMap[width - 1, y] = firstColumn;
                }
            }
        }
        #endregion

        #region cosmos

        /// <summary>
        /// Each call is one tick: the clock rises by one and the galaxy angle drops by 0.2 degrees.
        /// </summary>
        public static void ProcessCosmos()
        {
            ++GameState.cosmosClock;
            GameState.galaxyAngle += -0.2f;
            // keep angle in bounds
            if (GameState.galaxyAngle > 360) GameState.galaxyAngle -= 360;
            // For example, an angle of 0.1 steps to -0.1 and is wrapped to 359.9.
            if (GameState.galaxyAngle < 0) GameState.galaxyAngle += 360;
        }

        /// <summary>
        /// Finds the first free slot, then walks each entity of the first systemCount systems and
        /// records any active air tile not already in the pool, and finally sorts the pool. It only
        /// adds tiles and never frees slots. Null entities are skipped by
        /// CheckEntityForActiveTiles.
        /// </summary>
        public static void CheckCosmosForActiveTiles()
        {
            UpdateFirstFreeActiveTile();
            for (int systemIndex = 0; systemIndex < GameState.systemCount; ++systemIndex)
            {
                System system = GameState.systems[systemIndex];
                for (int entityIndex = 0; entityIndex < system.entities.Length; ++entityIndex)
                    CheckEntityForActiveTiles(system.entities[entityIndex], systemIndex, entityIndex);
            }
            SortActiveTiles();
        }

        /// <summary>
        /// Only rocks, moons, planets and gas giants are scanned, across their width and editable
        /// depth, testing the raw air value of each tile. Each candidate is searched for among the
        /// used slots first, so the same tile is never recorded twice.
        /// </summary>
        public static void CheckEntityForActiveTiles(Entity entity, int systemIndex, int entityIndex)
        {
            if (entity != null)
                if (entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_GAS_GIANT)
                    for (int x = 0; x < entity.GetWidth(); ++x)
                        for (int z = 0; z < entity.GetEditableDepth(); ++z)
                            if (TileUtil.AirTileTypeIsActive(entity.GetAirRaw(x, z)))
                                if (!TileIsInActiveTiles(systemIndex, entityIndex, x, z))
                                    AddTileToActiveTiles(systemIndex, entityIndex, x, z);
        }

        /// <summary>
        /// A slot whose SystemIndex is -1 is free. The first free slot below lastActiveTile is
        /// reused; if there is none, the slot just past the used range is chosen. With slots 0 to 4
        /// used and slot 2 freed, the result is 2; with none freed, it is 5.
        /// </summary>
        public static void UpdateFirstFreeActiveTile()
        {
            GameState.firstUnusedActiveTile = -1;
            for (int i = 0; i < GameState.lastActiveTile; ++i)
                if (GameState.activeTiles[i].SystemIndex == -1)
                {
                    GameState.firstUnusedActiveTile = i;
                    break;
                }
            if (GameState.firstUnusedActiveTile == -1)
                GameState.firstUnusedActiveTile = GameState.lastActiveTile;
        }

        /// <summary>
        /// Linear search over the used range that compares system, entity and both coordinates.
        /// </summary>
        public static bool TileIsInActiveTiles(int systemIndex, int entityIndex, int x, int z)
        {
            for (int i = 0; i < GameState.lastActiveTile; ++i)
            {
                ActiveTile tile = GameState.activeTiles[i];
                if (tile.SystemIndex == systemIndex && tile.EntityIndex == entityIndex && tile.X == x && tile.Z == z)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Needs firstUnusedActiveTile to be current. CheckCosmosForActiveTiles makes sure of this
        /// by calling UpdateFirstFreeActiveTile before its scan, and each insert here then moves
        /// the pointer on.
        /// </summary>
        public static void AddTileToActiveTiles(int systemIndex, int entityIndex, int x, int z)
        {
            // add new element to array
            GameState.activeTiles[GameState.firstUnusedActiveTile] = new ActiveTile(systemIndex, entityIndex, x, z);

            // if new element was inserted at end of array then expand range for later insertions, else look for the next free slot
            if (GameState.firstUnusedActiveTile == GameState.lastActiveTile)
            {
                ++GameState.lastActiveTile;
                GameState.firstUnusedActiveTile = GameState.lastActiveTile;
            }
            else UpdateFirstFreeActiveTile();
        }

        // just sort by system then entity. no need to sort within entity since they are processed in order and the insertion
        // mechanism will always look for an empty slot and fill that first, changing the order of the entries
        public static void SortActiveTiles()
        {
            // Sorts the used range from 0 to lastActiveTile - 1 and clears activeTilesDirty. With
            // no used slots, the range is 0 to -1 and the sort returns without swapping.
            SortActiveTilesBySystemThenEntity(0, GameState.lastActiveTile - 1);
            GameState.activeTilesDirty = false;
        }

        /// <summary>
        /// Quicksort that uses the leftmost tile as pivot and a key of SystemIndex times 1000 plus
        /// EntityIndex. System 2 entity 5 has key 2005 and sorts after system 1 entity 999 at 1999,
        /// and the key keeps system order only while entity indexes stay below 1000. Once i and j
        /// cross, each side still holding more than one element is sorted recursively.
        /// </summary>
        public static void SortActiveTilesBySystemThenEntity(int leftMostIndex, int rightMostIndex)
        {
            int i = leftMostIndex;
            int j = rightMostIndex;
            ActiveTile tile = GameState.activeTiles[leftMostIndex];
            while (i <= j)
            {
                while (GameState.activeTiles[i].SystemIndex * 1000 + GameState.activeTiles[i].EntityIndex < tile.SystemIndex * 1000 + tile.EntityIndex)
                    i++;
                while (GameState.activeTiles[j].SystemIndex * 1000 + GameState.activeTiles[j].EntityIndex > tile.SystemIndex * 1000 + tile.EntityIndex)
                    j--;
                if (i <= j)
                {
                    ActiveTile temp = GameState.activeTiles[i];
                    GameState.activeTiles[i] = GameState.activeTiles[j];
                    GameState.activeTiles[j] = temp;
                    i++;
                    j--;
                }
            }
            if (leftMostIndex < j)
                SortActiveTilesBySystemThenEntity(leftMostIndex, j);
            if (i < rightMostIndex)
                SortActiveTilesBySystemThenEntity(i, rightMostIndex);
        }

        /// <summary>
        /// Clears every mark before a new search, since FindFloodable stops at marked tiles;
        /// floodFillResets counts how many times this has run.
        /// </summary>
        public static void ResetFloodFill()
        {
            for (int x = 0; x < 256; ++x)
                for (int y = 0; y < 128; ++y)
                    GameState.floodFillMap[x, y] = false;
            ++GameState.floodFillResets;
        }

        /// <summary>
        /// Tries the neighbours at z - 1, x + 1, z + 1 and x - 1 in that order and starts one fill
        /// from the first match. Neighbours with the floodable ground type and passable air are
        /// tried first, in clear mode. Blocked ones are tried only if none of the four is clear,
        /// with overlookResources true. The answer is left in lastFilledX/Z, and stale marks in
        /// floodFillMap or a set cancelFlood make the search return at once.
        /// </summary>
        public static void FindLocationToPlace(Entity entity, int x, int z, byte floodableType)
        {
            // first search for clear resources, then for buried items
            if (entity.GetGround(x, z - 1) == floodableType && TileUtil.TileIsPassable(entity.GetAir(x, z - 1)))
                FindFloodable(entity, x, z - 1, false, floodableType);
            else if (entity.GetGround(x + 1, z) == floodableType && TileUtil.TileIsPassable(entity.GetAir(x + 1, z)))
                FindFloodable(entity, x + 1, z, false, floodableType);
            else if (entity.GetGround(x, z + 1) == floodableType && TileUtil.TileIsPassable(entity.GetAir(x, z + 1)))
                FindFloodable(entity, x, z + 1, false, floodableType);
            else if (entity.GetGround(x - 1, z) == floodableType && TileUtil.TileIsPassable(entity.GetAir(x - 1, z)))
                FindFloodable(entity, x - 1, z, false, floodableType);

            else if (entity.GetGround(x, z - 1) == floodableType && !TileUtil.TileIsPassable(entity.GetAir(x, z - 1)))
                FindFloodable(entity, x, z - 1, true, floodableType);
            else if (entity.GetGround(x + 1, z) == floodableType && !TileUtil.TileIsPassable(entity.GetAir(x + 1, z)))
                FindFloodable(entity, x + 1, z, true, floodableType);
            else if (entity.GetGround(x, z + 1) == floodableType && !TileUtil.TileIsPassable(entity.GetAir(x, z + 1)))
                FindFloodable(entity, x, z + 1, true, floodableType);
            else if (entity.GetGround(x - 1, z) == floodableType && !TileUtil.TileIsPassable(entity.GetAir(x - 1, z)))
                FindFloodable(entity, x - 1, z, true, floodableType);
        }

        /// <summary>
        /// Recursive four-way fill over connected tiles of floodableType that marks each tile in
        /// floodFillMap so it is visited only once. Reaching cancelFloodOnX/Z sets cancelFlood, and
        /// every pending call then returns at once. In clear mode, impassable air stops the fill;
        /// in overlook mode it is crossed, but only tiles whose raw air is passable are recorded.
        /// lastFilledX/Z ends as the last recorded tile in visit order.
        /// </summary>
        public static void FindFloodable(Entity entity, int x, int z, bool overlookResources, byte floodableType)
        {
            if ((x == GameState.cancelFloodOnX && z == GameState.cancelFloodOnZ) || GameState.cancelFlood)
            {
                GameState.cancelFlood = true;
                return;
            }
            if (entity.GetGround(x, z) != floodableType || (!overlookResources && !TileUtil.TileIsPassable(entity.GetAir(x, z))) || GameState.floodFillMap[x, z])
                return;
            GameState.floodFillMap[x, z] = true;
            // record as the last tile to be flood filled
            if (overlookResources)
            {
                if (TileUtil.TileIsPassable(entity.GetAirRaw(x, z)))
                {
                    GameState.lastFilledX = x;
                    GameState.lastFilledZ = z;
                }
            }
            else
            {
                GameState.lastFilledX = x;
                GameState.lastFilledZ = z;
            }
            // recursively find
            FindFloodable(entity, x, z + 1, overlookResources, floodableType);
            FindFloodable(entity, x, z - 1, overlookResources, floodableType);
            FindFloodable(entity, x - 1, z, overlookResources, floodableType);
            FindFloodable(entity, x + 1, z, overlookResources, floodableType);
        }

        /// <summary>
        /// Wraps the index by the table length, so index 7 with five strings gives entry 2.
        /// </summary>
        public static string GetRandomScrapString(int index)
        {
            return Constant.RANDOM_SCRAP_STRINGS[index % Constant.RANDOM_SCRAP_STRINGS.Length];
        }

        /// <summary>
        /// Planet types 1 to 8 map to a colour index; any other type gets 4, the same value as type
        /// 5.
        /// </summary>
        public static short GetSoilColour(byte planetType)
        {
            switch (planetType)
            {
                case 1: return 6;
                case 2: return 5;
                case 3: return 8;
                case 4: return 14;
                case 5: return 4;
                case 6: return 6;
                case 7: return 5;
                case 8: return 8;
            }
            return 4;
        }

        /// <summary>
        /// Returns null for a null or empty list; otherwise returns the entry at
        /// viewingTransmission, which SendTransmission sets to the newest entry.
        /// </summary>
        public static Transmission GetCurrentTransmission()
        {
            if (GameState.transmissions == null || GameState.transmissions.Count < 1) return null;
            return GameState.transmissions[GameState.viewingTransmission];
        }

        /// <summary>
        /// Picks a new random frame for all six slots; empty slots have species 0 and get frame 0.
        /// </summary>
        public static void UpdateCrewFrames()
        {
            for (int i = 0; i < 6; ++i)
                GameState.crewFrames[i] = GetRandomFrame(GameState.crew[i, 0]);
        }

        // this increments a flag from 0 - 7
        public static void FlagSystem(System system)
        {
            // A flag of 7 wraps to 0, so eight calls bring the flag back to its starting value.
            ++system.flag;
            if (system.flag > 7) system.flag = 0;
        }

        /// <summary>
        /// Same 0 to 7 cycle as FlagSystem, but applied to an entity.
        /// </summary>
        public static void FlagEntity(Entity entity)
        {
            ++entity.flag;
            if (entity.flag > 7) entity.flag = 0;
        }

        /// <summary>
        /// Looks for a type 3 system after the current one, then wraps to search from 0 up to, but
        /// not including, the current one, so the current system is never chosen. With systems 2
        /// and 9 of type 3 and inSystem 9, the result is 2. When nothing is found,
        /// wormholeTargetSystem keeps its old value and false is returned.
        /// </summary>
        public static bool TargetNextWormhole()
        {
            bool found = false;
            for (int i = GameState.inSystem + 1; i < GameState.systemCount; ++i)
                if (GameState.systems[i].type == 3)
                {
                    GameState.wormholeTargetSystem = i;
                    found = true;
                    break;
                }
            // if not found then search start again from 0
            if (!found)
            {
                for (int i = 0; i < GameState.inSystem; ++i)
                    if (GameState.systems[i].type == 3)
                    {
                        GameState.wormholeTargetSystem = i;
                        found = true;
                        break;
                    }
            }
            return found;
        }
        
        /// <summary>
        /// Splits the trimmed text on single spaces and acts on the first word; unknown words do
        /// nothing, and two spaces in a row add an empty token that changes the token count. Any
        /// exception, such as an id that is not a number from 0 to 255, shows the invalid-command
        /// warning. For /give, ids of 240 and up are collectibles and always give one, ignoring any
        /// count. Lower ids go to the inventory, with the count also parsed as a byte.
        /// </summary>
        public static void ParseCommand(string command)
        {
            try
            {
                string[] tokens = command.Trim().Split(' ');
                switch (tokens[0])
                {
                    case "/unlimited": GameState.unlimitedMode = !GameState.unlimitedMode; ProgramUtil.SetMessage(ProgramState.language.GetText(GameState.unlimitedMode ? "buildUnlimitedOn" : "buildUnlimitedOff")); break;
                    case "/give":
                        if (tokens.Length == 2)
                        {
                            byte id = byte.Parse(tokens[1]);
                            if (id >= 240)
                            {
                                AttributeUtil.Add(GameState.collectibles, id);
                                InteriorUtil.UpdateInteriorShelves();
                            }
                            else
                            {
                                InventoryUtil.Give(GameState.inventory, id);
                            }
                            ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(id) + " (x1)"));
                        }
                        else if (tokens.Length == 3)
                        {
                            byte id = byte.Parse(tokens[1]);
                            if (id >= 240)
                            {
                                AttributeUtil.Add(GameState.collectibles, id);
                                InteriorUtil.UpdateInteriorShelves();
                                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(id) + " (x1)"));
                            }
                            else
                            {
                                short count = byte.Parse(tokens[2]);
                                InventoryUtil.Give(GameState.inventory, id, count);
                                ProgramUtil.SetMessage(ProgramState.language.GetText("received", ProgramState.language.GetTileName(id) + " (x" + count.ToString() + ")"));
                            }
                        }
                        else
                        {
                            ProgramUtil.SetWarning(ProgramState.language.GetText("errorInvalidParameters"));
                        }
                        break;
                    // giving all the collectibles
                    case "/idkfa":
                        // Adds ids 240 through 253 one at a time and refreshes the shelves after
                        // each one.
                        for (byte i = 240; i <= 253; ++i)
                        {
                            AttributeUtil.Add(GameState.collectibles, i);
                            InteriorUtil.UpdateInteriorShelves();
                        }
                        break;
                    case "/idspispopd":
                        ProgramUtil.SetMessage("A secret cave has opened...");
                        InteriorUtil.ChangeTile(GameState.spaceStationMap, 37, 19, 4, 6);
                        break;
                }
            }
            catch (Exception) { ProgramUtil.SetWarning(ProgramState.language.GetText("errorInvalidCommand")); }
        }

        // add planet tools - expand the arrays to include a new entity
        public static bool AddPlanet()
        {
            // Copies the current system's entities into an array one element longer and puts the
            // new entity last, up to 32 entries; at 32 nothing changes and false is returned. The
            // new array is assigned only after the map and petroop station are generated, so the
            // system does not hold the new entity until it is fully built.
            System system = GetCurrentSystem();
            int arraySize = system.entities.GetLength(0);
            if (arraySize < 32)
            {
                Entity[] newEntities = new Entity[arraySize + 1];
                int index = 0;
                foreach (Entity entity in system.entities)
                {
                    newEntities[index] = entity;
                    ++index;
                }
                newEntities[newEntities.Length - 1] = new Entity(GameState.doggos ? "Doggus Ultima" : "Cattus Ultima", 3, (byte)random.Next(4), 250, random.Next(360));
                CosmosGenerator.GenerateWaterWorldPlanetMap(newEntities[newEntities.Length - 1], false, false);
                CosmosGenerator.GeneratePlanetPetroopStation(newEntities[newEntities.Length - 1], true);
                system.entities = newEntities;
                return true;
            }
            return false;
        }

        // add a station
        public static bool AddStation()
        {
            // Same grow-by-one copy as AddPlanet. hasStation is set before the map is generated,
            // and at that point GenerateStationMap is given a system whose entities array is still
            // the old one.
            System system = GetCurrentSystem();
            int arraySize = system.entities.GetLength(0);
            if (arraySize < 32)
            {
                Entity[] newEntities = new Entity[arraySize + 1];
                int index = 0;
                foreach (Entity entity in system.entities)
                {
                    newEntities[index] = entity;
                    ++index;
                }
                newEntities[newEntities.Length - 1] = new Entity(LanguageUtil.GenerateStationName(system), 7, 0, 250, random.Next(360));
                system.hasStation = true;
                CosmosGenerator.GenerateStationMap(system, newEntities[newEntities.Length - 1]);
                system.entities = newEntities;
                return true;
            }
            return false;
        }

        // add a ship
        public static bool AddShip()
        {
            // Same grow-by-one copy, up to 32 entries. The new entity gets a random value from 40
            // to 199 and a random multiple of 10 from 0 to 350, and no map is generated for it.
            System system = GetCurrentSystem();
            int arraySize = system.entities.GetLength(0);
            if (arraySize < 32)
            {
                Entity[] newEntities = new Entity[arraySize + 1];
                int index = 0;
                foreach (Entity entity in system.entities)
                {
                    newEntities[index] = entity;
                    ++index;
                }
                newEntities[newEntities.Length - 1] = new Entity(LanguageUtil.GenerateVesselName(), 6, 0, random.Next(40, 200), random.Next(0, 36) * 10, true, 0, 100, 100);
                system.entities = newEntities;
                return true;
            }
            return false;
        }
        #endregion
    }
}
