/*
 * Draws the transmissions panel for the message selected by GameState.viewingTransmission, or an
 * empty panel when there is none. The panel holds a portrait frame on the left and the message
 * text on the right, with an index and scroll hint below, and grows with the message's line count.
 * The portrait and the text are each swapped for distorted versions under the conditions checked
 * in DrawTransmission.
 */
using System;

namespace Game {
    class TransmissionsRenderer {

        private readonly Random random;

        public TransmissionsRenderer() {
            random = new Random();
        }

        public void Draw() {
            if(ProgramState.showUi) {
                DrawCurrentTransmission(1, 10);
            }
        }

        private void DrawCurrentTransmission(int x, int y) {

            Transmission transmission = null;
            // A null list or an index past its end both fall back to the empty panel.
            if(GameState.transmissions != null && GameState.viewingTransmission < GameState.transmissions.Count) {
                transmission = GameState.transmissions[GameState.viewingTransmission];
            }

            DrawTransmission(transmission, x, y);
        }

        private void DrawTransmission(Transmission transmission, int x, int y) {
            if(transmission == null) {
                DrawNoTransmission(x, y);
                return;
            }

            // The outer box spans 9 + lineCount rows, and the footer sits at y + 7 + lineCount.
            int height = transmission.lineCount;

            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + 1 + 64 + 1, y + 1 + 8 + height);
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions"), x + 1, y + 1, 'r');
            Graphics2D.DrawRoundedBox(0, x + 1, y + 3, x + 9, y + 7);
            Graphics2D.DrawRoundedBox(0, x + 10, y + 3, x + 64, y + 3 + 3 + height);
            // The portrait becomes frames 24 and 25, alternating with the 200 ms flash toggle,
            // when the transmission's own frame is one of them, when ship component 2 is set, or
            // while transmissionStaticUpdate lies in the future.
            if(transmission.frame == 24 || transmission.frame == 25 || GameState.shipComponents[2] || GameState.transmissionStaticUpdate > ProgramUtil.GetMillis()) {
                ImageDrawUtil.DrawCharacterFrame((byte)(ProgramState.flash ? 24 : 25), x + 2, y + 3);
            }
            else {
                ImageDrawUtil.DrawCharacterFrame(transmission.frame, x + 2, y + 3);
            }
            if(GameState.shipComponents[2] || (GameUtil.SystemHasInterference(GameState.systems[GameState.inSystem]) && !AttributeUtil.Contains(GameState.addons, 7))) {
                string text = "";
                // Text is split on <br/> and rebuilt with a <br/> after every line. For each
                // character Next(10) gives 0, 1 or 2 for a random uppercase letter, lowercase
                // letter or digit and 3 to 9 to keep it, so about 30% is replaced, afresh on each
                // frame.
                string[] lines = transmission.text.Split("<br/>");
                foreach(string line in lines) {
                    for(int j = 0; j < line.Length; j++) {
                        char c = line[j];

                        //scramble some letters
                        switch(random.Next(10)) {
                            case 0:
                                text += ((char)(65 + random.Next(26))).ToString();
                                break;
                            case 1:
                                text += ((char)(97 + random.Next(26))).ToString();
                                break;
                            case 2:
                                text += ((char)(48 + random.Next(10))).ToString();
                                break;
                            default:
                                text += c;
                                break;
                        }
                    }
                    text += "<br/>";
                }
                Graphics2D.DrawMultilineText(text, x + 11, y + 4);
            }
            else {
                Graphics2D.DrawMultilineText(transmission.text, x + 11, y + 4);
            }
            // The footer shows a one-based index over the list count.
            Graphics2D.DrawText(ProgramState.language.GetText("transmission", GameState.viewingTransmission + 1, GameState.transmissions.Count), x + 10, y + 4 + 3 + height);
            Graphics2D.DrawRightText(ProgramState.language.GetText("scrollTransmissions"), x + 64, y + 4 + 3 + height);
        }

        private void DrawNoTransmission(int x, int y) {
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + 1 + 64 + 1, y + 1 + 8);
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions"), x + 1, y + 1, 'r');
            Graphics2D.DrawRoundedBox(0, x + 1, y + 3, x + 9, y + 2 + 5);
            Graphics2D.DrawRoundedBox(0, x + 10, y + 3, x + 64, y + 6);
            Graphics2D.DrawText(ProgramState.language.GetText("noTransmissions"), x + 11, y + 4);
            // The empty panel passes viewingTransmission unchanged and a count of 0 when the list
            // is null.
            Graphics2D.DrawText(ProgramState.language.GetText("transmission", GameState.viewingTransmission, GameState.transmissions == null ? 0 : GameState.transmissions.Count), x + 10, y + 7);
        }
    }
}
