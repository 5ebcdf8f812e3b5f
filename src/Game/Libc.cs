/*
 * Binds glibc's setlocale through P/Invoke; LC_ALL (6) selects every locale category at once.
 */
using System.Runtime.InteropServices;

namespace Game
{
    public static class Libc
    {

        [DllImport("libc.so.6", SetLastError = true)]
        public static extern nint setlocale(int category, string locale);

        public const int LC_ALL = 6;

    }
}
