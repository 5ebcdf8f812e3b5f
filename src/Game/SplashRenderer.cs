/*
 * Draws the sliding credits splash: a boxed pair of credit lines centred on
 * ProgramState.creditsSplashPosition, plus the RD_LOGO bitmap while that position is at or left of
 * the screen centre. Nothing is drawn unless the position lies strictly between 0 and screenWidth.
 */
using static Game.Constant;

namespace Game
{
    class SplashRenderer
    {
        public void Draw()
        {
            if (ProgramState.creditsSplashPosition > 0 && ProgramState.creditsSplashPosition < ProgramState.screenWidth)
            {
                // The logo shows while creditsSplashPosition <= midScreenX.
                if (ProgramState.creditsSplashPosition < ProgramState.midScreenX + 1)
                {
                    DrawRdLogo();
                }
                if(ProgramState.creditsSplashPosition - 7 <= ProgramState.screenWidth)
                {
                    Graphics2D.DrawRoundedBox(9, ProgramState.creditsSplashPosition - 7, ProgramState.midScreenY - 2, ProgramState.creditsSplashPosition + 7, ProgramState.midScreenY + 2);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("credits1"), ProgramState.creditsSplashPosition, ProgramState.midScreenY - 1);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("credits2"), ProgramState.creditsSplashPosition, ProgramState.midScreenY);
                }
            }
        }

        private void DrawRdLogo()
        {
            // RD_LOGO is read as [x, y] with x 0..6 and y 0..13. Here y picks the screen column
            // (midScreenX - 7 to midScreenX + 6) and x picks the row (midScreenY - 13 to
            // midScreenY - 7), so the array's first index is the logo row.
            for(int y = 0; y < 14; y++)
            {
                for(int x = 0; x < 7; x++)
                {
                    if (RD_LOGO[x, y])
                    {
                        Graphics2D.DrawCharacter('█', ProgramState.midScreenX + y - 7, ProgramState.midScreenY - 10 + x - 3);
                    }
                }
            }
        }
    }
}
