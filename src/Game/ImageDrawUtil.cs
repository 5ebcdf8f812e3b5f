/*
 * Game: static helpers that draw ASCII scenes, character sprites, bitmaps, a loading spinner and
 * small status glyphs, either straight into Graphics2D's character grid or into a colour buffer.
 * Bitmaps are short[,] grids of colour indices where 16 means transparent, as the dev swatch
 * labels it. DrawImage packs two vertical pixels into each cell with half-block characters, so a
 * bitmap is twice as tall as the rows it fills. BufferImage and WipeBuffer work on a separate
 * buffer sized screenWidth by doubleScreenY at one pixel per entry. All clipping is against
 * ProgramState's screen size, and the animated helpers read ProgramState and GameState counters to
 * pick their frame.
 */
namespace Game
{
    using global::System.Runtime.InteropServices;

    class ImageDrawUtil
    {
        /// <summary>
        /// Draws the scene from the top row; same as calling the two-argument overload with
        /// drawFromTop true.
        /// </summary>
        public static void DrawScene(string[] scene)
        {
            DrawScene(scene, true);
        }

        /// <summary>
        /// Writes each scene line onto its own screen row, one character per column starting at
        /// column 0; a null scene draws nothing.
        /// </summary>
        public static void DrawScene(string[] scene, bool drawFromTop)
        {
            if (scene != null)
            {
                // From the top the first line goes on row 0; otherwise the block is
                // bottom-aligned, e.g. screenHeight 30 and 5 lines gives rows 25 to 29.
                int y = drawFromTop ? 0 : ProgramState.screenHeight - scene.Length;
                for (int i = 0; i < scene.Length; i++)
                {
                    char[] line = scene[i].ToCharArray();
                    for (int j = 0; j < line.Length; j++)
                    {
                        // Columns at or past screenWidth are dropped, and '₧' cells are skipped so
                        // whatever is already on screen there shows through.
                        if (j < ProgramState.screenWidth && line[j] != '₧')
                        {
                            // Colour arguments 15 and 0 match White and Black in the dev swatch.
                            Graphics2D.DrawCharacter(15, 0, line[j], j, y);
                        }
                    }
                    // Advances one row per scene line, including empty lines, so blank lines still
                    // take up space.
                    y++;
                }
            }
        }

