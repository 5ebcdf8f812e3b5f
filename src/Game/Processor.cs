/*
 * Runs the program's tick: timed shared animation counters, a per-mode dispatch to the splash,
 * intro, menu, game or cutscene processor, and on Windows a small music state machine. Either
 * Start loops on its own at about one tick per 15 ms, or a Unity host calls ProcessFromUnity each
 * frame and it throttles to the same rate. Each tick runs ProcessGeneral before the mode
 * processor, so timers and flash state are current for it, and clears input afterwards. The
 * constructor also builds the menu backdrop system and planet in GameState.
 */
using System;
using WMPLib;

namespace Game {

    class Processor {

        /// <summary>
        /// Each field holds the millisecond time its timer last fired, so timers run at fixed rates
        /// however often ticks arrive.
        /// </summary>
        private long lastFlashUpdate;
        private long lastAnimationUpdate;
        private long lastMessageUpdate;
        private long lastProcessFromUnityUpdate;
        private long lastGeneralAngleUpdate;

        private Beeper beeper;
        private Input input;

        private SplashProcessor splashProcessor;
        private IntroProcessor introProcessor;
        private GameProcessor gameProcessor;
        private MenuProcessor menuProcessor;
        private CutsceneProcessor cutsceneProcessor;

        /// <summary>
        /// Five players indexed by musicTrack: 0 is the intro piece and 1 to 4 the regular tracks;
        /// left unset when not on Windows.
        /// </summary>
        private readonly WindowsMediaPlayer[] music;

        private static readonly Random random;

        static Processor() {
            random = new Random();
        }

        public Processor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            splashProcessor = new SplashProcessor(input);
            menuProcessor = new MenuProcessor(input, beeper);
            gameProcessor = new GameProcessor(input, beeper);
            introProcessor = new IntroProcessor(input, beeper);
            cutsceneProcessor = new CutsceneProcessor(input);

            GameState.menuSystem = new System("Menu Land", 12, 0, 0, 0);
            GameState.menuPlanet = new Entity("Menu Prime", 3, 0, 50, 180);
            // The menu planet is barren or a water world with even odds, chosen once per
            // Processor.
            if(random.Next(2) == 0) {
                CosmosGenerator.GenerateBarrenPlanetMap(GameState.menuPlanet, true, false);
            }
            else {
                CosmosGenerator.GenerateWaterWorldPlanetMap(GameState.menuPlanet, true, false);
            }
            CosmosGenerator.GeneratePlanetPetroopStation(GameState.menuPlanet, false);

            if(ProgramState.isWindows) {
                music = new WindowsMediaPlayer[5];
                // Each player is stopped right after its URL is set, so no track sounds until
                // ProcessMusic starts one.
                music[0] = new WindowsMediaPlayerClass { URL = "res/music/intro.mp3"};
                music[0].controls.stop();
                music[1] = new WindowsMediaPlayerClass { URL = "res/music/track0.mp3"};
                music[1].controls.stop();
                music[2] = new WindowsMediaPlayerClass { URL = "res/music/track1.mp3"};
                music[2].controls.stop();
                music[3] = new WindowsMediaPlayerClass { URL = "res/music/track2.mp3"};
                music[3].controls.stop();
                music[4] = new WindowsMediaPlayerClass { URL = "res/music/track3.mp3"};
                music[4].controls.stop();
            }
        }

        public void Start() {
            while(ProgramState.mode != Constant.MODE_STOP) {
                long startTime = ProgramUtil.GetMillis();
                Process();
                if(ProgramState.isWindows) {
                    ProcessMusic();
                }
                // The sleep tops each tick up to 15 ms; a 6 ms tick sleeps 9 ms, while a tick of
                // 15 ms or more goes straight into the next one with no catch-up.
                int processDuration = (int) (ProgramUtil.GetMillis() - startTime);
                if(processDuration < 15) {
                    global::System.Threading.Thread.Sleep(15 - processDuration);
                }
            }
        }

