using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Tile ids, as the language's tile names number them, and the tables about tiles
    /// </summary>
    static partial class Constant
    {
        public const byte TILE_FLOOR = 0;
        /// <summary>
        /// Ids from 240 up are collectibles; AIR_LOOKS draws 240 to 253 as the same glint.
        /// </summary>
        public const int TILE_COLLECTIBLES_START = 240;
        public const byte TILE_CARGO_PETROOP = 130; // hard plating, what petroop storage is upgraded with
        public const byte TILE_CARGO_SEED = 238; // planet seed
        public const byte TILE_CARGO_STATION_SEED = 237; // station kit
        public const short TILE_CARGO_GROG_SKIN = 96; // organics
        public const byte TILE_CARGO_ENGINE_PINK = 147; // pink thruster trails
        public const byte TILE_CARGO_ENGINE_CYAN = 148; // cyan thruster trails
        public const byte TILE_CARGO_ENGINE_MINT = 149; // mint thruster trails
        // The add-on items, each installed as the add-on id of the same name
        public const byte TILE_CARGO_EXTERIOR_MANIPULATOR = 145;
        public const byte TILE_CARGO_INTEGRITY_FIELD_EMITTER = 146;
        public const byte TILE_CARGO_ZOOM_DRIVE = 150;
        public const byte TILE_CARGO_RADIATION_COMPENSATOR = 151;
        public const byte TILE_CARGO_FUEL_PUMP = 152;
        public const byte TILE_CARGO_ZIPP_ENGINE = 153;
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

        // How each tile is drawn in the air, by tile id: rows of {tile, character, front colour, back colour}. A back colour of 16
        // leaves the colour below showing. Ground tiles show here too: in the build menu, over a station's plating and in the
        // previews. The ids past 255 are the particles drawn around a system's centre (256 and 257 drifting dust, 258 to 261
        // red, white, yellow and blue stellar flares).
        private static readonly (int tile, char character, short front, short back)[] AIR_LOOKS =
        {
            (0, ' ', 15, 16), (1, '≈', 9, 16), (2, '▲', 15, 16), (3, '▲', 13, 16), (4, '▲', 10, 16), (5, '▲', 12, 16),
            (6, '▲', 0, 16), (7, '▲', 11, 16), (8, '▲', 3, 16), (9, '▲', 9, 16), (10, '▲', 14, 16), (11, '°', 1, 16),
            (12, '*', 15, 16), (13, '▲', 2, 16), (14, '▲', 7, 16), (15, ' ', 7, 16), (16, '█', 11, 0), (17, '░', 10, 5),
            (18, '•', 12, 16),
            // Refined materials: canisters, bars, blocks
            (32, 'Θ', 9, 16), (33, '■', 15, 16), (34, '#', 13, 16), (35, '▲', 2, 16), (36, '▬', 12, 16), (37, '■', 0, 16),
            (38, '▬', 11, 16), (39, '▬', 3, 16), (40, '▬', 9, 16), (41, '▬', 14, 16), (42, 'Θ', 1, 16), (43, '°', 15, 16),
            (44, '%', 2, 16), (45, '▬', 7, 16), (46, 'Θ', 7, 16), (47, '@', 12, 16), (64, '■', 11, 16), (65, '■', 13, 16),
            // Facilities switched off
            (86, '⌂', 8, 7), (87, 'ì', 7, 16), (88, '◘', 7, 16), (89, '¥', 7, 16), (90, '±', 7, 16), (91, 'A', 7, 16), (92, 'n', 7, 16),
            // Surface features and buildings
            (93, '░', 0, 16), (94, '╪', 15, 2), (95, '█', 7, 16), (96, '§', 10, 16), (97, '☺', 15, 16), (98, ' ', 7, 8),
            (99, ' ', 0, 6), (100, '"', 10, 16), (101, '♣', 10, 16), (102, '▒', 15, 16), (103, '⌂', 7, 16), (104, '◘', 7, 1),
            (105, '¥', 15, 16), (106, '±', 15, 16), (107, 'A', 15, 16), (108, 'n', 15, 16), (109, '▒', 0, 8), (110, '≡', 11, 1),
            (111, 'Ω', 14, 4), (112, '◙', 12, 16), (113, 'ì', 15, 16), (114, '∙', 6, 16), (115, 'τ', 10, 16), (116, '♠', 12, 16),
            (117, '⌂', 5, 15), (118, '∙', 7, 16), (119, 'τ', 15, 16), (120, '♠', 15, 16), (121, '⌂', 14, 16), (122, '∩', 10, 16),
            (123, 'ß', 13, 16), (124, '8', 11, 16), (125, '♦', 10, 5), (126, 'ƒ', 14, 4), (127, 'z', 11, 16),
            // Items
            (128, '¡', 12, 16), (129, '∞', 15, 16), (130, '▓', 7, 16), (131, '♠', 10, 16), (132, 'π', 7, 16), (133, '/', 13, 16),
            (134, '░', 7, 16), (135, '~', 6, 16), (136, '☼', 14, 16), (137, '$', 14, 16), (138, 'Θ', 12, 16), (139, '○', 11, 16),
            (140, '░', 10, 5), (141, '░', 14, 16), (142, 'Θ', 11, 16), (143, '‼', 14, 16), (144, '♦', 11, 16),
            // Add-ons
            (145, '¶', 7, 16), (146, '¶', 11, 16), (147, '»', 13, 16), (148, '»', 11, 16), (149, '»', 10, 16), (150, '¶', 9, 16),
            (151, '¶', 14, 16), (152, '¶', 12, 16), (153, '¶', 10, 16),
            // Road, conduit, natives, orbs and hollows
            (192, '╬', 15, 16), (196, '┼', 9, 16), (204, 'X', 8, 16), (205, '╬', 12, 16), (206, 'O', 7, 16), (207, 'O', 9, 16),
            (208, 'O', 15, 16), (209, 'O', 12, 16), (210, 'O', 14, 16), (211, '◘', 15, 0), (212, '@', 12, 0), (213, '0', 11, 16),
            (214, 'Φ', 0, 15), (215, 'Ä', 7, 16), (216, '±', 10, 0), (217, '±', 10, 9), (218, ' ', 15, 16),
            (237, '◙', 9, 16), (238, '♂', 10, 16), (239, '■', 7, 8),
            // Collectibles glint
            (240, '∙', 15, 16), (241, '∙', 15, 16), (242, '∙', 15, 16), (243, '∙', 15, 16), (244, '∙', 15, 16), (245, '∙', 15, 16),
            (246, '∙', 15, 16), (247, '∙', 15, 16), (248, '∙', 15, 16), (249, '∙', 15, 16), (250, '∙', 15, 16), (251, '∙', 15, 16),
            (252, '∙', 15, 16), (253, '∙', 15, 16), (254, '?', 15, 16), (255, '?', 15, 16),
            (256, '·', 8, 16), (257, '∙', 7, 16), (258, '∙', 12, 16), (259, '∙', 15, 16), (260, '∙', 14, 16), (261, '∙', 11, 16)
        };

        // How tiles are drawn on the ground where they differ from the air: a back colour of 17 is the soil colour of the body.
        // Other tiles lie on the ground as they look in the air, over the soil colour.
        private static readonly (int tile, char character, short front, short back)[] GROUND_LOOKS =
        {
            (0, ' ', 15, 0), (1, '~', 11, 1), (2, '░', 15, 17), (3, '▒', 13, 17), (4, '▒', 10, 17), (5, '▒', 12, 17),
            (6, '▓', 0, 17), (7, '▒', 11, 17), (8, '▒', 3, 17), (9, '▒', 9, 17), (10, '▒', 14, 17), (11, '░', 1, 17),
            (12, '*', 15, 17), (13, '░', 2, 17), (14, '▒', 7, 17), (15, '░', 7, 17), (16, '▓', 11, 3), (17, '░', 10, 5),
            (93, '░', 0, 17), (98, ' ', 7, 8), (99, ' ', 0, 17), (100, '"', 10, 17), (101, '♣', 10, 2), (102, '░', 15, 7),
            (104, '◘', 7, 1), (109, '▒', 0, 8), (134, ' ', 7, 17), (192, '╬', 0, 17), (196, '┼', 1, 17), (205, '╬', 12, 17)
        };

        /// <summary>
        /// The air table covers ids 0 to 261 so that the particles fit. Ids without a row show a
        /// '?' in colour 13 over the colour below. AIR_LOOKS must be declared above this line:
        /// static fields start in text order, and an earlier use would see null.
        /// </summary>
        private static readonly (char character, short front, short back)[] AIR_TABLE = LookTable(262, AIR_LOOKS, ('?', 13, 16), null);
        /// <summary>
        /// The ground table stops at 255. Every air look is copied in over the soil first, and
        /// GROUND_LOOKS then overrides its own ids. The particle ids are dropped by the length
        /// check.
        /// </summary>
        private static readonly (char character, short front, short back)[] GROUND_TABLE = LookTable(256, GROUND_LOOKS, ('?', 13, 0), AIR_LOOKS);

        // What is drawn for each tile: the character and its colours, by tile id
        public static readonly char[] GROUND_CHARACTERS = Array.ConvertAll(GROUND_TABLE, look => look.character);
        public static readonly short[] GROUND_FRONT_COLOURS = Array.ConvertAll(GROUND_TABLE, look => look.front);
        public static readonly short[] GROUND_BACK_COLOURS = Array.ConvertAll(GROUND_TABLE, look => look.back);
        public static readonly char[] AIR_CHARACTERS = Array.ConvertAll(AIR_TABLE, look => look.character);
        public static readonly short[] AIR_FRONT_COLOURS = Array.ConvertAll(AIR_TABLE, look => look.front);
        public static readonly short[] AIR_BACK_COLOURS = Array.ConvertAll(AIR_TABLE, look => look.back);

        // A table of looks by tile id: ids without a row look unknown, and the tiles of onSoil look as they do there but over the soil
        private static (char character, short front, short back)[] LookTable(int length, (int tile, char character, short front, short back)[] looks,
            (char character, short front, short back) unknown, (int tile, char character, short front, short back)[] onSoil)
        {
            (char character, short front, short back)[] table = new (char character, short front, short back)[length];
            // Every gap, such as 19 to 31 in the air, starts as the unknown look.
            Array.Fill(table, unknown);
            if (onSoil != null)
            {
                foreach ((int tile, char character, short front, short back) in onSoil)
                {
                    // Rows past the table's end are skipped here, but not in the loop below.
                    if (tile < length)
                    {
                        // The back colour becomes 17, the body's soil, whatever the row had.
                        table[tile] = (character, front, 17);
                    }
                }
            }
            // Runs after onSoil so that these rows win. A later duplicate row overwrites an
            // earlier one. Every id here must be below length, or building the type's static
            // fields throws.
            foreach ((int tile, char character, short front, short back) in looks)
            {
                table[tile] = (character, front, back);
            }
            return table;
        }

        // The images of buildings by tile id, filled by Resource.Load
        public static readonly Dictionary<int, short[,]> BUILDING_IMAGES = new Dictionary<int, short[,]>();

        /// <summary>
        /// There are 5 characters but 4 colours, so the two lists cannot share one index past 3.
        /// </summary>
        public static readonly char[] RANDOM_ROCK_CHARACTERS = { '░', '▒', '▓', '▪', '•' };
        public static readonly short[] RANDOM_ROCK_COLOURS = { 8, 7, 6, 14 };
        /// <summary>
        /// Each scrap string is 11 characters long.
        /// </summary>
        public static readonly string[] RANDOM_SCRAP_STRINGS = { "▒░▓▒░▓▒░▓▒░", "╪═╬═╪═╬═╪═╬", "≡≡≡░░░≡≡≡░░", "▄▀▄▀▄▀▄▀▄▀▄", "┼┼┼┼┼┼┼┼┼┼┼" };

        // What building and repairing take: a tile and rows of {resource tile, amount}
        public static readonly BuildTemplate[] BUILD_MENU =
        {
            new BuildTemplate(109, new byte[,] { { 134, 2 } }), // yard
            new BuildTemplate(192, new byte[,] { { 141, 1 } }), // road
            new BuildTemplate(196, new byte[,] { { 135, 1 } }), // conduit
            new BuildTemplate(95, new byte[,] { { 130, 1 }, { 132, 1 } }), // wall
            new BuildTemplate(94, new byte[,] { { 96, 3 } }), // garden
            new BuildTemplate(103, new byte[,] { { 134, 4 }, { 132, 2 }, { 141, 2 }, { 133, 4 }, { 128, 1 } }), // dwelling
            new BuildTemplate(110, new byte[,] { { 136, 2 }, { 135, 2 }, { 132, 1 } }), // sunlight absorber
            new BuildTemplate(111, new byte[,] { { 130, 4 }, { 131, 2 }, { 135, 2 } }), // explosion chamber
            new BuildTemplate(105, new byte[,] { { 134, 2 }, { 132, 2 }, { 38, 3 }, { 143, 1 } }), // mine
            new BuildTemplate(106, new byte[,] { { 134, 2 }, { 132, 2 }, { 139, 2 }, { 135, 1 } }), // extractor
            new BuildTemplate(107, new byte[,] { { 134, 4 }, { 132, 3 }, { 135, 3 } }), // refinery
            new BuildTemplate(108, new byte[,] { { 134, 5 }, { 132, 4 }, { 135, 4 }, { 130, 2 } }), // factory
            new BuildTemplate(122, new byte[,] { { 139, 6 }, { 96, 4 }, { 132, 2 } }), // biosphere
            new BuildTemplate(123, new byte[,] { { 134, 6 }, { 141, 4 }, { 137, 2 }, { 128, 2 } }), // hotel
            new BuildTemplate(124, new byte[,] { { 134, 4 }, { 139, 2 }, { 135, 3 } }), // laboratory
            new BuildTemplate(125, new byte[,] { { 144, 2 }, { 135, 2 } }), // resonating crystal
            new BuildTemplate(112, new byte[,] { { 130, 3 }, { 135, 2 }, { 132, 1 } }), // incinerator
            new BuildTemplate(113, new byte[,] { { 134, 2 }, { 135, 2 }, { 132, 1 } }), // picker
            new BuildTemplate(117, new byte[,] { { 134, 3 }, { 141, 3 }, { 129, 5 } }), // nursery
            new BuildTemplate(114, new byte[,] { { 114, 1 } }), // oracot seed, placed from the cargo bay
            new BuildTemplate(118, new byte[,] { { 118, 1 } }) // puff plant seed, placed from the cargo bay
        };
        // One for each ship component: cosmos drive, system drive, communications array and telepopper relay
        public static readonly BuildTemplate[] REPAIR_MENU =
        {
            new BuildTemplate(0, new byte[,] { { 130, 4 }, { 132, 2 } }),
            new BuildTemplate(0, new byte[,] { { 134, 4 }, { 138, 2 } }),
            new BuildTemplate(0, new byte[,] { { 135, 4 }, { 132, 2 } }),
            new BuildTemplate(0, new byte[,] { { 135, 4 }, { 139, 2 } })
        };
        /// <summary>
        /// Tile 239 with an empty cost: placing a plan takes no resources.
        /// </summary>
        public static readonly BuildTemplate PLAN_BUILD_TEMPLATE = new BuildTemplate(239, new byte[,] { });

        // What grabbing materials can give, four draws of a number below 100: rows of {tile, one more than the most given, the number
        // below which it is given (from the row before's number up)}
        public static readonly int[,] MATERIAL_LOOT_TABLE =
        {
            { 134, 6, 30 }, { 132, 4, 45 }, { 135, 6, 60 }, { 139, 4, 70 }, { 141, 4, 78 }, { 130, 3, 86 }, { 138, 3, 93 },
            { 137, 2, 98 }, { 144, 2, 100 }
        };

        // The work that bar patrons offer: rows of {tile, amount, species, reward, rating 0 science / 1 tourism / 2 production}
        public static readonly short[,] WORK_OPTIONS =
        {
            { 43, 10, 2, 450, 0 }, { 128, 10, 1, 300, 1 }, { 134, 20, 6, 550, 2 }, { 40, 8, 3, 650, 0 }, { 137, 4, 5, 1500, 1 },
            { 132, 15, 4, 500, 2 }, { 139, 12, 4, 350, 0 }, { 133, 12, 7, 200, 1 }, { 138, 10, 3, 900, 2 }, { 131, 5, 2, 900, 0 },
            { 18, 15, 4, 250, 1 }, { 36, 10, 1, 900, 2 }, { 142, 2, 3, 1400, 0 }, { 143, 5, 7, 450, 2 }
        };

        // The menus of the shops: item, buying price and selling price (-1 for none). Space Dock 1 (an odd entity, so with a parts
        // shop) sells what the story first asks for: crayons, ird bars and stiff fibres in the parts shop and juice in the bar.
        // The parts shop deals in metals and the addons shop in the other materials.
        public static readonly ShopItem[] BAR_MENU =
        {
            new ShopItem(128, 20, 10), new ShopItem(32, 15, 8), new ShopItem(18, 10, 5)
        };
        /// <summary>
        /// Most rows with a buying price have a selling price of half of it, rounded down, so 25
        /// gives 12. The rows with -1 list ores and refined metals that can only be sold.
        /// </summary>
        public static readonly ShopItem[] PARTS_MENU =
        {
            new ShopItem(134, 20, 10), new ShopItem(132, 25, 12), new ShopItem(135, 20, 10), new ShopItem(141, 15, 7),
            new ShopItem(130, 40, 20), new ShopItem(139, 20, 10), new ShopItem(136, 60, 30), new ShopItem(138, 60, 30),
            new ShopItem(38, 30, 15), new ShopItem(143, 50, 25), new ShopItem(133, 10, 5),
            new ShopItem(3, -1, 30), new ShopItem(34, -1, 70), new ShopItem(5, -1, 30), new ShopItem(36, -1, 70),
            new ShopItem(7, -1, 10), new ShopItem(8, -1, 20), new ShopItem(39, -1, 50), new ShopItem(9, -1, 22),
            new ShopItem(40, -1, 55), new ShopItem(10, -1, 40), new ShopItem(41, -1, 100), new ShopItem(14, -1, 15),
            new ShopItem(45, -1, 40)
        };
        /// <summary>
        /// The add-on items 145 to 153 come first, each selling for half its buying price.
        /// </summary>
        public static readonly ShopItem[] ADDONS_MENU =
        {
            new ShopItem(145, 1200, 600), new ShopItem(146, 3000, 1500), new ShopItem(147, 300, 150), new ShopItem(148, 300, 150),
            new ShopItem(149, 300, 150), new ShopItem(150, 2500, 1250), new ShopItem(151, 1500, 750), new ShopItem(152, 2000, 1000),
            new ShopItem(153, 2000, 1000),
            new ShopItem(2, -1, 12), new ShopItem(33, -1, 30), new ShopItem(4, -1, 12), new ShopItem(35, -1, 35),
            new ShopItem(131, -1, 90), new ShopItem(6, -1, 10), new ShopItem(37, -1, 28), new ShopItem(12, -1, 8),
            new ShopItem(43, -1, 25), new ShopItem(13, -1, 20), new ShopItem(44, -1, 45), new ShopItem(32, -1, 8),
            new ShopItem(42, -1, 25), new ShopItem(46, -1, 25)
        };
        /// <summary>
        /// Scrap pays less than the parts shop for the same tile: 134 sells for 5 here against 10
        /// there.
        /// </summary>
        public static readonly ShopItem[] SCRAP_MENU =
        {
            new ShopItem(134, 15, 5), new ShopItem(132, 20, 6), new ShopItem(135, 15, 5), new ShopItem(141, -1, 4),
            new ShopItem(130, -1, 10), new ShopItem(139, -1, 5), new ShopItem(129, -1, 2), new ShopItem(96, -1, 2),
            new ShopItem(140, -1, 5), new ShopItem(137, -1, 100), new ShopItem(47, -1, 250)
        };
        /// <summary>
        /// The rows 207, 208 and 210 are orbs from AIR_LOOKS' orb range.
        /// </summary>
        public static readonly ShopItem[] PIRATE_MENU =
        {
            new ShopItem(137, 250, 150), new ShopItem(144, 400, 250), new ShopItem(131, 200, 120), new ShopItem(142, 600, 350),
            new ShopItem(138, 40, 20), new ShopItem(140, 50, 30), new ShopItem(207, 5000, 2000), new ShopItem(208, 5000, 2000),
            new ShopItem(210, 5000, 2000)
        };

        // The super structures, as patterns of ground and air tiles laid over the map, [z, x] from the north west corner;
        // 254 is any ground and 255 any air. They follow the database pages: the ship factory, 4 factories in the corners of
        // walls around a yard; the particle accelerator, a ring of walls with an extractor north and a resonating crystal south;
        // the terraformer, 4 biospheres outside a ring of yards around a garden; the verse portal, a square of conduit with
        // resonating crystals on each side and a laboratory in the south east; the energy funnel, sunlight absorbers around conduit
        // around an explosion chamber, with a resonating crystal in the north east corner of the conduit. The grey orb grows where
        // the hard plating lies buried in the rock (see CosmosGenerator's rocks X) with nothing around it.
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_GROUND =
        {
            { 196, 196, 254, 196, 196 },
            { 196, 254, 254, 254, 196 },
            { 254, 254, 254, 254, 254 },
            { 196, 254, 254, 254, 196 },
            { 196, 196, 254, 196, 196 }
        };
        /// <summary>
        /// Crystals (125) stand in the middle of each edge, and the laboratory (124) sits at [3,
        /// 3], south east of the centre.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_AIR =
        {
            { 255, 255, 125, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 125, 255, 255, 255, 125 },
            { 255, 255, 255, 124, 255 },
            { 255, 255, 125, 255, 255 }
        };
        /// <summary>
        /// The ground takes anything, so only the air ring is checked.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND =
        {
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 }
        };
        /// <summary>
        /// A ring of walls (95) with the extractor (106) in the middle of the north edge and the
        /// crystal (125) in the middle of the south edge. The inside may hold anything.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR =
        {
            { 95, 95, 106, 95, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 95, 125, 95, 95 }
        };
        /// <summary>
        /// Only the centre must be a yard (109).
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_GROUND =
        {
            { 254, 254, 254 },
            { 254, 109, 254 },
            { 254, 254, 254 }
        };
        /// <summary>
        /// Factories (108) at the corners and walls (95) on the edges; the air over the yard may
        /// hold anything.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_AIR =
        {
            { 108, 95, 108 },
            { 95, 255, 95 },
            { 108, 95, 108 }
        };
        /// <summary>
        /// A ring of eight yards whose centre ground may hold anything.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_GROUND =
        {
            { 254, 254, 254, 254, 254 },
            { 254, 109, 109, 109, 254 },
            { 254, 109, 254, 109, 254 },
            { 254, 109, 109, 109, 254 },
            { 254, 254, 254, 254, 254 }
        };
        /// <summary>
        /// The garden (94) is in the air at the centre, and the biospheres (122) at the middle of
        /// each outer edge.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_AIR =
        {
            { 255, 255, 122, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 122, 255, 94, 255, 122 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 122, 255, 255 }
        };
        /// <summary>
        /// The conduit ring has a gap at [1, 3], where the air pattern puts the crystal.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND =
        {
            { 254, 254, 254, 254, 254 },
            { 254, 196, 196, 254, 254 },
            { 254, 196, 254, 196, 254 },
            { 254, 196, 196, 196, 254 },
            { 254, 254, 254, 254, 254 }
        };
        /// <summary>
        /// Sunlight absorbers (110) line the whole border, with the explosion chamber (111) at the
        /// centre.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_AIR =
        {
            { 110, 110, 110, 110, 110 },
            { 110, 255, 255, 125, 110 },
            { 110, 255, 111, 255, 110 },
            { 110, 255, 255, 255, 110 },
            { 110, 110, 110, 110, 110 }
        };
        /// <summary>
        /// Only the centre is checked: hard plating (130). Because 254 and 255 mean any tile, no
        /// pattern can ask for those ids themselves.
        /// </summary>
        public static readonly byte[,] SUPER_STRUCTURE_ORB_GROUND =
        {
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 130, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_ORB_AIR =
        {
            { 255, 255, 255, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 255, 255, 255 }
        };
    }
}
