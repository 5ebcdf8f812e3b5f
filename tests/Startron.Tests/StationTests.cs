/*
 * Walks through the station rooms reached from the docked ship, with one InteriorProcessor per
 * test driving the frames. The constructor starts a new game in the ship, and EnterRoom docks at
 * Space Dock 1 and opens a room. Each test then presses keys one frame at a time and checks the
 * room, the chits moved, the card game or the arcade game.
 */
using System;
using Game;
using Game.RockBlaster;
using Game.Spacejack;
using Xunit;

namespace Startron.Tests
{
    public class StationTests
    {
        readonly Input input = new Input();
        readonly InteriorProcessor interior;

        public StationTests()
        {
            TestGame.StartInShip();
            interior = new InteriorProcessor(input, TestGame.Beeper());
        }

        /// <summary>
        /// Each call is one frame with the key held and one frame with the keys locked, so it
        /// counts as exactly one press.
        /// </summary>
        void Press(string key)
        {
            TestGame.Press(interior.Process, input, key);
        }

        // Docked at Space Dock 1, a room key pressed twice skips the walk and goes in
        void EnterRoom(string key, byte room)
        {
            // Entity 1 is Space Dock 1 in the system that StartInShip builds. One kKey frame of a
            // BodyProcessor docks the ship there.
            GameState.inEntity = 1;
            TestGame.Press(new BodyProcessor(input, TestGame.Beeper()).Process, input, "kKey");
            Press(key);
            Press(key);
            Assert.Equal(room, GameState.room);
            // the view catches up with the player before anything else happens in the room
            TestGame.RunUntil(interior.Process, () => GameState.camera3dX == GameState.player3dX * 8 && GameState.camera3dZ == GameState.player3dZ * 8
                && GameState.camera3dAngleY == ProgramUtil.WrapValue(GameState.player3dDirection * 45));
            System.Threading.Thread.Sleep(60);
            interior.Process();
        }

        [Theory]
        [InlineData("pKey", 3)]
        [InlineData("yKey", 6)]
        [InlineData("spaceKey", 1)]
        [InlineData("kKey", 10)]
        public void ADockedStationsRoomsOpenAndLeaveToTheCorridor(string key, byte room)
        {
            EnterRoom(key, room);
            // lKey leaves each of these rooms for room 5, the corridor.
            Press("lKey");
            Assert.Equal(5, GameState.room);
        }

        [Fact]
        public void TheBankMovesChitsByTheChosenAmount()
        {
            EnterRoom("kKey", 10);
            // Starting from 5000 chits, the first deposit moves 1 chit. Two iKey presses make the
            // next deposit move 100, giving 4899 and 101, and after two wKey presses the balances
            // are back to 4999 and 1.
            Press("dKey");
            Assert.Equal((4999, 1), (GameState.chits, GameState.bankChits));
            Press("iKey");
            Press("iKey");
            Press("dKey");
            Assert.Equal((4899, 101), (GameState.chits, GameState.bankChits));
            Press("wKey");
            Press("wKey");
            Assert.Equal((4999, 1), (GameState.chits, GameState.bankChits));
        }

        [Fact]
        public void AFineIsPaidFromTheWalletThenTheBank()
        {
            // The 300 fine takes all 100 wallet chits and the other 200 from the bank's 500,
            // leaving 300 in the bank. Paying also returns to the corridor.
            GameState.fine = 300;
            GameState.chits = 100;
            GameState.bankChits = 500;
            EnterRoom("iKey", 12);
            Press("pKey");
            Assert.Equal((0, 0, 300), (GameState.fine, GameState.chits, GameState.bankChits));
            Assert.Equal(5, GameState.room);
        }

        [Fact]
        public void AHandOfSpacejackIsDealtPlayedAndBet()
        {
            EnterRoom("spaceKey", 1);
            Press("pKey");
            Assert.Equal(9, GameState.room);
            Press("dKey");
            // Dealing runs over several frames, so frames run until mode 2, when the player's
            // bottom hand ends at card 2. hKey then adds a third card.
            TestGame.RunUntil(interior.Process, () => SpacejackGameState.mode == 2);
            Assert.Equal(2, SpacejackGameState.playerBottomLastCard);
            Press("hKey");
            Assert.Equal(3, SpacejackGameState.playerBottomLastCard);
            Press("bKey");
            // Frames run until mode 4 with playerBetting at 0 and no halt. The pKey press after
            // that must move playerBottomBet from the chits into the pot.
            TestGame.RunUntil(interior.Process, () => SpacejackGameState.mode == 4 && SpacejackGameState.playerBetting == 0 && !SpacejackGameState.halt);
            int chits = GameState.chits;
            int pot = SpacejackGameState.pot;
            Press("pKey");
            Assert.Equal(chits - SpacejackGameState.playerBottomBet, GameState.chits);
            Assert.Equal(pot + SpacejackGameState.playerBottomBet, SpacejackGameState.pot);
        }

        [Fact]
        public void RockBlasterStartsMovesFiresAndEndsOnARockKeepingTheBestScore()
        {
            EnterRoom("spaceKey", 1);
            GameState.inEntity = 3;
            Press("aKey");
            Assert.Equal(7, GameState.room);
            Press("spaceKey");
            Assert.True(RockBlasterGameState.alive);
            int x = RockBlasterGameState.shipX;
            Press("leftKey");
            Assert.Equal(x - 1, RockBlasterGameState.shipX);

            // A rock is placed in the ship's row, six columns to its left. The wait of
            // BULLET_DELAY before spaceKey lets the shot fire.
            RockBlasterGameState.rocks[0] = new Rock(RockBlasterGameState.shipX - 6, RockBlasterGameState.shipY, 0, 0, 1);
            System.Threading.Thread.Sleep(RockBlasterConstant.BULLET_DELAY);
            Press("spaceKey");
            TestGame.RunUntil(interior.Process, () => RockBlasterGameState.points > 0);
            // Clearing the high score after the first hit means the only score that can be stored
            // is the one small rock's points. The rock laid on the ship then ends the run.
            GameState.rockBlasterHighScore = 0;
            RockBlasterGameState.rocks[1] = new Rock(RockBlasterGameState.shipX, RockBlasterGameState.shipY, 0, 0, 1);
            TestGame.RunUntil(interior.Process, () => !RockBlasterGameState.alive);
            Assert.Equal(RockBlasterConstant.ROCK_BLASTER_SMALL_ROCK_POINTS, GameState.rockBlasterHighScore);
        }
    }
}
