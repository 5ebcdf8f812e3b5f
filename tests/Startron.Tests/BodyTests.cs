/*
 * Drives the surface view through BodyProcessor one key press at a time and checks what building,
 * planning, deconstructing, mining, collecting and fitting do to the map, the cargo, fines and
 * warnings. Each test first calls BodyTestSetup.StartOnRocks, which resets the static game state,
 * so the tests depend on running one at a time. Press sets keys on the shared Input, runs one
 * Process and clears the keys. A few tests call Process directly, either to keep a key held or to
 * let time pass between frames. Two tests stand apart: one draws a line with Graphics2D and one
 * fits an add-on through CargoBayProcessor.
 */
using System;
using System.Threading;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class BodyTests
    {
        private const int X = BodyTestSetup.SHIP_X;
        private const int Z = BodyTestSetup.SHIP_Z;

        /// <summary>
        /// The same Input object is handed to BodyProcessor, so the keys set here are what its next
        /// Process sees.
        /// </summary>
        private readonly Input input = new Input();
        private readonly BodyProcessor body;

        public BodyTests()
        {
            body = new BodyProcessor(input, TestGame.Beeper());
        }

        /// <summary>
        /// Runs one frame with the given keys down; the Reset keeps a key from staying pressed into
        /// the next call.
        /// </summary>
        private void Press(Action<Input> key)
        {
            key(input);
            body.Process();
            input.Reset();
        }

        /// <summary>
        /// Opens the build menu with U, steps the choice down with Ctrl+Down until the chosen
        /// template builds the wanted tile, then confirms with Space. The loop stops after as many
        /// steps as the menu has entries, so a tile missing from the menu cannot hang the test;
        /// whatever choice was reached is then built instead.
        /// </summary>
        private void BuildFromMenu(byte tile)
        {
            Press(keys => keys.uKey = true);
            for (int i = 0; i < Constant.BUILD_MENU.Length && Constant.BUILD_MENU[GameState.buildChoice].tile != tile; i++)
            {
                Press(keys => keys.ctrlDownKey = true);
            }
            Press(keys => keys.spaceKey = true);
        }

        [Fact]
        public void BuildingAMineOverOreTakesWhatItCostsAndPlacesIt()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            // Ore under the ship is what lets the mine go down; the next test shows that bare rock
            // is refused.
            rocks.SetGroundRaw(X, Z, Constant.TILE_POTANIUM_ORE);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_IRD_BAR, 3);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_STIFF_FIBRES, 1);

            BuildFromMenu(Constant.TILE_MINE);

            Assert.Equal(Constant.TILE_MINE, rocks.GetAir(X, Z));
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_IRD_BAR));
            Assert.Equal(0, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_STIFF_FIBRES));
            // Plating starts at 25, as the plan test shows, so 23 means the mine took 2 plating
            // along with every bar and fibre given.
            Assert.Equal(23, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_PLATING));
        }

        [Fact]
        public void AMineOverBareRockIsRefusedAndCostsNothing()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            InventoryUtil.Give(GameState.inventory, Constant.TILE_IRD_BAR, 3);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_STIFF_FIBRES, 1);

            BuildFromMenu(Constant.TILE_MINE);

            // With only bare rock under the ship, the air stays empty and the bars are untouched.
            Assert.Equal(0, rocks.GetAir(X, Z));
            Assert.Equal(3, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_IRD_BAR));
            Assert.Equal(ProgramState.language.GetText("buildWarningNotClear"), ProgramState.warning);
        }

        [Fact]
        public void TheStartingCargoBuildsTheColonyTheStoryAsksFor()
        {
            BodyTestSetup.StartOnRocks();
            InventoryUtil.Give(GameState.inventory, Constant.TILE_CRAYONS, 4);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_IRD_BAR, 3);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_STIFF_FIBRES, 1);
            InventoryUtil.Give(GameState.inventory, 128, 1);
            // A mine, a dwelling, a sunlight absorber, a refinery, 3 yards and 10 each of road and conduit
            byte[] colony = { 105, 103, 110, 107, 109, 109, 109, 192, 192, 192, 192, 192, 192, 192, 192, 192, 192,
                196, 196, 196, 196, 196, 196, 196, 196, 196, 196 };

            // Each template's costs are taken before the next one is checked, so the cargo must
            // cover the whole colony together, not each building alone. The failure message names
            // the building and the resource that ran short.
            foreach (byte tile in colony)
            {
                BuildTemplate template = Array.Find(Constant.BUILD_MENU, t => t.tile == tile);
                for (int i = 0; i < template.resources.GetLength(0); i++)
                {
                    byte resource = template.resources[i, 0];
                    Assert.True(InventoryUtil.GetAmount(GameState.inventory, resource) >= template.resources[i, 1],
                        ProgramState.language.GetTileName(tile) + " lacks " + ProgramState.language.GetTileName(resource));
                    InventoryUtil.Take(GameState.inventory, resource, template.resources[i, 1]);
                }
            }
        }

        [Fact]
        public void APlanIsLaidForNothing()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();

            Press(keys => keys.pKey = true);

            // Laying plan tile 239 leaves plating at its starting 25, so a plan costs nothing.
            Assert.Equal(239, rocks.GetAir(X, Z));
            Assert.Equal(25, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_PLATING));
        }

        [Fact]
        public void ASeedPlacedFromTheBuildMenuIsDeconstructedBackIntoTheCargo()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();

            BuildFromMenu(114);
            Assert.Equal(114, rocks.GetAir(X, Z));
            // The seed is placed from the cargo, so the count drops from 5 to 4, and
            // deconstructing it brings the count back to 5.
            Assert.Equal(4, InventoryUtil.GetAmount(GameState.inventory, 114));

            Press(keys => keys.tKey = true);
            Assert.Equal(0, rocks.GetAir(X, Z));
            Assert.Equal(5, InventoryUtil.GetAmount(GameState.inventory, 114));
        }

        [Fact]
        public void NothingIsDeconstructedWhileTheTelepopperIsDamaged()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            rocks.SetAirRaw(X, Z, 114);
            // A true entry in shipComponents marks the part as damaged here, which blocks T and
            // leaves the seed in place.
            GameState.shipComponents[Constant.COMPONENT_TELEPOP] = true;

            Press(keys => keys.tKey = true);

            Assert.Equal(114, rocks.GetAir(X, Z));
            Assert.Equal(ProgramState.language.GetText("damagedUseTelepopper"), ProgramState.warning);
        }

        [Fact]
        public void DeconstructingAHiveIsFinedAndMakesTheNews()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            rocks.SetAirRaw(X, Z, 205);

            Press(keys => keys.tKey = true);

            // The fine is 1000, and the headline is the event text followed by the entity's name.
            Assert.Equal(1000, GameState.fine);
            Assert.Equal(ProgramState.language.GetText("eventHiveDestroyCatto") + rocks.name, GameState.headline);
        }

        [Fact]
        public void DamagingASpaceStationSendsItsWarningWhenNoTransmissionIsShown()
        {
            BodyTestSetup.StartOnRocks();
            Entity station = new Entity("Space Dock 1", 7, 0, 200, 1);
            station.SetGroundRaw(16, 8, 104);
            // The station takes the rocks' place as entity 1, which inEntity still points at, so T
            // acts on the station.
            GameState.systems[0].entities[1] = station;

            Press(keys => keys.tKey = true);

            Assert.Equal(250, GameState.fine);
            // Besides the 250 fine, the damage warning becomes the current transmission because
            // none was showing before.
            Assert.Equal(ProgramState.language.GetText("spaceStationDamage"), GameUtil.GetCurrentTransmission().text);
        }

        [Fact]
        public void AnAddOnIsFittedAtAShipyardAndKeptInTheCargoWhenAlreadyFitted()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            GameUtil.GiveStartCrew();
            GameState.location = Constant.LOCATION_BODY;
            rocks.SetAirRaw(X + 1, Z, Constant.TILE_AIR_SHIPYARD);
            InventoryUtil.Give(GameState.inventory, Constant.TILE_CARGO_EXTERIOR_MANIPULATOR, 2);
            // Walks the cargo rows until the row holding the manipulator is the chosen one.
            for (GameState.cargoChoice = 0; GameState.inventory[GameState.cargoChoice, 0] != Constant.TILE_CARGO_EXTERIOR_MANIPULATOR; GameState.cargoChoice++) { }
            CargoBayProcessor cargo = new CargoBayProcessor(input, TestGame.Beeper());

            // The key is set once and never reset, so the second Process below sees F still
            // pressed and tries to fit the add-on again.
            input.fKey = true;
            cargo.Process();
            Assert.True(AttributeUtil.Contains(GameState.addons, Constant.TILE_INTERIOR_ADDON_EXTERIOR_MANIPULATOR));
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_CARGO_EXTERIOR_MANIPULATOR));

            cargo.Process();
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_CARGO_EXTERIOR_MANIPULATOR));
            Assert.Equal(ProgramState.language.GetText("alreadyInstalled"), ProgramState.warning);
        }

        [Fact]
        public void ActiveTilesFillAFreedSlotAndThenTheEnd()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            rocks.SetAirRaw(X, Z, 110);
            // A first pass with a sunlight absorber on the ship tile and cosmosTick at 0 puts it
            // in the active tiles; it is then removed and slot 0 is cleared.
            GameState.cosmosTick = 0;
            body.Process();
            // the tile is gone, and the game's pass over the active tiles frees its slot
            rocks.SetAirRaw(X, Z, 0);
            TileUtil.ClearActiveTile(0);
            rocks.SetAirRaw(X + 1, Z, 110);
            rocks.SetAirRaw(X + 2, Z, 110);

            // The pause separates the two passes in time before the two new absorbers are looked
            // for.
            Thread.Sleep(60);
            body.Process();

            // Both are found even though slot 0 was freed ahead of them, so the gap left by the
            // cleared slot loses neither tile.
            Assert.True(GameUtil.TileIsInActiveTiles(0, 1, X + 1, Z));
            Assert.True(GameUtil.TileIsInActiveTiles(0, 1, X + 2, Z));
        }

        [Fact]
        public void MiningTheGroundGivesOneOfItsOre()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            rocks.SetGroundRaw(X, Z, Constant.TILE_IRD_ORE);

            Press(keys => keys.mKey = true);
            // Mining runs over later frames: up to 40 rounds of about 101 ms each, roughly four
            // seconds, until mineTick falls back to 0.
            for (int i = 0; i < 40 && GameState.mineTick > 0; i++)
            {
                Thread.Sleep(101);
                body.Process();
            }

            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_IRD_ORE));
        }

        [Fact]
        public void CollectingFromAYardTakesTheResourceFromEveryYardJoinedToIt()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            // Yards with potanium go on X to X+4 except X+3, so X+4 is cut off from the rest by a
            // gap.
            for (int x = X; x <= X + 4; x++)
            {
                if (x != X + 3)
                {
                    rocks.SetGroundRaw(x, Z, Constant.TILE_GROUND_YARD);
                    rocks.SetAirRaw(x, Z, Constant.TILE_POTANIUM_ORE);
                }
            }
            // X+1 is still a yard but holds IRD ore, so it keeps that ore while still linking X to
            // X+2.
            rocks.SetAirRaw(X + 1, Z, Constant.TILE_IRD_ORE);

            Press(keys => keys.lKey = true);

            Assert.Equal(12, InventoryUtil.GetAmount(GameState.inventory, Constant.TILE_POTANIUM_ORE));
            Assert.Equal(Constant.TILE_IRD_ORE, rocks.GetAir(X + 1, Z));
            // The IRD ore stays, and the yard past the gap keeps its potanium.
            Assert.Equal(Constant.TILE_POTANIUM_ORE, rocks.GetAir(X + 4, Z));
        }

        [Fact]
        public void ASteepLineRisingToTheRightIsDrawnInEveryRow()
        {
            TestGame.Start();
            Graphics2D.ClearScreenBuffer();

            Graphics2D.DrawDiagonalLine(15, 10, 20, 12, 10);

            for (int y = 10; y < 20; y++)
            {
                // Each row from 10 to 19 must hold a full block in one of columns 10 to 12, so no
                // row of the steep line is skipped.
                Assert.Contains(new[] { 10, 11, 12 }, x => Graphics2D.screen[x, y].Character == '█');
            }
        }

        [Fact]
        public void BuildingTheLastPieceOfAnEnergyFunnelRaisesIt()
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            // The 5 by 5 pattern starts two tiles up and left of the ship, so its empty middle is
            // the ship tile where the last piece is built.
            SuperStructureTests.Lay(rocks, X - 2, Z - 2, "≡≡≡≡≡", "≡┼┼♦≡", "≡┼ ┼≡", "≡┼┼┼≡", "≡≡≡≡≡");
            InventoryUtil.Give(GameState.inventory, 130, 4);
            InventoryUtil.Give(GameState.inventory, 131, 2);

            BuildFromMenu(111);

            // The finished funnel shows 216 at the middle and 218 at the corner, and the ground
            // beside the middle reads 98, the bare rock the setup laid.
            Assert.Equal(216, rocks.GetAir(X, Z));
            Assert.Equal(218, rocks.GetAir(X - 2, Z - 2));
            Assert.Equal(98, rocks.GetGround(X - 1, Z));
        }
    }
}
