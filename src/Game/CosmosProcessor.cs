/*
 * Runs one frame of the star-map (overview) view. Process reads the clock and the current system,
 * then sends key input either to jump controls or to map panning, depending on
 * GameState.panningCosmos. It then re-reads the current system so that the system keys and the
 * movement timer act on any destination just chosen. A jump only changes GameState.inSystem and
 * spends petroop; the ship marker then moves one unit per update toward that system's coordinates,
 * and GameState.systemAvailable turns true again only on arrival. All state is shared through
 * GameState and ProgramState.
 */
using System;

namespace Game
{
    internal class CosmosProcessor
    {

        #region Fields

        /// <summary>
        /// Number of timer updates to skip between ship steps. It is reset to 3 after each step
        /// when shipComponents[0] is set; otherwise it stays at or below zero, so every update
        /// steps.
        /// </summary>
        private int moveTicks;
        /// <summary>
        /// Clock value, from ProgramUtil.GetMillis, of the last movement update. It is 0 after
        /// construction, so the first Process call runs an update.
        /// </summary>
        private long lastMovementUpdate;
        /// <summary>
        /// Used only by ZoomIn to pick the ship's entry angle into a system.
        /// </summary>
        private readonly Random random;
        private Beeper beeper;
        private Input input;

        #endregion

        #region Constructor Methods

        /// <summary>
        /// Keeps the shared Input, whose key flags are read each frame, and the Beeper used for all
        /// audible feedback.
        /// </summary>
        public CosmosProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;

            this.random = new Random();
        }

        #endregion

        #region "Update" Methods

        /// <summary>
        /// Called once per frame. Jumping and panning read the same direction keys, so only one of
        /// the two handlers runs in a frame.
        /// </summary>
        public void Process()
        {
            long currentTime;
            System inSystem;

            currentTime = ProgramUtil.GetMillis();

            inSystem = GameUtil.GetCurrentSystem();

            // P can switch panning on only from ProcessMovementControls, which requires the ship
            // to be parked and the action to be allowed. Switching panning off needs neither.
            if (!GameState.panningCosmos)
            {
                this.ProcessMovementControls(inSystem);

            }
            else
            {
                this.ProcessPanningControls();
            }

            // Fetched again because ProcessMovementControls may have just pointed
            // GameState.inSystem at a neighbour. Without this, flagging, zooming and the movement
            // timer would still act on the system being left.
            inSystem = GameUtil.GetCurrentSystem();
            this.ProcessSystemControls(inSystem);

            // The movement timer runs in both modes, so the ship keeps travelling while the map is
            // panned.
            this.ProcessMovementTimer(inSystem, currentTime);
        }

        /// <summary>
        /// Direction keys jump to the neighbouring system stored in n, s, w or e, and only while
        /// the ship sits on its current system. Each direction follows the same pattern. A missing
        /// neighbour beeps an error; an empty petroop store warns and beeps; otherwise the
        /// destination changes, systemAvailable drops and one petroop is spent.
        /// </summary>
        private void ProcessMovementControls(System inSystem)
        {
            if (GameState.perspective == Constant.PERSPECTIVE_OVERVIEW && !ProgramState.typing && GameState.systemAvailable)
            {
                if (ActionUtil.CanPerform(1))
                {
                    if (this.input.upKey || this.input.wKey)
                    {
                        // A negative index or an empty slot in GameState.systems counts as no
                        // neighbour and only beeps an error.
                        if (inSystem.n > -1 && GameState.systems[inSystem.n] != null)
                        {
                            if (GameState.petroop > 0)
                            {
                                this.beeper.BeepMessage();

                                // Only the destination index changes here; ProcessMovementTimer
                                // does the actual travel. Clearing systemAvailable blocks further
                                // jumps and zooming until the ship arrives.
                                GameState.inSystem = inSystem.n;
                                GameState.systemAvailable = false;

                                this.UsePetroop();
                            }
                            else
                            {
                                ProgramUtil.SetWarning(ProgramState.language.GetText("petroopEmpty"));
                                this.beeper.BeepError();
                            }
                        }
                        else
                        {
                            this.beeper.BeepError();
                        }
                    }
                    else if (this.input.downKey || this.input.sKey)
                    {
                        if (inSystem.s > -1 && GameState.systems[inSystem.s] != null)
                        {
                            if (GameState.petroop > 0)
                            {
                                this.beeper.BeepMessage();

                                GameState.inSystem = inSystem.s;
                                GameState.systemAvailable = false;

                                this.UsePetroop();
                            }
                            else
                            {
                                ProgramUtil.SetWarning(ProgramState.language.GetText("petroopEmpty"));
                                this.beeper.BeepError();
                            }
                        }
                        else
                        {
                            this.beeper.BeepError();
                        }
                    }
                    else if (this.input.leftKey || this.input.aKey)
                    {
                        if (inSystem.w > -1 && GameState.systems[inSystem.w] != null)
                        {
                            if (GameState.petroop > 0)
                            {
                                this.beeper.BeepMessage();

                                GameState.inSystem = inSystem.w;
                                GameState.systemAvailable = false;

                                this.UsePetroop();
                            }
                            else
                            {
                                ProgramUtil.SetWarning(ProgramState.language.GetText("petroopEmpty"));
                                this.beeper.BeepError();
                            }
                        }
                        else
                        {
                            this.beeper.BeepError();
                        }
                    }
                    else if (this.input.rightKey || this.input.dKey)
                    {
                        if (inSystem.e > -1 && GameState.systems[inSystem.e] != null)
                        {
                            if (GameState.petroop > 0)
                            {
                                this.beeper.BeepMessage();

                                GameState.inSystem = inSystem.e;
                                GameState.systemAvailable = false;

                                this.UsePetroop();
                            }
                            else
                            {
                                ProgramUtil.SetWarning(ProgramState.language.GetText("petroopEmpty"));
                                this.beeper.BeepError();
                            }
                        }
                        else
                        {
                            this.beeper.BeepError();
                        }
                    }
                    else if (this.input.pKey)
                    {
                        // Pan offsets are zeroed on every toggle, in both handlers, so each
                        // panning session starts from the centre.
                        GameState.cosmosPanX = GameState.cosmosPanZ = 0;
                        GameState.panningCosmos = !GameState.panningCosmos;
                    }
                }
                else
                {
                    // When the action is not allowed, only direction keys report it; P is silently
                    // ignored.
                    if (this.input.upKey || this.input.wKey || this.input.downKey || this.input.sKey || this.input.leftKey || this.input.aKey
                        || this.input.rightKey || this.input.dKey)
                    {
                        ActionUtil.FlagCannotPerform(this.beeper);
                    }
                }
            }
        }

