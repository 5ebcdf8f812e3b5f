/*
 * Draws the current cutscene slide: one to three images above three centred text lines, laid out
 * by the slide's mode. The cutscene and slide are picked by the GameState indices, and animated
 * modes choose their image from cutsceneFrame, which this code only reads.
 */
namespace Game {

    class CutsceneRenderer {

        public void Draw() {
            // A slide index equal to or past the slide count draws an empty frame instead of
            // indexing past the array.
            if(GameState.cutsceneSlide < Resource.cutscenes[GameState.cutsceneIndex].slides.Length) {
                CutsceneSlide slide = Resource.cutscenes[GameState.cutsceneIndex].slides[GameState.cutsceneSlide];
                // Modes 0 to 3 are handled; any other mode value draws nothing at all, not even
                // text.
                switch(slide.mode) {
                    case 0: //standard
                        if(slide.hasImage1) {
                            // Single images sit 16 columns left of and 6 rows above the screen
                            // centre; text starts 8 rows below the centre, one line per row.
                            ImageDrawUtil.DrawImage(slide.image1, ProgramState.midScreenX - 16, ProgramState.midScreenY - 6);
                        }
                        Graphics2D.DrawCentreText(slide.topLine, ProgramState.midScreenX, ProgramState.midScreenY + 8);
                        Graphics2D.DrawCentreText(slide.middleLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 1);
                        Graphics2D.DrawCentreText(slide.bottomLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 2);
                        break;
                    case 1: //double
                        // Both images are required; if either is missing only the text is drawn.
                        // An even cutsceneFrame shows image1 and an odd one shows image2.
                        if(slide.hasImage1 && slide.hasImage2) {
                            ImageDrawUtil.DrawImage(GameState.cutsceneFrame % 2 == 0 ? slide.image1 : slide.image2, ProgramState.midScreenX - 16, ProgramState.midScreenY - 6);
                        }
                        Graphics2D.DrawCentreText(slide.topLine, ProgramState.midScreenX, ProgramState.midScreenY + 8);
                        Graphics2D.DrawCentreText(slide.middleLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 1);
                        Graphics2D.DrawCentreText(slide.bottomLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 2);
                        break;
                    case 2: //triple
                        if(slide.hasImage1 && slide.hasImage2 && slide.hasImage3) {
                            // Frames 0, 3, 6 show image1, frames 1, 4, 7 show image2 and frames 2,
                            // 5, 8 show image3.
                            switch(GameState.cutsceneFrame % 3) {
                                case 0:
                                    ImageDrawUtil.DrawImage(slide.image1, ProgramState.midScreenX - 16, ProgramState.midScreenY - 6);
                                    break;
                                case 1:
                                    ImageDrawUtil.DrawImage(slide.image2, ProgramState.midScreenX - 16, ProgramState.midScreenY - 6);
                                    break;
                                case 2:
                                    ImageDrawUtil.DrawImage(slide.image3, ProgramState.midScreenX - 16, ProgramState.midScreenY - 6);
                                    break;
                            }
                        }
                        Graphics2D.DrawCentreText(slide.topLine, ProgramState.midScreenX, ProgramState.midScreenY + 8);
                        Graphics2D.DrawCentreText(slide.middleLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 1);
                        Graphics2D.DrawCentreText(slide.bottomLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 2);
                        break;
                    case 3: //left right
                        if(slide.hasImage2) {
                            // Image2 goes on the right, 6 columns left of centre, and image1 on
                            // the left, 26 columns left of centre; image1 is drawn second, so it
                            // covers image2 wherever they overlap.
                            ImageDrawUtil.DrawImage(slide.image2, ProgramState.midScreenX - 6, ProgramState.midScreenY - 6);
                        }
                        if(slide.hasImage1) {
                            ImageDrawUtil.DrawImage(slide.image1, ProgramState.midScreenX - 26, ProgramState.midScreenY - 6);
                        }
                        Graphics2D.DrawCentreText(slide.topLine, ProgramState.midScreenX, ProgramState.midScreenY + 8);
                        Graphics2D.DrawCentreText(slide.middleLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 1);
                        Graphics2D.DrawCentreText(slide.bottomLine, ProgramState.midScreenX, ProgramState.midScreenY + 8 + 2);
                        break;
                }
            }
        }

    }
}
