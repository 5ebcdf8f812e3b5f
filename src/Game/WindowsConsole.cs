using System;

namespace Game
{
    /// <summary>
    /// Draws the screen buffer in the Windows console through the .NET console colours, whose order the palette follows
    /// </summary>
    static class WindowsConsole
    {
        public static void RenderScreen(ColouredChar[,] screen)
        {
            int width = screen.GetLength(0);
            int height = screen.GetLength(1);
            Console.SetCursorPosition(0, 0);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // the last cell of the screen is left out, as writing it would scroll the window
                    if (x == width - 1 && y == height - 1)
                    {
                        break;
                    }
                    ColouredChar c = screen[x, y];
                    Console.ForegroundColor = ConsoleColour(c.FrontColour);
                    Console.BackgroundColor = ConsoleColour(c.BackColour);
                    Console.Write(c.Character == '\0' ? ' ' : c.Character);
                }
            }
        }

        private static ConsoleColor ConsoleColour(short colour)
        {
            return colour >= 0 && colour < 16 ? (ConsoleColor)colour : ConsoleColor.Black;
        }
    }
}
