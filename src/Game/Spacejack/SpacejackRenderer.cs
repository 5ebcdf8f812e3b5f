/*
 * Draws the card table screen in three layers: first the room scene and felt with the three
 * opponents' portraits, then the deck and every dealt card, then text prompts chosen by the
 * current mode. It reads everything from SpacejackGameState and GameState and places it around a
 * table centre fixed at row 25 and the screen's middle column. Later layers are drawn over earlier
 * ones, so the prompts stay above the cards.
 */
namespace Game.Spacejack {
    class SpacejackRenderer {

        public void Draw() {
            int midTableX = ProgramState.midScreenX;
            // The row is fixed rather than derived from screen height, and the table spans rows 9
            // to 42 around it.
            int midTableY = 25;
            DrawBackground(midTableX, midTableY);
            DrawGame(midTableX, midTableY);
            DrawUi(midTableX, midTableY);
        }

        private void DrawBackground(int midTableX, int midTableY) {
            ImageDrawUtil.DrawScene(Resource.tableScene);

            // Three stacked boxes form the table: colour 8 on rows 39 to 42, then colour 7 on rows
            // 9 to 41, which leaves only row 42 of the first showing along the bottom, then the
            // felt, one cell further in, on rows 10 to 40.
            Graphics2D.DrawRoundedBox(8, 9, 39, ProgramState.screenWidth - 9, 42);
            Graphics2D.DrawRoundedBox(7, 9, 9, ProgramState.screenWidth - 9, 42 - 1);
            // The felt colour follows GameState.inEntity: entity 7 gives index 7 % 5 = 2, which is
            // colour 6.
            Graphics2D.DrawRoundedBox(SpacejackConstant.TABLE_COLOURS[GameState.inEntity % SpacejackConstant.TABLE_COLOURS.Length], 10, 10, ProgramState.screenWidth - 10, 42 - 2);

            // The left and right portraits share the table's middle row, and the top portrait sits
            // at row 4 above the table.
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.leftFrame, 2, midTableY);
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.topFrame, midTableX, 4);
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.rightFrame, ProgramState.screenWidth - 8, midTableY);
        }

        private void DrawGame(int midTableX, int midTableY) {
            // Card backs cycle through four colours by entity: entity 7 gives 7 % 4 = 3, which is
            // colour 5.
            short cardBackColour = SpacejackConstant.CARD_BACK_COLOURS[GameState.inEntity % SpacejackConstant.CARD_BACK_COLOURS.Length];

            // The deck is a box from midTableX - 5 to + 5 over rows 22 to 29 with a face-down card
            // inside, and it is hidden during BET and REVEAL.
            switch (SpacejackGameState.mode) {
                case SpacejackConstant.BET:
                case SpacejackConstant.REVEAL: {
                        break;
                    }
                default: {
                        Graphics2D.DrawRoundedBox(7, midTableX - 5, midTableY - 3, midTableX + 5, midTableY + 3 + 1);
                        MiniGameDrawUtil.DrawPlayingCardBack(midTableX, midTableY - 1, false, cardBackColour);
                        break;
                    }
            }

            // Null slots are skipped. A card shows its face when marked shown or whenever the mode
            // is REVEAL, so the reveal turns every card face up without changing the cards.
            foreach (Card c in SpacejackGameState.cards) {
                if (c != null) {
                    if (c.shown || SpacejackGameState.mode == SpacejackConstant.REVEAL) {
                        MiniGameDrawUtil.DrawPlayingCardFront(c.face, c.x, c.y, c.sideways);
                    }
                    else {
                        MiniGameDrawUtil.DrawPlayingCardBack(c.x, c.y, c.sideways, cardBackColour);
                    }
                }
            }
        }

        private void DrawUi(int midTableX, int midTableY) {
            Graphics2D.DrawButton(ProgramState.language.GetText("spacejack"), ProgramState.actionInterfaceColour, 0, 0, 2);

            string chitsText = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits.ToString();
            // The button is right-aligned by the length of its text: on a screen 120 wide, an
            // 11-character label starts at column 103.
            Graphics2D.DrawButton(chitsText, ProgramState.actionInterfaceColour, ProgramState.screenWidth - chitsText.Length - 6, 0, 2);

            Graphics2D.DrawCentreText(ProgramState.language.GetText("leave"), ProgramState.midScreenX, ProgramState.screenHeight - 2, 'l');

            switch (SpacejackGameState.mode) {
                // END and any unrecognised mode share the deal prompt above the deck, while DEAL
                // shows no prompt.
                case (SpacejackConstant.END):
                default: {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("deal"), midTableX, midTableY - 3 - 2, 'd');
                        break;
                    }
                case (SpacejackConstant.DEAL): {
                        break;
                    }
                case (SpacejackConstant.DRAW): {
                        // The draw prompt disappears once playerBottomLastCard reaches MAX_HAND
                        // (5), but the bet prompt below the deck stays.
                        if (SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND) {
                            Graphics2D.DrawCentreText(ProgramState.language.GetText("drawCard"), midTableX, midTableY - 3 - 2, 'd');
                        }
                        Graphics2D.DrawText(ProgramState.language.GetText("bet"), midTableX - 5, midTableY + 3 + 1, 'b');
                        break;
                    }
                case (SpacejackConstant.OTHER_PLAYERS_DRAW): {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("otherPlayersDrawing"), midTableX, midTableY + 3 + 1);
                        break;
                    }
                // In BET, an opponent's line appears only after that opponent has bet something or
                // folded, and a fold shows the fold label in place of the amount.
                case (SpacejackConstant.BET): {
                        //Left.
                        if (SpacejackGameState.playerLeftBet > 0 || SpacejackGameState.playerLeftFold) {
                            // The left text is right-aligned to end 8 columns left of centre, the
                            // top text sits 7 rows above the centre, and the right text starts 7
                            // columns right of centre.
                            Graphics2D.DrawRightText(SpacejackGameState.playerLeftFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerLeftBet), midTableX - 5 - 3, midTableY);
                        }

                        //Top.
                        if (SpacejackGameState.playerTopBet > 0 || SpacejackGameState.playerTopFold) {
                            Graphics2D.DrawCentreText(SpacejackGameState.playerTopFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerTopBet), midTableX, midTableY - 3 - 4);
                        }

                        //Right.
                        if (SpacejackGameState.playerRightBet > 0 || SpacejackGameState.playerRightFold) {
                            Graphics2D.DrawText(SpacejackGameState.playerRightFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerRightBet), midTableX + 5 + 2, midTableY);
                        }

                        //Pot.
                        if (SpacejackGameState.pot > 0) {
                            // The pot button uses colour 6 and starts two columns left of centre
                            // on the middle row, where the deck would be; the deck is hidden in
                            // this mode.
                            Graphics2D.DrawButton("¢" + SpacejackGameState.pot.ToString(), 6, midTableX - 2, midTableY);
                        }

                        //Fold.
                        if (SpacejackGameState.playerBottomFold) {
                            // A bottom fold is noted at row 31, one row below the betting line.
                            Graphics2D.DrawCentreText(ProgramState.language.GetText("fold"), midTableX, midTableY + 3 + 3);
                        }

                        //Bet.
                        if (SpacejackGameState.playerBetting == SpacejackConstant.BOTTOM_PLAYER) {
                            // On the bottom player's turn a fold also shows at row 30. Otherwise,
                            // unless halt is set, row 30 shows the current bet with up and down
                            // arrows at columns midTableX + 5 and + 6, and the place-bet and fold
                            // options follow on rows 31 and 32.
                            if (SpacejackGameState.playerBottomFold) {
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("fold"), midTableX, midTableY + 3 + 2);
                            }
                            else {
                                if (!SpacejackGameState.halt) {
                                    Graphics2D.DrawText("↑", midTableX + 5, midTableY + 3 + 2, '↑');
                                    Graphics2D.DrawText("↓", midTableX + 5 + 1, midTableY + 3 + 2, '↓');
                                    Graphics2D.DrawCentreText(ProgramState.language.GetText("betChits", SpacejackGameState.playerBottomBet), midTableX, midTableY + 3 + 2);
                                    Graphics2D.DrawText(ProgramState.language.GetText("placeBet"), midTableX - 5, midTableY + 3 + 3, 'p');
                                    Graphics2D.DrawText(ProgramState.language.GetText("fold"), midTableX - 5, midTableY + 3 + 4, 'f');
                                }
                            }
                        }
                        else {
                            // On the other seats' turns only the waiting message shows, on the row
                            // the draw phase uses.
                            Graphics2D.DrawCentreText(ProgramState.language.GetText("otherPlayersDrawing"), midTableX, midTableY + 3 + 1);
                        }
                        break;
                    }
                // REVEAL repeats the BET layout for the opponents and the pot, adds the bottom
                // player's bet or fold at row 30, always offers play-again above the deck and,
                // unless halt is set, names the winner.
                case (SpacejackConstant.REVEAL): {
                        //Bottom.
                        if (SpacejackGameState.playerBottomBet > 0 || SpacejackGameState.playerBottomFold) {
                            Graphics2D.DrawCentreText(SpacejackGameState.playerBottomFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerBottomBet), midTableX, midTableY + 3 + 2);
                        }

                        //Left.
                        if (SpacejackGameState.playerLeftBet > 0 || SpacejackGameState.playerLeftFold) {
                            Graphics2D.DrawRightText(SpacejackGameState.playerLeftFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerLeftBet), midTableX - 5 - 3, midTableY);
                        }

                        //Top.
                        if (SpacejackGameState.playerTopBet > 0 || SpacejackGameState.playerTopFold) {
                            Graphics2D.DrawCentreText(SpacejackGameState.playerTopFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerTopBet), midTableX, midTableY - 3 - 4);
                        }

                        //Right.
                        if (SpacejackGameState.playerRightBet > 0 || SpacejackGameState.playerRightFold) {
                            Graphics2D.DrawText(SpacejackGameState.playerRightFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerRightBet), midTableX + 5 + 2, midTableY);
                        }

                        //Pot.
                        if (SpacejackGameState.pot > 0) {
                            Graphics2D.DrawButton("¢" + SpacejackGameState.pot.ToString(), 6, midTableX - 2, midTableY);
                        }

                        Graphics2D.DrawCentreText(ProgramState.language.GetText("playAgain"), midTableX, midTableY - 3 - 2, 'p');

                        if (!SpacejackGameState.halt) {
                            // playerWon picks the message by seat, and each winner line is
                            // followed by lastPot, not pot, as the winnings. Any other value, such
                            // as NO_PLAYER, shows the no-win text with no amount.
                            switch (SpacejackGameState.playerWon) {
                                case (SpacejackConstant.BOTTOM_PLAYER): {
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("youWin"), midTableX, midTableY - 2);
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                        break;
                                    }
                                case (SpacejackConstant.LEFT_PLAYER): {
                                        // The left opponent's name is itself looked up: the doggo
                                        // text when GameState.doggos is true, and the catto text
                                        // otherwise.
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("leftWin", ProgramState.language.GetText(GameState.doggos ? "doggo" : "catto")), midTableX, midTableY - 2);
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                        break;
                                    }
                                case (SpacejackConstant.TOP_PLAYER): {
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("topWin"), midTableX, midTableY - 2);
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                        break;
                                    }
                                case (SpacejackConstant.RIGHT_PLAYER): {
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("rightWin"), midTableX, midTableY - 2);
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                        break;
                                    }
                                default: {
                                        Graphics2D.DrawCentreText(ProgramState.language.GetText("noWin"), midTableX, midTableY - 2);
                                        break;
                                    }
                            }
                        }
                        break;
                    }
            }
        }
    }
}
