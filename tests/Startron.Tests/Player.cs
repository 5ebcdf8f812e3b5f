using System;
using System.Threading;
using Game;

namespace Startron.Tests
{
    /// <summary>
    /// Plays the game a frame at a time through Processor.ProcessFromUnity, the frame the host calls, pressing keys as the terminal would
    /// </summary>
    class Player
    {
        public readonly Input input = new Input();
        public readonly Processor processor;

        public Player(byte mode)
        {
            ProgramState.mode = mode;
            processor = new Processor(input, TestGame.Beeper());
        }

        public void Frame()
        {
            // 16 ms per frame, about 60 frames a second, so timed game code sees time pass.
            Thread.Sleep(16);
            processor.ProcessFromUnity();
        }

        // A key is pressed in one frame and let go in the next, as Input hands on keys
        public void Press(ConsoleKey key, char character = '\0', bool control = false)
        {
            // The three flags are shift, alt and control; only control is ever set.
            input.Press(new ConsoleKeyInfo(character, key, false, false, control));
            Frame();
            Frame();
        }

        public void Press(char character)
        {
            Press(ConsoleKey.NoName, character);
        }

        public void Type(string text)
        {
            foreach (char character in text)
            {
                Press(character);
            }
        }

        public void FramesUntil(Func<bool> done)
        {
            // At most 2000 frames, at least about 32 seconds, before giving up.
            for (int i = 0; i < 2000 && !done(); i++)
            {
                Frame();
            }
            // done is checked again so a condition met on the last frame still passes.
            if (!done())
            {
                throw new TimeoutException();
            }
        }
    }
}
