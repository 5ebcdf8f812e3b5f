using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The fixed values of the game: program modes, menu pages, rooms, entity types, tiles, actions, portraits, colours and the
    /// tables that the views and the generator read
    /// </summary>
    static partial class Constant
    {
        // Program modes (ProgramState.mode)
        public const byte MODE_STOP = 0;
        public const byte MODE_SAVING = 1;
        public const byte MODE_SPLASH = 2;
        public const byte MODE_INTRO = 3;
        public const byte MODE_MENU = 4;
        public const byte MODE_GAME = 5;
        public const byte MODE_CUTSCENE = 6;

        // Main menu pages (ProgramState.menuMode)
        public const byte MENU_MAIN = 0;
        public const byte MENU_SAVE = 1;
        public const byte MENU_GENERATION = 2;
        public const byte MENU_CREDITS = 3;
        public const byte MENU_OPTIONS = 4;
        public const byte MENU_DELETE_CONFIRM = 5;

        // Music modes (ProgramState.musicMode)
        public const byte MUSIC_OFF = 0;
        public const byte MUSIC_CYCLE = 1;
        public const byte MUSIC_DYNAMIC = 2;

        // The options each platform shows, by their language keys
        public static readonly string[] WINDOWS_OPTIONS = { "language", "autosave", "obfuscateSave", "transitionCinematics", "interfaceBeep", "musicMode", "neutralInterfaceColour", "actionInterfaceColour", "highlightCharacterMode" };
        public static readonly string[] LINUX_OPTIONS = { "language", "autosave", "obfuscateSave", "transitionCinematics", "interfaceBeep", "linuxWindowRefresh", "neutralInterfaceColour", "actionInterfaceColour", "highlightCharacterMode" };
        public static readonly string[] UNITY_OPTIONS = { "language", "autosave", "obfuscateSave", "transitionCinematics", "interfaceBeep", "neutralInterfaceColour", "actionInterfaceColour", "highlightCharacterMode" };

        // Locations (GameState.location) and perspectives (GameState.perspective)
        public const byte LOCATION_BODY = 2;
        /// <summary>
        /// This is an int rather than a byte, compared against system and entity numbers.
        /// </summary>
        public const int LOCATION_ORIGIN = 0; // the home planet is entity 0 of system 0
        public const byte PERSPECTIVE_OVERVIEW = 0;
        /// <summary>
        /// Shares the value 0 with PERSPECTIVE_OVERVIEW, so the two compare equal.
        /// </summary>
        public const byte ROOM_SHIP = PERSPECTIVE_OVERVIEW; // the view of the ship from outside

        // Rooms (GameState.room)
        public const byte ROOM_SHIP_STARGAZE = 5; // walking the corridors
        public const byte ROOM_PIRATE_PORT = 8;

        // Entity types (Entity.type)
        public const byte ENTITY_TYPE_ROCKS = 1;
        public const byte ENTITY_TYPE_MOON = 2;
        public const byte ENTITY_TYPE_PLANET = 3;
        public const byte ENTITY_TYPE_GAS_GIANT = 4;
        public const byte ENTITY_TYPE_MATERIAL = 5;
        public const byte ENTITY_TYPE_SHIP = 6;
        public const byte ENTITY_TYPE_STATION = 7;
        public const byte ENTITY_TYPE_WHALE = 8;
        public const byte ENTITY_TYPE_WORM = 9;
        public const byte ENTITY_TYPE_HEART = 10;
        public const byte ENTITY_TYPE_HUSK = 11;
        /// <summary>
        /// These names repeat the entity types: ROCK is rocks, ICE is moon, CLASS_M and GROG are
        /// both planet, VOLCANIC is gas giant. Values that repeat cannot both be case labels in one
        /// switch.
        /// </summary>
        public const byte TYPE_ROCK = ENTITY_TYPE_ROCKS;
        public const byte TYPE_ICE = ENTITY_TYPE_MOON;
        public const byte TYPE_CLASS_M = ENTITY_TYPE_PLANET;
        public const byte TYPE_VOLCANIC = ENTITY_TYPE_GAS_GIANT;
        public const byte TYPE_STARSHIP = ENTITY_TYPE_SHIP;
        public const byte TYPE_NEBULA = ENTITY_TYPE_HUSK;
        public const byte TYPE_GROG = ENTITY_TYPE_PLANET;
        public const int ATTRIBUTE_NONE = 0;

        // Where the ship sits on a body's map, from its camera position (the centre of the map's first side)
        public const int ROCK_MID_X = 32;
        public const int ROCK_MID_Z = 16;
        public const int VOLCANIC_MID_X = 64;
        public const int VOLCANIC_MID_Z = 32;
        public const int ICE_MID_X = 64;
        public const int ICE_MID_Z = 16;
        public const int CLASSM_MID_X = 128;
        public const int CLASSM_MID_Z = 32;

        // Actions that the crew can be qualified for (ActionUtil.CanPerform), as the language's action names list them
        public const int ACTION_MOVE = 3;
        public const int ACTION_BUILDING = 5;
        public const int ACTION_HARVEST = 7;
        public const int ACTION_TRANSPORT = 8;
        public const int ACTION_DECONSTRUCT = 18;
        public const int ACTION_BUILD = 20;
        public const int ACTION_MINE = 21;
        /// <summary>
        /// These share the numbering of the actions above, leaving 18, 20 and 21 to them.
        /// </summary>
        public const int SECONDARY_SYSTEM_LIST_ID_BEAM_IN = 7;
        public const int SECONDARY_SYSTEM_LIST_ID_BEAM_OUT = 8;
        public const int SECONDARY_SYSTEM_LIST_ID_SCAN = 9;
        public const int SECONDARY_SYSTEM_LIST_ID_JAM = 10;
        public const int SECONDARY_SYSTEM_LIST_ID_HAIL = 11;
        public const int SECONDARY_SYSTEM_LIST_ID_RAM = 12;
        public const int SECONDARY_SYSTEM_LIST_ID_BACK_AWAY = 13;
        public const int SECONDARY_SYSTEM_LIST_ID_EVADE = 14;
        public const int SECONDARY_SYSTEM_LIST_ID_PARKING_ORBIT = 15;
        public const int SECONDARY_SYSTEM_LIST_ID_FIRE_FUTONS = 16;
        public const int SECONDARY_SYSTEM_LIST_ID_ZAP = 17;
        public const int SECONDARY_SYSTEM_LIST_ID_ACTIVATE_SELF_DESTRUCT_SEQUENCE = 19;

        // The actions each crew position (1 commander .. 11 pirate) is qualified for
        public static readonly byte[][] CREW_ACTION_MAP =
        {
            new byte[] { },
            new byte[] { 1, 2, 3, 9, 11, 15, 19 },
            new byte[] { 1, 2, 3, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17 },
            new byte[] { 2, 3, 9, 10, 11, 13, 14, 16 },
            new byte[] { 7, 8, 16, 18, 20, 21 },
            new byte[] { 3, 7, 8, 9 },
            new byte[] { },
            new byte[] { 4, 5, 6, 7, 8, 18, 20, 21 },
            new byte[] { 4, 9 },
            new byte[] { 16 },
            new byte[] { 1, 2, 3, 10, 12, 17, 18, 21 },
            new byte[] { 7, 8, 12, 16, 17, 18, 21 }
        };

        // Ship components (GameState.shipComponents) and the add-ons after them on the engineering list
        public const int COMPONENT_HYPER = 0;
        public const int COMPONENT_TELEPOP = 3;
        public const int COMPONENT_A = 4;

        // Add-on ids (GameState.addons)
        public const byte ADDON_ID_TRANSPORTER = 1;
        public const byte ADDON_ID_RATE_CONVERTER = 8;
        public const byte TILE_INTERIOR_ADDON_EXTERIOR_MANIPULATOR = 1;
        public const byte TILE_INTERIOR_ADDON_INTEGRITY_FIELD_EMITTER = 2;
        public const byte TILE_INTERIOR_ADDON_ZOOM_DRIVE = 6;
        public const byte TILE_INTERIOR_ADDON_RADIATION_COMPENSATOR = 7;
        public const byte TILE_INTERIOR_ADDON_FUEL_PUMP = 8;
        public const byte TILE_INTERIOR_ADDON_ZIPP_ENGINE = 9;

        // Fuel is converted to petroop when this many ticks have passed, fewer with the converting add-on
        public const int FUEL_CONVERSION_RATE_CONVERTER = 50;
        public const int FUEL_CONVERSION_RATE_NORMAL = 100;
        public const short FUEL_TO_PETROOP_MAKE_SIZE = 5;

        // Story points (GameState.storyPoint)
        public const int STORY_TO_GROG = 7;
        public const int STORY_GROG_SEARCHING_FOR_HOME = 8;
        public const int STORY_1_1_CRAYONS = 4;
        public const int STORY_1_1_IRD_BARS = 3;
        public const int STORY_1_1_STIFF_FIBRES = 1;

        // Portrait frames (ImageDrawUtil.DrawCharacterFrame)
        public const byte CONTACT_ORIGIN_0 = 26; // the catto commander
        public const byte CONTACT_SNARF_0 = 31; // the doggo commander
        public const byte TRANSMISSION_TYPE_PERSONAL = 8;

        // Ratings (Entity.ModifyRating)
        public const byte SCIENCE = 0;

        // The interior
        public const int TILEMAP_DEPTH = 64;
        /// <summary>
        /// 59 columns and 14 rows.
        /// </summary>
        public const int DATABASE_FADE_IMAGE_WIDTH = 56 + 3;
        public const int DATABASE_FADE_IMAGE_DEPTH = 12 + 2;
        public const int INTERVAL_DATABASE_FADE_DESTROY = 50;
        public const int TRANSMISSION_STATIC_UPDATE = 500;
        /// <summary>
        /// The facings run clockwise in steps of 45 degrees. The opposite facing is (f + 4) % 8, so
        /// west, 6, turns to east, 2.
        /// </summary>
        public const byte FACING_NORTH = 0;
        public const byte FACING_NORTH_EAST = 1;
        public const byte FACING_EAST = 2;
        public const byte FACING_SOUTH_EAST = 3;
        public const byte FACING_SOUTH = 4;
        public const byte FACING_SOUTH_WEST = 5;
        public const byte FACING_WEST = 6;
        public const byte FACING_NORTH_WEST = 7;

        // The 3D renderer
        public const double DEGREES_TO_RADIANS = 0.017453292519943295;
        public const double RADIANS_TO_DEGREES = 57.29577951308232;
        public const double FULL_CIRCLE_DEGREES = 360.0;
        public const double HALF_CIRCLE_DEGREES = 180.0;
        public const int TWO = 2;
        public const int EIGHT = 8;
        public const double FIXED_TEXTURE_SCALE_3D = 32.0; // textures are 32 pixels square
        public const int PERPENDICULAR_TEXTURE_COORDINATE = 16;
        public const int MAX_3D_SHARD_HEIGHT = 9999;
        public const int DEFAULT_TEXTURE_INDEX = 0;
        public const short TRANSPARENCY_COLOUR = Colour.TRANSPARENT;
        public const int DITHER_WIDTH = 4;
        public const int DITHER_HEIGHT = 4;
        /// <summary>
        /// 6 of the 16 cells are set.
        /// </summary>
        public static readonly bool[,] DITHER_PATTERN =
        {
            { true, true, true, false },
            { true, false, true, false },
            { false, true, false, false },
            { false, false, false, false }
        };
        // For each way the four pixels of a character cell match (8 top row, 4 bottom row, 2 left column, 1 right column),
        // the character whose foreground shows the top left colour against the bottom right one
        public static readonly char[] ALIAS_DETAIL_3D_CHARACTERS = { '▘', '▘', '▌', '▌', '▘', '▘', '▙', '█', '▀', '▜', '▛', '█', '▀', '█', '█', '█' };

        // Colours
        public const short BLACK = 0;
        public const short BLUE = 1;
        public const short RED = 4;
        public const short AMBER = 6;
        public const short LIGHT_GREY = 7;
        public const short FOREGROUND_COLOUR = 7;
        public const short HIGHLIGHT = 15;
        public const short SELECTED = 9;
        public const short NAVIGATION = 4;
        public const short ARROW_SPACE = 8;
        public const short ARROW_HIGHLIGHT = 15;
        public static readonly short[] FLAG_COLOURS = { 0, 4, 6, 2, 9, 1, 13, 15 };

        // Dates
        public const int APRIL = 4;
        public const int FIRST = 1;

        // The characters of the centres of systems, by system type
        public static readonly Dictionary<short, char> CENTRE_CHARACTERS = new Dictionary<short, char>
        {
            { 1, '●' }, { 2, '○' }, { 3, '@' }, { 4, '∙' }, { 5, '¤' }, { 6, '¤' }, { 7, '≈' }, { 8, '•' }, { 9, '•' }, { 10, '•' },
            { 11, '•' }, { 12, '☼' }, { 13, '☼' }, { 14, '☼' }, { 15, 'O' }, { 16, 'O' },
            { 17, '∞' }, { 18, '∞' }, { 19, '∞' }, { 20, '∞' }, { 21, '∞' }, { 22, '∞' }, { 23, '∞' }, { 24, '∞' }, { 25, '∞' }, { 26, '∞' },
            { 27, '∞' }, { 28, '∞' }, { 29, '∞' }, { 30, '∞' }, { 31, '∞' }, { 32, '∞' }, { 33, '∞' }, { 34, '∞' }, { 35, '∞' }, { 36, '∞' },
            { 37, '∞' }, { 38, '∞' }, { 39, '∞' }, { 40, '∞' }, { 41, '∞' }, { 42, '∞' }, { 43, '∞' }, { 44, '∞' }, { 45, '∞' }, { 46, '∞' },
            { 47, '∞' }, { 48, '∞' }, { 49, '∞' }, { 50, '∞' }, { 51, '∞' }, { 52, '∞' }
        };

        // The characters of entities, by entity type
        public static readonly Dictionary<short, char> ENTITY_CHARACTERS = new Dictionary<short, char>
        {
            { 1, '░' }, { 2, '○' }, { 3, 'O' }, { 4, 'Θ' }, { 5, '▪' }, { 6, '►' }, { 7, '¤' }, { 8, '≈' }, { 9, '§' }, { 10, '♥' }, { 11, '▫' }
        };

        // The logo of the splash screen, 7 rows of 14
        public static readonly bool[,] RD_LOGO = Logo(
            "█████  █████  ",
            "█    █ █    █ ",
            "█    █ █    █ ",
            "█████  █    █ ",
            "█  █   █    █ ",
            "█   █  █    █ ",
            "█    █ █████  ");

        /// <summary>
        /// Builds a grid as [row, column]. Any character but a space counts as set. The width comes
        /// from the first row, so at least one row is needed and no row may be longer than the
        /// first.
        /// </summary>
        private static bool[,] Logo(params string[] rows)
        {
            bool[,] logo = new bool[rows.Length, rows[0].Length];
            for (int x = 0; x < rows.Length; x++)
            {
                for (int y = 0; y < rows[x].Length; y++)
                {
                    logo[x, y] = rows[x][y] != ' ';
                }
            }
            return logo;
        }
    }
}
