using System.IO;
using System.Threading.Tasks;

namespace Game {
  class WriteUtil {
    /// <summary>
    /// Built with new Task, so neither is running yet. Each must be started, and a Task can run
    /// only once.
    /// </summary>
    public static Task generationThread = new Task(CosmosGenerator.Start);
    public static Task saveThread = new Task(SaveCosmos);

    /// <summary>
    /// A finished Task cannot restart, so each later save needs the fresh Task returned here.
    /// </summary>
    public static Task GetNewSaveThread() {
      // 15 on Windows and 40 elsewhere. SaveCosmos sets the same value when it ends.
      ProgramState.savingTick = (short)(ProgramState.isWindows ? 15 : 40);
      return new Task(SaveCosmos);
    }



    // CONFIG


    public static void SaveConfig() {
      // Each setting is a key:value line, and booleans are on/off, the form ProgramUtil.ParseBool
      // reads back.
      using (StreamWriter configFile = new StreamWriter(ProgramState.resourcePath + "startron.cfg")) { // Create a new file, overwriting is fine
        WriteLine(configFile, "language", ProgramState.languageName);
        // MUSIC_OFF becomes off and MUSIC_CYCLE becomes cycle. Any other mode is saved as dynamic.
        WriteLine(configFile, "musicMode", (ProgramState.musicMode == Constant.MUSIC_OFF ? "off" : (ProgramState.musicMode == Constant.MUSIC_CYCLE ? "cycle" : "dynamic")));
        WriteLine(configFile, "unlimited", (GameState.unlimitedMode ? "on" : "off"));
        WriteLine(configFile, "refreshLinuxWindowOnDraw", (ProgramState.refreshLinuxTerminalOnDraw ? "on" : "off"));
        WriteLine(configFile, "autosave", ProgramState.autosaveInterval);
        WriteLine(configFile, "windowX", ProgramState.windowX);
        WriteLine(configFile, "windowY", ProgramState.windowY);
        WriteLine(configFile, "obfuscatePlayerData", (ProgramState.obfuscatePlayerData ? "on" : "off"));
        WriteLine(configFile, "transitionCinematics", (GameState.transitionCinematics ? "on" : "off"));
        WriteLine(configFile, "beeper", (ProgramState.beeperOn ? "on" : "off"));
        WriteLine(configFile, "neutralInterfaceColour", ProgramState.neutralInterfaceColour);
        WriteLine(configFile, "actionInterfaceColour", ProgramState.actionInterfaceColour);
        WriteLine(configFile, "highlightCharacterMode", (ProgramState.highlightCharacterMode ? "on" : "off"));
      }
    }



    // SAVE COSMOS


