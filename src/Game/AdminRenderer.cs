/*
 * Draws the administration dialog centred on the screen midpoint, but only while
 * ProgramState.showUi is true. It shows the player's chits and bank chits, two fine messages, the
 * pay and leave options and a character frame. All values come from GameState and ProgramState;
 * the entity supplies only the name in the second fine line.
 */
namespace Game
{
    internal class AdminRenderer
    {
        public void Draw(Entity entity)
        {
            if (ProgramState.showUi == true)
            {
                // The outer box in colour 4 is two cells wider on each side and one row taller at
                // each end than the inner box, so drawing it first leaves a border around the
                // action-coloured panel.
                Graphics2D.DrawRoundedBox(4, ProgramState.midScreenX - 42, ProgramState.midScreenY - 6, ProgramState.midScreenX + 42, ProgramState.midScreenY + 9);
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 5, ProgramState.midScreenX + 40, ProgramState.midScreenY + 8);
                Graphics2D.DrawText(ProgramState.language.GetText("administration"), ProgramState.midScreenX - 39, ProgramState.midScreenY - 4);
                Graphics2D.DrawRightText(ProgramState.language.GetText("you") + ": ¢" + GameState.chits, ProgramState.midScreenX + 38, ProgramState.midScreenY - 4);
                Graphics2D.DrawRightText(ProgramState.language.GetText("yourBank") + ": ¢" + GameState.bankChits, ProgramState.midScreenX + 38, ProgramState.midScreenY - 3);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("fine1", GameState.fine), ProgramState.midScreenX, ProgramState.midScreenY - 1);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("fine2", entity.name), ProgramState.midScreenX, ProgramState.midScreenY + 1);
                Graphics2D.DrawText(ProgramState.language.GetText("pay"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 6, 'p');
                Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), ProgramState.midScreenX + 38, ProgramState.midScreenY + 6, 'l');
                // Frame 31 is drawn when GameState.doggos is set, otherwise frame 26, placed three
                // cells left of centre.
                ImageDrawUtil.DrawCharacterFrame(GameState.doggos ? (byte)31 : (byte)26, ProgramState.midScreenX - 3, ProgramState.midScreenY + 3);
            }
        }
    }
}
