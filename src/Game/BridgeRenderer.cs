using System;

/// <summary>
/// A class concerned with rendering the bridge view.
/// </summary>
namespace Game {
    /// <summary>
    /// Renders the bridge each frame. It keeps the pirate's frame and the time of the last crew
    /// move between frames, so animation changes at a steady pace instead of every frame.
    /// </summary>
    internal class BridgeRenderer {
        // The pirate variable used for drawing pirate traders.
        private byte pirate;

        // The time since the crew were last moved.
        private long lastMovementTime;

        // The random number generator used when moving the crew.
        private readonly Random random;

        /// <summary>
        /// Constructor for the BridgeRenderer class.
        /// </summary>
        public BridgeRenderer() {
            // Initialise the random number generator.
            this.random = new Random();

            // Set the initial state of the pirate variable.
            this.pirate = GameUtil.GetRandomFrame(3);
        }

        /// <summary>
        /// Draws the bridge and its context to the screen.
        /// </summary>
        public void Draw() {
            // Draw the background relative to the entity being seen.
            DrawBackground(GameState.bridgeDrawOffsetX, GameState.bridgeDrawOffsetY);

            // Draw the bridge.
            DrawBridge();

            // If the UI is being displayed, draw the UI.
            if (ProgramState.showUi) {
                // The UI is drawn last so it sits over the background and bridge scene.
                DrawUi();
            }
        }

