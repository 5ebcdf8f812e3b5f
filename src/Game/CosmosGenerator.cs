/*
 * Builds a new random cosmos of star systems, fills each system with orbiting entities and their
 * tile maps, publishes the result to GameState, and then starts a background save. Start keeps
 * calling GenerateCosmos until an attempt leaves fewer than 25 systems with no link. Each attempt
 * resets the shared static counters and placement flags and creates 255 systems through
 * GenerateSystems, GenerateSystem and GenerateEntities. It then links them into a
 * north/east/south/west graph with recursive FindConnection calls starting from system 0, scatters
 * one of each collectible with PlaceCollectibles, and renames the homeworlds and the outermost
 * planets. Every step shares static fields and one Random, and progress text goes into an
 * eight-entry message buffer that ClearMessages must create before AddMessage is used.
 */
using System;

namespace Game
{
    /// <summary>
    /// Every member is static, so the counters, flags, system array, Random and message buffer form
    /// one shared set. Two generations running at the same time would write into the same fields.
    /// </summary>
    class CosmosGenerator
    {
        /// <summary>
        /// Number of random system-and-entity picks each collectible gets in PlaceCollectibles
        /// before it is given up on; the scrolls use 1024 instead. Every pick that lands on a
        /// suitable entity also tries up to 128 random tiles, so the worst case for one collectible
        /// is 128 × 128 tile checks.
        /// </summary>
        private const int MAX_SPAWN_COLLECTIBLE_ATTEMPTS = 128;

        // Collectibles
        private static bool placedUrchin;
        /// <summary>
        /// Together with placedUrchin above, there is one flag per collectible. GenerateCosmos
        /// clears them all at the start of an attempt and PlaceCollectibles sets each one when its
        /// item is written. The flags both end each placement loop and decide which "No ... placed"
        /// notices are shown.
        /// </summary>
        private static bool placedSocks;
        private static bool placedShip;
        private static bool placedRelic;
        private static bool placed437;
        private static bool placedScrolls;
        private static bool placedFossil;
        private static bool placedBeandog;
        private static bool placedTrash;
        private static bool placedBlade;
        private static bool placedRobuddy;
        private static bool placedFootprint;

        /// <summary>
        /// Entity type queued for the next system's extra slot, or 0 for none. GenerateEntities
        /// sets it to the whale type when entityCount reaches a multiple of 100 and to the worm
        /// type on multiples of 200. The next system reads it at its start, and it is set back to 0
        /// after the extra entity is placed.
        /// </summary>
        private static byte placeExtraNextTime;

        // Statistics for generation screen
        private static int systemCount = 0;
        /// <summary>
        /// Unlike the other counters, entityCount is never reset in GenerateCosmos, so it keeps
        /// counting across retries and later calls to Start. It drives only the whale and worm
        /// schedule and is not part of the readout.
        /// </summary>
        private static int entityCount = 0;
        /// <summary>
        /// Counts only the systems that GenerateSystem itself gives type 3. Systems that
        /// GenerateCosmos later switches to type 3 because they have no links are not added.
        /// </summary>
        private static int wormholeCount = 0;
        /// <summary>
        /// These totals are reset at the start of each attempt and end up in
        /// GameState.cosmosReadout. Two of them also steer generation: totalRockyPlanetCount makes
        /// every sixth rocky planet a water world, and totalRockCount picks which rock fields get
        /// the extra ring pattern in GenerateRocksMap.
        /// </summary>
        private static int totalRockyPlanetCount = 0;
        private static int totalGasPlanetCount = 0;
        private static int totalMoonCount = 0;
        private static int totalRockCount = 0;
        private static int totalDebrisCount = 0;
        private static int totalSpaceStationCount = 0;
        private static int totalShipCount = 0;

        // Status messages
        private static string[] messages;

        /// <summary>
        /// One Random with a default seed is shared by every generator, so each run produces a
        /// different cosmos and no run can be reproduced from a known seed.
        /// </summary>
        private static readonly Random random = new Random();
        /// <summary>
        /// Allocated with 256 slots per attempt, but GenerateSystems fills only indices 0 to 254,
        /// so the last slot stays null. The null checks in the homeworld searches keep that slot
        /// from being dereferenced.
        /// </summary>
        private static System[] systems;

        /// <summary>
        /// Entry point for a new cosmos: it runs generation attempts until one is accepted and then
        /// starts saving. The caller is blocked for all attempts. The save is started through
        /// WriteUtil.saveThread and is not waited on here.
        /// </summary>
        public static void Start()
        {
            // Get ready
            ClearMessages();
            // Set once per Start, before any attempt runs.
            ProgramState.savingTick = (short)(ProgramState.isWindows ? 15 : 40);
            bool success = false;

            // The try encloses the whole retry loop, so an exception in any attempt ends all
            // retries. The error warning is shown, success stays false, and no save is started.
            try
            {
                // Generate until the cosmos makes sense
                while (!success)
                {
                    // The number of attempts has no cap, so the loop ends only when GenerateCosmos
                    // returns true or throws. Each attempt rebuilds the cosmos from nothing; of
                    // this class's fields, only entityCount carries over.
                    success = GenerateCosmos();
                    if (!success)
                    {
                        // A rejected attempt's progress lines and readout are discarded before the
                        // warning, so the next attempt starts with an empty message buffer.
                        // GameState.systems still holds the rejected systems until the next
                        // attempt replaces them.
                        ClearMessages();
                        GameState.cosmosReadout = null;
                        ProgramUtil.SetWarning(ProgramState.language.GetText("warnFailedCosmosGeneration"));
                    }
                }
            }
            catch (Exception)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorGenerating"));
            }

            // Saving starts only after an accepted attempt, when GameState already holds the new
            // systems and the readout.
            if (success)
            {
                AddMessage(ProgramState.language.GetText("generateSaving"));
                // A new save thread object is fetched for every save and then started; this method
                // does not wait for it.
                WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
                WriteUtil.saveThread.Start();
            }
        }

