/*
 * Draws the bank dialog over the screen midpoint when ProgramState.showUi is true. It shows the
 * player's chits and the banked chits side by side. Below them are the adjustable transaction size
 * with its increase and decrease options, and then the withdraw, deposit and leave options.
 */
namespace Game
{
    internal class BankRenderer
    {
        public void Draw()
        {
            if (ProgramState.showUi == true)
            {
                // A single box with no border, spanning 20 cells either side of centre; the text
                // inside starts at midScreenX - 19 or -18 so it stays inside the edges.
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 20, ProgramState.midScreenY - 5, ProgramState.midScreenX + 20, ProgramState.midScreenY + 8);
                Graphics2D.DrawText(ProgramState.language.GetText("bank"), ProgramState.midScreenX - 19, ProgramState.midScreenY - 4);
                Graphics2D.DrawText(ProgramState.language.GetText("you") + ": ¢" + GameState.chits, ProgramState.midScreenX - 18, ProgramState.midScreenY - 1);
                Graphics2D.DrawRightText(ProgramState.language.GetText("inBank") + ": ¢" + GameState.bankChits, ProgramState.midScreenX + 18, ProgramState.midScreenY - 1);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("increase"), ProgramState.midScreenX, ProgramState.midScreenY + 1, 'i');
                // The transaction size sits between the increase row (midScreenY + 1) and the
                // decrease row (midScreenY + 3), so the three lines read as one stacked control.
                Graphics2D.DrawCentreText("¢" + GameState.bankTransactionSize, ProgramState.midScreenX, ProgramState.midScreenY + 2);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("decrease"), ProgramState.midScreenX, ProgramState.midScreenY + 3, 'e');
                // Withdraw is left-aligned and deposit right-aligned at ±18 from centre, so they
                // share a row without overlapping.
                Graphics2D.DrawText(ProgramState.language.GetText("withdraw"), ProgramState.midScreenX - 18, ProgramState.midScreenY + 4, 'w');
                Graphics2D.DrawRightText(ProgramState.language.GetText("deposit"), ProgramState.midScreenX + 18, ProgramState.midScreenY + 4, 'd');
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 6, 'l');
            }
        }
    }
}
