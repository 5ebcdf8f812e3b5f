/*
 * Runs one frame of the in-system view. Process reads the clock, the current system and its orbit
 * size, applies key input, then runs five timers, each with its own last-run field and interval:
 * player movement 30 ms (10 ms with addon 9), entity movement 30 ms, orbit 50 ms, system 1000 ms
 * and particles 10 ms. Keys only set targets and flags in GameState; the timers turn these into
 * motion one unit per update. A wormhole jump is started by the H key but finished by the player
 * movement timer once its zoom animation completes.
 */
using System;

using static System.MathF;

namespace Game
{
    internal class SystemProcessor
    {
        #region Fields

        /// <summary>
        /// Step countdown shared by the approach, circling and free-orbit paths of
        /// ProcessPlayerMovementTimer.
        /// </summary>
        private int moveTicks;
        /// <summary>
        /// Radius of the orbit around the system centre, used when no entity is targeted. It is
        /// refreshed on every Process call.
        /// </summary>
        private int systemOrbitSize;

        /// <summary>
        /// Last-run times of the five timers. Each starts at 0, so every timer runs on the first
        /// call.
        /// </summary>
        private long lastPlayerMovementUpdate;
        private long lastEntityMovementUpdate;
        private long lastSystemUpdate;
        private long lastOrbitUpdate;
        private long lastParticlesUpdate;
        /// <summary>
        /// Drives exhaust chances, ship retargeting and particle spawning.
        /// </summary>
        private readonly Random random;

        private Beeper beeper;
        private Input input;

        #endregion

        #region Constructor Methods

        public SystemProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;

            this.random = new Random();
        }

        #endregion

        #region "Update" Methods

        public void Process()
        {
            long currentTime;
            System inSystem;

            // One clock reading is shared by all five timers, so they all compare against the same
            // moment in this frame.
            currentTime = ProgramUtil.GetMillis(); 

            // Get the current system.
            inSystem = GameUtil.GetCurrentSystem();
            // Read before the timers because the free-orbit path sizes its ellipse from it.
            this.systemOrbitSize = GameUtil.GetSystemOrbitSize(inSystem.type);

            // Process key controls.
            this.ProcessControls(inSystem);

            // Process timers.
            this.ProcessPlayerMovementTimer(inSystem, currentTime);
            // The player timer may switch GameState.inSystem at the end of a wormhole jump. The
            // timers below still receive the inSystem fetched above, so they act on the previous
            // system for that one frame.
            this.ProcessEntityMovementTimer(inSystem, currentTime);
            this.ProcessOrbitTimer(currentTime);
            this.ProcessSystemTimer(inSystem, currentTime);
            this.ProcessParticlesTimer(inSystem, currentTime);
        }