        /// <summary>
        /// Draws the background, stars and entities.
        /// </summary>
        /// <param name="x">The x coordinate around which to draw the background.</param>
        /// <param name="y">The y coordinate around which to draw the background.</param>
        public void DrawBackground(int x, int y) {
            // The current system.
            System system = GameUtil.GetCurrentSystem();

            // The current entity.
            Entity entity = GameUtil.GetCurrentEntity();

            // If the entity is not null, draw it.
            if (entity != null) {
                // Use a switch to draw the entities.
                switch (entity.type) {
                    // Draw rocks.
                    case 1:
                        // Draw larger particles relative to the point at the passed coordinates.
                        SpaceDrawUtil.DrawSphere(7, 8, x - 20, y - 9, 5, 135, 10);
                        // Seven spheres of two sizes are scattered around the passed point to form
                        // a rock field.
                        SpaceDrawUtil.DrawSphere(7, 8, x - 25, y - 7, 5, 135, 10);
                        SpaceDrawUtil.DrawSphere(7, 8, x + 14, y - 15, 3, 135, 10);
                        SpaceDrawUtil.DrawSphere(7, 8, x + 18, y - 14, 3, 135, 10);
                        SpaceDrawUtil.DrawSphere(7, 8, x + 10, y - 7, 5, 135, 10);
                        SpaceDrawUtil.DrawSphere(7, 8, x - 19, y - 20, 3, 135, 10);
                        SpaceDrawUtil.DrawSphere(7, 8, x + 35, y - 20, 5, 135, 10);
                        break;
                    // Draw moons.
                    case 2:
                        // Draw particles relative to the point at the passed coordinates.
                        SpaceDrawUtil.DrawSphere(7, 8, x - 30, y - 10, 12, 135, 10);
                        break;
                    // Draw planets.
                    case 3:
                        // Draw a sphere relative to the point at the passed coordinates.
                        // The colours of the spheres depends on the planet type.
                        switch (entity.subType) {
                            // Subtypes 5 to 8 share one colour pair, and subtype 4 is drawn as an
                            // egg. Any subtype not listed falls back to the default colours.
                            case 1:
                                SpaceDrawUtil.DrawSphere(14, 6, x - 30, y - 10, 20, 135, 10);
                                break;
                            case 2:
                                SpaceDrawUtil.DrawSphere(13, 5, x - 30, y - 10, 20, 135, 10);
                                break;
                            case 3:
                                SpaceDrawUtil.DrawSphere(7, 8, x - 30, y - 10, 20, 135, 10);
                                break;
                            case 4:
                                SpaceDrawUtil.DrawEgg(7, 14, x - 30, y - 10, 20, 0);
                                break;
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                                SpaceDrawUtil.DrawSphere(9, 1, x - 30, y - 10, 20, 135, 10);
                                break;
                            default:
                                SpaceDrawUtil.DrawSphere(12, 4, x - 30, y - 10, 20, 135, 10);
                                break;
                        }

                        // Break to prevent further drawing.
                        break;
                    // Draw gas giants.
                    case 4:
                        // Draw particles relative to the point at the passed coordinates.
                        SpaceDrawUtil.DrawSphere(10, 2, x - 30, y - 10, 20, 135, 10);

                        // Draw the rings.
                        Graphics2D.DrawText("≡≡≡", x - 10, y - 13);
                        Graphics2D.DrawText("≡≡", x - 7, y - 12);
                        Graphics2D.DrawText("≡", x - 5, y - 11);
                        Graphics2D.DrawText("≡≡", x - 7, y - 10);
                        Graphics2D.DrawText("≡≡≡≡", x - 11, y - 9);
                        // Each ring row is wider than the one above it, drawn from the top down to
                        // the broad lower edge.
                        Graphics2D.DrawText("≡≡≡≡≡≡≡≡≡≡≡", x - 22, y - 8);
                        Graphics2D.DrawText("≡≡≡≡≡≡≡≡≡≡≡≡≡≡≡≡", x - 38, y - 7);
                        break;

                    // Draw scrap.
                    case 5:
                        // Draw the container.
                        Graphics2D.DrawRoundedBox(7, x - 5, y - 13, x + 8, y - 7);
                        Graphics2D.DrawRoundedBox(8, x - 6, y - 12, x + 7, y - 6);

                        // Draw either coloured dots or scrap text depending on the entity.
                        if (GameState.inEntity % 5 == 0) {
                            Graphics2D.DrawCharacter(8, 0, '•', x, y - 11);
                            Graphics2D.DrawCharacter(1, 0, '•', x - 3, y - 10);
                            Graphics2D.DrawCharacter(15, 0, '•', x + 3, y - 10);
                            Graphics2D.DrawCharacter(4, 0, '•', x - 1, y - 8);
                            Graphics2D.DrawCharacter(6, 0, '•', x + 1, y - 8);
                        } else {
                            Graphics2D.DrawText(GameUtil.GetRandomScrapString(GameState.inEntity * 2), x - 5, y - 10);
                            Graphics2D.DrawText(GameUtil.GetRandomScrapString(GameState.inEntity * 2 + 1), x - 5, y - 9);
                        }

                        // Break to prevent further drawing.
                        break;

                    // Draw hearts.
                    case 10:
                        // Draw particle relative to the point at the passed coordinates.
                        SpaceDrawUtil.DrawFilledCircle((ProgramState.flash ? (short)3 : (short)9), x + 5, y - 10, 3);
                        break;

                    // Draw husks.
                    case 11:
                        // Draw fauna stars.
                        SpaceDrawUtil.DrawFilledCircle(15, x + 5, y - 10, 5);
                        SpaceDrawUtil.DrawFilledCircle(12, x + 6, y - 9, 4);

                        // Draw fauna as an eye.
                        Graphics2D.DrawCharacter(0, '█', x + 4, y - 10);
                        Graphics2D.DrawCharacter(0, '█', x + 8, y - 10);
                        Graphics2D.DrawCharacter(0, '▄', x + 3, y - 10);
                        Graphics2D.DrawCharacter(0, '▄', x + 9, y - 10);
                        Graphics2D.DrawCharacter(0, '▀', x + 3, y - 9);
                        Graphics2D.DrawCharacter(0, '▀', x + 9, y - 9);

                        // Break to prevent further drawing.
                        break;

                    // Draw ships.
                    case 6:
                        // Switch on the ship type.
                        switch (entity.varB) {
                            // Draw an unknown ship.
                            case 0:
                                // Draw a ship.
                                Graphics2D.DrawRoundedBox(7, x - 6, y - 12, x + 10, y - 8);
                                // The boxes overlap and later ones draw over earlier ones, so
                                // their order sets which colour shows at each point.
                                Graphics2D.DrawRoundedBox(7, x - 7, y - 11, x + 9, y - 7);
                                Graphics2D.DrawRoundedBox(8, x - 8, y - 10, x + 8, y - 6);
                                Graphics2D.DrawRoundedBox(9, x - 4, y - 9, x + 4, y - 7);
                                Graphics2D.DrawRoundedBox(4, x - 7, y - 8, x - 5, y - 6);
                                Graphics2D.DrawRoundedBox(4, x + 5, y - 8, x + 7, y - 6);
                                Graphics2D.DrawColouredText("▄▀▀▀▀▀▀", 11, x - 4, y - 9);

                                // Break to prevent further drawing.
                                break;

                            // Draw a ship scene and a pirate trader.
                            default:
                                // Draw the scene.
                                ImageDrawUtil.DrawScene(Resource.shipScene);

                                // Draw the pirate.
                                ImageDrawUtil.DrawCharacterFrame(this.pirate, x - 2, y - 15);

                                // Break to prevent further drawing.
                                break;
                        }

                        // Break to prevent further drawing.
                        break;

                    // Draw stations.
                    case 7:
                        // Find the top left corner of the station.
                        int stationX = x - 30;
                        int stationY = y - 18;

                        // Find whether to sunny side up or down.
                        bool systemLit = !((system.type == 1)
                            || (system.type == 7)
                            || (system.type == 3));

                        // Find which direction the station is facing.
                        byte direction;

                        // Maps the station's angle to one of four facings by measuring it
                        // backwards from 360. For example, angle 300 gives 60 and facing 2, angle
                        // 200 gives 160 and facing 1, and angle 100 gives 260 and facing 0. Angle
                        // 0 gives 360, which fails every test and takes facing 3. An angle above
                        // 360 makes the difference negative and also lands in facing 2.
                        if (360 - entity.angle < 90) {
                            direction = 2;
                        } else if (360 - entity.angle >= 90 && 360 - entity.angle < 180) {
                            direction = 1;
                        } else if (360 - entity.angle >= 180 && 360 - entity.angle < 270) {
                            direction = 0;
                        }
                        else {
                            direction = 3;
                        }

                        // Draw the entity.
                        for (int stationColumn = 0; stationColumn < entity.GetEditableWidth(); stationColumn++) {
                            for (int stationRow = 0; stationRow < entity.GetEditableDepth(); stationRow++) {
                                // Find whether the tile lies on a shaded edge.
                                bool edge;

                                // Facings 0 and 3 mark a tile as an edge when its neighbour on one
                                // side is empty or the column is the outer one (31 or 0). Facings
                                // 1 and 2 do the opposite: they mark a tile when that neighbour is
                                // filled. The short-circuit on the column test keeps the neighbour
                                // read away from column 32 or -1 at those two columns.
                                switch (direction) {
                                    case 0:
                                        edge = (stationColumn == 31) || entity.GetGroundRaw(stationColumn + 1, stationRow) == 0;
                                        break;
                                    case 1:
                                        edge = (stationColumn != 0) && entity.GetGroundRaw(stationColumn - 1, stationRow) != 0;
                                        break;
                                    case 2:
                                        edge = (stationColumn != 31) && entity.GetGroundRaw(stationColumn + 1, stationRow) != 0;
                                        break;
                                    default:
                                        edge = (stationColumn == 0) || entity.GetGroundRaw(stationColumn - 1, stationRow) == 0;
                                        break;
                                }

                                // Get the tile in the position being drawn.
                                byte tile = entity.GetGroundRaw(stationColumn, stationRow);

                                // If the tile is not blank, draw it.
                                if (tile > 0) {
                                    // Shading is applied only when the star lights the system and
                                    // the tile sits on an edge for the current facing. Empty tiles
                                    // (0) are skipped above, so only filled plating is drawn.
                                    TileDrawUtil.DrawAirOnGround(entity, tile, Constant.TILE_PLATING, stationX, stationY, stationColumn, stationRow, stationColumn, (systemLit && edge), 8);
                                }
                            }
                        }

                        // Break to prevent further drawing.
                        break;

                    // Draw whales.
                    case 8:
                        // Draw whale stars.
                        SpaceDrawUtil.DrawFilledCircle(12, x + 23, y - 15, 6);
                        SpaceDrawUtil.DrawFilledCircle(4, x + 24, y - 14, 6);
                        SpaceDrawUtil.DrawFilledCircle(12, x + 19, y - 13, 6);
                        SpaceDrawUtil.DrawFilledCircle(4, x + 20, y - 12, 6);
                        SpaceDrawUtil.DrawFilledCircle(12, x - 9, y - 11, 12);
                        SpaceDrawUtil.DrawFilledCircle(4, x - 8, y - 10, 12);
                        SpaceDrawUtil.DrawFilledCircle(12, x + 7, y - 11, 12);
                        SpaceDrawUtil.DrawFilledCircle(4, x + 8, y - 10, 12);
                        SpaceDrawUtil.DrawFilledCircle(12, x + 7, y - 17, 12);
                        SpaceDrawUtil.DrawFilledCircle(4, x + 8, y - 16, 12);
                        SpaceDrawUtil.DrawFilledCircle(12, x - 9, y - 17, 12);
                        SpaceDrawUtil.DrawFilledCircle(4, x - 8, y - 16, 12);
                        SpaceDrawUtil.DrawFilledCircle(0, x, y - 12, 10);

                        // Draw a whale.
                        Graphics2D.DrawText("███", x - 6, y - 17);
                        Graphics2D.DrawText("██████", x - 9, y - 16);
                        Graphics2D.DrawText("█████", x - 9, y - 15);
                        Graphics2D.DrawText("███", x - 8, y - 14);
                        Graphics2D.DrawText("█", x - 7, y - 13);
                        Graphics2D.DrawText("███", x + 4, y - 17);
                        Graphics2D.DrawText("██████", x + 4, y - 16);
                        Graphics2D.DrawText("█████", x + 5, y - 15);
                        Graphics2D.DrawText("███", x + 6, y - 14);
                        Graphics2D.DrawText("█", x + 7, y - 13);
                        Graphics2D.DrawText("█", x - 7, y - 11);
                        Graphics2D.DrawText("███", x - 8, y - 10);
                        Graphics2D.DrawText("████", x - 8, y - 9);
                        Graphics2D.DrawText("███", x - 6, y - 8);
                        Graphics2D.DrawText("█", x + 7, y - 11);
                        Graphics2D.DrawText("███", x + 6, y - 10);
                        Graphics2D.DrawText("████", x + 5, y - 9);
                        Graphics2D.DrawText("███", x + 4, y - 8);

                        // Break to prevent further drawing.
                        break;

                    // Draw worms.
                    case 9:
                        // Draw worm stars.
                        SpaceDrawUtil.DrawFilledCircle(9, x + 23, y - 15, 6);
                        SpaceDrawUtil.DrawFilledCircle(8, x + 24, y - 14, 6);
                        SpaceDrawUtil.DrawFilledCircle(5, x + 19, y - 13, 7);
                        SpaceDrawUtil.DrawFilledCircle(8, x + 20, y - 12, 7);
                        SpaceDrawUtil.DrawFilledCircle(9, x + 9, y - 11, 10);
                        SpaceDrawUtil.DrawFilledCircle(8, x + 10, y - 10, 10);
                        SpaceDrawUtil.DrawFilledCircle(5, x - 1, y - 9, 12);
                        SpaceDrawUtil.DrawFilledCircle(8, x, y - 8, 12);
                        SpaceDrawUtil.DrawFilledCircle(9, x - 9, y - 9, 8);
                        SpaceDrawUtil.DrawFilledCircle(8, x - 8, y - 8, 8);

                        // Draw worm stars depending on the animation state.
                        SpaceDrawUtil.DrawFilledCircle((ProgramState.flash ? (short)3 : (short)9), x + 10, y - 8, 3);

                        // Break to prevent further drawing.
                        break;
                }
            }

            // Draw the target line if configured.
            if (GameState.drawRamLines) {
                // Draws four diagonal arms of 7 blocks, one from each corner of a gap 20 columns
                // wide and 6 rows high. The whole figure is lifted 14 rows. Each step moves two
                // columns per row so the slope looks even on tall character cells. For example, at
                // i = 6 the upper-left block sits at (midX - 22, midY - 23).
                for (int i = 0; i < 7; i++) {
                    Graphics2D.DrawCharacterRaw(15, '█', (ProgramState.midScreenX - 10) - (i * 2), (ProgramState.midScreenY - 3) - i - 14);
                    Graphics2D.DrawCharacterRaw(15, '█', (ProgramState.midScreenX + 10) + (i * 2), (ProgramState.midScreenY - 3) - i - 14);
                    Graphics2D.DrawCharacterRaw(15, '█', (ProgramState.midScreenX - 10) - (i * 2), (ProgramState.midScreenY + 3) + i - 14);
                    Graphics2D.DrawCharacterRaw(15, '█', (ProgramState.midScreenX + 10) + (i * 2), (ProgramState.midScreenY + 3) + i - 14);
                }
            }
        }

