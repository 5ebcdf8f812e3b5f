using System;

namespace Game.Spacejack {
    class SpacejackProcessor {

        private int[] leftTotals;
        private int[] topTotals;
        private int[] rightTotals;
        private long lastDealUpdate;
        private long lastVerticalMoveUpdate;
        private long lastHorizontalMoveUpdate;
        private long lastFidgetUpdate;
        private long lastHaltUpdate;

        private readonly Random random;
        private Beeper beeper;
        private Input input;

        public SpacejackProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            this.random = new Random();
        }

        public void Process() {
            if (!ProgramState.keyLock) {
                var currentTime = ProgramUtil.GetMillis();

                if (!SpacejackGameState.halt) {
                    switch (SpacejackGameState.mode) {
                        case 0:
                            if (input.hKey || input.dKey) {
                                MiniGameUtil.ResetSpacejack();
                                SpacejackGameState.mode = 1;
                            }
                            break;
                        case 1:
                            if (currentTime >= lastDealUpdate + 250) {
                                SpacejackGameState.dealCounter++;
                                switch (SpacejackGameState.dealCounter) {
                                    case 1:
                                    case 5:
                                        DealCard(0, true);
                                        break;
                                    case 2:
                                    case 6:
                                        DealCard(1, false);
                                        break;
                                    case 3:
                                    case 7:
                                        DealCard(2, false);
                                        break;
                                    case 4:
                                        DealCard(3, false);
                                        break;
                                    case 8:
                                        SpacejackGameState.mode = 2;
                                        DealCard(3, false);
                                        break;
                                }
                                lastDealUpdate = currentTime;
                            }
                            break;
                        case 2:
                            if (input.hKey || input.dKey) {
                                if (SpacejackGameState.playerBottomLastCard < 5) {
                                    DealCard(0, true);
                                }
                            }
                            if (input.bKey) {
                                Halt(currentTime);
                                SpacejackGameState.mode = 3;
                            }
                            break;
                        case 3:
                            if (!SpacejackGameState.halt) {
                                for (var i = 0; i < 5 && !SpacejackGameState.halt; i++) {
                                    leftTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerLeftHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(leftTotals, 21);
                                    if (closestTotal + 3 < 14) {
                                        Halt(currentTime);
                                        DealCard(1, true);
                                    }
                                }
                            }
                            if (!SpacejackGameState.halt) {
                                for (var i = 0; i < 5 && !SpacejackGameState.halt; i++) {
                                    topTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerTopHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(topTotals, 21);
                                    if (closestTotal + 2 < 14) {
                                        Halt(currentTime);
                                        DealCard(2, true);
                                    }
                                }
                            }
                            if (!SpacejackGameState.halt) {
                                for (var i = 0; i < 5 && !SpacejackGameState.halt; i++) {
                                    rightTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerRightHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(rightTotals, 21);
                                    if (closestTotal + 1 < 14) {
                                        Halt(currentTime);
                                        DealCard(3, true);
                                    }
                                }
                            }
                            if (!SpacejackGameState.halt) {
                                SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                SpacejackGameState.mode = 4;
                            }
                            break;
                        case 4:
                            switch (SpacejackGameState.playerBetting) {
                                case 0: // player turn
                                    if (!SpacejackGameState.playerBottomFold) {
                                        if (SpacejackGameState.playerBottomBet < SpacejackGameState.lastHighestBet) {
                                            SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                        }
                                        if (input.iKey || input.upKey || input.wKey) {
                                            if (SpacejackGameState.playerBottomBet < 10000) {
                                                SpacejackGameState.playerBottomBet++;
                                            }
                                        }
                                        if (input.oKey || input.downKey || input.sKey) {
                                            if (SpacejackGameState.playerBottomBet > SpacejackGameState.lastHighestBet) {
                                                SpacejackGameState.playerBottomBet--;
                                            }
                                        }
                                        if (input.pKey || input.spaceKey) {
                                            if (SpacejackGameState.playerBottomBet > GameState.chits) {
                                                ProgramUtil.SetWarning(ProgramState.language.GetText("noFunds"));
                                            } else {
                                                Halt(currentTime);
                                                Bet(SpacejackGameState.playerBottomBet);
                                                GameState.chits -= SpacejackGameState.playerBottomBet;
                                                SpacejackGameState.playerBetting = 1;
                                                CheckBetsMatch();
                                            }
                                        }
                                        if (input.fKey || input.backSpaceKey) {
                                            Halt(currentTime);
                                            SpacejackGameState.playerBottomFold = true;
                                            SpacejackGameState.playerBetting = 1;
                                            CheckBetsMatch();
                                        }
                                    } else {
                                        SpacejackGameState.playerBetting = 1;
                                    }
                                    break;
                                case 1: // left player turn
                                    if (!SpacejackGameState.playerLeftFold) {
                                        if (MiniGameUtil.GetLowestTotal(leftTotals) > 21) {
                                            SpacejackGameState.playerLeftFold = true;
                                            foreach (var card in SpacejackGameState.playerLeftHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            var closestTotal = MiniGameUtil.GetClosestTotal(leftTotals, 21);
                                            if (closestTotal > 17) {
                                                var chance = closestTotal - 14;
                                                if (random.Next(chance) == 0) {
                                                    SpacejackGameState.playerLeftBet = SpacejackGameState.lastHighestBet;
                                                } else {
                                                    SpacejackGameState.playerLeftBet = SpacejackGameState.lastHighestBet + (chance) * (1 + random.Next(chance));
                                                }
                                                Bet(SpacejackGameState.playerLeftBet);
                                            } else {
                                                SpacejackGameState.playerLeftFold = true;
                                            }
                                        }
                                        CheckBetsMatch();
                                    }
                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = 2;
                                    break;
                                case 2: // top player turn
                                    if (!SpacejackGameState.playerTopFold) {
                                        if (MiniGameUtil.GetLowestTotal(topTotals) > 21) {
                                            SpacejackGameState.playerTopFold = true;
                                            foreach (var card in SpacejackGameState.playerTopHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            var closestTotal = MiniGameUtil.GetClosestTotal(topTotals, 21);
                                            if (closestTotal > 16) {
                                                var chance = closestTotal - 14;
                                                if (random.Next(chance) == 0) {
                                                    SpacejackGameState.playerTopBet = SpacejackGameState.lastHighestBet;
                                                } else {
                                                    SpacejackGameState.playerTopBet = SpacejackGameState.lastHighestBet + (chance) * (1 + random.Next(chance));
                                                }
                                                Bet(SpacejackGameState.playerTopBet);
                                            } else {
                                                SpacejackGameState.playerTopFold = true;
                                            }
                                        }
                                        CheckBetsMatch();
                                    }
                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = 3;
                                    break;
                                case 3: // right player turn
                                    if (!SpacejackGameState.playerRightFold) {
                                        if (MiniGameUtil.GetLowestTotal(rightTotals) > 21) {
                                            SpacejackGameState.playerRightFold = true;
                                            foreach (var card in SpacejackGameState.playerRightHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            var closestTotal = MiniGameUtil.GetClosestTotal(rightTotals, 21);
                                            if (closestTotal > 15) {
                                                var chance = closestTotal - 14;
                                                if (random.Next(chance) == 0) {
                                                    SpacejackGameState.playerRightBet = SpacejackGameState.lastHighestBet;
                                                } else {
                                                    SpacejackGameState.playerRightBet = SpacejackGameState.lastHighestBet + (chance) * (1 + random.Next(chance));
                                                }
                                                Bet(SpacejackGameState.playerRightBet);
                                            } else {
                                                SpacejackGameState.playerRightFold = true;
                                            }
                                        }
                                        CheckBetsMatch();
                                    }
                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = 0;
                                    break;
                            }
                            break;
                        case 5:
                            var playerTotal = MiniGameUtil.GetClosestTotal(MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerBottomHand), 21);
                            if (SpacejackGameState.playerBottomFold) {
                                playerTotal = 0;
                            }
                            var leftTotal = MiniGameUtil.GetClosestTotal(leftTotals, 21);
                            if (SpacejackGameState.playerLeftFold) {
                                leftTotal = 0;
                            }
                            var topTotal = MiniGameUtil.GetClosestTotal(topTotals, 21);
                            if (SpacejackGameState.playerTopFold) {
                                topTotal = 0;
                            }
                            var rightTotal = MiniGameUtil.GetClosestTotal(rightTotals, 21);
                            if (SpacejackGameState.playerRightFold) {
                                rightTotal = 0;
                            }
                            SpacejackGameState.playerWon = 4;
                            if (!SpacejackGameState.playerBottomFold && SpacejackGameState.playerWon == 4 && playerTotal > leftTotal &&
                                    playerTotal > topTotal && playerTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                    GameState.chits++;
                                }
                                SpacejackGameState.playerWon = 0;
                            }
                            if (!SpacejackGameState.playerLeftFold && SpacejackGameState.playerWon == 4 && leftTotal > playerTotal &&
                                    leftTotal > topTotal && leftTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = 1;
                            }
                            if (!SpacejackGameState.playerTopFold && SpacejackGameState.playerWon == 4 && topTotal > playerTotal &&
                                    topTotal > leftTotal && topTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = 2;
                            }
                            if (!SpacejackGameState.playerRightFold && SpacejackGameState.playerWon == 4 && rightTotal > playerTotal &&
                                    rightTotal > topTotal && rightTotal > leftTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = 3;
                            }
                            if (SpacejackGameState.playerWon != 4 && SpacejackGameState.lastPot >= 5000) {
                                GameState.headline = ProgramState.language.GetText("eventGamble");
                            }
                            if (input.pKey || input.spaceKey) {
                                foreach (var card in SpacejackGameState.cards) {
                                    if (card != null) {
                                        card.shown = false;
                                        card.sideways = false;
                                        card.destinationX = ProgramState.midScreenX;
                                        card.destinationY = 24;
                                    }
                                }
                                SpacejackGameState.mode = 0;
                            }
                            break;
                    }
                }

                if (currentTime >= lastVerticalMoveUpdate + 20) {
                    foreach (var card in SpacejackGameState.cards) {
                        if (card != null) {
                            if (card.destinationY < card.y) {
                                card.y--;
                            }
                            if (card.destinationY > card.y) {
                                card.y++;
                            }
                        }
                    }
                    lastVerticalMoveUpdate = currentTime;
                }

                if (currentTime >= lastHorizontalMoveUpdate + 7) {
                    foreach (var card in SpacejackGameState.cards) {
                        if (card != null) {
                            if (card.destinationX < card.x) {
                                card.x--;
                            }
                            if (card.destinationX > card.x) {
                                card.x++;
                            }
                        }
                    }
                    lastHorizontalMoveUpdate = currentTime;
                }

                if (currentTime >= lastFidgetUpdate + 5000) {
                    foreach (var card in SpacejackGameState.playerLeftHand) {
                        if (card != null) {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                                MiniGameUtil.Fidget(1);
                            }
                        }
                    }
                    foreach (var card in SpacejackGameState.playerTopHand) {
                        if (card != null) {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                                MiniGameUtil.Fidget(2);
                            }
                        }
                    }
                    foreach (var card in SpacejackGameState.playerRightHand) {
                        if (card != null) {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                                MiniGameUtil.Fidget(3);
                            }
                        }
                    }
                    lastFidgetUpdate = currentTime;
                }

