/*
 * Main checks the terminal size, then switches to the alternate screen and runs three loops at
 * once: Input listens on a background thread, Processor runs on its own thread, and Renderer runs
 * on the main thread. The finally block puts the terminal back even if loading or a loop throws.
 */
using System;
using System.Threading;

namespace Game
{
    /// <summary>
    /// Starts Startron in the terminal: the screen takes the terminal's size, the languages and settings are loaded, and the
    /// update loop (Processor) and the draw loop (Renderer) run until the mode is stop
    /// </summary>
    static class Program
    {
        public const int MIN_WIDTH = 120;
        public const int MIN_HEIGHT = 60;

        static void Main()
        {
            ProgramState.isWindows = OperatingSystem.IsWindows();
            ProgramState.isUnity = false;
            ProgramState.screenWidth = Console.WindowWidth;
            ProgramState.screenHeight = Console.WindowHeight;
            // The check runs before any escape code is written, so returning here leaves the
            // terminal as it was; a terminal of 100 columns by 60 rows is refused because 100 is
            // below MIN_WIDTH.
            if (ProgramState.screenWidth < MIN_WIDTH || ProgramState.screenHeight < MIN_HEIGHT)
            {
                Console.WriteLine("Startron needs a terminal of at least " + MIN_WIDTH + " columns and " + MIN_HEIGHT + " rows; this one has "
                    + ProgramState.screenWidth + " and " + ProgramState.screenHeight + ".");
                return;
            }
            if (!ProgramState.isWindows)
            {
                // An empty locale string makes the C library take the locale from the environment;
                // this is skipped on Windows.
                Libc.setlocale(Libc.LC_ALL, "");
            }
            Console.OutputEncoding = global::System.Text.Encoding.UTF8;
            Console.Write("\u001b[?1049h\u001b[?25l"); // the alternate screen, without a cursor
            try
            {
                ReadUtil.LoadLanguages();
                // Settings are reset before the config is read, so the reset cannot overwrite what
                // LoadConfig sets.
                InitialisationUtil.ResetSettings();
                ReadUtil.LoadConfig();
                // These start at the screen's edges; in a 120 by 60 terminal they are 120 and 60.
                ProgramState.creditsSplashPosition1 = ProgramState.screenWidth;
                ProgramState.menuButtonPosition = ProgramState.screenHeight;
                ProgramState.mode = Constant.MODE_SPLASH;

                Renderer renderer = new Renderer();
                Graphics2D.CreateScreen();
                Input input = new Input();
                Processor processor = new Processor(input, new Beeper());

                // As a background thread, a listener still waiting for keys does not keep the
                // process alive once Main returns.
                new Thread(input.Listen) { IsBackground = true }.Start();
                Thread processorThread = new Thread(processor.Start);
                processorThread.Start();
                // The renderer loop takes the main thread, and Join then waits for the processor
                // before the finally block runs.
                renderer.Start();
                processorThread.Join();
            }
            finally
            {
                // This resets colours, shows the cursor again and leaves the alternate screen,
                // which undoes the codes written before the try.
                Console.Write("\u001b[0m\u001b[?25h\u001b[?1049l");
            }
        }
    }
}