        public void ProcessFromUnity() {
            long time = ProgramUtil.GetMillis();
            // Calls arriving less than 15 ms after the last processed tick are skipped, but the
            // stop check below runs on every call.
            if(time >= (lastProcessFromUnityUpdate + 15)) {
                lastProcessFromUnityUpdate = time;
                Process();
            }
            if(ProgramState.mode == Constant.MODE_STOP) {
                UnityConsole.Quit();
            }
        }

        private void Process() {
            ProcessGeneral();
            switch(ProgramState.mode) {
                case Constant.MODE_SPLASH:
                    ProgramState.musicTrack = -1;
                    splashProcessor.Process(); break;
                case Constant.MODE_INTRO:
                    ProgramState.musicTrack = 0;
                    introProcessor.Process(); break;
                case Constant.MODE_MENU:
                    GameState.camPosX = 0;
                    GameState.camPosZ = 0;
                    menuProcessor.Process(); break;
                case Constant.MODE_SAVING:
                    // Saving mode waits on the save task; once it completes the mode becomes
                    // transitionToMode, and going back to the menu also clears flipSide.
                    if(WriteUtil.saveThread.IsCompleted) {
                        ProgramState.mode = ProgramState.transitionToMode;
                        if(ProgramState.mode == Constant.MODE_MENU) {
                            GameState.flipSide = false;
                        }
                    }
                    break;
                case Constant.MODE_GAME:
                    gameProcessor.Process(); break;
                case Constant.MODE_CUTSCENE:
                    cutsceneProcessor.Process(); break;
                case Constant.MODE_STOP:
                    break;
            }
            // keyLock is recorded before input is reset, so the next tick can see whether any key
            // was down on this one.
            ProgramState.keyLock = input.GetAnyKey();
            input.Reset();
        }

