using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// Holds display strings keyed by ID; every lookup returns a fixed fallback instead of throwing
	/// when the key is missing.
	/// </summary>
	class Language
	{
		public Dictionary<byte, string> tile = new Dictionary<byte, string>();
		public Dictionary<byte, string> tileInfo = new Dictionary<byte, string>();
		public Dictionary<byte, string> centre = new Dictionary<byte, string>();
		public Dictionary<byte, string> tileStatus = new Dictionary<byte, string>();
		public Dictionary<byte, string> action = new Dictionary<byte, string>();
		public Dictionary<short, string> colour = new Dictionary<short, string>();
		public Dictionary<string, string> text = new Dictionary<string, string>();

		public string incomingTransmissionBlank;

		public string[,] database;
		public string[,] pirateDatabase;

		/// <summary>
		/// Only text gets entries here; the other dictionaries start empty and both databases stay
		/// null until assigned.
		/// </summary>
		public Language()
		{
			// Add throws on a duplicate key, so each key can be added only once.
			text.Add("credits1", "Alex Sample");
			text.Add("credits2", "© 2024");
			text.Add("title", "Startron");
			text.Add("comingSoon", "Coming soon!");
			text.Add("discord", "Join the Startron Discord");
		}

		/// <summary>
		/// Gets the in game text in question
		/// </summary>
		public string GetText(string key)
		{
			if (text.TryGetValue(key, out string? value))
			{
				return value;
			}
			// A missing key shows as its name, e.g. GetText("foo") returns "TEXT(foo)".
			return "TEXT(" + key + ")";
		}

		/// <summary>
		/// Gets the in game text in question with a paremeter added to it
		/// </summary>
		public string GetText(string key, object parameter1)
		{
			if (text.TryGetValue(key, out string? value))
			{
				// Throws FormatException if the stored text uses a placeholder beyond the supplied
				// arguments, e.g. {1} with one parameter; a missing key ignores the parameters.
				return string.Format(value, parameter1);
			}
			return "TEXT(" + key + ")";
		}

		/// <summary>
		/// Gets the in game text in question with two parameters added to it
		/// </summary>
		public string GetText(string key, object parameter1, object parameter2)
		{
			if (text.TryGetValue(key, out string? value))
			{
				return string.Format(value, parameter1, parameter2);
			}
			return "TEXT(" + key + ")";
		}

		/// <summary>
		/// Gets the in game text in question with three parameters added to it
		/// </summary>
		public string GetText(string key, object parameter1, object parameter2, object parameter3)
		{
			if (text.TryGetValue(key, out string? value))
			{
				return string.Format(value, parameter1, parameter2, parameter3);
			}
			return "TEXT(" + key + ")";
		}

		/// <summary>
		/// Gets the in game text in question with manay parameters added to it
		/// </summary>
		public string GetText(string key, object[] parameters)
		{
			if (text.TryGetValue(key, out string? value))
			{
				// Array elements fill {0}, {1} and so on in order.
				return string.Format(value, parameters);
			}
			return "TEXT(" + key + ")";
		}

		/// <summary>
		/// Gets the in game name of the tile based on it's ID
		/// </summary>
		public string GetTileName(byte key)
		{
			if (tile.TryGetValue(key, out string? value))
			{
				return value;
			}
			return "Unknown";
		}

		/// <summary>
		/// Gets the in game information for a tile based on it's ID
		/// </summary>
		public string GetTileInfo(byte key)
		{
			if (tileInfo.TryGetValue(key, out string? value))
			{
				return value;
			}
			return "No information";
		}

		/// <summary>
		/// Gets the centre name for a tile based on it's ID
		/// </summary>
		public string GetCentreName(byte key)
		{
			if (centre.TryGetValue(key, out string? value))
			{
				return value;
			}
			return "Nothing";
		}

		/// <summary>
		/// Gets the name of the colour based on it's ID
		/// </summary>
		public string GetColourName(short key)
		{
			if (colour.TryGetValue(key, out string? value))
			{
				return value;
			}
			// Colour IDs are shorts, not bytes; an unknown ID reads as Transparent.
			return "Transparent";
		}

		/// <summary>
		/// Gets the name of the in game tile status based on it's ID
		/// </summary>
		public string GetTileStatusName(byte key)
		{
			if (tileStatus.TryGetValue(key, out string? value))
			{
				return value;
			}
			return "Unknown";
		}

		/// <summary>
		/// Gets the name of the code action based on it's ID
		/// </summary>
		public string GetActionName(byte key)
		{
			if (action.TryGetValue(key, out string? value))
			{
				return value;
			}
			return "Unknown";
		}
	}
}
