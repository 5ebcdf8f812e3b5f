/*
 * Helpers used across the program: clock readings, timed status text in ProgramState, angle and
 * direction wrapping, parsing, language keys, opening links and the autosave clock. SerialiseMap
 * and DeserialiseMap are a pair. The second reads back the row-major "type,count," runs the first
 * writes.
 */
using System;
using System.Diagnostics;

namespace Game {
  class ProgramUtil {
    /// <summary>
    /// DateTime ticks are 100 nanoseconds, so dividing by 10000 gives local time in milliseconds.
    /// </summary>
    public static long GetMillis() => DateTime.Now.Ticks / 10000;
    public static long GetUnixTimestamp() => (long)DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalSeconds;
    /// <summary>
    /// Formats the UTC instant without converting it to local time.
    /// </summary>
    public static string GetPrettyDate(long unixTimestamp) => DateTime.UnixEpoch.AddSeconds(unixTimestamp).ToString("yyyy-MM-dd HH:mm:ss");

    public static void SetMessage(string message) {
      // A message replaces the current one unless a warning is still counting down, so messages
      // never cut a warning short. A warning always takes over and lasts 80 ticks against a
      // message's 40.
      if (ProgramState.messageTick <= 0 || ProgramState.warning == null) {
        ProgramState.message = message;
        ProgramState.warning = null;
        ProgramState.messageTick = 40;
      }
    }

    public static void SetWarning(string warning) {
      ProgramState.message = null;
      ProgramState.warning = warning;
      ProgramState.messageTick = 80;
    }

    /// <summary>
    /// adjacent is passed as Atan2's first argument and opposite as its second. 180 is added after
    /// scaling by Constant.DEGREES_TO_RADIANS.
    /// </summary>
    public static double ATanFull(double adjacent, double opposite)
      => 180 + Math.Atan2(adjacent, opposite) / Constant.DEGREES_TO_RADIANS;

    public static int WrapValue(int angle) {
      // Maps 360 to 0 and returns 0 to 359, so -30 becomes 330 and 725 becomes 5.
      while (angle >= 360) {
        angle -= 360;
      }
      while (angle < 0) {
        angle += 360;
      }
      return angle;
    }

    public static float WrapValue(float angle) {
      // Unlike the int version, 360 stays 360, so results run from 0 to 360 inclusive. The double
      // version behaves the same.
      while (angle > 360) {
        angle -= 360;
      }
      while (angle < 0) {
        angle += 360;
      }
      return angle;
    }

    public static double WrapValue(double angle) {
      while (angle > 360) {
        angle -= 360;
      }
      while (angle < 0) {
        angle += 360;
      }
      return angle;
    }

    public static byte WrapDirection(int direction) {
      // Adds whole turns of 8 before the modulo, because % keeps a negative sign. So -3 gives 5
      // and 10 gives 2.
      while (direction < 0) {
        direction += 8;
      }
      return (byte)(direction % 8);
    }



    // ETC METHODS


    public static bool ParseBool(string boolString) {
      // Ignores case and surrounding spaces, and anything but "on" or "true" is false.
      // WriteUtil.SaveConfig writes "on"/"off". A null string throws.
      boolString = boolString.Trim().ToLower();
      return boolString.Equals("on") || boolString.Equals("true");
    }

    /// <summary>
    /// The ratio is rounded to two decimals before scaling, so 1 of 3 gives 33 and 2 of 3 gives 67.
    /// </summary>
    public static int GetPercentage(double quantity, double total)
      => (int)(Math.Round(quantity / total, 2) * 100);

    /** Whether one version is older than another, to see if new tutorial messages should be displayed. */
    public static bool IsVersionBefore(string previousVersion, string newVersion) {
      try {
        // Only major and minor are compared, as integers, so v0.99 is before v0.101. Equal
        // versions give false.
        string[] prevVer = previousVersion.TrimStart('v').Split(".");
        string[] newVer = newVersion.TrimStart('v').Split(".");

        return (int.Parse(prevVer[0]) < int.Parse(newVer[0])
          || (int.Parse(prevVer[0]) == int.Parse(newVer[0]) && int.Parse(prevVer[1]) < int.Parse(newVer[1])));
      }
      catch (Exception) {
        return true; // If prev file version is for some reason an incorrect format, play tutorial again anyway
      }
    }

