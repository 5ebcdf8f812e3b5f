using System;
using System.IO;
using Game;

namespace Startron.Tests
{
    /// <summary>
    /// Sets the program up as its start does, on a screen of 160×60, with its files in a fresh folder that sees the checkout's res/
    /// </summary>
    static class TestGame
    {
        public static readonly string Root = FindRoot();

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
            string folder = Path.Combine(Path.GetTempPath(), "startron-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Directory.CreateSymbolicLink(Path.Combine(folder, "res"), Path.Combine(Root, "res"));
            ProgramState.resourcePath = folder + "/";
            ProgramState.screenWidth = 160;
            ProgramState.screenHeight = 60;
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            ProgramState.beeperOn = false;
            ProgramState.savingTick = 0;
            ProgramState.menuMode = Constant.MENU_MAIN;
            ProgramState.menuButtonPosition = ProgramState.screenHeight;
            if (Resource.wallTextures == null)
            {
                new Renderer();
                Graphics2D.CreateScreen();
            }
        }

        public static Beeper Beeper()
        {
            return new Beeper { on = false };
        }
    }
}
