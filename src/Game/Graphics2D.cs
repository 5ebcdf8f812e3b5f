/*
 * Holds a static grid of character cells and the routines that write characters and colour indices
 * into it. CreateScreen must run first: it allocates `screen` from ProgramState.screenWidth and
 * screenHeight, together with several GameState image arrays. Callers then clear the grid, draw
 * into it, and call Render, which passes the whole grid to one of three console back ends.
 * Higher-level shapes such as buttons, windows, menu buttons and info cards are built from the
 * primitives. Most writes go through the bounds-checked DrawCharacter overloads, so off-screen
 * cells are silently dropped, while the Raw methods index the array directly.
 */
namespace Game;

class Graphics2D
{

    /// <summary>
    /// Indexed [x, y], column first. It is null until CreateScreen runs, and every drawing method
    /// here writes into it.
    /// </summary>
    public static ColouredChar[,] screen;

    /// <summary>
    /// Creates the 2D array for output to the screen
    /// </summary>
    public static void CreateScreen()
    {
        //create the arrays
        screen = new ColouredChar[ProgramState.screenWidth, ProgramState.screenHeight];
        // Each call allocates new arrays and discards the old ones, so calling CreateScreen again
        // after the screen size changes resizes every buffer and loses their contents.
        // bufferedIntroImage keeps its default zeros.
        GameState.bufferedIntroImage = new short[ProgramState.screenWidth, ProgramState.doubleScreenY];
        // fadeImage spans only ProgramState.midScreenX columns, not the full width; the loop below
        // walks exactly that range.
        GameState.fadeImage = new short[ProgramState.midScreenX, ProgramState.screenHeight];
        GameState.databaseFadeImage = new bool[Constant.DATABASE_FADE_IMAGE_WIDTH, Constant.DATABASE_FADE_IMAGE_DEPTH];
        //initialise values
        for (int i = 0; i < ProgramState.midScreenX; i++)
        {
            for (int j = 0; j < ProgramState.screenHeight; j++)
            {
                // Every fadeImage cell starts at 16. No other buffer allocated here gets a
                // non-default start value in this method, apart from databaseFadeImage below.
                GameState.fadeImage[i, j] = 16;
            }
        }
        // A new bool array is all false, so without this call databaseFadeImage would start all
        // false instead of all true.
        RefreshDatabaseFade();
    }

    /// <summary>
    /// Regenerates the database fade/discovered image
    /// </summary>
    public static void RefreshDatabaseFade()
    {
        // Sets every cell to true, overwriting any earlier values. databaseFadeImage must already
        // exist, which means CreateScreen has run.
        for (int i = 0; i < Constant.DATABASE_FADE_IMAGE_WIDTH; i++)
        {
            for (int j = 0; j < Constant.DATABASE_FADE_IMAGE_DEPTH; j++)
            {
                GameState.databaseFadeImage[i, j] = true;
            }
        }
    }

    /// <summary>
    /// Clears the screen buffer
    /// </summary>
    public static void ClearScreenBuffer()
    {
        // Writes every cell: a space, foreground 15 and background ProgramState.wipeColour. The
        // loops use the current ProgramState sizes, so those must still match the sizes `screen`
        // was created with.
        for (int i = 0; i < ProgramState.screenWidth; i++)
        {
            for (int j = 0; j < ProgramState.screenHeight; j++)
            {
                screen[i, j].Character = ' ';
                screen[i, j].FrontColour = 15;
                screen[i, j].BackColour = ProgramState.wipeColour;
            }
        }
    }

    /// <summary>
    /// Draws the screen buffer to the console
    /// </summary>
    public static void Render()
    {
        // Unity is checked first, so it wins even if isWindows is also set. The Linux renderer is
        // the fallback when neither flag is set.
        if (ProgramState.isUnity) UnityConsole.RenderScreen(screen);
        else if (ProgramState.isWindows) WindowsConsole.RenderScreen(screen);
        else LinuxConsole.RenderScreen(screen);
    }

    /// <summary>
    /// Sets the background colour of a screen char
    /// </summary>
    /// <param name="colour"></param>
    public static void SetBackgroundRaw(short colour, int x, int y)
    {
        // Has no bounds check, so coordinates outside the array throw IndexOutOfRangeException
        // instead of being ignored.
        screen[x, y].BackColour = colour;
    }

