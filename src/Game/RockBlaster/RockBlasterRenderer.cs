/*
 * Draws one frame of the rock shooting game in layers: a scrolling star field, then either the
 * ship, bullets and rocks or the game-over text, then the arcade scene and labels on top. It only
 * reads RockBlasterGameState and GameState, and it offsets positions from the processor's 0..79 by
 * 0..39 grid so the play area sits centred on screen.
 */
namespace Game.RockBlaster {
    class RockBlasterRenderer {
        /// <summary>
        /// Built once, when the class is first used, from the screen size at that moment; the field
        /// is twice the screen width, and nonzero cells are stars.
        /// </summary>
        private static readonly byte[,] stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth * 2, ProgramState.screenHeight);

        public void Draw() {
            this.DrawBackground();
            this.DrawGame();
            this.DrawUi();
        }

        private void DrawBackground() {
            for (short x = 0; x < ProgramState.screenWidth * 2; x++) {
                for (short y = 0; y < ProgramState.screenHeight; y++) {
                    if (stars[x, y] > 0) {
                        // Stars shift 3 columns per unit of camera3dAngleY and 1 row per unit of
                        // camera3dAngleX, and the while loops wrap any shift, however large, back
                        // into the field. Example with a width of 100: x 5 and angle 10 give -25,
                        // which wraps to 175.
                        int starX = x - (int)GameState.camera3dAngleY * 3;
                        int starY = y - (int)GameState.camera3dAngleX;

                        while (starX < 0) {
                            starX += ProgramState.screenWidth * 2;
                        }
                        while (starX >= ProgramState.screenWidth * 2) {
                            starX -= ProgramState.screenWidth * 2;
                        }

                        while (starY < 0) {
                            starY += ProgramState.screenHeight;
                        }
                        while (starY >= ProgramState.screenHeight) {
                            starY -= ProgramState.screenHeight;
                        }

                        // A star value of 1 draws colour 15, 2 draws colour 7, and any other
                        // nonzero value draws colour 8.
                        Graphics2D.DrawCharacter((short)(stars[x, y] == 1 ? 15 : stars[x, y] == 2 ? 7 : 8), ProgramState.wipeColour, '.', starX, starY);
                    }
                }
            }
        }

        private void DrawGame() {
            // cx and cy are the screen cell of grid (0, 0); with midScreenX at 60, the play area
            // starts at column 20.
            int cx = ProgramState.midScreenX - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH + 1) / 2;
            int cy = ProgramState.midScreenY - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2;

            if (RockBlasterGameState.alive) {
                Graphics2D.DrawCharacter(15, Graphics2D.GetArrow4(RockBlasterGameState.shipDirection), cx + RockBlasterGameState.shipX, cy + RockBlasterGameState.shipY);

                foreach (Bullet b in RockBlasterGameState.bullets) {
                    if (b != null) {
                        if (b.ticks > 0) {
                            Graphics2D.DrawCharacter(15, '∙', cx + b.x, cy + b.y);
                        }
                    }
                }

                foreach (Rock r in RockBlasterGameState.rocks) {
                    if (r != null) {
                        if (r.health > 0) {
                            int size = r.health > RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_THRESHOLD ? RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_RADIUS : RockBlasterConstant.ROCK_BLASTER_SMALL_ROCK_RADIUS;
                            // Rocks are drawn at the full radius of 6 or 3, larger than the hit
                            // boxes the processor uses, and their positions are truncated to whole
                            // cells.
                            SpaceDrawUtil.DrawSphere(7, 8, cx + (int)r.x, cy + (int)r.y, size, 135, 20);
                        }
                    }
                }
            }
            else {
                Graphics2D.DrawCentreText(ProgramState.language.GetText("gameOver"), ProgramState.midScreenX, ProgramState.midScreenY - 4);
                // The score line is skipped when the round ended with zero points.
                if (RockBlasterGameState.points > 0) {
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("score", RockBlasterGameState.points), ProgramState.midScreenX, ProgramState.midScreenY - 2);
                }
                Graphics2D.DrawCentreText(ProgramState.language.GetText("pressSpace"), ProgramState.midScreenX, ProgramState.midScreenY + 6);
            }
        }

        private void DrawUi() {
            // The scene is drawn after the game layer, so it covers anything beneath it.
            ImageDrawUtil.DrawScene(Resource.arcadeScene);

            // The title sits two rows above the play area's top-left corner.
            Graphics2D.DrawText(ProgramState.language.GetText("rockBlaster"), ProgramState.midScreenX - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH + 1) / 2, ProgramState.midScreenY - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2 - 2);
            // Right-aligned at midScreenX + 39, the play area's right edge, on the same row as the
            // title.
            Graphics2D.DrawRightText(ProgramState.language.GetText("score", RockBlasterGameState.points), ProgramState.midScreenX + RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH / 2, ProgramState.midScreenY - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2 - 2);
            Graphics2D.DrawRightText(ProgramState.language.GetText("highScore", GameState.rockBlasterHighScore), ProgramState.midScreenX + RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH / 2, ProgramState.midScreenY + (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2 + 1);
            Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH + 1) / 2, ProgramState.midScreenY + (RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT + 1) / 2 + 1, 'l');
        }
    }
}
