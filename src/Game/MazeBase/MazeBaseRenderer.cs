/*
 * Draws the maze game screen for the current MazeBaseGameState.state: the menu, the 3D view with
 * its HUD, or the win or lose text. It then draws the arcade frame with the title and leave prompt
 * over every state. It only reads the state that MazeBaseProcessor writes, such as health, keys,
 * points, level, player frame, sword position and vignette.
 */
using System;

namespace Game.MazeBase
{
    class MazeBaseRenderer
    {
        public void Draw()
        {
            switch (MazeBaseGameState.state)
            {
                case MazeBaseConstant.STATE_MENU:
                    ImageDrawUtil.DrawImage(Resource.mazeBase, 20, 11);
                    // The title is centred by hand by moving half its length left of the screen
                    // middle.
                    Graphics2D.DrawColouredText(ProgramState.language.GetText("mazeBase"), 4, ProgramState.midScreenX - ProgramState.language.GetText("mazeBase").Length / 2, 17);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("newGame"), ProgramState.midScreenX, 20, 'n');
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb0"), ProgramState.midScreenX, 22);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb1"), ProgramState.midScreenX, 23);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb2"), ProgramState.midScreenX, 24);
                    break;

                case MazeBaseConstant.STATE_GAME:
                    // The 3D pass is skipped while the geometry is being recalculated, but the HUD
                    // is still drawn.
                    if (!GameState.recalculating3dGeometry)
                    {
                        Graphics3D.Render3D(MazeBaseGameState.geometry, true, MazeBaseConstant.MAZE_BASE_WALL_FOG_RANGE, MazeBaseConstant.MAZE_BASE_FLOOR_FOG_RANGE);
                    }
                    DrawUi();
                    break;

