namespace Game
{
    class ShopRenderer
    {
        public void Draw(string title)
        {
            if (ProgramState.showUi)
            {
                DrawShop(title);
                DrawTileInfo(20, 8);
            }
        }

        private void DrawShop(string title)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, (short)(ProgramState.midScreenX - 40), (short)(ProgramState.midScreenY - 10), (short)(ProgramState.midScreenX + 30), (short)(ProgramState.midScreenY + 12));
            Graphics2D.DrawText(title, (short)(ProgramState.midScreenX - 39), (short)(ProgramState.midScreenY - 9));
            string temp = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
            Graphics2D.DrawColouredText(temp, 4, (short)(ProgramState.midScreenX + 28 - temp.Length), (short)(ProgramState.midScreenY - 9));
            Graphics2D.DrawRightText(ProgramState.language.GetText("you"), (short)(ProgramState.midScreenX + 14), (short)(ProgramState.midScreenY - 7));
            Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), (short)(ProgramState.midScreenX + 22), (short)(ProgramState.midScreenY - 7));
            Graphics2D.DrawRightText(ProgramState.language.GetText("sell"), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY - 7));

            if (GameState.currentMenu != null && GameState.currentMenu.Length > 0)
            {
                for (int i = -2; i <= 3; i++)
                {
                    int index = GameState.menuChoice + i;

                    while (index < 0)
                    {
                        index += GameState.currentMenu.GetLength(0);
                    }

                    while (index >= GameState.currentMenu.GetLength(0))
                    {
                        index -= GameState.currentMenu.GetLength(0);
                    }

                    Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.currentMenu[index].ItemId), (short)(ProgramState.midScreenX - 19), (short)(ProgramState.midScreenY - 2 + (i * 2)));

                    if (i > -2)
                    {
                        Graphics2D.DrawLine(15, (short)(ProgramState.midScreenX - 20), (short)(ProgramState.midScreenY - 3 + (i * 2)), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY - 3 + (i * 2)));
                    }

                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[index].ItemId);
                    Graphics2D.DrawColouredText("x" + amount, (amount > 0 ? (short)4 : (short)15), (short)(ProgramState.midScreenX + 9), (short)(ProgramState.midScreenY - 2 + (i * 2)));
                    if (GameState.currentMenu[index].BuyPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustBuyPrice(GameState.currentMenu[index].BuyPrice, GameState.inEntity), (short)(ProgramState.midScreenX + 22), (short)(ProgramState.midScreenY - 2 + (i * 2)));
                    }

                    if (GameState.currentMenu[index].SellPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustSellPrice(GameState.currentMenu[index].SellPrice, GameState.inEntity), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY - 2 + (i * 2)));                        
                    }
                }

                Graphics2D.DrawCharacter(4, '→', (short)(ProgramState.midScreenX - 20), (short)(ProgramState.midScreenY - 2));
                Graphics2D.DrawRoundedBox(0, (short)(ProgramState.midScreenX - 39), (short)(ProgramState.midScreenY - 5), (short)(ProgramState.midScreenX - 21), (short)(ProgramState.midScreenY + 3));
                ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], (short)(ProgramState.midScreenX - 38), (short)(ProgramState.midScreenY - 4));
            }

            Graphics2D.DrawLine(15, (short)(ProgramState.midScreenX + 8), (short)(ProgramState.midScreenY - 7), (short)(ProgramState.midScreenX + 8), (short)(ProgramState.midScreenY + 4));
            Graphics2D.DrawLine(15, (short)(ProgramState.midScreenX + 16), (short)(ProgramState.midScreenY - 7), (short)(ProgramState.midScreenX + 16), (short)(ProgramState.midScreenY + 4));
            Graphics2D.DrawLine(15, (short)(ProgramState.midScreenX + 23), (short)(ProgramState.midScreenY - 7), (short)(ProgramState.midScreenX + 23), (short)(ProgramState.midScreenY + 4));

            Graphics2D.DrawText(ProgramState.language.GetText("info"), (short)(ProgramState.midScreenX - 39), (short)(ProgramState.midScreenY + 6), 'i');
            Graphics2D.DrawRightText(ProgramState.language.GetText("buyHelp"), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY + 6));
            Graphics2D.DrawRightText(ProgramState.language.GetText("sellHelp"), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY + 7));

            Graphics2D.DrawLine(15, (short)(ProgramState.midScreenX - 39), (short)(ProgramState.midScreenY + 8), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY + 8));
            Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), (short)(ProgramState.midScreenX + 28), (short)(ProgramState.midScreenY + 10), 'l');
        }
        
        private void DrawTileInfo(int x, int y)
        {
            if (GameState.showInfoForTile > -1)
            {
                Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo((byte)GameState.showInfoForTile), ProgramState.actionInterfaceColour, x, y, 2);
                Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.showInfoForTile), x + 2, y);
            }
        }
    }
}
