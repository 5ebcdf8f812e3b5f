using System;

namespace Game {
    internal class SpaceDrawUtil {
        private static readonly byte[,] circleBuffer;
        private static readonly byte[,] stars;
        private static readonly Random random;

        static SpaceDrawUtil() {
            circleBuffer = new byte[48, 64];
            stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth * 2, ProgramState.screenHeight);
            random = new Random();
        }

        public static void ClearCircleBuffer() {
            for (int x = 0; x < 48; x++) {
                for (int y = 0; y < 64; y++) {
                    circleBuffer[x, y] = 0;
                }
            }
        }

        private static void DrawCircleBuffer(short frontColour, short backColour, int x, int y) {
            for (int bufferX = 0; bufferX < 48; bufferX++) {
                for (int bufferY = 0; bufferY < 64; bufferY += 2) {
                    switch (circleBuffer[bufferX, bufferY]) {
                        default:
                            switch (circleBuffer[bufferX, bufferY + 1]) {
                                case 1:
                                    Graphics2D.DrawCharacter(backColour, '▄', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                                case 2:
                                    Graphics2D.DrawCharacter(frontColour, '▄', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                            }
                            break;
                        case 1:
                            switch (circleBuffer[bufferX, bufferY + 1]) {
                                case 0:
                                    Graphics2D.DrawCharacter(backColour, '▀', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                                case 1:
                                    Graphics2D.DrawCharacter(backColour, backColour, '█', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                                case 2:
                                    Graphics2D.DrawCharacter(frontColour, backColour, '▄', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                            }
                            break;
                        case 2:
                            switch (circleBuffer[bufferX, bufferY + 1]) {
                                case 0:
                                    Graphics2D.DrawCharacter(frontColour, '▀', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                                case 1:
                                    Graphics2D.DrawCharacter(frontColour, backColour, '▀', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                                case 2:
                                    Graphics2D.DrawCharacter(frontColour, frontColour, '█', x + bufferX - 24, (int)(y + (bufferY - 32) * 0.5f));
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     Draws a circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="frontColour">The colour of the outline of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="character">The character to use to draw the circle.</param>
        public static void DrawCircle(short frontColour, int x, int y, int radius, char character) {
            DrawCircle(frontColour, x, y, radius, character, 3);
        }

        /// <summary>
        ///     Draws a circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="frontColour">The colour of the outline of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="character">The character to use to draw the circle.</param>
        /// <param name="increment">The granularity of the circle being drawn.</param>
        public static void DrawCircle(short frontColour, int x, int y, int radius, char character, int increment) {
            for (int degrees = 0; degrees < 360; degrees += increment) {
                int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * radius);
                int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * radius * 0.5);
                Graphics2D.DrawCharacter(frontColour, character, x + offsetX, y + offsetY);
            }
        }

        /// <summary>
        ///     Draws a circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="frontColour">The colour of the outline of the circle.</param>
        /// <param name="backColour">The background colour of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="character">The character to use to draw the circle.</param>
        public static void DrawCircle(short frontColour, short backColour, int x, int y, int radius, char character) {
            DrawCircle(frontColour, backColour, x, y, radius, character, 3);
        }

        /// <summary>
        ///     Draws a circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="frontColour">The colour of the outline of the circle.</param>
        /// <param name="backColour">The background colour of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="character">The character to use to draw the circle.</param>
        /// <param name="increment">The granularity of the circle being drawn.</param>
        public static void DrawCircle(short frontColour, short backColour, int x, int y, int radius, char character, int increment) {
            for (int degrees = 0; degrees < 360; degrees += increment) {
                int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * radius);
                int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * radius * 0.5);
                Graphics2D.DrawCharacter(frontColour, backColour, character, x + offsetX, y + offsetY);
            }
        }

        /// <summary>
        ///     Draws a circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="colour">The colour of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        public static void DrawCircle(short colour, int x, int y, int radius) {
            ClearCircleBuffer();
            for (int degrees = 0; degrees < 360; degrees += 3) {
                int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * radius);
                int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * radius);
                circleBuffer[24 + offsetX, 32 + offsetY] = 1;
            }

            DrawCircleBuffer(colour, colour, x, y);
        }

        /// <summary>
        ///     Draws a filled circle at the specified X and Y coordinates.
        /// </summary>
        /// <param name="colour">The fill colour of the circle.</param>
        /// <param name="x">The X co-ordinate of the centre of the circle.</param>
        /// <param name="y">The Y co-ordinate of the centre of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        public static void DrawFilledCircle(short colour, int x, int y, int radius) {
            ClearCircleBuffer();
            for (int degrees = 0; degrees < 360; degrees += 3) {
                for (float extraRadius = 1; extraRadius <= radius + 0.5f; extraRadius += 0.5f) {
                    int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    circleBuffer[24 + offsetX, 32 + offsetY] = 1;
                }
            }

            DrawCircleBuffer(colour, colour, x, y);
        }

        public static void DrawPieSlice(short colour, int x, int y, int radius, int fromAngle, int toAngle) {
            ClearCircleBuffer();
            for (int degrees = fromAngle; degrees < toAngle; degrees += 3) {
                for (float extraRadius = 1; extraRadius <= radius + 0.5f; extraRadius += 0.5f) {
                    int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    circleBuffer[24 + offsetX, 32 + offsetY] = 1;
                }
            }

            DrawCircleBuffer(colour, colour, x, y);
        }

        /// <summary>
        ///     Draws the whole background in space when in the overview, sky or observe perspectives.
        /// </summary>
        /// <param name="inSystem">The solar system.</param>
        /// <param name="entity">The planet or sun.</param>
        public static void DrawBackground(System inSystem, Entity entity) {
            DrawBackgroundStars(entity);
            DrawBackgroundCentre(inSystem, entity);
        }

        /// <summary>
        ///     Draws background stars showing the players location.
        /// </summary>
        /// <param name="entity">The entity the player is orbiting.</param>
        public static void DrawBackgroundStars(Entity entity) {
            int yOffset = (int)GameState.camPosZ / 4;
            int planetOffset = 0;

            // rotate the background stars if the player is on a planet or the sun
            if (entity != null) {
                planetOffset = (int)(((360.0 - ((entity.angle - GameState.camera3dAngleY * 3.0) / 360.0)) * ProgramState.screenWidth * 2.0));
            }

            for (short x = 0; x < ProgramState.screenWidth * 2; x++) {
                for (short y = 0; y < ProgramState.screenHeight; y++) {
                    if (stars[x, y] > 0) {
                        int drawX = x + GameState.inSystem + GameState.camPosX - planetOffset - (GameState.flipSide ? ProgramState.screenWidth : 0);
                        int drawY = y + GameState.inSystem - yOffset - (int)GameState.camera3dAngleX;
                        while (drawX < 0) {
                            drawX += ProgramState.screenWidth * 2;
                        }

                        while (drawX >= ProgramState.screenWidth * 2) {
                            drawX -= ProgramState.screenWidth * 2;
                        }

                        while (drawY < 0) {
                            drawY += ProgramState.screenHeight;
                        }

                        while (drawY >= ProgramState.screenHeight) {
                            drawY -= ProgramState.screenHeight;
                        }

                        Graphics2D.DrawCharacter(
                            stars[x, y] == 1 ? (short)15 : stars[x, y] == 2 ? (short)7 : (short)8,
                            ProgramState.wipeColour,
                            '.',
                            drawX,
                            drawY
                        );
                    }
                }
            }
        }

        /// <summary>
        ///     Draws the small background centre which can be nothing/a sun/a wormhole/a nebula or a binary centre.
        /// </summary>
        /// <param name="inSystem">The solar system.</param>
        /// <param name="entity">The entity the player is orbiting.</param>
        private static void DrawBackgroundCentre(System inSystem, Entity entity) {
            int planetOffsetX = 0;
            int planetOffsetY = 0;
            float distance = (GameState.systemPosX * GameState.systemPosX) + (GameState.systemPosZ * GameState.systemPosZ * 4);

            // rotate the background centre if the player is on a planet or the sun
            if (entity != null) {
                distance = (entity.x * entity.x) + (entity.z * entity.z * 4);
                planetOffsetX = (int)(((360 - entity.angle + GameState.camera3dAngleY + 135.0) / 360.0) * ProgramState.screenWidth * 4.0);
                if (GameState.perspective != Constant.PERSPECTIVE_OVERVIEW || GameState.location != Constant.LOCATION_BODY) {
                    if (ProgramState.mode != Constant.MODE_MENU) {
                        planetOffsetY = -(int)(ProgramState.halfMidScreenY + GameState.camera3dAngleX);
                    }
                }
            }

            int drawCentreX = ProgramState.screenWidth + GameState.camPosX - planetOffsetX - (GameState.flipSide ? (ProgramState.screenWidth * 2) : 0);
            int drawCentreY = (int)(ProgramState.midScreenY + planetOffsetY - (GameState.camPosZ * 1.25f) - GameState.camera3dAngleX);
            while (drawCentreX < 0) {
                drawCentreX += ProgramState.screenWidth * 4;
            }

            while (drawCentreX >= ProgramState.screenWidth * 4) {
                drawCentreX -= ProgramState.screenWidth * 4;
            }

            // scale the centre based on the distance away from the player's location
            float scale = 1000f / distance;
            if (scale > 1) {
                scale = 1;
            }

            if (scale < 0.2f) {
                scale = 0.2f;
            }

            DrawCentre(inSystem.type, drawCentreX - ProgramState.halfMidScreenY, drawCentreY, scale);
        }

        /// <summary>
        ///     Responsible for drawing all background sun/wormhole/nebula/binary centres.
        /// </summary>
        /// <param name="type">The type of centre.</param>
        /// <param name="centrePosX">The X coordinate of this centre.</param>
        /// <param name="centrePosY">The Y coordinate of this centre.</param>
        /// <param name="scale">The scale of this centre.</param>
        public static void DrawCentre(byte type, int centrePosX, int centrePosY, float scale) {
            switch (type) {
                case 1:
                    DrawFilledCircle(0, centrePosX, centrePosY, (int)(20f * scale) - 1);
                    break;
                case 2:
                    DrawFilledCircle(15, centrePosX, centrePosY, (int)(20f * scale) - 1);
                    break;
                case 3:
                    DrawWormHole(centrePosX, centrePosY, (int)(20f * scale), 2, GameState.wormholeAngle);
                    break;
                case 4:
                    DrawSun(15, 11, centrePosX, centrePosY, (int)(3f * scale));
                    break;
                case 5:
                    DrawSun(15, 11, centrePosX, centrePosY, (int)(3f * scale));
                    break;
                case 6:
                    DrawSun(15, 11, centrePosX, centrePosY, (int)(3f * scale));
                    break;
                case 7:
                    DrawNebula(centrePosX, centrePosY, 150, 2, 0.1f * (GameState.inSystem % 10));
                    break;
                case 8:
                    DrawSun(0, 8, centrePosX, centrePosY, (int)(7f * scale));
                    break;
                case 9:
                    DrawSun(8, 4, centrePosX, centrePosY, (int)(7f * scale));
                    break;
                case 10:
                    DrawSun(6, 4, centrePosX, centrePosY, (int)(7f * scale));
                    break;
                case 11:
                    DrawSun(15, 7, centrePosX, centrePosY, (int)(7f * scale));
                    break;
                case 12:
                    DrawSun(14, 6, centrePosX, centrePosY, (int)(11f * scale));
                    break;
                case 13:
                    DrawSun(12, 4, centrePosX, centrePosY, (int)(13f * scale));
                    break;
                case 14:
                    DrawSun(11, 1, centrePosX, centrePosY, (int)(15f * scale));
                    break;
                case 15:
                    DrawSun(12, 4, centrePosX, centrePosY, (int)(21f * scale));
                    break;
                case 16:
                    DrawSun(11, 1, centrePosX, centrePosY, (int)(19f * scale));
                    break;
                case 17:
                    DrawBinaryCentres(1, 20, 1, 20, centrePosX, centrePosY, scale);
                    break;
                case 18:
                    DrawBinaryCentres(1, 20, 8, 7, centrePosX, centrePosY, scale);
                    break;
                case 19:
                    DrawBinaryCentres(1, 20, 9, 7, centrePosX, centrePosY, scale);
                    break;
                case 20:
                    DrawBinaryCentres(1, 20, 10, 7, centrePosX, centrePosY, scale);
                    break;
                case 21:
                    DrawBinaryCentres(1, 20, 11, 7, centrePosX, centrePosY, scale);
                    break;
                case 22:
                    DrawBinaryCentres(1, 20, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 23:
                    DrawBinaryCentres(1, 20, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 24:
                    DrawBinaryCentres(1, 20, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 25:
                    DrawBinaryCentres(8, 7, 8, 7, centrePosX, centrePosY, scale);
                    break;
                case 26:
                    DrawBinaryCentres(8, 7, 9, 7, centrePosX, centrePosY, scale);
                    break;
                case 27:
                    DrawBinaryCentres(8, 7, 10, 7, centrePosX, centrePosY, scale);
                    break;
                case 28:
                    DrawBinaryCentres(8, 7, 11, 7, centrePosX, centrePosY, scale);
                    break;
                case 29:
                    DrawBinaryCentres(8, 7, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 30:
                    DrawBinaryCentres(8, 7, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 31:
                    DrawBinaryCentres(8, 7, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 32:
                    DrawBinaryCentres(9, 7, 9, 7, centrePosX, centrePosY, scale);
                    break;
                case 33:
                    DrawBinaryCentres(9, 7, 10, 7, centrePosX, centrePosY, scale);
                    break;
                case 34:
                    DrawBinaryCentres(9, 7, 11, 7, centrePosX, centrePosY, scale);
                    break;
                case 35:
                    DrawBinaryCentres(9, 7, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 36:
                    DrawBinaryCentres(9, 7, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 37:
                    DrawBinaryCentres(9, 7, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 38:
                    DrawBinaryCentres(10, 7, 10, 7, centrePosX, centrePosY, scale);
                    break;
                case 39:
                    DrawBinaryCentres(10, 7, 11, 7, centrePosX, centrePosY, scale);
                    break;
                case 40:
                    DrawBinaryCentres(10, 7, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 41:
                    DrawBinaryCentres(10, 7, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 42:
                    DrawBinaryCentres(10, 7, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 43:
                    DrawBinaryCentres(11, 7, 11, 7, centrePosX, centrePosY, scale);
                    break;
                case 44:
                    DrawBinaryCentres(11, 7, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 45:
                    DrawBinaryCentres(11, 7, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 46:
                    DrawBinaryCentres(11, 7, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 47:
                    DrawBinaryCentres(12, 11, 12, 11, centrePosX, centrePosY, scale);
                    break;
                case 48:
                    DrawBinaryCentres(12, 11, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 49:
                    DrawBinaryCentres(12, 11, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 50:
                    DrawBinaryCentres(13, 13, 13, 13, centrePosX, centrePosY, scale);
                    break;
                case 51:
                    DrawBinaryCentres(13, 13, 14, 15, centrePosX, centrePosY, scale);
                    break;
                case 52:
                    DrawBinaryCentres(14, 15, 14, 15, centrePosX, centrePosY, scale);
                    break;
            }
        }

        /// <summary>
        ///     Draws the wormhole as a background centre.
        /// </summary>
        /// <param name="x">The X coordinate of the wormhole.</param>
        /// <param name="y">The Y coordinate of the wormhole.</param>
        /// <param name="radius">The radius of the wormhole.</param>
        /// <param name="gapSize">The gap between the nebula 'cloud' drawings.</param>
        /// <param name="masterAngleOffset">the angular offset of the nebula relative to the user character's angle.</param>
        public static void DrawWormHole(int x, int y, int radius, int gapSize, float masterAngleOffset) {
            DrawSwirl(x, y, radius, gapSize, 0.2f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, gapSize, 0.1f, masterAngleOffset, '▓');
        }

        /// <summary>
        ///     Draws the sun as a background centre.
        /// </summary>
        /// <param name="frontColour">The front (lit) colour of the sun.</param>
        /// <param name="backColour">The back (unlit) colour of the sun.</param>
        /// <param name="x">The X coordinate of the sun.</param>
        /// <param name="y">The Y coordinate of the sun.</param>
        /// <param name="radius">The radius of the sun.</param>
        public static void DrawSun(short frontColour, short backColour, int x, int y, int radius) {
            ClearCircleBuffer();
            int increment = 2;
            if (radius > 6) {
                increment = 1;
            }

            for (int degrees = 0; degrees < 360; degrees += increment) {
                for (float extraRadius = 1; extraRadius <= radius + 0.5f; extraRadius += 0.5f) {
                    int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    circleBuffer[24 + offsetX, 32 + offsetY] = (byte)(1 + random.Next(2));
                }
            }

            DrawCircleBuffer(frontColour, backColour, x, y);
        }

        /// <summary>
        ///     Draws the nebula as a background centre.
        /// </summary>
        /// <param name="x">The X coordinate of the nebula.</param>
        /// <param name="y">The Y coordinate of the nebula.</param>
        /// <param name="radius">The radius of the nebula.</param>
        /// <param name="gapSize">The gap between the nebula 'cloud' drawings.</param>
        /// <param name="masterAngleOffset">the angular offset of the nebula relative to the user character's angle.</param>
        public static void DrawNebula(int x, int y, int radius, int gapSize, float masterAngleOffset) {
            if (masterAngleOffset <= 0) {
                masterAngleOffset = 0.1f;
            }

            short colour;
            int coloredRadiusSegments = radius / 3;
            int blueRadiusSegments = 2 * coloredRadiusSegments;
            float angleOffsetCounter = 0;
            for (int counter = 1; counter <= radius; counter += gapSize) {
                int localOffset = (int)angleOffsetCounter;
                if (counter < coloredRadiusSegments) {
                    colour = 1;
                } else if (counter < blueRadiusSegments) {
                    colour = 4;
                } else {
                    colour = 5;
                }

                for (int degree = localOffset; degree < 360 + localOffset; degree += radius + 1 - counter) {
                    int offsetX = (int)(Math.Sin(degree * Constant.DEGREES_TO_RADIANS) * counter);
                    int offsetY = (int)(-Math.Cos(degree * Constant.DEGREES_TO_RADIANS) * counter * 0.5);
                    int drawX = x + offsetX;
                    int drawY = y + offsetY;
                    while (drawX < 0) {
                        drawX += ProgramState.screenWidth;
                    }

                    while (drawX >= ProgramState.screenWidth) {
                        drawX -= ProgramState.screenWidth;
                    }

                    while (drawY < 0) {
                        drawY += ProgramState.screenHeight;
                    }

                    while (drawY >= ProgramState.screenHeight) {
                        drawY -= ProgramState.screenHeight;
                    }

                    Graphics2D.DrawCharacter(colour, '≡', drawX, drawY);
                    angleOffsetCounter += masterAngleOffset;
                }
            }
        }

        /// <summary>
        ///     Draws two orbiting suns together as the background centre.
        /// </summary>
        /// <param name="centreA">The type of centre of sun a.</param>
        /// <param name="radiusA">The sun A radius.</param>
        /// <param name="centreB">The type of sun b.</param>
        /// <param name="radiusB">The sun B radius.</param>
        /// <param name="centrePosX">The centre x coordinate of the binary system.</param>
        /// <param name="centrePosY">The centre y coordinate of the binary system.</param>
        /// <param name="scale">The scale of the system</param>
        private static void DrawBinaryCentres(byte centreA, int radiusA, byte centreB, int radiusB, int centrePosX, int centrePosY, float scale) {
            int degree = (int)(GameState.cosmosClock % 360);
            double cosAngle = Math.Cos(degree * Constant.DEGREES_TO_RADIANS);
            double sinAngle = Math.Sin(degree * Constant.DEGREES_TO_RADIANS);
            int sunPosXa = centrePosX + (int)(cosAngle * radiusA * scale * 2);
            int sunPosYa = centrePosY + (int)(sinAngle * radiusA * scale);
            DrawCentre(centreA, sunPosXa, sunPosYa, scale);
            int sunPosXb = centrePosX + (int)(cosAngle * radiusB * -scale * 2);
            int sunPosYb = centrePosY + (int)(sinAngle * radiusB * -scale);
            DrawCentre(centreB, sunPosXb, sunPosYb, scale);
        }

        /// <summary>
        ///     Draws the planetary skybox image.
        /// </summary>
        public static void DrawBackgroundPlanet() {
            int xOffset = (int)(((360.0 + GameState.camera3dAngleY + 90.0) / 360.0) * ProgramState.screenWidth * 3.0);
            int yOffset = -(int)(ProgramState.halfMidScreenY + GameState.camera3dAngleX);
            int skyboxX = ProgramState.screenWidth - xOffset;
            int skyboxY = (int)(ProgramState.midScreenY + yOffset - GameState.camera3dAngleX);
            while (skyboxX < 0) {
                skyboxX += ProgramState.screenWidth * 4;
            }

            while (skyboxX >= ProgramState.screenWidth * 4) {
                skyboxX -= ProgramState.screenWidth * 4;
            }

            ImageDrawUtil.DrawImage(Resource.planetSkybox, skyboxX - 32, skyboxY);
        }

        /// <summary>
        ///     Draws the galaxy as a background centre.
        /// </summary>
        /// <param name="x">The X coordinate of the galaxy.</param>
        /// <param name="y">The Y coordinate of the galaxy.</param>
        /// <param name="radius">The radius of the galaxy.</param>
        /// <param name="masterAngleOffset">the angular offset of the nebula relative to the user character's angle.</param>
        public static void DrawGalaxy(int x, int y, int radius, float masterAngleOffset) {
            DrawSwirl(x, y, radius, 5, 0.2f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.3f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.4f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.5f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.6f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.8f, masterAngleOffset, '░');
            DrawSwirl(x, y, radius, 5, 0.9f, masterAngleOffset, '░');

            // connecting swirl
            DrawSwirl(x, y, radius, 25, 0.1f, masterAngleOffset, '▓');
            DrawSwirl(x, y, radius, 3, 0.7f, masterAngleOffset, '▓');
        }

        /// <summary>
        ///     Responsible for drawing part of a swirl.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="gapSize">The gap between rotations.</param>
        /// <param name="angleOffset">The angle offset from the last overall swirl index.</param>
        /// <param name="masterAngle">The overall swirl index angle offset</param>
        /// <param name="character">The character to draw with.</param>
        public static void DrawSwirl(int x, int y, int radius, int gapSize, float angleOffset, float masterAngle, char character) {
            if (angleOffset <= 0) {
                angleOffset = 0.1f;
            }

            short colour;
            int coloredRadiusSegments = radius / 3;
            int blueRadiusSegments = 2 * coloredRadiusSegments;
            for (int i = 1; i < gapSize; i++) {
                for (int r = 1; r <= radius; r += i) {
                    for (float angle = masterAngle; angle < 360 + masterAngle; angle += radius + i) {
                        float offsetMasterAngle = angle % 25;
                        float offsetRadius;
                        if (r < coloredRadiusSegments + offsetMasterAngle) {
                            colour = 15;
                            offsetRadius = r;
                        } else if (r < blueRadiusSegments + offsetMasterAngle) {
                            colour = 5;
                            offsetRadius = r;
                        } else {
                            colour = 1;
                            offsetRadius = r + (angle % 7) * 5;
                        }

                        int offsetX = (int)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * offsetRadius);
                        int offsetY = (int)(-Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * (offsetRadius * 0.5f));
                        Graphics2D.DrawCharacter(colour, character, x + offsetX, y + offsetY);
                        masterAngle += angleOffset;
                    }
                }
            }
        }

        /// <summary>
        ///     Draws a sphere that is lit from a certain direction with an outline.
        /// </summary>
        /// <param name="litColour">The lit colour of the sphere.</param>
        /// <param name="colour">The unlit colour of the sphere.</param>
        /// <param name="x">The X coordinate of the centre of the sphere.</param>
        /// <param name="y">The Y coordinate of the centre of the sphere.</param>
        /// <param name="radius">The radius of the sphere.</param>
        /// <param name="angleFromLight">The angle between the light source and the sphere in degrees.</param>
        /// <param name="lightStrength">How much light the light source is giving off.</param>
        public static void DrawSphere(short litColour, short colour, int x, int y, int radius, int angleFromLight, int lightStrength) {
            ClearCircleBuffer();
            for (int degrees = 0; degrees < 360; degrees += 2) {
                for (float extraRadius = 1; extraRadius <= radius + 0.5f; extraRadius += 0.5f) {
                    int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int angleFromSun = angleFromLight;
                    if (degrees < 90 && angleFromSun + 90 > 360) {
                        angleFromSun -= 360;
                    }

                    if (degrees > 270 && angleFromSun - 90 < 0) {
                        angleFromSun += 360;
                    }

                    double xRange = radius - Math.Sin((angleFromSun - degrees + 90) * Constant.DEGREES_TO_RADIANS) * lightStrength;
                    circleBuffer[24 + offsetX, 32 + offsetY] =
                        degrees > (angleFromSun - 90) && degrees < (angleFromSun + 90) && extraRadius > xRange ? (byte)1 : (byte)2;
                }
            }

            DrawCircleBuffer(litColour, colour, x, y);
        }

        /// <summary>
        ///     Draws an egg shape that is lit from a certain direction with an outline.
        /// </summary>
        /// <param name="litColour">The lit colour of the egg.</param>
        /// <param name="colour">The unlit colour of the egg.</param>
        /// <param name="x">The X coordinate of the centre of the egg.</param>
        /// <param name="y">The Y coordinate of the centre of the egg.</param>
        /// <param name="radius">The radius of the egg.</param>
        /// <param name="angleFromLight">The angle between the light source and the egg in degrees.</param>
        public static void DrawEgg(short litColour, short colour, int x, int y, int radius, int angleFromLight) {
            ClearCircleBuffer();
            for (int degrees = 0; degrees < 360; degrees += 2) {
                for (float extraRadius = 1; extraRadius <= radius + 0.5f; extraRadius += 0.5f) {
                    int offsetX = (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int offsetY = (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * extraRadius);
                    int angleFromSun = angleFromLight;
                    if (degrees < 90 && angleFromSun + 90 > 360) {
                        angleFromSun -= 360;
                    }

                    if (degrees > 270 && angleFromSun - 90 < 0) {
                        angleFromSun += 360;
                    }

                    circleBuffer[24 + offsetX, 32 + offsetY] =
                        degrees > (angleFromSun - 90) && degrees < (angleFromSun + 90) ? (byte)1 : (byte)2;
                    if (offsetY < 0) {
                        circleBuffer[24 + offsetX, (int)(32 + offsetY * 1.5)] =
                            degrees > (angleFromSun - 90) && degrees < (angleFromSun + 90) ? (byte)1 : (byte)2;
                        circleBuffer[24 + offsetX, (int)(32 + offsetY * 1.5) + 1] =
                            degrees > (angleFromSun - 90) && degrees < (angleFromSun + 90) ? (byte)1 : (byte)2;
                    }
                }
            }

            DrawCircleBuffer(litColour, colour, x, y);
        }

        /// <summary>
        ///     Draws a circle with no centre as an atmosphere.
        /// </summary>
        /// <param name="colour">The colour of the atmosphere.</param>
        /// <param name="x">The X coordinate of the atmosphere centre.</param>
        /// <param name="y">The Y coordinate of the atmosphere centre.</param>
        /// <param name="radiusMin">The radius of the inner layer.</param>
        /// <param name="radiusMax">The radius of the outer layer.</param>
        public static void DrawAtmosphere(short colour, int x, int y, int radiusMin, int radiusMax) {
            for (int degrees = 0; degrees < 360; degrees++) {
                for (float radius = radiusMin; radius <= radiusMax + 0.5f; radius += 0.5f) {
                    int offsetX = x + (int)(Math.Sin(degrees * Constant.DEGREES_TO_RADIANS) * radius);
                    int offsetY = y + (int)(-Math.Cos(degrees * Constant.DEGREES_TO_RADIANS) * radius * 0.5);
                    if (offsetX >= 0 && offsetX < ProgramState.screenWidth && offsetY >= 0 && offsetY < ProgramState.screenHeight) {
                        Graphics2D.screen[offsetX, offsetY].BackColour = colour;
                    }
                }
            }
        }

        /// <summary>
        ///     Draws a gas giant from layers.
        /// </summary>
        /// <param name="primaryColour">The primary colour of the gas giant.</param>
        /// <param name="secondaryColour">The secondary colour of the gas giant.</param>
        /// <param name="x">The X coordinate of the gas giants centre.</param>
        /// <param name="y">The Y coordinate of the gas giants centre.</param>
        /// <param name="radius">The radius of the gas giant.</param>
        /// <param name="angleOffset">The angular offset from the last layer.</param>
        /// <param name="masterAngleOffset">The angular offset of the entire gas giant object.</param>
        public static void DrawGasGiant(short primaryColour, short secondaryColour, int x, int y, int radius, float angleOffset, int masterAngleOffset) {
            float startingDegrees = 360;
            int halfRadius = radius / 2;

            // create a layered object
            for (int innerRadiusCounter = 1; innerRadiusCounter <= radius; innerRadiusCounter++) {
                for (int degrees = (int)startingDegrees; degrees < 360 + startingDegrees; degrees += 3) {
                    int offsetX = (int)(Math.Sin((masterAngleOffset + degrees) * Constant.DEGREES_TO_RADIANS) * innerRadiusCounter);
                    int offsetY = (int)(-Math.Cos((masterAngleOffset + degrees) * Constant.DEGREES_TO_RADIANS) * innerRadiusCounter * 0.5);
                    if (innerRadiusCounter < halfRadius) {
                        Graphics2D.DrawCharacter(secondaryColour, '░', x + offsetX, y + offsetY);
                    } else {
                        Graphics2D.DrawCharacter(primaryColour, '░', x + offsetX, y + offsetY);
                    }
                }

                startingDegrees -= angleOffset;
            }

            Graphics2D.DrawCharacter(secondaryColour, '░', x, y);
        }

        /// <summary>
        ///     Responsible for getting the character to draw, when rendering a system map.
        /// </summary>
        /// <param name="counter">The planet count counter (how many planets/centres have been rendered so far).</param>
        public static char GetGalaxyCharacter(int counter) {
            switch (counter) {
                case 1:
                    return '○';
                case 2:
                    return '§';
                case 3:
                    return '~';
                case 4:
                    return '$';
                case 5:
                    return '∞';
                case 6:
                    return 'δ';
                case 7:
                    return 'Θ';
                case 8:
                    return 'α';
                case 9:
                    return '*';
                default:
                    return '•';
            }
        }

        /// <summary>
        ///     Responsible for getting the colour to draw, when rendering a galaxy map hash out.
        /// </summary>
        /// <param name="typeCount">The planet count for this colour.</param>
        public static short GetGalaxyColour(int typeCount) {
            switch (typeCount) {
                case 1:
                    return 5;
                case 2:
                    return 13;
                case 3:
                    return 6;
                case 4:
                    return 4;
                case 5:
                    return 1;
                case 6:
                    return 9;
                default:
                    return 11;
            }
        }

        /// <summary>
        ///     Responsible for getting the display colour for a random rock object.
        /// </summary>
        /// <param name="index">The index array.</param>
        public static short GetRandomRockColour(int index) {
            return Constant.RANDOM_ROCK_COLOURS[index % Constant.RANDOM_ROCK_COLOURS.Length];
        }

        /// <summary>
        ///     Responsible for getting the display character for a random rock object.
        /// </summary>
        /// <param name="index">The index array.</param>
        public static char GetRandomRockCharacter(int index) {
            return Constant.RANDOM_ROCK_CHARACTERS[index % Constant.RANDOM_ROCK_CHARACTERS.Length];
        }
    }
}
