/*
 * Draws the controls for the overview screen when ProgramState.showUi is true: a fixed-width menu
 * of log, transmissions, bridge, cargo bay, engineering and quit in the bottom-right corner, plus
 * the shared transmissions strip near the top centre.
 */
namespace Game
{
    internal class OverviewRenderer
    {
        public void Draw()
        {
            if (ProgramState.showUi == true)
            {
                DrawUi();
            }
        }

        private void DrawUi()
        {
            // The box is 16 cells wide. Starting at screenHeight - 8 puts the sixth row (y + 6) at
            // screenHeight - 2.
            this.DrawGeneralControls(ProgramState.screenWidth - 16, ProgramState.screenHeight - 8);

            UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        private void DrawGeneralControls(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 16, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
            // The "‼" is appended only while flashTransmission is false.
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
            Graphics2D.DrawText(ProgramState.language.GetText("bridge"), x + 1, y + 3, 'b');
            Graphics2D.DrawText(ProgramState.language.GetText("cargoBay"), x + 1, y + 4, 'c');
            Graphics2D.DrawText(ProgramState.language.GetText("engineering"), x + 1, y + 5, 'e');
            Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 6, 'q');
        }
    }
}
