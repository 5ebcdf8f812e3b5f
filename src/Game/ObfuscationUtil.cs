using System;

namespace Game
{
    class ObfuscationUtil
    {
        static BidirectionalDictionary<string> obfuscator;

        //Below is a string replacement shorthand method I wrote when writing the actual map files. Replace strings with one or two characters.
        public static string Collapse(string originalString)
        {
            // Replacements run left to right, and later ones build on earlier results. For
            // example, "0,0,0,0;" first becomes "☺;" and then "☻", and four "☻" in a row become
            // "♥". Reordering the chain changes the output.
            return originalString.Replace("0,0,0,0", "☺").Replace("☺;", "☻").Replace("☻☻☻☻", "♥").Replace("♥♥♥♥", "♦").Replace(",0,0", "◙")
                .Replace("system:", "♣").Replace("entity:", "♠").Replace("entityMap:", "`0").Replace("entityInventory:", "`1")
                .Replace("98,1", "`2").Replace("99,1", "`3").Replace("102,1", "`4").Replace("Scrap", "`5")
                .Replace("Junk", "`6").Replace("Rock", "`7").Replace("Debris", "`8").Replace("Materials", "`9")
                .Replace("`1♦♥♥♥☻☻", "☼");
        }
        //as in, expand into an actual map file once collapsed
        public static string Expand(string shorthandString)
        {
            // Undoes Collapse by applying the inverse replacements in exactly the reverse order,
            // so "☻" becomes "☺;" and then "0,0,0,0;".
            return shorthandString.Replace("☼", "`1♦♥♥♥☻☻").Replace("`9", "Materials").Replace("`8", "Debris").Replace("`7", "Rock").Replace("`6", "Junk")
                .Replace("`5", "Scrap").Replace("`4", "102,1").Replace("`3", "99,1").Replace("`2", "98,1").Replace("`1", "entityInventory:")
                .Replace("`0", "entityMap:").Replace("♠", "entity:").Replace("♣", "system:").Replace("◙", ",0,0")
                .Replace("♦", "♥♥♥♥").Replace("♥", "☻☻☻☻").Replace("☻", "☺;").Replace("☺", "0,0,0,0");
        }

        static ObfuscationUtil()
        {
            obfuscator = new BidirectionalDictionary<string> { { "A", "m" }, { "B", "!" }, { "C", "G" }, { "D", "M" }, { "E", "O" }, { "F", "y" }, { "G", "*" }, { "H", "T" }, { "I", "R" }, { "J", "s" }, { "K", "{" }, { "L", "r" }, { "M", "V" }, { "N", "z" }, { "O", "X" }, { "P", "#" }, { "Q", "£" }, { "R", "0" }, { "S", "P" }, { "T", "," }, { "U", "a" }, { "V", "g" }, { "W", "|" }, { "X", "7" }, { "Y", "'" }, { "Z", "[" }, { "a", "Z" }, { "b", "d" }, { "c", "i" }, { "d", "k" }, { "e", ";" }, { "f", ")" }, { "g", "J" }, { "h", "8" }, { "i", ">" }, { "j", "D" }, { "k", "(" }, { "l", "t" }, { "m", "<" }, { "n", "v" }, { "o", "L" }, { "p", "2" }, { "q", "Y" }, { "r", "q" }, { "s", "n" }, { "t", "}" }, { "u", "1" }, { "v", "F" }, { "w", "3" }, { "x", "+" }, { "y", "o" }, { "z", "e" }, { "0", "S" }, { "1", "Q" }, { "2", "U" }, { "3", "l" }, { "4", "W" }, { "5", "C" }, { "6", "_" }, { "7", "5" }, { "8", "I" }, { "9", "]" }, { "!", "=" }, { "£", "p" }, { "$", "f" }, { "%", "K" }, { "^", "-" }, { "&", "@" }, { "*", "&" }, { "(", "`" }, { ")", "c" }, { "-", "%" }, { "_", "x" }, { "=", "^" }, { "+", "u" }, { "[", "B" }, { "]", "N" }, { "{", "6" }, { "}", ":" }, { ";", "A" }, { ":", "~" }, { "'", "H" }, { "@", "j" }, { "#", "w" }, { "~", "b" }, { ",", "." }, { ".", "4" }, { "<", "$" }, { ">", "E" }, { "|", "9" }, { "`", "h" }, };
        }

        public static string Obfuscate(string toObfuscate)
        {
            string obfuscated = "";
            foreach(char c in toObfuscate)
            {
                // Each character is looked up as a one-character string key, and each lookup
                // result is appended in input order.
                obfuscated += obfuscator.GetB(c + "");
            }
            return obfuscated;
        }

        public static string Deobfuscate(string toDeobfuscate)
        {
            string deobfuscated = "";
            foreach (char c in toDeobfuscate)
            {
                deobfuscated += obfuscator.GetA(c + "");
            }
            return deobfuscated;
        }
    }
}