        /// <summary>
        /// Runs one complete generation attempt and returns true when fewer than 25 of the 255
        /// systems have no link at all. The order of steps matters. Systems must exist before
        /// linking, and links decide which systems become type 3. GameState must hold the systems
        /// before the east and west searches, because those read GameState.systems.
        /// </summary>
        private static bool GenerateCosmos()
        {
            AddMessage(ProgramState.language.GetText("generateCosmosStart"));

            // A new array is made for each attempt, so nothing from a rejected cosmos carries
            // over. systemCount goes back to 0 with it because AddSystem uses it as the next free
            // index.
            systems = new System[256];
            systemCount = 0;
            totalRockyPlanetCount = 0;
            totalGasPlanetCount = 0;
            totalMoonCount = 0;
            totalRockCount = 0;
            totalDebrisCount = 0;
            totalSpaceStationCount = 0;
            totalShipCount = 0;
            wormholeCount = 0;
            // Clears any whale or worm queued by the previous attempt, so the first system of this
            // attempt gets no extra slot.
            placeExtraNextTime = 0;

            // Collectibles
            placedUrchin = false;
            placedSocks = false;
            placedShip = false;
            placedRelic = false;
            placed437 = false;
            placedScrolls = false;
            placedBeandog = false;
            placedFossil = false;
            placedTrash = false;
            placedBlade = false;
            placedRobuddy = false;
            placedFootprint = false;

            // Fills systems[0..254] and leaves systemCount at 255; every later step works over
            // that range.
            GenerateSystems();

            AddMessage(ProgramState.language.GetText("generateConnections"));
            // Linking starts at system 0 with a request for a northern neighbour. Each successful
            // link makes both of its ends look for links in their other three directions, so every
            // linked system ends up connected to system 0 through the graph. Systems this spread
            // never reaches keep -1 in all four slots.
            FindConnection(0, 0);

            // Systems with -1 in all four link slots are switched to type 3, the same type
            // GenerateSystem picks in its wormhole branch. Their entities were already generated
            // for their old type and are not rebuilt.
            for (int i = 0; i < systemCount; i++)
            {
                if (systems[i].n == -1 && systems[i].e == -1 && systems[i].s == -1 && systems[i].w == -1)
                {
                    systems[i].type = 3;
                }
            }

            // Every entity already has its map at this point, and the tile tests in
            // PlaceCollectibles depend on that.
            PlaceCollectibles();

            // Publishing here, before the renaming passes, still exposes those renames, because
            // GameState.systems and the local array refer to the same array object.
            GameState.systemCount = systemCount;
            GameState.systems = systems;

            AddMessage(ProgramState.language.GetText("generatePlayer"));
            // Runs after the new systems and their count are published to GameState.
            GameUtil.ResetPlayer();

            AddMessage(ProgramState.language.GetText("generateHomeworlds"));
            // The first homeworld search walks from index systemCount down to 1 and stops at the
            // first system that holds a planet with hasCivilisation. Index 0 is never reached, so
            // the starting system is never renamed. In the chosen system, the first civilised
            // planet in angle order is renamed. Civilised planets come from the 1-in-10
            // lithrogenRocks roll in GenerateEntities.
            bool terraFound = false;
            for (int i = systemCount; i > 0 && !terraFound; i--)
            {
                // With 255 systems the loop begins at index 255, which is the null slot of the
                // 256-entry array; this check skips it.
                if (systems[i] != null)
                {
                    foreach (Entity entity in systems[i].entities)
                    {
                        if (entity.type == Constant.ENTITY_TYPE_PLANET && entity.hasCivilisation)
                        {
                            systems[i].name = "Lintor";
                            entity.name = "Lintor Prime";

                            GameState.lintorianSystem = i;
                            terraFound = true;

                            break;
                        }
                    }
                }
            }

            // The second homeworld search covers only the lower half, from (int)(255 × 0.5) − 1 =
            // 126 down to 1. It also stops at the first system with a civilised planet.
            bool barrenFound = false;
            for (int i = (int)(systemCount * 0.5) - 1; i > 0 && !barrenFound; i--)
            {
                if (systems[i] != null)
                {
                    foreach (Entity entity in systems[i].entities)
                    {
                        if (entity.type == Constant.ENTITY_TYPE_PLANET && entity.hasCivilisation)
                        {
                            systems[i].name = "10011001";
                            entity.name = "Beep bop";

                            GameState.beeboopSystem = i;
                            barrenFound = true;

                            break;
                        }
                    }
                }
            }

            // The Grogoth pass scans upward from index (int)(255 × 0.5) = 127 for the first system
            // with at least two rocky planets. Gas giants are not counted toward that threshold.
            bool grogFound = false;
            bool grogGroundPlot2Found = false;

            for (int i = (int)(systemCount * 0.5); i < systemCount && !grogFound; i++)
            {
                if (systems[i] != null)
                {
                    byte planetCounter = 0;
                    foreach (Entity entity in systems[i].entities)
                    {
                        if (entity.type == Constant.ENTITY_TYPE_PLANET)
                        {
                            planetCounter += 1;
                        }
                    }

                    // Once a system qualifies, it is renamed and given type 1, and its first two
                    // rocky planets in angle order get names and plots. Systems with fewer than
                    // two rocky planets are skipped entirely.
                    if (planetCounter >= 2)
                    {
                        systems[i].name = "Grogoth";
                        GameState.grogSystem = i;
                        // Only the type changes here. The entities generated for the old type
                        // stay, even though GetEntityForSystem would reject rocky planets and gas
                        // giants for a type 1 system.
                        systems[i].type = 1;
                        foreach (Entity entity in systems[i].entities)
                        {
                            if (entity.type == Constant.ENTITY_TYPE_PLANET)
                            {
                                // grogFound is set by the first rocky planet, and it is also the
                                // outer loop's stop condition. The outer loop therefore ends after
                                // this system, while the inner loop carries on to find the second
                                // planet.
                                if (!grogFound)
                                {
                                    entity.name = "Grog α";
                                    // Writes ground tile 99 over a 5 × 5 block, columns 21–25 and
                                    // rows 22–26, then sets one air tile at its centre (23, 24).
                                    for (int x = 21; x <= 25; x++)
                                    {
                                        for (int z = 22; z <= 26; z++)
                                        {
                                            entity.SetGroundRaw(x, z, 99);
                                        }
                                    }
                                    entity.SetAirRaw(23, 24, 216);

                                    grogFound = true;
                                }
                                else
                                {
                                    // A third or later rocky planet breaks out here, so at most
                                    // two planets are changed.
                                    if (grogGroundPlot2Found)
                                    {
                                        break;
                                    }
                                    entity.name = "Grog ß";
                                    // Same 5 × 5 plot as the first planet, but over columns 54–58,
                                    // with its air tile at the centre (56, 24).
                                    for (int x = 54; x <= 58; x++)
                                    {
                                        for (int z = 22; z <= 26; z++)
                                        {
                                            entity.SetGroundRaw(x, z, 99);
                                        }
                                    }
                                    entity.SetAirRaw(56, 24, 216);

                                    grogGroundPlot2Found = true;
                                }
                            }
                        }
                    }
                }
            }

            // -120 is the smallest x that GenerateSystems can produce, since random.Next(-120,
            // 120) yields -120 to 119. System 0 sits at x = 0, so some system always beats the
            // start value. The strict comparison keeps the lowest index among systems sharing the
            // largest x.
            int mostEastern = -120;
            int mostEasternSystemIndex = -1;

            for (int i = 0; i < systemCount; i++)
            {
                if (GameState.systems[i].x > mostEastern)
                {
                    mostEastern = GameState.systems[i].x;
                    mostEasternSystemIndex = i;
                }
            }
            // In the easternmost system, the first planet without a civilisation in angle order
            // gets subType 4. The planet rolls in GenerateEntities never give that value; they
            // give 0–3 or 5–8. If the system has no such planet, nothing changes.
            if (mostEasternSystemIndex > -1)
            {
                foreach (Entity entity in systems[mostEasternSystemIndex].entities)
                {
                    if (entity.type == Constant.ENTITY_TYPE_PLANET && !entity.hasCivilisation)
                    {
                        entity.name = "East Eregg";
                        entity.subType = 4;
                        break;
                    }
                }
            }

            // 120 is above the largest possible x of 119, so the first system checked already
            // replaces it; ties again keep the lowest index.
            int mostWestern = 120;
            int mostWesternSystemIndex = -1;

            for (int i = 0; i < systemCount; i++)
            {
                if (GameState.systems[i].x < mostWestern)
                {
                    mostWestern = GameState.systems[i].x;
                    mostWesternSystemIndex = i;
                }
            }
            // Same rule as the eastern pass: the first planet without a civilisation in angle
            // order is renamed and gets subType 4.
            if (mostWesternSystemIndex > -1)
            {
                foreach (Entity entity in systems[mostWesternSystemIndex].entities)
                {
                    if (entity.type == Constant.ENTITY_TYPE_PLANET && !entity.hasCivilisation)
                    {
                        entity.name = "West Eros";
                        entity.subType = 4;
                        break;
                    }
                }
            }

            // Each readout line is fetched from the language table with its counter passed to
            // GetText, and the lines are joined in a fixed order. Every value comes from this
            // attempt, because the counters were reset at its start.
            GameState.cosmosReadout =
                ProgramState.language.GetText("generationReadoutTitle") +
                ProgramState.language.GetText("generationReadoutSystems", systemCount) +
                ProgramState.language.GetText("generationReadoutWormholes", wormholeCount) +
                ProgramState.language.GetText("generationReadoutRockyPlanets", totalRockyPlanetCount) +
                ProgramState.language.GetText("generationReadoutGasPlanets", totalGasPlanetCount) +
                ProgramState.language.GetText("generationReadoutMoons", totalMoonCount) +
                ProgramState.language.GetText("generationReadoutAsteroids", totalRockCount) +
                ProgramState.language.GetText("generationReadoutDebris", totalDebrisCount) +
                ProgramState.language.GetText("generationReadoutSpaceStations", totalSpaceStationCount) +
                ProgramState.language.GetText("generationReadoutShips", totalShipCount);

            // These notices use fixed English text rather than the language table, and they only
            // report. A missing collectible, homeworld or Grogoth system does not make the attempt
            // fail.
            if (!placedUrchin)
            {
                AddMessage("No collectible urchin placed :(");
            }
            if (!placedSocks)
            {
                AddMessage("No collectible pair of socks placed :(");
            }
            if (!placedShip)
            {
                AddMessage("No collectible toy ship placed :(");
            }
            if (!placedRelic)
            {
                AddMessage("No collectible floating relic placed :(");
            }
            if (!placed437)
            {
                AddMessage("No collectible codepage 437 placed :(");
            }
            if (!placedScrolls)
            {
                AddMessage("No collectible scrolls of Vectron placed :(");
            }
            if (!placedBeandog)
            {
                AddMessage("No beandogs placed :(");
            }
            if (!placedFossil)
            {
                AddMessage("No collectible fossil placed :(");
            }
            if (!placedTrash)
            {
                AddMessage("No trash to clean up placed :(");
            }
            if (!placedBlade)
            {
                AddMessage("No pointless McGuffin blade placed :(");
            }
            if (!placedRobuddy)
            {
                AddMessage("No collectible robuddy placed :(");
            }
            if (!placedFootprint)
            {
                AddMessage("No collectible footprint to find placed :(");
            }

            if (!terraFound)
            {
                AddMessage("No Lintorian homeworld placed :(");
            }
            if (!barrenFound)
            {
                AddMessage("No Beeboop homeworld placed :(");
            }
            if (!grogFound)
            {
                AddMessage("No antagonist homeworld placed :(");
            }

            AddMessage(ProgramState.language.GetText("generateCleanup"));
            int isolatedSystemCount = 0;
            // Counts isolated systems over indices 0–254 of GameState.systems, which is the array
            // filled above. A system is isolated when all four link slots are -1, the same test
            // that set type 3 earlier.
            for (int i = 0; i < 255; i++)
            {
                if (GameState.systems[i].n == -1 && GameState.systems[i].s == -1 && GameState.systems[i].e == -1 && GameState.systems[i].w == -1)
                {
                    isolatedSystemCount++;
                }
            }

            // Acceptance threshold: 24 isolated systems passes, while 25 or more makes Start
            // discard this cosmos and try again.
            return isolatedSystemCount < 25;
        }

        /// <summary>
        /// Returns the squared distance to the closest system placed so far, without a square root,
        /// or int.MaxValue when none exist yet. The caller compares the result against 5, which is
        /// also a squared value.
        /// </summary>
        private static int DistanceToNearestSystem(int x, int z)
        {
            int nearestDistance = int.MaxValue;
            for (int i = 0; i < systemCount; i++)
            {
                int dx = x - systems[i].x;
                int dz = z - systems[i].z;
                // With x in -120..119 and z in -60..59, the largest possible value is 239² + 119²
                // = 71282, far below int overflow.
                int dt = (dx * dx) + (dz * dz);
                if (dt < nearestDistance)
                {
                    nearestDistance = dt;
                }
            }

            return nearestDistance;
        }

        /// <summary>
        /// Places 255 systems: system 0 at the origin and the rest at random in x -120..119 and z
        /// -60..59. Each new system must lie at a squared distance of at least 5 from every earlier
        /// one.
        /// </summary>
        private static void GenerateSystems()
        {
            AddMessage(ProgramState.language.GetText("generateSystems"));

            for (int i = 0; i < 255; i++)
            {
                // Index 0 must be added first, because GenerateSystem treats systemCount == 0 as
                // the starting system.
                if (i == 0)
                {
                    AddSystem(0, 0);
                }
                else
                {
                    int x = random.Next(-120, 120);
                    int z = random.Next(-60, 60);
                    // Rejection sampling with no retry limit. Example: a point 2 east and 1 north
                    // of an existing system gives 4 + 1 = 5 and is accepted. A point 2 east and 0
                    // north gives 4 and is redrawn, so systems end up at least √5 ≈ 2.24 units
                    // apart.
                    while (DistanceToNearestSystem(x, z) < 5)
                    {
                        x = random.Next(-120, 120);
                        z = random.Next(-60, 60);
                    }
                    AddSystem(x, z);
                }
            }
        }

