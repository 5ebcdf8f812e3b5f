/*
 * Runs one frame of the Spacejack card game. A state machine in SpacejackGameState.mode moves from
 * END through DEAL, DRAW, OTHER_PLAYERS_DRAW and BET to REVEAL and back to END, with the human at
 * the bottom seat and three computer seats at left, top and right. Process is called repeatedly:
 * it reads key flags from Input, steps the current mode, then animates every Card toward its
 * destination and refreshes the opponents' fidget frames. A shared halt flag, set by Halt and
 * cleared at least one second later at the end of Process, freezes the mode logic so that each
 * deal and bet is paced. DealCard, MoveHand and GetRandomCard build the hands, while Bet and
 * CheckBetsMatch track the pot and decide when betting ends.
 */
using System;

namespace Game.Spacejack {
    class SpacejackProcessor {

        /// <summary>
        /// Sixteen ace-combination totals for each opponent, filled in OTHER_PLAYERS_DRAW and then
        /// read without recomputation by BET and REVEAL. They therefore reflect the hands as they
        /// stood when drawing ended.
        /// </summary>
        private int[] leftTotals;
        private int[] topTotals;
        private int[] rightTotals;
        /// <summary>
        /// Millisecond timestamps from ProgramUtil.GetMillis marking when each periodic action last
        /// ran. Each action runs again once its tick has elapsed since its stamp.
        /// </summary>
        private long lastDealUpdate;
        private long lastVerticalMoveUpdate;
        private long lastHorizontalMoveUpdate;
        private long lastFidgetUpdate;
        /// <summary>
        /// Start of the current halt window. Halt sets it, and it is advanced again when the halt
        /// is cleared.
        /// </summary>
        private long lastHaltUpdate;

        /// <summary>
        /// One generator per processor, used both for drawing cards and for the opponents' betting
        /// choices.
        /// </summary>
        private readonly Random random;
        private Beeper beeper;
        private Input input;

        public SpacejackProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            this.random = new Random();
        }

