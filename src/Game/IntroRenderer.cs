/*
 * Renders one frame of the intro slideshow chosen by GameState.introSlide. The slide's colour and
 * puppet images are composed into GameState.bufferedIntroImage, and that buffer is drawn to the
 * screen. A 16-unit border is drawn over the buffer's edges, up to three caption lines are
 * revealed character by character, and GameState.fadeImage is laid over the four screen quadrants.
 * Draw only reads the slide index, the slide's textLength and the vibrate flag; it never changes
 * them.
 */
namespace Game
{
    class IntroRenderer
    {
        public void Draw()
        {
            // An introSlide at or past the slide count draws nothing at all.
            if (GameState.introSlide < Resource.introSlides.Length)
            {
                // Display current slide.
                Slide currentSlide = Resource.introSlides[GameState.introSlide];
                // The buffer is wiped to the slide's colour every frame, so puppet images from the
                // previous frame do not remain.
                ImageDrawUtil.WipeBuffer(GameState.bufferedIntroImage, currentSlide.wipeColour);

                if (currentSlide.slidePuppets != null)
                {
                    foreach (SlidePuppet puppet in currentSlide.slidePuppets)
                    {
                        // A vibrating puppet is moved one unit right or left depending on
                        // GameState.vibrate, so it jitters as that flag toggles; y is doubled
                        // while x is not.
                        ImageDrawUtil.BufferImage(GameState.bufferedIntroImage, puppet.image, (int)puppet.x + (puppet.vibrate ? (GameState.vibrate ? 1 : -1) : 0), (int)puppet.y * 2);
                    }
                }
                            
                ImageDrawUtil.DrawImage(GameState.bufferedIntroImage, 0, 0);

                // Letterbox.
                Graphics2D.DrawBox(0, 0, 0, 16, ProgramState.screenHeight);
                // The side columns span the full height, while the top and bottom strips only span
                // the width between them.
                Graphics2D.DrawBox(0, ProgramState.screenWidth - 16, 0, ProgramState.screenWidth, ProgramState.screenHeight);
                Graphics2D.DrawBox(0, 16, 0, ProgramState.screenWidth - 16, 16);
                Graphics2D.DrawBox(0, 16, ProgramState.screenHeight - 16, ProgramState.screenWidth - 16, ProgramState.screenHeight);

                // textLength counts revealed characters across the three lines in order. With
                // topLineLength 10 and middleLineLength 8, textLength 13 shows the whole top line,
                // the first 3 middle characters and no bottom line, since 13 is not above 18.
                if (currentSlide.topLine.Length > 0)
                {
                    if (currentSlide.textLength < currentSlide.topLineLength)
                    {
                        Graphics2D.DrawText(currentSlide.topLine.Substring(0, currentSlide.textLength), currentSlide.textX, currentSlide.textY);
                    }
                    else
                    {
                        Graphics2D.DrawText(currentSlide.topLine, currentSlide.textX, currentSlide.textY);
                    }
                }

                // The middle line starts only once textLength exceeds the top line's length, and
                // it is drawn one row below it.
                if (currentSlide.middleLine.Length > 0 && currentSlide.textLength > currentSlide.topLineLength)
                {
                    if (currentSlide.textLength - currentSlide.topLineLength < currentSlide.middleLineLength)
                    {
                        Graphics2D.DrawText(currentSlide.middleLine.Substring(0, currentSlide.textLength - currentSlide.topLineLength), currentSlide.textX, currentSlide.textY + 1);
                    }
                    else
                    {
                        Graphics2D.DrawText(currentSlide.middleLine, currentSlide.textX, currentSlide.textY + 1);
                    }
                }

                // The bottom line starts only after the top and middle lengths are used up, and it
                // is drawn two rows below the top.
                if (currentSlide.bottomLine.Length > 0 && currentSlide.textLength > currentSlide.topLineLength + currentSlide.middleLineLength)
                {
                    if (currentSlide.textLength - currentSlide.topLineLength - currentSlide.middleLineLength < currentSlide.bottomLineLength)
                    {
                        Graphics2D.DrawText(currentSlide.bottomLine.Substring(0, currentSlide.textLength - currentSlide.topLineLength - currentSlide.middleLineLength), currentSlide.textX, currentSlide.textY + 2);
                    }
                    else
                    {
                        Graphics2D.DrawText(currentSlide.bottomLine, currentSlide.textX, currentSlide.textY + 2);
                    }
                }

                // Fade.
                ImageDrawUtil.DrawImage(GameState.fadeImage, 0, 0);
                // The same fade image is placed at the origin of each screen quadrant.
                ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, 0);
                ImageDrawUtil.DrawImage(GameState.fadeImage, 0, ProgramState.midScreenY);
                ImageDrawUtil.DrawImage(GameState.fadeImage, ProgramState.midScreenX, ProgramState.midScreenY);
            }
        }
    }
}