        /// <summary>
        /// Tries to give systemIndex one new link. direction uses 0 north, 1 east, 2 south and 3
        /// west, but it only filters candidates by their opposite slot. The link actually made
        /// follows the geometry below, so a call for north can create an east link, or no link if
        /// the slot it needs is taken. Recursion happens only after two empty slots are filled, and
        /// there are at most 4 × 255 slots, so the recursion ends.
        /// </summary>
        private static void FindConnection(int systemIndex, byte direction)
        {
            System system = systems[systemIndex];
            // -1 means no system remains that is not already a neighbour of this one and has the
            // requested opposite slot free; nothing is linked in that case.
            int nearestSystemIndex = FindNearestUnconnectedSystemInDirection(systemIndex, direction);
            if (nearestSystemIndex > -1)
            {
                System nearestSystem = systems[nearestSystemIndex];

                int dx = nearestSystem.x - system.x;
                int dz = nearestSystem.z - system.z;

                // The longer axis decides the link: |dx| < |dz| gives north or south, otherwise
                // east or west, so an exact diagonal becomes east-west. Example: dx = 3, dz = -5
                // gives a north-south link. Because the neighbour's z is smaller, it becomes this
                // system's north; smaller z counts as north.
                if (Math.Abs(dx) < Math.Abs(dz))
                {
                    // System is in N-S direction

                    if (nearestSystem.z < system.z)
                    {
                        // Both ends must have the needed slot free. If either is taken, the call
                        // ends without trying the next-nearest candidate.
                        if (system.n == -1 && nearestSystem.s == -1)
                        {
                            // Links are written in pairs so that n/s and e/w stay mutual. Both
                            // ends are then asked to look in their three other directions, leaving
                            // out the one just filled; for example, this system gets 1, 2 and 3
                            // after its north is set.
                            system.n = nearestSystemIndex;
                            nearestSystem.s = systemIndex;
                            FindConnection(systemIndex, 1);
                            FindConnection(systemIndex, 2);
                            FindConnection(systemIndex, 3);
                            FindConnection(nearestSystemIndex, 0);
                            FindConnection(nearestSystemIndex, 1);
                            FindConnection(nearestSystemIndex, 3);
                        }
                    }
                    else
                    {
                        // Mirror of the northern case: the neighbour has the larger z, so it
                        // becomes this system's south.
                        if (system.s == -1 && nearestSystem.n == -1)
                        {
                            system.s = nearestSystemIndex;
                            nearestSystem.n = systemIndex;
                            FindConnection(systemIndex, 0);
                            FindConnection(systemIndex, 1);
                            FindConnection(systemIndex, 3);
                            FindConnection(nearestSystemIndex, 1);
                            FindConnection(nearestSystemIndex, 2);
                            FindConnection(nearestSystemIndex, 3);
                        }
                    }
                }
                else
                {
                    // System is in E-W direction

                    if (nearestSystem.x > system.x)
                    {
                        // The neighbour lies further east, so this system's east and the
                        // neighbour's west are used.
                        if (system.e == -1 && nearestSystem.w == -1)
                        {
                            system.e = nearestSystemIndex;
                            nearestSystem.w = systemIndex;
                            FindConnection(systemIndex, 0);
                            FindConnection(systemIndex, 2);
                            FindConnection(systemIndex, 3);
                            FindConnection(nearestSystemIndex, 0);
                            FindConnection(nearestSystemIndex, 1);
                            FindConnection(nearestSystemIndex, 2);
                        }
                    }
                    else
                    {
                        // Reached when the neighbour's x is smaller. Equal x cannot reach the
                        // east-west branches at all, since |dx| ≥ |dz| with dx = 0 would put both
                        // systems on the same point, which the spacing rule in GenerateSystems
                        // prevents.
                        if (system.w == -1 && nearestSystem.e == -1)
                        {
                            system.w = nearestSystemIndex;
                            nearestSystem.e = systemIndex;
                            FindConnection(systemIndex, 0);
                            FindConnection(systemIndex, 1);
                            FindConnection(systemIndex, 2);
                            FindConnection(nearestSystemIndex, 0);
                            FindConnection(nearestSystemIndex, 2);
                            FindConnection(nearestSystemIndex, 3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan for the closest system by squared distance that is neither this system nor
        /// one of its current four neighbours. The candidate's slot facing back must be free: its
        /// south for direction 0, west for 1, north for 2 and east for 3. Geometry is not checked
        /// here, so a candidate can lie in any direction.
        /// </summary>
        private static int FindNearestUnconnectedSystemInDirection(int systemIndex, byte direction)
        {
            System system = systems[systemIndex];
            int sx = system.x;
            int sz = system.z;

            int nearestDistance = int.MaxValue;
            int nearestSystemIndex = -1;

            for (int i = 0; i < systemCount; i++)
            {
                // Empty links hold -1, which never equals a valid index, so unfilled slots exclude
                // nothing.
                if (i != systemIndex && i != system.n && i != system.s && i != system.e && i != system.w)
                {
                    if
                    (
                        (direction == 0 && systems[i].s == -1)
                        || (direction == 2 && systems[i].n == -1)
                        || (direction == 1 && systems[i].w == -1)
                        || (direction == 3 && systems[i].e == -1)
                    )
                    {
                        int dx = sx - systems[i].x;
                        int dz = sz - systems[i].z;
                        // Squared distance is enough for comparing candidates. The comparison is
                        // strict, so ties keep the lower index.
                        int dt = (dx * dx) + (dz * dz);
                        if (dt < nearestDistance)
                        {
                            nearestDistance = dt;
                            nearestSystemIndex = i;
                        }
                    }
                }
            }

            return nearestSystemIndex;
        }

        /// <summary>
        /// Stores a freshly generated system in the next free slot and returns that slot's index.
        /// </summary>
        private static int AddSystem(int x, int z)
        {
            // GenerateSystem runs before the increment, so during its run systemCount still equals
            // the new system's index, and 0 marks the first system.
            systems[systemCount] = GenerateSystem(x, z);
            systemCount++;
            return systemCount - 1;
        }

        /// <summary>
        /// Chooses a name and type for one system and generates its entities right away. Entity
        /// counters and the whale and worm schedule therefore advance in system order.
        /// </summary>
        private static System GenerateSystem(int x, int z)
        {
            bool isFirst = systemCount == 0;

            // Nested conditional: the first system is named from GameState.doggos, and every other
            // system gets a random name from GenerateSystemName.
            string name = isFirst ? GameState.doggos ? "Doggus" : "Cattus" : GenerateSystemName();
            byte type;

            // Half of the non-first systems take one of five special types with equal chance, so
            // each has a 1-in-10 overall chance: a type from 17 to 51, a type from 4 to 6, 7, 1,
            // or 3. The first system always takes the plain branch below.
            if (random.Next(2) == 0 && !isFirst)
            {
                switch (random.Next(5))
                {
                    case 0:
                        type = (byte)random.Next(17, 52);
                        break;
                    case 1:
                        type = (byte)random.Next(4, 7);
                        break;
                    case 2:
                        type = 7;
                        break;
                    case 3:
                        type = 1;
                        break;
                    case 4:
                        type = 3;
                        // Only this branch counts wormholes; see the note on wormholeCount.
                        wormholeCount++;
                        break;
                    default:
                        type = 0;
                        break;
                }
            }
            else
            {
                // The plain branch gives 8–15 for other systems and 9–15 for the first, since
                // Next's upper bound is exclusive; type 8 never applies to the starting system.
                // Types from 8 up, and the 17–51 range, all fall into GetEntityNumberForSystem's
                // default of 4–11 entities.
                type = (byte)random.Next(isFirst ? 9 : 8, 16);
            }

            System system = new System(name, type, 0, x, z);
            GenerateEntities(system, isFirst);
            return system;
        }

        /// <summary>
        /// Builds a name from one random prefix followed by one to three random suffixes; Next(1,
        /// 4) gives 1, 2 or 3, and the same suffix can repeat.
        /// </summary>
        private static string GenerateSystemName()
        {
            string name = Constant.SYSTEM_NAME_PREFIXES[random.Next(Constant.SYSTEM_NAME_PREFIXES.Length)];

            int suffixCount = random.Next(1, 4);
            for (int i = 0; i < suffixCount; i++)
            {
                name += Constant.SYSTEM_NAME_SUFFIXES[random.Next(Constant.SYSTEM_NAME_SUFFIXES.Length)];
            }

            return name;
        }

        /// <summary>
        /// Creates and fills system.entities. The entity count comes from the system type, and the
        /// first system gets fixed home entities. Random entities get names, orbit distances,
        /// unique angles and one map per entity type, and a queued whale or worm takes an extra
        /// last slot. Finally the array is replaced by a copy sorted by angle.
        /// </summary>
        private static void GenerateEntities(System system, bool first)
        {
            // These counters number the names within one system: moonCount for moons, planetCount
            // shared by rocky planets and gas giants, and asteroidCount for rock-field letters.
            // lithrogenRocks is reassigned for every rocky planet and read only for planets.
            bool lithrogenRocks = false;
            int moonCount = 0;
            int planetCount = 0;
            int asteroidCount = 0;

            int entityNumber = GetEntityNumberForSystem(system.type);
            // The queued extra is captured before the loop, because the loop itself may queue a
            // new one for the following system by writing placeExtraNextTime.
            byte placeEntity = placeExtraNextTime;
            // One extra slot is reserved at index entityNumber when something is queued. The loop
            // below stops before that slot, and the switch at the end fills it.
            system.entities = new Entity[entityNumber + (placeEntity == 0 ? 0 : 1)];

            // The starting system's type is 9–15, so GetEntityNumberForSystem gives it 4–11
            // entities and indices 0 and 1 always exist for the fixed home planet and dock.
            if (first)
            {
                planetCount++;
                // The home planet sits at distance 80 and angle 0 with a random subType from 0 to
                // 3, and the dock at distance 200 and angle 1. The random angles below are
                // multiples of 10, so they can clash with 0 but never with 1.
                system.entities[0] = new Entity(GameState.doggos ? "Doggus Prime" : "Cattus Prime", Constant.ENTITY_TYPE_PLANET, (byte)random.Next(4), 80, 0);
                system.entities[0].ratingScience = 100;
                system.entities[0].ratingTourism = 50;
                system.entities[0].ratingProduction = 10;
                // The home planet gets a barren map with its civilisation set, and it always gets
                // a petroop station because first forces GeneratePlanetPetroopStation to build
                // one.
                GenerateBarrenPlanetMap(system.entities[0], true, first);
                GeneratePlanetPetroopStation(system.entities[0], true);
                system.entities[1] = new Entity("Space Dock 1", Constant.ENTITY_TYPE_STATION, 0, 200, 1);
                // Setting hasStation now makes GetEntityForSystem turn every station roll in this
                // system into a ship.
                system.hasStation = true;
                GenerateStationMap(system, system.entities[1]);
            }

            // In the first system the loop starts at 2 to keep the fixed entities. It runs up to
            // but not including entityNumber, which leaves the reserved extra slot empty.
            for (int i = first ? 2 : 0; i < entityNumber; i++)
            {
                string name;
                int distance;
                // The rolled type is already filtered by the system's type; see
                // GetEntityForSystem.
                byte type = GetEntityForSystem(system);
                byte subType = 0;
                bool isWaterWorldPlanet = false;
                switch (type)
                {
                    // Moons are numbered per system; for example, the second moon gets the system
                    // name, the localized word for minor, and 2. Moons orbit at distances 30–159.
                    case Constant.ENTITY_TYPE_MOON:
                        moonCount++;
                        totalMoonCount += 1;
                        name = system.name + " " + ProgramState.language.GetText("minor") + " " + moonCount;
                        distance = random.Next(30, 160);
                        break;
                    // Rock fields are lettered from 'A' (char 65): the first field in a system
                    // gets A and the third gets C. The default label shares this case.
                    case Constant.ENTITY_TYPE_ROCKS:
                    default:
                        name = ProgramState.language.GetText("rocks") + " " + (char)(asteroidCount + 65);
                        asteroidCount++;
                        totalRockCount++;
                        distance = random.Next(40, 120);
                        break;
                    case Constant.ENTITY_TYPE_PLANET:
                        planetCount++;
                        totalRockyPlanetCount += 1;
                        // Counted across the whole attempt after the increment: the 6th, 12th,
                        // 18th rocky planet and so on becomes a water world, whatever system it is
                        // in.
                        isWaterWorldPlanet = totalRockyPlanetCount % 6 == 0;
                        // A 1-in-10 roll. When it hits, the planet gets a generated name instead
                        // of the system name plus a number. The same flag is passed as
                        // hasCivilisation to the map generator, so these rolls produce the
                        // civilised planets.
                        lithrogenRocks = random.Next(10) == 0;
                        if (lithrogenRocks)
                        {
                            name = LanguageUtil.GeneratePlanetName();
                        }
                        else
                        {
                            name = system.name + " " + planetCount;
                        }
                        distance = random.Next(40, 180);
                        if (isWaterWorldPlanet)
                        {
                            // Water worlds take a subType from 5 to 8 and other rocky planets one
                            // from 0 to 3, each value with a one-in-four chance.
                            subType = random.Next(4) switch
                            {
                                0 => 5,
                                1 => 6,
                                2 => 7,
                                _ => 8,
                            };
                        }
                        else
                        {
                            subType = random.Next(4) switch
                            {
                                0 => 0,
                                1 => 1,
                                2 => 2,
                                _ => 3,
                            };
                        }
                        break;
                    case Constant.ENTITY_TYPE_GAS_GIANT:
                        // Gas giants share planetCount with rocky planets, so a system's planets
                        // are numbered in one sequence; for example, a rocky planet numbered 1 is
                        // followed by a gas giant numbered 2. Civilised planets still advance the
                        // count even though their names do not use it.
                        planetCount++;
                        totalGasPlanetCount += 1;
                        name = system.name + " " + planetCount;
                        distance = random.Next(40, 180);
                        break;
                    case Constant.ENTITY_TYPE_MATERIAL:
                        name = LanguageUtil.GenerateMaterialName();
                        totalDebrisCount++;
                        distance = random.Next(40, 200);
                        break;
                    case Constant.ENTITY_TYPE_SHIP:
                        name = LanguageUtil.GenerateVesselName();
                        totalShipCount++;
                        distance = random.Next(40, 200);
                        break;
                    // A station sets hasStation as soon as it is chosen, so at most one station is
                    // rolled per system; later station rolls become ships.
                    case Constant.ENTITY_TYPE_STATION:
                        name = LanguageUtil.GenerateStationName(system);
                        totalSpaceStationCount++;
                        distance = random.Next(80, 220);
                        system.hasStation = true;
                        break;
                }

                // Angles lie on a 10-degree grid of 36 values from 0 to 350. A clash with any
                // entity already stored draws a new angle and rescans from the start. The new
                // entity is not stored yet and at most 11 are generated, so a free angle always
                // exists.
                int angle = random.Next(36) * 10;
                bool angleIsUnique = false;
                while (!angleIsUnique)
                {
                    angleIsUnique = true;
                    foreach (Entity entity in system.entities)
                    {
                        if (entity != null && entity.angle == angle)
                        {
                            angleIsUnique = false;
                            angle = random.Next(36) * 10;
                            break;
                        }
                    }
                }

                // Ships use the longer constructor, with three extra values that other random
                // entities do not receive.
                if (type == Constant.ENTITY_TYPE_SHIP)
                {
                    system.entities[i] = new Entity(name, type, subType, distance, angle, true, 0, 100, 100);
                }
                else
                {
                    system.entities[i] = new Entity(name, type, subType, distance, angle);
                }

                // Maps are built per type: rocks, moons, rocky planets (water world or barren,
                // plus a possible petroop station), stations and gas giants. Material and ship
                // entities get no map here.
                switch (system.entities[i].type)
                {
                    case Constant.ENTITY_TYPE_ROCKS:
                        GenerateRocksMap(system.entities[i]);
                        break;
                    case Constant.ENTITY_TYPE_MOON:
                        GenerateMoonMap(system.entities[i]);
                        break;
                    case Constant.ENTITY_TYPE_PLANET:
                        if (isWaterWorldPlanet)
                        {
                            GenerateWaterWorldPlanetMap(system.entities[i], lithrogenRocks, false);
                        }
                        else
                        {
                            GenerateBarrenPlanetMap(system.entities[i], lithrogenRocks, false);
                        }

                        GeneratePlanetPetroopStation(system.entities[i], false);
                        break;
                    case Constant.ENTITY_TYPE_STATION:
                        GenerateStationMap(system, system.entities[i]);
                        break;
                    case Constant.ENTITY_TYPE_GAS_GIANT:
                        GenerateGasGiantMap(system.entities[i]);
                        break;
                }

                // Counts only entities made in this loop; the fixed home entities and the queued
                // extras do not advance the schedule.
                entityCount++;

                // Example: at 100 a whale is queued. At 200 both tests pass and the worm
                // overwrites the whale. At 300 a whale is queued again, and at 400 a worm.
                if (entityCount % 100 == 0)
                {
                    placeExtraNextTime = Constant.ENTITY_TYPE_WHALE;
                }
                if (entityCount % 200 == 0)
                {
                    placeExtraNextTime = Constant.ENTITY_TYPE_WORM;
                }
            }

            // Fills the reserved last slot with the captured type, then sets placeExtraNextTime
            // back to 0.
            switch (placeEntity)
            {
                case Constant.ENTITY_TYPE_WHALE:
                    system.entities[entityNumber] = new Entity(LanguageUtil.GenerateUnknownName(), Constant.ENTITY_TYPE_WHALE, 0, random.Next(40, 180), random.Next(36) * 10, true, 30, 4, 100);
                    placeExtraNextTime = 0;
                    break;
                case Constant.ENTITY_TYPE_WORM:
                    system.entities[entityNumber] = new Entity(LanguageUtil.GenerateUnknownName(), Constant.ENTITY_TYPE_WORM, 0, random.Next(40, 180), random.Next(36) * 10, false, 20, 100, 25);
                    placeExtraNextTime = 0;
                    break;
            }

            // The sorted order, by ascending angle, is the order that the "first planet" searches
            // in GenerateCosmos follow.
            system.entities = SortEntitiesByAngle(system.entities);
        }

        /// <summary>
        /// Entity count by system type, with exclusive upper bounds: types 1, 2 and 4–7 get 0–7,
        /// type 3 gets 0 or 1, and every other type gets 4–11. A count of 0 can happen, and
        /// PlaceCollectibles checks for empty entity arrays to cover it.
        /// </summary>
        private static int GetEntityNumberForSystem(byte type)
        {
            return type switch
            {
                1 or 2 => random.Next(0, 8),
                3 => random.Next(0, 2),
                7 => random.Next(0, 8),
                4 or 5 or 6 => random.Next(0, 8),
                _ => random.Next(4, 12),
            };
        }

        /// <summary>
        /// Rolls 0–99. Under 20 gives rocks, 20–39 material, 40–59 a moon, 60–79 a rocky planet,
        /// 80–89 a gas giant and 90–91 a ship. 92–99 gives a station, or a ship if the system
        /// already has a station. The system type then rejects some results by calling this method
        /// again, so each rejection is a fresh roll made through recursion rather than a loop.
        /// </summary>
        private static byte GetEntityForSystem(System system)
        {
            int chance = random.Next(100);

            byte type;
            if (chance < 20)
            {
                type = Constant.ENTITY_TYPE_ROCKS;
            }
            else if (chance < 40)
            {
                type = Constant.ENTITY_TYPE_MATERIAL;
            }
            else if (chance < 60)
            {
                type = Constant.ENTITY_TYPE_MOON;
            }
            else if (chance < 80)
            {
                type = Constant.ENTITY_TYPE_PLANET;
            }
            else if (chance < 90)
            {
                type = Constant.ENTITY_TYPE_GAS_GIANT;
            }
            else if (chance < 92)
            {
                type = Constant.ENTITY_TYPE_SHIP;
            }
            else if (system.hasStation)
            {
                type = Constant.ENTITY_TYPE_SHIP;
            }
            else
            {
                type = Constant.ENTITY_TYPE_STATION;
            }

            // Restrictions by system type: 1 and 2 reject rocky planets and gas giants, and 3
            // accepts only ships and stations. 7 rejects moons and rocky planets, and 4–6 accept
            // only rocks and material. All other types take the roll as it is.
            switch (system.type)
            {
                case 2 or 1:
                    if (type.Equals(Constant.ENTITY_TYPE_PLANET) || type.Equals(Constant.ENTITY_TYPE_GAS_GIANT))
                    {
                        return GetEntityForSystem(system);
                    }
                    else
                    {
                        return type;
                    }
                // Only 10% of raw rolls survive for type 3, so on average about ten nested calls
                // are made, with no fixed limit on depth. Type 3 systems from GenerateSystem have
                // at most one entity.
                case 3:
                    if (type.Equals(Constant.ENTITY_TYPE_SHIP) || type.Equals(Constant.ENTITY_TYPE_STATION))
                    {
                        return type;
                    }
                    else
                    {
                        return GetEntityForSystem(system);
                    }
                case 7:
                    if (type.Equals(Constant.ENTITY_TYPE_MOON) || type.Equals(Constant.ENTITY_TYPE_PLANET))
                    {
                        return GetEntityForSystem(system);
                    }
                    else
                    {
                        return type;
                    }
                case 4 or 5 or 6:
                    return type switch
                    {
                        Constant.ENTITY_TYPE_ROCKS or Constant.ENTITY_TYPE_MATERIAL => type,
                        _ => GetEntityForSystem(system),
                    };
                default:
                    return type;
            }
        }

        /// <summary>
        /// Selection sort into a new array of the same length. Each pass takes the remaining entity
        /// with the smallest angle and sets its input slot to null, so the input array is emptied
        /// as a side effect. Null entries are skipped and leave null slots at the end of the
        /// result.
        /// </summary>
        private static Entity[] SortEntitiesByAngle(Entity[] entities)
        {
            int count = 0;
            Entity[] sortedEntities = new Entity[entities.Length];
            for (int i = 0; i < entities.Length; i++)
            {
                int lowestIndex = -1;
                // 360 is above every angle in use (0, 1, and multiples of 10 up to 350), so any
                // remaining entity gets picked.
                int lowestValue = 360;

                for (int j = 0; j < entities.Length; j++)
                {
                    Entity entity = entities[j];
                    if (entity != null)
                    {
                        // Because of <=, the last of several equal angles in the input is taken
                        // first.
                        if (entity.angle <= lowestValue)
                        {
                            lowestIndex = j;
                            lowestValue = entity.angle;
                        }
                    }
                }

                if (lowestIndex > -1)
                {
                    sortedEntities[count] = entities[lowestIndex];
                    entities[lowestIndex] = null;
                    count++;
                }
            }

            return sortedEntities;
        }

        /// <summary>
        /// Draws ten roughly circular blobs of rock on a 63 × 31 area, using one random ground
        /// value from 1 to 14. A rock field whose running number in the attempt leaves remainder 10
        /// when divided by 25 also gets five fixed ring patterns and a new name.
        /// </summary>
        private static void GenerateRocksMap(Entity entity)
        {
            // Generate some rocks
            int hexCount = 1;
            byte[] groundHexes = new byte[hexCount];
            for (int i = 0; i < hexCount; i++)
            {
                // Next(1, 15) gives 1–14; the value 1 is the one that also sets hasLithrogen
                // below.
                groundHexes[i] = (byte)random.Next(1, 15);
            }

            foreach (byte hex in groundHexes)
            {
                for (byte i = 0; i < 10; i++)
                {
                    // Blob centres are drawn from 0–63 and 0–31, one beyond the accepted tile
                    // range on each axis, so blobs near the far edge are partly clipped.
                    int centerx = random.Next(0, 64);
                    int centery = random.Next(0, 32);
                    for (int j = 0; j < 360; j += 5)
                    {
                        // The bound random.Next(10) is drawn again on every check, so a ray ends
                        // the first time k is not below a fresh roll. k = 1 continues with
                        // probability 8/10 and k = 2 with 7/10, so most rays are short.
                        for (int k = 1; k < random.Next(10); k++)
                        {
                            int x = (int)(centerx + Math.Cos(j * Constant.DEGREES_TO_RADIANS) * k);
                            int y = (int)(centery + Math.Sin(j * Constant.DEGREES_TO_RADIANS) * k);

                            // Only columns 0–62 and rows 0–30 are written.
                            if (x >= 0 && x < 63 && y >= 0 && y < 31)
                            {
                                // Out of 160 values: 0 (1/160) sets ground 98 with air 103, and
                                // 1–19 (19/160) ground 98 with air 102. 20–59 (40/160) sets the
                                // blob's ground value, and 60–159 (100/160) plain ground 98.
                                int rng = random.Next(160);
                                if (rng == 0)
                                {
                                    entity.SetGroundRaw(x, y, 98);
                                    entity.SetAirRaw(x, y, 103);
                                }
                                else if (rng < 20)
                                {
                                    entity.SetGroundRaw(x, y, 98);
                                    entity.SetAirRaw(x, y, 102);
                                }
                                else if (rng < 60)
                                {
                                    entity.SetGroundRaw(x, y, hex);
                                    if (hex == 1)
                                    {
                                        entity.hasLithrogen = true;
                                    }
                                }
                                else
                                {
                                    entity.SetGroundRaw(x, y, 98);
                                }
                            }
                        }
                    }
                }
            }

            // totalRockCount was incremented before this map was built, so this condition picks
            // the 10th, 35th, 60th and so on rock field of the attempt. Its name becomes the
            // localized word for rocks plus "X".
            if (totalRockCount % 25 == 10)
            {
                entity.name = ProgramState.language.GetText("rocks") + " X";
                for (int j = 0; j < 5; j++)
                {
                    int planetCenterx, planetCentery;
                    // j = 0 uses the default centre (32, 8); the other four centres are fixed as
                    // well.
                    switch (j)
                    {
                        case 1:
                            planetCenterx = 16;
                            planetCentery = 16;
                            break;
                        case 2:
                            planetCenterx = 48;
                            planetCentery = 16;
                            break;
                        case 3:
                            planetCenterx = 24;
                            planetCentery = 24;
                            break;
                        case 4:
                            planetCenterx = 40;
                            planetCentery = 24;
                            break;
                        default:
                            planetCenterx = 32;
                            planetCentery = 8;
                            break;
                    }
                    for (int k = 0; k < 360; k += 5)
                    {
                        for (int l = 1; l < 6; l++)
                        {
                            int x = (int)(planetCenterx + Math.Cos(k * Constant.DEGREES_TO_RADIANS) * l);
                            int y = (int)(planetCentery + Math.Sin(k * Constant.DEGREES_TO_RADIANS) * l);

                            if (x >= 0 && x < 63 && y >= 0 && y < 31)
                            {
                                // Around each centre, rings 1–3 get ground 98 with cleared air,
                                // and rings 4–5 clear both layers to 0. The centre tile is then
                                // set to ground 130.
                                if (l <= 3)
                                {
                                    entity.SetGroundRaw(x, y, 98);
                                    entity.SetAirRaw(x, y, 0);
                                }
                                else
                                {
                                    entity.SetGroundRaw(x, y, 0);
                                    entity.SetAirRaw(x, y, 0);
                                }
                            }
                        }
                    }
                    entity.SetGroundRaw(planetCenterx, planetCentery, 130);
                    entity.SetAirRaw(planetCenterx, planetCentery, 0);
                }
            }
        }

        /// <summary>
        /// Builds a moon surface in three passes. First comes a crater ellipse with banded top and
        /// bottom rows. Next, three kinds of rock are scattered by random walks that wrap around a
        /// 128 × 32 area. Last, a random number of raised rings is drawn.
        /// </summary>
        private static void GenerateMoonMap(Entity entity)
        {
            // Make a big ol' meteor crater
            int meteorCraterCenterX = 32;
            int meteorCraterCenterY = 16;
            // Moon distances are 30–159, so this depth is 1–7. Example: distance 100 gives 5. Rows
            // below 5 and above 27 take tile 102, and in rows 4 and 28 each tile is 102 one time
            // in four and 98 otherwise.
            int meteorCraterDepth = (entity.distance / 20);
            for (int i = 0; i < 360; i++)
            {
                for (int j = 1; j < 32; j++)
                {
                    // The horizontal radius j reaches 31 while the vertical one is halved, so the
                    // ellipse spans columns 1–63 and rows 1–31 around (32, 16). Truncation to int
                    // makes neighbouring angles hit the same tiles.
                    int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                    int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                    byte meteorCraterPosition = 98;
                    if (meteorCraterCenterY + y < meteorCraterDepth || meteorCraterCenterY + y > 32 - meteorCraterDepth)
                    {
                        if (meteorCraterCenterY + y == meteorCraterDepth - 1 || meteorCraterCenterY + y == 33 - meteorCraterDepth)
                        {
                            meteorCraterPosition = random.Next(4) == 0 ? (byte)102 : (byte)98;
                        }
                        else
                        {
                            meteorCraterPosition = 102;
                        }
                    }

                    entity.SetGroundRaw(meteorCraterCenterX + x, meteorCraterCenterY + y, meteorCraterPosition);
                    // Each tile is written twice, the second copy shifted right by
                    // GetEditableWidth, and the air layer is cleared at both copies.
                    entity.SetGroundRaw(meteorCraterCenterX + entity.GetEditableWidth() + x, meteorCraterCenterY + y, meteorCraterPosition);
                    entity.SetAirRaw(meteorCraterCenterX + x, meteorCraterCenterY + y, 0);
                    entity.SetAirRaw(meteorCraterCenterX + entity.GetEditableWidth() + x, meteorCraterCenterY + y, 0);
                }
            }

            // Add in some rocks on the ground
            int hexCount = 3;
            // Three random ground values from 1 to 14, each walked in five clusters.
            byte[] groundHexes = new byte[hexCount];
            for (int i = 0; i < hexCount; i++)
            {
                groundHexes[i] = (byte)random.Next(1, 15);
            }

            int clusterCount = 5;
            foreach (byte hex in groundHexes)
            {
                int width = 20;
                // The value 1 walks eight times as far: 160 steps instead of 20.
                if (hex == 1)
                {
                    width *= 8;
                }

                for (byte i = 0; i < clusterCount; i++)
                {
                    int clusterCentreX = random.Next(0, 128);
                    int clusterCentreY = random.Next(0, 32);

                    // For values other than 1, branchLength reaches 0 after the first step, so the
                    // direction is redrawn at every step. For the value 1, the first eight steps
                    // go straight and every later step redraws, since branchLength keeps falling
                    // below 0.
                    int branchLength = hex == 1 ? 8 : 1;

                    byte direction = (byte)random.Next(4);
                    for (byte j = 0; j < width; j++)
                    {
                        switch (direction)
                        {
                            // Direction codes are 0 up, 1 right, 2 down and 3 left. Leaving the
                            // 128 × 32 area on one side re-enters it on the other.
                            default: // Up
                                clusterCentreY--;
                                if (clusterCentreY < 0)
                                {
                                    clusterCentreY += 32;
                                }
                                break;
                            case 2: // Down
                                clusterCentreY++;
                                if (clusterCentreY > 31)
                                {
                                    clusterCentreY -= 32;
                                }
                                break;
                            case 1: // Right
                                clusterCentreX++;
                                if (clusterCentreX > 127)
                                {
                                    clusterCentreX -= 128;
                                }
                                break;
                            case 3: // Left
                                clusterCentreX--;
                                if (clusterCentreX < 0)
                                {
                                    clusterCentreX += 128;
                                }
                                break;
                        }

                        // A walk replaces only plain ground 98, so crater bands and earlier rock
                        // stay untouched.
                        if (entity.GetGroundRaw(clusterCentreX, clusterCentreY) == 98)
                        {
                            entity.SetGroundRaw(clusterCentreX, clusterCentreY, hex);
                            if (hex == 1)
                            {
                                entity.hasLithrogen = true;
                            }
                        }

                        branchLength--;
                        if (branchLength <= 0)
                        {
                            direction = (byte)random.Next(4);
                        }
                    }
                }
            }

            // Place some high grounds
            int highGroundCount = random.Next(64);
            // Up to 63 ellipse outlines of radius 3–11, drawn at 5-degree steps with half height.
            // Air 93 goes only where the ground is 98 or 99 and the point lies strictly inside
            // 1–126 by 1–30. Points outside that range are dropped rather than wrapped.
            for (int i = 0; i < highGroundCount; i++)
            {
                int rockSmudgeCenterX = random.Next(0, 128);
                int rockSmudgeCenterY = random.Next(0, 32);
                int rockSmudgeSize = random.Next(3, 12);
                for (int j = 0; j < 360; j += 5)
                {
                    int x = (int)(rockSmudgeCenterX + Math.Cos(j * Constant.DEGREES_TO_RADIANS) * rockSmudgeSize);
                    int y = (int)(rockSmudgeCenterY + 0.5 * Math.Sin(j * Constant.DEGREES_TO_RADIANS) * rockSmudgeSize);

                    if (x > 0 && y > 0 && x < 127 && y < 31)
                    {
                        if (entity.GetGroundRaw(x, y) == 98 || entity.GetGroundRaw(x, y) == 99)
                        {
                            entity.SetAirRaw(x, y, 93);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a rocky planet's surface. It lays the banded ellipse base, then rock clusters and
        /// swamp walks that wrap over 256 × 64, raised rings, and a few single air tiles. It also
        /// stores hasCivilisation on the entity, which the homeworld searches and PlaceCollectibles
        /// read.
        /// </summary>
        public static void GenerateBarrenPlanetMap(Entity entity, bool hasCivilisation, bool first)
        {
            // Make a floor, ceiling, horizon lines and ripcord
            int planetCenterx = 64;
            int planetCentery = 32;
            // Planet distances are 40–179, giving depths 2–8, and the home planet at distance 80
            // gets 4. The banding follows the moon rule on a 64-row ellipse: depth 4 puts rows
            // below 4 and above 60 at tile 102, and rows 3 and 61 are mixed with the base tile.
            int planetInnerDepth = (entity.distance / 20);
            entity.hasCivilisation = hasCivilisation;
            for (int i = 0; i < 360; i++)
            {
                for (int j = 1; j < 64; j++)
                {
                    int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                    int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                    byte planetPosition = 99;
                    if (planetCentery + y < planetInnerDepth || planetCentery + y > 64 - planetInnerDepth)
                    {
                        if (planetCentery + y == planetInnerDepth - 1 || planetCentery + y == 65 - planetInnerDepth)
                        {
                            planetPosition = random.Next(4) == 0 ? (byte)102 : (byte)99;
                        }
                        else
                        {
                            planetPosition = 102;
                        }
                    }

                    entity.SetGroundRaw(planetCenterx + x, planetCentery + y, planetPosition);
                    // Same double write as on the moon, shifted right by GetEditableWidth; the air
                    // layer gets 15 at both copies.
                    entity.SetGroundRaw(planetCenterx + entity.GetEditableWidth() + x, planetCentery + y, planetPosition);
                    entity.SetAirRaw(planetCenterx + x, planetCentery + y, 15);
                    entity.SetAirRaw(planetCenterx + entity.GetEditableWidth() + x, planetCentery + y, 15);
                }
            }

            // Add in some rocks on the ground
            int hexCount = 5;
            byte[] groundHexes = new byte[hexCount];
            for (int i = 0; i < hexCount; i++)
            {
                // Each of the five values starts as 1–14. A one-in-ten roll turns it into 101, and
                // a second, independent one-in-ten roll turns it into 100; the second roll wins
                // when both hit.
                groundHexes[i] = (byte)random.Next(1, 15);
                if (random.Next(10) == 0)
                {
                    groundHexes[i] = 101;
                }
                if (random.Next(10) == 0)
                {
                    groundHexes[i] = 100;
                }
            }

            int clusterCount = 5;
            foreach (byte hex in groundHexes)
            {
                int width = 30;
                // Values 1, 101 and 100 walk 240 steps and all others 30; a byte loop counter is
                // enough since 240 is below 256.
                switch (hex)
                {
                    case 1:
                    case 101:
                    case 100:
                        width *= 8;
                        break;
                }

                for (byte i = 0; i < clusterCount; i++)
                {
                    int clusterCentreX = random.Next(0, 256);
                    int clusterCentreY = random.Next(0, 64);

                    // Only the value 1 keeps a straight first run of eight steps; 101 and 100
                    // redraw their direction at every step like the rest.
                    int branchLength = hex == 1 ? 8 : 1;

                    byte direction = (byte)random.Next(4);
                    for (byte j = 0; j < width; j++)
                    {
                        switch (direction)
                        {
                            default: // Up
                                clusterCentreY--;
                                if (clusterCentreY < 0)
                                {
                                    clusterCentreY += 64;
                                }
                                break;
                            case 2: // Down
                                clusterCentreY++;
                                if (clusterCentreY > 63)
                                {
                                    clusterCentreY -= 64;
                                }
                                break;
                            case 1: // Right
                                clusterCentreX++;
                                if (clusterCentreX > 255)
                                {
                                    clusterCentreX -= 256;
                                }
                                break;
                            case 3: // Left
                                clusterCentreX--;
                                if (clusterCentreX < 0)
                                {
                                    clusterCentreX += 256;
                                }
                                break;
                        }

                        // Walks replace only ground 99, the base fill, so bands and earlier
                        // clusters are kept.
                        if (entity.GetGroundRaw(clusterCentreX, clusterCentreY) == 99)
                        {
                            entity.SetGroundRaw(clusterCentreX, clusterCentreY, hex);
                            if (hex == 1)
                            {
                                entity.hasLithrogen = true;
                            }
                        }

                        branchLength--;
                        if (branchLength <= 0)
                        {
                            direction = (byte)random.Next(4);
                        }
                    }
                }
            }

            // Oh good, swamp
            if (hasCivilisation)
            {
                // The bound 5 + random.Next(30) is drawn anew on every check. The first five walks
                // always happen, and each further walk needs a fresh roll above its index; the
                // sixth needs a roll of at least 1, which is 29 in 30. Each walk takes 100 steps
                // and redraws its direction at every step.
                for (int i = 0; i < 5 + random.Next(30); i++)
                {
                    int swampCentreX = random.Next(0, 256);
                    int swampCentreY = random.Next(0, 64);

                    byte direction = (byte)random.Next(4);
                    for (int j = 0; j < 100; j++)
                    {
                        switch (direction)
                        {
                            default: // Up
                                swampCentreY--;
                                if (swampCentreY < 0)
                                {
                                    swampCentreY += 64;
                                }
                                break;
                            case 2: // Down
                                swampCentreY++;
                                if (swampCentreY > 63)
                                {
                                    swampCentreY -= 64;
                                }
                                break;
                            case 1: // Right
                                swampCentreX++;
                                if (swampCentreX > 255)
                                {
                                    swampCentreX -= 256;
                                }
                                break;
                            case 3: // Left
                                swampCentreX--;
                                if (swampCentreX < 0)
                                {
                                    swampCentreX += 256;
                                }
                                break;
                        }

                        // Any non-zero ground tile becomes swamp: one step in eight gives ground
                        // 99 with air 103, and the rest give ground 192 with air 15.
                        if (entity.GetGroundRaw(swampCentreX, swampCentreY) != 0)
                        {
                            if (random.Next(8) == 0)
                            {
                                entity.SetGroundRaw(swampCentreX, swampCentreY, 99);
                                entity.SetAirRaw(swampCentreX, swampCentreY, 103);
                            }
                            else
                            {
                                entity.SetGroundRaw(swampCentreX, swampCentreY, 192);
                                entity.SetAirRaw(swampCentreX, swampCentreY, 15);
                            }
                        }

                        direction = (byte)random.Next(4);
                    }
                }
            }

            // Place some high grounds
            for (int i = 0; i < random.Next(32); i++)
            {
                // The loop bound random.Next(32) is drawn anew on each check, so the number of
                // raised rings is random and leans small; even the first ring needs a roll of at
                // least 1. The rings follow the moon rule scaled to 256 × 64.
                int rockSmudgeCenterX = random.Next(0, 256);
                int rockSmudgeCenterY = random.Next(0, 64);
                int rockSmudgeSize = random.Next(3, 12);
                for (int j = 0; j < 360; j += 5)
                {
                    int x = (int)(rockSmudgeCenterX + Math.Cos(j * Constant.DEGREES_TO_RADIANS) * rockSmudgeSize);
                    int y = (int)(rockSmudgeCenterY + 0.5 * Math.Sin(j * Constant.DEGREES_TO_RADIANS) * rockSmudgeSize);

                    if (x > 0 && y > 0 && x < 255 && y < 63)
                    {
                        if (entity.GetGroundRaw(x, y) == 98 || entity.GetGroundRaw(x, y) == 99)
                        {
                            entity.SetAirRaw(x, y, 93);
                        }
                    }
                }
            }

            // Place some corn
            for (int i = 0; i < random.Next(4); i++)
            {
                // The loop above also redraws random.Next(4) on every check. One tile is tried
                // with probability 3/4, a second with 3/4 × 1/2, and a third with 3/4 × 1/2 × 1/4.
                // Edge tiles are skipped, and only ground 98 or 99 takes the air value.
                int cornCentreX = random.Next(0, 256);
                int cornCentreY = random.Next(0, 64);

                if (cornCentreX > 0 && cornCentreY > 0 && cornCentreX < 255 && cornCentreY < 63)
                {
                    if (entity.GetGroundRaw(cornCentreX, cornCentreY) == 98 || entity.GetGroundRaw(cornCentreX, cornCentreY) == 99)
                    {
                        entity.SetAirRaw(cornCentreX, cornCentreY, random.Next(2) == 0 ? (byte)116 : (byte)120);
                    }
                }
            }
        }

        /// <summary>
        /// Same structure as the barren map, but the base ellipse is filled with ground 1 instead
        /// of 99, and the entity is always marked hasLithrogen. Land masses are painted over the
        /// base before the rocks, swamp and single air tiles. There is no raised-ring pass.
        /// </summary>
        public static void GenerateWaterWorldPlanetMap(Entity entity, bool hasCivilisation, bool first)
        {
            // Make a floor, ceiling, horizon lines and ripcord
            int planetCenterx = 64;
            int planetCentery = 32;
            int planetInnerDepth = (entity.distance / 20);
            entity.hasLithrogen = true;
            entity.hasCivilisation = hasCivilisation;
            for (int i = 0; i < 360; i++)
            {
                for (int j = 1; j < 64; j++)
                {
                    int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                    int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                    byte planetPosition = 1;
                    if (planetCentery + y < planetInnerDepth || planetCentery + y > 64 - planetInnerDepth)
                    {
                        if (planetCentery + y == planetInnerDepth - 1 || planetCentery + y == 65 - planetInnerDepth)
                        {
                            planetPosition = random.Next(4) == 0 ? (byte)102 : (byte)1;
                        }
                        else
                        {
                            planetPosition = 102;
                        }
                    }

                    entity.SetGroundRaw(planetCenterx + x, planetCentery + y, planetPosition);
                    entity.SetGroundRaw(planetCenterx + entity.GetEditableWidth() + x, planetCentery + y, planetPosition);
                    entity.SetAirRaw(planetCenterx + x, planetCentery + y, 15);
                    entity.SetAirRaw(planetCenterx + entity.GetEditableWidth() + x, planetCentery + y, 15);
                }
            }

            // Add in some land masses
            for (int i = 0; i < 5 + random.Next(35); i++)
            {
                // The mass count uses the same redrawn-bound pattern, giving at least five and at
                // most 39. So does the step count random.Next(30) per mass, which can be zero.
                // brushSize is 2–9, and each step moves the centre by up to brushSize columns and
                // half that in rows, using separate random angles for the two axes.
                int brushSize = 2 + random.Next(8);
                int centreX = random.Next(0, 256);
                int centreY = random.Next(0, 64);
                for (int j = 0; j < random.Next(30); j++)
                {
                    centreX += (int)(Math.Sin(random.Next(360) * Constant.DEGREES_TO_RADIANS) * brushSize);
                    centreY += (int)(-Math.Cos(random.Next(360) * Constant.DEGREES_TO_RADIANS) * brushSize * 0.5);

                    // Each step paints filled rings from radius 1 outward. The two outermost rings
                    // turn ground 1 into 99, and the next two turn 1 or 99 into 100. Rings nearer
                    // the centre turn 1, 99 or 100 into 99 (one time in three) or 101. Example:
                    // brushSize 5 uses radii 1–4, with 3–4 outer and 1–2 in the second band, so
                    // there is no inner band. brushSize 2 paints only an outer ring at radius 1.
                    for (int k = 0; k < 360; k++)
                    {
                        for (int l = 1; l < brushSize; l++)
                        {
                            int x = (int)(Math.Sin(k * Constant.DEGREES_TO_RADIANS) * l);
                            int y = (int)(-Math.Cos(k * Constant.DEGREES_TO_RADIANS) * l * 0.5);
                            // This pass uses GetGround and SetGround rather than the raw
                            // accessors, and it skips tiles that read 0.
                            byte terrainPos = entity.GetGround(centreX + x, centreY + y);
                            if (terrainPos != 0)
                            {
                                if (l >= brushSize - 2)
                                {
                                    if (terrainPos == 1)
                                    {
                                        entity.SetGround(centreX + x, centreY + y, 99);
                                    }
                                }
                                else if (l >= brushSize - 4)
                                {
                                    if (terrainPos == 1 || terrainPos == 99)
                                    {
                                        entity.SetGround(centreX + x, centreY + y, 100);
                                    }
                                }
                                else
                                {
                                    switch (terrainPos)
                                    {
                                        case 1 or 99 or 100:
                                            entity.SetGround(centreX + x, centreY + y, random.Next(3) == 0 ? (byte)99 : (byte)101);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Add in some rocks on the ground
            int hexCount = 5;
            byte[] groundHexes = new byte[hexCount];
            for (int i = 0; i < hexCount; i++)
            {
                groundHexes[i] = (byte)random.Next(1, 15);
                if (random.Next(10) == 0)
                {
                    groundHexes[i] = 101;
                }
                if (random.Next(10) == 0)
                {
                    groundHexes[i] = 100;
                }
            }

            // Five times as many clusters per value as on barren planets.
            int clusterCount = 25;
            foreach (byte hex in groundHexes)
            {
                int width = 30;
                switch (hex)
                {
                    case 1:
                    case 101:
                    case 100:
                        width *= 8;
                        break;
                }

                for (byte i = 0; i < clusterCount; i++)
                {
                    int clusterCentreX = random.Next(0, 256);
                    int clusterCentreY = random.Next(0, 64);

                    int branchLength = hex == 1 ? 8 : 1;

                    byte direction = (byte)random.Next(4);
                    for (byte j = 0; j < width; j++)
                    {
                        switch (direction)
                        {
                            default: // Up
                                clusterCentreY--;
                                if (clusterCentreY < 0)
                                {
                                    clusterCentreY += 64;
                                }
                                break;
                            case 2: // Down
                                clusterCentreY++;
                                if (clusterCentreY > 63)
                                {
                                    clusterCentreY -= 64;
                                }
                                break;
                            case 1: // Right
                                clusterCentreX++;
                                if (clusterCentreX > 255)
                                {
                                    clusterCentreX -= 256;
                                }
                                break;
                            case 3: // Left
                                clusterCentreX--;
                                if (clusterCentreX < 0)
                                {
                                    clusterCentreX += 256;
                                }
                                break;
                        }

                        // Rocks go only onto land (99, 100 or 101), never onto ground 1 or band
                        // tile 102. hasLithrogen is not touched, since it is already true.
                        if (entity.GetGroundRaw(clusterCentreX, clusterCentreY) is 99 or 100 or 101)
                        {
                            entity.SetGroundRaw(clusterCentreX, clusterCentreY, hex);
                        }

                        branchLength--;
                        if (branchLength <= 0)
                        {
                            direction = (byte)random.Next(4);
                        }
                    }
                }
            }

            // Oh good, swamp
            if (hasCivilisation)
            {
                for (int i = 0; i < 5 + random.Next(30); i++)
                {
                    int swampCentreX = random.Next(0, 256);
                    int swampCentreY = random.Next(0, 64);

                    byte direction = (byte)random.Next(4);
                    for (int j = 0; j < 100; j++)
                    {
                        switch (direction)
                        {
                            default: // Up
                                swampCentreY--;
                                if (swampCentreY < 0)
                                {
                                    swampCentreY += 64;
                                }
                                break;
                            case 2: // Down
                                swampCentreY++;
                                if (swampCentreY > 63)
                                {
                                    swampCentreY -= 64;
                                }
                                break;
                            case 1: // Right
                                swampCentreX++;
                                if (swampCentreX > 255)
                                {
                                    swampCentreX -= 256;
                                }
                                break;
                            case 3: // Left
                                swampCentreX--;
                                if (swampCentreX < 0)
                                {
                                    swampCentreX += 256;
                                }
                                break;
                        }

                        // Unlike on barren planets, swamp also skips ground 1, not only empty
                        // ground.
                        if (entity.GetGroundRaw(swampCentreX, swampCentreY) != 0 && entity.GetGroundRaw(swampCentreX, swampCentreY) != 1)
                        {
                            if (random.Next(8) == 0)
                            {
                                entity.SetGroundRaw(swampCentreX, swampCentreY, 99);
                                entity.SetAirRaw(swampCentreX, swampCentreY, 103);
                            }
                            else
                            {
                                entity.SetGroundRaw(swampCentreX, swampCentreY, 192);
                                entity.SetAirRaw(swampCentreX, swampCentreY, 15);
                            }
                        }

                        direction = (byte)random.Next(4);
                    }
                }
            }

            // Place some corn
            for (int i = 0; i < random.Next(4); i++)
            {
                // Same single-tile pass as on barren planets, with the same redrawn bound.
                int cornCentreX = random.Next(0, 256);
                int cornCentreY = random.Next(0, 64);

                if (cornCentreX > 0 && cornCentreY > 0 && cornCentreX < 255 && cornCentreY < 63)
                {
                    if (entity.GetGroundRaw(cornCentreX, cornCentreY) == 98 || entity.GetGroundRaw(cornCentreX, cornCentreY) == 99)
                    {
                        entity.SetAirRaw(cornCentreX, cornCentreY, random.Next(2) == 0 ? (byte)116 : (byte)120);
                    }
                }
            }
        }

        /// <summary>
        /// With probability 1/10, or always when first is true, builds a petroop station near one
        /// of four corners chosen at random: (4, 4), (124, 4), (4, 60) or (124, 60). The 5 × 5
        /// footprint then covers columns 2–6 or 122–126 and rows 2–6 or 58–62.
        /// </summary>
        public static void GeneratePlanetPetroopStation(Entity entity, bool first)
        {
            if (random.Next(10) == 0 || first)
            {
                // Next(4) gives 0–3, and 0 falls to the default case at (124, 4).
                switch (random.Next(4))
                {
                    case 1:
                        GeneratePetroopStation(entity, 4, 4);
                        break;
                    case 2:
                        GeneratePetroopStation(entity, 124, 60);
                        break;
                    case 3:
                        GeneratePetroopStation(entity, 4, 60);
                        break;
                    default:
                        GeneratePetroopStation(entity, 124, 4);
                        break;
                }
            }
        }

        /// <summary>
        /// Lays a 5 × 5 block of plating centred on (x, z) and clears its four corners to ground 0.
        /// It then puts fixed air tiles on the centre row and on three diagonal neighbours of the
        /// centre.
        /// </summary>
        private static void GeneratePetroopStation(Entity entity, short x, short z)
        {
            for (int i = x - 2; i <= x + 2; i++)
            {
                for (int j = z - 2; j <= z + 2; j++)
                {
                    entity.SetGroundRaw(i, j, Constant.TILE_PLATING);
                }
            }

            entity.SetGroundRaw(x - 2, z - 2, 0);
            entity.SetGroundRaw(x + 2, z - 2, 0);
            entity.SetGroundRaw(x - 2, z + 2, 0);
            entity.SetGroundRaw(x + 2, z + 2, 0);
            entity.SetAirRaw(x - 1, z - 1, 121);

            entity.SetAirRaw(x - 1, z, 95);
            entity.SetAirRaw(x, z, 95);
            entity.SetAirRaw(x + 1, z, 95);
            entity.SetAirRaw(x + 1, z + 1, 126);
            entity.SetAirRaw(x - 1, z + 1, 126);
        }

        /// <summary>
        /// Draws a spiral of gas clusters over a 128 × 64 area: 62 layers from depth 63 down to 2.
        /// Each layer is centred on an ellipse point around (64, 32) that turns 20 degrees per
        /// layer while its radius shrinks by one. Half the layers, chosen by a coin toss each, get
        /// eight ten-step random walks from that point.
        /// </summary>
        private static void GenerateGasGiantMap(Entity entity)
        {
            int hexCount = 3;
            byte[] groundHexes = new byte[hexCount];
            for (int i = 0; i < hexCount; i++)
            {
                groundHexes[i] = (byte)random.Next(1, 15);
            }

            int clusterCount = 8;
            int width = 10;
            int depth = 63;
            int rotation = 0;
            // The starting gas is one of the three values; the value 1 sets hasLithrogen whenever
            // it is actually written.
            byte gas = groundHexes[random.Next(groundHexes.Length)];
            int layersSinceSwitch = 0;

            for (; depth > 1; depth--)
            {
                // Example: the first layer, depth 63 at rotation 0, is centred at (127, 32). The
                // second, radius 62 at 20 degrees, is centred at (122, 42).
                int centreX = (int)(64 + Math.Cos(rotation * Constant.DEGREES_TO_RADIANS) * depth);
                int centreY = (int)(32 + Math.Sin(rotation * Constant.DEGREES_TO_RADIANS) * depth * 0.5);

                if (random.Next(2) == 0)
                {
                    for (byte i = 0; i < clusterCount; i++)
                    {
                        int clusterCentreX = centreX;
                        int clusterCentreY = centreY;

                        byte direction = (byte)random.Next(4);
                        // Each walk starts at the layer centre and redraws its direction at every
                        // step; x wraps within 0–127 and y within 0–63.
                        for (byte j = 0; j < width; j++)
                        {
                            switch (direction)
                            {
                                default: // Up
                                    clusterCentreY--;
                                    if (clusterCentreY < 0)
                                    {
                                        clusterCentreY += 64;
                                    }
                                    break;
                                case 2: // Down
                                    clusterCentreY++;
                                    if (clusterCentreY > 63)
                                    {
                                        clusterCentreY -= 64;
                                    }
                                    break;
                                case 1: // Right
                                    clusterCentreX++;
                                    if (clusterCentreX > 127)
                                    {
                                        clusterCentreX -= 128;
                                    }
                                    break;
                                case 3: // Left
                                    clusterCentreX--;
                                    if (clusterCentreX < 0)
                                    {
                                        clusterCentreX += 128;
                                    }
                                    break;
                            }

                            // Per step, 20 of 160 values give ground 98 with air 102, 40 give the
                            // current gas, and 100 give plain ground 98.
                            int rng = random.Next(160);
                            if (rng < 20)
                            {
                                entity.SetGroundRaw(clusterCentreX, clusterCentreY, 98);
                                entity.SetAirRaw(clusterCentreX, clusterCentreY, 102);
                            }
                            else if (rng < 60)
                            {
                                entity.SetGroundRaw(clusterCentreX, clusterCentreY, gas);
                                if (gas == 1)
                                {
                                    entity.hasLithrogen = true;
                                }
                            }
                            else
                            {
                                entity.SetGroundRaw(clusterCentreX, clusterCentreY, 98);
                            }

                            direction = (byte)random.Next(4);
                        }
                    }
                }

                // layersSinceSwitch equals the number of layers finished before this check, so the
                // first switch happens on the 52nd layer, at depth 12. The counter then restarts
                // with only ten layers left, so there is at most one switch, and it can pick the
                // same value again.
                if (layersSinceSwitch > 50)
                {
                    // Switch element
                    gas = groundHexes[random.Next(groundHexes.Length)];
                    layersSinceSwitch = 0;
                }

                layersSinceSwitch++;
                rotation += 20;
            }
        }

        /// <summary>
        /// Draws one of seven station layouts on a 32 × 16 grid centred at (16, 8); Next(7) chooses
        /// with equal chance. Layouts use plating plus marker tiles such as 104 at the docking
        /// ends. If GameUtil reports the station as a pirate port, one tile in ten other than the
        /// 104 tiles is cleared afterwards.
        /// </summary>
        public static void GenerateStationMap(System system, Entity entity)
        {
            int centreX = 16;
            int centreY = 8;
            int scifiProperty = random.Next(7);

            switch (scifiProperty)
            {
                case 0:
                    // A ring with a cross through it
                    for (int i = 0; i < 360; i++)
                    {
                        // Ring of radii 10–13 with half vertical scale, then plating along row 8
                        // (columns 1–30) and along column 16 (rows 1–14).
                        for (int j = 10; j < 14; j++)
                        {
                            int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                            int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                            entity.SetGroundRaw(centreX + x, centreY + y, Constant.TILE_PLATING);
                        }
                    }
                    for (int i = 1; i < 31; i++)
                    {
                        entity.SetGroundRaw(i, 8, Constant.TILE_PLATING);
                    }
                    for (int i = 1; i < 15; i++)
                    {
                        entity.SetGroundRaw(16, i, Constant.TILE_PLATING);
                    }

                    // Docking markers go at both ends of the cross; the right-hand one uses
                    // GetWidth() − 1 rather than a fixed column.
                    entity.SetGroundRaw(1, centreY, 104);
                    entity.SetGroundRaw(entity.GetWidth() - 1, centreY, 104);
                    entity.SetGroundRaw(centreX, 1, 104);
                    entity.SetGroundRaw(centreX, 15, 104);
                    break;
                case 1:
                    // A nice big metal circle
                    for (int i = 0; i < 360; i += 2)
                    {
                        // Filled disc of radius 15 at 2-degree steps with half height, covering
                        // columns 1–31 and rows 1–15.
                        for (int j = 1; j < 16; j++)
                        {
                            int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                            int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                            entity.SetGroundRaw(centreX + x, centreY + y, Constant.TILE_PLATING);
                        }
                    }

                    // Add ripcord
                    for (int i = 0; i < 32; i++)
                    {
                        // Row 8 gets tile 130 across all 32 columns, overwriting the plating the
                        // disc put there.
                        entity.SetGroundRaw(i, 8, 130);
                    }

                    // Add planet
                    {
                        // A small ring of tile 130, up to 4 columns wide, centred five columns
                        // right of and two rows above the station centre at (21, 6), with plating
                        // restored at its middle.
                        int planetDiam = 5;
                        int planetRad = planetDiam / 2;
                        for (int i = 0; i < 360; i += 5)
                        {
                            for (int j = 1; j < planetDiam; j++)
                            {
                                int x = (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * j);
                                int y = (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * j * 0.5);

                                entity.SetGroundRaw(centreX + planetDiam + x, centreY - planetRad + y, 130);
                            }
                        }
                        entity.SetGroundRaw(centreX + planetDiam, centreY - planetRad, Constant.TILE_PLATING);
                    }

                    // Add docking ports
                    entity.SetGroundRaw(0, centreY, 0);
                    // Both ends of row 8 are cleared and a 104 marker is set just inside each:
                    // columns 0–2 cleared with 104 at column 3, and columns 30–31 cleared with 104
                    // at column 29.
                    entity.SetGroundRaw(1, centreY, 0);
                    entity.SetGroundRaw(2, centreY, 0);
                    entity.SetGroundRaw(3, centreY, 104);

                    entity.SetGroundRaw(31, centreY, 0);
                    entity.SetGroundRaw(30, centreY, 0);
                    entity.SetGroundRaw(29, centreY, 104);
                    break;
                case 2:
                    // It's a wheel bb
                    int inner = 2;
                    // inner 2 and outer 14 limit both rings below to rows 3–13; rad 15 is the
                    // outer ring's horizontal radius.
                    int outer = 16 - inner;
                    int rad = 15;

                    // Add ripcord
                    for (int i = 1; i < 32; i++)
                    {
                        entity.SetGroundRaw(i, centreY, Constant.TILE_PLATING);
                    }
                    for (int i = 0; i < 360; i += 5)
                    {
                        int x = centreX + (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * rad);
                        int y = centreY + (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * rad * 0.5);
                        if (y > inner && y < outer)
                        {
                            entity.SetGroundRaw(x, y, 130);
                        }
                    }
                    for (int i = 0; i < 360; i += 5)
                    {
                        // The second ring halves the horizontal radius but keeps the same vertical
                        // radius of 7.5, so it is a narrower ring of the same height inside the
                        // first.
                        int x = centreX + (int)(Math.Sin(i * Constant.DEGREES_TO_RADIANS) * rad * 0.5);
                        int y = centreY + (int)(-Math.Cos(i * Constant.DEGREES_TO_RADIANS) * rad * 0.5);
                        if (y > inner && y < outer)
                        {
                            entity.SetGroundRaw(x, y, 130);
                        }
                    }

                    // Add docking ports
                    entity.SetGroundRaw(inner * 4, inner, 104);
                    // Markers go on top row 2 and bottom row 14, eight columns in from each side.
                    // A 126 tile sits diagonally below-left of the top-left marker and below-right
                    // of the top-right one.
                    entity.SetGroundRaw(inner * 4 - 1, inner + 1, 126);

                    entity.SetGroundRaw(entity.GetWidth() - (inner * 4), inner, 104);
                    entity.SetGroundRaw(entity.GetWidth() + 1 - (inner * 4), inner + 1, 126);

                    entity.SetGroundRaw(inner * 4, outer, 104);
                    entity.SetGroundRaw(entity.GetWidth() - (inner * 4), outer, 104);
                    break;
                case 3:
                    // It's a ripcord with vertical tubes bb
                    for (int i = 0; i < 32; i++)
                    {
                        // Row 8 gets plating first. Four rows above and three rows below then
                        // alternate tile 110 and 0 by column modulo 4, forming vertical tubes. The
                        // lower pattern is offset two columns from the upper one and turns every
                        // fourth column of row 8, between columns 3 and 30, into 110.
                        entity.SetGroundRaw(i, centreY, Constant.TILE_PLATING);
                    }
                    for (int i = 0; i < 32; i++)
                    {
                        entity.SetGroundRaw(i, centreY - 4, i % 4 == 2 ? (byte)110 : (byte)0);
                        entity.SetGroundRaw(i, centreY - 3, i % 4 != 0 ? (byte)110 : (byte)0);
                        entity.SetGroundRaw(i, centreY - 2, i % 4 != 0 ? (byte)110 : (byte)0);
                        entity.SetGroundRaw(i, centreY - 1, i % 4 == 2 ? (byte)110 : (byte)0);
                    }
                    for (int i = 3; i < 31; i++)
                    {
                        entity.SetGroundRaw(i, centreY, i % 4 == 0 ? (byte)110 : Constant.TILE_PLATING);
                        entity.SetGroundRaw(i, centreY + 1, i % 4 != 2 ? (byte)110 : (byte)0);
                        entity.SetGroundRaw(i, centreY + 2, i % 4 != 2 ? (byte)110 : (byte)0);
                        entity.SetGroundRaw(i, centreY + 3, i % 4 == 0 ? (byte)110 : (byte)0);
                    }

                    // Add docking ports
                    entity.SetGroundRaw(0, centreY, 104);
                    entity.SetGroundRaw(31, centreY, 104);
                    break;
                case 4:
                    // It's a cross bb
                    for (int j = 0; j < 16; j++)
                    {
                        // Each of rows 0–15 gets plating across centreX ± width, so a row with
                        // width 0 gets one tile at column 16 and width 12 spans columns 4–28; the
                        // switch holds the widths row by row.
                        int width;
                        switch (j)
                        {
                            case 0:
                            case 1:
                                width = 0;
                                break;
                            case 2:
                                width = 8;
                                break;
                            case 3:
                                width = 10;
                                break;
                            case 4:
                                width = 12;
                                break;
                            case 7:
                                width = 3;
                                break;
                            case 8:
                                width = 4;
                                break;
                            case 9:
                                width = 5;
                                break;
                            case 15:
                                width = 1;
                                break;
                            default:
                                width = 2;
                                break;
                        }
                        for (int i = centreX - width; i <= centreX + width; i++)
                        {
                            entity.SetGroundRaw(i, j, Constant.TILE_PLATING);
                        }

                        // Add docking port detail
                        entity.SetGroundRaw(centreX - 10, 3, 104);
                        // Marker tiles on row 3 at columns 6, 16 and 26, the two ends and the
                        // middle of that row's span.
                        entity.SetGroundRaw(centreX, 3, 126);
                        entity.SetGroundRaw(centreX + 10, 3, 104);
                    }
                    break;
                case 5:
                    // Big ol' station
                    for (int i = 4; i < 28; i++)
                    {
                        // Each of columns 4–27 gets a vertical bar of half-height width around row
                        // 8. Bars are plating, except columns 13 and 22, which get tile 110 over
                        // rows 2–14. Row 8 is then set back to plating in every column.
                        int width;
                        switch (i)
                        {
                            case 4:
                            case 17:
                            case 24:
                            case 25:
                            case 26:
                            case 5:
                                width = 1;
                                break;
                            case 7:
                            case 8:
                            case 9:
                            case 15:
                            case 20:
                            case 10:
                            case 11:
                                width = 2;
                                break;
                            case 13:
                            case 22:
                                width = 6;
                                break;
                            default:
                                width = 0;
                                break;
                        }
                        for (int j = centreY - width; j <= centreY + width; j++)
                        {
                            entity.SetGroundRaw(i, j, i switch
                            {
                                13 or 22 => 110,
                                _ => Constant.TILE_PLATING,
                            });
                        }

                        entity.SetGroundRaw(i, centreY, Constant.TILE_PLATING);

                        // Add docking port detail
                        entity.SetGroundRaw(4, centreY, 104);
                        // Markers 104 go at both ends of row 8: column 4, the first bar, and
                        // column 28, just past the last.
                        entity.SetGroundRaw(28, centreY, 104);
                    }
                    break;
                default:
                    // it's a mess bb
                    for (int j = 2; j < 30; j++)
                    {
                        // Plating along row 8 (columns 2–29) and column 16 (rows 2–13), plus two
                        // diagonals. For each j from 6 to 25 the tiles are (j, j / 2) and (j, 16 −
                        // j / 2); for example, j = 10 gives (10, 5) and (10, 11).
                        entity.SetGroundRaw(j, centreY, Constant.TILE_PLATING);
                    }
                    for (int j = 2; j < 14; j++)
                    {
                        entity.SetGroundRaw(centreX, j, Constant.TILE_PLATING);
                    }
                    for (int j = 6; j < 26; j++)
                    {
                        entity.SetGroundRaw(j, j / 2, Constant.TILE_PLATING);
                        entity.SetGroundRaw(j, 16 - (j / 2), Constant.TILE_PLATING);
                    }

                    // Add cargo detail
                    {
                        // Ten cargo clusters of six 130 tiles around random points. x runs from 2
                        // to GetWidth() − 3 and y from 2 to 13, so every cluster stays within
                        // columns 1 to GetWidth() − 2 and rows 1–15.
                        for (int r = 0; r < 10; r++)
                        {
                            int x = random.Next(2, entity.GetWidth() - 2);
                            int y = random.Next(2, 14);

                            entity.SetGroundRaw(x, y - 1, 130);
                            entity.SetGroundRaw(x - 1, y, 130);
                            entity.SetGroundRaw(x - 1, y + 1, 130);
                            entity.SetGroundRaw(x + 1, y, 130);
                            entity.SetGroundRaw(x + 1, y + 1, 130);
                            entity.SetGroundRaw(x, y + 2, 130);
                        }
                    }

                    // Add docking port
                    entity.SetGroundRaw(centreX, centreY, 104);
                    // The centre tile is the only docking marker in this layout.
                    break;
            }

            // Wrecks part of the station if it is a pirate port
            if (GameUtil.IsEntityPiratePort(system, entity))
            {
                // Each tile of the 32 × 16 grid is cleared with chance 1/10, but tiles holding 104
                // are kept, so the docking markers survive.
                for (int x = 0; x < 32; x++)
                {
                    for (int y = 0; y < 16; y++)
                    {
                        if (random.Next(10) == 0 && entity.GetGroundRaw(x, y) != 104)
                        {
                            entity.SetGroundRaw(x, y, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places each collectible at most once by random sampling. An item gets up to 128 picks
        /// (1024 for the scrolls) of a random system other than system 0 and a random entity in it,
        /// which must pass the item's type test. On a passing entity, up to 128 random tiles within
        /// GetWidth by GetEditableDepth are tried. A tile is taken when it passes the ground test
        /// and its air value is below TILE_COLLECTIBLES_START.
        /// </summary>
        private static void PlaceCollectibles()
        {
            AddMessage(ProgramState.language.GetText("generateCollectibles"));

            // Sea urchin
            int attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            // The urchin needs an entity with hasLithrogen whose type lies numerically between
            // ENTITY_TYPE_ROCKS and ENTITY_TYPE_GAS_GIANT, and a tile with ground 1. A pick of
            // system 0, or of a system without entities, uses up an attempt without testing
            // anything.
            while (!placedUrchin && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                // random.Next(systemCount) can return 0, and such picks are skipped, so the
                // starting system never receives a collectible.
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.hasLithrogen && entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        // Up to 128 tiles are tried on the chosen entity; if none matches, the
                        // outer loop moves on to another random pick.
                        byte looper = 0;
                        while (!placedUrchin && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            // A matching tile gets the item's air value, and the placed flag then
                            // ends both loops.
                            if (entity.GetGroundRaw(x, y) == 1 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 240);
                                placedUrchin = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Pair of socks
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            // The socks accept any entity type in the ROCKS to GAS_GIANT range and any non-zero
            // ground tile. So do the toy ship, relic, beandog, fossil, blade and robuddy below.
            while (!placedSocks && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;

                        while (!placedSocks && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 241);
                                placedSocks = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Toy ship
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedShip && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedShip && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 243);
                                placedShip = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // The old one
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedRelic && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedRelic && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 244);
                                placedRelic = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // c437
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            // This item can only be placed on rock fields.
            while (!placed437 && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type == Constant.ENTITY_TYPE_ROCKS)
                    {
                        byte looper = 0;
                        while (!placed437 && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, Constant.COLLECTIBLE_ID_DATACHIP);
                                placed437 = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Scrolls of Vectron
            attempts = 1024;
            // The scrolls get 1024 picks and need a civilised rocky planet with ground tile 1.
            // Outside system 0, civilised planets come only from the 1-in-10 roll in
            // GenerateEntities.
            while (!placedScrolls && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.hasCivilisation && entity.type == Constant.ENTITY_TYPE_PLANET)
                    {
                        byte looper = 0;
                        while (!placedScrolls && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) == 1 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 246);
                                placedScrolls = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Beano
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedBeandog && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedBeandog && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 247);
                                placedBeandog = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Fossil
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedFossil && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedFossil && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 248);
                                placedFossil = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // The one lintor don't like
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            // Needs a rocky planet with hasLithrogen, which includes every water world, and a tile
            // with ground 1.
            while (!placedTrash && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.hasLithrogen && entity.type == Constant.ENTITY_TYPE_PLANET)
                    {
                        byte looper = 0;
                        while (!placedTrash && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) == 1 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 249);
                                placedTrash = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Whatchamacallit blade
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedBlade && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedBlade && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 250);
                                placedBlade = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Robuddy
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            while (!placedRobuddy && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type >= Constant.ENTITY_TYPE_ROCKS && entity.type <= Constant.ENTITY_TYPE_GAS_GIANT)
                    {
                        byte looper = 0;
                        while (!placedRobuddy && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 251);
                                placedRobuddy = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }

            // Footprint
            attempts = MAX_SPAWN_COLLECTIBLE_ATTEMPTS;
            // Only moons qualify for the footprint.
            while (!placedFootprint && attempts > 0)
            {
                attempts -= 1;
                int systemIndex = random.Next(systemCount);
                System system = systems[systemIndex];
                if (systemIndex > 0 && system.entities.Length != 0)
                {
                    Entity entity = system.entities[random.Next(system.entities.Length)];
                    if (entity.type == Constant.ENTITY_TYPE_MOON)
                    {
                        byte looper = 0;
                        while (!placedFootprint && looper < 128)
                        {
                            int x = random.Next(entity.GetWidth());
                            int y = random.Next(entity.GetEditableDepth());
                            if (entity.GetGroundRaw(x, y) != 0 && entity.GetAirRaw(x, y) < Constant.TILE_COLLECTIBLES_START)
                            {
                                entity.SetAirRaw(x, y, 252);
                                placedFootprint = true;
                            }
                            looper += 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the editable area column by column with ground values counting 1, 2, … 210 and
        /// then starting again at 1; for example, the 211th tile gets 1.
        /// </summary>
        private static void GenerateDevMoon(Entity entity)
        {
            byte count = 1;
            for (int x = 0; x < entity.GetEditableWidth(); x++)
            {
                for (int y = 0; y < entity.GetEditableDepth(); y++)
                {
                    entity.SetGroundRaw(x, y, count);
                    count++;
                    if (count > 210)
                    {
                        count = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the buffer with eight empty slots. AddMessage writes into this array, so this
        /// must run at least once before any message is added.
        /// </summary>
        public static void ClearMessages()
        {
            messages = new string[8];
        }

        /// <summary>
        /// Shifts every entry one slot down and puts the newest at index 0, dropping whatever was
        /// at index 7; after nine messages, the first one is gone.
        /// </summary>
        private static void AddMessage(string message)
        {
            for (int i = 7; i > 0; i--)
            {
                messages[i] = messages[i - 1];
            }
            messages[0] = message;
        }

        /// <summary>
        /// Returns the live array rather than a copy, so a caller holding it sees later messages
        /// until ClearMessages swaps in a new array.
        /// </summary>
        public static string[] GetMessages()
        {
            return messages;
        }
    }
}
