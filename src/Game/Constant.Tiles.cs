using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Tile ids, as the language's tile names number them, and the tables about tiles
    /// </summary>
    static partial class Constant
    {
        public const byte TILE_FLOOR = 0;
        public const int TILE_COLLECTIBLES_START = 240;
        public const byte TILE_CARGO_PETROOP = 130; // hard plating, what petroop storage is upgraded with
        public const byte TILE_CARGO_SEED = 238; // planet seed
        public const byte TILE_CARGO_STATION_SEED = 237; // station kit
        public const short TILE_CARGO_GROG_SKIN = 96; // organics
        public const byte TILE_CARGO_ENGINE_RED = 147; // pink thruster trails
        public const byte TILE_CARGO_ENGINE_GREEN = 148; // cyan thruster trails
        public const byte TILE_CARGO_ENGINE_BLUE = 149; // mint thruster trails
        // The add-on items, each installed as the add-on id of the same order: exterior manipulator, integrity field emitter,
        // zoom drive, radiation compensator, fuel pump and zipp engine
        public const byte TILE_CARGO_CLOAKING_DEVICE = 145;
        public const byte TILE_CARGO_CONVERSION_WARP = 146;
        public const byte TILE_CARGO_EXTRA_STORAGE = 150;
        public const byte TILE_CARGO_EXTRA_STORAGE_B = 151;
        public const byte TILE_CARGO_EXTRA_STORAGE_C = 152;
        public const byte TILE_CARGO_EXTRA_STORAGE_D = 153;
        public const byte TILE_FUEL = 138;
        public const byte TILE_METEOR = 47;
        public const byte TILE_WARP_PAD = 32; // meteors land only where the air holds nothing made
        public const byte TILE_AIR_GRASS = 100;
        public const byte TILE_AIR_TREE = 101;
        public const byte TILE_AIR_FLOOR = 94; // garden
        public const byte TILE_AIR_GROGFRUIT = 116; // mature oracot plant
        public const byte TILE_AIR_SHIPYARD = 214; // ship factory
        public const byte TILE_GROUND_YARD = 109;
        public const byte TILE_ID_KNOWLEDGE = 144; // gemstone
        public const byte TILE_ID_MEMORIES = 137; // valuables
        public const byte COLLECTIBLE_ID_DATACHIP = 245; // codepage 437

        // Tiles the story asks for: crayons, ird bars and stiff fibres to fetch, a mine and a refinery to supply, on a station's plating
        public const byte TILE_CRAYONS = 133;
        public const byte TILE_IRD_BAR = 38;
        public const byte TILE_STIFF_FIBRES = 143;
        public const byte TILE_MINE = 105;
        public const byte TILE_REFINERY = 107;
        public const byte TILE_PLATING = 134;
        // The ores that a mine is worth building on
        public const byte TILE_POTANIUM_ORE = 3;
        public const byte TILE_RANIUM_ORE = 4;
        public const byte TILE_CHRONC_ORE = 5;
        public const byte TILE_COBRON_CHUNKS = 6;
        public const byte TILE_IRD_ORE = 7;
        public const byte TILE_NIPPER_ORE = 8;
        public const byte TILE_SUBALT_ORE = 9;
        public const byte TILE_GOMIUM_ORE = 10;
        public const byte TILE_NITYGEN_GAS = 11;
        public const byte TILE_SILITZ_CRYSTALS = 12;
        public const byte TILE_SUSNIC_POWDER = 13;
        public const byte TILE_LETIN_ORE = 14;

        // What is drawn for each tile: the character and its colours, by tile id
        public static readonly char[] GROUND_CHARACTERS = new char[256];
        public static readonly short[] GROUND_FRONT_COLOURS = new short[256];
        public static readonly short[] GROUND_BACK_COLOURS = new short[256];
        public static readonly char[] AIR_CHARACTERS = new char[256];
        public static readonly short[] AIR_FRONT_COLOURS = new short[256];
        public static readonly short[] AIR_BACK_COLOURS = new short[256];

        // The images of buildings by tile id, filled by Resource.Load
        public static readonly Dictionary<int, short[,]> BUILDING_IMAGES = new Dictionary<int, short[,]>();

        public static readonly char[] RANDOM_ROCK_CHARACTERS = { '░', '▒', '▓', '▪', '•' };
        public static readonly short[] RANDOM_ROCK_COLOURS = { 8, 7, 6, 14 };
        public static readonly string[] RANDOM_SCRAP_STRINGS = { "▒░▓▒░▓▒░▓▒░", "╪═╬═╪═╬═╪═╬", "≡≡≡░░░≡≡≡░░", "▄▀▄▀▄▀▄▀▄▀▄", "┼┼┼┼┼┼┼┼┼┼┼" };

        // What building and repairing take: a tile and rows of {resource tile, amount}
        public static readonly BuildTemplate[] BUILD_MENU = { new BuildTemplate(95, new byte[,] { { 134, 1 } }) };
        public static readonly BuildTemplate[] REPAIR_MENU =
        {
            new BuildTemplate(0, new byte[,] { { 134, 5 } }),
            new BuildTemplate(0, new byte[,] { { 134, 5 } }),
            new BuildTemplate(0, new byte[,] { { 135, 5 } }),
            new BuildTemplate(0, new byte[,] { { 135, 5 } })
        };
        public static readonly BuildTemplate PLAN_BUILD_TEMPLATE = new BuildTemplate(239, new byte[,] { });

        // What grabbing materials can give: rows of {tile, most given, chance out of 100 below which it is given}
        public static readonly int[,] MATERIAL_LOOT_TABLE = { { 134, 5, 50 }, { 132, 5, 100 } };

        // The work that bar patrons offer: rows of {tile, amount, species, reward, rating 0 science / 1 tourism / 2 production}
        public static readonly short[,] WORK_OPTIONS = { { 3, 10, 2, 100, 0 } };

        // The menus of the shops: item, buying price and selling price (-1 for none)
        public static readonly ShopItem[] BAR_MENU = { new ShopItem(128, 20, -1) };
        public static readonly ShopItem[] PARTS_MENU = { new ShopItem(134, 20, 10) };
        public static readonly ShopItem[] ADDONS_MENU = { new ShopItem(145, 500, 250) };
        public static readonly ShopItem[] SCRAP_MENU = { new ShopItem(134, -1, 5) };
        public static readonly ShopItem[] PIRATE_MENU = { new ShopItem(137, 100, 80) };

        // The super structures, as patterns of ground and air tiles laid over the map; 254 is any ground and 255 any air
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_AIR = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_AIR = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_AIR = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_AIR = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_ORB_GROUND = { { 1 } };
        public static readonly byte[,] SUPER_STRUCTURE_ORB_AIR = { { 1 } };
    }
}