        private void ProcessControls(System inSystem)
        {
            if (GameState.perspective == Constant.PERSPECTIVE_OVERVIEW)
            {
                if (!ProgramState.typing)
                {
                    if (this.input.upKey || this.input.wKey)
                    {
                        this.beeper.BeepMessage();

                        // Moving up from index 0, or from -1 when nothing is targeted, wraps to
                        // the last entity. With 3 entities, 0 becomes 2.
                        if (GameState.targetEntity > 0)
                        {
                            GameState.targetEntity--;
                        }
                        else
                        {
                            GameState.targetEntity = inSystem.entities.Length - 1;
                        }
                    }
                    else if (this.input.downKey || this.input.sKey)
                    {
                        this.beeper.BeepMessage();

                        // Moving down past the last entity wraps to 0, and from -1 it also goes to
                        // 0.
                        if (GameState.targetEntity < inSystem.entities.Length - 1)
                        {
                            GameState.targetEntity++;
                        }
                        else
                        {
                            GameState.targetEntity = 0;
                        }
                    }
                }

                if (!ProgramState.keyLock)
                {
                    if (this.input.fKey)
                    {
                        // A target of -1 means nothing is selected, so F does nothing.
                        if (GameState.targetEntity > -1)
                        {
                            this.beeper.BeepAcknowledge();

                            GameUtil.FlagEntity(inSystem.entities[GameState.targetEntity]);
                        }   
                    }
                    else if (this.input.gKey || this.input.spaceKey)
                    {
                        // When the action is not allowed, G and Space leave the current selection
                        // untouched and report it instead.
                        if (ActionUtil.CanPerform(2))
                        {
                            this.beeper.BeepAcknowledge();

                            // The target is copied even when it is -1, which drops any entity the
                            // ship was committed to.
                            GameState.inEntity = GameState.targetEntity;

                            if (GameState.inEntity > -1)
                            {
                                Entity selectedEntity = inSystem.entities[GameState.inEntity];

                                if (selectedEntity != null)
                                {
                                    // Seeds orbitAngle from the ship's current offset to the
                                    // entity, using ProgramUtil.ATanFull and WrapValue. This
                                    // replaces whatever angle the previous orbit had.
                                    GameState.orbitAngle = ProgramUtil.WrapValue(360 - (int)ProgramUtil.ATanFull(GameState.systemPosX - selectedEntity.x, selectedEntity.z - GameState.systemPosZ));
                                }
                            }
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(this.beeper);
                        }
                    }
                    else if (this.input.oKey && GameState.transmissions.Count > 0)
                    {
                        // O is reached only while at least one transmission exists. It is ignored
                        // while a transition is running (stage not 0), so repeated presses start
                        // no second zoom-out.
                        if (ProgramState.transitionStage == 0)
                        {
                            this.beeper.BeepMessage();

                            this.ZoomOut(inSystem);
                        }
                    }
                    else if (this.input.iKey)
                    {
                        // bodyAvailable comes from the proximity box in
                        // ProcessPlayerMovementTimer, so landing needs the ship close to the
                        // current entity.
                        if (GameState.bodyAvailable)
                        {
                            this.beeper.BeepAcknowledge();

                            this.ZoomIn(inSystem);
                        }
                    }

                    // This is a separate if, not part of the chain above, so H is handled even in
                    // a call that also handled F, G, O or I.
                    if (this.input.hKey && inSystem.type == 3 && AttributeUtil.Contains(GameState.addons, 2))
                    {
                        int currentSystem = GameState.inSystem;

                        // Failure clears the target. On success only the beep happens here: the
                        // non-negative wormholeTargetSystem makes ProcessPlayerMovementTimer run
                        // the zoom animation and switch systems.
                        if (!GameUtil.TargetNextWormhole() || GameState.wormholeTargetSystem == currentSystem)
                        {
                            this.beeper.BeepError();

                            ProgramUtil.SetMessage(ProgramState.language.GetText("wormholedFail"));

                            GameState.wormholeTargetSystem = -1;
                        }
                        else
                        {
                            this.beeper.BeepAcknowledge();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the system for the star map. The star-map position is set to this system's
        /// coordinates, so CosmosProcessor finds the ship already parked there. Gravity particles
        /// are stopped by zeroing their ticks, because ProcessGravityParticles skips any particle
        /// with no ticks left.
        /// </summary>
        private void ZoomOut(System inSystem)
        {
            ParticleUtil.ClearParticles();

            GameUtil.Transition(0, GameState.perspective);

            SpaceDrawUtil.ClearCircleBuffer();

            GameState.targetEntity = -1;
            GameState.inEntity = -1;

            GameState.cosmosPosX = inSystem.x;
            GameState.cosmosPosZ = inSystem.z;

            foreach (var gravityParticle in GameState.gravityParticles)
            {
                if (gravityParticle != null)
                {
                    gravityParticle.ticks = 0;
                }
            }

            // The fuel-usage transmission is sent only while no system has been visited yet.
            if (GameState.visitedSystems == 0)
            {
                GameUtil.SendTransmission(
                    (byte)(GameState.doggos ? 27 : 0),
                    ProgramState.language.GetText("petroopUsage", ProgramState.language.GetTileName(Constant.TILE_FUEL))
                );
            }
        }

        /// <summary>
        /// Lands on the current entity. Ships and the material, whale, worm, heart and husk types
        /// all make the same Transition(GameState.location, 1, 13) call and leave the body position
        /// alone. Every other type is entered as a body, starting at the position the player last
        /// had on it.
        /// </summary>
        private void ZoomIn(System inSystem)
        {
            Transmission currentTransmission = GameUtil.GetCurrentTransmission();
            Entity entity = GameUtil.GetCurrentEntity(inSystem);

            if (entity != null)
            {
                switch (entity.type)
                {
                    case Constant.ENTITY_TYPE_SHIP:
                        GameUtil.Transition(GameState.location, 1, 13);
                        break;
                    case Constant.ENTITY_TYPE_MATERIAL:
                    case Constant.ENTITY_TYPE_WHALE:
                    case Constant.ENTITY_TYPE_WORM:
                    case Constant.ENTITY_TYPE_HEART:
                    case Constant.ENTITY_TYPE_HUSK:
                        GameUtil.Transition(GameState.location, 1, 13);

                        // For the non-ship types in this group, static is sent only when a
                        // transmission is current and belongs to a different system or entity.
                        // With no current transmission, nothing is sent.
                        if (currentTransmission != null)
                        {
                            if (currentTransmission.systemIndex != GameState.inSystem || currentTransmission.entityIndex != GameState.inEntity)
                            {
                                GameUtil.SendTransmission(
                                    24, GameState.inSystem, GameState.inEntity,
                                    ProgramState.language.GetText("static")
                                );
                            }
                        }
                        break;
                    default:
                        // Particles are cleared before entering the body so the system's exhaust
                        // and gravity particles do not carry over.
                        ParticleUtil.ClearParticles();

                        GameUtil.Transition(Constant.LOCATION_BODY, GameState.perspective);

                        // Restores where the player last stood on this body and centres the camera
                        // there.
                        GameState.bodyPosX = entity.lastPlayerX;
                        GameState.bodyPosZ = entity.lastPlayerZ;

                        GameState.camPosX = GameState.bodyPosX;
                        GameState.camPosZ = GameState.bodyPosZ;

                        GameState.lastSystem = GameState.inSystem;
                        GameState.lastEntity = GameState.inEntity;

                        // Landing on either of the two named bodies while at
                        // STORY_GROG_SEARCHING_FOR_HOME sends the transmission and moves
                        // storyPoint to 9. After that the check no longer matches, so the message
                        // is sent once.
                        if (GameState.storyPoint == Constant.STORY_GROG_SEARCHING_FOR_HOME)
                        {
                            if (entity.name.Equals("Grog α") || entity.name.Equals("Grog ß"))
                            {
                                GameUtil.SendTransmission(
                                    (byte)(GameState.doggos ? 27 : 0),
                                    ProgramState.language.GetText("grogEnergyFunnels")
                                );

                                GameState.storyPoint = 9;
                            }
                        }

                        if (!GameState.hasFoundSanctuary)
                        {
                            // Matches the localised rocks name followed by " X". hasFoundSanctuary
                            // makes this fire only once.
                            if (entity.type == Constant.ENTITY_TYPE_ROCKS && entity.name.Equals(ProgramState.language.GetText("rocks") + " X"))
                            {
                                GameUtil.SendTransmission(
                                    (byte)(GameState.doggos ? 27 : 0),
                                    ProgramState.language.GetText("rocksPattern")
                                );

                                GameState.hasFoundSanctuary = true;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sets bodyAvailable on every call, outside the timer. On its timer it steps the ship
        /// toward a targeted entity, around it, around the system centre, or toward the centre
        /// during a wormhole jump.
        /// </summary>
        private void ProcessPlayerMovementTimer(System inSystem, long currentTime)
        {
            if (inSystem.entities.Length > 0)
            {
                Entity targetEntity = GameUtil.GetCurrentEntity(inSystem);

                if (targetEntity == null)
                {
                    GameState.bodyAvailable = false;
                }
                else
                {
                    // The box is ±18 on x but ±9 on z, matching the doubled x scale of the orbits.
                    // For example, with the entity at (40,10), a ship at (55,18) is inside and one
                    // at (59,10) is outside.
                    if (GameState.systemPosX >= targetEntity.x - 18 && GameState.systemPosX <= targetEntity.x + 18
                        && GameState.systemPosZ >= targetEntity.z - 9 && GameState.systemPosZ <= targetEntity.z + 9
                    )
                    {
                        GameState.bodyAvailable = true;
                    }
                    else
                    {
                        GameState.bodyAvailable = false;
                    }
                }
            }
            else
            {
                GameState.bodyAvailable = false;
            }

            int updateDelay = AttributeUtil.Contains(GameState.addons, 9) ? 10 : 30;

            if (currentTime >= this.lastPlayerMovementUpdate + updateDelay)
            {
                // Ordinary movement pauses while a wormhole target is pending, so only the
                // centring below moves the ship.
                if (GameState.wormholeTargetSystem == -1)
                {
                    bool targetSelected;

                    if (inSystem.entities.Length > 0)
                    {
                        // Get the entity the ship is trying to orbit.
                        Entity targetEntity = GameUtil.GetCurrentEntity(inSystem);

                        if (targetEntity == null)
                        {
                            targetSelected = false;

                            // With no entity targeted, this branch only counts down and
                            // occasionally emits exhaust; the free-orbit block below does the
                            // moving.
                            if (this.moveTicks <= 0)
                            {
                                if (GameState.shipComponents[1])
                                {
                                    this.moveTicks = 3;

                                    if (this.random.Next(5) == 0)
                                    {
                                        // Each reset of moveTicks has a 1 in 5 chance of emitting
                                        // an extra ship particle at the ship.
                                        ParticleUtil.EmitShipParticle(
                                           8, GameState.systemPosX, GameState.systemPosZ, 500,
                                           8
                                        );
                                    }
                                }
                            }
                            else
                            {
                                this.moveTicks--;
                            }
                        }
                        else
                        {
                            targetSelected = true;

                            int orbitSize = GameUtil.GetOrbitSize(targetEntity.type);

                            // Approach phase: one unit per axis until the ship is within orbitSize
                            // * 2 on x and orbitSize on z of the entity. Inside that band this
                            // code leaves the ship where it is.
                            if (this.moveTicks <= 0)
                            {
                                if (GameState.systemPosX < targetEntity.x - (orbitSize * 2)) // times two for screen aspect.
                                {
                                    GameState.systemPosX++;
                                }
                                else if (GameState.systemPosX > targetEntity.x + (orbitSize * 2))
                                {
                                    GameState.systemPosX--;
                                }

                                if (GameState.systemPosZ < targetEntity.z - (orbitSize))
                                {
                                    GameState.systemPosZ++;
                                }
                                else if (GameState.systemPosZ > targetEntity.z + (orbitSize))
                                {
                                    GameState.systemPosZ--;
                                }

                                // With shipComponents[1], moveTicks goes to 3, so the next three
                                // updates only count down and the ship steps every fourth update.
                                // Without it, the ship steps on every update.
                                if (GameState.shipComponents[1])
                                {
                                    this.moveTicks = 3;

                                    if (this.random.Next(5) == 0)
                                    {
                                        ParticleUtil.EmitShipParticle(
                                            8, GameState.systemPosX, GameState.systemPosZ, 500,
                                            8
                                        );
                                    }
                                }
                            }
                            else
                            {
                                this.moveTicks--;
                            }

                            // Adding 15 before dividing by 30 rounds the bearing to the nearest
                            // 30-degree sector. For example, 44 gives 59 / 30 = 1 and 46 gives 61
                            // / 30 = 2.
                            GameState.shipDirection = (byte)(((int)ProgramUtil.ATanFull(GameState.systemPosX - targetEntity.x, targetEntity.z - GameState.systemPosZ) + 15) / 30);

                            if (GameState.systemPosX >= targetEntity.x - 18 && GameState.systemPosX <= targetEntity.x + 18
                                && GameState.systemPosZ >= targetEntity.z - 9 && GameState.systemPosZ <= targetEntity.z + 9
                            )
                            {
                                // Reaching the landing box marks the entity as visited.
                                targetEntity.visited = true;

                                if (!GameState.parkingOrbit)
                                {
                                    // Circling target: a point on an ellipse around the entity
                                    // with x radius orbitSize * 2 and z radius orbitSize, at
                                    // GameState.orbitAngle, which ProcessOrbitTimer keeps
                                    // advancing.
                                    int xOffset = (int)(Math.Cos(GameState.orbitAngle * Constant.DEGREES_TO_RADIANS) * orbitSize * 2);
                                    int zOffset = (int)(Math.Sin(GameState.orbitAngle * Constant.DEGREES_TO_RADIANS) * orbitSize);

                                    if (this.moveTicks <= 0)
                                    {
                                        if (GameState.systemPosX < targetEntity.x + xOffset)
                                        {
                                            GameState.systemPosX++;
                                        }
                                        else if (GameState.systemPosX > targetEntity.x + xOffset)
                                        {
                                            GameState.systemPosX--;
                                        }

                                        if (GameState.systemPosZ < targetEntity.z + zOffset)
                                        {
                                            GameState.systemPosZ++;
                                        }
                                        else if (GameState.systemPosZ > targetEntity.z + zOffset)
                                        {
                                            GameState.systemPosZ--;
                                        }
                                    }

                                    // Heading for the circling ship, taken from the bearing
                                    // shifted by 180 degrees and rounded to 30-degree sectors in
                                    // the same way.
                                    GameState.shipDirection = (byte)((ProgramUtil.WrapValue((int)ProgramUtil.ATanFull(GameState.systemPosX - targetEntity.x, targetEntity.z - GameState.systemPosZ) - 180) + 15) / 30);
                                }
                            }
                        }
                    }
                    else
                    {
                        targetSelected = false;
                    }

                    // Reached when no entity is targeted or the system has no entities.
                    if (!targetSelected)
                    {
                        // Plot the ship's location on the system's orbit.
                        int xOffset = (int)(Math.Cos(GameState.orbitAngle * Constant.DEGREES_TO_RADIANS) * this.systemOrbitSize * 2);
                        int zOffset = (int)(Math.Sin(GameState.orbitAngle * Constant.DEGREES_TO_RADIANS) * this.systemOrbitSize);

                        // The same ellipse shape, centred on the system origin and sized by
                        // systemOrbitSize. With systemOrbitSize 50 and orbitAngle 90, xOffset is 0
                        // and zOffset is 50, so the ship steps toward (0,50). Parking orbit holds
                        // it still.
                        if (!GameState.parkingOrbit && this.moveTicks <= 0)
                        {
                            if (GameState.systemPosX < xOffset)
                            {
                                GameState.systemPosX++;
                            }
                            else if (GameState.systemPosX > xOffset)
                            {
                                GameState.systemPosX--;
                            }

                            if (GameState.systemPosZ < zOffset)
                            {
                                GameState.systemPosZ++;
                            }
                            else if (GameState.systemPosZ > zOffset)
                            {
                                GameState.systemPosZ--;
                            }
                        }
                    }
                }
                
                // Wormhole animation. Each update moves the ship one unit per axis toward the
                // centre and grows centreScale by 0.1. Starting from 1.0, it takes about twenty
                // updates (about 0.6 s at 30 ms) to reach the switch below.
                if (GameState.wormholeTargetSystem > -1)
                {
                    if (GameState.centreScale < 3)
                    {
                        if (GameState.systemPosX < 0)
                        {
                            GameState.systemPosX++;
                        }
                        if (GameState.systemPosX > 0)
                        {
                            GameState.systemPosX--;
                        }

                        if (GameState.systemPosZ < 0)
                        {
                            GameState.systemPosZ++;
                        }
                        if (GameState.systemPosZ > 0)
                        {
                            GameState.systemPosZ--;
                        }

                        GameState.centreScale += 0.1f;
                    }
                    else
                    {
                        // The switch makes the new system current, resets selection and scale, and
                        // clears the pending target so this block stops. The reassigned inSystem
                        // is this method's parameter only.
                        GameState.inSystem = GameState.wormholeTargetSystem;
                        inSystem = GameUtil.GetCurrentSystem();

                        ProgramUtil.SetMessage(ProgramState.language.GetText("wormholed", inSystem.name));

                        GameState.centreScale = 1.0f;

                        GameState.targetEntity = -1;
                        GameState.inEntity = -1;

                        GameState.wormholeTargetSystem = -1;
                    }
                }

                this.lastPlayerMovementUpdate = currentTime;
            }
        }

        /// <summary>
        /// Every 30 ms, moves entities and spawns ambient particles. Ships chase other entities;
        /// every other entity is placed on its ellipse from angle and distance, which
        /// ProcessSystemTimer advances.
        /// </summary>
        private void ProcessEntityMovementTimer(System inSystem, long currentTime)
        {
            if (currentTime >= this.lastEntityMovementUpdate + 30)
            {
                if (GameState.wormholeTargetSystem == -1 && inSystem.entities.Length > 0)
                {
                    // Tracks the entity's own array position so a ship cannot choose itself as a
                    // target.
                    int index = 0;

                    foreach (Entity entity in inSystem.entities)
                    {
                        if (entity != null)
                        {
                            if (entity.type == Constant.ENTITY_TYPE_SHIP)
                            {
                                if (entity.target == null)
                                {
                                    // Each update has a 1 in 1000 chance to draw a random entity.
                                    // Only indexes below the last are accepted, and not the ship's
                                    // own index or an empty slot; otherwise the ship stays idle
                                    // until a later draw.
                                    if (this.random.Next(1000) == 0)
                                    {
                                        int randomIndex = this.random.Next(inSystem.entities.Length);

                                        if (randomIndex < inSystem.entities.Length - 1 && randomIndex != index && inSystem.entities[randomIndex] != null)
                                        {
                                            entity.target = inSystem.entities[randomIndex];
                                        }
                                    }
                                }
                                else
                                {
                                    // Moves one unit per axis until within the target's orbit size
                                    // on each axis. Unlike the player's approach, x is not doubled
                                    // here.
                                    if (entity.x < entity.target.x - GameUtil.GetOrbitSize(entity.target.type))
                                    {
                                        entity.x++;
                                    }
                                    else if (entity.x > entity.target.x + GameUtil.GetOrbitSize(entity.target.type))
                                    {
                                        entity.x--;
                                    }

                                    if (entity.z < entity.target.z - GameUtil.GetOrbitSize(entity.target.type))
                                    {
                                        entity.z++;
                                    }
                                    else if (entity.z > entity.target.z + GameUtil.GetOrbitSize(entity.target.type))
                                    {
                                        entity.z--;
                                    }

                                    // Once within ±9 of the target on both axes, the ship may
                                    // switch to another random entity at the same 1 in 1000 chance
                                    // per update.
                                    if (entity.x >= entity.target.x - 9 && entity.x <= entity.target.x + 9
                                        && entity.z >= entity.target.z - 9 && entity.z <= entity.target.z + 9
                                    )
                                    {
                                        if (this.random.Next(1000) == 0)
                                        {
                                            int randomIndex = this.random.Next(inSystem.entities.Length);

                                            if (randomIndex < inSystem.entities.Length - 1 && randomIndex != index)
                                            {
                                                entity.target = inSystem.entities[randomIndex];
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Ellipse position: x = sin(angle) * distance and z = -cos(angle)
                                // * distance / 2. With distance 40 this gives (0,-20) at angle 0
                                // and (40,0) at angle 90.
                                entity.x = (int)(Math.Sin(entity.angle * Constant.DEGREES_TO_RADIANS) * entity.distance);
                                entity.z = (int)(-Math.Cos(entity.angle * Constant.DEGREES_TO_RADIANS) * 0.5 * entity.distance);
                            }
                        }

                        index++;
                    }
                }

                // Type 1 emits a gravity particle on every update, at a random point on an ellipse
                // with radii 30 and 15. It moves at speed 1.5 in a direction 80 to 99 degrees past
                // its position angle; the x and z directions use separate random draws.
                if (inSystem.type == 1)
                {
                    int angle = this.random.Next(360);

                    ParticleUtil.EmitGravityParticle(
                        (int)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * 30),
                        (int)(Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * 15),
                        (float)(Math.Sin((angle + 80 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 1.5),
                        (float)(Math.Cos((angle + 80 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 1.5),
                        500, (short)(this.random.Next(2) == 0 ? 256 : 257)
                    );
                }
                else if (inSystem.type == 3)
                {
                    // Type 3 follows the same pattern, but only at a 1 in 20 chance and at the
                    // slower speed 0.2.
                    if (this.random.Next(20) == 0)
                    {
                        int angle = this.random.Next(360);

                        ParticleUtil.EmitGravityParticle(
                            (int)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * 30),
                            (int)(Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * 15),
                            (float)(Math.Sin((angle + 80 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 0.20F),
                            (float)(Math.Cos((angle + 80 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 0.20F),
                            500, (short)(this.random.Next(2) == 0 ? 256 : 257)
                        );
                    }
                }
                else
                {
                    // Other types have a 1 in 20 chance of emitting a slow particle from a random
                    // non-ship entity, aimed at its angle minus 130 plus up to 19 degrees.
                    if (this.random.Next(20) == 0 && inSystem.entities.Length > 0)
                    {
                        int index = this.random.Next(inSystem.entities.Length);
                        Entity entity = inSystem.entities[index];

                        if (entity != null && entity.type != Constant.ENTITY_TYPE_SHIP)
                        {
                            ParticleUtil.EmitGravityParticle(
                                entity.x, entity.z,
                                (float)(Math.Sin((entity.angle - 130 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 0.20F),
                                (float)(-Math.Cos((entity.angle - 130 + this.random.Next(20)) * Constant.DEGREES_TO_RADIANS) * 0.20F),
                                500, (short)(this.random.Next(2) == 0 ? 256 : 257)
                            );
                        }
                    }

                    // A 1 in 50 chance emits a corona particle whose arguments depend on the
                    // system type; types without a case emit none.
                    if (this.random.Next(50) == 0)
                    {
                        switch (inSystem.type)
                        {
                            case 4:
                                ParticleUtil.EmitCoronaParticle(3, 500, 259);
                                break;
                            case 9:
                            case 10:
                                ParticleUtil.EmitCoronaParticle(7, 500, 258);
                                break;
                            case 11:
                                ParticleUtil.EmitCoronaParticle(7, 500, 259);
                                break;
                            case 12:
                                ParticleUtil.EmitCoronaParticle(11, 500, 260);
                                break;
                            case 13:
                                ParticleUtil.EmitCoronaParticle(13, 500, 258);
                                break;
                            case 14:
                                ParticleUtil.EmitCoronaParticle(15, 500, 261);
                                break;
                            case 15:
                                ParticleUtil.EmitCoronaParticle(21, 500, 258);
                                break;
                            case 16:
                                ParticleUtil.EmitCoronaParticle(19, 500, 261);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Types 5 and 6 emit two particles on every update, on opposite sides of the
                // centre along pulsarAngle, at radius 3 on x and 1.5 on z. At pulsarAngle 0, type
                // 5 gives particles at (3,0) and (-3,0) with velocities (1.5,0) and (-1.5,0); type
                // 6 divides by 10 instead of 2, giving ±0.3.
                if (inSystem.type == 5)
                {
                    double distance = Math.Cos(GameState.pulsarAngle * Constant.DEGREES_TO_RADIANS) * 3;
                    double height = Math.Sin(GameState.pulsarAngle * Constant.DEGREES_TO_RADIANS) * 3 * 0.5;
                    float deltaX = ((float)distance) / 2.0F;
                    float deltaZ = ((float)height) / 2.0F;

                    ParticleUtil.EmitGravityParticle((int)distance, (int)height, deltaX, deltaZ, 500, 259);
                    ParticleUtil.EmitGravityParticle((int)-distance, (int)-height, -deltaX, -deltaZ, 500, 259);
                }
                else if (inSystem.type == 6)
                {
                    double distance = Math.Cos(GameState.pulsarAngle * Constant.DEGREES_TO_RADIANS) * 3;
                    double height = Math.Sin(GameState.pulsarAngle * Constant.DEGREES_TO_RADIANS) * 3 * 0.5;
                    float deltaX = ((float)distance) / 10.0F;
                    float deltaZ = ((float)height) / 10.0F;

                    ParticleUtil.EmitGravityParticle((int)distance, (int)height, deltaX, deltaZ, 500, 259);
                    ParticleUtil.EmitGravityParticle((int)-distance, (int)-height, -deltaX, -deltaZ, 500, 259);
                }

                this.lastEntityMovementUpdate = currentTime;
            }
        }

        /// <summary>
        /// Advances the orbit angle by one degree every 50 ms. The wrap applies only once the value
        /// exceeds 360, so 360 itself occurs and a full turn takes 361 steps, about 18 seconds.
        /// </summary>
        private void ProcessOrbitTimer(long currentTime)
        {
            if (currentTime >= this.lastOrbitUpdate + 50)
            {
                GameState.orbitAngle++;

                if (GameState.orbitAngle > 360)
                {
                    GameState.orbitAngle = 0;
                }

                this.lastOrbitUpdate = currentTime;
            }
        }

        /// <summary>
        /// Once a second, non-ship entities advance one degree along their orbit, kept within
        /// 0..359, so one lap takes 360 s. Ships instead copy their free x and z into distance and
        /// angle; the ellipse formula in ProcessEntityMovementTimer is never applied to ships.
        /// </summary>
        private void ProcessSystemTimer(System inSystem, long currentTime)
        {
            if (currentTime >= this.lastSystemUpdate + 1000)
            {
                foreach (Entity entity in inSystem.entities)
                {
                    if (entity != null)
                    {
                        if (entity.type == Constant.ENTITY_TYPE_SHIP)
                        {
                            entity.distance = entity.x;
                            entity.angle = entity.z;
                        }
                        else
                        {
                            entity.angle++;

                            if (entity.angle >= 360) 
                            { 
                                entity.angle -= 360; 
                            }
                        }
                    }
                }

                this.lastSystemUpdate = currentTime;
            }
        }

        /// <summary>
        /// Every 10 ms, advances the animation angles, emits engine exhaust if the ship moved since
        /// the last run, then steps every ship particle and gravity particle.
        /// </summary>
        private void ProcessParticlesTimer(System inSystem, long currentTime)
        {
            if (currentTime >= this.lastParticlesUpdate + 10)
            {
                GameState.wormAngle += 360.0F / 90.0F;
                // wormholeAngle turns by -0.1 degree and pulsarAngle by -1 degree per run; both
                // are wrapped back into range below. pulsarAngle completes a turn every 360 runs,
                // about 3.6 s.
                GameState.wormholeAngle += -36.0F / 360.0F;
                GameState.pulsarAngle += -360.0F / 360.0F;

                if (GameState.wormholeAngle > 360.0F)
                {
                    GameState.wormholeAngle -= 360.0F;
                }
                if (GameState.wormholeAngle < 0)
                {
                    GameState.wormholeAngle += 360.0F;
                }
                if (GameState.pulsarAngle < 0)
                {
                    GameState.pulsarAngle += 360.0F;
                }

                // Comparing with the position saved at the end of the previous run gives one
                // exhaust particle per run while the ship is moving, with a random 0..49 argument.
                if (GameState.systemPosX != GameState.lastSystemPosX || GameState.systemPosZ != GameState.lastSystemPosZ)
                {
                    ParticleUtil.EmitShipParticle(8, GameState.systemPosX, GameState.systemPosZ, this.random.Next(50), GameState.engineColour);
                }

                GameState.lastSystemPosX = GameState.systemPosX;
                GameState.lastSystemPosZ = GameState.systemPosZ;

                foreach (var shipParticle in GameState.shipParticles)
                {
                    ParticleUtil.ProcessShipParticle(shipParticle);
                }

                foreach (var gravityParticle in GameState.gravityParticles)
                {
                    this.ProcessGravityParticles(inSystem, gravityParticle);
                }

                this.lastParticlesUpdate = currentTime;
            }
        }

        /// <summary>
        /// Moves one particle by its velocity and, except in type 7 systems, bends the velocity by
        /// a pull that grows closer to the centre. The strength is the square of (100 for type 1,
        /// else 200) minus the distance, times 1e-5 for types 1 and 3 or 1e-7 otherwise. For
        /// example, type 1 at distance 40 gives (100 - 40)^2 * 1e-5 = 0.036 per run; beyond the
        /// cutoff there is no pull.
        /// </summary>
        private void ProcessGravityParticles(System inSystem, GravityParticle gravityparticle)
        {
            if (gravityparticle != null)
            {
                // Particles with no ticks left are skipped entirely, which is how ZoomOut stops
                // them.
                if (gravityparticle.ticks > 0)
                {
                    gravityparticle.x += gravityparticle.vx;
                    gravityparticle.y += gravityparticle.vy;

                    // Distance from the system centre at (0,0), truncated to an integer.
                    int tempDistance = (int)Sqrt((gravityparticle.x * gravityparticle.x) + (gravityparticle.y * gravityparticle.y));

                    if (inSystem.type != 7)
                    {
                        int gravity = (inSystem.type == 1 ? 100 : 200) - tempDistance;

                        if (gravity > 0)
                        {
                            // The direction of the pull comes from ProgramUtil.ATanFull of the
                            // particle's position, so it depends only on where the particle is,
                            // not on its velocity.
                            int angle = (int)ProgramUtil.ATanFull(gravityparticle.x, gravityparticle.y);

                            if (inSystem.type == 1 || inSystem.type == 3)
                            {
                                gravityparticle.vx += (float)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * gravity * gravity * 0.00001F);
                                gravityparticle.vy += (float)(Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * gravity * gravity * 0.00001F);
                            }
                            else
                            {
                                gravityparticle.vx += (float)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * gravity * gravity * 0.0000001F);
                                gravityparticle.vy += (float)(Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * gravity * gravity * 0.0000001F);
                            }
                        }
                    }

                    // One tick is spent per run whether or not any pull applied.
                    gravityparticle.ticks--;
                }
            }
        }
        #endregion
    }
}
