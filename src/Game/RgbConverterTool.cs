/*
 * Converts a text dump of RGB pixels into rows of palette indices from 0 to 15. Each input line is
 * one row, each pixel is three space-separated numbers, and each index is appended to a
 * comma-separated row string. Every index accepts two RGB spellings of its colour, and any colour
 * that matches none of them maps to 0.
 */
namespace Game {
    class RgbConverterTool {

        public static void Convert(string rgbStream) {
            // Rows are split on '\n' alone, so any other line-ending character stays inside that
            // row's tokens.
            var rows = rgbStream.Split('\n');
            foreach (var row in rows) {
                // tileRow is rebuilt from empty for each row.
                var tileRow = "";
                var pixels = row.Split(' ');
                // Steps three tokens at a time and stops before the last token, which skips the
                // empty token left by a trailing space. E.g. "0 0 255 " splits into four tokens,
                // so only i = 0 runs, giving "0,0,255;" and appending "1,".
                for (var i = 0; i < pixels.Length - 1; i += 3) {
                    // The key is the three tokens joined with commas and closed with ';', so the
                    // text must match exactly. Extra spaces add empty tokens that shift the
                    // triples.
                    var colour = pixels[i] + "," + pixels[i + 1] + "," + pixels[i + 2] + ";";
                    switch (colour) {
                        case "0,0,0;": // black
                        case "12,12,12;": // black
                            tileRow += 0 + ",";
                            break;
                        case "0,0,255;": // blue
                        case "0,55,218;": // blue
                            tileRow += 1 + ",";
                            break;
                        case "0,128,0;": // green
                        case "19,161,14;": // green
                            tileRow += 2 + ",";
                            break;
                        case "0,128,128;": // cyan
                        case "58,150,221;": // cyan
                            tileRow += 3 + ",";
                            break;
                        case "255,0,0;": // red
                        case "197,15,31;": // red
                            tileRow += 4 + ",";
                            break;
                        case "128,0,128;": // magenta
                        case "136,23,152;": // magenta
                            tileRow += 5 + ",";
                            break;
                        case "128,128,0;": // brown
                        case "193,156,0;": // brown
                            tileRow += 6 + ",";
                            break;
                        case "192,192,192;": // white
                        case "204,204,204;": // white
                            tileRow += 7 + ",";
                            break;
                        case "128,128,128;": // grey
                        case "118,118,118;": // grey
                            tileRow += 8 + ",";
                            break;
                        case "0,128,255;": // bright blue
                        case "59,120,255;": // bright blue
                            tileRow += 9 + ",";
                            break;
                        case "0,255,0;": // bright green
                        case "22,198,12;": // bright green
                            tileRow += 10 + ",";
                            break;
                        case "0,255,255;": // bright cyan
                        case "97,214,214;": // bright cyan
                            tileRow += 11 + ",";
                            break;
                        case "255,0,128;": // light red
                        case "231,72,86;": // light red
                            tileRow += 12 + ",";
                            break;
                        case "255,0,255;": // bright magenta
                        case "180,0,158;": // bright magenta
                            tileRow += 13 + ",";
                            break;
                        case "255,255,128;": // yellow
                        case "249,241,165;": // yellow
                            tileRow += 14 + ",";
                            break;
                        case "255,255,255;": // bright white
                        case "242,242,242;": // bright white
                            tileRow += 15 + ",";
                            break;
                        // Unmatched colours, including keys built from shifted or stray tokens,
                        // fall back to 0.
                        default: // black
                            tileRow += 0 + ",";
                            break;
                    }
                }
            }
        }

    }
}