                if (currentTime >= lastHaltUpdate + 1000) {
                    SpacejackGameState.halt = false;
                    lastHaltUpdate = currentTime;
                }

            }
        }

        private void CheckBetsMatch() {
            if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerLeftBet || SpacejackGameState.playerLeftFold || SpacejackGameState.playerBottomFold) {
                if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerTopBet || SpacejackGameState.playerTopFold || SpacejackGameState.playerBottomFold) {
                    if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerRightBet || SpacejackGameState.playerRightFold || SpacejackGameState.playerBottomFold) {
                        SpacejackGameState.mode = 5;
                        SpacejackGameState.lastPot = SpacejackGameState.pot;
                    }
                }
            }
        }

        private void Halt(long currentTime) {
            SpacejackGameState.halt = true;
            lastHaltUpdate = currentTime;
        }

        private void DealCard(byte player, bool shown) {
            MoveHand(player);
            switch (player) {
                case 0:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX - 20, 36, false);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerBottomHand[SpacejackGameState.playerBottomLastCard] = card;
                        SpacejackGameState.playerBottomLastCard++;
                    }
                    break;
                case 1:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, 17, 13, true);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerLeftHand[SpacejackGameState.playerLeftLastCard] = card;
                        SpacejackGameState.playerLeftLastCard++;
                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                            MiniGameUtil.Fidget(1);
                        }
                    }
                    break;
                case 2:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX + 20, 13, false);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerTopHand[SpacejackGameState.playerTopLastCard] = card;
                        SpacejackGameState.playerTopLastCard++;
                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                            MiniGameUtil.Fidget(2);
                        }
                    }
                    break;
                case 3:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.screenWidth - 17, 35, true);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerRightHand[SpacejackGameState.playerRightLastCard] = card;
                        SpacejackGameState.playerRightLastCard++;
                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) {
                            MiniGameUtil.Fidget(3);
                        }
                    }
                    break;
            }
            SpacejackGameState.lastCard++;
        }

        private void MoveHand(byte player) {
            switch (player) {
                case 0:
                    foreach (var card in SpacejackGameState.playerBottomHand) {
                        if (card != null) {
                            card.destinationX += 11;
                        }
                    }
                    break;
                case 1:
                    foreach (var card in SpacejackGameState.playerLeftHand) {
                        if (card != null) {
                            card.destinationY += 6;
                        }
                    }
                    break;
                case 2:
                    foreach (var card in SpacejackGameState.playerTopHand) {
                        if (card != null) {
                            card.destinationX -= 11;
                        }
                    }
                    break;
                case 3:
                    foreach (var card in SpacejackGameState.playerRightHand) {
                        if (card != null) {
                            card.destinationY -= 6;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private byte GetRandomCard() {
            var card = (byte) random.Next(52);
            while (SpacejackGameState.cardsInPlay[card]) {
                card = (byte) random.Next(52);
            }
            SpacejackGameState.cardsInPlay[card] = true;
            return card;
        }

        private void Bet(int amount) {
            SpacejackGameState.pot += amount;
            SpacejackGameState.lastHighestBet = amount;
        }

    }
}
