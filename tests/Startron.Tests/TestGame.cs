using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Game;
using Xunit;

namespace Startron.Tests
{
    // Sets the program up as Program.Main and the Renderer do, starts a new game, and runs processors frame by frame
    static class TestGame
    {
        public static void Start()
        {
            ProgramState.screenWidth = 120;
            ProgramState.screenHeight = 60;
            ProgramState.midScreenX = 60;
            ProgramState.midScreenY = 30;
            ProgramState.doubleScreenX = 240;
            ProgramState.doubleScreenY = 120;
            ProgramState.language = new DefaultLanguage();
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Startron.csproj")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            ProgramState.resourcePath = root + Path.DirectorySeparatorChar;
            if (Resource.wallTextures == null)
            {
                Resource.Load(); // it can only load once
            }
            Graphics2D.CreateScreen();

            // the home planet, and a station whose dock is where the ship lands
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
            typeof(Input).GetField(key).SetValue(input, true);
            process();
            typeof(Input).GetField(key).SetValue(input, false);
            ProgramState.keyLock = true;
            process();
            ProgramState.keyLock = false;
        }

        // Runs frames until the game gets where it should, for ten seconds at most
        public static void RunUntil(Action process, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                process();
                ProgramState.keyLock = false;
                Thread.Sleep(1);
            }
            Assert.True(done());
        }
    }
}
