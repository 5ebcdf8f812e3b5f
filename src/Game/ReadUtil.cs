using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Game
{
    class ReadUtil
    {

        /// <summary>
        /// Applies settings from startron.cfg, one key:value pair per line. A line that does not
        /// split into exactly two parts on ':' is skipped silently, so a value containing a colon
        /// is ignored. Settings applied before a failing line, such as one with an unparsable
        /// number, stay in effect, and the catch then shows noConfigFileLoaded instead of
        /// configFileLoaded.
        /// </summary>
        public static void LoadConfig()
        {
            try
            {
                string[] lines = File.ReadAllLines(ProgramState.resourcePath + "startron.cfg");
                foreach (string line in lines)
                {
                    string[] arguments = line.Split(':');
                    if(arguments.Length == 2)
                    {
                        string key = arguments[0].Trim();
                        // Keys are trimmed. Values are passed on untrimmed except for musicMode,
                        // but int.Parse and short.Parse accept surrounding whitespace themselves.
                        switch (key)
                        {
                            case "language":
                                InitialisationUtil.SwitchLanguage(arguments[1]);
                                // The selector is reset to 0 and then set to the position of
                                // ProgramState.languageName in availableLanguages. LoadLanguages
                                // must therefore have run first for a match to be found; with no
                                // match the selector stays 0.
                                ProgramState.languageSelector = 0;
                                for (byte i = 0; i < ProgramState.availableLanguages.Count; i ++)
                                {
                                    if(ProgramState.availableLanguages[i].Equals(ProgramState.languageName))
                                    {
                                        ProgramState.languageSelector = i;
                                        break;
                                    }
                                }
                                break;
                            case "musicMode":
                                switch (arguments[1].Trim())
                                {
                                    case "off":
                                    // "off" shares the default branch, so any unrecognised mode
                                    // also turns music off.
                                    default:
                                        ProgramState.musicMode = Constant.MUSIC_OFF;
                                        break;
                                    case "cycle":
                                        ProgramState.musicMode = Constant.MUSIC_CYCLE;
                                        break;
                                    case "dynamic":
                                        ProgramState.musicMode = Constant.MUSIC_DYNAMIC;
                                        break;
                                }
                                ProgramState.lastMusicMode = ProgramState.musicMode;
                                break;
                            case "unlimited":
                                GameState.unlimitedMode = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            case "refreshLinuxWindowOnDraw":
                                ProgramState.refreshLinuxTerminalOnDraw = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            case "autosave":
                                // autosave, windowX and windowY must be whole numbers. Anything
                                // else throws, and config loading stops at that line.
                                ProgramState.autosaveInterval = int.Parse(arguments[1]);
                                break;
                            case "windowX":
                                ProgramState.windowX = int.Parse(arguments[1]);
                                break;
                            case "windowY":
                                ProgramState.windowY = int.Parse(arguments[1]);
                                break;
                            case "obfuscatePlayerData":
                                ProgramState.obfuscatePlayerData = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            case "transitionCinematics":
                                GameState.transitionCinematics = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            case "beeper":
                                ProgramState.beeperOn = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            case "neutralInterfaceColour":
                                ProgramState.neutralInterfaceColour = short.Parse(arguments[1]);
                                break;
                            case "actionInterfaceColour":
                                ProgramState.actionInterfaceColour = short.Parse(arguments[1]);
                                break;
                            case "highlightCharacterMode":
                                ProgramState.highlightCharacterMode = ProgramUtil.ParseBool(arguments[1]);
                                break;
                            default:
                                // An unknown key only raises a warning, and loading carries on
                                // with the next line.
                                ProgramUtil.SetWarning(ProgramState.language.GetText("invalidDelimiter") + "[" + arguments[0] + "]");
                                break;
                        }
                    }
                }
                // Shown only when every line was handled without an exception.
                ProgramUtil.SetMessage(ProgramState.language.GetText("configFileLoaded"));
            }
            catch (Exception e)
            {
                ProgramUtil.SetMessage(ProgramState.language.GetText("noConfigFileLoaded"));
            }
        }

        /// <summary>
        /// Registers every *.lng file in lng/, using the file name without its extension as the
        /// language name. LoadLanguage catches its own errors, so one bad file does not stop the
        /// others. This catch covers failures in listing the directory, such as the directory not
        /// existing.
        /// </summary>
        public static void LoadLanguages()
        {
            try
            {
                DirectoryInfo langDirectory = new DirectoryInfo(ProgramState.resourcePath + "lng/");
                FileInfo[] langs = langDirectory.GetFiles("*.lng");
                foreach (FileInfo lang in langs)
                {
                    LoadLanguage(lang.FullName, ReadUtil.StripExtension(lang.Name));
                }
            }
            catch(Exception e)
            {
                ProgramUtil.SetWarning("Skipping loading languages");
            }
        }

        /// <summary>
        /// Parses one language file as a sequence of sections. A header line such as "text:"
        /// switches into that section. Inside a section, each index:value line adds an entry, and
        /// any non-empty line without a colon closes the section. The language is registered only
        /// if the whole file and both database tables parse; any early return or caught exception
        /// leaves it out of ProgramState.
        /// </summary>
        public static void LoadLanguage(string fileName, string languageName)
        {
            // Counts physical file lines from 1, including blank and comment lines. It is declared
            // outside the try so every handler can report where parsing stopped.
            int i = 1;
            try
            {
                Language language = new Language();
                string mode = "nothing";
                string[] lines = File.ReadAllLines(fileName);
                int databaseRowCounter = 0;
                int databaseColCounter = 0;
                List<string> databases = new List<string>();
                List<string> pirateDatabases = new List<string>();

                foreach (string line in lines)
                {
                    string trimmed = line.Trim();
                    /*
                     * Check that the line is not empty and is not a comment, then continue loading the language file
                     */
                    if (trimmed.Length > 0 && !trimmed.Trim().StartsWith("//"))
                    {
                        if (mode.Equals("nothing"))
                        {
                            string[] arguments = trimmed.Split(':', 2); //only split the string upon the first colon, to allow colons to be used in the language strings
                            if (arguments.Length == 2)
                            {
                                string key = arguments[0].Trim();
                                switch (key)
                                {
                                    // An unknown header abandons the whole file, not just this
                                    // line.
                                    default:
                                        ProgramUtil.SetWarning("Invalid language delimiter in " + languageName + " on line " + i);
                                        return;
                                    case "tiles":
                                    case "tileInfos":
                                    case "centres":
                                    case "tileStatus":
                                    case "action":
                                    case "colour":
                                    case "text":
                                    case "database":
                                    case "pirateDatabase":
                                        // Only the key selects the mode; any text after the
                                        // header's colon is not used.
                                        mode = key;
                                        break;
                                }
                            }
                            else
                            {
                                ProgramUtil.SetWarning("Invalid language arguments in " + languageName + " on line " + i);
                                return;
                            }
                        }
                        else
                        {

                            string[] arguments = trimmed.Split(':', 2); //in case second colon is used in RHS.
                            if (arguments.Length > 2)
                            {
                                string arg2 = "";
                                for (int j = 1; j < arguments.Length; j++)
                                {
                                    arg2 += arguments[j];
                                }
                                arguments[1] = arg2;
                            }
                            // Inside a section, a line with no colon (for example a lone closing
                            // bracket) takes the else branch below and ends the section.
                            if (arguments.Length >= 2)
                            {
                                string index = arguments[0].Trim();
                                string value = arguments[1].Trim();
                                value = value.Substring(1, value.Length - 2);
                                switch (mode)
                                {
                                    default:
                                        ProgramUtil.SetWarning("Invalid language loading mode for multi-part in " + languageName + " on line " + i);
                                        return;
                                    case "tiles":
                                        // Indices for this and the next four sections are parsed
                                        // as bytes (0 to 255), and colour indices as Int16. A
                                        // non-numeric or out-of-range index throws and falls to
                                        // the generic handler. A repeated index that makes Add
                                        // throw ArgumentException is reported below as a duplicate
                                        // key.
                                        language.tile.Add(Byte.Parse(index), value);
                                        break;
                                    case "tileInfos":
                                        language.tileInfo.Add(Byte.Parse(index), value);
                                        break;
                                    case "centres":
                                        language.centre.Add(Byte.Parse(index), value);
                                        break;
                                    case "tileStatus":
                                        language.tileStatus.Add(Byte.Parse(index), value);
                                        break;
                                    case "action":
                                        language.action.Add(Byte.Parse(index), value);
                                        break;
                                    case "colour":
                                        language.colour.Add(Int16.Parse(index), value);
                                        break;
                                    case "text":
                                        language.text.Add(index, value);
                                        break;
                                    case "database":
                                        // Database entries are only collected here, in file order.
                                        // They are laid out into the 14-column table after the
                                        // whole file has been read.
                                        databases.Add(value);
                                        break;
                                    case "pirateDatabase":
                                        pirateDatabases.Add(value);
                                        break;
                                }
                            }
                            else
                            {
                                // the mode has ended.
                                mode = "nothing";
                            }
                        }
                    }
                    i++;
                }

                /*
                 * now, process the databases and flatten them out, but
                 * first, set up the meta-db
                 */
                try
                {
                    // Entries are laid out row by row, 14 per row, so the count must be a multiple
                    // of 14. With 30 entries, dbRows is 2 and the 29th entry targets row 2; that
                    // throws IndexOutOfRangeException and rejects the language.
                    int dbRows = databases.Count / 14;
                    language.database = new string[dbRows, 14];
                    foreach (string s in databases)
                    {
                        language.database[databaseRowCounter, databaseColCounter] = s;
                        databaseColCounter++;
                        if (databaseColCounter >= 14)
                        {
                            databaseColCounter = 0;
                            databaseRowCounter++;
                        }
                    }

                    // The counters are reset so the pirate table fills from its own row 0, column
                    // 0, under the same 14-column rule.
                    databaseColCounter = databaseRowCounter = 0;
                    dbRows = pirateDatabases.Count / 14;
                    language.pirateDatabase = new string[dbRows, 14];
                    foreach (string s in pirateDatabases)
                    {
                        language.pirateDatabase[databaseRowCounter, databaseColCounter] = s;
                        databaseColCounter++;
                        if (databaseColCounter >= 14)
                        {
                            databaseColCounter = 0;
                            databaseRowCounter++;
                        }
                    }

                    // Builds a run of spaces as long as this language's incomingTransmission text;
                    // a 20-character text gives 20 spaces.
                    language.incomingTransmissionBlank = "";
                    string incomingTransmission = language.GetText("incomingTransmission");
                    for (int j = 0; j < incomingTransmission.Length; j++)
                    {
                        language.incomingTransmissionBlank += " ";
                    }

                    //if we got this far just fine, then the language must be valid and of a sufficient quality
                    ProgramState.availableLanguages.Add(languageName);
                    // Registration happens only here, after both tables and the blank string are
                    // built, so a failure at any earlier step leaves the language unavailable.
                    ProgramState.languages.Add(languageName, language);
                }
                catch (IndexOutOfRangeException ioofe)
                {
                    ProgramUtil.SetWarning("Invalid database parsing in " + languageName + " on line " + i);
                }
            }
            catch (ArgumentException ae)
            {
                ProgramUtil.SetWarning("Duplicate key in language file " + languageName + " on line " + i);
            }
            catch(Exception e)
            {
                ProgramUtil.SetWarning("Invalid language file " + languageName + " on line " + i);
            }
        }

        /// <summary>
        /// Reports whether sav/&lt;name&gt;.cms exists, but answers false while
        /// WriteUtil.saveThread is running even if the file is present. A false result can
        /// therefore mean either that there is no file or that a save is in progress.
        /// </summary>
        public static bool GetSpecificCosmos(string cosmosName)
        {
            if(WriteUtil.saveThread.Status == TaskStatus.Running)
            {
                return false; //saving in progress, come back when it is done!
            }
            return File.Exists(ProgramState.resourcePath + "sav/" + cosmosName + ".cms");
        }

        public static bool GetAnyCosmos()
        {
            // Creates sav/ if it is absent so GetFiles below cannot fail on a missing directory.
            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(ProgramState.resourcePath + "sav/");
            DirectoryInfo savedGamesDirectory = new DirectoryInfo(ProgramState.resourcePath + "sav/");
            FileInfo[] savedGames = savedGamesDirectory.GetFiles("*.cms");
            return savedGames.Length > 0;
        }

        /// <summary>
        /// Unlike GetAnyCosmos, this does not create sav/, so a missing directory throws
        /// DirectoryNotFoundException to the caller.
        /// </summary>
        public static FileInfo[] GetCosmoses()
        {
            DirectoryInfo savedGamesDirectory = new DirectoryInfo(ProgramState.resourcePath + "sav/");
            FileInfo[] savedGames = savedGamesDirectory.GetFiles("*.cms");

            return savedGames;
        }

        /// <summary>
        /// Reads the header of one save for the listing. Fields left unread keep their defaults:
        /// version "Invalid", date "N/A", timestamp 0 and doggos false. Any exception is swallowed,
        /// so whatever was read before it is still returned.
        /// </summary>
        public static CosmosInfo GetCosmosInfo(string fileName, string prettyName)
        {
            string cosmosVersion = "Invalid";
            string prettyDate = "N/A";
            long unixTimestamp = 0;
            bool doggos = false;
            try
            {
                string[] lines = File.ReadAllLines(fileName);
                int successfulReads = 0;
                foreach (string _line in lines)
                {
                    string[] line = ObfuscationUtil.Expand(_line).Split(':');
                    if (line.Length == 2)
                    {
                        switch (line[0].Trim())
                        {
                            case "version":
                                cosmosVersion = line[1];
                                successfulReads ++;
                                break;
                            case "saved":
                                unixTimestamp = long.Parse(line[1]);
                                prettyDate = ProgramUtil.GetPrettyDate(unixTimestamp);
                                successfulReads ++;
                                break;
                            case "doggos":
                                doggos = ProgramUtil.ParseBool(line[1]);
                                successfulReads ++;
                                break;
                        }
                    }
                    // Stops after three recognised lines. The count rises per line, not per
                    // distinct key, so a repeated key also counts.
                    if (successfulReads >= 3)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {

            }
            // StripExtension runs outside the try, so a prettyName without a '.' throws to the
            // caller.
            return new CosmosInfo(StripExtension(prettyName), cosmosVersion, prettyDate, unixTimestamp, doggos);
        }

        /// <summary>
        /// Replaces the current game with the save sav/&lt;cosmosName&gt;.cms. Setting cosmosName
        /// and calling ResetPlayer happen before the file is opened, so both remain even if loading
        /// fails. Returns true once the whole file, the adjustments for older saves and the camera
        /// update have succeeded. Any exception along the way warns errorLoadingMap and returns
        /// false, leaving GameState partly overwritten.
        /// </summary>
        public static bool LoadCosmos(string cosmosName)
        {
            GameState.cosmosName = cosmosName;
            string fileVersion = "n/a";
            GameUtil.ResetPlayer(); //resets specific data for a new game, such as player's current system index, etc.
            try
            {
                string[] lines = File.ReadAllLines(ProgramState.resourcePath + "sav/" + cosmosName + ".cms");
                // systemCount and thingCount start at -1 because each system or entity line
                // increments before storing, which gives the first of each index 0.
                GameState.systemCount = -1;
                int thingCount = -1;
                int captainsLogIndex = 0;
                // At most 256 systems fit; a 257th system line throws and aborts the load.
                GameState.systems = new System[256];
                foreach (string _line in lines)
                {
                    string[] line;
                    string expandedLine = ObfuscationUtil.Expand(_line);
                    if (GameState.playerDataObfuscated 
                        && !expandedLine.StartsWith("system")
                        && !expandedLine.StartsWith("entity") 
                        && !expandedLine.StartsWith("entityMap")
                        && !expandedLine.StartsWith("entityInventory")
                        && !expandedLine.StartsWith("doggos")
                        && !expandedLine.StartsWith("playerDataObfuscated"))
                    {
                        line = ObfuscationUtil.Expand(ObfuscationUtil.Deobfuscate(_line)).Split(':', 2);
                    }
                    else
                    {
                        // Splitting on the first colon only keeps colons inside values such as
                        // headlines and transmissions.
                        line = expandedLine.Split(':', 2);
                    }
                    // Lines without a colon are skipped silently. Every recognised key ends in
                    // continue, so only unknown keys reach the warning after the switch.
                    if (line.Length == 2)
                    {
                        switch (line[0].Trim())
                        {
                            case "saved":
                                continue;
                            case "version":
                                fileVersion = expandedLine.Split(':')[1];
                                continue;
                            case "doggos":
                                GameState.doggos = ProgramUtil.ParseBool(line[1]);
                                continue;
                            case "playerDataObfuscated":
                                GameState.playerDataObfuscated = ProgramUtil.ParseBool(line[1]);
                                continue;
                            case "location":
                                GameState.location = Byte.Parse(line[1]);
                                continue;
                            case "perspective":
                                GameState.perspective = Byte.Parse(line[1]);
                                continue;
                            case "room":
                                GameState.room = Byte.Parse(line[1]);
                                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
                                continue;
                            case "flipSide":
                                GameState.flipSide = (Byte.Parse(line[1]) == 1 ? true : false);
                                continue;
                            case "inventory":
                                // Slots end with ';' and hold ','-separated values, so the empty
                                // piece after the final ';' is skipped. For example, "5,2;7,1;"
                                // sets inventory[0,0]=5, [0,1]=2, [1,0]=7 and [1,1]=1. Slots from
                                // index 30 onward are ignored.
                                string[] inventoryRead = line[1].Split(';');
                                for(int currentColumnIndex = 0; currentColumnIndex < inventoryRead.Length - 1; currentColumnIndex ++)
                                {
                                    string[] slot = inventoryRead[currentColumnIndex].Split(',');
                                    for (int currentRowIndex = 0; currentRowIndex < slot.Length; currentRowIndex++)
                                    {
                                        if(currentColumnIndex >= 30)
                                        {
                                            continue;
                                        }
                                        GameState.inventory[currentColumnIndex, currentRowIndex] = Int16.Parse(slot[currentRowIndex]);
                                    }
                                }
                                continue;
                            case "crew":
                                string[] readCrew = line[1].Split(';');
                                // Exactly six crew rows are read. Fewer than six ';'-separated
                                // pieces throw IndexOutOfRangeException and fail the whole load.
                                for(int currentRowIndex = 0; currentRowIndex < 6; currentRowIndex ++)
                                {
                                    string[] crewMember = readCrew[currentRowIndex].Split(',');
                                    for(int currentColumnIndex = 0; currentColumnIndex < crewMember.Length; currentColumnIndex ++)
                                    {
                                        GameState.crew[currentRowIndex, currentColumnIndex] = Byte.Parse(crewMember[currentColumnIndex]);
                                    }
                                }
                                continue;
                            case "addons":
                                // As with the inventory, the piece after the trailing ';' is
                                // skipped. For shipComponents below, any nonzero byte becomes
                                // true.
                                string[] addonList = line[1].Split(';');
                                for(int currentColumnIndex = 0; currentColumnIndex < addonList.Length-1; currentColumnIndex ++)
                                {
                                    GameState.addons[currentColumnIndex] = Byte.Parse(addonList[currentColumnIndex]);
                                }
                                continue;
                            case "shipComponents":
                                string[] shipComponentList = line[1].Split(';');
                                for(int currentColumnIndex = 0; currentColumnIndex < shipComponentList.Length-1; currentColumnIndex ++)
                                {
                                    GameState.shipComponents[currentColumnIndex] = Byte.Parse(shipComponentList[currentColumnIndex]) > 0;
                                }
                                continue;
                            case "collectibles":
                                string[] collectibleList = line[1].Split(';');
                                for(int currentColumnIndex = 0; currentColumnIndex < collectibleList.Length-1; currentColumnIndex ++)
                                {
                                    GameState.collectibles[currentColumnIndex] = Byte.Parse(collectibleList[currentColumnIndex]);
                                }
                                continue;
                            case "cosmosX":
                                GameState.cosmosPosX = int.Parse(line[1]);
                                continue;
                            case "cosmosY":
                                GameState.cosmosPosZ = int.Parse(line[1]); //Map uses Y, interiors use Z
                                continue;
                            case "systemX":
                                GameState.systemPosX = int.Parse(line[1]);
                                continue;
                            case "systemY":
                                GameState.systemPosZ = int.Parse(line[1]);
                                continue;
                            case "bodyX":
                                GameState.bodyPosX = Int32.Parse(line[1]);
                                continue;
                            case "bodyY":
                                GameState.bodyPosZ = Int32.Parse(line[1]);
                                continue;
                            case "player3dX":
                                GameState.player3dX = int.Parse(line[1]);
                                continue;
                            case "player3dZ":
                                GameState.player3dZ = int.Parse(line[1]);
                                continue;
                            case "player3dDirection":
                                GameState.player3dDirection = Byte.Parse(line[1]);
                                continue;
                            case "inSystem":
                                GameState.inSystem = int.Parse(line[1]);
                                continue;
                            case "inEntity":
                                // Loading inside an entity also targets it. After the loop, both
                                // fields are reset to -1 if the index is out of range for the
                                // current system.
                                GameState.inEntity = GameState.targetEntity = int.Parse(line[1]);
                                continue;
                            case "chits":
                                GameState.chits = int.Parse(line[1]);
                                continue;
                            case "bankChits":
                                GameState.bankChits = int.Parse(line[1]);
                                continue;
                            case "visitedSystems":
                                GameState.visitedSystems = int.Parse(line[1]);
                                continue;
                            case "rockBlasterHighScore":
                                GameState.rockBlasterHighScore = int.Parse(line[1]);
                                continue;
                            case "lintorianSystem":
                                GameState.lintorianSystem = int.Parse(line[1]);
                                continue;
                            case "beeboopSystem":
                                GameState.beeboopSystem = int.Parse(line[1]);
                                continue;
                            case "grogSystem":
                                GameState.grogSystem = int.Parse(line[1]);
                                continue;
                            case "petroop":
                                GameState.petroop = int.Parse(line[1]);
                                continue;
                            case "maxPetroop":
                                GameState.maxPetroop = int.Parse(line[1]);
                                continue;
                            case "galaxyAngle":
                                // Both angle fields get the same value, so they start equal after
                                // loading.
                                GameState.galaxyAngle = GameState.lerpedGalaxyAngle = int.Parse(line[1]);
                                continue;
                            case "cosmosClock":
                                GameState.cosmosClock = long.Parse(line[1]);
                                continue;
                            case "headline":
                                GameState.headline = line[1];
                                // A headline is kept only if it contains one of these event texts
                                // in the current language. Anything else, including a headline
                                // stored in a different language, is replaced by the eventTamper
                                // text.
                                if (GameState.headline.Contains(ProgramState.language.GetText("eventSpaceCatto"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventSpaceDoggo"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventHiveDestroyCatto"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventHiveDestroyDoggo"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventColonyCatto"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventColonyDoggo"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventGamble"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventPirate"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventCollectible"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventTourism"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventScience"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventPollution"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventGrogReveal"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventMeteor"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventSpaceStationAttack"))
                                    || GameState.headline.Contains(ProgramState.language.GetText("eventDestructEntity"))
                                    )
                                {
                                    continue;
                                }
                                GameState.headline = ProgramState.language.GetText("eventTamper");
                                continue;
                            case "sanctuaryFound":
                                GameState.hasFoundSanctuary = (Byte.Parse(line[1]) == 1);
                                continue;
                            case "storyPoint":
                                GameState.storyPoint = Byte.Parse(line[1]);
                                continue;
                            case "engineColour":
                                GameState.engineColour = Int16.Parse(line[1]);
                                continue;
                            case "shields":
                                GameState.shields = (Byte.Parse(line[1]) == 1);
                                continue;
                            case "fine":
                                GameState.fine = int.Parse(line[1]);
                                continue;
                            case "fuelConversionTicks":
                                GameState.fuelConversionTicks = int.Parse(line[1]);
                                continue;
                            case "convertFuelToPetroop":
                                GameState.convertFuelToPetroop = Byte.Parse(line[1]) == 1;
                                continue;
                            case "captainsLog":
                                // Log lines fill captainsLog in file order, starting at index 0.
                                GameState.captainsLog[captainsLogIndex] = line[1];
                                captainsLogIndex++;
                                continue;
                            case "transmission":
                                Transmission toAdd = new Transmission(line[1]);
                                GameState.transmissions.Add(toAdd);
                                continue;
                            case "system":
                                // Each system line opens a new system, and the entity lines that
                                // follow belong to it. thingCount restarts so that system's entity
                                // indices begin at 0.
                                GameState.systemCount++;
                                string sName = line[1];
                                GameState.systems[GameState.systemCount] = new System(sName);
                                thingCount = -1;
                                continue;
                            case "entity":
                                if (GameState.systems[GameState.systemCount] == null || GameState.systems[GameState.systemCount].entities == null)
                                {
                                    continue;
                                }
                                // thingCount advances for every entity line that reaches this
                                // point, including "null" and skipped ones, so slot numbers follow
                                // the file's entity order.
                                thingCount++;
                                string reading = line[1];
                                if (reading == "null")
                                {
                                    GameState.systems[GameState.systemCount].entities[thingCount] = null;
                                    continue;
                                }
                                else if (GameState.systems[GameState.systemCount].entities.GetLength(0) >= 32)
                                {
                                    continue;
                                }
                                GameState.systems[GameState.systemCount].entities[thingCount] = new Entity(reading);
                                continue;
                            case "entityMap":
                                // Map and inventory lines apply to the most recent entity, so they
                                // must follow its entity line within the same system.
                                GameState.systems[GameState.systemCount].entities[thingCount].SetMap(line[1]);
                                continue;
                            case "entityInventory":
                                GameState.systems[GameState.systemCount].entities[thingCount].SetInventory(line[1]);
                                continue;
                            case "parkingOrbit":
                                GameState.parkingOrbit = (Byte.Parse(line[1]) == 1);
                                continue;
                        }
                        ProgramUtil.SetWarning(ProgramState.language.GetText("invalidDelimiter") + "[" + line[0] + "]");
                    }
                }
                // Adjustments run oldest first and stack, so a file older than v0.92 receives all
                // three.
                if(ProgramUtil.IsVersionBefore(fileVersion, "v0.92"))
                {
                    TwiddleUtil.TwiddleV092();
                }
                if(ProgramUtil.IsVersionBefore(fileVersion, "v0.100"))
                {
                    TwiddleUtil.TwiddleV0100();
                }
                if(ProgramUtil.IsVersionBefore(fileVersion, "v0.101"))
                {
                    TwiddleUtil.TwiddleV0101();
                }
                // Shows the newest transmission, or index 0 when there are none.
                if (GameState.transmissions.Count > 0)
                {
                    GameState.viewingTransmission = GameState.transmissions.Count - 1;
                }
                else
                {
                    GameState.viewingTransmission = 0;
                }
                // Turns the last system index into a count; three system lines leave systemCount
                // at 2 before this line and 3 after it.
                GameState.systemCount++;
                if (GameState.inEntity > GameUtil.GetCurrentSystem().entities.Length - 1)
                {
                    GameState.inEntity = GameState.targetEntity = -1;
                }
                GameUtil.UpdateCrewFrames();
                // Crew frames and the camera are refreshed only once all state, including the
                // adjustments above, is in place.
                InteriorUtil.UpdateCamera();

                // Any file not marked exactly v0.101, including one with no version line ("n/a"),
                // shows the oldVersion message, and the load still succeeds.
                if(!fileVersion.Equals("v0.101"))
                {
                    ProgramUtil.SetMessage(ProgramState.language.GetText("oldVersion"));
                }

                return true; //successfully loaded!
            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorLoadingMap"));
                return false;
            }
        }
        /// <summary>
        /// Returns the raw lines of res/&lt;sceneName&gt;.sce. If the file cannot be read, it warns
        /// and returns null, so callers must handle null.
        /// </summary>
        public static string[] LoadScene(string sceneName)
        {
            try
            {
                return File.ReadAllLines(ProgramState.resourcePath + "res/" + sceneName + ".sce");
            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorLoadingScene", sceneName));
                return null;
            }
        }

        /// <summary>
        /// Reads res/&lt;imageName&gt;.img as comma-separated Int16 values, one image row per line,
        /// stored in [column,row] order. The last split piece of each row is dropped, so rows need
        /// a trailing comma; "1,2,3," gives 3 columns. The width comes from the first row, so a
        /// later row with more values throws and returns null with a warning. An empty file returns
        /// null without a warning.
        /// </summary>
        public static Int16[,] LoadImage(string imageName)
        {
            try
            {
                Int16[,] image = null;
                string[] rows = File.ReadAllLines(ProgramState.resourcePath + "res/" + imageName + ".img");
                int rowIndex = 0;
                foreach (string row in rows)
                {
                    string[] cols = row.Split(',');

                    if(image == null)
                    {
                        image = new Int16[cols.Length - 1, rows.Length];
                    }

                    for(int colIndex = 0; colIndex < cols.Length - 1; colIndex ++)
                    {
                        /* Fix for saving binary image files, which was causing a crash on load due to leading spaces
                         * causing the file to think there was a new column in the file */
                        if (cols[colIndex].Equals(" "))
                        {
                            // A cell that is exactly one space becomes Colour.WHITE instead of
                            // failing Int16.Parse.
                            image[colIndex, rowIndex] = Colour.WHITE;
                        }
                        else
                        {
                            image[colIndex,rowIndex] = Int16.Parse(cols[colIndex]);
                        }                        
                    }
                    rowIndex++;
                }
                return image;
            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning(ProgramState.language.GetText("errorLoadingImage", imageName));
                return null;
            }
        }
        /// <summary>
        /// Cuts at the last '.', so "my.save.cms" gives "my.save". A name with no '.' makes
        /// Substring throw.
        /// </summary>
        public static string StripExtension(string fileName)
        {
            return fileName.Substring(0, fileName.LastIndexOf('.'));
        }
        /// <summary>
        /// Sorts the range from leftMostIndex to rightMostIndex in place with quicksort. The key is
        /// long.MaxValue minus the timestamp, so larger timestamps get smaller keys and come first;
        /// timestamps 100, 300, 200 end as 300, 200, 100. The pivot is the first element's key.
        /// Call it with 0 and Length - 1 on a non-empty array; it returns the same array.
        /// </summary>
        public static CosmosInfo[] SortCosmosInfos(CosmosInfo[] cosmosInfos, int leftMostIndex, int rightMostIndex)
        {
            long pivot;
            int left = leftMostIndex, right = rightMostIndex;
            pivot = long.MaxValue - cosmosInfos[leftMostIndex].UnixTimestamp;

            while (left <= right)
            {
                while (long.MaxValue - cosmosInfos[left].UnixTimestamp < pivot)
                {
                    left++;
                }

                while (long.MaxValue - cosmosInfos[right].UnixTimestamp > pivot)
                {
                    right--;
                }

                // The swap and step keep every key before left no greater than the pivot and every
                // key after right no smaller.
                if (left <= right)
                {
                    CosmosInfo tmp = cosmosInfos[left];
                    cosmosInfos[left] = cosmosInfos[right];
                    cosmosInfos[right] = tmp;
                    left++;
                    right--;
                }
            }
            // Recursion continues into whichever side still spans more than one element.
            if (leftMostIndex < right)
            {
                SortCosmosInfos(cosmosInfos, leftMostIndex, right);
            }
            if(left < rightMostIndex)
            {
                SortCosmosInfos(cosmosInfos, left, rightMostIndex);
            }
            return cosmosInfos;
        }
    }
}
