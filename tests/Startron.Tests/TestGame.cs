using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Game;
using Xunit;

namespace Startron.Tests
{
    /// <summary>
    /// Sets the program up as its start does, on a screen of 160×60, with its files in a fresh folder that sees the checkout's res/
    /// </summary>
    static class TestGame
    {
        public static readonly string Root = FindRoot();

        /// <summary>
        /// This walks up from the test binaries to the folder holding Startron.csproj; if none is
        /// found, Parent becomes null and the loop throws.
        /// </summary>
        private static string FindRoot()
        {
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(directory.FullName, "Startron.csproj")))
            {
                directory = directory.Parent;
            }
            return directory.FullName;
        }

        public static void Start()
        {
            // Each start gets a folder of its own, so config and language files written by one
            // test are never read by another.
            string folder = Path.Combine(Path.GetTempPath(), "startron-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // res/ is linked rather than copied, so the game reads the checkout's own resources.
            Directory.CreateSymbolicLink(Path.Combine(folder, "res"), Path.Combine(Root, "res"));
            // The path ends in a slash because callers add file names to it directly.
            ProgramState.resourcePath = folder + "/";
            ProgramState.screenWidth = 160;
            ProgramState.screenHeight = 60;
            // The language lists are emptied so LoadLanguages only sees the files a test writes.
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            // This is set after ResetSettings so the reset does not overwrite it.
            ProgramState.beeperOn = false;
            ProgramState.savingTick = 0;
            ProgramState.menuMode = Constant.MENU_MAIN;
            GameState.doggos = false;
            GameState.captainsLogOpen = ProgramState.typing = false;
            GameState.captainsLogLine = 0;
            ProgramState.menuButtonPosition = ProgramState.screenHeight;
            // The renderer and screen are only built once per process, the first time wallTextures
            // is still null.
            if (Resource.wallTextures == null)
            {
                new Renderer();
                Graphics2D.CreateScreen();
            }
        }

        // A new game in a home system of the home planet and a station whose dock is where the ship lands, with the ship's interior set up
        public static void StartInShip()
        {
            Start();
            Game.System home = new Game.System("Cattus", 9, 0, 0, 0);
            home.entities = new Entity[] { new Entity("Cattus Prime", 3, 0, 0, 0), new Entity("Space Dock 1", 7, 0, 10, 90) };
            home.entities[1].SetGround(16, 8, 104);
            GameState.systems = new Game.System[] { home };
            GameUtil.ResetPlayer();
            GameState.transitionCinematics = false;
            ProgramState.keyLock = false;
            ProgramState.typing = false;
            InteriorUtil.SetUp3DInterior();
            GameUtil.SetRoom(GameState.room);
        }

        // Holds a key down for one frame, which locks the keys for the frame after it, as the program's loop does
        public static void Press(Action process, Input input, string key)
        {
            // The key is named by an Input field; a misspelt name makes GetField return null, and
            // SetValue then throws.
            typeof(Input).GetField(key).SetValue(input, true);
            process();
            typeof(Input).GetField(key).SetValue(input, false);
            ProgramState.keyLock = true;
            process();
            // The lock is released again so the next press is taken.
            ProgramState.keyLock = false;
        }

        // Runs frames until the game gets where it should, for ten seconds at most
        public static void RunUntil(Action process, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                process();
                // The lock is cleared every frame, so a lock set by the game never blocks the
                // frame after it.
                ProgramState.keyLock = false;
                Thread.Sleep(1);
            }
            // If ten seconds pass without reaching the state, this assert fails the test.
            Assert.True(done());
        }

        public static Beeper Beeper()
        {
            // The beeper is made silent for every processor built in tests.
            return new Beeper { on = false };
        }
    }
}
