/*
 * Tests buying, selling, bar work and repairs against a Space Dock 1 entity placed on the rocks
 * setup. EnterShop sets the room, its menu and the chosen item directly. Press sets one key, runs
 * one frame of the bar processor in room 1 or of the shop processor otherwise, then clears the
 * input. The checks read chits, inventory amounts and warnings from the shared state.
 */
using System;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class TradeTests
    {
        private readonly Input input = new Input();
        private readonly Beeper beeper = TestGame.Beeper();
        private readonly Entity dock;

        public TradeTests()
        {
            BodyTestSetup.StartOnRocks();
            dock = new Entity("Space Dock 1", 7, 0, 200, 1);
            // The new dock replaces entity 1, so the system's entity list and the dock passed to
            // each processor are the same object.
            GameState.systems[0].entities[1] = dock;
            GameState.conversation = null;
            GameState.jobIndex = -1;
        }

        private void EnterShop(byte room, byte item)
        {
            GameState.room = room;
            GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(room);
            // FindIndex gives -1 when the item is not on the menu, and the byte cast turns that
            // into 255.
            GameState.menuChoice = (byte)Array.FindIndex(GameState.currentMenu, shopItem => shopItem.ItemId == item);
        }

        private void Press(Action<Input> key)
        {
            key(input);
            if (GameState.room == 1)
            {
                new BarProcessor(input, beeper).Process(GameState.systems[0], dock);
            }
            else
            {
                new ShopProcessor(input, beeper).Process(dock);
            }
            input.Reset();
        }

        [Fact]
        public void BuyingAndSellingAtTheShopMovesChitsAndItems()
        {
            EnterShop(3, Constant.TILE_PLATING);
            ShopItem plating = GameState.currentMenu[GameState.menuChoice];

            // One enter buys one plating for BuyPrice, so the 26 asserted means 25 were held
            // before. Two backspaces then sell two for SellPrice each.
            Press(keys => keys.enterKey = true);
            Assert.Equal(5000 - plating.BuyPrice, GameState.chits);
            Assert.Equal(26, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_PLATING));

            Press(keys => keys.backSpaceKey = true);
            Press(keys => keys.backSpaceKey = true);
            Assert.Equal(5000 - plating.BuyPrice + 2 * plating.SellPrice, GameState.chits);
            Assert.Equal(24, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_PLATING));
        }

        [Fact]
        public void AFullCargoHoldBuysNothingAndKeepsTheChits()
        {
            EnterShop(3, Constant.TILE_STIFF_FIBRES);
            // Gives item ids 1, 2, 3 and so on until inventory entry [29, 0] is no longer 0, which
            // the test treats as a full hold.
            for (byte item = 1; GameState.inventory[29, 0] == 0; item++)
            {
                InventoryUtil.Give(GameState.inventory, item);
            }

            Press(keys => keys.enterKey = true);

            Assert.Equal(5000, GameState.chits);
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_STIFF_FIBRES));
            Assert.Equal(ProgramState.language.GetText("fullInventory"), ProgramState.warning);
        }

        [Fact]
        public void TheScrapyardSellsNoneOfWhatItOnlyBuys()
        {
            // The scrapyard's menu lists ID memories, but enter must be refused with the
            // shopWontSell warning and change nothing.
            EnterShop(6, Constant.TILE_ID_MEMORIES);

            Press(keys => keys.enterKey = true);

            Assert.Equal(5000, GameState.chits);
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_ID_MEMORIES));
            Assert.Equal(ProgramState.language.GetText("shopWontSell"), ProgramState.warning);
        }

        [Fact]
        public void WhatTheStoryFirstAsksForCanBeBoughtAtSpaceDock1()
        {
            // The rooms of entity 1 that sell: its bar, its parts shop (an odd entity) and the scrapyard
            byte[] rooms = { 1, 3, 6 };
            (byte item, int count)[] story = { (Constant.TILE_CRAYONS, 4), (Constant.TILE_IRD_BAR, 3), (Constant.TILE_STIFF_FIBRES, 1), (128, 1) };

            foreach ((byte item, int count) in story)
            {
                // An item counts as for sale in a room whose menu lists it with a BuyPrice above
                // -1. Array.Find returns 0 when no room does, which the next assert reports.
                byte room = Array.Find(rooms, r => Array.Exists(GameUtil.GetCurrentMenuFromRoom(r), s => s.ItemId == item && s.BuyPrice > -1));
                Assert.True(room > 0, ProgramState.language.GetTileName(item) + " is not for sale");
                EnterShop(room, item);
                for (int i = 0; i < count; i++)
                {
                    Press(keys => keys.enterKey = true);
                }
                Assert.Equal(count, InventoryUtil.GetAmount(GameState.inventory, item));
            }
        }

        [Fact]
        public void HandingInTheWorkABarPatronOffersPaysItsReward()
        {
            GameState.room = 1;
            // oKey in the bar gets a patron to offer work and sets jobIndex. The WORK_OPTIONS row
            // for that job holds the wanted tile in column 0, the amount in column 1 and the
            // reward in column 3.
            Press(keys => keys.oKey = true);
            int job = GameState.jobIndex;
            byte tile = (byte)Constant.WORK_OPTIONS[job, 0];
            InventoryUtil.Give(GameState.inventory, tile, Constant.WORK_OPTIONS[job, 1]);
            int amountBefore = InventoryUtil.GetAmount(GameState.inventory, tile) - Constant.WORK_OPTIONS[job, 1];

            Press(keys => keys.hKey = true);

            Assert.Equal(5000 + Constant.WORK_OPTIONS[job, 3], GameState.chits);
            Assert.Equal(amountBefore, InventoryUtil.GetAmount(GameState.inventory, tile));
            Assert.Null(GameState.conversation);
        }

        [Fact]
        public void RepairingADamagedComponentTakesItsRepairCost()
        {
            // A true entry in shipComponents is the state the repair must clear. The two of tile
            // 139 given here are what the repair is expected to use up.
            GameState.shipComponents[Constant.COMPONENT_TELEPOP] = true;
            GameState.componentChoice = Constant.COMPONENT_TELEPOP;
            InventoryUtil.Give(GameState.inventory, 139, 2);

            input.pKey = true;
            new EngineeringProcessor(input, beeper).Process();

            Assert.False(GameState.shipComponents[Constant.COMPONENT_TELEPOP]);
            Assert.Equal(16, InventoryUtil.GetAmount(GameState.inventory, 135));
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, 139));
        }
    }
}
