/*
 * Handles one frame of input while the player is in a bar, using shared static state in GameState
 * and ProgramState rather than fields of its own. With no conversation open, single keys do one of
 * these: enter an arcade room, start a random patron talk, open room 9 after a MiniGameUtil reset,
 * get a job offer, or leave; after that the shop menu is checked. A conversation set by Converse
 * or ProposeJob sends later frames to HandleConversation until it is cleared. Job offers are
 * remembered by GameState.jobIndex, and recruit offers by GameState.conversationCanBeRecruited.
 */
using System;

namespace Game {
    class BarProcessor {
        Beeper beeper;
        Input input;
        Random random;

        public BarProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            this.random = new Random();
        }

        /// <summary>
        /// Keys are ignored entirely while text is being typed. At most one of the top-level keys
        /// acts per frame. HandleShop still runs after a key in the same frame, but it returns
        /// early if Converse or ProposeJob has just opened a conversation. L leaves without a beep.
        /// </summary>
        public void Process(System system, Entity entity) {
            if (ProgramState.typing) {
                return;
            }
            if (GameState.conversation == null) {
                if (input.aKey) {
                    beeper.BeepMessage();
                    EnterArcadeCabinet();
                } else
                if (input.tKey) {
                    beeper.BeepMessage();
                    Converse(system, entity);
                }
                else
                if (input.pKey) {
                    beeper.BeepMessage();
                    MiniGameUtil.ResetSpacejack();
                    GameState.room = 9;
                }
                else
                if (input.oKey) {
                    beeper.BeepMessage();
                    ProposeJob(entity);
                }
                else
                if (input.lKey) {
                    Leave();
                }
                HandleShop(entity);
            } else {
                HandleConversation(entity);
            }
        }
        /// <summary>
        /// Picks the cabinet from the entity index modulo 3. For example, inEntity 4 gives 1, which
        /// sets room 11 and resets the maze state. An index giving 2, such as 5, changes nothing.
        /// </summary>
        void EnterArcadeCabinet() {
            if (GameState.inEntity % 3 == 0) {
                GameState.room = 7;
            }
            if (GameState.inEntity % 3 == 1) {
                GameState.room = 11;
                MiniGameUtil.ResetMazeBase();
            }
        }

        /// <summary>
        /// Draws a topic from 0 to 27 and a portrait frame from 0 to 15. Topic 0 always uses frame
        /// 4 and can never become a recruit offer. Any other topic has a 1 in 5 chance of being
        /// replaced by a recruit offer.
        /// </summary>
        public void Converse(System system, Entity entity) {
            bool isPort = GameUtil.IsEntityPiratePort(system, entity);
            int patronConversation = random.Next(28);
            /* Generic Conversation */
            byte patronFrame = (byte)random.Next(16);
            if (patronConversation == 0) {
                patronFrame = 4;
            }
            /* Chance to Recruit */
            if ((patronConversation != 0) && (random.Next(5) == 0)) {
                switch (random.Next(3)) {
                    case 0: GameState.conversationRecruitSpecies = 2; break;
                    case 1: GameState.conversationRecruitSpecies = 3; break;
                    case 2: GameState.conversationRecruitSpecies = 4; break;
                }
                if (isPort) {
                    switch (random.Next(2)) {
                        case 0: GameState.conversationRecruitPosition = 10; break;
                        case 1: GameState.conversationRecruitPosition = 11; break;
                    }
                } else {
                    switch (random.Next(7)) {
                        case 0: GameState.conversationRecruitPosition = 2; break;
                        case 1: GameState.conversationRecruitPosition = 3; break;
                        case 2: GameState.conversationRecruitPosition = 4; break;
                        case 3: GameState.conversationRecruitPosition = 5; break;
                        case 4: GameState.conversationRecruitPosition = 7; break;
                        case 5: GameState.conversationRecruitPosition = 8; break;
                        case 6: GameState.conversationRecruitPosition = 9; break;
                    }
                }
                GameState.conversation = new Transmission(GameUtil.GetRandomFrame(GameState.conversationRecruitSpecies), -1, -1, -1, -1,
                    ProgramState.language.GetText("recruitConversation", LanguageUtil.GetCrewName(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition))
                );
                GameState.conversationCanBeRecruited = true;
            } else {
                // With the doggos flag set, frames 0 to 3 are shifted to 27 to 30.
                if (GameState.doggos && patronFrame >= 0 && patronFrame <= 3) {
                    patronFrame += 27;
                }
                // The text key is built from the topic number, so topic 12 reads
                // "patronConversation12".
                GameState.conversation = new Transmission(patronFrame, -1, -1, -1, -1, ProgramState.language.GetText("patronConversation" + patronConversation)); // patronConversation0-n
                GameState.conversationCanBeRecruited = false;
            }
        }

