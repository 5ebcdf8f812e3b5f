/*
 * Renders a bar interior each frame. The news screen with the scrolling headline is always drawn.
 * When the UI is shown, the bar also gets an optional arcade button, a tile info popup, and either
 * the bar's shop menu or the current conversation, chosen by whether GameState.conversation is
 * null. Which arcade game and bar name appear depends on GameState.inEntity. The shop list is a
 * six-row window centred on GameState.menuChoice that wraps around the ends of
 * GameState.currentMenu.
 */
namespace Game
{
    internal class BarRenderer
    {
        public void Draw()
        {
            // The news is drawn outside the showUi check, so the TV stays visible when the
            // interface is hidden.
            DrawNews(2, 9);
            DrawUi();
        }

        private void DrawNews(int x, int y)
        {
            ImageDrawUtil.DrawImage(Resource.tv, x, y);
            ImageDrawUtil.DrawNewsAnchor(x + 10, y + 5);
            // The headline scrolls from x + 5, with x + 20 passed as the marquee's further bound,
            // inside the TV image drawn above.
            Graphics2D.DrawMarquee(GameState.headline, x + 5, y + 9, x + 20);
        }

        private void DrawUi()
        {
            if (ProgramState.showUi == true)
            {
                DrawArcadePrompt();
                if (GameState.conversation == null)
                {
                    // The bar title key comes from inEntity % 6; for example inEntity 14 gives
                    // "bar2". The station menu builds the same key.
                    this.DrawShop(ProgramState.language.GetText("bar" + GameState.inEntity % 6));
                } else
                {
                    DrawConversation();
                }
                DrawTileInfo(20, 8);
            }
        }

