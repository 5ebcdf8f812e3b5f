/*
 * Keeps program-wide values as static fields with no locking, so Main and every loop thread read
 * and write the same copies. Main fills the screen size, platform flags and start positions before
 * it starts the processor and renderer threads. Fields with no initialiser start at their type's
 * default: zero, false or null.
 */
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The state of the program: screen, mode, language, options and messages
    /// </summary>
    static class ProgramState
    {
        public static short actionInterfaceColour;
        public static int autosaveInterval;
        public static List<string> availableLanguages = new List<string>();
        public static bool beeperOn;
        public static int creditsSplashPosition;
        public static int creditsSplashPosition1;
        public static int creditsSplashPosition2;
        public static byte debugItem;
        /// <summary>
        /// This is built when the class is first used, while language stays null until something
        /// assigns it.
        /// </summary>
        public static Language defaultLanguage = new DefaultLanguage();
        public static int doubleScreenX;
        public static int doubleScreenY;
        public static bool flash;
        public static int generalAngle;
        public static int halfMidScreenX;
        public static int halfMidScreenY;
        public static bool highlightCharacterMode;
        /// <summary>
        /// Both platform flags are set first in Main; isWindows decides whether the C locale is
        /// set.
        /// </summary>
        public static bool isUnity;
        public static bool isWindows;
        public static bool itemMode;
        public static bool keyLock;
        public static Language language;
        public static string languageName;
        /// <summary>
        /// This starts empty, like availableLanguages.
        /// </summary>
        public static Dictionary<string, Language> languages = new Dictionary<string, Language>();
        public static int languageSelector;
        public static long lastAutosaveUpdate;
        public static int lastMessageResource;
        public static byte lastMusicMode;
        public static int lastMusicTrack;
        public static bool loading;
        public static int loadingSpinner;
        public static int marqueeIndex;
        public static float menuButtonPosition;
        public static byte menuMode;
        public static int menuStarsX;
        public static float menuTitlePosition;
        public static float menuZoom;
        public static string message;
        public static int messageQuantity;
        public static int messageTick;
        public static int midScreenX;
        public static int midScreenY;
        /// <summary>
        /// Main sets this to the splash mode before any loop thread starts.
        /// </summary>
        public static byte mode;
        public static byte musicMode;
        public static int musicTrack;
        public static short neutralInterfaceColour;
        public static bool obfuscatePlayerData;
        public static int optionsChoice;
        public static bool optionsModified;
        /// <summary>
        /// LinuxConsole.RenderScreen reads this each frame: true rewrites every cell, and false
        /// writes only the cells that differ from the last frame.
        /// </summary>
        public static bool refreshLinuxTerminalOnDraw;
        public static string resourcePath = "";
        public static short savingTick;
        /// <summary>
        /// Both come from the terminal window when Main starts, and are at least 120 columns and 60
        /// rows once Main goes on past its size check.
        /// </summary>
        public static int screenHeight;
        public static int screenWidth;
        public static bool showDebug;
        /// <summary>
        /// This is the only bool here that starts true.
        /// </summary>
        public static bool showUi = true;
        public static int transitionDoor;
        public static int transitionStage;
        public static byte transitionToMode;
        public static string typedString = "";
        public static bool typing;
        public static string warning;
        public static int windowX;
        public static int windowY;
        public static short wipeColour;
    }
}