        /// <summary>
        /// Draws the bridge.
        /// </summary>
        private void DrawBridge() {
            // Draw the scene.
            ImageDrawUtil.DrawScene(Resource.bridgeScene);

            // Draw a box below the centre of the screen.
            Graphics2D.DrawBox(8, (ProgramState.midScreenX - 12), ProgramState.midScreenY + ProgramState.halfMidScreenY, ProgramState.midScreenX + 12, ProgramState.screenHeight);

            // Get the current time.
            long currentTime = ProgramUtil.GetMillis();

            // Check whether crew are to be moved.
            if (currentTime >= (this.lastMovementTime + 500)) {
                // Check whether to move a crew member.
                if (this.random.Next((GameState.destructionSystemOn ? 2 : 10)) == 0) {
                    // This check runs at most once every 500 ms. With the self-destruct on, the
                    // chance rises from 1 in 10 to 1 in 2, so crew shuffle about every second
                    // instead of about every five. lastMovementTime starts at 0, so the first
                    // frame after start-up always runs the check.
                    GameUtil.UpdateCrewFrames();
                }

                // Check whether to move the pirate.
                if (this.random.Next(10) == 0) {
                    // With a 1 in 10 chance per 500 ms window, the pirate's frame changes about
                    // once every five seconds on average. Between changes the same frame is kept
                    // so the trader does not flicker.
                    this.pirate = GameUtil.GetRandomFrame(3);
                }

                // Set the last movement time to the current time.
                this.lastMovementTime = currentTime;
            }

            // Draw the first crew member.
            if (GameState.crew[0, 0] > 0) {
                // Each crew slot is drawn at a fixed spot on the bridge and only when its first
                // crew value is above zero.
                ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[0], 9, 45);
            }