        /// <summary>
        /// Does nothing at all while ProgramState.keyLock is set, so neither the game logic nor the
        /// card animation advances.
        /// </summary>
        public void Process() {
            if (!ProgramState.keyLock) {
                var currentTime = ProgramUtil.GetMillis();

                // Mode logic is skipped while halted. Card movement, fidgeting and the halt timer
                // below still run, so dealt cards keep sliding during the pause.
                if (!SpacejackGameState.halt) {
                    switch (SpacejackGameState.mode) {
                        case SpacejackConstant.END:
                            // Either deal key starts a fresh round. ResetSpacejack clears the
                            // table and sets mode END, and the mode is then overwritten with DEAL.
                            if (input.hKey || input.dKey) {
                                MiniGameUtil.ResetSpacejack();
                                SpacejackGameState.mode = SpacejackConstant.DEAL;
                            }
                            break;
                        case SpacejackConstant.DEAL:
                            // One step per DEAL_TICK. dealCounter runs from 1 to 8, giving two
                            // cards to each seat in the order bottom, left, top, right, and only
                            // the bottom seat's cards are dealt face up.
                            if (currentTime >= lastDealUpdate + MiniGameConstant.DEAL_TICK) {
                                SpacejackGameState.dealCounter++;
                                switch (SpacejackGameState.dealCounter) {
                                    case 1:
                                    case 5:
                                        DealCard(SpacejackConstant.BOTTOM_PLAYER, true);
                                        break;
                                    case 2:
                                    case 6:
                                        DealCard(SpacejackConstant.LEFT_PLAYER, false);
                                        break;
                                    case 3:
                                    case 7:
                                        DealCard(SpacejackConstant.TOP_PLAYER, false);
                                        break;
                                    case 4:
                                        DealCard(SpacejackConstant.RIGHT_PLAYER, false);
                                        break;
                                    // The mode switches before the eighth card is dealt, so this
                                    // tick's deal still happens, but DEAL logic does not run
                                    // again.
                                    case 8:
                                        SpacejackGameState.mode = SpacejackConstant.DRAW;
                                        DealCard(SpacejackConstant.RIGHT_PLAYER, false);
                                        break;
                                }
                                lastDealUpdate = currentTime;
                            }
                            break;
                        case SpacejackConstant.DRAW:
                            if (input.hKey || input.dKey) {
                                // Extra cards are refused once the bottom hand holds MAX_HAND
                                // cards; otherwise the hand array would be indexed past its end.
                                if (SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND) {
                                    DealCard(SpacejackConstant.BOTTOM_PLAYER, true);
                                }
                            }
                            // Standing: the halt keeps OTHER_PLAYERS_DRAW from running until at
                            // least a second has passed.
                            if (input.bKey) {
                                Halt(currentTime);
                                SpacejackGameState.mode = SpacejackConstant.OTHER_PLAYERS_DRAW;
                            }
                            break;
                        case SpacejackConstant.OTHER_PLAYERS_DRAW:
                            if (!SpacejackGameState.halt) {
                                // Each opponent draws while its closest total plus its comfort
                                // zone stays under 14, and cards drawn here are dealt face up.
                                // Halt ends the loop after one card, so each pass deals at most
                                // one card, and the left seat is checked first again on the next
                                // pass. The top seat is only considered once left stops drawing,
                                // and the right seat once top stops. Totals are recomputed on each
                                // iteration, so the cached array matches the hand.
                                for (var i = 0; i < SpacejackConstant.MAX_HAND && !SpacejackGameState.halt; i++) {
                                    leftTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerLeftHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE);
                                    if (closestTotal + SpacejackConstant.LEFT_DRAW_COMFORT_ZONE < 14) {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.LEFT_PLAYER, true);
                                    }
                                }
                            }
                            if (!SpacejackGameState.halt) {
                                for (var i = 0; i < SpacejackConstant.MAX_HAND && !SpacejackGameState.halt; i++) {
                                    topTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerTopHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE);
                                    if (closestTotal + SpacejackConstant.TOP_DRAW_COMFORT_ZONE < 14) {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.TOP_PLAYER, true);
                                    }
                                }
                            }
                            if (!SpacejackGameState.halt) {
                                for (var i = 0; i < SpacejackConstant.MAX_HAND && !SpacejackGameState.halt; i++) {
                                    rightTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerRightHand);
                                    var closestTotal = MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE);
                                    if (closestTotal + SpacejackConstant.RIGHT_DRAW_COMFORT_ZONE < 14) {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.RIGHT_PLAYER, true);
                                    }
                                }
                            }
                            // Reached only after a pass in which no opponent drew. The bottom bet
                            // is primed to the current highest bet, and betting begins with
                            // whoever playerBetting names; after a reset, that is the bottom seat.
                            if (!SpacejackGameState.halt) {
                                SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                SpacejackGameState.mode = SpacejackConstant.BET;
                            }
                            break;
                        case SpacejackConstant.BET:
                            switch (SpacejackGameState.playerBetting) {
                                // The bottom seat's bet never stays below lastHighestBet: it is
                                // lifted at the start of each turn. Up keys raise it to at most
                                // HIGHEST_BET, and down keys lower it to no less than
                                // lastHighestBet.
                                case SpacejackConstant.BOTTOM_PLAYER: // player turn
                                    if (!SpacejackGameState.playerBottomFold) {
                                        if (SpacejackGameState.playerBottomBet < SpacejackGameState.lastHighestBet) {
                                            SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                        }
                                        if (input.iKey || input.upKey || input.wKey) {
                                            if (SpacejackGameState.playerBottomBet < SpacejackConstant.HIGHEST_BET) {
                                                SpacejackGameState.playerBottomBet++;
                                            }
                                        }
                                        if (input.oKey || input.downKey || input.sKey) {
                                            if (SpacejackGameState.playerBottomBet > SpacejackGameState.lastHighestBet) {
                                                SpacejackGameState.playerBottomBet--;
                                            }
                                        }
                                        // Confirming is refused with a warning when the bet
                                        // exceeds the player's chits. Otherwise the whole bet
                                        // amount goes into the pot and is deducted from chits, so
                                        // betting 5 and later 11 puts 16 in the pot. The turn then
                                        // passes left, and CheckBetsMatch may end betting at once.
                                        if (input.pKey || input.spaceKey) {
                                            if (SpacejackGameState.playerBottomBet > GameState.chits) {
                                                ProgramUtil.SetWarning(ProgramState.language.GetText("noFunds"));
                                            } else {
                                                Halt(currentTime);
                                                Bet(SpacejackGameState.playerBottomBet);
                                                GameState.chits -= SpacejackGameState.playerBottomBet;
                                                SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                                CheckBetsMatch();
                                            }
                                        }
                                        // Folding also passes the turn and runs CheckBetsMatch,
                                        // which moves straight to REVEAL because a bottom fold
                                        // satisfies every condition there.
                                        if (input.fKey || input.backSpaceKey) {
                                            Halt(currentTime);
                                            SpacejackGameState.playerBottomFold = true;
                                            SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                            CheckBetsMatch();
                                        }
                                    } else {
                                        // A folded bottom seat skips its turn without a halt.
                                        SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                    }
                                    break;
                                case SpacejackConstant.LEFT_PLAYER: // left player turn
                                    if (!SpacejackGameState.playerLeftFold) {
                                        // Bust check: if even the lowest total exceeds GOAL_VALUE,
                                        // the left seat folds and turns its cards face up.
                                        if (MiniGameUtil.GetLowestTotal(leftTotals) > SpacejackConstant.GOAL_VALUE) {
                                            SpacejackGameState.playerLeftFold = true;
                                            foreach (var card in SpacejackGameState.playerLeftHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            // Otherwise the seat stays in only with a closest
                                            // total above 17. chance = total − 14 is then at least
                                            // 4, so random.Next(chance) is valid. With probability
                                            // 1/chance the seat calls at lastHighestBet; otherwise
                                            // it raises by chance × (1 to chance). E.g. a total of
                                            // 20 gives chance 6, so it calls one time in six and
                                            // otherwise bets lastHighestBet plus 6, 12 and so on,
                                            // up to 36.
                                            var closestTotal = MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE);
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
                                        // Checked only when the seat was still in at the start of
                                        // its turn. The turn then ends with a halt and passes on,
                                        // even for a seat that folded earlier.
                                        CheckBetsMatch();
                                    }
                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = SpacejackConstant.TOP_PLAYER;
                                    break;
                                // Same rules as the left seat, but with a threshold of 16, so
                                // chance is at least 3.
                                case SpacejackConstant.TOP_PLAYER: // top player turn
                                    if (!SpacejackGameState.playerTopFold) {
                                        if (MiniGameUtil.GetLowestTotal(topTotals) > SpacejackConstant.GOAL_VALUE) {
                                            SpacejackGameState.playerTopFold = true;
                                            foreach (var card in SpacejackGameState.playerTopHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            var closestTotal = MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE);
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
                                    SpacejackGameState.playerBetting = SpacejackConstant.RIGHT_PLAYER;
                                    break;
                                // Same rules again, with a threshold of 15, so chance is at least
                                // 2. The turn then returns to the bottom seat.
                                case SpacejackConstant.RIGHT_PLAYER: // right player turn
                                    if (!SpacejackGameState.playerRightFold) {
                                        if (MiniGameUtil.GetLowestTotal(rightTotals) > SpacejackConstant.GOAL_VALUE) {
                                            SpacejackGameState.playerRightFold = true;
                                            foreach (var card in SpacejackGameState.playerRightHand) {
                                                if (card != null) {
                                                    card.shown = true;
                                                }
                                            }
                                        } else {
                                            var closestTotal = MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE);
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
                                    SpacejackGameState.playerBetting = SpacejackConstant.BOTTOM_PLAYER;
                                    break;
                            }
                            break;
                        // Runs every frame while in REVEAL. Each seat scores its closest total, or
                        // 0 if it folded. A seat wins only by beating all three others strictly,
                        // so any tie at the top leaves NO_PLAYER.
                        case SpacejackConstant.REVEAL:
                            var playerTotal = MiniGameUtil.GetClosestTotal(MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerBottomHand), SpacejackConstant.GOAL_VALUE);
                            if (SpacejackGameState.playerBottomFold) {
                                playerTotal = 0;
                            }
                            // Opponent scores come from the totals cached when drawing ended.
                            var leftTotal = MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE);
                            if (SpacejackGameState.playerLeftFold) {
                                leftTotal = 0;
                            }
                            var topTotal = MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE);
                            if (SpacejackGameState.playerTopFold) {
                                topTotal = 0;
                            }
                            var rightTotal = MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE);
                            if (SpacejackGameState.playerRightFold) {
                                rightTotal = 0;
                            }
                            // playerWon is reset each frame, and a winner takes one unit from the
                            // pot per frame. The pot therefore drains over successive frames until
                            // it is empty or the table is cleared, and only a bottom win moves
                            // those units into chits. E.g. a pot of 30 won by the bottom seat pays
                            // 1 chit a frame for 30 frames.
                            SpacejackGameState.playerWon = SpacejackConstant.NO_PLAYER;
                            if (!SpacejackGameState.playerBottomFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && playerTotal > leftTotal &&
                                    playerTotal > topTotal && playerTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                    GameState.chits++;
                                }
                                SpacejackGameState.playerWon = SpacejackConstant.BOTTOM_PLAYER;
                            }
                            if (!SpacejackGameState.playerLeftFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && leftTotal > playerTotal &&
                                    leftTotal > topTotal && leftTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = SpacejackConstant.LEFT_PLAYER;
                            }
                            if (!SpacejackGameState.playerTopFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && topTotal > playerTotal &&
                                    topTotal > leftTotal && topTotal > rightTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = SpacejackConstant.TOP_PLAYER;
                            }
                            if (!SpacejackGameState.playerRightFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && rightTotal > playerTotal &&
                                    rightTotal > topTotal && rightTotal > leftTotal) {
                                if (SpacejackGameState.pot > 0) {
                                    SpacejackGameState.pot--;
                                }
                                SpacejackGameState.playerWon = SpacejackConstant.RIGHT_PLAYER;
                            }
                            // lastPot, recorded when betting ended, keeps the original pot size
                            // while pot drains.
                            if (SpacejackGameState.playerWon != SpacejackConstant.NO_PLAYER && SpacejackGameState.lastPot >= 5000) {
                                GameState.headline = ProgramState.language.GetText("eventGamble");
                            }
                            // Sends every dealt card face down back toward the deal point at
                            // (midScreenX, 24), where the animation gathers them, then returns to
                            // END to wait for a new deal.
                            if (input.pKey || input.spaceKey) {
                                foreach (var card in SpacejackGameState.cards) {
                                    if (card != null) {
                                        card.shown = false;
                                        card.sideways = false;
                                        card.destinationX = ProgramState.midScreenX;
                                        card.destinationY = 24;
                                    }
                                }
                                SpacejackGameState.mode = SpacejackConstant.END;
                            }
                            break;
                    }
                }

                // Each card moves one unit per tick on each axis toward its destination. The two
                // axes have separate ticks, so horizontal and vertical speeds can differ.
                if (currentTime >= lastVerticalMoveUpdate + MiniGameConstant.CARD_VERTICAL_MOVE_TICK) {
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

                if (currentTime >= lastHorizontalMoveUpdate + MiniGameConstant.CARD_HORIZONTAL_MOVE_TICK) {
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

                // Every ace in an opponent's hand triggers a fresh random frame for that opponent
                // on each FIDGET_TICK, so two aces trigger it twice.
                if (currentTime >= lastFidgetUpdate + MiniGameConstant.FIDGET_TICK) {
                    foreach (var card in SpacejackGameState.playerLeftHand) {
                        if (card != null) {
                            if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                                MiniGameUtil.Fidget(SpacejackConstant.LEFT_PLAYER);
                            }
                        }
                    }
                    foreach (var card in SpacejackGameState.playerTopHand) {
                        if (card != null) {
                            if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                                MiniGameUtil.Fidget(SpacejackConstant.TOP_PLAYER);
                            }
                        }
                    }
                    foreach (var card in SpacejackGameState.playerRightHand) {
                        if (card != null) {
                            if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                                MiniGameUtil.Fidget(SpacejackConstant.RIGHT_PLAYER);
                            }
                        }
                    }
                    lastFidgetUpdate = currentTime;
                }

                // Clears halt once 1000 ms have passed since the last Halt or clear, so each halt
                // lasts at least one second.
                if (currentTime >= lastHaltUpdate + 1000) {
                    SpacejackGameState.halt = false;
                    lastHaltUpdate = currentTime;
                }

            }
        }

        /// <summary>
        /// Ends betting when, for each opponent, the bottom bet equals that opponent's bet or that
        /// opponent has folded; a bottom fold satisfies all three at once. On success it switches
        /// to REVEAL and records the pot in lastPot. E.g. if the bottom seat bets 5 and left raises
        /// to 11, left neither matches nor has folded, so betting continues, and the bottom seat's
        /// next turn lifts its bet to 11.
        /// </summary>
        private void CheckBetsMatch() {
            if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerLeftBet || SpacejackGameState.playerLeftFold || SpacejackGameState.playerBottomFold) {
                if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerTopBet || SpacejackGameState.playerTopFold || SpacejackGameState.playerBottomFold) {
                    if (SpacejackGameState.playerBottomBet == SpacejackGameState.playerRightBet || SpacejackGameState.playerRightFold || SpacejackGameState.playerBottomFold) {
                        SpacejackGameState.mode = SpacejackConstant.REVEAL;
                        SpacejackGameState.lastPot = SpacejackGameState.pot;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the pause that gates the mode logic; the timer at the end of Process clears it.
        /// </summary>
        private void Halt(long currentTime) {
            SpacejackGameState.halt = true;
            lastHaltUpdate = currentTime;
        }

        /// <summary>
        /// Shifts the existing hand first, so the new card takes the spot the shifted cards left.
        /// The card starts at the deal point (midScreenX, 24) and slides to its seat. It is stored
        /// both in cards, at index lastCard, and in the seat's hand. lastCard must be below
        /// CARDS_IN_DECK and the hand below MAX_HAND, or the indexing throws.
        /// </summary>
        private void DealCard(byte player, bool shown) {
            MoveHand(player);
            switch (player) {
                case SpacejackConstant.BOTTOM_PLAYER:
                    // The null check guards the slot, and lastCard is advanced below either way.
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX - 20, 36, false);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerBottomHand[SpacejackGameState.playerBottomLastCard] = card;
                        SpacejackGameState.playerBottomLastCard++;
                    }
                    break;
                case SpacejackConstant.LEFT_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        // Side seats hold their cards sideways, and an ace dealt to an opponent
                        // makes it fidget at once.
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, 17, 13, true);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerLeftHand[SpacejackGameState.playerLeftLastCard] = card;
                        SpacejackGameState.playerLeftLastCard++;
                        if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                            MiniGameUtil.Fidget(SpacejackConstant.LEFT_PLAYER);
                        }
                    }
                    break;
                case SpacejackConstant.TOP_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX + 20, 13, false);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerTopHand[SpacejackGameState.playerTopLastCard] = card;
                        SpacejackGameState.playerTopLastCard++;
                        if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                            MiniGameUtil.Fidget(SpacejackConstant.TOP_PLAYER);
                        }
                    }
                    break;
                case SpacejackConstant.RIGHT_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null) {
                        var card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.screenWidth - 17, 35, true);
                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerRightHand[SpacejackGameState.playerRightLastCard] = card;
                        SpacejackGameState.playerRightLastCard++;
                        if (card.face == MiniGameConstant.HEARTS_ACE || card.face == MiniGameConstant.DIAMONDS_ACE || card.face == MiniGameConstant.CLUBS_ACE || card.face == MiniGameConstant.SPADES_ACE) {
                            MiniGameUtil.Fidget(SpacejackConstant.RIGHT_PLAYER);
                        }
                    }
                    break;
            }
            SpacejackGameState.lastCard++;
        }

        /// <summary>
        /// Makes room for the next card by moving destinations: bottom cards move 11 right, top
        /// cards 11 left, left-seat cards +6 on y and right-seat cards −6 on y. E.g. the bottom
        /// seat's first card aims at midScreenX − 20; after the second deal it aims at midScreenX −
        /// 9, and the new card takes midScreenX − 20.
        /// </summary>
        private void MoveHand(byte player) {
            switch (player) {
                case SpacejackConstant.BOTTOM_PLAYER:
                    foreach (var card in SpacejackGameState.playerBottomHand) {
                        if (card != null) {
                            card.destinationX += 11;
                        }
                    }
                    break;
                case SpacejackConstant.LEFT_PLAYER:
                    foreach (var card in SpacejackGameState.playerLeftHand) {
                        if (card != null) {
                            card.destinationY += 6;
                        }
                    }
                    break;
                case SpacejackConstant.TOP_PLAYER:
                    foreach (var card in SpacejackGameState.playerTopHand) {
                        if (card != null) {
                            card.destinationX -= 11;
                        }
                    }
                    break;
                case SpacejackConstant.RIGHT_PLAYER:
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

        /// <summary>
        /// Picks uniformly among cards not yet in play by redrawing until an unused index comes up,
        /// then marks it as used; ResetSpacejack clears the marks. At least one card must be
        /// unused, because the loop ends only when it finds one.
        /// </summary>
        private byte GetRandomCard() {
            var card = (byte) random.Next(MiniGameConstant.CARDS_IN_DECK);
            while (SpacejackGameState.cardsInPlay[card]) {
                card = (byte) random.Next(MiniGameConstant.CARDS_IN_DECK);
            }
            SpacejackGameState.cardsInPlay[card] = true;
            return card;
        }

        /// <summary>
        /// amount is the seat's whole bet, not the raise. All of it is added to the pot, and it
        /// becomes the new lastHighestBet for later turns.
        /// </summary>
        private void Bet(int amount) {
            SpacejackGameState.pot += amount;
            SpacejackGameState.lastHighestBet = amount;
        }

    }
}
