/*
 * Draws the in-system view as text-mode characters, one full pass per call to Draw. Draw first
 * maps the current system's spaceColour into ProgramState.wipeColour, then paints layers from back
 * to front: the wrapping star field, gravity particles, the central body, ship target lines,
 * entities, ship particles, the player's ship and, when ProgramState.showUi is set, the interface
 * panels. World coordinates become screen cells by subtracting the camera position
 * (GameState.systemPosX and systemPosZ) and adding the screen midpoint, so the player's ship
 * always sits at mid-screen. Later calls draw over earlier ones, so the call order decides which
 * glyph is left in a shared cell.
 */
namespace Game {
    class SystemRenderer {
        #region Glyphs
        /// <summary>
        /// Star grid with one byte per screen cell, built once when the renderer is constructed.
        /// Zero means no star; DrawStars maps 1, 2 and any other non-zero value to three brightness
        /// colours.
        /// </summary>
        private readonly byte[,] stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth, ProgramState.screenHeight);
        #endregion
        //-------------------------------------------------
        // Draw
        //-------------------------------------------------
        public void Draw() {
            // Every layer below reads from this system, so it is fetched once and passed down.
            System system = GameUtil.GetCurrentSystem();
            // Sets the background colour before any layer is drawn, because DrawStars, the
            // wormhole arrows and DrawSystemName paint their cells on wipeColour. spaceColour 1
            // gives 1, 2 gives 8, 3 gives 5, and any other value, including 0, falls to the
            // default of 0.
            switch(system.spaceColour) {
                default:
                    ProgramState.wipeColour = 0;
                    break;
                case 1:
                    ProgramState.wipeColour = 1;
                    break;
                case 2:
                    ProgramState.wipeColour = 8;
                    break;
                case 3:
                    ProgramState.wipeColour = 5;
                    break;
            }
            // Order matters: stars and background particles go down first and the ship last, so
            // the ship arrow is never hidden by an entity or particle at the centre cell.
            DrawStars();
            DrawBackgroundParticles();
            DrawCentre(system);
            DrawEntityExtras(system);
            DrawEntities(system);
            DrawParticles();
            DrawShip();
            // With showUi off, this panel is skipped and the in-world markers (target line,
            // transmission arrows, flags and names) are also hidden, because each of those checks
            // showUi itself.
            if(ProgramState.showUi) {
                DrawUi(system);
            }
        }