    private static void SaveCosmos() {
      GameState.playerDataObfuscated = ProgramState.obfuscatePlayerData;
      // Creates the sav folder if missing and leaves an existing one as it is.
      Directory.CreateDirectory(ProgramState.resourcePath + "sav/");

      try {
        using (StreamWriter file = new StreamWriter(ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms")) {
          file.WriteLine("version:v0.101");
          file.WriteLine("saved:" + ProgramUtil.GetUnixTimestamp().ToString());
          file.WriteLine("playerDataObfuscated:" + GameState.playerDataObfuscated.ToString());
          file.WriteLine("doggos:" + GameState.doggos.ToString());

          ObfuscateLine(file, "location", GameState.location);
          ObfuscateLine(file, "perspective", GameState.perspective);
          ObfuscateLine(file, "room", GameUtil.SimplifyRoom(GameState.room));
          // Booleans in the save are stored as 1 or 0, unlike the on/off form of the config file.
          ObfuscateLine(file, "flipSide", GameState.flipSide ? 1 : 0);

          ObfuscateLine(file, "cosmosX", GameState.cosmosPosX);
          // The "Y" keys hold the Z positions.
          ObfuscateLine(file, "cosmosY", GameState.cosmosPosZ);
          ObfuscateLine(file, "systemX", GameState.systemPosX);
          ObfuscateLine(file, "systemY", GameState.systemPosZ);
          ObfuscateLine(file, "bodyX", GameState.bodyPosX);
          ObfuscateLine(file, "bodyY", GameState.bodyPosZ);

          if (GameState.room == 11) { // Ensure warp point ship position written to file, even if not equipped, as warp point system, room:0, and room:5 detect it
            InteriorUtil.Set3DToWaypoint(28);
          }
          ObfuscateLine(file, "player3dX", GameState.player3dX);
          ObfuscateLine(file, "player3dZ", GameState.player3dZ);
          ObfuscateLine(file, "player3dDirection", GameState.player3dDirection);
          ObfuscateLine(file, "inSystem", GameState.inSystem);
          ObfuscateLine(file, "inEntity", GameState.inEntity);

          ObfuscateLine(file, "chits", GameState.chits);
          ObfuscateLine(file, "bankChits", GameState.bankChits);

          ObfuscateLine(file, "visitedSystems", GameState.visitedSystems);
          ObfuscateLine(file, "rockBlasterHighScore", GameState.rockBlasterHighScore);
          ObfuscateLine(file, "lintorianSystem", GameState.lintorianSystem);
          ObfuscateLine(file, "beeboopSystem", GameState.beeboopSystem);
          ObfuscateLine(file, "grogSystem", GameState.grogSystem);

          ObfuscateLine(file, "petroop", GameState.petroop);
          ObfuscateLine(file, "maxPetroop", GameState.maxPetroop);

          ObfuscateLine(file, "galaxyAngle", (int)GameState.galaxyAngle);
          ObfuscateLine(file, "cosmosClock", GameState.cosmosClock);
          ObfuscateLine(file, "headline", GameState.headline);
          ObfuscateLine(file, "sanctuaryFound", GameState.hasFoundSanctuary ? 1 : 0);
          ObfuscateLine(file, "storyPoint", GameState.storyPoint);
          ObfuscateLine(file, "engineColour", GameState.engineColour);

          ObfuscateLine(file, "shields", GameState.shields ? 1 : 0);
          ObfuscateLine(file, "fine", GameState.fine);

          ObfuscateLine(file, "convertFuelToPetroop", GameState.convertFuelToPetroop ? 1 : 0);
          ObfuscateLine(file, "fuelConversionTicks", GameState.fuelConversionTicks);

          ObfuscateLine(file, "parkingOrbit", GameState.parkingOrbit ? 1 : 0);

          // One line per transmission, each repeating the same key.
          foreach (Transmission transmission in GameState.transmissions) {
            ObfuscateLine(file, "transmission", transmission.ToString());
          }

          // The fixed counts below must not exceed the array sizes: 16 log entries, 30 inventory
          // pairs, 6 crew pairs, 6 addons, 4 components and 16 collectibles.
          for (int i = 0; i < 16; i++) {
            ObfuscateLine(file, "captainsLog", GameState.captainsLog[i]);
          }

          string inventoryString = "inventory:";
          for (int i = 0; i < 30; i++) {
            inventoryString += GameState.inventory[i, 0] + "," + GameState.inventory[i, 1] + ";";
          }
          ObfuscateLine(file, ObfuscationUtil.Collapse(inventoryString));

          string crewString = "crew:";
          for (int i = 0; i < 6; i++) {
            crewString += GameState.crew[i, 0] + "," + GameState.crew[i, 1] + ";";
          }
          ObfuscateLine(file, ObfuscationUtil.Collapse(crewString));

          string addonsString = "addons:";
          for (int i = 0; i < 6; i++) {
            addonsString += GameState.addons[i] + ";";
          }
          ObfuscateLine(file, ObfuscationUtil.Collapse(addonsString));

          string shipComponentsString = "shipComponents:";
          for (int i = 0; i < 4; i++) {
            shipComponentsString += (GameState.shipComponents[i] ? 1 : 0) + ";";
          }
          ObfuscateLine(file, ObfuscationUtil.Collapse(shipComponentsString));

          string itemsString = "collectibles:";
          for (int i = 0; i < 16; i++) {
            itemsString += GameState.collectibles[i] + ";";
          }
          ObfuscateLine(file, ObfuscationUtil.Collapse(itemsString));

          foreach (System system in GameState.systems) {
            if (system != null) {
              file.Write(ObfuscationUtil.Collapse(system.Serialise()));
            }
          }
        }
      }
      catch (global::System.Exception) {
        // Reached on any exception in the write, which becomes a warning only. The catch needs
        // global:: because System here names the Game.System class.
        ProgramUtil.SetWarning(ProgramState.language.GetText("warnSaving"));
      }

      ProgramState.savingTick = (short)(ProgramState.isWindows ? 15 : 40);
    }





    /// <summary>
    /// The number overload turns its value into a string, and integer arguments widen to long. The
    /// string overload joins key and value with a colon.
    /// </summary>
    private static void ObfuscateLine(StreamWriter file, string delimiter, long number)
      => ObfuscateLine(file, delimiter, number.ToString());
    private static void ObfuscateLine(StreamWriter file, string delimiter, string line)
      => ObfuscateLine(file, delimiter + ":" + line);
    private static void ObfuscateLine(StreamWriter file, string line) {
      if (GameState.playerDataObfuscated) {
        file.WriteLine(ObfuscationUtil.Obfuscate(line));
      }
      else {
        file.WriteLine(line);
      }
    }

    /// <summary>
    /// Config lines are always plain key:value text.
    /// </summary>
    private static void WriteLine(StreamWriter file, string delimiter, int number)
      => WriteLine(file, delimiter, number.ToString());
    private static void WriteLine(StreamWriter file, string delimiter, string line)
      => file.WriteLine(delimiter + ":" + line);





    /// <summary>
    /// prettyName is the file name without the sav folder or the .cms extension.
    /// </summary>
    public static void DeleteCosmos(string prettyName) {
      ProgramState.loading = true; // Freeze draw/load thread while client file read/write happening
      File.Delete(ProgramState.resourcePath + "sav/" + prettyName + ".cms");
      ProgramState.loading = false;
    }
  }
}