        /// <summary>
        /// Chooses a WORK_OPTIONS row from the system index, the entity index and entity.varC. For
        /// example, with inSystem 3, inEntity 2, varC 1 and 5 rows, the row is 6 % 5 = 1. A
        /// completed job increments varC, so the next offer here moves on to the next row.
        /// </summary>
        void ProposeJob(Entity entity) {
            int jobOptionIndex = (GameState.inSystem + GameState.inEntity + entity.varC) % Constant.WORK_OPTIONS.GetLength(0);
            byte jobTile = (byte)Constant.WORK_OPTIONS[jobOptionIndex, 0];
            short jobAmount = Constant.WORK_OPTIONS[jobOptionIndex, 1];
            byte jobSpecies = (byte)Constant.WORK_OPTIONS[jobOptionIndex, 2];
            short jobReward = Constant.WORK_OPTIONS[jobOptionIndex, 3];
            byte jobType = (byte)Constant.WORK_OPTIONS[jobOptionIndex, 4];
            byte displaySpecies = GameUtil.GetRandomFrame(jobSpecies);
            string workConversation;
            // Column 4 picks the text: 1 is tourism, 2 is production, and any other value is
            // science.
            switch (jobType) {
                default: workConversation = ProgramState.language.GetText("workScience"); break;
                case 1: workConversation = ProgramState.language.GetText("workTourism"); break;
                case 2: workConversation = ProgramState.language.GetText("workProduction"); break;
            }
            workConversation = workConversation.Replace("{amount}", jobAmount + "").Replace("{resource}", ProgramState.language.GetTileName(jobTile)).Replace("{reward}", jobReward + "");
            // Storing the row index marks the open conversation as a job offer, which
            // HandleConversation checks.
            GameState.jobIndex = jobOptionIndex;
            GameState.conversation = new Transmission(displaySpecies, -1, -1, -1, -1, workConversation);
            GameState.conversationCanBeRecruited = false;
            return;
        }

