/*
 * Plays the interface's sound cues: each named beep passes a fixed pitch and length to Beep, which
 * does nothing while on is false, calls Console.Beep on Windows and writes the bell character
 * elsewhere.
 */
using System;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Game
{
    /// <summary>
    /// The sounds of the interface: Console.Beep where the system has it, the terminal bell elsewhere; silent when off
    /// </summary>
    class Beeper
    {
        public bool on = true;

        public void Beep(int frequency, int durationMs)
        {
            if (!on)
            {
                return;
            }
            if (OperatingSystem.IsWindows())
            {
                BeepOnWindows(frequency, durationMs);
            }
            else
            {
                // The terminal bell has no pitch or length, so frequency and durationMs go unused
                // here.
                Console.Write('\a');
            }
        }

        [SupportedOSPlatform("windows")]
        private static void BeepOnWindows(int frequency, int durationMs)
        {
            // Console.Beep blocks for the whole duration; running it on a pool thread lets the
            // caller return at once.
            Task.Run(() => Console.Beep(frequency, durationMs));
        }

        public void BeepAcknowledge()
        {
            Beep(880, 50);
        }

        public void BeepError()
        {
            Beep(220, 150);
        }

        public void BeepMessage()
        {
            Beep(660, 30);
        }
    }
}
