// Stand-in for the Unity host's console. Startron can run inside a Unity application, which draws the screen buffer itself
// and calls Processor.ProcessFromUnity each frame. Unity is not rebuilt here: this only keeps the last frame it was handed
// and records that the game asked to quit.
namespace Game
{
    static class UnityConsole
    {
        public static ColouredChar[,] lastScreen;
        public static bool quit;

        public static void RenderScreen(ColouredChar[,] screen)
        {
            lastScreen = screen;
        }

        public static void Quit()
        {
            quit = true;
        }
    }
}