        private void ProcessGeneral() {
            long time = ProgramUtil.GetMillis();
            beeper.on = ProgramState.beeperOn;
            // The message timer is frozen during the splash. Every 100 ms messageTick drops by
            // one, and the firing after it reaches zero clears the message, warning and their
            // counters, so a messageTick of 30 keeps a message up for about 3.1 s.
            if(ProgramState.mode != Constant.MODE_SPLASH) {
                if(time >= (lastMessageUpdate + 100)) {
                    if(ProgramState.messageTick > 0) {
                        ProgramState.messageTick--;
                    }
                    else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity = 1;
                        ProgramState.message = null;
                        ProgramState.warning = null;
                    }
                    lastMessageUpdate = time;
                }
            }
            // Every 200 ms: flash flips, tileFrame cycles 0, 1, 2 and marqueeIndex cycles 0 to
            // 1023.
            if(time >= (lastFlashUpdate + 200)) {
                ProgramState.flash = !ProgramState.flash;
                GameState.tileFrame++;
                if(GameState.tileFrame > 2) {
                    GameState.tileFrame = 0;
                }
                ProgramState.marqueeIndex += 1;
                if(ProgramState.marqueeIndex > 1023) {
                    ProgramState.marqueeIndex = 0;
                }
                lastFlashUpdate = time;
            }
            // Every 500 ms fluidFrameX cycles 0 to 7 and fluidFrameZ 0 to 4 independently, so the
            // pair repeats every 40 steps, or 20 s.
            if(time >= (lastAnimationUpdate + 500)) {
                GameState.fluidFrameX++;
                if(GameState.fluidFrameX > 7) {
                    GameState.fluidFrameX = 0;
                }
                GameState.fluidFrameZ++;
                if(GameState.fluidFrameZ > 4) {
                    GameState.fluidFrameZ = 0;
                }
                lastAnimationUpdate = time;
            }
            // generalAngle gains 2 degrees every 50 ms, a full turn in 180 steps or 9 s. U equals
            // -0.15 times sin of twice the angle and V equals 0.3 times cos of the angle, so at 45
            // degrees U is -0.15 and V about 0.21.
            if(time >= (lastGeneralAngleUpdate + 50)) {
                ProgramState.generalAngle += 2;
                if(ProgramState.generalAngle >= 360) {
                    ProgramState.generalAngle = 0;
                }
                GameState.animatedFlatSampleU = Math.Cos(ProgramState.generalAngle * (Math.PI / 180.0)) * -Math.Sin(ProgramState.generalAngle * (Math.PI / 180.0)) * 0.3;
                GameState.animatedFlatSampleV = Math.Cos(ProgramState.generalAngle * (Math.PI / 180.0)) * 0.3;
                lastGeneralAngleUpdate = time;
            }
        }

        private void ProcessMusic() {
            // A track change is handled once: if music is not off and the track is not -1, every
            // player is stopped and the new one plays. lastMusicTrack is updated even when nothing
            // played or play threw, so a failed start is not retried.
            if(ProgramState.musicTrack != ProgramState.lastMusicTrack) {
                try {
                    if(ProgramState.musicMode != Constant.MUSIC_OFF && ProgramState.musicTrack > -1) {
                        StopAllMusic();
                        music[ProgramState.musicTrack].controls.play();
                    }
                }
                catch(Exception) {
                    //ignore   
                }
                ProgramState.lastMusicTrack = ProgramState.musicTrack;
            }
            // This switch runs after the change check, so a track picked here starts playing on
            // the next tick.
            switch(ProgramState.musicMode) {
                case Constant.MUSIC_OFF:
                default:
                    //off
                    if(ProgramState.musicMode != ProgramState.lastMusicMode) {
                        ProgramState.musicTrack = -1;
                        StopAllMusic();
                    }
                    break;
                case Constant.MUSIC_CYCLE:
                    // Switching cycle mode on from off starts at track 2.
                    if(ProgramState.lastMusicMode == Constant.MUSIC_OFF) {
                        ProgramState.musicTrack = 2;
                    }
                    try {
                        // When the current track has stopped or never loaded, the next index
                        // plays, wrapping from 4 to 0, so this mode includes the intro piece; any
                        // exception leaves the track unchanged.
                        if(music[ProgramState.musicTrack].playState == WMPPlayState.wmppsStopped || music[ProgramState.musicTrack].playState == WMPPlayState.wmppsUndefined) {
                            ProgramState.musicTrack++;
                            if(ProgramState.musicTrack >= 5) {
                                ProgramState.musicTrack = 0;
                            }
                        }
                    }
                    catch(Exception) {
                        //ignore   
                    }
                    break;
                case Constant.MUSIC_DYNAMIC:
                    if(ProgramState.lastMusicMode == Constant.MUSIC_OFF) {
                        ProgramState.musicTrack = 2;
                    }
                    try {
                        if(music[ProgramState.musicTrack].playState == WMPPlayState.wmppsStopped || music[ProgramState.musicTrack].playState == WMPPlayState.wmppsUndefined) {
                            // In the system named Grogoth track 3 is chosen and lastMusicTrack set
                            // to -1, which makes the change check restart track 3 even if it was
                            // already current. Elsewhere the sequence runs 1, 2, 4, 1, skipping
                            // both track 3 and the intro.
                            if(GameState.inSystem > -1 && GameState.systems[GameState.inSystem].name.Equals("Grogoth")) {
                                ProgramState.musicTrack = 3;
                                ProgramState.lastMusicTrack = -1;
                            }
                            else {
                                ProgramState.musicTrack++;
                                if(ProgramState.musicTrack == 3) {
                                    ProgramState.musicTrack++;
                                }
                                if(ProgramState.musicTrack >= 5) {
                                    ProgramState.musicTrack = 1;
                                }
                            }
                        }
                    }
                    catch(Exception) {
                        //ignore   
                    }
                    break;
            }
            // Recorded last, so a mode change is seen by exactly one tick.
            ProgramState.lastMusicMode = ProgramState.musicMode;
        }

        /// <summary>
        /// Stops all five players; an exception ends the loop early and is ignored.
        /// </summary>
        private void StopAllMusic() {
            try {
                for(int i = 0; i < 5; i++) {
                    music[i].controls.stop();
                }
            }
            catch(Exception) {
                //ignore   
            }
        }
    }
}
