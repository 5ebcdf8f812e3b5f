using System;
using System.Text;

namespace Game
{
    /// <summary>
    /// Draws the screen buffer in a terminal with ANSI colour codes. With the terminal refresh option on, every character is
    /// written each frame; with it off, only the characters that changed since the last frame.
    /// </summary>
    static class LinuxConsole
    {
        // The palette in console colour order, as ANSI foreground codes; backgrounds are 10 more
        private static readonly int[] ANSI_COLOURS = { 30, 34, 32, 36, 31, 35, 33, 37, 90, 94, 92, 96, 91, 95, 93, 97 };

        private static ColouredChar[,] lastScreen;

        public static void RenderScreen(ColouredChar[,] screen)
        {
            int width = screen.GetLength(0);
            int height = screen.GetLength(1);
            bool redrawAll = ProgramState.refreshLinuxTerminalOnDraw || lastScreen == null || lastScreen.GetLength(0) != width || lastScreen.GetLength(1) != height;
            if (lastScreen == null || lastScreen.GetLength(0) != width || lastScreen.GetLength(1) != height)
            {
                lastScreen = new ColouredChar[width, height];
            }
            StringBuilder output = new StringBuilder();
            int front = -1;
            int back = -1;
            bool cursorInPlace = false;
            for (int y = 0; y < height; y++)
            {
                cursorInPlace = false;
                for (int x = 0; x < width; x++)
                {
                    ColouredChar c = screen[x, y];
                    if (!redrawAll && c.Equals(lastScreen[x, y]))
                    {
                        cursorInPlace = false;
                        continue;
                    }
                    lastScreen[x, y] = c;
                    if (!cursorInPlace)
                    {
                        output.Append("\u001b[").Append(y + 1).Append(';').Append(x + 1).Append('H');
                        cursorInPlace = true;
                    }
                    int frontCode = AnsiColour(c.FrontColour);
                    int backCode = AnsiColour(c.BackColour) + 10;
                    if (frontCode != front || backCode != back)
                    {
                        output.Append("\u001b[").Append(frontCode).Append(';').Append(backCode).Append('m');
                        front = frontCode;
                        back = backCode;
                    }
                    output.Append(c.Character == '\0' ? ' ' : c.Character);
                }
            }
            output.Append("\u001b[0m");
            Console.Out.Write(output.ToString());
            Console.Out.Flush();
        }

        // Colours off the palette, such as transparent, show as black
        private static int AnsiColour(short colour)
        {
            return colour >= 0 && colour < 16 ? ANSI_COLOURS[colour] : ANSI_COLOURS[0];
        }
    }
}
