/*
 * Handles one frame of player input while docked at a station. Process reads the current system
 * and entity, recomputes the pirate-port flag, and dispatches on GameState.room to a room handler
 * or to one of three arcade processors; it then advances an auto-walk timer and a database fade
 * timer. On the promenade the player stands at an angle on a ring. A key either enters a room when
 * that angle lies in the room's range, or sets a target range that the walking timer moves toward
 * over later frames. Most state is kept in the static GameState; the class itself keeps only the
 * pirate flag, two timestamps, a Random and the arcade processors.
 */
using System;
using Game.MazeBase;
using Game.RockBlaster;
using Game.Spacejack;

namespace Game
{
    /// <summary>
    /// Room handlers return early while ProgramState.typing is set. HandleShop is shared by the bar
    /// and the four shop rooms and works only on GameState.currentMenu and GameState.menuChoice, so
    /// every way into a shop room sets currentMenu from the room after setting the room.
    /// </summary>
    class StationProcessor
    {
        /// <summary>
        /// Recomputed at the top of every Process call from the current system and entity, then
        /// read by the handlers later in the same frame. Its value is only meaningful after Process
        /// has run.
        /// </summary>
        private bool isPiratePort;
        
        /// <summary>
        /// Clock reading, from ProgramUtil.GetMillis, of the last auto-walk tick. It starts at
        /// zero, so the first tick happens once the clock reaches MOVE_DELAY.
        /// </summary>
        private long lastMoveTime;
        /// <summary>
        /// Clock reading of the last database fade tick. It starts at zero like lastMoveTime.
        /// </summary>
        private long lastDatabaseFadeTime;

        /// <summary>
        /// A single generator shared by bar conversations and the database fade, so successive
        /// draws come from one sequence instead of fresh seeds.
        /// </summary>
        private readonly Random random;
        private Beeper beeper;
        private Input input;
        private RockBlasterProcessor rockBlasterProcessor;
        private MazeBaseProcessor mazeBaseProcessor;
        private SpacejackProcessor spacejackProcessor;

        public StationProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            // The arcade processors are built once and share this input and beeper, so their state
            // lasts across visits. Only MiniGameUtil resets them: the bar resets Spacejack and the
            // maze before entering them, but nothing here resets the rock game.
            this.rockBlasterProcessor = new RockBlasterProcessor(input, beeper);
            this.mazeBaseProcessor = new MazeBaseProcessor(input, beeper);
            this.spacejackProcessor = new SpacejackProcessor(input, beeper);
            this.random = new Random();
        }
        
        public void Process()
        {
            // The clock is read once per frame so both timers compare against the same value.
            long now = ProgramUtil.GetMillis();
            System system = GameUtil.GetCurrentSystem();
            Entity entity = GameUtil.GetCurrentEntity(system);
            isPiratePort = GameUtil.IsEntityPiratePort(system, entity);

            // R is checked before the room dispatch, so transmissions can be toggled in every
            // room, even while a handler bails out because text is typing.
            if (input.rKey)
            {
                GameUtil.ToggleTransmissions();
            }

            // A room value with no case gets no handling, but both timers below still run.
            switch (GameState.room)
            {
                case Constant.ROOM_PROMENADE:
                    HandlePromenade(entity, now);
                    break;

                case Constant.ROOM_ADDONS_SHOP:
                    HandleAddonShop(entity);
                    break;

                case Constant.ROOM_DATABASE:
                    HandleDatabase();
                    break;
                
                case Constant.ROOM_BAR:
                    HandleBar(entity);
                    break;
                
                case Constant.ROOM_PARTS_SHOP:
                    HandlePartsShop(entity);
                    break;
                
                case Constant.ROOM_PIRATE_SHOP:
                    HandlePirateShop(entity);
                    break;
                
                case Constant.ROOM_SCRAPYARD:
                    HandleScrapYard(entity);
                    break;
                
                case Constant.ROOM_BANK:
                    HandleBank(entity);
                    break;
                
                case Constant.ROOM_EXT_ROCKS:
                    // Each arcade room runs its sub-processor first; L then returns to the bar.
                    // menuChoice is reset so the bar menu opens at its first row.
                    rockBlasterProcessor.Process();
                    if (input.lKey)
                    {
                        GameState.menuChoice = 0;
                        GameState.room = Constant.ROOM_BAR;
                    }
                    break;

                case Constant.ROOM_EXT_MAZE:
                    mazeBaseProcessor.Process();
                    if (input.lKey)
                    {
                        // Only the maze exit rebuilds the 3D station with the pirate flag before
                        // returning to the bar; the other two arcade exits do not.
                        GameUtil.SetUp3DSpaceStation(isPiratePort);
                        GameState.menuChoice = 0;
                        GameState.room = Constant.ROOM_BAR;
                    }
                    break;
                
                case Constant.ROOM_EXT_ASTEROID:
                    spacejackProcessor.Process();
                    if (input.lKey)
                    {
                        GameState.menuChoice = 0;
                        GameState.room = Constant.ROOM_BAR;
                    }
                    break;
                    
                case Constant.ROOM_ADMINISTRATION:
                    HandleAdministration();
                    break;
            }
            
            // Both timers run after the room handler in every room. Auto-walk therefore keeps
            // approaching a target, and the fade keeps clearing cells, even when the player is not
            // on the promenade or in the database.
            ProcessWalkingTimer(now);
            ProcessDatabaseFadeTimer(now);
        }