        /// <summary>
        /// Shifts the view offset by one unit per call along the pressed axis, clamped to
        /// -240..240. For example, holding up from 0 reaches -240 after 240 calls and stays there.
        /// Unlike jumping, panning does not need systemAvailable.
        /// </summary>
        private void ProcessPanningControls()
        {
            if (GameState.perspective == Constant.PERSPECTIVE_OVERVIEW && !ProgramState.typing)
            {
                if (this.input.upKey || this.input.wKey)
                {
                    if (GameState.cosmosPanZ > -240)
                    {
                        GameState.cosmosPanZ--;
                    }
                }
                else if (this.input.downKey || this.input.sKey)
                {
                    if (GameState.cosmosPanZ < +240)
                    {
                        GameState.cosmosPanZ++;
                    }
                }
                else if (this.input.leftKey || this.input.aKey)
                {
                    if (GameState.cosmosPanX > -240)
                    {
                        GameState.cosmosPanX--;
                    }
                }
                else if (this.input.rightKey || this.input.dKey)
                {
                    if (GameState.cosmosPanX < +240)
                    {
                        GameState.cosmosPanX++;
                    }
                }
                else if (this.input.pKey)
                {
                    GameState.cosmosPanX = GameState.cosmosPanZ = 0;
                    GameState.panningCosmos = !GameState.panningCosmos;
                }
            }
        }

        private void ProcessSystemControls(System inSystem)
        {
            if (GameState.perspective == Constant.PERSPECTIVE_OVERVIEW && !ProgramState.keyLock)
            {
                if (this.input.iKey && GameState.systemAvailable)
                {
                    this.beeper.BeepAcknowledge();

                    this.ZoomIn(inSystem);
                }
                else if (this.input.fKey && GameState.systemAvailable)
                {
                    this.beeper.BeepAcknowledge();

                    GameUtil.FlagSystem(inSystem);
                }
                else if (this.input.hKey && inSystem.type == 3 && AttributeUtil.Contains(GameState.addons, 2))
                {
                    int currentSystem = GameState.inSystem;

                    // The jump fails when no wormhole target is found or the target is the system
                    // the ship is already in. The target is then reset to -1 so no jump stays
                    // pending.
                    if (!GameUtil.TargetNextWormhole() || GameState.wormholeTargetSystem == currentSystem)
                    {
                        this.beeper.BeepError();

                        ProgramUtil.SetMessage(ProgramState.language.GetText("wormholedFail"));

                        GameState.wormholeTargetSystem = -1;
                    }
                    else
                    {
                        this.beeper.BeepAcknowledge();

                        // From the star map the wormhole jump is immediate, with no animation.
                        GameState.inSystem = GameState.wormholeTargetSystem;
                        inSystem = GameUtil.GetCurrentSystem();

                        ProgramUtil.SetMessage(ProgramState.language.GetText("wormholed", inSystem.name));

                        GameState.centreScale = 1.0f;

                        GameState.targetEntity = -1;
                        GameState.inEntity = -1;

                        GameState.wormholeTargetSystem = -1;

                        // Placing the marker exactly on the new system leaves no distance, so
                        // ProcessMovementTimer sets systemAvailable on its next update.
                        GameState.cosmosPosX = inSystem.x;
                        GameState.cosmosPosZ = inSystem.z;
                    }
                }
            }
        }

