/*
 * Builds display text for crew, vessels, stations, planets, materials and unnamed entities. Fixed
 * codes map to language keys, which ProgramState.language.GetText turns into text, while generated
 * names join random picks from the Constant name tables. Every random choice uses one shared
 * Random.
 */
using System;

namespace Game {
  class LanguageUtil {
    /// <summary>
    /// Shared by all the generators below, so successive calls continue one sequence and never
    /// reseed.
    /// </summary>
    private static readonly Random random = new Random();



    // ACTUAL TEXT METHCDS


    public static string GetCrewPosition(short position) {
      // Returns a language key, not display text. Any code outside 1 to 11 yields "unknown".
      switch (position) {
        case 1: return "commander";
        case 2: return "lieutenantCommander";
        case 3: return "lieutenant";
        case 4: return "crewman";
        case 5: return "ensign";
        case 6: return "passenger";
        case 7: return "engineer";
        case 8: return "doctor";
        case 9: return "waster";
        case 10: return "pirateLord";
        case 11: return "pirate";
        default: return "unknown";
      }
    }

    public static string GetCrewName(byte species, byte position) {
      string name = "";

      // Ranks 1 to 5 and 10 to 12 go before the species word with no separator added, and 6 to 9
      // go after it with a space. For example, species 1 with position 3 gives the "lieutenant"
      // text then the "catto" text, while position 8 gives the "catto" text, a space, then the
      // "doctor" text.
      if ((position >= 1 && position <= 5) || (position >= 10 && position <= 12)) {
        name += ProgramState.language.GetText(GetCrewPosition(position));
      }
      // A species code outside 1 to 7 adds nothing, leaving only any rank text.
      switch (species) {
        case 1: name += ProgramState.language.GetText("catto"); break;
        case 2: name += ProgramState.language.GetText("beeboop"); break;
        case 3: name += ProgramState.language.GetText("vectron"); break;
        case 4: name += ProgramState.language.GetText("lintorian"); break;
        case 5: name += ProgramState.language.GetText("grogA"); break;
        case 6: name += ProgramState.language.GetText("grogB"); break;
        case 7: name += ProgramState.language.GetText("doggo"); break;
      }
      if (position >= 6 && position <= 9) {
        name += " " + ProgramState.language.GetText(GetCrewPosition(position));
      }
      return name;
    }

    public static string GenerateVesselName() {
      string name = Constant.VESSEL_TITLES[random.Next(Constant.VESSEL_TITLES.Length)];
      name += Constant.VESSEL_NAME_PREFIXES[random.Next(Constant.VESSEL_NAME_PREFIXES.Length)];

      // Random.Next excludes its upper bound, so one or two suffixes are appended after the title
      // and prefix.
      int suffixes = random.Next(1, 3);
      for (int i = 0; i < suffixes; i++) {
        name += Constant.VESSEL_NAME_SUFFIXES[random.Next(Constant.VESSEL_NAME_SUFFIXES.Length)];
      }

      return name;
    }

    public static string GenerateStationName(System system) {
      // A rare Easter Egg name, 1 in 100 stations
      if (random.Next(100) == 0) {
        return "Port Manteau";
      }

      // The six results are equally likely, and default covers result 0. Each name is the system's
      // name, a space, then a localised place word.
      switch (random.Next(6)) {
        default: return system.name + " " + ProgramState.language.GetText("nameStation");
        case 1: return system.name + " " + ProgramState.language.GetText("namePlatform");
        case 2: return system.name + " " + ProgramState.language.GetText("nameOutpost");
        case 3: return system.name + " " + ProgramState.language.GetText("nameBase");
        case 4: return system.name + " " + ProgramState.language.GetText("nameArray");
        case 5: return system.name + " " + ProgramState.language.GetText("nameConstruct");
      }
    }

    public static string GeneratePlanetName() {
      string name = Constant.PLANET_NAME_PREFIXES[random.Next(Constant.PLANET_NAME_PREFIXES.Length)];

      // As with vessels, one or two suffixes follow the prefix.
      int suffixes = random.Next(1, 3);
      for (int i = 0; i < suffixes; i++) {
        name += Constant.PLANET_NAME_SUFFIXES[random.Next(Constant.PLANET_NAME_SUFFIXES.Length)];
      }

      return name;
    }

    /// <summary>
    /// Picks one of the keys materialName1 to materialName4.
    /// </summary>
    public static string GenerateMaterialName()
      => ProgramState.language.GetText("materialName" + (1 + random.Next(4)));

    /// <summary>
    /// 65 plus 0 to 25 cast to char gives an ASCII capital from A to Z, appended after a space.
    /// </summary>
    public static string GenerateUnknownName()
      => ProgramState.language.GetText("unknownEntity") + " " + (char)(random.Next(26)+65);
  }
}
