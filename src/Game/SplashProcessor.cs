/*
 * Animates the credits splash and then hands control to the menu if any saved cosmos exists, or to
 * the intro if not; a key press skips straight there. Two positions drive it: position1 slides the
 * credits in and through a centred hold, then position2 slides them off to the left, and
 * creditsSplashPosition is the value actually drawn.
 */
namespace Game {

    class SplashProcessor {
        private bool anyCosmosExists;

        private long lastMoveTime;

        private Input input;

        public SplashProcessor(Input input) {
            this.input = input;
            // Whether a cosmos exists is read once here and used by Finish.
            anyCosmosExists = ReadUtil.GetAnyCosmos();
        }

        public void Process() {
            if(input.GetAnyKey()) {
                Finish();
            }
            long time = ProgramUtil.GetMillis();
            // Every 30 ms one step: position1 moves 4 left until it reaches -midScreenX, then
            // position2 moves 8 left from midScreenX until it too reaches -midScreenX, which ends
            // the splash.
            if(time >= (lastMoveTime + 30)) {
                if(ProgramState.creditsSplashPosition1 > -ProgramState.midScreenX) {
                    ProgramState.creditsSplashPosition2 = ProgramState.midScreenX;
                    ProgramState.creditsSplashPosition1 -= 4;
                }
                else {
                    if(ProgramState.creditsSplashPosition1 <= -ProgramState.midScreenX) {
                        if(ProgramState.creditsSplashPosition2 > -ProgramState.midScreenX) {
                            ProgramState.creditsSplashPosition2 -= 8;
                        }
                        else {
                            Finish();
                        }
                    }
                }
                lastMoveTime = time;
            }
            // While position2 is pinned at midScreenX the drawn position follows position1 but
            // never goes below the centre; with midScreenX 40 and position1 starting at 120, the
            // credits slide in over 20 steps, hold for 20, then leave in 10.
            if(ProgramState.creditsSplashPosition2 == ProgramState.midScreenX) {
                if(ProgramState.creditsSplashPosition1 > ProgramState.midScreenX) {
                    ProgramState.creditsSplashPosition = ProgramState.creditsSplashPosition1;
                }
                else {
                    ProgramState.creditsSplashPosition = ProgramState.midScreenX;
                }
            }
            else {
                ProgramState.creditsSplashPosition = ProgramState.creditsSplashPosition2;
            }
        }

        private void Finish() {
            ReadUtil.GetAnyCosmos();
            if(anyCosmosExists) {
                ProgramState.musicTrack = 1;
                ProgramState.mode = Constant.MODE_MENU;
            }
            else {
                ProgramState.mode = Constant.MODE_INTRO;
            }
        }
    }
}
