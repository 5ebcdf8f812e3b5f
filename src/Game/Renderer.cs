/*
 * Owns one renderer per program mode and runs the main draw loop. Each pass clears the screen
 * buffer, lets the renderer for ProgramState.mode draw, and adds shared overlays (music icon,
 * message and warning). It then advances the loading spinner and pushes the buffer out with
 * Graphics2D.Render. The constructor must run first, because it fills the derived screen sizes in
 * ProgramState that the renderers read. Passes are paced to at least 50 ms, and the loop stops
 * when the mode is MODE_STOP at the top of a pass.
 */
using System.Threading;
using static Game.Constant;

namespace Game
{
    class Renderer
    {
        //The last time the loading spinner updated
        long lastLoadingSpinnerUpdate = 0;

        //A class that draws rendering on the screen
        private SavingRenderer savingRenderer;
        private SplashRenderer splashRenderer;
        private MenuRenderer menuRenderer;
        private GameRenderer gameRenderer;
        private IntroRenderer introRenderer;
        private CutsceneRenderer cutsceneRenderer;

        /// <summary>
        /// Derived sizes use integer division; for example, width 161 gives midScreenX 80 and
        /// halfMidScreenX 40. Clouds are generated before the renderers are built, and
        /// Resource.Load runs last.
        /// </summary>
        public Renderer()
        {
            ProgramState.midScreenX = ProgramState.screenWidth / 2;
            ProgramState.midScreenY = ProgramState.screenHeight / 2;
            ProgramState.halfMidScreenX = ProgramState.midScreenX / 2;
            ProgramState.halfMidScreenY = ProgramState.midScreenY / 2;
            ProgramState.doubleScreenX = ProgramState.screenWidth * 2;
            ProgramState.doubleScreenY = ProgramState.screenHeight * 2;
            ProgramState.wipeColour = 0;

            InitialisationUtil.GenerateClouds();

            //Load in all resources
            savingRenderer = new SavingRenderer();
            splashRenderer = new SplashRenderer();
            menuRenderer = new MenuRenderer();
            gameRenderer = new GameRenderer();
            introRenderer = new IntroRenderer();
            cutsceneRenderer = new CutsceneRenderer();
            Resource.Load();
        }

        public void Start()
        {
            while (ProgramState.mode != MODE_STOP)
            {
                long time = ProgramUtil.GetMillis();

                Graphics2D.ClearScreenBuffer();
                // wipeColour is reset to 0 every pass, after the buffer is cleared and before the
                // mode renderer draws.
                ProgramState.wipeColour = 0;
                //Draw states
                switch (ProgramState.mode)
                {
                    case MODE_SAVING:
                        savingRenderer.Draw();
                        break;
                    case MODE_SPLASH:
                        splashRenderer.Draw();
                        break;
                    case MODE_MENU:
                        menuRenderer.Draw();
                        break;
                    case MODE_GAME:
                        gameRenderer.Draw();
                        break;
                    case MODE_INTRO:
                        introRenderer.Draw();
                        break;
                    case MODE_CUTSCENE:
                        cutsceneRenderer.Draw();
                        break;
                }
                // The music icon goes in the top-right cell only for the cycle and dynamic modes,
                // and only while showUi is set.
                if (ProgramState.showUi)
                {
                    switch (ProgramState.musicMode)
                    {
                        case Constant.MUSIC_CYCLE:
                            Graphics2D.DrawCharacter(15, 0, '♪', ProgramState.screenWidth - 1, 0);
                            break;
                        case Constant.MUSIC_DYNAMIC:
                            Graphics2D.DrawCharacter(15, 0, '♫', ProgramState.screenWidth - 1, 0);
                            break;
                    }
                }

                // Splash and saving screens get no notifications. The warning is drawn after the
                // message with the same trailing arguments, so when both are set it lands over the
                // message.
                if (ProgramState.mode != MODE_SPLASH && ProgramState.mode != MODE_SAVING)
                {
                    //Draw notifications
                    if (ProgramState.message != null)
                    {
                        Graphics2D.DrawButton(ProgramState.message, 9, 0, 1);
                    }
                    if (ProgramState.warning != null)
                    {
                        Graphics2D.DrawButton(ProgramState.warning, 4, 0, 1);
                    }
                }

                //Process the loading spinner rendering
                ProcessLoadingSpinner(ProgramUtil.GetMillis());

                //Draw all the stuff
                Graphics2D.Render();

                //Sleep for roughly 50ms each loop
                int renderTime = (int)(ProgramUtil.GetMillis() - time);
                // Frame pacing: a 30 ms pass sleeps 20 ms, and a pass of 50 ms or more starts the
                // next one at once.
                if (renderTime < 50)
                {
                    Thread.Sleep(50 - renderTime);
                }
            }
        }

        /// <summary>
        /// Does processing for any animations
        /// </summary>
        private void ProcessLoadingSpinner(long currentTime)
        {
            //Spinner is being rendered every 50ms
            if (currentTime >= lastLoadingSpinnerUpdate + 50)
            {
                // The spinner cycles through 12 steps, 0..11, wrapping to 0 after 11. The next
                // threshold counts from currentTime rather than from the previous threshold, so
                // late calls shift the timing instead of catching up.
                ProgramState.loadingSpinner++;
                if (ProgramState.loadingSpinner > 11)
                {
                    ProgramState.loadingSpinner = 0;
                }
                lastLoadingSpinnerUpdate = currentTime;
            }
        }
    }
}
