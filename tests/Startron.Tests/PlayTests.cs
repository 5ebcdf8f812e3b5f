/*
 * Plays the whole program end to end through Player, which feeds keys to Processor and steps it
 * one frame at a time. The constructor calls TestGame.Start so each test begins afresh. Tests move
 * from the splash and menu through generating, listing, deleting and saving cosmoses, options and
 * quitting. They also cover music, the captain's log, the surface, system and cosmos views, and a
 * cutscene. Generation and saving run as background tasks, so waits go through FramesUntil with
 * the Unfinished check. ScreenText turns the screen buffer into a string so drawn words can be
 * searched for.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class PlayTests
    {
        public PlayTests()
        {
            TestGame.Start();
        }

        private static string ScreenText()
        {
            // Cells are copied row after row at index y * width + x, so on an 80-wide screen, cell
            // 3, 2 lands at 163. Rows join with no separator, so a match can run across the end of
            // one row into the next.
            char[] text = new char[ProgramState.screenWidth * ProgramState.screenHeight];
            for (int y = 0; y < ProgramState.screenHeight; y++)
            {
                for (int x = 0; x < ProgramState.screenWidth; x++)
                {
                    text[y * ProgramState.screenWidth + x] = Graphics2D.screen[x, y].Character;
                }
            }
            return new string(text);
        }

        // From the menu: generate a cosmos as doggos, wait for it to be saved, and play it
        private static Player PlayNewCosmos()
        {
            // The first g opens generation and d picks doggos. After the wait for savingTick, the
            // second g starts generating. The wait then covers both the readout and the generation
            // and save tasks, and the two p presses open the list and play the new cosmos.
            Player player = new Player(Constant.MODE_MENU);
            player.Press('g');
            player.Press('d');
            player.FramesUntil(() => ProgramState.savingTick <= 0);
            player.Press('g');
            player.FramesUntil(() => GameState.cosmosReadout != null && !Unfinished(WriteUtil.generationThread) && !Unfinished(WriteUtil.saveThread));
            player.Press('p');
            player.Press('p');
            return player;
        }

        // Queued or running; a task the menu made afresh after the last one ended is not started yet
        private static bool Unfinished(Task task)
        {
            // A task in the Created state counts as finished, so a task the menu has made but not
            // started does not hold up the wait.
            return task.Status == TaskStatus.WaitingForActivation || task.Status == TaskStatus.WaitingToRun || task.Status == TaskStatus.Running;
        }

        [Fact]
        public void TheGameStartsWithTheSplashThenTheIntroThenTheMenu()
        {
            Player player = new Player(Constant.MODE_SPLASH);
            player.Press('x');
            Assert.Equal(Constant.MODE_INTRO, ProgramState.mode);
            player.Press('x');
            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);

            // The menu buttons slide into place as menuButtonPosition falls. The screen is drawn
            // only once they reach four rows above the bottom.
            player.FramesUntil(() => ProgramState.menuButtonPosition <= ProgramState.screenHeight - 4);
            Graphics2D.ClearScreenBuffer();
            new MenuRenderer().Draw();
            Assert.Contains("Play", ScreenText());
            Assert.Contains("Quit", ScreenText());
        }

        [Fact]
        public void ACosmosGeneratedFromTheMenuIsListedAndPlayed()
        {
            PlayNewCosmos();

            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.True(GameState.doggos);
            Assert.Equal("Doggus Prime", GameUtil.GetCurrentEntity().name);
            Assert.Equal(Constant.LOCATION_BODY, GameState.location);
        }

        [Fact]
        public void ACosmosIsDeletedFromTheList()
        {
            // CreateDirectory returns the sav folder whether or not it already exists. The
            // one-line file is enough to be listed under the name Old.
            File.WriteAllText(Directory.CreateDirectory(ProgramState.resourcePath + "sav").FullName + "/Old.cms", "version:v0.101\n");
            Player player = new Player(Constant.MODE_MENU);
            player.Press('p');
            Assert.Equal("Old", GameState.cosmosInfos.Single().PrettyName);

            // The t then s presses delete the listed cosmos. The list must then be empty and the
            // menu back in MENU_SAVE.
            player.Press('t');
            player.Press('s');

            Assert.Empty(GameState.cosmosInfos);
            Assert.Equal(Constant.MENU_SAVE, ProgramState.menuMode);
        }

        [Fact]
        public void AnOptionChangedInTheMenuIsWrittenToTheConfigAndQuitStopsTheGame()
        {
            Player player = new Player(Constant.MODE_MENU);
            player.Press('o');
            // Down moves to the second option and Left changes it. The q press leaves the options
            // but stays in the menu, and the config file must then hold that line.
            player.Press(ConsoleKey.DownArrow);
            player.Press(ConsoleKey.LeftArrow);
            player.Press('q');

            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
            Assert.Contains("autosave:10000", File.ReadAllLines(ProgramState.resourcePath + "startron.cfg"));
            // A c press opens the credits and another closes them. Only then does q stop the whole
            // program.
            player.Press('c');
            Assert.Equal(Constant.MENU_CREDITS, ProgramState.menuMode);
            player.Press('c');
            player.Press('q');
            Assert.Equal(Constant.MODE_STOP, ProgramState.mode);
        }

        [Fact]
        public void QuitWhileACosmosIsGeneratedLetsItBeGeneratedAndSaved()
        {
            Player player = new Player(Constant.MODE_MENU);
            player.Press('g');
            player.FramesUntil(() => ProgramState.savingTick <= 0);
            player.Press('g');
            // The q press comes right after generation starts. The test then checks that
            // generation still finishes and writes the save.
            player.Press('q');

            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
            player.FramesUntil(() => GameState.cosmosReadout != null && !Unfinished(WriteUtil.generationThread) && !Unfinished(WriteUtil.saveThread));
            Assert.True(File.Exists(ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms"));
        }

        [Fact]
        public void InGrogothItsTrackStartsAgainWhenItEnds()
        {
            // isWindows is forced on so the Processor builds its music players. It is switched
            // back off in finally, because ProgramState is static and shared by later tests.
            ProgramState.isWindows = true;
            try
            {
                Processor processor = new Processor(new Input(), TestGame.Beeper());
                // The music array and ProcessMusic are not public, so reflection reaches them.
                WMPLib.WindowsMediaPlayer[] music = (WMPLib.WindowsMediaPlayer[])typeof(Processor).GetField("music", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(processor);
                GameState.systems = new[] { new Game.System("Grogoth", 1, 0, 0, 0) };
                GameState.inSystem = 0;
                ProgramState.musicMode = ProgramState.lastMusicMode = 2;
                // track 3 has played to its end
                ProgramState.musicTrack = ProgramState.lastMusicTrack = 3;

                for (int i = 0; i < 2; i++)
                {
                    typeof(Processor).GetMethod("ProcessMusic", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(processor, null);
                }

                Assert.Equal(WMPLib.WMPPlayState.wmppsPlaying, music[3].playState);
            }
            finally
            {
                ProgramState.isWindows = false;
            }
        }

        [Fact]
        public void EscapeSavesAndReturnsToTheMenuAndF5SavesAndPlaysOn()
        {
            Player player = PlayNewCosmos();
            // The save is deleted first, so the file existing afterwards proves F5 wrote it.
            File.Delete(ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms");

            player.Press(ConsoleKey.F5);
            player.FramesUntil(() => ProgramState.mode != Constant.MODE_SAVING);
            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.True(File.Exists(ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms"));

            player.Press(ConsoleKey.Escape);
            player.FramesUntil(() => ProgramState.mode != Constant.MODE_SAVING);
            Assert.Equal(Constant.MODE_MENU, ProgramState.mode);
        }

        [Fact]
        public void TheCaptainsLogTakesTypedTextAndCommands()
        {
            Player player = PlayNewCosmos();

            // The back-quote key both opens and closes the log.
            player.Press(ConsoleKey.Oem3, '`');
            Assert.True(ProgramState.typing);
            player.Type("Quiet day, q");
            player.Press(ConsoleKey.Backspace);
            player.Press(ConsoleKey.Enter);
            player.Type("/give 138 3");
            player.Press(ConsoleKey.Oem3, '`');

            Assert.False(ProgramState.typing);
            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.Equal("Quiet day, ", GameState.captainsLog[0]);
            Assert.Equal(3, InventoryUtil.GetAmount(GameState.inventory, 138));
            Assert.Equal("", GameState.captainsLog[1]);
        }

        [Fact]
        public void EscapeWithTheLogOpenLeavesTheMenuItsKeysAndTheLogLoadsBackAsTyped()
        {
            Player player = PlayNewCosmos();
            // Item 98 is given before saving, to check that it comes back after the save is
            // loaded.
            InventoryUtil.Give(GameState.inventory, 98, 1); // saved in the shorthand "`2", then obfuscated

            player.Press(ConsoleKey.Oem3, '`');
            player.Type("Day 2: landed here");
            player.Press(ConsoleKey.Enter);
            player.Type("Charlie (perhaps)");
            player.Press(ConsoleKey.Enter);
            // Escape is pressed while the log is still open. It must still save and return to the
            // menu, where p twice loads the cosmos again.
            player.Press(ConsoleKey.Escape);
            player.FramesUntil(() => ProgramState.mode != Constant.MODE_SAVING);
            player.Press('p');
            player.Press('p');

            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.True(GameState.playerDataObfuscated);
            Assert.Equal(new[] { "Day 2: landed here", "Charlie (perhaps)", "" }, GameState.captainsLog.Take(3));
            Assert.Equal(1, InventoryUtil.GetAmount(GameState.inventory, 98));
            // After loading, a q press is taken as typed text and not as a quit key, so the mode
            // stays on the game.
            player.Type("q");
            Assert.Equal(Constant.MODE_GAME, ProgramState.mode);
            Assert.Equal("q", ProgramState.typedString);
        }

        [Fact]
        public void TheSurfaceSystemAndCosmosViewsAnswerTheirKeys()
        {
            Player player = PlayNewCosmos();
            int bodyX = GameState.bodyPosX;
            // The left arrow moves the surface position one place toward lower x.
            player.Press(ConsoleKey.LeftArrow);
            Assert.Equal(bodyX - 1, GameState.bodyPosX);

            player.Press('o');
            // Each view change waits for both the new location and transitionStage 0, so the next
            // key lands on a finished view.
            player.FramesUntil(() => GameState.location == 1 && ProgramState.transitionStage == 0);
            player.Press(ConsoleKey.DownArrow);
            Assert.Equal(1, GameState.targetEntity);
            player.Press('g');
            player.FramesUntil(() => GameState.bodyAvailable);
            player.Press('i');
            player.FramesUntil(() => GameState.location == 2 && ProgramState.transitionStage == 0);
            Assert.Equal("Space Dock 1", GameUtil.GetCurrentEntity().name);

            GameState.cosmosClock = 9;
            // The wait goes on until at least one transmission has arrived.
            player.FramesUntil(() => GameState.transmissions.Count > 0);
            player.Press('o');
            player.FramesUntil(() => GameState.location == 1 && ProgramState.transitionStage == 0);
            player.Press('o');
            player.FramesUntil(() => GameState.location == 0 && ProgramState.transitionStage == 0 && GameState.systemAvailable);
            Game.System home = GameState.systems[0];
            // Takes the first link out of the home system in north, south, east, west order, where
            // -1 means no link, and presses the arrow for that direction.
            int next = new[] { home.n, home.s, home.e, home.w }.First(link => link > -1);
            player.Press(next == home.n ? ConsoleKey.UpArrow : next == home.s ? ConsoleKey.DownArrow : next == home.e ? ConsoleKey.RightArrow : ConsoleKey.LeftArrow);
            Assert.Equal(next, GameState.inSystem);
            Assert.Equal(4, GameState.petroop);
            player.FramesUntil(() => GameState.systemAvailable);
            player.Press('i');
            player.FramesUntil(() => GameState.location == 1 && ProgramState.transitionStage == 0);
            Assert.Equal(next, GameState.inSystem);
        }

        [Fact]
        public void ASelfDestructPlaysItsCutsceneAndReturnsToTheMenu()
        {
            Player player = PlayNewCosmos();
            GameState.destructionSystemOn = true;
            // With the countdown at 1, the self-destruct fires within a few frames and switches to
            // cutscene 0.
            GameState.destructionCountdown = 1;

            player.FramesUntil(() => ProgramState.mode == Constant.MODE_CUTSCENE);
            Assert.Equal(0, GameState.cutsceneIndex);
            player.FramesUntil(() => GameState.cutsceneSlide == 1);
            Graphics2D.ClearScreenBuffer();
            new CutsceneRenderer().Draw();
            // The cutscene is drawn at slide 1 to read its text. The run then waits for the return
            // to the menu and its warning.
            Assert.Contains("POW", ScreenText());
            player.FramesUntil(() => ProgramState.mode == Constant.MODE_MENU);
            Assert.Equal("You have been given a new ship - don't blow it up this time", ProgramState.warning);
        }
    }
}