            // Draw the second crew member.
            if (GameState.crew[1, 0] > 0) {
                ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[1], 103, 40);
            }

            // Check whether the action stations procedure has initiated.
            if (GameState.actionStations) {
                // Check whether the self-destruct system is on.
                if (GameState.destructionSystemOn) {
                    // Draw the destruct mechanism.
                    DrawSelfDestruct();
                }
            }
        }

        /// <summary>
        /// Draws a window of system stats at the passed coordinates.
        /// </summary>
        /// <param name="x">The x coordinate at which to draw.</param>
        /// <param name="y">The y coordinate at which to draw.</param>
        private void DrawSystemStats(int x, int y) {
            // Draw the window.
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 60, y + 20);
            Graphics2D.DrawText(ProgramState.language.GetText("generalStats"), x + 1, y + 1);
            Graphics2D.DrawLine(15, x + 1, y + 2, x + 58, y + 2);

            // Display info about the current system.
            System system = GameUtil.GetCurrentSystem();
            Graphics2D.DrawText(ProgramState.language.GetText("inSystem"), x + 1, y + 3);
            Graphics2D.DrawText(system.name, x + 2, y + 4);
            Graphics2D.DrawText(ProgramState.language.GetCentreName(system.type), x + 2, y + 5);

            // Display info about the targeted entity.
            Graphics2D.DrawText(ProgramState.language.GetText("targetEntity"), x + 30, y + 3);

            // A value of -1 means no target. The slot itself can also be null, so both checks are
            // needed before the name is drawn.
            if (GameState.targetEntity > -1) {
                // This index relies on targetEntity being below the length of the current system's
                // entity array.
                Entity targetEntity = system.entities[GameState.targetEntity];

                if (targetEntity != null) {
                    Graphics2D.DrawText(targetEntity.name, x + 31, y + 4);
                }
            }

            Graphics2D.DrawLine(15, x + 1, y + 6, x + 58, y + 6);

            // Display info about the parking orbit.
            Graphics2D.DrawText(ProgramState.language.GetText(GameState.parkingOrbit ? "parkingOrbitOn" : "parkingOrbitOff"), x + 1, y + 7);

            // The system fetched above is passed in, so the entity is looked up in the same system
            // whose name is shown.
            Entity entity = GameUtil.GetCurrentEntity(system);

            if (entity != null) {
                Graphics2D.DrawText(entity.name, x + 2, y + 8);
            }

            // Display info about the ground tile below the ship.
            Graphics2D.DrawText(ProgramState.language.GetText("overTile"), x + 30, y + 7);
            Graphics2D.DrawText(ProgramState.language.GetTileName(GameState.transientGroundTile), x + 31, y + 8);
            Graphics2D.DrawLine(15, x + 1, y + 9, x + 58, y + 9);

            // Display petroop available.
            Graphics2D.DrawText(ProgramState.language.GetText("petroop"), x + 1, y + 10);
            // The box spans maxPetroop columns after x + 1, and each unit of petroop fills one
            // column from x + 1. For example, max 20 and petroop 5 gives a box from x + 1 to x +
            // 21 with blocks at x + 1 to x + 5.
            Graphics2D.DrawRoundedBox(0, x + 1, y + 11, x + 1 + GameState.maxPetroop, y + 14);

            for (short i = 0; i < GameState.petroop; i++) {
                Graphics2D.DrawCharacter(13, 0, '█', x + 1 + i, y + 12);
            }

            // Display chits.
            Graphics2D.DrawText(ProgramState.language.GetText("chits"), x + 30, y + 10);
            Graphics2D.DrawText("¢" + GameState.chits, x + 31, y + 11);

            // Display actionStations prompt.
            Graphics2D.DrawLine(15, x + 1, y + 14, x + 58, y + 14);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("actionStations"), x + 30, y + 19, 't');
        }

        /// <summary>
        /// Draws the self-destruct controls at the passed coordinates.
        /// </summary>
        /// <param name="x">The x coordinate to draw at.</param>
        /// <param name="y">The y coordinate to draw at.</param>
        private void DrawSelfDestructControls(int x, int y) {
            // Draw a window border.
            Graphics2D.DrawRoundedBox(4, x, y, x + 60, y + 20);
            Graphics2D.DrawRoundedBox(0, x + 2, y + 1, x + 58, y + 19);

            // Draw procedure text.
            Graphics2D.DrawCentreText(ProgramState.language.GetText("destructTitle"), ProgramState.midScreenX, y + 1);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("destructDisclaimer"), ProgramState.midScreenX, y + 3);
            Graphics2D.DrawText(ProgramState.language.GetText("destructAbort"), x + 3, y + 17, 'b');

            // Display current password fragment.
            switch (GameState.destructionCode) {
                // Shows how many letters of the code have been entered, from 1 to 3. Any other
                // value, including 0, draws no fragment.
                case 1:
                    Graphics2D.DrawText("D", ProgramState.midScreenX - 2, y + 15);
                    break;
                case 2:
                    Graphics2D.DrawText("D E", ProgramState.midScreenX - 2, y + 15);
                    break;
                case 3:
                    Graphics2D.DrawText("D E A", ProgramState.midScreenX - 2, y + 15);
                    break;
            }

            // Check whether the self-destruct is counting down.
            if (GameState.destructionCountdown <= 0) {
                // Draw self-destruct procedure text.
                Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure1"), (x + 3), (y + 7));
                Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure2"), (x + 3), (y + 9));
                Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure3", (byte)30), (x + 3), (y + 11));
            }

            // Show countdown.
            if (GameState.destructionCountdown > 0) {
                // Draw procedure text.
                Graphics2D.DrawCentreText("T - " + GameState.destructionCountdown, ProgramState.midScreenX, y + 10);
            }
        }

        /// <summary>
        /// Draws the self-destruct countdown.
        /// </summary>
        private void DrawSelfDestruct() {
            // Draws 10 mirrored steps while the countdown runs. Each step is 4 columns wide and 3
            // rows tall (k from 13 to 15), and it moves 4 columns but only 1 row outward. For
            // example, step 9 is offset ±36 columns and ±9 rows from the centre, less 13 to 15
            // rows.
            if (GameState.destructionCountdown > 0) {
                // Draw an explosion pattern.
                for (int i = 0; i < 10; i++) {
                    for (int j = 0; j < 4; j++) {
                        for (int k = 13; k <= 15; k++) {
                            Graphics2D.DrawCharacterRaw(4, '█', ((ProgramState.midScreenX - 2) - (i * 4)) + j, (ProgramState.midScreenY - i) - k);
                            Graphics2D.DrawCharacterRaw(4, '█', ((ProgramState.midScreenX - 2) + (i * 4)) + j, (ProgramState.midScreenY - i) - k);
                            Graphics2D.DrawCharacterRaw(4, '█', ((ProgramState.midScreenX - 2) - (i * 4)) + j, (ProgramState.midScreenY + i) - k);
                            Graphics2D.DrawCharacterRaw(4, '█', ((ProgramState.midScreenX - 2) + (i * 4)) + j, (ProgramState.midScreenY + i) - k);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws an action stations window at the passed coordinates.
        /// </summary>
        /// <param name="x">The x coordinate at which to draw.</param>
        /// <param name="y">The y coordinate at which to draw.</param>
        private void DrawActionStations(int x, int y) {
            // Choose the entity action text.
            string entityName = "nothing";

            // Find the current entity.
            Entity entity = GameUtil.GetCurrentEntity();

            // If an entity is present, set the entity name.
            if (entity != null) {
                entityName = entity.name;
            }

            // Draw the window.
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 60, y + 20);
            Graphics2D.DrawText(ProgramState.language.GetText("actionStations"), x + 1, y + 1);

            // Draw procedure text.
            Graphics2D.DrawText(ProgramState.language.GetText("hail", entityName), x + 3, y + 3, 'a');
            Graphics2D.DrawText(ProgramState.language.GetText("jam"), x + 3, y + 4, 'j');
            Graphics2D.DrawText(ProgramState.language.GetText("scan", entityName), x + 3, y + 5, 'n');
            ImageDrawUtil.DrawTrafficLight(GameState.shields, x + 1, y + 6);
            Graphics2D.DrawText(ProgramState.language.GetText("shields"), x + 3, y + 6, 'h');
            Graphics2D.DrawText(ProgramState.language.GetText("beamIn", entityName), x + 3, y + 7, 'i');

            if (entity != null) {
                // Grab is offered only when a body is available, the transporter add-on is fitted,
                // and the entity is material, a heart or a husk.
                if (GameState.bodyAvailable && AttributeUtil.Contains(GameState.addons, Constant.ADDON_ID_TRANSPORTER)) {
                    byte type = entity.type;

                    if ((type == Constant.ENTITY_TYPE_MATERIAL) || (type == Constant.ENTITY_TYPE_HEART) || (type == Constant.ENTITY_TYPE_HUSK)) {
                        Graphics2D.DrawText(ProgramState.language.GetText("grab", entityName), x + 3, y + 8, 'g');
                    }
                }
            }

            Graphics2D.DrawText(ProgramState.language.GetText("ram"), x + 3, y + 9, 'p');
            Graphics2D.DrawText(ProgramState.language.GetText("backAway"), x + 3, y + 10, 'w');
            Graphics2D.DrawText(ProgramState.language.GetText("evasiveManeuvers"), x + 3, y + 11, 's');

            // Draw the parking orbit toggle.
            ImageDrawUtil.DrawTrafficLight(GameState.parkingOrbit, x + 1, y + 12);
            
            Graphics2D.DrawText(ProgramState.language.GetText("parkingOrbit"), x + 3, y + 12, 'k');
            Graphics2D.DrawText(ProgramState.language.GetText("fireFutons", entityName), x + 3, y + 13, 'f');
            Graphics2D.DrawText(ProgramState.language.GetText("zap", entityName), x + 3, y + 14, 'z');
            Graphics2D.DrawText(ProgramState.language.GetText("destruct"), x + 3, y + 16, 'd');

            // Draw special features.
            Graphics2D.DrawRoundedBox(0, x + 44, y + 1, x + 58, y + 19);

            // Draw shield icon.
            if (GameState.shields) {
                SpaceDrawUtil.DrawFilledCircle(9, x + 51, y + 4, 4);
                SpaceDrawUtil.DrawFilledCircle(1, x + 51, y + 4, 3);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("shieldsUp"), x + 51, y + 7);
            } else {
                Graphics2D.DrawCentreText(ProgramState.language.GetText("shieldsDown"), x + 51, y + 7);
            }

            // Draw action stations icon.
            Graphics2D.DrawCharacter(15, '▲', x + 51, y + 4);
            // Labels the key that returns to general stats. This mirrors the action stations
            // prompt at the foot of DrawSystemStats.
            Graphics2D.DrawCentreText(ProgramState.language.GetText("generalStats"), x + 30, y + 19, 't');
        }

        /// <summary>
        /// Draws the UI elements of the bridge.
        /// </summary>
        private void DrawUi() {
            // Check whether action stations are in effect.
            if (GameState.actionStations) {
                // If the self-destructor has been activated, draw its controls.
                if (GameState.destructionSystemOn) {
                    // All three windows are 60 columns wide and anchored at midScreenX - 30, so
                    // whichever is shown is centred. For example, a screen 160 wide places it from
                    // column 50 to column 110.
                    DrawSelfDestructControls(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
                } else {
                    DrawActionStations(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
                }
            } else {
                // Draw system stats.
                DrawSystemStats(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
            }

            // Draw general controls.
            DrawGeneralControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 7);

            // Draw bridge chatter.
            DrawBridgeChatter();
            UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        /// <summary>
        /// Draws a general controls window at the passed coordinates.
        /// </summary>
        /// <param name="x">The x coordinate at which to draw.</param>
        /// <param name="y">The y coordinate at which to draw.</param>
        private void DrawGeneralControls(int x, int y) {
            // The box runs from the passed corner to the bottom-right screen edge. The caller
            // anchors it 17 columns in from the right and 7 rows up from the bottom, which fits
            // the five entries.
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
            Graphics2D.DrawText(ProgramState.language.GetText("overview"), x + 1, y + 3, 'v');
            Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 4, 'l');
            Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 5, 'q');
        }

        /// <summary>
        /// Draws the bridge chatter on both sides of the screen.
        /// </summary>
        private void DrawBridgeChatter() {
            // Draw the left side of the chatter.
            byte i = 0;

            // Null slots are skipped without advancing the counter, so the remaining lines pack
            // together from the top. Each line takes 3 rows from row 4 onward; for example, the
            // third non-null line starts at row 10.
            foreach (string line in GameState.leftBridgeChat) {
                if (line != null) {
                    Graphics2D.DrawMultilineButton(line, ProgramState.actionInterfaceColour, 1, 4 + (i * 3), 1);
                    i++;
                }
            }

            // Draw the right side of the chatter.
            i = 0;

            foreach (string line in GameState.rightBridgeChat) {
                if (line != null) {
                    // Right side lines are right-aligned by their length. With a screen width of
                    // 160 and a 20-character line, the button starts at column 136.
                    Graphics2D.DrawMultilineButton(line, ProgramState.actionInterfaceColour, ProgramState.screenWidth - 4 - line.Length, 4 + (i * 3), 1);
                    i++;
                }
            }
        }
    }
}
