/*
 * Checks LinuxConsole.RenderScreen by capturing the escape sequences it writes to Console.Out.
 * With refreshLinuxTerminalOnDraw on, each render redraws every row. With it off, only cells
 * changed since the last render are written.
 */
using System;
using System.IO;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class TerminalTests
    {
        private static string Render(ColouredChar[,] screen)
        {
            // Console.Out is restored in finally, so a failing render leaves later output going to
            // the console rather than the StringWriter.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                LinuxConsole.RenderScreen(screen);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void TheTerminalRedrawsEverythingWithRefreshOnAndOnlyChangesWithItOff()
        {
            ColouredChar[,] screen = new ColouredChar[3, 2];
            foreach (int x in new[] { 0, 1, 2 })
            {
                screen[x, 0] = new ColouredChar { Character = 'a', FrontColour = 9, BackColour = 16 };
                screen[x, 1] = new ColouredChar { Character = 'b', FrontColour = 15, BackColour = 4 };
            }

            ProgramState.refreshLinuxTerminalOnDraw = true;
            Assert.Equal("\u001b[1;1H\u001b[94;40maaa\u001b[2;1H\u001b[97;41mbbb\u001b[0m", Render(screen));
            Assert.Equal("\u001b[1;1H\u001b[94;40maaa\u001b[2;1H\u001b[97;41mbbb\u001b[0m", Render(screen));

            ProgramState.refreshLinuxTerminalOnDraw = false;
            // Only the middle cell of the second row changes, so the output moves the cursor to
            // row 2, column 2, writes c and resets attributes.
            screen[1, 1].Character = 'c';
            Assert.Equal("\u001b[2;2H\u001b[97;41mc\u001b[0m", Render(screen));
        }
    }
}