    /// <summary>
    /// Sets the foreground colour of a screen char
    /// </summary>
    /// <param name="colour"></param>
    public static void SetForeground(short colour, int x, int y)
    {
        // Out-of-range coordinates return without writing, which lets callers draw shapes that
        // hang partly off screen.
        if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) return;
        screen[x, y].FrontColour = colour;
    }

    /// <summary>
    /// Draws the character on screen
    /// </summary>
    /// <param name="character"></param>
    public static void DrawCharacter(char character, int x, int y)
    {
        if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) return;
        // Only the glyph changes; the cell keeps its existing foreground and background colours.
        screen[x, y].Character = character;
    }

    /// <summary>
    /// Draws the coloured character on screen
    /// </summary>
    /// <param name="frontColour"></param>
    /// <param name="character"></param>
    public static void DrawCharacter(short frontColour, char character, int x, int y)
    {
        if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) return;
        screen[x, y].Character = character;
        screen[x, y].FrontColour = frontColour;
    }

    /// <summary>
    /// Draws the shadow character on screen
    /// </summary>
    /// <param name="character"></param>
    public static void DrawShadowCharacter(char character, int x, int y)
    {
        if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) return;
        screen[x, y].Character = character;
        // The foreground comes from Colour.Darken of the background already in this cell. The
        // background must therefore be drawn before the shadow, or the shadow takes its shade from
        // stale content.
        screen[x, y].FrontColour = Colour.Darken(screen[x, y].BackColour);
    }

    /// <summary>
    /// Draws the coloured character on screen with background colour
    /// </summary>
    /// <param name="frontColour"></param>
    /// <param name="backColour"></param>
    /// <param name="character"></param>
    public static void DrawCharacter(short frontColour, short backColour, char character, int x, int y)
    {
        // Sets glyph, foreground and background together, so the cell's earlier colours do not
        // matter.
        if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) return;
        screen[x, y].Character = character;
        screen[x, y].FrontColour = frontColour;
        screen[x, y].BackColour = backColour;
    }

    /// <summary>
    /// Draws the coloured character on screen without bounds checking
    /// </summary>
    /// <param name="frontColour"></param>
    /// <param name="character"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void DrawCharacterRaw(short frontColour, char character, int x, int y)
    {
        // Has no bounds check. It suits callers whose coordinates are already known to be in
        // range; anything else throws.
        screen[x, y].Character = character;
        screen[x, y].FrontColour = frontColour;
    }

    /// <summary>
    /// Draws the coloured character on screen with background colour without bounds checking
    /// </summary>
    /// <param name="frontColour"></param>
    /// <param name="character"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void DrawCharacterRaw(short frontColour, short backColour, char character, int x, int y)
    {
        // Raw counterpart of the three-colour DrawCharacter, and like it overwrites the background
        // too.
        screen[x, y].Character = character;
        screen[x, y].FrontColour = frontColour;
        screen[x, y].BackColour = backColour;
    }

    /// <summary>
    /// Draws a single line on the screen
    /// </summary>
    public static void DrawButton(string text, short backColour, int xStart, int yStart)
    {
        // Zero padding gives a box exactly one cell wider than the text on each side.
        DrawButton(text, backColour, xStart, yStart, 0);
    }

    /// <summary>
    /// Draws a single line on the screen
    /// </summary>
    public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding)
    {
        // The box is three rows tall and its xEnd is exclusive. For example, "OK" with padding 1
        // at x gives xEnd = x+2+2+2 = x+6, so columns x..x+5 hold corner, pad, O, K, pad, corner.
        // The text sits on the middle row at x+2.
        DrawRoundedBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);
        DrawText(text, xStart + 1 + padding, yStart + 1);
    }

    /// <summary>
    /// Draws a single line on the screen
    /// </summary>
    public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding, char highlightCharacter)
    {
        DrawRoundedBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);
        // Same geometry as the padded overload. The label is then drawn through the highlighting
        // DrawText, so one letter or the word "space" is recoloured.
        DrawText(text, xStart + 1 + padding, yStart + 1, highlightCharacter);
    }

    /// <summary>
    /// Draws text on the screen, including the break lines, without wrap
    /// </summary>
    /// <param name="text"></param>
    /// <param name="xStart"></param>
    /// <param name="yStart"></param>
    public static void DrawMultilineText(string text, int xStart, int yStart)
    {
        //add break
        text += "<br/>";

        // The appended break leaves one extra empty element at the end. For "a<br/>b", lines is
        // ["a", "b", ""]. Here the empty entry draws nothing and only advances j.
        var lines = text.Split("<br/>");
        int j = 0;
        foreach (var line in lines)
        {
            char[] charArray = line.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                // Only the right edge is checked here; left, top and bottom clipping is left to
                // DrawCharacter. '₧' is skipped, leaving whatever the cell already shows.
                if (xStart + i < ProgramState.screenWidth
                    && charArray[i] != '₧')
                {
                        DrawCharacter(15, charArray[i], xStart + i, yStart + j);
                }
            }
            // Each segment goes on the next row. Nothing wraps, so characters past the right edge
            // are simply dropped.
            j++;
        }
    }

    /// <summary>
    /// Draws multiline button on the screen, including the break lines, without wrap
    /// </summary>
    /// <param name="text"></param>
    /// <param name="xStart"></param>
    /// <param name="yStart"></param>
    public static void DrawMultilineButton(string text, short backColour, int xStart, int yStart, int padding)
    {
        // The extra empty element this creates is counted in lines.Length below, and that count
        // sets the box height.
        text += "<br/>";

        var lines = text.Split("<br/>");
        int j = 0;
        int lineLength = 0;
        foreach (var line in lines)
        {
            // The longest segment sets the box width, so shorter lines leave blank box cells to
            // their right.
            if (line.Length > lineLength) lineLength = line.Length;
        }
        // For "a<br/>b", lines.Length is 3, so yEnd = yStart+4. That covers rows yStart..yStart+3:
        // top border row, "a", "b", bottom border row.
        DrawRoundedBox(backColour, xStart, yStart, xStart + lineLength + 2 + (padding * 2), yStart + lines.Length + 1);
        foreach (var line in lines)
        {
            char[] charArray = line.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                if (xStart + i < ProgramState.screenWidth
                    && charArray[i] != '₧')
                {
                    // Text starts one cell inside the border plus the padding, and one row below
                    // the top. Clipping still happens in DrawCharacter.
                    DrawCharacter(15, charArray[i], xStart + i + 1 + padding, yStart + j + 1);
                }
            }
            j++;
        }
    }

    /// <summary>
    /// Draws outlined multiline button on the screen, including the break lines, without wrap
    /// </summary>
    /// <param name="text"></param>
    /// <param name="xStart"></param>
    /// <param name="yStart"></param>
    public static void DrawMultilineButton(string text, short borderColour, short backColour, int xStart, int yStart, int padding)
    {
        // Same split as the single-colour overload; lines.Length again counts the trailing empty
        // element.
        text += "<br/>";

        var lines = text.Split("<br/>");
        int j = 0;
        int lineLength = 0;
        foreach (var line in lines)
        {
            if (line.Length > lineLength) lineLength = line.Length;
        }
        // The rounded box is drawn first in the border colour, then DrawBox repaints its interior.
        // Reversing the two calls would cover the interior with the border colour.
        DrawRoundedBox(borderColour, xStart, yStart, xStart + lineLength + 2 + (padding * 2), yStart + lines.Length);
        // The interior is inset by one cell on every side, leaving a one-cell ring of
        // borderColour. With lineLength 3 and padding 0, the outer columns are x..x+4 and the
        // inner columns x+1..x+3.
        DrawBox(backColour, xStart + 1, yStart + 1, xStart + lineLength + 1 + (padding * 2), yStart + lines.Length - 1);
        foreach (var line in lines)
        {
            char[] charArray = line.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                if (xStart + i < ProgramState.screenWidth
                    && charArray[i] != '₧')
                {
                    // Characters are placed at the same offsets as in the single-colour overload,
                    // with colour 15 foreground.
                    DrawCharacter(15, charArray[i], xStart + i + 1 + padding, yStart + j + 1);
                }
            }
            j++;
        }
    }

    /// <summary>
    /// Draws a single line on the screen
    /// </summary>
    public static void DrawText(string text, int xStart, int yStart)
    {
        // Draws in colour 15 with no background change. '₧' cells are skipped, and text is clipped
        // at the right edge.
        char[] charArray = text.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                    DrawCharacter(15, charArray[i], xStart + i, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a single line on the screen with a highlighted character
    /// </summary>
    public static void DrawText(string text, int xStart, int yStart, char highlightCharacter)
    {
        // Draws the text first, then recolours cells in place. A space as the highlight means
        // "mark the word space": "Press Space" finds index 6 and marks cells xStart+6 to
        // xStart+10.
        DrawText(text, xStart, yStart);
        if (highlightCharacter == ' ')
        {
            int spaceIndex = text.ToLower().IndexOf("space");
            if (spaceIndex > -1)
            {
                for (int i = spaceIndex; i < spaceIndex + 5; i++)
                {
                    // These writes go straight to `screen`, so this method checks bounds itself
                    // instead of relying on DrawCharacter.
                    if (xStart + i >= 0 && xStart + i < ProgramState.screenWidth
                        && yStart >= 0 && yStart < ProgramState.screenHeight)
                    {
                        // highlightCharacterMode decides whether colour 4 goes on the foreground
                        // or on the background.
                        if (ProgramState.highlightCharacterMode)
                            screen[xStart + i, yStart].FrontColour = 4;
                        else screen[xStart + i, yStart].BackColour = 4;
                    }
                }
            }
        }
        else
        {
            // Only the first match is marked. The text is lower-cased before searching, so "Play"
            // matches highlight 'p' at index 0.
            int index = text.ToLower().IndexOf(highlightCharacter);
            if (index > -1
                && xStart + index >= 0 && xStart + index < ProgramState.screenWidth
                && yStart >= 0 && yStart < ProgramState.screenHeight)
            {
                if (ProgramState.highlightCharacterMode)
                    screen[xStart + index, yStart].FrontColour = 4;
                else screen[xStart + index, yStart].BackColour = 4;
            }
        }
    }

    /// <summary>
    /// Draws a single coloured line on the screen
    /// </summary>
    public static void DrawColouredText(string text, short colour, int xStart, int yStart)
    {
        // Same as DrawText but with a caller-chosen foreground colour.
        char[] charArray = text.ToCharArray();
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(colour, charArray[i], xStart + i, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a single coloured line on the screen with the last character on the xStart for right alignment
    /// </summary>
    public static void DrawColouredRightText(string text, short colour, int xStart, int yStart)
    {
        char[] charArray = text.ToCharArray();
        // Shifting by Length-1 puts the last character on the given xStart: "abc" at 10 starts at
        // 8 and ends at 10. An empty string shifts xStart by +1 and draws nothing.
        xStart -= charArray.Length - 1;
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(colour, charArray[i], xStart + i, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a single line on the screen
    /// </summary>
    public static void DrawCentreText(string text, int xStart, int yStart)
    {
        char[] charArray = text.ToCharArray();
        // Integer halving: "abc" at 10 covers 9..11, while "abcd" at 10 covers 8..11, so
        // even-length text sits one cell right of exact centre.
        xStart -= charArray.Length / 2;
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(15, charArray[i], xStart + i, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a single line on the screen with a highlighted character
    /// </summary>
    public static void DrawCentreText(string text, int xStart, int yStart, char highlightCharacter)
    {
        // Same centring as the plain overload. The highlight offset below is measured from this
        // shifted start.
        char[] charArray = text.ToCharArray();
        xStart -= charArray.Length / 2;
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(15, charArray[i], xStart + i, yStart);
            }
        }
        //draw highlighted character
        int index = text.ToLower().IndexOf(highlightCharacter);
        // index counts from the start of the text, so adding the already-shifted xStart lands on
        // the drawn character. Only the first occurrence is marked.
        if (index > -1
            && xStart + index >= 0 && xStart + index < ProgramState.screenWidth
            && yStart >= 0 && yStart < ProgramState.screenHeight)
        {
            if (ProgramState.highlightCharacterMode)
                screen[xStart + index, yStart].FrontColour = 4;
            else screen[xStart + index, yStart].BackColour = 4;
        }
    }

    /// <summary>
    /// Draws a single line on the screen with last character aligned with XStart
    /// </summary>
    public static void DrawRightText(string text, int xStart, int yStart)
    {
        char[] charArray = text.ToCharArray();
        // Same right alignment as DrawColouredRightText, in colour 15.
        xStart -= charArray.Length - 1;
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(15, charArray[i], xStart + i, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a single line on the screen with a highlighted character with last character aligned with XStart
    /// </summary>
    public static void DrawRightText(string text, int xStart, int yStart, char highlightCharacter)
    {
        char[] charArray = text.ToCharArray();
        // The text is shifted left before drawing, so the highlight below uses the shifted start.
        xStart -= charArray.Length - 1;
        for (int i = 0; i < charArray.Length; i++)
        {
            if (xStart + i < ProgramState.screenWidth
                && charArray[i] != '₧')
            {
                DrawCharacter(15, charArray[i], xStart + i, yStart);
            }
        }
        //draw highlighted character
        int index = text.ToLower().IndexOf(highlightCharacter);
        // Bounds are checked explicitly because the highlight writes `screen` directly. The mode
        // flag picks foreground or background for colour 4.
        if (index > -1
            && xStart + index >= 0 && xStart + index < ProgramState.screenWidth
            && yStart >= 0 && yStart < ProgramState.screenHeight)
        {
            if (ProgramState.highlightCharacterMode)
                screen[xStart + index, yStart].FrontColour = 4;
            else screen[xStart + index, yStart].BackColour = 4;
        }
    }

    /// <summary>
    /// Draws a marquee on the screen
    /// </summary>
    public static void DrawMarquee(string text, int xStart, int yStart, int xEnd)
    {
        // The text loops through a virtual strip of length text length plus window width, with the
        // part after the text left blank. With "Hi", xStart 0 and xEnd 5, length is 7. At
        // marqueeIndex 0, x=0 shows 'H' and x=1 shows 'i'. At marqueeIndex 1, x=0 shows 'i'.
        char[] charArray = text.ToCharArray();
        int length = charArray.Length + (xEnd - xStart);
        for (int x = xStart; x < xEnd; x++)
        {
            // Strip positions past the text draw nothing and leave the cell's old content, so the
            // area must be cleared first if stale characters matter.
            if ((x + ProgramState.marqueeIndex) % length < charArray.Length
                && (charArray[(x + ProgramState.marqueeIndex) % length]
                != '₧'))
            {
                DrawCharacter(15, charArray[(x + ProgramState.marqueeIndex) % length], x, yStart);
            }
        }
    }

    /// <summary>
    /// Draws a box in the given colour
    /// </summary>
    public static void DrawBox(short colour, int xStart, int yStart, int xEnd, int yEnd)
    {
        // xEnd and yEnd are exclusive. Each in-range cell gets a space and the box colour as
        // background; its foreground is left unchanged.
        for (int x = xStart; x < xEnd; x++)
        {
            for (int y = yStart; y < yEnd; y++)
            {
                if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                {
                    screen[x, y].Character = ' ';
                    screen[x, y].BackColour = colour;
                }
            }
        }
    }

    /// <summary>
    /// Draws a rounded box in the given colour
    /// </summary>
    public static void DrawRoundedBox(short colour, int xStart, int yStart, int xEnd, int yEnd)
    {
        // End coordinates are exclusive. With xStart 0, xEnd 4, yStart 0 and yEnd 3, the corners
        // are (0,0), (3,0), (0,2) and (3,2).
        for (int x = xStart; x < xEnd; x++)
        {
            for (int y = yStart; y < yEnd; y++)
            {
                // Top corners get a lower half block in the box colour over the cell's existing
                // background, so the top edge looks rounded. A one-row box takes the top-corner
                // case.
                if ((x == xStart && y == yStart) || (x == xEnd - 1 && y == yStart))
                {
                    DrawCharacter(colour, '▄', x, y);
                }
                else if ((x == xStart && y == yEnd - 1) || (x == xEnd - 1 && y == yEnd - 1))
                {
                    // Bottom corners use the upper half block for the same rounded look.
                    DrawCharacter(colour, '▀', x, y);
                }
                else if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                {
                    // Cells other than corners are filled directly, so this branch has its own
                    // bounds check; the corners are clipped by DrawCharacter.
                    screen[x, y].Character = ' ';
                    screen[x, y].BackColour = colour;
                }
            }
        }
    }

    /// <summary>
    /// Draws a line in the given colour
    /// </summary>
    public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY)
    {
        // Straight lines include both endpoints whatever their order. Otherwise an L is drawn:
        // horizontal along startY, then vertical at endX, with a corner glyph at (endX, startY).
        if (startX == endX)
        {
            if (startY > endY) for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '│', startX, i);
            else for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '│', startX, i);
        }
        else if (startY == endY)
        {
            if (startX > endX) for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '─', i, startY);
            else for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '─', i, startY);
        }
        else if (startX < endX)
        {
            // For example, (0,0) to (3,2) draws '─' on x 0..3 at y 0, '│' on y 0..2 at x 3, then
            // '┐' at (3,0). The corner is drawn last so it overwrites both line glyphs at the
            // joint.
            if (startY < endY)
            {
                for (int i = startX; i <= endX; i++)
                {
                    DrawCharacter(frontColour, '─', i, startY);
                }
                for (int i = startY; i <= endY; i++)
                {
                    DrawCharacter(frontColour, '│', endX, i);
                }
                DrawCharacter(frontColour, '┐', endX, startY);
            }
            else
            {
                for (int i = startX; i <= endX; i++)
                {
                    DrawCharacter(frontColour, '─', i, startY);
                }
                for (int i = endY; i <= startY; i++)
                {
                    DrawCharacter(frontColour, '│', endX, i);
                }
                // The line goes up from startY to the corner, so the joint at the top-right of the
                // vertical run gets '┘'.
                DrawCharacter(frontColour, '┘', endX, startY);
            }
        }
        else
        {
            // startX is greater than endX here, so the horizontal run is walked from endX upward
            // and the corner sits at its left end.
            if (startY < endY)
            {
                for (int i = endX; i <= startX; i++)
                {
                    DrawCharacter(frontColour, '─', i, startY);
                }
                for (int i = startY; i <= endY; i++)
                {
                    DrawCharacter(frontColour, '│', endX, i);
                }
                DrawCharacter(frontColour, '┌', endX, startY);
            }
            else
            {
                for (int i = endX; i <= startX; i++)
                {
                    DrawCharacter(frontColour, '─', i, startY);
                }
                for (int i = endY; i <= startY; i++)
                {
                    DrawCharacter(frontColour, '│', endX, i);
                }
                DrawCharacter(frontColour, '└', endX, startY);
            }
        }
    }

    /// <summary>
    /// Draws a line in the given colour
    /// </summary>
    public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY, byte direction)
    {
        // Direction 1 or 3 gives horizontal-first Ls, the same shape as the five-argument
        // overload; GetArrow4 maps 1 and 3 to the sideways arrows. Any other value runs vertical
        // first.
        if (direction != 1 && direction != 3)
        {
            // Vertical-first branch. For example, (0,0) to (3,2) with direction 0 draws '│' on y
            // 0..2 at x 0, '─' on x 0..3 at y 2, then '└' at (0,2).
            if (startY < endY)
            {
                if (startX < endX)
                {
                    for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '│', startX, i);
                    for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '─', i, endY);
                    DrawCharacter(frontColour, '└', startX, endY);
                }
                else
                {
                    for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '│', startX, i);
                    for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '─', i, endY);
                    DrawCharacter(frontColour, '┘', startX, endY);
                }
            }
            else
            {
                if (startX < endX)
                {
                    for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '│', startX, i);
                    for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '─', i, endY);
                    DrawCharacter(frontColour, '┌', startX, endY);
                }
                else
                {
                    for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '│', startX, i);
                    for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '─', i, endY);
                    DrawCharacter(frontColour, '┐', startX, endY);
                }
            }
        }
        else
        {
            // Horizontal-first branch. It matches the non-straight cases of the five-argument
            // DrawLine glyph for glyph.
            if (startX < endX)
            {
                if (startY < endY)
                {
                    for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '─', i, startY);
                    for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '│', endX, i);
                    DrawCharacter(frontColour, '┐', endX, startY);
                }
                else
                {
                    for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '─', i, startY);
                    for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '│', endX, i);
                    DrawCharacter(frontColour, '┘', endX, startY);
                }
            }
            else
            {
                if (startY < endY)
                {
                    for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '─', i, startY);
                    for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '│', endX, i);
                    DrawCharacter(frontColour, '┌', endX, startY);
                }
                else
                {
                    for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '─', i, startY);
                    for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '│', endX, i);
                    DrawCharacter(frontColour, '└', endX, startY);
                }
            }
        }
    }

    /// <summary>
    /// Draws a thicker line in the given colour
    /// </summary>
    public static void DrawThickLine(short frontColour, int startX, int startY, int endX, int endY)
    {
        // Vertical runs use '█' and horizontal runs '■'. Both endpoints are included, as in
        // DrawLine.
        if (startX == endX)
        {
            if (startY > endY) for (int i = endY; i <= startY; i++) DrawCharacter(frontColour, '█', startX, i);
            else for (int i = startY; i <= endY; i++) DrawCharacter(frontColour, '█', startX, i);
        }
        else if (startY == endY)
        {
            if (startX > endX) for (int i = endX; i <= startX; i++) DrawCharacter(frontColour, '■', i, startY);
            else for (int i = startX; i <= endX; i++) DrawCharacter(frontColour, '■', i, startY);
        }
        else if (startX < endX)
        {
            if (startY < endY)
            {
                for (int i = startX; i <= endX; i++)
                {
                    DrawCharacter(frontColour, '■', i, endY);
                }
                for (int i = startY; i <= endY; i++)
                {
                    DrawCharacter(frontColour, '█', startX, i);
                }
                // A full block at the joint replaces whichever run glyph was drawn there last.
                DrawCharacter(frontColour, '█', startX, endY);
            }
            else
            {
                for (int i = startX; i <= endX; i++)
                {
                    DrawCharacter(frontColour, '■', i, endY);
                }
                for (int i = endY; i <= startY; i++)
                {
                    DrawCharacter(frontColour, '█', startX, i);
                }
                DrawCharacter(frontColour, '█', startX, endY);
            }
        }
        else
        {
            // Here startX is greater than endX, so the L is horizontal along startY and vertical
            // at endX, with the solid joint at (endX, startY).
            if (startY < endY)
            {
                for (int i = endX; i <= startX; i++)
                {
                    DrawCharacter(frontColour, '■', i, startY);
                }
                for (int i = startY; i <= endY; i++)
                {
                    DrawCharacter(frontColour, '█', endX, i);
                }
                DrawCharacter(frontColour, '█', endX, startY);
            }
            else
            {
                for (int i = endX; i <= startX; i++)
                {
                    DrawCharacter(frontColour, '■', i, startY);
                }
                for (int i = endY; i <= startY; i++)
                {
                    DrawCharacter(frontColour, '█', endX, i);
                }
                DrawCharacter(frontColour, '█', endX, startY);
            }
        }
    }

    /// <summary>
    /// Get the arrow character based on the direction of an object between 0 and 3 (clockwise from up)
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    public static char GetArrow4(byte direction)
    {
        // Any value outside 0..3 falls back to the up arrow.
        switch (direction)
        {
            case 0:
                return '▲';
            case 1:
                return '►';
            case 2:
                return '▼';
            case 3:
                return '◄';
            default:
                return '▲';
        }
    }

    /// <summary>
    /// Get the arrow character based on the direction of an object between 0 and 11
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    public static char GetArrow12(byte direction)
    {
        // Only direction modulo 4 matters, in the order up, left, down, right, so 7 gives '►'.
        // That is not the same order as GetArrow4, where 1 is right. Values of 12 or more give
        // '▲'.
        switch (direction)
        {
            case 0:
            case 4:
            case 8:
                return '▲';
            case 1:
            case 5:
            case 9:
                return '◄';
            case 2:
            case 6:
            case 10:
                return '▼';
            case 3:
            case 7:
            case 11:
                return '►';
            default:
                return '▲';
        }
    }

    /// <summary>
    /// Get the arrow character based on the direction of an object between 0 and 360 (clockwise from up)
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    public static char GetArrowDirection(int direction)
    {
        // Each upper bound is inclusive, so 15 gives '▲' and 16 gives '►'. After the first band,
        // the four arrows repeat every 120 in 30-wide bands: 30 gives '►', 100 gives '◄' and 130
        // gives '▲'. Negative values and values above 345 give '▲'.
        if (direction <= 15) return '▲';
        else if (direction <= 45) return '►';
        else if (direction <= 75) return '▼';
        else if (direction <= 105) return '◄';
        else if (direction <= 135) return '▲';
        else if (direction <= 165) return '►';
        else if (direction <= 195) return '▼';
        else if (direction <= 225) return '◄';
        else if (direction <= 255) return '▲';
        else if (direction <= 285) return '►';
        else if (direction <= 315) return '▼';
        else if (direction <= 345) return '◄';
        else return '▲';
    }

    /// <summary>
    /// Draws a horizontal line of a character
    /// </summary>
    public static void DrawHorizontalLine(char character, short colour, int startX, int y, int endX)
    {
        // endX is exclusive, so startX greater than or equal to endX draws nothing.
        for (int i = startX; i < endX; i++) DrawCharacter(colour, character, i, y);
    }

    /// <summary>
    /// Draws a vertical line of a character
    /// </summary>
    public static void DrawVerticalLine(char character, short colour, int x, int startY, int endY)
    {
        // endY is exclusive, matching DrawHorizontalLine.
        for (int i = startY; i < endY; i++) DrawCharacter(colour, character, x, i);
    }

    /// <summary>
    /// Draws an main menu button.
    /// </summary>
    /// <param name="colour"></param>
    /// <param name="text"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void DrawMenuButton(short colour, short tintColour, string text, char highlightCharacter, int x, int y, bool enabled)
    {
        // A disabled button ignores the passed colours and is drawn without a highlighted letter.
        if (!enabled)
        {
            colour = 8;  //dark grey
            tintColour = 7;   //grey
        }
        // The button is a fixed 30 by 4 cells. Column 0 is in the tint colour, column 29 in the
        // main colour, and interior top cells put a tint upper half over the main background to
        // give a lighter rim.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (i == 0)
                {
                    if (j == 0)
                    {
                        // The top corner half blocks keep whatever background the cell had, which
                        // gives the rounded look against the surroundings.
                        DrawCharacter(tintColour, '▄', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(tintColour, '█', x + i, y + j);
                    }
                }
                else if (i == 29)
                {
                    if (j == 0)
                    {
                        DrawCharacter(colour, '▄', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(colour, colour, '█', x + i, y + j);
                    }
                }
                else
                {
                    if (j == 0)
                    {
                        DrawCharacter(tintColour, colour, '▀', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(colour, colour, '█', x + i, y + j);
                    }
                }
            }
        }
        if (enabled)
        {
            // Text is centred on column x+15, the middle of the 30-cell button, on the third row.
            DrawCentreText(text, x + 15, y + 2, highlightCharacter);
        }
        else DrawCentreText(text, x + 15, y + 2);
    }

    /// <summary>
    /// Displays a close windowed object
    /// </summary>
    public static void DrawWindow(string title, short colour, int startX, int startY, int endX, int endY)
    {
        // The given end points are scaled by GameState.windowScale and truncated, while the start
        // stays fixed. A 40-wide request at scale 0.5 becomes 20 cells wide.
        int width = (int)((endX - startX) * GameState.windowScale);
        int height = (int)((endY - startY) * GameState.windowScale);
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Edge cells form a solid frame in `colour`, with half-block corners over the
                // existing background. Interior cells become spaces with foreground 15 and
                // background 0.
                if (i == 0 || i == width - 1 || j == 0 || j == height - 1)
                {
                    if ((i == 0 && j == 0) || (i == width - 1 && j == 0))    //corners
                    {
                        DrawCharacter(colour, '▄', startX + i, startY + j);
                    }
                    else if ((i == 0 && j == height - 1) || (i == width - 1 && j == height - 1))    //corners
                    {
                        DrawCharacter(colour, '▀', startX + i, startY + j);
                    }
                    else
                    {
                        DrawCharacter(colour, colour, '█', startX + i, startY + j);
                    }
                }
                else
                {
                    DrawCharacter(15, 0, ' ', startX + i, startY + j);
                }
            }
        }
        // The 'X' goes in the second-to-last column of row 1. The title is drawn afterwards, so a
        // title long enough to reach that column covers it.
        DrawCharacter(4, 'X', startX + width - 2, startY + 1);
        DrawText(title, startX + 1, startY + 1);
    }

    /// <summary>
    /// Draws cosmos information
    /// </summary>
    /// <param name="name"></param>
    /// <param name="version"></param>
    /// <param name="date"></param>
    /// <param name="doggos"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="highlighted"></param>
    public static void DrawCosmosInfo(string name, string version, string date, bool doggos, int x, int y, bool highlighted)
    {
        // Highlighted cards use the interface action colour, others use 8. The tint is a
        // brightened form of whichever colour is picked.
        short backColour = highlighted ? ProgramState.actionInterfaceColour : (short)8;
        short tintColour = Colour.Brighten(backColour);
        // The card is a fixed 60 by 5 cells. It is built like DrawMenuButton but also has bottom
        // corner half blocks, and its tint rim runs across row 0 and down column 0.
        for (int i = 0; i < 60; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (i == 0)
                {
                    if (j == 0)
                    {
                        DrawCharacter(tintColour, '▄', x + i, y + j);
                    }
                    else if (j == 4)
                    {
                        DrawCharacter(tintColour, '▀', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(tintColour, '█', x + i, y + j);
                    }
                }
                else if (i == 59)
                {
                    if (j == 0)
                    {
                        DrawCharacter(backColour, '▄', x + i, y + j);
                    }
                    else if (j == 4)
                    {
                        DrawCharacter(backColour, '▀', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(backColour, backColour, '█', x + i, y + j);
                    }
                }
                else
                {
                    if (j == 0)
                    {
                        DrawCharacter(tintColour, backColour, '▀', x + i, y + j);
                    }
                    else
                    {
                        DrawCharacter(backColour, backColour, '█', x + i, y + j);
                    }
                }
            }
        }
        // A 6 by 3 area (x+2..x+7, y+1..y+3) is cleared to background 0 before the frame image is
        // drawn into it. The doggos flag picks frame 33 or 32.
        DrawBox(0, x + 2, y + 1, x + 8, y + 4);
        ImageDrawUtil.DrawCharacterFrame(doggos ? (byte)33 : (byte)32, x + 2, y + 1);
        // Name, date and version go on rows 1 to 3, starting at column x+10 to the right of the
        // image area.
        DrawText(name, x + 10, y + 1);
        DrawText(date, x + 10, y + 2);
        DrawText(version, x + 10, y + 3);
        if (highlighted)
        {
            // Both labels are right-aligned so their last character sits at x+57. They use the
            // language lookup and highlight 'p' and 't' respectively.
            DrawRightText(ProgramState.language.GetText("play"), x + 60 - 3, y + 1, 'p');
            DrawRightText(ProgramState.language.GetText("delete"), x + 60 - 3, y + 3, 't');
        }
    }

    /// <summary>
    /// Draws a diagonal line, thicker for steeper lines
    /// </summary>
    public static void DrawDiagonalLine(short colour, int startX, int startY, int endX, int endY)
    {
        // Equal endpoints draw a single cell.
        if (startX == endX)
        {
            if (startY == endY)
            {
                DrawCharacter(colour, '█', startX, startY);
                return;
            }
            // Unlike DrawLine, the straight cases exclude the larger end: (2,1) to (2,4) fills y
            // 1..3 only.
            for (int y = global::System.Math.Min(startY, endY); y < global::System.Math.Max(startY, endY); y++) DrawCharacter(colour, '█', startX, y);
        }
        else if (startY == endY)
        {
            for (int x = global::System.Math.Min(startX, endX); x < global::System.Math.Max(startX, endX); x++) DrawCharacter(colour, '█', x, startY);
        }
        else
        {
            // Swapping ensures startX is less than endX, so diffX is positive and the loops can
            // count upward.
            if (endX < startX)
            {
                int tempX = endX;
                endX = startX;
                startX = tempX;
                int tempY = endY;
                endY = startY;
                startY = tempY;
            }
            double diffX = endX - startX;
            double diffY = endY - startY;
            // When the line is steeper than 45 degrees, it steps through y and interpolates x;
            // otherwise it steps through x. That gives one cell per step along the longer axis,
            // and the far endpoint is excluded.
            if (diffX < global::System.Math.Abs(diffY))
            {
                for (int i = global::System.Math.Min(startY, endY); i < global::System.Math.Max(startY, endY); i++)
                {
                    // For (0,0) to (2,6), y runs 0..5 and x = 2*y/6 truncated gives 0,0,0,1,1,1.
                    // For (0,6) to (2,0), y runs 0..5 and x = (6-y)/3 truncated gives 2,1,1,1,0,0.
                    DrawCharacter(colour, '█', (int)(startX + diffX * (i - startY) / diffY), i);
                }
            }
            else
            {
                for (int i = startX; i < endX; i++)
                {
                    // For (0,0) to (4,2), x runs 0..3 and y = 2*x/4 truncated gives 0,0,1,1.
                    DrawCharacter(colour, '█', i, (int)(startY + diffY * (i - startX) / diffX));
                }
            }
        }
    }

}