        /// <summary>
        /// Scrolls the star grid one cell per camera cell and wraps it, so the field looks endless
        /// in every direction.
        /// </summary>
        private void DrawStars() {
            for(short x = 0; x < ProgramState.screenWidth; x++) {
                for(short y = 0; y < ProgramState.screenHeight; y++) {
                    if(stars[x, y] > 0) {
                        // Adding GameState.inSystem, which the transmission checks compare against
                        // a system index, shifts the pattern by that amount so each system shows a
                        // different star arrangement. Example with width 80: x 5, inSystem 2,
                        // systemPosX 30 gives 5 + 2 - 30 = -23, which the loop below wraps to 57.
                        int screenX = x + GameState.inSystem - GameState.systemPosX;
                        int screenY = y + GameState.inSystem - GameState.systemPosZ;
                        // Repeated add or subtract is used instead of %, because C# % keeps the
                        // sign of a negative operand. The loops also cope with offsets that are
                        // several screen widths out.
                        while(screenX < 0) {
                            screenX += ProgramState.screenWidth;
                        }
                        while(screenX >= ProgramState.screenWidth) {
                            screenX -= ProgramState.screenWidth;
                        }
                        while(screenY < 0) {
                            screenY += ProgramState.screenHeight;
                        }
                        while(screenY >= ProgramState.screenHeight) {
                            screenY -= ProgramState.screenHeight;
                        }
                        // Star value 1 is drawn in 15, 2 in 7 and anything higher in 8. The
                        // background is wipeColour, so each star blends into the current space
                        // colour.
                        Graphics2D.DrawCharacter(
                            stars[x, y] == 1 ? (short)15 : (stars[x, y] == 2 ? (short)7 : (short)8),
                            ProgramState.wipeColour,
                            '·',
                            screenX,
                            screenY
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Draws gravity particles behind the central body and entities.
        /// </summary>
        private void DrawBackgroundParticles() {
            foreach(GravityParticle particle in GameState.gravityParticles) {
                // Null slots and particles whose ticks have reached zero are skipped, so expired
                // entries can stay in the collection without being drawn.
                if(particle != null && particle.ticks > 0) {
                    // particle.type indexes both the colour and the character tables, so it must
                    // be in range for both. The float positions are cast to int, which truncates
                    // toward zero before the camera offset is applied.
                    Graphics2D.DrawCharacter(
                        Constant.AIR_FRONT_COLOURS[particle.type],
                        Constant.AIR_CHARACTERS[particle.type],
                        ProgramState.midScreenX + (int)particle.x - GameState.systemPosX,
                        ProgramState.midScreenY + (int)particle.y - GameState.systemPosZ
                    );
                }
            }
        }

        /// <summary>
        /// Places the system's central body at world origin (0, 0). For example, with systemPosX 10
        /// and midScreenX 40, the centre lands at column 30, ten cells left of the ship.
        /// </summary>
        private void DrawCentre(System inSystem) {
            int drawX = (0 - GameState.systemPosX) + ProgramState.midScreenX;
            int drawY = (0 - GameState.systemPosZ) + ProgramState.midScreenY;
            SpaceDrawUtil.DrawCentre(inSystem.type, drawX, drawY, GameState.centreScale);
        }

        /// <summary>
        /// For each ship-type entity with a target, draws a colour-4 line from the ship to its
        /// target. It runs before DrawEntities, so the entity glyphs drawn afterwards cover both
        /// ends of the line.
        /// </summary>
        private void DrawEntityExtras(System inSystem) {
            if(inSystem.entities.Length > 0) {
                for(int i = 0; i < inSystem.entities.Length; i++) {
                    Entity entity = inSystem.entities[i];
                    if(entity != null) {
                        if(entity.type == Constant.ENTITY_TYPE_SHIP) {
                            // Entities without a target get no line. Both endpoints use the same
                            // world-to-screen transform as the entities themselves.
                            if(entity.target != null) {
                                // Plot grid line
                                int drawX = entity.x - GameState.systemPosX + ProgramState.midScreenX;
                                int drawY = entity.z - GameState.systemPosZ + ProgramState.midScreenY;
                                int targetDrawX = entity.target.x - GameState.systemPosX + ProgramState.midScreenX;
                                int targetDrawY = entity.target.z - GameState.systemPosZ + ProgramState.midScreenY;
                                Graphics2D.DrawLine(
                                    4,
                                    drawX,
                                    drawY,
                                    targetDrawX,
                                    targetDrawY
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every non-null entity in array order, so an entity with a higher index draws over
        /// a lower one where they overlap. The array index i doubles as the entity's identity for
        /// GameState.targetEntity and for transmission.entityIndex.
        /// </summary>
        private void DrawEntities(System inSystem) {
            // Fetched once for the whole loop. It may be null, and each highlight check tests for
            // that before reading its fields.
            Transmission transmission = GameUtil.GetCurrentTransmission();
            // Systems of type 1, 3 and 7 get flat filled circles instead of shaded spheres.
            // DrawSystemName labels types 7 and 3 as nebula and wormhole.
            bool shadows = inSystem.type != 1 && inSystem.type != 7 && inSystem.type != 3;
            if(inSystem.entities.Length > 0) { 
                for(int i = 0; i < inSystem.entities.Length; i++) {
                    Entity entity = inSystem.entities[i];
                    if(entity != null) { 
                        int drawX = entity.x - GameState.systemPosX + ProgramState.midScreenX;
                        int drawY = entity.z - GameState.systemPosZ + ProgramState.midScreenY;
                        // The player's current target gets a colour-10 line from the ship at
                        // mid-screen to the entity. It is drawn before the entity glyph, so the
                        // glyph sits on top of the line's end.
                        if(i == GameState.targetEntity && ProgramState.showUi) {
                            // Skipped when the entity occupies the ship's own cell, where the line
                            // would have no length.
                            if(drawX != ProgramState.midScreenX ||
                                drawY != ProgramState.midScreenY) {
                                // Plot line from ship to target
                                Graphics2D.DrawLine(10, ProgramState.midScreenX, ProgramState.midScreenY, drawX, drawY);
                            }
                        }
                        // Each entity type has its own look. Any type without a case, including
                        // the ship type if it has no case of its own, falls to the single-glyph
                        // default.
                        switch(entity.type) {
                            default:
                                // Four arrows point inward at the entity that is the source of the
                                // current transmission in this system. They appear only on frames
                                // where ProgramState.flash is set, so the marker blinks.
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    Graphics2D.DrawCharacter(1, '►', drawX - 1, drawY);
                                    Graphics2D.DrawCharacter(1, '◄', drawX + 1, drawY);
                                    Graphics2D.DrawCharacter(1, '▼', drawX, drawY - 1);
                                    Graphics2D.DrawCharacter(1, '▲', drawX, drawY + 1);
                                }
                                // A type missing from ENTITY_CHARACTERS leaves entityChar as the
                                // default char '\0', which is then drawn instead of a glyph.
                                Constant.ENTITY_CHARACTERS.TryGetValue(entity.type, out char entityChar);
                                Graphics2D.DrawCharacter(15, entityChar, drawX, drawY);
                                if(ProgramState.showUi) {
                                    // A flag value above zero indexes FLAG_COLOURS and puts a
                                    // diamond directly below the entity. The name then starts one
                                    // cell to its right on the same row.
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                    Graphics2D.DrawColouredText(entity.name, 10, drawX + 1, drawY + 1);
                                }
                                break;
                            // The rock-style entity is a 3×3 block centred on its position, so its
                            // transmission arrows sit two cells out to clear the block.
                            case 1:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    Graphics2D.DrawCharacter(1, '►', drawX - 2, drawY);
                                    Graphics2D.DrawCharacter(1, '◄', drawX + 2, drawY);
                                    Graphics2D.DrawCharacter(1, '▼', drawX, drawY - 2);
                                    Graphics2D.DrawCharacter(1, '▲', drawX, drawY + 2);
                                }
                                for(int xX = 0; xX < 3; xX++) {
                                    for(int xY = 0; xY < 3; xY++) {
                                        // The argument mixes the entity index with the cell
                                        // position. For example, entity 2 at block cell (1, 2)
                                        // passes 2 + 3 + 18 = 23. Each cell of each rock therefore
                                        // gets its own value, and the pattern depends only on i
                                        // and the cell, not on the frame.
                                        Graphics2D.DrawCharacter(SpaceDrawUtil.GetRandomRockColour(i + (xX * 3) + (xY * 9)), 
                                            SpaceDrawUtil.GetRandomRockCharacter(i + (xX * 3) + (xY * 9)),
                                            drawX + xX - 1,
                                            drawY + xY - 1
                                        );
                                    }
                                }
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                    // The name is offset by two cells so it starts past the
                                    // block's lower-right corner.
                                    Graphics2D.DrawColouredText(entity.name, 10, drawX + 2, drawY + 2);
                                }
                                break;
                            // For this body type, the reticule is a radius-9 disc drawn under a
                            // radius-7 body, leaving a band of colour 1 visible around the body.
                            case 2:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    // Plot target reticule
                                    SpaceDrawUtil.DrawFilledCircle(
                                        1,
                                        drawX,
                                        drawY,
                                        9
                                    );
                                }
                                // The shaded sphere takes two colours plus the entity's angle and
                                // distance / 10.
                                if(shadows) {
                                    // Plot planet shadow
                                    SpaceDrawUtil.DrawSphere(
                                        7,
                                        8,
                                        drawX,
                                        drawY,
                                        7,
                                        entity.angle,
                                        entity.distance / 10
                                    );
                                } else {
                                    // The unshaded version uses a flat colour-8 disc of the same
                                    // radius 7.
                                    SpaceDrawUtil.DrawFilledCircle(
                                        8,
                                        drawX,
                                        drawY,
                                        7
                                    );
                                }
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                    Graphics2D.DrawColouredText(entity.name, 10, drawX + 1, drawY + 1);
                                }
                                break;
                            // This body type is built in layers. A radius-11 reticule goes under a
                            // radius-10 outer sphere, which goes under a radius-9 inner sphere
                            // chosen by subType, so each outer layer shows as a one-unit ring.
                            case 3:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    // Plot target reticule
                                    SpaceDrawUtil.DrawSphere(
                                        1,
                                        9,
                                        drawX,
                                        drawY,
                                        11,
                                        entity.angle,
                                        entity.distance / 10
                                    );
                                }
                                if(shadows) {
                                    SpaceDrawUtil.DrawSphere(
                                        9,
                                        1,
                                        drawX,
                                        drawY,
                                        10,
                                        entity.angle,
                                        entity.distance / 10
                                    );
                                    // subType picks the inner colours. Values 5 to 8 reuse the
                                    // outer layer's colours, so the inner and outer layers look
                                    // the same. Any subType not listed, such as 0, uses the
                                    // default pair.
                                    switch(entity.subType) {
                                        default:
                                            SpaceDrawUtil.DrawSphere(
                                                12,
                                                4,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle,
                                                entity.distance / 10
                                            );
                                            break;
                                        case 1:
                                            SpaceDrawUtil.DrawSphere(
                                                14,
                                                6,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle,
                                                entity.distance / 10
                                            );
                                            break;
                                        case 2:
                                            SpaceDrawUtil.DrawSphere(
                                                13,
                                                5,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle,
                                                entity.distance / 10
                                            );
                                            break;
                                        case 3:
                                            SpaceDrawUtil.DrawSphere(
                                                7,
                                                8,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle,
                                                entity.distance / 10
                                            );
                                            break;
                                        case 4:
                                            // subType 4 is drawn with DrawEgg, which takes the
                                            // angle but not the distance that the sphere calls
                                            // receive.
                                            SpaceDrawUtil.DrawEgg(
                                                7,
                                                14,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle
                                            );
                                            break;
                                        case 5:
                                        case 6:
                                        case 7:
                                        case 8:
                                            SpaceDrawUtil.DrawSphere(
                                                9,
                                                1,
                                                drawX,
                                                drawY,
                                                9,
                                                entity.angle,
                                                entity.distance / 10
                                            );
                                            break;
                                    }
                                } else {
                                    // The flat branch follows the same layering: a colour-1 outer
                                    // disc of radius 10, then a radius-9 disc whose colour follows
                                    // the same subType choices as the shaded branch.
                                    SpaceDrawUtil.DrawFilledCircle(
                                        1,
                                        drawX,
                                        drawY,
                                        10
                                    );
                                    switch(entity.subType) {
                                        default:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                4,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                        case 1:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                6,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                        case 2:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                5,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                        case 3:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                8,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                        case 4:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                14,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                        case 5:
                                        case 6:
                                        case 7:
                                        case 8:
                                            SpaceDrawUtil.DrawFilledCircle(
                                                1,
                                                drawX,
                                                drawY,
                                                9
                                            );
                                            break;
                                    }
                                }
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                    Graphics2D.DrawColouredText(entity.name, 10, drawX + 1, drawY + 1);
                                }
                                break;
                            // For this body type, a radius-11 body sits on a radius-13 reticule,
                            // and a radius-19 ring of '≡' in colour 15 is drawn after it, so the
                            // ring covers anything beneath it.
                            case 4:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    // Plot target reticule
                                    SpaceDrawUtil.DrawFilledCircle(
                                        1,
                                        drawX,
                                        drawY,
                                        13
                                    );
                                }
                                if(shadows) {
                                    SpaceDrawUtil.DrawSphere(
                                        10,
                                        2,
                                        drawX,
                                        drawY,
                                        11,
                                        entity.angle,
                                        entity.distance / 10
                                    );
                                } else {
                                    SpaceDrawUtil.DrawFilledCircle(
                                        2,
                                        drawX,
                                        drawY,
                                        11
                                    );
                                }
                                SpaceDrawUtil.DrawCircle(15, drawX, drawY, 19, '≡');
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                    // Unlike the other types, this name uses colour 15 instead of
                                    // 10.
                                    Graphics2D.DrawColouredText(entity.name, 15, drawX + 1, drawY + 1);
                                }
                                break;
                            // A chain of five spheres, spaced three columns apart, stretches right
                            // from drawX. Its transmission arrows sit at -5 and +16 so they
                            // bracket the whole chain.
                            case 8:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    Graphics2D.DrawCharacter(1, '►', drawX - 5, drawY);
                                    Graphics2D.DrawCharacter(1, '◄', drawX + 16, drawY);
                                    Graphics2D.DrawCharacter(1, '▼', drawX, drawY - 3);
                                    Graphics2D.DrawCharacter(1, '▲', drawX, drawY + 3);
                                }
                                SpaceDrawUtil.DrawSphere(
                                    12,
                                    4,
                                    drawX,
                                    drawY,
                                    3,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                // Each following segment's row adds the sine of
                                // GameState.wormAngle plus a phase 30 degrees further along, so a
                                // wave runs down the chain. Because the amplitude is 1, a segment
                                // moves at most one row. The +0.5 before the int cast rounds
                                // positive values. For example, wormAngle 0 gives sin 30° = 0.5,
                                // so the row becomes drawY + 1.
                                SpaceDrawUtil.DrawSphere(
                                    12,
                                    4,
                                    drawX + 3,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormAngle + 30f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    12,
                                    4,
                                    drawX + 6,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormAngle + 60f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    12,
                                    4,
                                    drawX + 9,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormAngle + 90f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    12,
                                    4,
                                    drawX + 12,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormAngle + 120f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                // Two '◄' glyphs in colour 7 on the space background sit three
                                // columns left of the head, on its row and the row above.
                                Graphics2D.DrawCharacter(
                                    7,
                                    ProgramState.wipeColour,
                                    '◄',
                                    drawX - 3,
                                    drawY - 1
                                );
                                Graphics2D.DrawCharacter(
                                    7,
                                    ProgramState.wipeColour,
                                    '◄',
                                    drawX - 3,
                                    drawY
                                );
                                // This type shows only the flag diamond in the UI, with no name
                                // label.
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                }
                                break;
                            // A five-sphere chain like the previous case, driven by
                            // GameState.wormholeAngle with 10-degree phase steps. The sphere
                            // colours alternate between 5 and 9, and the sizes run 2, 3, 3, 2, 2.
                            case 9:
                                if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i && ProgramState.showUi) {
                                    Graphics2D.DrawCharacter(1, '►', drawX - 5, drawY);
                                    Graphics2D.DrawCharacter(1, '◄', drawX + 16, drawY);
                                    Graphics2D.DrawCharacter(1, '▼', drawX, drawY - 3);
                                    Graphics2D.DrawCharacter(1, '▲', drawX, drawY + 3);
                                }
                                SpaceDrawUtil.DrawSphere(
                                    8,
                                    5,
                                    drawX,
                                    drawY,
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    8,
                                    9,
                                    drawX + 3,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormholeAngle + 10f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    3,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    8,
                                    5,
                                    drawX + 6,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormholeAngle + 20f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    3,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                // Drawn after the third sphere so it sits on top. It uses the +20
                                // degree row, and its colour switches between 3 and 9 with
                                // ProgramState.flash.
                                Graphics2D.DrawCharacter(
                                    ProgramState.flash ? (short)3 : (short)9,
                                    '☼',
                                    drawX + 3,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormholeAngle + 20f) * Constant.DEGREES_TO_RADIANS) + 0.5)
                                );
                                SpaceDrawUtil.DrawSphere(
                                    8,
                                    9,
                                    drawX + 9,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormholeAngle + 30f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                SpaceDrawUtil.DrawSphere(
                                    8,
                                    5,
                                    drawX + 12,
                                    (int)(drawY + global::System.Math.Sin((GameState.wormholeAngle + 40f) * Constant.DEGREES_TO_RADIANS) + 0.5),
                                    2,
                                    entity.angle,
                                    entity.distance / 10
                                );
                                if(ProgramState.showUi) {
                                    if(entity.flag > 0) {
                                        Graphics2D.DrawCharacter(
                                            Constant.FLAG_COLOURS[entity.flag],
                                            '♦',
                                            drawX,
                                            drawY + 1
                                        );
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ship particles are drawn above entities but below the ship. Null or expired (ticks ≤ 0)
        /// entries are skipped.
        /// </summary>
        private void DrawParticles() {
            foreach(ShipParticle particle in GameState.shipParticles) {
                if(particle != null && particle.ticks > 0) {
                    // Particles with dir 8 switch to lowColour for their last three ticks (ticks 1
                    // to 3). Every other particle keeps its main colour for its whole life.
                    if(particle.dir == 8) {
                        Graphics2D.DrawCharacter(
                            particle.ticks < 4 ? particle.lowColour : particle.colour,
                            '■',
                            ProgramState.midScreenX + particle.x - GameState.systemPosX,
                            ProgramState.midScreenY + particle.y - GameState.systemPosZ
                        );
                    } else {
                        Graphics2D.DrawCharacter(
                            particle.colour,
                            '■',
                            ProgramState.midScreenX + particle.x - GameState.systemPosX,
                            ProgramState.midScreenY + particle.y - GameState.systemPosZ
                        );
                    }
                }
            }
        }

        /// <summary>
        /// The ship is always drawn at the screen midpoint, as an arrow chosen by GetArrow12 from
        /// GameState.shipDirection.
        /// </summary>
        private void DrawShip() {
            // With shields on, the arrow gets a background that alternates between 1 and 9 with
            // ProgramState.flash. Without shields it uses the overload that takes no background
            // colour.
            if(GameState.shields) {
                Graphics2D.DrawCharacter(
                    15, 
                    ProgramState.flash ? (short)1 : (short)9,
                    Graphics2D.GetArrow12(GameState.shipDirection),
                    ProgramState.midScreenX, 
                    ProgramState.midScreenY
                );
            } else {
                Graphics2D.DrawCharacter(
                    15,
                    Graphics2D.GetArrow12(GameState.shipDirection),
                    ProgramState.midScreenX,
                    ProgramState.midScreenY
                );
            }
        }

        /// <summary>
        /// Lays out the interface panels: the system name at the top left, the entity list on the
        /// right, the target's ratings box under the name, and the two control boxes along the
        /// bottom.
        /// </summary>
        private void DrawUi(System system) {
            DrawSystemName(system, 0, 0);

            if(system.entities.Length > 0) {
                // The list is sized by the longest entity name, with a floor of 5. For example,
                // with a screen width of 80 and a longest name of 12, the list box starts at
                // column 80 - 7 - 12 = 61.
                int longestString = 5;
                foreach(Entity entity in system.entities) {
                    if(entity != null && entity.name.Length > longestString) {
                        longestString = entity.name.Length;
                    }
                }

                DrawEntityList(system, ProgramState.screenWidth - 7 - longestString, 1);
                // A targetEntity of -1 means nothing is targeted. Any other value is used directly
                // as an index into the entity array.
                if(GameState.targetEntity > -1) {
                    DrawEntityRating(
                        system.entities[GameState.targetEntity],
                        0,
                        2
                    );
                }
            }

            // The context box spans columns 0 to 17, and the help box starts at column 18 beside
            // it, two rows lower.
            DrawContextControls(system, 0, ProgramState.screenHeight - 6);
            DrawControlsHelp(18, ProgramState.screenHeight - 4);
        }

        /// <summary>
        /// A flagged system gets a diamond at (x, y), and its title then shifts one column right to
        /// make room.
        /// </summary>
        private void DrawSystemName(System system, int x, int y) {
            if(system.flag > 0) {
                Graphics2D.DrawCharacter(
                    Constant.FLAG_COLOURS[system.flag],
                    ProgramState.wipeColour,
                    '♦',
                    x,
                    y
                );
            }
            // Type 7 and type 3 systems use the "nebula" and "wormhole" text keys. Every other
            // type uses "system". In all three cases the system name is passed with the key.
            switch(system.type) {
                case 7:
                    Graphics2D.DrawText(ProgramState.language.GetText("nebula", system.name), system.flag > 0 ? x + 1 : x, y);
                    break;
                case 3:
                    Graphics2D.DrawText(ProgramState.language.GetText("wormhole", system.name), system.flag > 0 ? x + 1 : x, y);
                    break;
                default:
                    Graphics2D.DrawText(ProgramState.language.GetText("system", system.name), system.flag > 0 ? x + 1 : x, y);
                    break;
            }
        }

        /// <summary>
        /// The box is two rows taller than the entity array, giving one row per slot. A null slot
        /// still takes its row and leaves it blank, so row y + 1 + i always belongs to entity i.
        /// </summary>
        private void DrawEntityList(System system, int x, int y) {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth - 1,
                                y + system.entities.Length + 2);
            for(int i = 0; i < system.entities.Length; i++) {
                Entity entity = system.entities[i];
                if(entity != null) {
                    // Only the pirate-port check and the lookups below change per entity. Rows are
                    // laid out from the right edge leftwards, offset by each name's own length.
                    bool piratePort = GameUtil.IsEntityPiratePort(system, entity);
                    Constant.ENTITY_CHARACTERS.TryGetValue(entity.type, out char entityChar);
                    Transmission transmission = GameUtil.GetCurrentTransmission();
                    // The transmission arrows use colour 4 when the interface colour is 1, and
                    // colour 1 otherwise, so they never match the box colour. Like the in-world
                    // marker, they show only on flash frames.
                    if(ProgramState.flash && transmission != null && transmission.systemIndex == GameState.inSystem && transmission.entityIndex == i) {
                        Graphics2D.DrawCharacter(
                            ProgramState.neutralInterfaceColour == 1 ? (short)4 : (short)1,
                            '►',
                            ProgramState.screenWidth - 5 - entity.name.Length - 2,
                            y + 1 + i
                        );
                        Graphics2D.DrawCharacter(
                            ProgramState.neutralInterfaceColour == 1 ? (short)4 : (short)1,
                            '◄',
                            ProgramState.screenWidth - 2,
                            y + 1 + i
                        );
                    }
                    // A pirate port's glyph turns colour 4 on frames where GameState.tileFrame is
                    // 0, and is otherwise 15 like every other glyph.
                    Graphics2D.DrawCharacter(
                        piratePort && GameState.tileFrame == 0 ? (short)4 : (short)15,
                        entityChar,
                        ProgramState.screenWidth - 4 - entity.name.Length - 1,
                        y + 1 + i
                    );
                    if(entity.flag > 0) {
                        Graphics2D.DrawCharacter(
                            Constant.FLAG_COLOURS[entity.flag],
                            '♦',
                            ProgramState.screenWidth - 4 - entity.name.Length,
                            y + 1 + i
                        );
                    }
                    // The name is right-aligned to end at screenWidth - 4. Visited entities use
                    // the inverted interface colour, and unvisited ones use colour 15.
                    Graphics2D.DrawColouredRightText(entity.name, entity.visited ? Colour.Invert(ProgramState.neutralInterfaceColour) : (short)15, ProgramState.screenWidth - 4, y + 1 + i);
                    // The targeted row is bracketed with arrows just inside the box at x + 1 and
                    // screenWidth - 3.
                    if(GameState.targetEntity == i) {
                        Graphics2D.DrawCharacter(4, '→', x + 1, y + 1 + i);
                        Graphics2D.DrawCharacter(4, '←', ProgramState.screenWidth - 3, y + 1 + i);
                    }
                }
            }
        }

        /// <summary>
        /// The ratings panel appears only when at least one of science, tourism or production is
        /// above zero, so a body with no ratings shows no box.
        /// </summary>
        private void DrawEntityRating(Entity targetEntity, int x, int y) {
            if (targetEntity != null) {
                if(targetEntity.ratingScience > 0 
                    || targetEntity.ratingTourism > 0
                    || targetEntity.ratingProduction > 0) {
                    Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 40, y + 8);

                    if(targetEntity.flag > 0) {
                        Graphics2D.DrawCharacter(
                            Constant.FLAG_COLOURS[targetEntity.flag],
                            '♦',
                            x,
                            y + 1
                        );
                    }
                    // The name is placed at absolute (1, 3). For the (0, 2) origin that DrawUi
                    // passes, this is one cell inside the box corner.
                    Graphics2D.DrawText(targetEntity.name, 1, 3);
                    Graphics2D.DrawRightText(ProgramState.language.GetText("science"), x + 11, y + 3);
                    Graphics2D.DrawRightText(ProgramState.language.GetText("tourism"), x + 11, y + 4);
                    Graphics2D.DrawRightText(ProgramState.language.GetText("production"), x + 11, y + 5);
                    Graphics2D.DrawRoundedBox(0, x + 13, y + 2, x + 39, y + 7);
                    // Each bar draws one block for every started 10 points, so the count rounds
                    // up. For example, a rating of 25 runs i = 0, 10, 20 and draws three blocks at
                    // columns x + 13 to x + 15.
                    for(short i = 0; i < targetEntity.ratingScience; i += 10) {
                        Graphics2D.DrawCharacter(9, 0, '■', x + 13 + (i / 10), y + 3);
                    }
                    for(short i = 0; i < targetEntity.ratingTourism; i += 10) {
                        Graphics2D.DrawCharacter(13, 0, '■', x + 13 + (i / 10), y + 4);
                    }
                    for(short i = 0; i < targetEntity.ratingProduction; i += 10) {
                        Graphics2D.DrawCharacter(10, 0, '■', x + 13 + (i / 10), y + 5);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the actions available here, each on a fixed row with its hotkey letter, so an
        /// action that is unavailable leaves its row empty.
        /// </summary>
        private void DrawContextControls(System system, int x, int y) {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 17, ProgramState.screenHeight);
            // Wormhole travel is offered only in a type 3 system and only when GameState.addons
            // contains 2.
            if(system.type == 3 && AttributeUtil.Contains(GameState.addons, 2)) {
                Graphics2D.DrawText(ProgramState.language.GetText("wormholeTravel"), x + 1, y + 1, 'h');
            }
            Graphics2D.DrawText(ProgramState.language.GetText("flagEntity"), x + 1, y + 2, 'f');
            // Zoom in is listed only while GameState.bodyAvailable is set. Zoom out is listed only
            // when there is at least one transmission.
            if(GameState.bodyAvailable) {
                Graphics2D.DrawText(ProgramState.language.GetText("zoomIn"), x + 1, y + 3, 'i');
            }
            if(GameState.transmissions.Count > 0) {
                Graphics2D.DrawText(ProgramState.language.GetText("zoomOut"), x + 1, y + 4, 'o');
            }
        }

        /// <summary>
        /// The help box uses the action interface colour. "select" is always shown, and
        /// "goToEntity" only when ActionUtil.CanPerform(2) allows it.
        /// </summary>
        private void DrawControlsHelp(int x, int y) {
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + 16, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("select"), x + 1, y + 1);
            if(ActionUtil.CanPerform(2)) {
                Graphics2D.DrawText(ProgramState.language.GetText("goToEntity"), x + 1, y + 2, 'g');
            }
        }
    }
}
