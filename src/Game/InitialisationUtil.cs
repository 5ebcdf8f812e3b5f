using System;

namespace Game
{
    internal class InitialisationUtil
    {
        static readonly global::System.Random random = new global::System.Random(); // Used to generate the star field and cloud cover.

        // This reset all of the game and program settings to their default values. This should only be called
        // from the load menu.
        public static void ResetSettings()
        {
            // Even if "en-gb" is missing from ProgramState.languages, this ends on defaultLanguage
            // under the name "en-gb".
            SwitchLanguage("en-gb"); // Change to default interface language.
            ProgramState.musicMode = Constant.MUSIC_DYNAMIC; // Normal music.
            GameState.cosmosName = "no_name"; // Reset cosmos name.
            GameState.unlimitedMode = false;
            ProgramState.refreshLinuxTerminalOnDraw = true;
            // In milliseconds, 60000 × 10 = 600000.
            ProgramState.autosaveInterval = 60000 * 10; // The default autosave interval is 10 minutes.
            ProgramState.windowX = 400; // Default screen width.
            ProgramState.windowY = 40; // Default screen height.
            ProgramState.obfuscatePlayerData = true;
            GameState.transitionCinematics = true;
            ProgramState.beeperOn = true; // Default is beeper on.
            ProgramState.neutralInterfaceColour = 6; // Default neutral interface colour.
            ProgramState.actionInterfaceColour = 1; // Default action interface colour.
            ProgramState.highlightCharacterMode = false; // Switch off character highlighting at first.
        }

        // This switches the current language to the language found in the argument. If the argument refers to a language
        // ID that does not exists, the langauge is simply switch over to Anglish. Whether or not the argument is accepted,
        // the current language ID is set to the argument. This means that the player can repeatably attempt to switch
        // to an un-installed language, and each time, the language ID will osciulate between the attempted language
        // and english.
        public static void SwitchLanguage(string language)
        {
            // An unknown ID falls back to the default language and stores the name "en-gb", not
            // the argument.
            if (ProgramState.languages.TryGetValue(language, out Language result))
            {
                ProgramState.languageName = language;
                ProgramState.language = result;
            }
            else
            {
                ProgramState.languageName = "en-gb";
                ProgramState.language = ProgramState.defaultLanguage;
            }
            // Make sure the language selector is correct.
            for (byte i = 0; i < ProgramState.availableLanguages.Count; i++)
            {
                // If no entry of availableLanguages equals the chosen name, languageSelector keeps
                // its previous value.
                if (ProgramState.availableLanguages[i].Equals(ProgramState.languageName))
                {
                    ProgramState.languageSelector = i;
                    break;
                }
            }
        }

        // The 2D backdrop for 3D worlds is a randomised star field, represented by a 2D array of pixels. This
        // only needs to be calculated once during the game, and it can be reused over and over without any lag.
        // Star field pixels are randomised at the start of the game.
        public static byte[,] GenerateStarField(int screenWidth, int screenHeight)
        {
            byte[,] starField = new byte[screenWidth, screenHeight];
            for (short x = 0; x < screenWidth; x++)
            {
                for (short z = 0; z < screenHeight; z++)
                {
                    // Next(50) gives 0 to 49, so each of the star values 1, 2 and 3 has a chance
                    // of 1/50 and about 6% of pixels are stars; the rest stay 0. A 400 by 40 field
                    // gets about 960 stars.
                    switch (random.Next(50))
                    {
                        case 0:
                            starField[x, z] = 1;
                            break;
                        case 1:
                            starField[x, z] = 2;
                            break;
                        case 2:
                            starField[x, z] = 3;
                            break;
                    }
                }
            }
            return starField;
        }

        // Generate the cloud cover for moons, planets and gas giants.
        public static void GenerateClouds()
        {
            GameState.moonCloudMap = GenerateClouds(160, 40, 32);
            GameState.planetCloudMap = GenerateClouds(320, 80, 64);
            // Coverage is capped at 32 × 32 = 1024 of 6400 cells for moons, 2048 of 25600 for
            // planets and 8192 of 25600 for gas giants, and is lower where walks overlap.
            GameState.gasGiantCloudMap = GenerateClouds(320, 80, 256);
        }

        // Take a number of random walks on a toroidal space, marking every cell covered by a walk as cloud.
        private static bool[,] GenerateClouds(int width, int depth, int seeds)
        {
            bool[,] cloudMap = new bool[width, depth];
            for (int seed = 0; seed < seeds; seed++)
            {
                int x = random.Next(0, width);
                int z = random.Next(0, depth);
                for (int step = 0; step < 32; step++)
                {
                    // Draws 0 to 19: values 0 to 9 step +x, 12 to 19 step -x, and 10 and 11 step
                    // +z or -z. Walks therefore drift about 0.1 cell per step towards +x and
                    // spread mostly along x.
                    int direction = random.Next(0, 20);
                    if (direction < 10)
                    {
                        x++;
                    }
                    if (direction == 10)
                    {
                        z++;
                    }
                    if (direction == 11)
                    {
                        z--;
                    }
                    if (direction > 11)
                    {
                        x--;
                    }
                    // Toroidal space.
                    if (x > width - 1)
                    {
                        // A step moves at most one cell, so a single wrap brings x back into 0 to
                        // width - 1; the same holds for z.
                        x -= width;
                    }
                    if (x < 0)
                    {
                        x += width;
                    }
                    if (z > depth - 1)
                    {
                        z -= depth;
                    }
                    if (z < 0)
                    {
                        z += depth;
                    }
                    // Only cells reached after a step are marked, never the start cell, so each
                    // seed marks at most 32 cells.
                    cloudMap[x, z] = true;
                }
            }
            return cloudMap;
        }
    }
}