                case MazeBaseConstant.STATE_WIN:
                    // When today's month and day match Constant.APRIL and Constant.FIRST, a
                    // seven-line alternate win text is shown in place of the usual single line.
                    DateTime today = DateTime.Today;
                    if (today.Month == Constant.APRIL && today.Day == Constant.FIRST)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb0"), ProgramState.midScreenX, ProgramState.midScreenY - 6);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb1"), ProgramState.midScreenX, ProgramState.midScreenY - 4);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb2"), ProgramState.midScreenX, ProgramState.midScreenY - 3);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb3"), ProgramState.midScreenX, ProgramState.midScreenY - 1);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb4"), ProgramState.midScreenX, ProgramState.midScreenY);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb5"), ProgramState.midScreenX, ProgramState.midScreenY + 2);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb6"), ProgramState.midScreenX, ProgramState.midScreenY + 3);
                    }
                    else
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinBlurb"), ProgramState.midScreenX, ProgramState.midScreenY);
                    }
                    // The total available is the sum of POINTS_PER_LEVEL over all levels. The
                    // extra cookie lines appear only when the points collected equal that total
                    // exactly.
                    int points = 0;
                    foreach (int point in MazeBaseConstant.POINTS_PER_LEVEL)
                    {
                        points += point;
                    }
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseAliensSaved", MazeBaseGameState.points + "/" + points), ProgramState.midScreenX, ProgramState.midScreenY + 8);
                    if (points == MazeBaseGameState.points)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinCookie0"), ProgramState.midScreenX, ProgramState.midScreenY + 10);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinCookie1"), ProgramState.midScreenX, ProgramState.midScreenY + 11);
                    }
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("back"), ProgramState.midScreenX, ProgramState.midScreenY + 14, 'b');
                    break;

                case MazeBaseConstant.STATE_LOSE:
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseLoseBlurb0"), ProgramState.midScreenX, ProgramState.midScreenY);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseLoseBlurb1"), ProgramState.midScreenX, ProgramState.midScreenY + 2);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("back"), ProgramState.midScreenX, ProgramState.midScreenY + 14, 'b');
                    break;
            }
            // Drawn after every state, including an unknown one, so the arcade frame and the leave
            // prompt are always on screen.
            ImageDrawUtil.DrawScene(Resource.arcadeScene);
            Graphics2D.DrawText(ProgramState.language.GetText("mazeBase"), ProgramState.midScreenX - 40, ProgramState.midScreenY - 22);
            Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 40, ProgramState.midScreenY + 21, 'l');
        }

        /// <summary>
        /// The HUD uses a box 80 cells wide centred on the screen. The vignette is four rounded
        /// strips: top, bottom just above the status bar, left and right. The status bar fills the
        /// bottom rows, from 16 to 20 below the centre, with the avatar frame in a dark box at its
        /// middle.
        /// </summary>
        private void DrawUi()
        {
            if (MazeBaseGameState.vignetteTicks > 0)
            {
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 20, ProgramState.midScreenX + 40, ProgramState.midScreenY - 16);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, ProgramState.midScreenX - 40, ProgramState.midScreenY + 12, ProgramState.midScreenX + 40, ProgramState.midScreenY + 16);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 20, ProgramState.midScreenX - 36, ProgramState.midScreenY + 20);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, ProgramState.midScreenX + 36, ProgramState.midScreenY - 20, ProgramState.midScreenX + 40, ProgramState.midScreenY + 20);
            }
            Graphics2D.DrawRoundedBox(8, ProgramState.midScreenX - 40, ProgramState.midScreenY + 16, ProgramState.midScreenX + 40, ProgramState.midScreenY + 20);
            Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 4, ProgramState.midScreenY + 16, ProgramState.midScreenX + 4, ProgramState.midScreenY + 20);
            ImageDrawUtil.DrawCharacterFrame(MazeBaseGameState.playerFrame, ProgramState.midScreenX - 3, ProgramState.midScreenY + 16);
            Graphics2D.DrawCharacter(4, 15, '+', ProgramState.midScreenX - 39, ProgramState.midScreenY + 17);

            // Always draws 10 health cells, filled for each point of health and blank for the
            // rest, which matches the starting health of 10.
            for (int i = 0; i < 10; i++)
            {
                if (i < MazeBaseGameState.health)
                {
                    Graphics2D.DrawCharacter(4, 4, '█', ProgramState.midScreenX - 37 + i, ProgramState.midScreenY + 17);
                }
                else
                {
                    Graphics2D.DrawCharacter(0, 0, '█', ProgramState.midScreenX - 37 + i, ProgramState.midScreenY + 17);
                }
            }

            // One key glyph per key held, drawn rightward on the second HUD row. Nothing caps the
            // count here.
            for (int i = 0; i < MazeBaseGameState.keys; i++)
            {
                Graphics2D.DrawCharacter(6, 4, '¥', ProgramState.midScreenX - 37 + i, ProgramState.midScreenY + 18);
            }

            // The level number is shown counted from 1, out of the number of entries in
            // POINTS_PER_LEVEL.
            Graphics2D.DrawRightText(ProgramState.language.GetText("level") + (MazeBaseGameState.level + 1) + "/" + MazeBaseConstant.POINTS_PER_LEVEL.Length, ProgramState.midScreenX + 38, ProgramState.midScreenY + 17);
            if (MazeBaseGameState.points > 0)
            {
                // Draws at most 30 point glyphs leftward from 34 cells right of centre, then the
                // exact count as x followed by the number at the right edge.
                for (int i = 0; i < MazeBaseGameState.points && i < 30; i++)
                {
                    Graphics2D.DrawCharacter(10, 'δ', ProgramState.midScreenX + 34 - i, ProgramState.midScreenY + 18);
                }
                Graphics2D.DrawRightText("x" + MazeBaseGameState.points, ProgramState.midScreenX + 38, ProgramState.midScreenY + 18);
            }
            // The sword box's top edge sits swordPosition rows above the status bar. Since
            // ProcessUiTimer counts swordPosition down from 20, the sword appears at full height
            // when an attack starts and sinks back out of view.
            if (MazeBaseGameState.swordPosition > 0)
            {
                Graphics2D.DrawRoundedBox(GameState.engineColour, ProgramState.midScreenX + 10, ProgramState.midScreenY + 16 - MazeBaseGameState.swordPosition, ProgramState.midScreenX + 20, ProgramState.midScreenY + 16);
                Graphics2D.DrawRoundedBox(15, ProgramState.midScreenX + 12, ProgramState.midScreenY + 18 - MazeBaseGameState.swordPosition, ProgramState.midScreenX + 18, ProgramState.midScreenY + 16);
            }
        }
    }
}