        /// <summary>
        /// A pending job is checked first. If the player accepts a recruit with E, the conversation
        /// closes whether or not the crew has room. L closes any kind of conversation and drops a
        /// pending job.
        /// </summary>
        void HandleConversation(Entity entity) {
            if (GameState.jobIndex > -1) {
                HandleJobConversation(entity);
            }
            if (GameState.conversationCanBeRecruited && input.eKey) {
                if (GameUtil.AddCrew(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition)) {
                    beeper.BeepAcknowledge();
                } else {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("crewFull"));
                    beeper.BeepError();
                }
                GameState.conversation = null;
                GameState.conversationCanBeRecruited = false;
            }
            if (input.lKey) {
                beeper.BeepMessage();
                GameState.jobIndex = -1;
                GameState.conversation = null;
                GameState.conversationCanBeRecruited = false;
            }
        }

        /// <summary>
        /// H hands in the job. The player must hold at least the row's amount of its tile. On
        /// success the amount is taken, the column 3 reward is paid, and the entity rating named by
        /// column 4 rises by 50. On failure the offer stays open with a warning.
        /// </summary>
        void HandleJobConversation(Entity entity) {
            if (input.hKey) {
                byte jobTile = (byte)Constant.WORK_OPTIONS[GameState.jobIndex, 0];
                short jobAmount = Constant.WORK_OPTIONS[GameState.jobIndex, 1];
                if (InventoryUtil.GetAmount(GameState.inventory, jobTile) >= jobAmount) {
                    beeper.BeepAcknowledge();
                    InventoryUtil.Take(GameState.inventory, jobTile, jobAmount);
                    GameState.chits += Constant.WORK_OPTIONS[GameState.jobIndex, 3];
                    byte ratingTarget = (byte)Constant.WORK_OPTIONS[GameState.jobIndex, 4];
                    GameUtil.ModifyEntityRating(entity, ratingTarget, 50);
                    // Advancing varC makes ProposeJob offer a different row next time.
                    entity.varC += 1;
                    ProgramUtil.SetMessage(ProgramState.language.GetText("gained", Constant.WORK_OPTIONS[GameState.jobIndex, 3]));
                    GameState.jobIndex = -1;
                    GameState.conversation = null;
                    GameState.conversationCanBeRecruited = false;
                } else {
                    beeper.BeepError();
                    ProgramUtil.SetWarning(ProgramState.language.GetText("cannotHandIn"));
                }
            }
        }

        /// <summary>
        /// Only runs when no text is being typed, a menu exists and no conversation is open.
        /// </summary>
        void HandleShop(Entity entity) {
            if (ProgramState.typing) {
                return;
            }
            if (GameState.currentMenu == null) {
                return;
            }
            if (GameState.conversation != null) {
                return;
            }
            if (input.GetAnyKey()) {
                GameState.showInfoForTile = -1;
            }
            // Only the first matching action runs each frame, in the order up, down, buy, sell,
            // info.
            if (input.upKey || input.wKey) {
                MoveShopChoiceUp();
                return;
            }
            if (input.downKey || input.sKey) {
                MoveShopChoiceDown();
                return;
            }
            if (input.enterKey || input.spaceKey) {
                BuyFromShop(entity);
                return;
            }
            if (input.backSpaceKey) {
                SellToShop(entity);
                return;
            }
            if (input.iKey) {
                GameState.showInfoForTile = (short)GameState.currentMenu[GameState.menuChoice].ItemId;
                return;
            }
        }

        /// <summary>
        /// Wraps around. For example, with 4 menu rows, choice 0 moves to 3.
        /// </summary>
        void MoveShopChoiceUp() {
            if (GameState.menuChoice <= 0) {
                GameState.menuChoice = (byte)(GameState.currentMenu.GetLength(0) - 1);
            } else {
                GameState.menuChoice -= 1;
            }
        }

        /// <summary>
        /// Wraps around. For example, with 4 menu rows, choice 3 moves to 0.
        /// </summary>
        void MoveShopChoiceDown() {
            if (GameState.menuChoice >= (byte)(GameState.currentMenu.GetLength(0) - 1)) {
                GameState.menuChoice = 0;
            } else {
                GameState.menuChoice += 1;
            }
        }

        /// <summary>
        /// A BuyPrice of -1 means the shop does not sell the item. Unlimited mode skips the funds
        /// check but still charges the price.
        /// </summary>
        void BuyFromShop(Entity entity) {
            if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1) {
                int price = GameUtil.AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);
                if (GameState.chits >= price || GameState.unlimitedMode) {
                    // The count is taken before and after Give, so chits are only charged when the
                    // item was actually added.
                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    InventoryUtil.Give(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    if (InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId) > amount) {
                        GameState.chits -= price;
                    }
                    // In a pirate port, a buy attempt that passes the funds check sets the
                    // headline, even if nothing was added.
                    if (GameState.room == Constant.ROOM_PIRATE_PORT) {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                        return;
                    }
                } else {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("noFunds"));
                }
            } else {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontSell"));
            }
        }

        /// <summary>
        /// A SellPrice of -1 means the shop does not buy the item. If the player does not hold the
        /// item, nothing happens and no warning is shown.
        /// </summary>
        void SellToShop(Entity entity) {
            if (GameState.currentMenu[GameState.menuChoice].SellPrice > -1) {
                if (InventoryUtil.Contains(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId)) {
                    // The adjusted sell price is credited, then one unit is taken from the
                    // inventory.
                    GameState.chits += GameUtil.AdjustSellPrice(GameState.currentMenu[GameState.menuChoice].SellPrice, GameState.inEntity);
                    InventoryUtil.Take(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    if (GameState.room == Constant.ROOM_PIRATE_PORT) {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                        return;
                    }
                }
            } else {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontBuy"));
            }
        }

        /// <summary>
        /// Resets the menu choice so the next shop visit starts at the top row.
        /// </summary>
        void Leave() {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