        /// <summary>
        /// Switches into the system view with nothing selected. The ship starts 128 units from the
        /// centre at a random multiple of 45 degrees. For example, angle 90 gives x = (int)(128 *
        /// 1) = 128 and z = (int)(128 * ~0) = 0, and angle 45 gives 90 on both axes.
        /// </summary>
        private void ZoomIn(System inSystem)
        {
            SpaceDrawUtil.ClearCircleBuffer();

            GameState.targetEntity = -1;
            GameState.inEntity = -1;

            GameUtil.Transition(1, GameState.perspective);

            GameState.centreScale = 1.0f;

            GameState.wormholeTargetSystem = -1; 

            // Next(8) gives 0..7, so the angle is one of 0, 45, ..., 315.
            int angle = this.random.Next(8) * 45;

            GameState.systemPosX = (int)(128 * Math.Sin(angle * Constant.DEGREES_TO_RADIANS));
            GameState.systemPosZ = (int)(128 * Math.Cos(angle * Constant.DEGREES_TO_RADIANS));

            // The visited flag is set below, so the welcome transmissions and the visit counter
            // fire only on the first entry into each system.
            if (!inSystem.visited)
            {
                if (GameState.inSystem == GameState.lintorianSystem)
                {
                    GameUtil.SendTransmission(12, GameState.inSystem,
                        ProgramState.language.GetText("lintorianWelcome")
                    );
                }

                if (GameState.inSystem == GameState.beeboopSystem)
                {
                    GameUtil.SendTransmission(5, GameState.inSystem,
                        ProgramState.language.GetText(GameState.doggos ? "beeboopWelcomeDoggo" : "beeboopWelcomeCatto")
                    );
                }

                if (GameState.inSystem == GameState.grogSystem)
                {
                    GameUtil.SendTransmission(24, GameState.inSystem,
                        ProgramState.language.GetText("grogWelcome")
                    );
                }

                inSystem.visited = true;

                GameState.visitedSystems++;

                // Equality rather than >= sets the headline only on the visit that brings the
                // count to exactly 64.
                if (GameState.visitedSystems == 64)
                {
                    GameState.headline = ProgramState.language.GetText("eventGrogReveal");
                }
            }
        }

        /// <summary>
        /// Moves the map position one unit per update toward the current system, along the axis
        /// with the larger remaining distance; ties go to z. For example, from (0,0) to (3,1) it
        /// moves to (1,0), then (2,0), then the 1-to-1 tie moves z to (2,1), then x to (3,1).
        /// shipDirection records the step: 1 for +x, 3 for -x, 2 for +z, 0 for -z.
        /// </summary>
        private void ProcessMovementTimer(System inSystem, long currentTime)
        {
            // Updates run every 10 ms with addon 6, otherwise every 100 ms.
            int updateDelay = AttributeUtil.Contains(GameState.addons, 6) ? 10 : 100;

            if (currentTime >= this.lastMovementUpdate + updateDelay)
            {
                // With no systems loaded nothing moves, and a system can never be entered.
                if (GameState.systems.Length > 0)
                {
                    if (this.moveTicks <= 0)
                    {
                        int xDifference = Math.Abs(GameState.cosmosPosX - inSystem.x);
                        int zDifference = Math.Abs(GameState.cosmosPosZ - inSystem.z);

                        if (xDifference > zDifference)
                        {
                            if (GameState.cosmosPosX < inSystem.x)
                            {
                                GameState.cosmosPosX++;

                                GameState.shipDirection = 1;
                            }
                            else if (GameState.cosmosPosX > inSystem.x)
                            {
                                GameState.cosmosPosX--;

                                GameState.shipDirection = 3;
                            }
                        }
                        else
                        {
                            if (GameState.cosmosPosZ < inSystem.z)
                            {
                                GameState.cosmosPosZ++;

                                GameState.shipDirection = 2;
                            }
                            else if (GameState.cosmosPosZ > inSystem.z)
                            {
                                GameState.cosmosPosZ--;

                                GameState.shipDirection = 0;
                            }
                        }

                        // With shipComponents[0], the next three updates only count down, so a
                        // step happens every fourth update (every 400 ms at the 100 ms delay).
                        if (GameState.shipComponents[0])
                        {
                            this.moveTicks = 3;
                        }
                    }
                    else 
                    { 
                        this.moveTicks--; 
                    }

                    // Rechecked on every update, including skipped ones, so arrival is detected as
                    // soon as the positions match.
                    GameState.systemAvailable = GameState.cosmosPosX == inSystem.x && GameState.cosmosPosZ == inSystem.z;
                }
                else
                {
                    GameState.systemAvailable = false;
                }

                // Stamped with this update's time rather than the scheduled time, so a late frame
                // pushes later updates back.
                this.lastMovementUpdate = currentTime;
            }
        }

        /// <summary>
        /// Callers check petroop &gt; 0 first. The low-fuel warning appears only when exactly one
        /// unit remains after spending.
        /// </summary>
        private void UsePetroop()
        {
            GameState.petroop--;

            if (GameState.petroop == 1)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("lowPetroop"));
            }
        }
        #endregion
    }
}
