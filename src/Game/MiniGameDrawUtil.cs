/*
 * Draws mini game shapes from single characters through Graphics2D: a jagged rock clipped to a
 * rectangle, and a playing card's face or back centred on a cell. Both card methods share the same
 * sizing. They turn the centre into a top-left corner, draw a rounded box, then fill in its
 * contents.
 */
using System;

namespace Game {
  class MiniGameDrawUtil {
    public static void DrawRock(short frontColour, short backColour, int x, int y, int radius, char character, int angle, int topBound, int bottomBound, int leftBound, int rightBound) {
      // Spokes run every 20 degrees. The six at multiples of 60 reach only radius / 2 and the
      // other twelve reach the full radius. For radius 5 that gives 2-cell and 5-cell spokes, a
      // jagged outline.
      int outerRadius = radius / 2;
      for (int direction = 0; direction < 360; direction += 20) {
        int directionRadius = direction % 60 != 0 ? radius : outerRadius;
        for (int r = 1; r <= directionRadius; r++) {
          // angle rotates the whole pattern, and direction 0 yields a negative y offset. The y
          // offset is halved, so the shape is half as tall in cells as it is wide. The int casts
          // truncate toward zero.
          int xOffset = (int)(Math.Sin((angle + direction) * Constant.DEGREES_TO_RADIANS) * r);
          int yOffset = (int)(-Math.Cos((angle + direction) * Constant.DEGREES_TO_RADIANS) * r * 0.5);
          // Left and top bounds are inclusive, right and bottom exclusive. Points outside are
          // skipped, not clamped.
          if (x + xOffset >= leftBound && x + xOffset < rightBound && y + yOffset >= topBound && y + yOffset < bottomBound) {
            Graphics2D.DrawCharacter(frontColour, backColour, character, x + xOffset, y + yOffset);
          }
        }
      }

      // r starts at 1, so the centre cell is drawn here with the same clipping.
      if (x >= leftBound && x < rightBound && y >= topBound && y < bottomBound) {
        Graphics2D.DrawCharacter(frontColour, backColour, character, x, y);
      }
    }

    public static void DrawPlayingCardFront(byte card, int x, int y, bool sideways) {
      int width;
      int height;
      if (sideways) {
        // A sideways card is 14 by 5, not a plain swap of the upright 10 by 7.
        width = MiniGameConstant.CARD_HEIGHT * 2;
        height = MiniGameConstant.CARD_WIDTH / 2;

      }
      else {
        width = MiniGameConstant.CARD_WIDTH;
        height = MiniGameConstant.CARD_HEIGHT;
      }
      // x and y arrive as the centre and become the top-left corner. An upright card centred at
      // (20,10) starts at (15,7).
      x -= width / 2;
      y -= height / 2;

      Graphics2D.DrawRoundedBox(Constant.LIGHT_GREY, x, y, x + width, y + height);


      // Symbol
      short symbolColour;
      // Card 23 gives 23 % 13 + 1 = 11, shown as 'J'. It falls in the diamonds range of 13 to 25.
      byte number = (byte)((card % 13) + 1);
      char cardNumber;
      switch (number) {
        case 1: cardNumber = 'A'; break;
        case 11: cardNumber = 'J'; break;
        case 12: cardNumber = 'Q'; break;
        case 13: cardNumber = 'K'; break;
        // Only the first digit is kept, so 10 would show as '1'. The number == 10 branch below
        // adds the '0'.
        default: cardNumber = number.ToString()[0]; break;
      }

      char symbol;
      if (card < MiniGameConstant.DIAMONDS_ACE) { // Hearts
        symbol = '\u2665';
        symbolColour = Constant.RED;
      }
      else if (card < MiniGameConstant.CLUBS_ACE) { // Diamonds
        symbol = '\u2666';
        symbolColour = Constant.RED;
      }
      else if (card < MiniGameConstant.SPADES_ACE) { // Clubs
        symbol = '\u2663';
        symbolColour = Constant.BLACK;
      }
      else {
        symbol = '\u2660';
        symbolColour = Constant.BLACK;
      }
      // One-character ranks sit in the corner cells, with the suit symbol just inside two opposite
      // corners.
      if (number != 10) {
        if (sideways) {
          Graphics2D.DrawCharacter(symbolColour, symbol, x + 2, y + 1);
          Graphics2D.DrawCharacter(symbolColour, symbol, x + width - 3, y + height - 2);
        }
        else {
          Graphics2D.DrawCharacter(symbolColour, symbol, x + 1, y + 2);
          Graphics2D.DrawCharacter(symbolColour, symbol, x + width - 2, y + height - 3);
        }

        Graphics2D.DrawCharacter(symbolColour, cardNumber, x + 1, y + 1);
        Graphics2D.DrawCharacter(symbolColour, cardNumber, x + width - 2, y + height - 2);
      }
      else {
        // On sideways cards the symbols move one cell further inward to clear the two-character
        // rank.
        if (sideways) {
          Graphics2D.DrawCharacter(symbolColour, symbol, x + 3, y + 1);
          Graphics2D.DrawCharacter(symbolColour, symbol, x + width - 4, y + height - 2);
        }
        else {
          Graphics2D.DrawCharacter(symbolColour, symbol, x + 1, y + 2);
          Graphics2D.DrawCharacter(symbolColour, symbol, x + width - 2, y + height - 3);
        }
        Graphics2D.DrawCharacter(symbolColour, cardNumber, x + 1, y + 1);
        // The '1' and '0' pairs read as "10" in both corners.
        Graphics2D.DrawCharacter(symbolColour, cardNumber, x + width - 3, y + height - 2);
        Graphics2D.DrawCharacter(symbolColour, '0', x + 2, y + 1);
        Graphics2D.DrawCharacter(symbolColour, '0', x + width - 2, y + height - 2);
      }
    }

    /// <summary>
    /// Uses the same size and centring as the face.
    /// </summary>
    public static void DrawPlayingCardBack(int x, int y, bool sideways, short colour) {
      int width;
      int height;
      if (sideways) {
        width = MiniGameConstant.CARD_HEIGHT * 2;
        height = MiniGameConstant.CARD_WIDTH / 2;

      }
      else {
        width = MiniGameConstant.CARD_WIDTH;
        height = MiniGameConstant.CARD_HEIGHT;
      }
      x -= width / 2;
      y -= height / 2;

      Graphics2D.DrawRoundedBox(Constant.LIGHT_GREY, x, y, x + width, y + height);
      // Fills only the interior inside the box edge. For non-negative coordinates, it draws '▓'
      // where px and py share parity, a checkerboard.
      for (int px = x + 1; px < x + width - 1; px++) {
        for (int py = y + 1; py < y + height - 1; py++) {
          if (py % 2 == 0) {
            if (px % 2 == 0) {
              Graphics2D.DrawCharacter(colour, '▓', px, py);
            }
          }
          else {
            if (px % 2 == 1) {
              Graphics2D.DrawCharacter(colour, '▓', px, py);
            }
          }
        }
      }
    }
  }
}