    /// <summary>
    /// Both bounds are exclusive, so values exactly 0.01 apart are not similar.
    /// </summary>
    public static bool IsSimilar(double valueA, double valueB)
      => valueA > valueB - 0.01 && valueA < valueB + 0.01;

    /** This method is from the Reference Sheet */
    public static byte[] ConvertShortsToBytes(short[] shorts) {
      byte[] bytes = new byte[shorts.Length * 2];
      // Buffer.BlockCopy copies raw memory, so the byte order inside each short follows the
      // machine.
      Buffer.BlockCopy(shorts, 0, bytes, 0, shorts.Length * 2);
      return bytes;
    }

    /** This method is from the Reference Sheet */
    public static short[] ConvertBytesToShorts(byte[] bytes) {
      short[] shorts = new short[bytes.Length / 2];
      Buffer.BlockCopy(bytes, 0, shorts, 0, bytes.Length);
      return shorts;
    }

    public static string SerialiseMap(byte[,] map, int width, int depth) {
      // Run length encoding
      string serialisedMap = "";
      // Starting at 0 means a map whose first tile is not 0 begins with "0,0,".
      byte currentType = 0; // 0 for space
      int tileCount = 0;

      // Reads row by row, with x as the first array index. A 3-wide row 0,0,3 gives "0,2,3,1,".
      for (int y = 0; y < depth; y++) {
        for (int x = 0; x < width; x++) {
          if (map[x, y] == currentType) {
            tileCount++;
          }
          else {
            serialisedMap += currentType + "," + tileCount + ",";
            currentType = map[x, y];
            tileCount = 1;
          }
        }
      }

      // The last run is flushed only here, which leaves a trailing comma.
      serialisedMap += currentType + "," + tileCount + ",";
      return serialisedMap;
    }

    public static byte[,] DeserialiseMap(string serialisedMap, int width, int depth) {
      byte[,] map = new byte[width, depth];
      int tileCount = 0;

      string[] codes = serialisedMap.Split(',');

      // The trailing comma leaves an empty final element, which the Length - 1 bound skips. Cells
      // fill in the same row-major order, so tileCount % width is x.
      for (int i = 0; i < codes.Length - 1; i += 2) {
        byte type = byte.Parse(codes[i]);
        int repeat = int.Parse(codes[i + 1]);
        for (int r = 0; r < repeat; r++) {
          map[tileCount % width, tileCount / width] = type;
          tileCount++;
        }
      }

      return map;
    }

    public static int GetPositionInArray(short[] array, short value) {
      for (int i = 0; i < array.Length; i++) {
        if (value == array[i]) {
          return i;
        }
      }
      // Returns -1 when absent. With duplicates, the first index wins.
      return -1;
    }

    /** Some clients share code between directions, so this method is here used by them. */
    public static string GetDirectionName(byte direction) {
      // Codes run clockwise from north and match WrapDirection's 0 to 7 range.
      switch (direction) {
        case 0: return "north";
        case 1: return "northEast";
        case 2: return "east";
        case 3: return "southEast";
        case 4: return "south";
        case 5: return "southWest";
        case 6: return "west";
        case 7: return "northWest";
        default: return "noDir";
      }
    }

    public static string GetDetail3dName(byte detailLevel) {
      switch (detailLevel) {
        case 1: return "detail3dAliased";
        case 2: return "detail3dChunky";
        // Any level other than 1 or 2 falls back to the normal key.
        default: return "detail3dNormal";
      }
    }

    /** Used by buy/sellOnline to request web lans to buy/sell online items */
    public static void OpenLink(string link) {
      // UseShellExecute lets the operating system open the link with its default handler instead
      // of starting it as an executable.
      Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
    }

    /** Used by the alarm system to prevent autosave happening straight away on application load. */
    public static void ResetAutoSave() {
      ProgramState.lastAutosaveUpdate = GetMillis();
    }
  }
}