        /// <summary>
        /// While text types, only the camera is refreshed. Otherwise manual walking is applied
        /// first, then at most one navigation key is acted on, in priority order D, L, A/P, C, B,
        /// K, T. Space acts on whichever range the angle is already in. The camera is updated last
        /// so it reflects this frame's angle change.
        /// </summary>
        void HandlePromenade(Entity entity, long currentTime)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                UpdateCamera();
                return;
            }

            HandleWalking();

            if (input.dKey)
            {
                NavigateToDatabase();
            }
            else if (input.lKey)
            {
                NavigateToExit();
            }
            else if (input.aKey || input.pKey)
            {
                NavigateToAddonsOrParts();
            }
            else if (input.cKey)
            {
                NavigateToScrapyard();
            }
            else if (input.bKey)
            {
                NavigateToBar();
            }
            else if (input.kKey)
            {
                NavigateToBank();
            }
            else if (input.tKey && isPiratePort)
            {
                NavigateToPirateShop(entity);
            }
            else if (input.spaceKey)
            {
                // Space uses independent ifs rather than else-if. The six ranges (230–260,
                // 145–170, 0–30, 180–210, 270–300, 320–345) do not overlap, so at most one of them
                // fires for a given angle.
                if (GameState.stationTorusAngle >= 230 && GameState.stationTorusAngle <= 260)
                {
                    EnterDatabase();
                }
                
                if (GameState.stationTorusAngle >= 145 && GameState.stationTorusAngle <= 170)
                {
                    // This is the same exit rule as NavigateToExit. With no fine, or at a pirate
                    // port, the player leaves the station; a fine of 50 at a normal station sends
                    // them to administration instead.
                    if (GameState.fine == 0 || isPiratePort)
                    {
                        ZoomOut();
                    }
                    else
                    {
                        GameState.room = Constant.ROOM_ADMINISTRATION;
                    }
                }

                if (GameState.stationTorusAngle >= 0 && GameState.stationTorusAngle <= 30)
                {
                    // Clearing the target stops ProcessWalkingTimer from pulling the angle away
                    // after the room is entered.
                    GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                    
                    // The parity of the station index picks the shop: inEntity 4 opens add-ons and
                    // inEntity 7 opens parts. A negative index gives -1 under C# %, so it opens
                    // neither.
                    if (GameState.inEntity % 2 == 0)
                    {
                        EnterAddonsShop();
                    }
                    else if (GameState.inEntity % 2 == 1)
                    {
                        EnterPartsShop();
                    }
                }

                if (GameState.stationTorusAngle >= 180 && GameState.stationTorusAngle <= 210)
                {
                    GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                    EnterScrapyard();
                }

                if (GameState.stationTorusAngle >= 270 && GameState.stationTorusAngle <= 300)
                {
                    GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                    EnterBar();
                }
                
                if (GameState.stationTorusAngle >= 320 && GameState.stationTorusAngle <= 345)
                {
                    GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                    EnterBank();
                }
            }
            
            UpdateCamera();
        }

        /// <summary>
        /// Each held key moves the angle one unit per frame with no timer. The sign of
        /// spaceStationWalkAngleOffset flips the direction, so "forward" follows the way the camera
        /// is turned: with a positive offset, up increases the angle, and otherwise it decreases
        /// it. Holding up and down together cancels out.
        /// </summary>
        private void HandleWalking()
        {
            if (input.upKey || input.wKey)
            {
                if (GameState.spaceStationWalkAngleOffset > 0)
                {
                    GameState.stationTorusAngle++;
                }
                else
                {
                    GameState.stationTorusAngle--;
                }
            }
            
            if (input.downKey || input.sKey)
            {
                if (GameState.spaceStationWalkAngleOffset > 0)
                {
                    GameState.stationTorusAngle--;
                }
                else
                {
                    GameState.stationTorusAngle++;
                }
            }
        }

        /// <summary>
        /// All Navigate methods follow this pattern. If the angle is already in the room's range,
        /// the room is entered at once. If not, the range becomes the auto-walk target. Reaching
        /// the target only clears it, so the player must press the key or space again to go in.
        /// </summary>
        private void NavigateToDatabase()
        {
            if (GameState.stationTorusAngle >= 230 && GameState.stationTorusAngle <= 260)
            {
                EnterDatabase();
            }
            else
            {
                GameState.target3DAngleFrom = 230;
                GameState.target3DAngleTo = 260;
            }
        }

        /// <summary>
        /// The target is cleared so the walking timer stops. currentMenu is nulled because the
        /// database has no shop menu, and the page restarts at 0 before the fade is refreshed for
        /// it.
        /// </summary>
        private void EnterDatabase()
        {
            GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
            GameState.room = Constant.ROOM_DATABASE;
            GameState.currentMenu = null;
            GameState.databasePage = 0;
            Graphics2D.RefreshDatabaseFade();
        }

        /// <summary>
        /// In the 145–170 range this uses the same fine and pirate-port rule as the space key.
        /// Outside it, the exit range becomes the walk target.
        /// </summary>
        private void NavigateToExit()
        {
            if (GameState.stationTorusAngle >= 145 && GameState.stationTorusAngle <= 170)
            {
                if (GameState.fine == 0 || isPiratePort)
                {
                    ZoomOut();
                }
                else
                {
                    GameState.room = Constant.ROOM_ADMINISTRATION;

                }
            }
            else
            {
                GameState.target3DAngleFrom = 145;
                GameState.target3DAngleTo = 170;
            }
        }

        /// <summary>
        /// The room is set back to the promenade and the walk target is cleared before
        /// GameUtil.Transition moves to GameState.location with 0 as its second argument.
        /// </summary>
        private void ZoomOut()
        {
            GameState.room = Constant.ROOM_PROMENADE;
            GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
            GameUtil.Transition(GameState.location, 0);
        }

        /// <summary>
        /// In range, A opens add-ons only at an even-indexed station, and P opens parts only at an
        /// odd one. The wrong key for the station still clears the target but enters nothing. Out
        /// of range, either key sets the 0–30 target.
        /// </summary>
        private void NavigateToAddonsOrParts()
        {
            if (GameState.stationTorusAngle >= 0 && GameState.stationTorusAngle <= 30)
            {
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                
                if (GameState.inEntity % 2 == 0 && input.aKey)
                {
                    EnterAddonsShop();
                }
                else if (GameState.inEntity % 2 == 1 && input.pKey)
                {
                    EnterPartsShop();
                }
            }
            else
            {
                GameState.target3DAngleFrom = 0;
                GameState.target3DAngleTo = 30;
            }
        }

        /// <summary>
        /// The room must be assigned before GetCurrentMenuFromRoom, because the menu is looked up
        /// from GameState.room. The same order holds in the other Enter methods that set a menu.
        /// </summary>
        private void EnterAddonsShop()
        {
            GameState.room = Constant.ROOM_ADDONS_SHOP;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
        }

        private void EnterPartsShop()
        {
            GameState.room = Constant.ROOM_PARTS_SHOP;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
        }

        private void NavigateToScrapyard()
        {
            if (GameState.stationTorusAngle >= 180 && GameState.stationTorusAngle <= 210)
            {
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                EnterScrapyard();
            }
            else
            {
                GameState.target3DAngleFrom = 180;
                GameState.target3DAngleTo = 210;
            }
        }
        
        private void EnterScrapyard()
        {
            GameState.room = Constant.ROOM_SCRAPYARD;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
        }

        private void NavigateToBar()
        {
            if (GameState.stationTorusAngle >= 270 && GameState.stationTorusAngle <= 300)
            {
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                EnterBar();
            }
            else
            {
                GameState.target3DAngleFrom = 270;
                GameState.target3DAngleTo = 300;
            }
        }

        private void EnterBar()
        {
            GameState.room = Constant.ROOM_BAR;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
        }

        private void NavigateToBank()
        {
            if (GameState.stationTorusAngle >= 320 && GameState.stationTorusAngle <= 345)
            {
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                EnterBank();
            }
            else
            {
                GameState.target3DAngleFrom = 320;
                GameState.target3DAngleTo = 345;
            }
        }

        /// <summary>
        /// No menu is set because HandleBank reads keys directly and never calls HandleShop.
        /// </summary>
        private void EnterBank()
        {
            GameState.room = Constant.ROOM_BANK;
        }

        /// <summary>
        /// The caller only gets here when isPiratePort is true. The 90–120 range works like the
        /// other Navigate methods.
        /// </summary>
        private void NavigateToPirateShop(Entity entity)
        {
            if (GameState.stationTorusAngle >= 90 && GameState.stationTorusAngle <= 120)
            {
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                EnterPirateShop(entity);
            }
            else
            {
                GameState.target3DAngleFrom = 90;
                GameState.target3DAngleTo = 120;
            }
        }

        /// <summary>
        /// The collectible is granted only if it is not already held, so only the first entry adds
        /// it, shows the message and sets a headline naming this station. Every entry then opens
        /// the pirate shop menu.
        /// </summary>
        private void EnterPirateShop(Entity entity)
        {
            if (!AttributeUtil.Contains(GameState.collectibles, Constant.TILE_COLLECTIBLE))
            {   
                AttributeUtil.Add(GameState.collectibles, Constant.TILE_COLLECTIBLE);
                ProgramUtil.SetMessage(ProgramState.language.GetText("collectedCollectible", ProgramState.language.GetTileName(Constant.TILE_COLLECTIBLE)));
                    
                GameState.headline = ProgramState.language.GetText("eventCollectible") + entity.name;
            }
            
            GameState.room = Constant.ROOM_PIRATE_SHOP;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
        }

        /// <summary>
        /// On each tick, 300 cells of the fade image are set to false at random. random.Next
        /// excludes its upper bound, so indices stay within DATABASE_X by DATABASE_Y. Cells can
        /// repeat, so a tick may clear fewer than 300 distinct cells.
        /// </summary>
        private void ProcessDatabaseFadeTimer(long currentTime)
        {
            if (currentTime >= lastDatabaseFadeTime + Constant.DATABASE_FADE_WAIT_TIME)
            {
                for (int i = 0; i < 300; i++)
                {
                    GameState.databaseFadeImage[random.Next(0, Constant.DATABASE_X), random.Next(0, Constant.DATABASE_Y)] = false;
                }

                // The timestamp is set to the frame that fired, not advanced by the interval. A
                // late frame therefore pushes the next tick back rather than causing a catch-up
                // burst.
                lastDatabaseFadeTime = currentTime;
            }
        }

        /// <summary>
        /// Once per MOVE_DELAY, the angle moves toward a target range when both bounds are set (-1
        /// means none). Reaching the range clears the target. Before stepping up, the offset is
        /// raised in steps of 10 until it is at least 15; before stepping down, it is lowered until
        /// it is at most -195. Each later tick moves the angle by 8. For example, with offset 15,
        /// angle 100 and target 230–260, the angle goes 100, 108, …, 228, then 236, and the next
        /// tick clears the target.
        /// </summary>
        private void ProcessWalkingTimer(long currentTime)
        {
            if (currentTime >= lastMoveTime + Constant.MOVE_DELAY)
            {
                if (GameState.target3DAngleFrom > -1 && GameState.target3DAngleTo > -1)
                {
                    if (GameState.stationTorusAngle >= GameState.target3DAngleFrom && GameState.stationTorusAngle <= GameState.target3DAngleTo)
                    {
                        GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                    }
                    else if (GameState.stationTorusAngle < GameState.target3DAngleFrom)
                    {
                        // Turning is done first and is gradual: from offset -195, climbing back to
                        // 15 takes 21 ticks of +10 before the angle starts moving up.
                        if (GameState.spaceStationWalkAngleOffset < 15)
                        {
                            GameState.spaceStationWalkAngleOffset += 10;
                        }
                        else
                        {
                            GameState.stationTorusAngle += 8;
                        }
                    }
                    else if (GameState.stationTorusAngle > GameState.target3DAngleTo)
                    {
                        if (GameState.spaceStationWalkAngleOffset > -195)
                        {
                            GameState.spaceStationWalkAngleOffset -= 10;
                        }
                        else
                        {
                            GameState.stationTorusAngle -= 8;
                        }
                    }
                }
                else if (GameState.spaceStationWalkAngleOffset < 15)
                {
                    GameState.spaceStationWalkAngleOffset += 10;
                }

                lastMoveTime = currentTime;
            }
        }

        /// <summary>
        /// Wraps the ring angle with ProgramUtil.WrapValue, points the camera along that angle plus
        /// the walk offset, and places it on a circle of radius 16 in the XZ plane around
        /// (STATION_WIDTH/2, STATION_WIDTH/2). At angle 0, X is the centre minus 16 and Z is the
        /// centre; at 90, X is the centre and Z is the centre plus 16.
        /// </summary>
        void UpdateCamera()
        {
            GameState.stationTorusAngle = ProgramUtil.WrapValue(GameState.stationTorusAngle);
            GameState.camera3dAngleY = GameState.stationTorusAngle + GameState.spaceStationWalkAngleOffset;
            
            double avatarTorusOffset = Constant.STATION_WIDTH / 2.0;
            double avatarStationCircumference = Constant.STATION_WIDTH / 2.0;
            double distance = 16; // distance from center to avatar

            GameState.camera3dX = avatarTorusOffset + distance * -Math.Cos(GameState.stationTorusAngle * Constant.TO_RADIANS);
            GameState.camera3dZ = avatarStationCircumference + distance * Math.Sin(GameState.stationTorusAngle * Constant.TO_RADIANS);
        }

        /// <summary>
        /// The typing guard repeats the one inside HandleShop, but it also blocks L. Shop keys are
        /// processed before L, so both can act in the same frame.
        /// </summary>
        void HandleAddonShop(Entity entity)
        { 
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }

            HandleShop(entity);

            if (input.lKey)
            {
                EnterPromenade();
            }
        }

        /// <summary>
        /// menuChoice is reset to 0 because it indexes currentMenu. The next menu, which may be
        /// shorter, then starts at a valid row. currentMenu itself is left as is.
        /// </summary>
        void EnterPromenade()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_PROMENADE;
        }

        /// <summary>
        /// Left and right move through pages bounded by the row count of the language's database
        /// table; pirate ports use a separate table. With 5 rows, the pages run 0 to 4, and
        /// pressing past either end does nothing. The fade is refreshed only when the page actually
        /// changes.
        /// </summary>
        void HandleDatabase()
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                UpdateCamera();
                return;
            }
            
            if (input.leftKey)
            {
                if (GameState.databasePage > 0)
                {
                    GameState.databasePage--;
                    Graphics2D.RefreshDatabaseFade();
                }
            }
            else if (input.rightKey)
            {
                string[,] database = isPiratePort ? ProgramState.language.pirateDatabase : ProgramState.language.database;
                
                if (GameState.databasePage < database.GetLength(0) - 1)
                {
                    GameState.databasePage++;
                    Graphics2D.RefreshDatabaseFade();
                }
            }
            else if (input.lKey)
            {
                EnterPromenade();
                
                // Leaving a pirate-port database at story point 7 sends the energy-signature
                // transmission from the grog system and advances the story to 8. Because the point
                // then differs from 7, this happens once.
                if (isPiratePort && GameState.storyPoint == 7)
                {
                    GameUtil.SendTransmission(Constant.DRIFTER, GameState.grogSystem, ProgramState.language.GetText("grogEnergySignature"));
                    GameState.storyPoint = 8;
                }
            }
            
            UpdateCamera();
        }

        /// <summary>
        /// With no open conversation, A, T, P and O each beep and start an activity, and L returns
        /// to the promenade. HandleShop still runs in the same frame, but it returns as soon as a
        /// conversation exists, so shop keys are ignored after T or O.
        /// </summary>
        void HandleBar(Entity entity)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            if (GameState.conversation == null)
            {
                if (input.aKey)
                {
                    beeper.BeepMessage();
                    EnterArcadeCabinet();
                }
                else if (input.tKey)
                {
                    beeper.BeepMessage();
                    Converse();
                }
                else if (input.pKey)
                {
                    beeper.BeepMessage();
                    // Spacejack is reset on every entry, so each visit starts a fresh game.
                    MiniGameUtil.ResetSpacejack();
                    GameState.room = Constant.ROOM_EXT_ASTEROID;
                }
                else if (input.oKey)
                {
                    beeper.BeepMessage();
                    ProposeJob(entity);
                }
                else if (input.lKey)
                {
                    EnterPromenade();
                }

                HandleShop(entity);
            }
            else
            {
                HandleConversation(entity);
            }
        }

        /// <summary>
        /// Which cabinet runs depends on the station index mod 3: 0 opens the rock game, and 1
        /// resets and opens the maze. A remainder of 2, for example inEntity 5, leaves the player
        /// in the bar.
        /// </summary>
        void EnterArcadeCabinet()
        {
            if (GameState.inEntity % 3 == 0)
            {
                GameState.room = Constant.ROOM_EXT_ROCKS;
            }
            else if (GameState.inEntity % 3 == 1)
            {
                GameState.room = Constant.ROOM_EXT_MAZE;
                MiniGameUtil.ResetMazeBase();
            }
        }

        /// <summary>
        /// talk is drawn from 0 to NUMBER_OF_CONVERSATIONS-1. A draw of 0 forces a reptoid patron
        /// and never recruits. Any other draw has a 1 in 5 chance (random.Next(5) == 0) of becoming
        /// a recruit offer; otherwise a patron line is shown.
        /// </summary>
        void Converse()
        {
            int talk = random.Next(Constant.NUMBER_OF_CONVERSATIONS);
            byte species = (byte) random.Next(0, Constant.NUMBER_OF_SPECIES);
            if (talk == 0)
            {
                species = Constant.REPTOID;
            }
                
            if (talk != 0 && random.Next(5) == 0)
            {
                // Recruit
                switch (random.Next(3))
                {
                    case 0:
                        GameState.conversationRecruitSpecies = Constant.HUMAN;
                        break;
                    case 1:
                        GameState.conversationRecruitSpecies = Constant.HUMANOID;
                        break;
                    case 2:
                        GameState.conversationRecruitSpecies = Constant.REPTOID;
                        break;
                }
                
                // Pirate ports offer only the two pirate-side jobs. Other stations pick from seven
                // jobs with equal chance.
                if (isPiratePort)
                {
                    switch (random.Next(2))
                    {
                        case 0:
                            GameState.conversationRecruitPosition = Constant.JOB_PIRATE;
                            break;
                        case 1:
                            GameState.conversationRecruitPosition = Constant.JOB_BOUNTY_HUNTER;
                            break;
                    }
                }
                else
                {
                    switch (random.Next(7))
                    {
                        case 0:
                            GameState.conversationRecruitPosition = Constant.JOB_NAVIGATOR;
                            break;
                        case 1:
                            GameState.conversationRecruitPosition = Constant.JOB_BROKER;
                            break;
                        case 2:
                            GameState.conversationRecruitPosition = Constant.JOB_INSPECTOR;
                            break;
                        case 3:
                            GameState.conversationRecruitPosition = Constant.JOB_MERCHANT;
                            break;
                        case 4:
                            GameState.conversationRecruitPosition = Constant.JOB_MECHANIC;
                            break;
                        case 5:
                            GameState.conversationRecruitPosition = Constant.JOB_MERCENARY;
                            break;
                        case 6:
                            GameState.conversationRecruitPosition = Constant.JOB_NINJA;
                            break;
                    }
                }
                // A recruit offer gets a face from GetRandomFrame for the chosen species, and its
                // text names the crew member. The flag set below is what lets HandleConversation
                // accept E.
                GameState.conversation = new Transmission(GameUtil.GetRandomFrame(GameState.conversationRecruitSpecies), -1, -1, -1, -1, ProgramState.language.GetText("recruitConversation", LanguageUtil.GetCrewName(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition)));
                GameState.conversationCanBeRecruited = true;
            }
            else
            {
                // The text key is built from the draw, so talk 3 reads "patronConversation3". The
                // randomly drawn species is passed as the frame.
                GameState.conversation = new Transmission(species, -1, -1, -1, -1, ProgramState.language.GetText("patronConversation" + talk));
                GameState.conversationCanBeRecruited = false;
            }
        }

        /// <summary>
        /// The job is deterministic despite the variable name: the row is (inSystem + inEntity +
        /// entity.varC) mod the number of WORK_OPTIONS rows. For example, 2 + 3 + 1 = 6 with 10
        /// rows gives row 6. Completing a job increments varC, so the next offer at that station
        /// moves to the next row.
        /// </summary>
        void ProposeJob(Entity entity)
        {
            int randomOption = (GameState.inSystem + GameState.inEntity + entity.varC) % Constant.WORK_OPTIONS.GetLength(0);
            
            // The row columns are read in this order: resource tile, amount needed, person
            // species, reward, indicator. HandleJobConversation reads the same columns through
            // jobIndex.
            byte resource = (byte) Constant.WORK_OPTIONS[randomOption, 0];
            short resourceAmount = Constant.WORK_OPTIONS[randomOption, 1];
            byte person = (byte) Constant.WORK_OPTIONS[randomOption, 2];
            short reward = Constant.WORK_OPTIONS[randomOption, 3];
            byte indicator = (byte) Constant.WORK_OPTIONS[randomOption, 4];
            
            byte randomFrame = GameUtil.GetRandomFrame(person);
            string indicatorText;
            // Any indicator value that is not science or tourism uses the production text.
            switch (indicator)
            {
                case Constant.INDICATOR_SCIENCE:
                    indicatorText = ProgramState.language.GetText("workScience");
                    break;
                
                case Constant.INDICATOR_TOURISM:
                    indicatorText = ProgramState.language.GetText("workTourism");
                    break;
                
                case Constant.INDICATOR_PRODUCTION:
                default:
                    indicatorText = ProgramState.language.GetText("workProduction");
                    break;
            }

            // The localized template's {amount}, {resource} and {reward} placeholders are filled
            // with the row's values.
            string texts = indicatorText.Replace("{amount}", resourceAmount+"").Replace("{resource}", ProgramState.language.GetTileName(resource)).Replace("{reward}", reward+"");
            // A non-negative jobIndex is what marks this conversation as a job offer in
            // HandleConversation.
            GameState.jobIndex = randomOption;
            GameState.conversation = new Transmission(randomFrame, -1, -1, -1, -1, texts);
            GameState.conversationCanBeRecruited = false;
        }

        /// <summary>
        /// Job hand-in is checked first, then recruitment by E, then closing by L. L always clears
        /// jobIndex and the conversation, so an unfinished job offer is dropped on leaving.
        /// </summary>
        private void HandleConversation(Entity entity)
        {
            if (GameState.jobIndex > -1)
            {
                HandleJobConversation(entity);
            }
            
            if (GameState.conversationCanBeRecruited && input.eKey)
            {
                // AddCrew reports whether the crew had room. On failure, the crew-full warning is
                // shown. Either way, the conversation closes.
                if (GameUtil.AddCrew(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition))
                {
                    beeper.BeepAcknowledge();
                }
                else
                {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("crewFull"));
                    beeper.BeepError();
                }
                GameState.conversation = null;
            }

            if (input.lKey)
            {
                beeper.BeepMessage();
                GameState.jobIndex = -1;
                GameState.conversation = null;
            }
        }
        
        /// <summary>
        /// H hands in only when the inventory holds at least the row's amount; a partial amount is
        /// never taken. On success, the goods are removed, the row's reward is paid, the station's
        /// rating for the row's indicator is raised by INDICATOR_PERSON_BONUS, varC advances, and
        /// the conversation closes. On failure, the offer stays open with a warning.
        /// </summary>
        void HandleJobConversation(Entity entity)
        {
            if (input.hKey)
            {
                byte tile = (byte) Constant.WORK_OPTIONS[GameState.jobIndex, 0];
                short amountNeeded = Constant.WORK_OPTIONS[GameState.jobIndex, 1];
                if (InventoryUtil.GetAmount(GameState.inventory, tile) >= amountNeeded)
                {
                    beeper.BeepAcknowledge();
                    InventoryUtil.Take(GameState.inventory, tile, amountNeeded);
                    GameState.chits += Constant.WORK_OPTIONS[GameState.jobIndex, 3];
                    
                    byte indicator = (byte) Constant.WORK_OPTIONS[GameState.jobIndex, 4];
                    GameUtil.ModifyEntityRating(entity, indicator, Constant.INDICATOR_PERSON_BONUS);
                    entity.varC++;

                    ProgramUtil.SetMessage(ProgramState.language.GetText("gained", Constant.WORK_OPTIONS[GameState.jobIndex, 3]));
                    GameState.jobIndex = -1;
                    GameState.conversation = null;
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("cannotHandIn"));
                }
            }
        }

        void HandlePartsShop(Entity entity)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            HandleShop(entity);

            if (input.lKey)
            {
                EnterPromenade();
            }
        }

        void HandleScrapYard(Entity entity)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            HandleShop(entity);

            if (input.lKey)
            {
                EnterPromenade();
            }
        }

        void HandlePirateShop(Entity entity)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            HandleShop(entity);

            if (input.lKey)
            {
                EnterPromenade();
            }
        }

        void HandleBank(Entity entity)
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            if (input.wKey)
            {
                if (GameState.bankChits >= GameState.bankTransactionSize)
                {
                    GameState.bankChits -= GameState.bankTransactionSize;
                    GameState.chits += GameState.bankTransactionSize;
                }
            }
            else if (input.dKey)
            {
                if (GameState.chits >= GameState.bankTransactionSize)
                {
                    GameState.bankChits += GameState.bankTransactionSize;
                    GameState.chits -= GameState.bankTransactionSize;
                }
            }
            else if (input.iKey)
            {
                IncreaseBankTransactionSize();
            }
            else if (input.eKey)
            {
                DecreaseBankTransactionSize();
            }
            else if (input.lKey)
            {
                EnterPromenade();
            }
        }

        /// <summary>
        /// The size steps through 1, 10, 100, 1000. At 1000 it stays; any other value is left
        /// unchanged.
        /// </summary>
        void IncreaseBankTransactionSize()
        {
            switch (GameState.bankTransactionSize)
            {
                case 1:
                    GameState.bankTransactionSize = 10;
                    break;
                    
                case 10:
                    GameState.bankTransactionSize = 100;
                    break;
                    
                case 100:
                    GameState.bankTransactionSize = 1000;
                    break;
            }
        }
        
        /// <summary>
        /// This mirrors IncreaseBankTransactionSize. 1 is the floor, and values outside the four
        /// steps are left unchanged.
        /// </summary>
        void DecreaseBankTransactionSize()
        {
            switch (GameState.bankTransactionSize)
            {
                case 10:
                    GameState.bankTransactionSize = 1;
                    break;
                    
                case 100:
                    GameState.bankTransactionSize = 10;
                    break;
                    
                case 1000:
                    GameState.bankTransactionSize = 100;
                    break;
            }
        }
        
        void HandleShop(Entity entity)
        {
            if (ProgramState.typing || GameState.currentMenu == null || GameState.conversation != null)
            {
                // Still typing, no menu or in a conversation, so disallow shop input
                return;
            }
            
            if (input.GetAnyKey())
            {
                GameState.showInfoForTile = -1;
            }
            
            if (input.upKey || input.wKey)
            {
                MoveShopChoiceUp();
            }
            else if (input.downKey || input.sKey)
            {
                MoveShopChoiceDown();
            }
            else if (input.enterKey || input.spaceKey)
            {
                BuyFromShop(entity);
            }
            else if (input.backSpaceKey)
            {
                SellToShop(entity);
            }
            else if (input.iKey)
            {
                GameState.showInfoForTile = (short)GameState.currentMenu[GameState.menuChoice].ItemId;
            }
        }

        /// <summary>
        /// Moving up from the first row wraps to the last. With 5 rows, choice 0 becomes 4. Since
        /// menuChoice is a byte, &lt;= 0 only matches 0.
        /// </summary>
        void MoveShopChoiceUp()
        {
            if (GameState.menuChoice <= 0)
            {
                GameState.menuChoice = (byte) (GameState.currentMenu.GetLength(0) - 1);
            }
            else
            {
                GameState.menuChoice = (byte) (GameState.menuChoice - 1);
            }
        }

        /// <summary>
        /// Moving down from the last row wraps to 0. With 5 rows, choice 4 becomes 0.
        /// </summary>
        void MoveShopChoiceDown()
        {
            if (GameState.menuChoice >= GameState.currentMenu.GetLength(0) - 1)
            {
                GameState.menuChoice = 0;
            }
            else
            {
                GameState.menuChoice = (byte) (GameState.menuChoice + 1);
            }
        }

        /// <summary>
        /// A negative BuyPrice means the item is not for sale. The price is adjusted for the
        /// station. The player is charged only if the item count rose after Give, so a Give that
        /// adds nothing costs nothing. In unlimited mode the purchase goes ahead even when chits
        /// are below cost, and the deduction still applies. Trades in the pirate shop also set a
        /// headline naming the station.
        /// </summary>
        void BuyFromShop(Entity entity)
        {
            if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1)
            {
                int cost = GameUtil.AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);

                if (GameState.chits >= cost || GameState.unlimitedMode)
                {
                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte) GameState.currentMenu[GameState.menuChoice].ItemId);
                    InventoryUtil.Give(GameState.inventory, (byte) GameState.currentMenu[GameState.menuChoice].ItemId);
                    if (InventoryUtil.GetAmount(GameState.inventory, (byte) GameState.currentMenu[GameState.menuChoice].ItemId) > amount)
                    {
                        GameState.chits -= cost;
                    }

                    if (GameState.room == Constant.ROOM_PIRATE_SHOP)
                    {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                    }
                }
                else
                {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("noFunds"));
                }
            }
            else
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontSell"));
            }
        }

        /// <summary>
        /// A negative SellPrice means the shop refuses the item. If the player does not hold the
        /// item, nothing happens and no warning is shown. Otherwise the station-adjusted price is
        /// added and the item is taken, and pirate-shop sales set the same headline as purchases.
        /// </summary>
        void SellToShop(Entity entity)
        {
            if (GameState.currentMenu[GameState.menuChoice].SellPrice > -1)
            {
                if (InventoryUtil.Contains(GameState.inventory, (byte) GameState.currentMenu[GameState.menuChoice].ItemId))
                {
                    GameState.chits += GameUtil.AdjustSellPrice(GameState.currentMenu[GameState.menuChoice].SellPrice, GameState.inEntity);
                    InventoryUtil.Take(GameState.inventory, (byte) GameState.currentMenu[GameState.menuChoice].ItemId);

                    if (GameState.room == Constant.ROOM_PIRATE_SHOP)
                    {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                    }
                }
            }
            else
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontBuy"));
            }
        }

        /// <summary>
        /// P pays whatever it can and then leaves the station through the same steps as ZoomOut,
        /// whether or not the fine reaches zero. L returns to the promenade without leaving.
        /// </summary>
        void HandleAdministration()
        {
            if (ProgramState.typing)
            {
                // Text is still being typed, so disallow user input
                return;
            }
            
            if (input.pKey)
            {
                PayFine();
                    
                GameState.room = Constant.ROOM_PROMENADE;
                GameState.target3DAngleFrom = GameState.target3DAngleTo = -1;
                GameUtil.Transition(GameState.location, 0);
            }
            if (input.lKey)
            {
                EnterPromenade();
            }
        }

        /// <summary>
        /// The fine is paid one chit at a time, first from chits on hand and then from the bank,
        /// until it reaches zero or both run out. For example, fine 30 with 10 chits and 50 in the
        /// bank leaves chits 0, bank 30 and fine 0. If the combined funds are not positive, a
        /// transmission is sent instead, from a sender chosen by the doggos flag, and the fine is
        /// unchanged.
        /// </summary>
        void PayFine()
        {
            if (GameState.chits + GameState.bankChits > 0)
            {
                // The loop bound is copied because GameState.fine shrinks inside the loop.
                // Comparing i against the live fine would stop halfway: with a fine of 10, only 5
                // would be paid.
                int capturedFine = GameState.fine;
                for (int i = 0; i < capturedFine; i++)
                {
                    if (GameState.chits <= 0)
                    {
                        break;
                    }

                    GameState.chits--;
                    GameState.fine--;
                }

                capturedFine = GameState.fine;
                for (int i = 0; i < capturedFine; i++)
                {
                    if (GameState.bankChits <= 0)
                    {
                        break;
                    }

                    GameState.bankChits--;
                    GameState.fine--;
                }
            }
            else
            {
                GameUtil.SendTransmission(GameState.doggos ? Constant.TALKING_GORAK : Constant.SAVIOUR, ProgramState.language.GetText("fineNotPaid"));
            }
        }
    }
}