        /// <summary>
        /// Draws a 6-column sprite frame with its top-left at (x, y), using four rows for most
        /// frames and three for frames 32 to 39. Frames come in groups of poses of the same figure:
        /// 0 to 3 with 26, 4 to 7, 8 to 11, 12 to 15, 16 to 19, 20 to 23, 24 and 25 as a noise
        /// texture, 27 to 31, and 32 to 39. Any value without its own case draws the frame 0 art.
        /// </summary>
        public static void DrawCharacterFrame(byte frame, int x, int y)
        {
            switch(frame)
            {
                case 0:
                default:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("( °ω°)", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    Graphics2D.DrawText("  \\∩_∩", x, y + 3);
                    break;
                case 1:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("(°ω° )", x, y + 1);
                    Graphics2D.DrawText("|U U| ", x, y + 2);
                    Graphics2D.DrawText("∩_∩/  ", x, y + 3);
                    break;
                case 3:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("(°ω° )", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    Graphics2D.DrawText("  \\∩_∩", x, y + 3);
                    break;
                case 2:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("( °ω°)", x, y + 1);
                    Graphics2D.DrawText("|U U| ", x, y + 2);
                    Graphics2D.DrawText("∩_∩/  ", x, y + 3);
                    break;
                case 26:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("(°o° )", x, y + 1);
                    Graphics2D.DrawText("|U U| ", x, y + 2);
                    Graphics2D.DrawText("∩_∩/  ", x, y + 3);
                    break;
                case 4:
                    Graphics2D.DrawText(" |__| ", x, y + 0);
                    Graphics2D.DrawText("{ 0_0}", x, y + 1);
                    Graphics2D.DrawText(" |▄ ▄|", x, y + 2);
                    Graphics2D.DrawText(" \\▄_▄|", x, y + 3);
                    break;
                case 5:
                    Graphics2D.DrawText(" |__| ", x, y + 0);
                    Graphics2D.DrawText("{0_0 }", x, y + 1);
                    // A few rows here and elsewhere are five characters long, so the sixth column
                    // keeps whatever was drawn there before.
                    Graphics2D.DrawText("|▄ ▄|", x, y + 2);
                    Graphics2D.DrawText("|▄_▄/", x, y + 3);
                    break;
                case 7:
                    Graphics2D.DrawText(" |__| ", x, y + 0);
                    Graphics2D.DrawText("{0_0 }", x, y + 1);
                    Graphics2D.DrawText(" |▄ ▄|", x, y + 2);
                    Graphics2D.DrawText(" \\▄_▄|", x, y + 3);
                    break;
                case 6:
                    Graphics2D.DrawText(" |__| ", x, y + 0);
                    Graphics2D.DrawText("{ 0_0}", x, y + 1);
                    Graphics2D.DrawText("|▄ ▄|", x, y + 2);
                    Graphics2D.DrawText("|▄_▄/", x, y + 3);
                    break;
                case 8:
                    Graphics2D.DrawText(" ╦__╦ ", x, y + 0);
                    Graphics2D.DrawText("[ ■■■]", x, y + 1);
                    Graphics2D.DrawText("║ ¥ ¥║", x, y + 2);
                    Graphics2D.DrawText("╚═¥═¥╝", x, y + 3);
                    break;
                case 9:
                    Graphics2D.DrawText(" ╦__╦ ", x, y + 0);
                    Graphics2D.DrawText("[■■■ ]", x, y + 1);
                    Graphics2D.DrawText("║¥ ¥ ║", x, y + 2);
                    Graphics2D.DrawText("╚¥═¥═╝", x, y + 3);
                    break;
                case 11:
                    Graphics2D.DrawText(" ╦__╦ ", x, y + 0);
                    Graphics2D.DrawText("[■■■ ]", x, y + 1);
                    Graphics2D.DrawText("║ ¥ ¥║", x, y + 2);
                    Graphics2D.DrawText("╚═¥═¥╝", x, y + 3);
                    break;
                case 10:
                    Graphics2D.DrawText(" ╦__╦ ", x, y + 0);
                    Graphics2D.DrawText("[ ■■■]", x, y + 1);
                    Graphics2D.DrawText("║¥ ¥ ║", x, y + 2);
                    Graphics2D.DrawText("╚¥═¥═╝", x, y + 3);
                    break;
                case 12:
                    Graphics2D.DrawText(" ♀__♀ ", x, y + 0);
                    Graphics2D.DrawText("/ ○_○\\", x, y + 1);
                    Graphics2D.DrawText("| U U|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 13:
                    Graphics2D.DrawText(" ♀__♀ ", x, y + 0);
                    Graphics2D.DrawText("/○_○ \\", x, y + 1);
                    Graphics2D.DrawText("|U U |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 15:
                    Graphics2D.DrawText(" ♀__♀ ", x, y + 0);
                    Graphics2D.DrawText("/○_○ \\", x, y + 1);
                    Graphics2D.DrawText("| U U|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 14:
                    Graphics2D.DrawText(" ♀__♀ ", x, y + 0);
                    Graphics2D.DrawText("/ ○_○\\", x, y + 1);
                    Graphics2D.DrawText("|U U |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 16:
                    Graphics2D.DrawText(" n__n ", x, y + 0);
                    Graphics2D.DrawText("/ *_*\\", x, y + 1);
                    Graphics2D.DrawText("| o o|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 17:
                    Graphics2D.DrawText(" n__n ", x, y + 0);
                    Graphics2D.DrawText("/*_* \\", x, y + 1);
                    Graphics2D.DrawText("|o o |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 18:
                    Graphics2D.DrawText(" n__n ", x, y + 0);
                    Graphics2D.DrawText("/ *_*\\", x, y + 1);
                    Graphics2D.DrawText("|o o |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 19:
                    Graphics2D.DrawText(" n__n ", x, y + 0);
                    Graphics2D.DrawText("/*_* \\", x, y + 1);
                    Graphics2D.DrawText("| o o|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 20:
                    Graphics2D.DrawText(" ∩__∩ ", x, y + 0);
                    Graphics2D.DrawText("/ *_*\\", x, y + 1);
                    Graphics2D.DrawText("| o o|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 21:
                    Graphics2D.DrawText(" ∩__∩ ", x, y + 0);
                    Graphics2D.DrawText("/*_* \\", x, y + 1);
                    Graphics2D.DrawText("|o o |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 22:
                    Graphics2D.DrawText(" ∩__∩ ", x, y + 0);
                    Graphics2D.DrawText("/ *_*\\", x, y + 1);
                    Graphics2D.DrawText("|o o |", x, y + 2);
                    Graphics2D.DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 23:
                    Graphics2D.DrawText(" ∩__∩ ", x, y + 0);
                    Graphics2D.DrawText("/*_* \\", x, y + 1);
                    Graphics2D.DrawText("| o o|", x, y + 2);
                    Graphics2D.DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 24:
                    Graphics2D.DrawText("░▒▓▓░▓", x, y + 0);
                    Graphics2D.DrawText("▓▓░▒▓▓", x, y + 1);
                    Graphics2D.DrawText("░▒▓▓▓░", x, y + 2);
                    Graphics2D.DrawText("▓▓▒░▓▒", x, y + 3);
                    break;
                case 25:
                    Graphics2D.DrawText("▓░▓▒▓░", x, y + 0);
                    Graphics2D.DrawText("▒▓▓░▒▓", x, y + 1);
                    Graphics2D.DrawText("▓░▓▒▓▒", x, y + 2);
                    Graphics2D.DrawText("▒▓▓▓░▓", x, y + 3);
                    break;
                case 27:
                    Graphics2D.DrawText(" ┌__┌ ", x, y + 0);
                    Graphics2D.DrawText("( Θ±Θ)", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    Graphics2D.DrawText(" ⌐\\∩_∩", x, y + 3);
                    break;
                case 28:
                    Graphics2D.DrawText(" ┐__┐ ", x, y + 0);
                    Graphics2D.DrawText("(Θ±Θ )", x, y + 1);
                    Graphics2D.DrawText("|U U|", x, y + 2);
                    Graphics2D.DrawText("∩_∩/¬", x, y + 3);
                    break;
                case 30:
                    Graphics2D.DrawText(" ┐__┐ ", x, y + 0);
                    Graphics2D.DrawText("(Θ±Θ )", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    Graphics2D.DrawText(" ⌐\\∩_∩", x, y + 3);
                    break;
                case 29:
                    Graphics2D.DrawText(" ┌__┌ ", x, y + 0);
                    Graphics2D.DrawText("( Θ±Θ)", x, y + 1);
                    Graphics2D.DrawText("|U U|", x, y + 2);
                    Graphics2D.DrawText("∩_∩/¬", x, y + 3);
                    break;
                case 31:
                    Graphics2D.DrawText(" ┐__┐ ", x, y + 0);
                    Graphics2D.DrawText("(Θ⌂Θ )", x, y + 1);
                    Graphics2D.DrawText("|U U|", x, y + 2);
                    Graphics2D.DrawText("∩_∩/¬", x, y + 3);
                    break;
                case 32:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    // Frames 32 to 39 stop after three rows and leave the fourth row below them
                    // untouched.
                    Graphics2D.DrawText("( °ω°)", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    break;
                case 33:
                    Graphics2D.DrawText(" ┌__┌ ", x, y + 0);
                    Graphics2D.DrawText("( Θ±Θ)", x, y + 1);
                    Graphics2D.DrawText(" |U U|", x, y + 2);
                    break;
                case 34:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("(°ω° )", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
                case 35:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("( °o°)", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
                case 36:
                    Graphics2D.DrawText(" ▲__▲ ", x, y + 0);
                    Graphics2D.DrawText("( °ω°)", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
                case 37:
                    Graphics2D.DrawText(" ┐__┐ ", x, y + 0);
                    Graphics2D.DrawText("(Θ±Θ )", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
                case 38:
                    Graphics2D.DrawText(" ┌__┌ ", x, y + 0);
                    Graphics2D.DrawText("( ΘoΘ)", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
                case 39:
                    Graphics2D.DrawText(" ┌__┌ ", x, y + 0);
                    Graphics2D.DrawText("( Θ±Θ)", x, y + 1);
                    Graphics2D.DrawText(" |o♀o|", x, y + 2);
                    break;
            }
        }

        /// <summary>
        /// Draws a five-line text notice in place of an image when the image data is null.
        /// </summary>
        private static void DrawFailedImage(int x, int y)
        {
            Graphics2D.DrawText("Startron can't read", x, y + 0);
            Graphics2D.DrawText("any of the images", x, y + 1);
            Graphics2D.DrawText("or music if they're", x, y + 2);
            Graphics2D.DrawText("locked away in a", x, y + 3);
            Graphics2D.DrawText(".zip file", x, y + 4);
        }

        /// <summary>
        /// Draws a colour-index bitmap where image[i, j] is column i and pixel row j, and each
        /// screen cell covers pixel rows j and j+1. Cells outside the screen are skipped one by
        /// one, so a bitmap may hang off any edge. Pixels equal to 16 are transparent; a null image
        /// draws the failure notice at (x, y) instead.
        /// </summary>
        public static void DrawImage(short[,] image, int x, int y)
        {
            if (image == null)
            {
                DrawFailedImage(x, y);
                return;
            }
            int maxx = image.GetLength(0);
            int maxy = image.GetLength(1);
            for (int i = 0; i < maxx; i++)
            {
                // j steps by two pixel rows, and realj = j / 2 is the matching screen row, e.g.
                // pixel rows 6 and 7 land on screen row y + 3.
                for (int j = 0; j < maxy; j += 2)
                {
                    int realj = j / 2;
                    if (x + i >= 0 && x + i < ProgramState.screenWidth && y + realj >= 0 && y + realj < ProgramState.screenHeight)
                    {
                        // With the top pixel transparent, only a non-transparent bottom pixel is
                        // drawn, as a lower half block in its colour; if both are 16 the cell is
                        // left as it was.
                        if (image[i, j] == 16)
                        {
                            if (image[i, j + 1] != 16)
                            {
                                // BackColour is not set here, so the upper half shows the cell's
                                // existing background.
                                Graphics2D.screen[x + i, y + realj].Character = '▄';
                                Graphics2D.screen[x + i, y + realj].FrontColour = image[i, j + 1];
                            }
                        }
                        else if (image[i, j + 1] == 16)
                        {
                            Graphics2D.screen[x + i, y + realj].Character = '▀';
                            Graphics2D.screen[x + i, y + realj].FrontColour = image[i, j] == 16 ? Graphics2D.screen[x + i, y + realj].FrontColour : image[i, j];
                        }
                        else if (image[i, j] == image[i, j + 1])
                        {
                            Graphics2D.screen[x + i, y + realj].Character = '█';
                            Graphics2D.screen[x + i, y + realj].FrontColour = image[i, j];
                            Graphics2D.screen[x + i, y + realj].BackColour = image[i, j + 1];
                        }
                        else
                        {
                            Graphics2D.screen[x + i, y + realj].Character = '▀';
                            Graphics2D.screen[x + i, y + realj].FrontColour = image[i, j];
                            Graphics2D.screen[x + i, y + realj].BackColour = image[i, j + 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills every entry of a buffer at pixel resolution, screenWidth wide and doubleScreenY
        /// tall, with one colour; the destination must be at least that large in both dimensions.
        /// </summary>
        public static void WipeBuffer(short[,] destination, short colour)
        {
            for (int i = 0; i < ProgramState.screenWidth; i++)
                for (int j = 0; j < ProgramState.doubleScreenY; j++)
                    destination[i, j] = colour;
        }

        /// <summary>
        /// Copies a bitmap into a pixel buffer at offset (x, y) one pixel per entry, without the
        /// half-block packing DrawImage uses. Pixels of colour 16 leave the buffer's old value, so
        /// images layered in call order show through each other. Out-of-range positions are
        /// skipped, and a null image draws the failure notice on screen instead of touching the
        /// buffer.
        /// </summary>
        public static void BufferImage(short[,] buffer, short[,] image, int x, int y)
        {
            if (image == null)
            {
                DrawFailedImage(x, y);
                return;
            }
            int maxx = image.GetLength(0);
            int maxy = image.GetLength(1);
            for (int i = 0; i < maxx; i++)
            {
                for (int j = 0; j < maxy; j++)
                    if (x + i >= 0 && x + i < ProgramState.screenWidth && y + j >= 0 && y + j < ProgramState.doubleScreenY)
                        if (image[i, j] != 16)
                            buffer[x + i, y + j] = image[i, j];
            }
        }

        /// <summary>
        /// Draws a debug legend: a rounded box, then for each colour 0 to 15 one row from row 10 to
        /// row 25 with two swatch characters at columns 1 and 2 and its name and number at column
        /// 4.
        /// </summary>
        public static void DrawDevColourSwatch()
        {
            Graphics2D.DrawRoundedBox(0, 0, 9, 20, 27);

            // The two swatches differ only in the second colour argument, 0 and 15, showing the
            // colour against the swatch's Black and White.
            Graphics2D.DrawCharacter(0, 0, '◘', 1, 10);
            Graphics2D.DrawCharacter(0, 15, '◘', 2, 10);
            Graphics2D.DrawText(string.Format("Black {0}", 0), 4, 10);

            Graphics2D.DrawCharacter(1, 0, '◘', 1, 11);
            Graphics2D.DrawCharacter(1, 15, '◘', 2, 11);
            Graphics2D.DrawText(string.Format("Blue {0}", 1), 4, 11);

            Graphics2D.DrawCharacter(2, 0, '◘', 1, 12);
            Graphics2D.DrawCharacter(2, 15, '◘', 2, 12);
            Graphics2D.DrawText(string.Format("Green {0}", 2), 4, 12);

            Graphics2D.DrawCharacter(3, 0, '◘', 1, 13);
            Graphics2D.DrawCharacter(3, 15, '◘', 2, 13);
            Graphics2D.DrawText(string.Format("Turquoise {0}", 3), 4, 13);

            Graphics2D.DrawCharacter(4, 0, '◘', 1, 14);
            Graphics2D.DrawCharacter(4, 15, '◘', 2, 14);
            Graphics2D.DrawText(string.Format("Red {0}", 4), 4, 14);

            Graphics2D.DrawCharacter(5, 0, '◘', 1, 15);
            Graphics2D.DrawCharacter(5, 15, '◘', 2, 15);
            Graphics2D.DrawText(string.Format("Purple {0}", 5), 4, 15);

            Graphics2D.DrawCharacter(6, 0, '◘', 1, 16);
            Graphics2D.DrawCharacter(6, 15, '◘', 2, 16);
            Graphics2D.DrawText(string.Format("Gold {0}", 6), 4, 16);

            Graphics2D.DrawCharacter(7, 0, '◘', 1, 17);
            Graphics2D.DrawCharacter(7, 15, '◘', 2, 17);
            Graphics2D.DrawText(string.Format("Light grey {0}", 7), 4, 17);

            Graphics2D.DrawCharacter(8, 0, '◘', 1, 18);
            Graphics2D.DrawCharacter(8, 15, '◘', 2, 18);
            Graphics2D.DrawText(string.Format("Dark grey {0}", 8), 4, 18);

            Graphics2D.DrawCharacter(9, 0, '◘', 1, 19);
            Graphics2D.DrawCharacter(9, 15, '◘', 2, 19);
            Graphics2D.DrawText(string.Format("Cyan {0}", 9), 4, 19);

            Graphics2D.DrawCharacter(10, 0, '◘', 1, 20);
            Graphics2D.DrawCharacter(10, 15, '◘', 2, 20);
            Graphics2D.DrawText(string.Format("Mint {0}", 10), 4, 20);

            Graphics2D.DrawCharacter(11, 0, '◘', 1, 21);
            Graphics2D.DrawCharacter(11, 15, '◘', 2, 21);
            Graphics2D.DrawText(string.Format("Teal {0}", 11), 4, 21);

            Graphics2D.DrawCharacter(12, 0, '◘', 1, 22);
            Graphics2D.DrawCharacter(12, 15, '◘', 2, 22);
            Graphics2D.DrawText(string.Format("Pink {0}", 12), 4, 22);

            Graphics2D.DrawCharacter(13, 0, '◘', 1, 23);
            Graphics2D.DrawCharacter(13, 15, '◘', 2, 23);
            Graphics2D.DrawText(string.Format("Magenta {0}", 13), 4, 23);

            Graphics2D.DrawCharacter(14, 0, '◘', 1, 24);
            Graphics2D.DrawCharacter(14, 15, '◘', 2, 24);
            Graphics2D.DrawText(string.Format("Beige {0}", 14), 4, 24);

            Graphics2D.DrawCharacter(15, 0, '◘', 1, 25);
            Graphics2D.DrawCharacter(15, 15, '◘', 2, 25);
            Graphics2D.DrawText(string.Format("White {0}", 15), 4, 25);
            // Index 16 gets a label on row 26 but no swatch, matching the transparent value the
            // image routines skip.
            Graphics2D.DrawText(string.Format("Transparent {0}", 16), 4, 26);
        }

        /// <summary>
        /// Draws the 4-by-2 spinner box, then lights two of its twelve edge positions two steps
        /// apart, both driven by ProgramState.loadingSpinner. The back must be drawn first, since
        /// the front calls overwrite single cells of it.
        /// </summary>
        public static void DrawLoadingSpinner(int x, int y)
        {
            DrawLoadingSpinnerBack(x, y);
            DrawLoadingSpinnerFront(x, y, ProgramState.loadingSpinner);
            DrawLoadingSpinnerFront(x, y, ProgramState.loadingSpinner + 2);
        }

        /// <summary>
        /// Draws the grey box, colour 8, that the spinner's lit positions are drawn over.
        /// </summary>
        static void DrawLoadingSpinnerBack(int x, int y)
        {
            Graphics2D.DrawColouredText("█▀▀█", 8, x, y + 0);
            Graphics2D.DrawColouredText("█▄▄█", 8, x, y + 1);
        }

        /// <summary>
        /// Lights one half-cell around the box perimeter, going clockwise as level % 12 rises: top
        /// edge, down the right side, back along the bottom, then up the left side. Each step is
        /// half a cell, so a corner cell takes two steps, upper half then lower or the reverse. A
        /// negative level gives a negative remainder that no case matches, so nothing is drawn.
        /// </summary>
        static void DrawLoadingSpinnerFront(int x, int y, int level)
        {
            switch(level % 12)
            {
                case 0:
                    Graphics2D.DrawCharacterRaw(15, '▀', x + 1, y);
                    break;
                case 1:
                    Graphics2D.DrawCharacterRaw(15, '▀', x + 2, y);
                    break;
                case 2:
                    // Corner cells also pass colour 8, the box colour, as a second colour
                    // alongside the white highlight; the top and bottom middle cells pass only one
                    // colour.
                    Graphics2D.DrawCharacterRaw(15, 8, '▀', x + 3, y);
                    break;
                case 3:
                    Graphics2D.DrawCharacterRaw(15, 8, '▄', x + 3, y);
                    break;
                case 4:
                    Graphics2D.DrawCharacterRaw(15, 8, '▀', x + 3, y + 1);
                    break;
                case 5:
                    Graphics2D.DrawCharacterRaw(15, 8, '▄', x + 3, y + 1);
                    break;
                case 6:
                    Graphics2D.DrawCharacterRaw(15, '▄', x + 2, y + 1);
                    break;
                case 7:
                    Graphics2D.DrawCharacterRaw(15, '▄', x + 1, y + 1);
                    break;
                case 8:
                    Graphics2D.DrawCharacterRaw(15, 8, '▄', x, y + 1);
                    break;
                case 9:
                    Graphics2D.DrawCharacterRaw(15, 8, '▀', x, y + 1);
                    break;
                case 10:
                    Graphics2D.DrawCharacterRaw(15, 8, '▄', x, y);
                    break;
                case 11:
                    Graphics2D.DrawCharacterRaw(15, 8, '▀', x, y);
                    break;
            }
        }

        /// <summary>
        /// Draws the flag bitmap for a language code through DrawImage; any other code, null
        /// included, matches no case and draws nothing.
        /// </summary>
        public static void DrawFlag(string language, int x, int y)
        {
            switch (language)
            {
                case "en-gb":
                    DrawImage(Resource.enGb, x, y);
                    break;
                case "en-us":
                    DrawImage(Resource.enUs, x, y);
                    break;
            }
        }

        /// <summary>
        /// Draws a one-cell indicator with 8 as its second colour: true gives '▄' in colour 10 and
        /// false gives '▀' in colour 4.
        /// </summary>
        public static void DrawTrafficLight(bool on, int x, int y)
        {
            Graphics2D.DrawCharacter(on ? (short)10 : (short)4, 8, on ? '▄' : '▀', x, y);
        }

        /// <summary>
        /// Three-state version: 1 gives '■' in colour 6, 0 gives '▄' in colour 4, and every other
        /// value gives '▀' in colour 10.
        /// </summary>
        public static void DrawTrafficLight(byte value, int x, int y)
        {
            Graphics2D.DrawCharacter(value == 1 ? (short)6 : value == 0 ? (short)4 : (short)10, 8, value == 1 ? '■' : value == 0 ? '▄' : '▀', x, y);
        }

        /// <summary>
        /// Chooses a three-row frame for the news anchor from GameState.cosmosClock and
        /// ProgramState.flash, then draws it. GameState.doggos picks frames 37 to 39 instead of 34
        /// to 36.
        /// </summary>
        public static void DrawNewsAnchor(int x, int y)
        {
            byte frame;
            if (GameState.doggos)
            {
                // The test for 10 comes first, so a clock of 70 takes frame 37 even though 70 is
                // also a multiple of 7.
                if(GameState.cosmosClock % 10 == 0)
                {
                    frame = 37;
                }
                else if (GameState.cosmosClock % 7 == 0)
                {
                    // On multiples of 7 such as 14 the frame is held at the one flash would give
                    // when true, pausing the alternation for that tick.
                    frame = 39;
                }
                else
                {
                    // On other ticks, e.g. 13, the frame alternates between 39 and 38 with
                    // ProgramState.flash.
                    frame = ProgramState.flash ? (byte)39 : (byte)38;
                }
            }
            else
            {
                // Same rule for the other set of frames: 34 on multiples of 10, 36 on other
                // multiples of 7, otherwise 36 or 35 by flash.
                if (GameState.cosmosClock % 10 == 0)
                {
                    frame = 34;
                }
                else if (GameState.cosmosClock % 7 == 0)
                {
                    frame = 36;
                }
                else
                {
                    frame = ProgramState.flash ? (byte)36 : (byte)35;
                }
            }
            DrawCharacterFrame(frame, x, y);
        }
    }
}
