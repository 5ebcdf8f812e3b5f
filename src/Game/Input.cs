/*
 * Turns console key presses into per-frame flags: Listen blocks on Console.ReadKey and queues
 * keys, the frame loop calls Reset once per frame to clear every flag and pass at most one queued
 * key to Press, and Press maps that key to a flag or edits ProgramState.typedString. The typing
 * state and mode live in ProgramState, so they decide at the moment of the press where a key goes.
 */
using System;
using System.Collections.Concurrent;

namespace Game
{
    /// <summary>
    /// The keyboard of the terminal. Keys read by Listen wait in a queue; each frame, Reset clears the flags of the last key and
    /// hands on the next one, leaving a frame without a key between two keys so that no key falls on a locked frame. While the
    /// player is typing in the game, printable characters go into the typed text instead of the key flags.
    /// </summary>
    class Input
    {
        public bool aKey, bKey, cKey, dKey, eKey, fKey, gKey, hKey, iKey, jKey, kKey, lKey, mKey;
        public bool nKey, oKey, pKey, qKey, rKey, sKey, tKey, uKey, vKey, wKey, xKey, yKey, zKey;
        public bool upKey, downKey, leftKey, rightKey, ctrlUpKey, ctrlDownKey;
        public bool enterKey, escapeKey, spaceKey, backSpaceKey, gravKey;
        public bool f1Key, f3Key, f4Key, f5Key;

        /// <summary>
        /// Filled by the Listen thread and drained by Reset on the frame thread, hence a concurrent
        /// queue.
        /// </summary>
        private readonly ConcurrentQueue<ConsoleKeyInfo> keys = new ConcurrentQueue<ConsoleKeyInfo>();
        private bool keyThisFrame;

        /// <summary>
        /// Reads the keys of the console until the program stops
        /// </summary>
        public void Listen()
        {
            // The mode is checked only after ReadKey returns, so once it becomes MODE_STOP the
            // loop still waits for one more key before ending.
            while (ProgramState.mode != Constant.MODE_STOP)
            {
                keys.Enqueue(Console.ReadKey(true));
            }
        }

        public bool GetAnyKey()
        {
            // True only in the frame whose Reset handed on a key, or after a direct Press call.
            return keyThisFrame;
        }

        public void Reset()
        {
            // With two keys queued: frame 1 hands on the first, frame 2 sees hadKey and hands on
            // nothing, frame 3 hands on the second.
            bool hadKey = keyThisFrame;
            aKey = bKey = cKey = dKey = eKey = fKey = gKey = hKey = iKey = jKey = kKey = lKey = mKey = false;
            nKey = oKey = pKey = qKey = rKey = sKey = tKey = uKey = vKey = wKey = xKey = yKey = zKey = false;
            upKey = downKey = leftKey = rightKey = ctrlUpKey = ctrlDownKey = false;
            enterKey = escapeKey = spaceKey = backSpaceKey = gravKey = false;
            f1Key = f3Key = f4Key = f5Key = false;
            keyThisFrame = false;
            // TryDequeue sits after !hadKey, so on a keyless frame the queued key stays in the
            // queue rather than being taken and dropped.
            if (!hadKey && keys.TryDequeue(out ConsoleKeyInfo key))
            {
                Press(key);
            }
        }

        /// <summary>
        /// Sets the flag of a key, or types its character while the player is typing
        /// </summary>
        public void Press(ConsoleKeyInfo key)
        {
            keyThisFrame = true;
            // Control is only looked at for the up and down arrows; Ctrl+Up sets ctrlUpKey and not
            // upKey.
            bool control = (key.Modifiers & ConsoleModifiers.Control) != 0;
            switch (key.Key)
            {
                case ConsoleKey.UpArrow: if (control) ctrlUpKey = true; else upKey = true; return;
                case ConsoleKey.DownArrow: if (control) ctrlDownKey = true; else downKey = true; return;
                case ConsoleKey.LeftArrow: leftKey = true; return;
                case ConsoleKey.RightArrow: rightKey = true; return;
                case ConsoleKey.Enter: enterKey = true; return;
                case ConsoleKey.Escape: escapeKey = true; return;
                case ConsoleKey.F1: f1Key = true; return;
                case ConsoleKey.F3: f3Key = true; return;
                case ConsoleKey.F4: f4Key = true; return;
                case ConsoleKey.F5: f5Key = true; return;
                case ConsoleKey.Backspace:
                    // While typing in game mode, Backspace removes the last typed character, does
                    // nothing on empty text, and sets no flag.
                    if (ProgramState.typing && ProgramState.mode == Constant.MODE_GAME)
                    {
                        if (ProgramState.typedString.Length > 0)
                        {
                            ProgramState.typedString = ProgramState.typedString.Substring(0, ProgramState.typedString.Length - 1);
                        }
                    }
                    else
                    {
                        backSpaceKey = true;
                    }
                    return;
            }
            char character = key.KeyChar;
            // The backtick is checked before the typing test, so it always sets gravKey and is
            // never added to the typed text.
            if (character == '`')
            {
                gravKey = true;
            }
            else if (ProgramState.typing && ProgramState.mode == Constant.MODE_GAME)
            {
                // Enter, Escape and the other named keys returned earlier, so they still set their
                // flags while typing; other control characters are dropped.
                if (!char.IsControl(character))
                {
                    ProgramState.typedString += character;
                }
            }
            else if (character == ' ')
            {
                spaceKey = true;
            }
            else
            {
                // Lower-casing makes Shift irrelevant; characters outside a to z set no flag,
                // though keyThisFrame is already true.
                switch (char.ToLowerInvariant(character))
                {
                    case 'a': aKey = true; break;
                    case 'b': bKey = true; break;
                    case 'c': cKey = true; break;
                    case 'd': dKey = true; break;
                    case 'e': eKey = true; break;
                    case 'f': fKey = true; break;
                    case 'g': gKey = true; break;
                    case 'h': hKey = true; break;
                    case 'i': iKey = true; break;
                    case 'j': jKey = true; break;
                    case 'k': kKey = true; break;
                    case 'l': lKey = true; break;
                    case 'm': mKey = true; break;
                    case 'n': nKey = true; break;
                    case 'o': oKey = true; break;
                    case 'p': pKey = true; break;
                    case 'q': qKey = true; break;
                    case 'r': rKey = true; break;
                    case 's': sKey = true; break;
                    case 't': tKey = true; break;
                    case 'u': uKey = true; break;
                    case 'v': vKey = true; break;
                    case 'w': wKey = true; break;
                    case 'x': xKey = true; break;
                    case 'y': yKey = true; break;
                    case 'z': zKey = true; break;
                }
            }
        }
    }
}
