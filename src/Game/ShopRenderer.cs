/*
 * Draws the shop screen when the interface is shown. It shows a centred panel with the title, the
 * player's chits, a six-row item list with owned amounts and buy and sell prices, and key hints,
 * plus an optional information panel for one tile. Every position is an offset from
 * ProgramState.midScreenX and midScreenY, so the layout stays centred. The list reads
 * GameState.currentMenu and menuChoice and wraps around at its ends. These methods only read
 * state; they never change the selection or the tile shown.
 */
namespace Game
{
    class ShopRenderer
    {
        public void Draw(string title)
        {
            if (ProgramState.showUi)
            {
                DrawShop(title);
                // The tile info panel is drawn after the shop so it appears on top of it.
                DrawTileInfo(20, 8);
            }
        }

        private void DrawShop(string title)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 10, ProgramState.midScreenX + 30, ProgramState.midScreenY + 12);
            Graphics2D.DrawText(title, ProgramState.midScreenX - 39, ProgramState.midScreenY - 9);
            string chitsText = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
            // The chits text starts at midScreenX + 28 minus its length, so its end stays fixed.
            // For example, a 10-character string starts at midScreenX + 18.
            Graphics2D.DrawColouredText(chitsText, 4, ProgramState.midScreenX + 28 - chitsText.Length, ProgramState.midScreenY - 9);
            Graphics2D.DrawRightText(ProgramState.language.GetText("you"), ProgramState.midScreenX + 14, ProgramState.midScreenY - 7);
            // The buy and sell headers share their right edges with the price columns drawn for
            // each row.
            Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), ProgramState.midScreenX + 22, ProgramState.midScreenY - 7);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sell"), ProgramState.midScreenX + 28, ProgramState.midScreenY - 7);

            if (GameState.currentMenu != null && GameState.currentMenu.Length > 0)
            {
                // Six rows are drawn, from two above the selection to three below it. Row i sits
                // at midScreenY - 2 + 2i, so the selected row, i = 0, is at midScreenY - 2.
                for (int i = -2; i <= 3; i++)
                {
                    int index = GameState.menuChoice + i;

                    // These loops wrap the index so the list is circular, and a menu with fewer
                    // than six entries simply repeats. With 4 items and menuChoice 3, i = 3 gives
                    // 6, which wraps to 2; with menuChoice 0, i = -2 gives 2.
                    while (index < 0)
                    {
                        index += GameState.currentMenu.GetLength(0);
                    }

                    while (index >= GameState.currentMenu.GetLength(0))
                    {
                        index -= GameState.currentMenu.GetLength(0);
                    }

                    Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.currentMenu[index].ItemId), ProgramState.midScreenX - 19, ProgramState.midScreenY - 2 + (i * 2));

                    // A separator line is drawn one unit above every row except the topmost.
                    if (i > -2)
                    {
                        Graphics2D.DrawLine(15, ProgramState.midScreenX - 20, ProgramState.midScreenY - 3 + (i * 2), ProgramState.midScreenX + 28, ProgramState.midScreenY - 3 + (i * 2));
                    }

                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[index].ItemId);
                    // The owned amount is drawn with 4 when the player holds some and with 15 when
                    // they hold none.
                    Graphics2D.DrawColouredText("x" + amount, (amount > 0 ? (short)4 : (short)15), ProgramState.midScreenX + 9, ProgramState.midScreenY - 2 + (i * 2));
                    // A price below zero leaves that column blank for the item.
                    if (GameState.currentMenu[index].BuyPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustBuyPrice(GameState.currentMenu[index].BuyPrice, GameState.inEntity), ProgramState.midScreenX + 22, ProgramState.midScreenY - 2 + (i * 2));
                    }

                    if (GameState.currentMenu[index].SellPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustSellPrice(GameState.currentMenu[index].SellPrice, GameState.inEntity), ProgramState.midScreenX + 28, ProgramState.midScreenY - 2 + (i * 2));                        
                    }
                }

                Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 20, ProgramState.midScreenY - 2);
                Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 39, ProgramState.midScreenY - 5, ProgramState.midScreenX - 21, ProgramState.midScreenY + 3);
                // Unlike the rows, this lookup does not wrap, so menuChoice must already be a
                // valid index into currentMenu.
                ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], ProgramState.midScreenX - 38, ProgramState.midScreenY - 4);
            }

            // These vertical dividers between the amount, buy and sell columns run from the header
            // row down to the lowest item row at midScreenY + 4.
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 8, ProgramState.midScreenY - 7, ProgramState.midScreenX + 8, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 16, ProgramState.midScreenY - 7, ProgramState.midScreenX + 16, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 23, ProgramState.midScreenY - 7, ProgramState.midScreenX + 23, ProgramState.midScreenY + 4);

            Graphics2D.DrawText(ProgramState.language.GetText("info"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 6, 'i');
            Graphics2D.DrawRightText(ProgramState.language.GetText("buyHelp"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 6);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sellHelp"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 7);

            Graphics2D.DrawLine(15, ProgramState.midScreenX - 39, ProgramState.midScreenY + 8, ProgramState.midScreenX + 28, ProgramState.midScreenY + 8);
            Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 10, 'l');
        }
        
        private void DrawTileInfo(int x, int y)
        {
            // A value of -1 means no tile is selected; the value is cast to byte for the language
            // lookups.
            if (GameState.showInfoForTile > -1)
            {
                Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo((byte)GameState.showInfoForTile), ProgramState.actionInterfaceColour, x, y, 2);
                // The tile name is drawn after the button, at the button's y and two units in from
                // x.
                Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.showInfoForTile), x + 2, y);
            }
        }
    }
}
