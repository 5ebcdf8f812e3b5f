namespace Game
{
    class ShopProcessor
    {
        private Beeper beeper;
        private Input input;

        public ShopProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process(Entity entity)
        {
            if (!ProgramState.typing)
            {
                HandleShop(entity);
                // L is checked outside HandleShop, so it works even with no menu open or during a
                // conversation.
                if (input.lKey)
                {
                    Leave();
                }
            }
        }

        private void HandleShop(Entity entity)
        {
            // Shop keys need an open menu and no active conversation.
            if (!ProgramState.typing && GameState.currentMenu != null && GameState.conversation == null)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForTile = -1;
                }

                if (input.upKey || input.wKey)
                {
                    MoveShopChoiceUp();
                }
                else if (input.downKey || input.sKey)
                {
                    MoveShopChoiceDown();
                }
                else if (input.enterKey || input.spaceKey)
                {
                    BuyFromShop(entity);
                }
                else if (input.backSpaceKey)
                {
                    SellToShop(entity);
                }
                else if (input.iKey)
                {
                    GameState.showInfoForTile = (short)GameState.currentMenu[GameState.menuChoice].ItemId;
                }
            }
        }

        private void MoveShopChoiceUp()
        {
            if (GameState.menuChoice <= 0)
            {
                // Up from the first entry wraps to the last one.
                GameState.menuChoice = GameState.currentMenu.GetLength(0) - 1;
            }
            else
            {
                GameState.menuChoice--;
            }
        }

        private void MoveShopChoiceDown()
        {
            if (GameState.menuChoice >= GameState.currentMenu.GetLength(0) - 1)
            {
                GameState.menuChoice = 0;
            }
            else
            {
                GameState.menuChoice++;
            }
        }

        private void BuyFromShop(Entity entity)
        {
            if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1)
            {
                int buyPrice = GameUtil.AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);
                // Funds are compared with the adjusted price, not the listed one; unlimited mode
                // skips this check.
                if (GameState.chits >= buyPrice || GameState.unlimitedMode)
                {
                    // The amount is compared before and after Give, so chits are deducted only if
                    // the item was actually added, and this deduction still applies in unlimited
                    // mode.
                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    InventoryUtil.Give(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    if (InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId) > amount)
                    {
                        GameState.chits -= buyPrice;
                    }
                    // The headline is set on every buy that passed the funds check, whether or not
                    // an item was added.
                    if (GameState.room == Constant.ROOM_PIRATE_PORT)
                    {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                    }
                }
                else
                {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("noFunds"));
                }
            }
            else
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontSell"));
            }
        }

        private void SellToShop(Entity entity)
        {
            if (GameState.currentMenu[GameState.menuChoice].SellPrice > -1)
            {
                // Selling an item that isn't in cargo does nothing, with no warning.
                if (InventoryUtil.Contains(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId))
                {
                    GameState.chits += GameUtil.AdjustSellPrice(GameState.currentMenu[GameState.menuChoice].SellPrice, GameState.inEntity);
                    InventoryUtil.Take(GameState.inventory, (byte)GameState.currentMenu[GameState.menuChoice].ItemId);
                    if (GameState.room == Constant.ROOM_PIRATE_PORT)
                    {
                        GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
                    }
                }
            }
            else
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("shopWontBuy"));
            }
        }

        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