        private void DrawArcadePrompt()
        {
            // inEntity % 3 picks the arcade: 0 gives Rock Blaster, 1 gives Maze Base, and 2 draws
            // no button. For example, inEntity 5 has no arcade.
            if (GameState.inEntity % 3 == 0)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("rockBlaster"), ProgramState.actionInterfaceColour, ProgramState.screenWidth - 25, ProgramState.midScreenY - 13, 0 ,'a');
            }
            else if (GameState.inEntity % 3 == 1)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("mazeBase"), ProgramState.actionInterfaceColour, ProgramState.screenWidth - 25, ProgramState.midScreenY - 13, 0, 'a');
            }
        }

        private void DrawConversation()
        {
            // The box grows with conversation.lineCount. Every row below the text (recruit, leave,
            // hand in) is offset by the same count so it stays under the last line.
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, 10, 20, 76, 29 + GameState.conversation.lineCount);
            // A jobIndex of -1 or less means the speaker has no job, so a generic patron title is
            // shown instead.
            if (GameState.jobIndex > -1)
            {
                DrawJob();
            }
            else
            {
                Graphics2D.DrawText(ProgramState.language.GetText("randomPatron"), 11, 21);
            }

            // The small box at left frames the speaker's portrait; the wider box holds the
            // multiline text, sized by the line count.
            Graphics2D.DrawRoundedBox(0, 11, 23, 19, 27);
            Graphics2D.DrawRoundedBox(0, 20, 23, 74, 26 + GameState.conversation.lineCount);
            ImageDrawUtil.DrawCharacterFrame(GameState.conversation.frame, 12, 23);
            Graphics2D.DrawMultilineText(GameState.conversation.text, 21, 24);
            if (GameState.conversationCanBeRecruited == true)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("recruit"), 11, 27 + GameState.conversation.lineCount, 'e');
            }
            // Leave is right-aligned at 73, just inside the right edge of the conversation box at
            // 76.
            Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), 73, 27 + GameState.conversation.lineCount, 'l');
            if (GameState.jobIndex > -1)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("handIn"), 11, 27 + GameState.conversation.lineCount, 'h');
            }
        }

        private void DrawJob()
        {
            // Column 4 of the job's WORK_OPTIONS row selects the delegate title: 1 gives tourism,
            // 2 gives production, and any other value, including 0, gives science.
            switch (Constant.WORK_OPTIONS[GameState.jobIndex, 4])
            {
                default:
                    Graphics2D.DrawText(ProgramState.language.GetText("scienceDelegate"), 11, 21);
                    break;
                case 1:
                    Graphics2D.DrawText(ProgramState.language.GetText("tourismDelegate"), 11, 21);
                    break;
                case 2:
                    Graphics2D.DrawText(ProgramState.language.GetText("productionDelegate"), 11, 21);
                    break;
            }
        }

        private void DrawTileInfo(int x, int y)
        {
            // -1 means no tile info is requested. The value is cast to byte for the language
            // lookups.
            if (GameState.showInfoForTile > -1)
            {
                Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo((byte)GameState.showInfoForTile), ProgramState.actionInterfaceColour, x, y, 2);
                // The tile name is written onto the button's top row at x + 2, so it reads as the
                // popup's heading.
                Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.showInfoForTile), x + 2, y);
            }
        }

        private void DrawShop(string title)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 10, ProgramState.midScreenX + 30, ProgramState.midScreenY + 12);
            Graphics2D.DrawText(title, ProgramState.midScreenX - 39, ProgramState.midScreenY - 9);
            string chitsNeeded = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
            // The chits text is right-aligned by hand, ending at midScreenX + 28. For example, an
            // 11-character string starts at midScreenX + 17.
            Graphics2D.DrawColouredText(chitsNeeded, 4, ProgramState.midScreenX + 28 - chitsNeeded.Length, ProgramState.midScreenY - 9);
            Graphics2D.DrawRightText(ProgramState.language.GetText("you"), ProgramState.midScreenX + 14, ProgramState.midScreenY - 7);
            Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), ProgramState.midScreenX + 22, ProgramState.midScreenY - 7);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sell"), ProgramState.midScreenX + 28, ProgramState.midScreenY - 7);

            // With a null or empty menu the item rows, the arrow and the preview image are all
            // skipped. The column lines and action labels are still drawn.
            if (GameState.currentMenu != null && GameState.currentMenu.Length > 0)
            {
                // Six rows, from i = -2 to 3, are spaced two lines apart. The row at i = 0
                // (midScreenY - 2) is the selected item.
                for (int i = -2; i <= 3; i++)
                {
                    int itemIndex = GameState.menuChoice + i;
                    // The index wraps around the menu length. With 5 items and menuChoice 0, i =
                    // -2 gives -2 and wraps to 3; with menuChoice 4, i = 3 gives 7 and wraps to 2.
                    // The while loops also handle menus shorter than the window, so a one-item
                    // menu repeats that item on every row.
                    while (itemIndex < 0) { itemIndex += GameState.currentMenu.GetLength(0); }
                    while (itemIndex >= GameState.currentMenu.GetLength(0)) { itemIndex -= GameState.currentMenu.GetLength(0); }
                    Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.currentMenu[itemIndex].ItemId), ProgramState.midScreenX - 19, ProgramState.midScreenY - 2 + (i * 2));

                    // A separator is drawn one line above each row except the first, giving five
                    // dividers between six rows.
                    if (i > -2)
                    {
                        Graphics2D.DrawLine(15, ProgramState.midScreenX - 20, ProgramState.midScreenY - 3 + (i * 2), ProgramState.midScreenX + 28, ProgramState.midScreenY - 3 + (i * 2));
                    }

                    int quantity = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[itemIndex].ItemId);
                    // The owned count is drawn in colour 4 when at least one is held and in colour
                    // 15 when none is.
                    Graphics2D.DrawColouredText("x" + quantity, quantity > 0 ? (short)4 : (short)15, ProgramState.midScreenX + 9, ProgramState.midScreenY - 2 + (i * 2));
                    // A price of -1 or less means the bar does not buy or sell that item, so its
                    // column stays blank.
                    if (GameState.currentMenu[itemIndex].BuyPrice > -1)
                    {
                        // Listed prices pass through GameUtil with inEntity, so the same menu can
                        // show different prices at different locations.
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustBuyPrice(GameState.currentMenu[itemIndex].BuyPrice, GameState.inEntity), ProgramState.midScreenX + 22, ProgramState.midScreenY - 2 + (i * 2));
                    }
                    if (GameState.currentMenu[itemIndex].SellPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustSellPrice(GameState.currentMenu[itemIndex].SellPrice, GameState.inEntity), ProgramState.midScreenX + 28, ProgramState.midScreenY - 2 + (i * 2));
                    }
                }

                // The arrow sits at midScreenY - 2, the i = 0 row, which always holds menuChoice.
                Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 20, ProgramState.midScreenY - 2);

                Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 39, ProgramState.midScreenY - 5, ProgramState.midScreenX - 21, ProgramState.midScreenY + 3);
                // The preview indexes currentMenu with menuChoice directly, without wrapping, so
                // it shows the item on the arrow row.
                ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], ProgramState.midScreenX - 38, ProgramState.midScreenY - 4);
            }
            // These three vertical lines separate the name, quantity, buy and sell columns. They
            // are drawn even when the menu is empty.
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 8, ProgramState.midScreenY - 7, ProgramState.midScreenX + 8, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 16, ProgramState.midScreenY - 7, ProgramState.midScreenX + 16, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 23, ProgramState.midScreenY - 7, ProgramState.midScreenX + 23, ProgramState.midScreenY + 4);
            Graphics2D.DrawText(ProgramState.language.GetText("info"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 6, 'i');
            Graphics2D.DrawRightText(ProgramState.language.GetText("buyHelp"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 6);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sellHelp"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 7);
            // This horizontal rule separates the shop controls above from the bar actions (talk,
            // spacejack, work, leave) below.
            Graphics2D.DrawLine(15, ProgramState.midScreenX - 39, ProgramState.midScreenY + 8, ProgramState.midScreenX + 28, ProgramState.midScreenY + 8);
            Graphics2D.DrawText(ProgramState.language.GetText("talk"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 10, 't');
            Graphics2D.DrawText(ProgramState.language.GetText("playSpacejack"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 10, 'p');
            Graphics2D.DrawText(ProgramState.language.GetText("work"), ProgramState.midScreenX, ProgramState.midScreenY + 10, 'o');
            Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), ProgramState.midScreenX + 28, ProgramState.midScreenY + 10, 'l');
        }
    }
}
