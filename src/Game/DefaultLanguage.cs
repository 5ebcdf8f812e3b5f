/*
 * Fills the tables held by the Language base with the built-in English strings. These are colour
 * names, tile names and descriptions keyed by numeric tile id, tile status suffixes, ship action
 * descriptions, star-system centre types, interface text keyed by name, and two paged text
 * databases. All of the work happens in the constructor. It adds entries one after another inside
 * a single try block, so a repeated key stops the filling at that point and only a warning is
 * recorded. Last, it derives incomingTransmissionBlank: a run of spaces as long as the text
 * returned for the incoming-transmission key.
 */
using System;

namespace Game
{
	/// <summary>
	/// Supplies the default strings by populating members inherited from Language. It declares no
	/// fields or methods of its own, so every lookup goes through the base class.
	/// </summary>
	class DefaultLanguage : Language
	{
		/// <summary>
		/// Builds every table in a fixed order: colour, tile, tileInfo, tileStatus, action, centre,
		/// text, then the two database arrays, and finally the blank transmission string. The
		/// database array has 24 pages of exactly 14 lines each, since a rectangular string[,]
		/// initializer needs every inner row to have the same length. The contents page is numbered
		/// 1, so a page's listed number is its row index plus one: "Production chains" at index 9
		/// is listed as 10. The pirate database holds 7 pages of 14 lines.
		/// </summary>
		public DefaultLanguage()
		{
			// A single try covers every Add below. If any Add throws, control jumps straight to
			// the catch, and every entry after that point is skipped, including both database
			// arrays. The constructor still completes afterwards.
			try
			{
				// Colour keys run without gaps from 0 to 16, giving 17 names. The extra 16 is
				// "Transparent".
				colour.Add(0, "Black");
				colour.Add(1, "Blue");
				colour.Add(2, "Green");
				colour.Add(3, "Turquoise");
				colour.Add(4, "Red");
				colour.Add(5, "Purple");
				colour.Add(6, "Gold");
				colour.Add(7, "Light grey");
				colour.Add(8, "Dark grey");
				colour.Add(9, "Cyan");
				colour.Add(10, "Mint");
				colour.Add(11, "Teal");
				colour.Add(12, "Pink");
				colour.Add(13, "Magenta");
				colour.Add(14, "Beige");
				colour.Add(15, "White");
				colour.Add(16, "Transparent");

				//Tiles and tile info
				tile.Add(0, "Space");
				// Raw materials use ids 1 to 18. Ids 1 to 15 each have a processed form later in
				// the table, and 16 to 18 (plasnon, polluted oxorine, oracot) stand alone.
				tile.Add(1, "Lithrogen");
				tile.Add(2, "Calcygen powder");
				tile.Add(3, "Potanium ore");
				tile.Add(4, "Ranium ore");
				tile.Add(5, "Chronc ore");
				tile.Add(6, "Cobron chunks");
				tile.Add(7, "Ird ore");
				tile.Add(8, "Nipper ore");
				tile.Add(9, "Subalt ore");
				tile.Add(10, "Gomium ore");
				tile.Add(11, "Nitygen gas");
				tile.Add(12, "Silitz crystals");
				tile.Add(13, "Susnic powder");
				tile.Add(14, "Letin ore");
				tile.Add(15, "Oxorine gas");
				tile.Add(16, "Plasnon");
				tile.Add(17, "Polluted oxorine gas");
				tile.Add(18, "Oracot");
				// Each processed form sits exactly 31 above its raw material. For example, Ird ore
				// 7 becomes Ird bar 38, and Oxorine gas 15 becomes Oxorine canister 46. This holds
				// for every raw id from 1 to 15.
				tile.Add(32, "Lithrogen canister");
				tile.Add(33, "Condensed calcygen");
				tile.Add(34, "Potanium lattice");
				tile.Add(35, "Powdered ranium");
				tile.Add(36, "Chronc bar");
				tile.Add(37, "Refined cobron");
				tile.Add(38, "Ird bar");
				tile.Add(39, "Nipper bar");
				tile.Add(40, "Subalt bar");
				tile.Add(41, "Gomium bar");
				tile.Add(42, "Nitygen canister");
				tile.Add(43, "Silitz pellets");
				tile.Add(44, "Refined susnic");
				tile.Add(45, "Letin bar");
				tile.Add(46, "Oxorine canister");
				// The two compounds take ids 64 and 65. The database's Compounds and Production
				// chains pages show them refined from Si with Ir, and from Ca with Co.
				tile.Add(64, "Silird chunk");
				tile.Add(65, "Calron chunk");
				// The ids here are not added in numeric order: 95 comes before 93, and the meteor
				// at 47 sits among the 90s. Only the uniqueness of each key matters, because a
				// repeat raises the ArgumentException caught at the end.
				tile.Add(94, "Garden");
				tile.Add(95, "Wall");
				tile.Add(93, "Crater edge");
				tile.Add(96, "Organics");
				tile.Add(47, "Meteor");
				tile.Add(97, "Worker");
				tile.Add(98, "Rock");
				tile.Add(99, "Soil");
				tile.Add(100, "Grass");
				tile.Add(101, "Tree");
				tile.Add(102, "Ice");
				// Power takes id 127, just below the item range that begins at 128, while the
				// surrounding structures use 103 to 120.
				tile.Add(127, "Power");
				tile.Add(103, "Dwelling");
				tile.Add(104, "Dock");
				tile.Add(105, "Mine");
				tile.Add(106, "Extractor");
				tile.Add(107, "Refinery");
				tile.Add(108, "Factory");
				// Incinerator and Picker continue at 112 and 113 because 109 to 111 are taken by
				// the infrastructure entries further down.
				tile.Add(112, "Incinerator");
				tile.Add(113, "Picker");
				// Both crops use three consecutive ids for seed, sprout and mature plant: oracot
				// 114 to 116 and puff plant 118 to 120. The Nursery at 117 sits between them.
				tile.Add(114, "Oracot seed");
				tile.Add(115, "Oracot sprout");
				tile.Add(116, "Mature oracot plant");
				tile.Add(117, "Nursery");
				tile.Add(118, "Puff plant seed");
				tile.Add(119, "Puff sprout");
				tile.Add(120, "Mature puff plant");

				//Cargo items
				tile.Add(89, "Mine");
				// The cargo forms at ids 86 to 92 carry the same names as the placed structures:
				// Mine 89 and 105, Extractor 90 and 106, Refinery 91 and 107, Factory 92 and 108,
				// Incinerator 88 and 112, Picker 87 and 113, Nursery 86 and 117. A name alone
				// therefore does not identify which id is meant.
				tile.Add(90, "Extractor");
				tile.Add(91, "Refinery");
				tile.Add(92, "Factory");
				tile.Add(88, "Incinerator");
				tile.Add(87, "Picker");
				tile.Add(86, "Nursery");

				//Infrastructure
				tile.Add(109, "Yard");
				// Yard, absorber and chamber fill ids 109 to 111, the gap left between Factory 108
				// and Incinerator 112.
				tile.Add(110, "Sunlight absorber");
				tile.Add(111, "Explosion chamber");

				//Buildables
				tile.Add(121, "Occupied dwelling");
				// Buildables use 121 to 126. The Fuel pump at 126 shares its name with the add-on
				// Fuel pump at 152, but the two have different descriptions in tileInfo.
				tile.Add(122, "Biosphere");
				tile.Add(123, "Hotel");
				tile.Add(124, "Laboratory");
				tile.Add(125, "Resonating crystal");
				tile.Add(126, "Fuel pump");

				//Items
				tile.Add(128, "Juice");
				// Items use 128 to 144. Most are the factory outputs shown on the database's
				// Production chains pages, such as Ird bar to Plating at 134.
				tile.Add(129, "Fluff");
				tile.Add(130, "Hard plating");
				tile.Add(131, "Enriched ranium");
				tile.Add(132, "Support");
				tile.Add(133, "Crayons");
				tile.Add(134, "Plating");
				tile.Add(135, "Conductor");
				tile.Add(136, "Sunlight cup");
				tile.Add(137, "Valuables");
				tile.Add(138, "Fuel");
				tile.Add(139, "Glass");
				tile.Add(140, "Poison");
				tile.Add(141, "Soft plating");
				tile.Add(142, "Plasnon canister");
				tile.Add(143, "Stiff fibres");
				tile.Add(144, "Gemstone");

				//Add-ons
				tile.Add(145, "Exterior manipulator");
				// Add-on ids 145 to 153 appear again as named text entries under the cargo bay
				// menu keys ending in "Addon". Both sets carry the same display names.
				tile.Add(146, "Integrity field emitter");
				tile.Add(147, "Pink thruster trails");
				tile.Add(148, "Cyan thruster trails");
				tile.Add(149, "Mint thruster trails");
				tile.Add(150, "Zoom drive");
				tile.Add(151, "Radiation compensator");
				tile.Add(152, "Fuel pump");
				tile.Add(153, "Zipp engine");

				//Road & conduits
				tile.Add(192, "Road");
				// Road and conduit are 192 and 196. Nothing in this table fills the ids between
				// them.
				tile.Add(196, "Conduit");

				//Natives
				tile.Add(204, "Tytopop");
				// Natives use 204 to 210: the creature, its hive, and five orbs that differ only
				// by colour name.
				tile.Add(205, "Hive");
				tile.Add(206, "Grey orb");
				tile.Add(207, "Blue orb");
				tile.Add(208, "White orb");
				tile.Add(209, "Red orb");
				tile.Add(210, "Yellow orb");

				//Hollows
				tile.Add(211, "Sanctuary");
				// Ids 216 and 217 are both named "Energy funnel". Only their tileInfo entries tell
				// them apart: mass-solar collection for 216, and power for every facility on the
				// entity for 217.
				tile.Add(212, "Verse portal");
				tile.Add(213, "Particle accelerator");
				tile.Add(214, "Ship factory");
				tile.Add(215, "Terraformer");
				tile.Add(216, "Energy funnel");
				tile.Add(217, "Energy funnel");
				tile.Add(218, "Part of larger structure");

				//Manufacturable
				tile.Add(237, "Station kit");
				// "[Plan]" at 239 is shown with brackets, unlike the other tile names.
				tile.Add(238, "Planet seed");
				tile.Add(239, "[Plan]");

				//Collectibles
				tile.Add(240, "A purple sea urchin");
				// The fourteen collectibles take 240 to 253, and each has a matching humorous line
				// in tileInfo. The generation log has "No collectible …" messages for most of
				// them.
				tile.Add(241, "A matching pair of socks");
				tile.Add(242, "A golden record");
				tile.Add(243, "A toy spaceship");
				tile.Add(244, "A subterranean relic");
				tile.Add(245, "Codepage 437");
				tile.Add(246, "The scrolls of Vectron");
				tile.Add(247, "Beandog");
				tile.Add(248, "A fossil");
				tile.Add(249, "A plastic can harness");
				tile.Add(250, "A blade");
				tile.Add(251, "Ro-Buddy");
				tile.Add(252, "A footprint");
				tile.Add(253, "The pirate's flag");

				//Special
				tile.Add(254, "Any ground");
				// The two wildcard entries sit at 254 and 255. Every id added to this table lies
				// within 0 to 255.
				tile.Add(255, "Any air");

				//Tile info
				tileInfo.Add(0, "Nothing to see here");

				// tileInfo uses the same ids as tile, so one id gives both a name and a
				// description. For example, 4 is "Ranium ore" with "A solid, radioactive raw
				// material". Raw-material descriptions repeat wording freely; only the keys must
				// be unique.
				tileInfo.Add(1, "A liquid raw material");
				tileInfo.Add(2, "A solid raw material");
				tileInfo.Add(3, "A solid raw material");
				tileInfo.Add(4, "A solid, radioactive raw material");
				tileInfo.Add(5, "A solid raw material");
				tileInfo.Add(6, "A solid raw material");
				tileInfo.Add(7, "A solid raw material");
				tileInfo.Add(8, "A solid, conductive raw material");
				tileInfo.Add(9, "A solid, photovoltaic raw material");
				tileInfo.Add(10, "A solid, valuable raw material");
				tileInfo.Add(11, "A gaseous raw material");
				tileInfo.Add(12, "A solid, crystalline raw material");
				tileInfo.Add(13, "A solid, organic raw material");
				tileInfo.Add(14, "A solid raw material");
				tileInfo.Add(15, "A gaseous raw material");
				tileInfo.Add(16, "Super-heated gases");
				tileInfo.Add(17, "A poisonous, gaseous by-product");
				tileInfo.Add(18, "A soft, nutritious fruit");
				// Descriptions for processed forms, keyed 32 to 46 and 64 to 65, in the same order
				// as their names above.
				tileInfo.Add(32, "A canister of life-sustaining liquid");
				tileInfo.Add(33, "A dense powdery substance");
				tileInfo.Add(34, "A strong metal mesh");
				tileInfo.Add(35, "A radioactive powder");
				tileInfo.Add(36, "A refined bar of ductile material");
				tileInfo.Add(37, "A purified, combustible briquette");
				tileInfo.Add(38, "A general-purpose metal");
				tileInfo.Add(39, "A refined bar of conductive material");
				tileInfo.Add(40, "A refined bar of photovoltaic material");
				tileInfo.Add(41, "A refined bar of valuable material");
				tileInfo.Add(42, "A canister of energy-dense gas");
				tileInfo.Add(43, "Ground regular crystals");
				tileInfo.Add(44, "A flaky, odorous mixture");
				tileInfo.Add(45, "A refined bar of soft metal");
				tileInfo.Add(46, "A canister of life-sustaining gas");
				tileInfo.Add(64, "A strong fibrous composite material");
				tileInfo.Add(65, "A strong organic compound");

				//Buildable
				tileInfo.Add(94, "A place for workers to relax<br/>Increases production rate of adjacent dwellings");
				// Multi-line descriptions mark their line breaks with "<br/>" inside the string
				// rather than newline characters. The same convention runs through the text table
				// below.
				tileInfo.Add(95, "A nearly impenetrable barrier");
				tileInfo.Add(93, "The edge of a crater");
				tileInfo.Add(96, "Various plants and bio-matter");
				tileInfo.Add(47, "A rare lump of valuable material");
				tileInfo.Add(97, "A work-ready lifeform");

				//Planetary features
				tileInfo.Add(98, "A heavy, condensed mineral");
				// Planetary features, the power tile at 127, and the entries grouped above them
				// are keyed exactly as in the tile table, so each name there has a description
				// here.
				tileInfo.Add(99, "Life sustaining medium comprised of organic substances");
				tileInfo.Add(100, "Short, wiggly green plants");
				tileInfo.Add(101, "A tall majestic green plant");
				tileInfo.Add(102, "Frozen dust & dirt");
				tileInfo.Add(127, "Zippy zappy stuff (we're not sure)");

				//Structures
				tileInfo.Add(103, "A place for workers to propagate along roads from<br/>Will fill adjacent roads with workers when occupied<br/>Works faster if adjacent to plantlife");
				// Each structure's description lists the supplies it needs, matching the
				// database's Power requirements and Life pages. Mine, extractor, refinery and
				// factory need both power and workers, while the incinerator needs power only.
				tileInfo.Add(104, "A port to attach ships");
				tileInfo.Add(105, "A drill for extracting solid raw materials from the ground<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(106, "A collector for extracting liquid and gaseous raw materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(107, "A processing facility for a variety of raw materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(108, "A processing facility for a variety of advanced materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(112, "A large furnace that will destroy any materials nearby<br/>Requires adjacent powered conduit");
				tileInfo.Add(113, "A device which will select nearby materials of a particular type (or any nearby fruit)<br/>and move them into an adjacent yard<br/>Requires adjacent powered conduit and a specified material beamed onto it");

				//Farming
				tileInfo.Add(114, "The seed of an oracot plant<br/>Must be grown adjacent to lithrogen");
				// Seeds and sprouts of both crops carry the lithrogen adjacency note. The mature
				// plants at 116 and 120 do not.
				tileInfo.Add(115, "An immature oracot plant<br/>Must be grown adjacent to lithrogen");
				tileInfo.Add(116, "A fruiting oracot plant");
				tileInfo.Add(117, "A worker generating facility<br/>Must be provided with calron & oracots and crayons for healthy development");
				tileInfo.Add(118, "The seed of a puff plant<br/>Must be grown adjacent to lithrogen");
				tileInfo.Add(119, "An immature puff plant<br/>Must be grown adjacent to lithrogen");
				tileInfo.Add(120, "A fruiting puff plant");

				//Cargo items
				tileInfo.Add(89, "A drill for extracting solid raw materials from the ground<br/>Requires adjacent powered conduit and workers via a populated road");
				// Cargo-form descriptions repeat the placed structures' text for ids 86 to 92. The
				// nursery cargo text differs slightly in punctuation from the placed nursery at
				// 117.
				tileInfo.Add(90, "A collector for extracting liquid and gaseous raw materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(91, "A processing facility for a variety of raw materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(92, "A processing facility for a variety of advanced materials<br/>Requires adjacent powered conduit and workers via a populated road");
				tileInfo.Add(88, "A large furnace that will destroy any materials nearby<br/>Requires adjacent powered conduit");
				tileInfo.Add(87, "A device which will select nearby materials of a particular type (or any nearby fruit)<br/>and move them into an adjacent yard<br/>Requires adjacent powered conduit and a specified material beamed onto it");
				tileInfo.Add(86, "A worker generating facility<br/>Must be provided with calron, oracots and crayons for healthy development");

				//Infrastructure
				tileInfo.Add(109, "A connectable concourse for moving materials around");
				// The absorber and chamber describe the two power sources named on the database's
				// Power page: sunlight for the absorber, and adjacent lithrogen coolant for the
				// chamber.
				tileInfo.Add(110, "Will produce low amounts of power that flows along adjacent conduits<br/>Requires sunlight");
				tileInfo.Add(111, "Will produce high quantities of power that flows along adjacent conduits<br/>Requires adjacent lithrogen for coolant");

				//Buildables
				tileInfo.Add(121, "A place for workers to propagate along roads from<br/>Will fill adjacent roads with workers when occupied<br/>Works faster if adjacent to plantlife");
				// The first two buildables reuse structure wording. Occupied dwelling 121 repeats
				// the Dwelling 103 text, and Biosphere 122 shares the dwelling-boost line with
				// Garden 94.
				tileInfo.Add(122, "Boosts science and tourism ratings<br/>Increases production rate of adjacent dwellings");
				tileInfo.Add(123, "Boosts tourism rating");
				tileInfo.Add(124, "Boosts science rating");
				tileInfo.Add(125, "This structure's properties have not been fully explored<br/>Use at own risk");
				tileInfo.Add(126, "Allows ships to refuel petroop");

				//Items
				tileInfo.Add(128, "All lifeforms love to drink juice, it is tasty");
				// Item descriptions for ids 128 to 144, one per name added in the Items group of
				// the tile table.
				tileInfo.Add(129, "Sometimes gets clogged in the intakes on extractors");
				tileInfo.Add(130, "A sturdy plating used for volatile storage");
				tileInfo.Add(131, "Radioactive capsules");
				tileInfo.Add(132, "Framework for various structures");
				tileInfo.Add(133, "Coloured wax drawing implements");
				tileInfo.Add(134, "A general-purpose plating used in various applications");
				tileInfo.Add(135, "Conductive cabling used for transferring power");
				tileInfo.Add(136, "A photovoltaic collection module");
				tileInfo.Add(137, "Treasure & riches");
				tileInfo.Add(138, "Refined volatile material");
				tileInfo.Add(139, "Basic transparent material");
				tileInfo.Add(140, "Don't drink this");
				tileInfo.Add(141, "Maleable food-grade material");
				tileInfo.Add(142, "A canister of plasma");
				tileInfo.Add(143, "Woven composite material");
				tileInfo.Add(144, "A rough crystal of even consistency");

				//Add-ons
				tileInfo.Add(145, "Allows for collection of flotsam and jetsam");
				// Add-on descriptions match, word for word, the lines on the database's Addons
				// page.
				tileInfo.Add(146, "Allows for traversal through wormholes");
				tileInfo.Add(147, "Emit beautiful pink trails");
				tileInfo.Add(148, "Emit vibrant cyan trails");
				tileInfo.Add(149, "Emit  minty fresh trails");
				tileInfo.Add(150, "Allows faster traversal between systems");
				tileInfo.Add(151, "Enhances communication signals");
				tileInfo.Add(152, "Doubles the rate of fuel-petroop conversion");
				tileInfo.Add(153, "Allows faster traversal between entities");

				//Road & conduits
				tileInfo.Add(192, "Provides workers a route to get around");
				// Road and conduit each describe what travels along them: workers on roads, power
				// on conduits.
				tileInfo.Add(196, "Provides power a route to get around");

				//Natives
				tileInfo.Add(204, "A small alien");
				// The orb descriptions differ only in colour, like their names.
				tileInfo.Add(205, "The entrance to a subterranean nest of aliens");
				tileInfo.Add(206, "A hard grey ball");
				tileInfo.Add(207, "A hard blue ball");
				tileInfo.Add(208, "A hard white ball");
				tileInfo.Add(209, "A hard red ball");
				tileInfo.Add(210, "A hard yellow ball");

				//Hollows
				tileInfo.Add(211, "An ordered mass of plasnon");
				// Energy funnel 216 and 217 are distinguished here, as their names are identical.
				tileInfo.Add(212, "A small portal allowing another universe's influence to seep through");
				tileInfo.Add(213, "An advanced scientific facility<br/>Produces plasnon canisters as a by-product");
				tileInfo.Add(214, "Produces a small band of rogue ships in the system");
				tileInfo.Add(215, "Allows manipulation of organics on an entity");
				tileInfo.Add(216, "Allows mass-solar collection for large power needs");
				tileInfo.Add(217, "Provides power to all facilities on this entity");
				tileInfo.Add(218, "Some structures are so large that they don't fit on one tile");

				//Manufacturable
				tileInfo.Add(237, "Jettison this to unpack a new space station in any system");
				// Both manufacturable items tell the player to jettison them. The story messages
				// stationCreated and planetCreated later in the text table describe the outcome.
				tileInfo.Add(238, "A gift from the Rotingula with the power to create a world<br/>Jettison this to let it do its work");
				tileInfo.Add(239, "Presumably you were planning to build something here");

				//Collectibles
				tileInfo.Add(240, "What a useless piece of trash");
				// One line per collectible id, 240 through 253, with no gaps.
				tileInfo.Add(241, "Good job they stayed together");
				tileInfo.Add(242, "We'll never figure out what this does");
				tileInfo.Add(243, "It's just gold paint");
				tileInfo.Add(244, "Why do these all look the same?");
				tileInfo.Add(245, "This could be the key to understanding the cosmos");
				tileInfo.Add(246, "Written just last Thursday");
				tileInfo.Add(247, "What the heck is this thing?");
				tileInfo.Add(248, "Don't expect to find any DNA");
				tileInfo.Add(249, "Wow, these things get everywhere");
				tileInfo.Add(250, "Maybe if we stand in exactly the right place<br/>it'll start a fetch quest");
				tileInfo.Add(251, "He eats trash");
				tileInfo.Add(252, "How can we even pick this up?");
				tileInfo.Add(253, "You mean there are space pirates out there?");

				//Special
				tileInfo.Add(254, "Any ground");
				// The wildcard entries reuse their names as descriptions.
				tileInfo.Add(255, "Any air");

				//Tile status
				tileStatus.Add(0, "");
				// Status keys run from 0 to 9 and come in opposite pairs: Off/On at 1 and 2,
				// Unhappy/Happy at 3 and 4, Cool/Uncool at 8 and 9. Each value already includes
				// its surrounding parentheses.
				tileStatus.Add(1, "(Off)");
				tileStatus.Add(2, "(On)");
				tileStatus.Add(3, "(Unhappy)");
				tileStatus.Add(4, "(Happy)");
				tileStatus.Add(5, "(No sun)");
				tileStatus.Add(6, "(Blocked)");
				tileStatus.Add(7, "(Unobscured)");
				tileStatus.Add(8, "(Cool)");
				tileStatus.Add(9, "(Uncool)");

				// Action keys start at 1, not 0, and run through 21. Many end with "from the
				// bridge", matching the dash-prefixed bridge commands in the text table.
				action.Add(1, "Pilot the ship between systems");
				action.Add(2, "Pilot the ship between entities");
				action.Add(3, "Pilot the ship around an entity");
				action.Add(4, "Repair the ship");
				action.Add(5, "Upgrade the ship");
				action.Add(6, "Convert fuel to petroop from engineering");
				action.Add(7, "Beam things onto the ship");
				action.Add(8, "Beam things off the ship");
				action.Add(9, "Scan entities from the bridge");
				action.Add(10, "Jam frequencies from the bridge");
				action.Add(11, "Hail entities from the bridge");
				action.Add(12, "Pilot the ship to ram an entity from the bridge");
				action.Add(13, "Pilot the ship away from an entity from the bridge");
				action.Add(14, "Pilot the ship to evade an entity from the bridge");
				action.Add(15, "Adjust orbit from the bridge");
				action.Add(16, "Fire futons from an airlock");
				action.Add(17, "Fire weapons from the bridge");
				action.Add(18, "Destroy a tile on an entity");
				action.Add(19, "Initiate self destruct sequence");
				action.Add(20, "Build a tile on an entity");
				action.Add(21, "Mine a tile on an entity using the ship");

				//System type
				centre.Add(1, "Black hole");
				// Keys 1 to 16 are single centres.
				centre.Add(2, "White hole");
				centre.Add(3, "Worm hole");
				centre.Add(4, "Neutron star");
				centre.Add(5, "Pulsar");
				centre.Add(6, "Magnetar");
				centre.Add(7, "Nebula");
				centre.Add(8, "Black dwarf");
				centre.Add(9, "Brown dwarf");
				centre.Add(10, "Red dwarf");
				centre.Add(11, "White dwarf");
				centre.Add(12, "Yellow main sequence");
				centre.Add(13, "Red main sequence");
				centre.Add(14, "Blue main sequence");
				centre.Add(15, "Red giant");
				centre.Add(16, "Blue giant");
				// Binaries at 17 to 52 pair eight types in a fixed order: black hole, black dwarf,
				// brown dwarf, red dwarf, white dwarf, yellow, red and blue main sequence. Each
				// type pairs with itself and every later type, giving 8+7+6+5+4+3+2+1 = 36
				// entries. Black hole covers 17 to 24 and blue main sequence binary ends at 52, so
				// no pair appears twice.
				centre.Add(17, "Black hole binary");
				centre.Add(18, "Black hole & black dwarf binary");
				centre.Add(19, "Black hole & brown dwarf binary");
				centre.Add(20, "Black hole & red dwarf binary");
				centre.Add(21, "Black hole & white dwarf binary");
				centre.Add(22, "Black hole & yellow main sequence binary");
				centre.Add(23, "Black hole & red main sequence binary");
				centre.Add(24, "Black hole & blue main sequence binary");
				centre.Add(25, "Black dwarf binary");
				centre.Add(26, "Black dwarf & brown dwarf binary");
				centre.Add(27, "Black dwarf & red dwarf binary");
				centre.Add(28, "Black dwarf & white dwarf binary");
				centre.Add(29, "Black dwarf & yellow main sequence binary");
				centre.Add(30, "Black dwarf & red main sequence binary");
				centre.Add(31, "Black dwarf & blue main sequence binary");
				centre.Add(32, "Brown dwarf binary");
				centre.Add(33, "Brown dwarf & red dwarf binary");
				centre.Add(34, "Brown dwarf & white dwarf binary");
				centre.Add(35, "Brown dwarf & yellow main sequence binary");
				centre.Add(36, "Brown dwarf & red main sequence binary");
				centre.Add(37, "Brown dwarf & blue main sequence binary");
				centre.Add(38, "Red dwarf binary");
				centre.Add(39, "Red dwarf & white dwarf binary");
				centre.Add(40, "Red dwarf & yellow main sequence binary");
				centre.Add(41, "Red dwarf & red main sequence binary");
				centre.Add(42, "Red dwarf & blue main sequence binary");
				centre.Add(43, "White dwarf binary");
				centre.Add(44, "White dwarf & yellow main sequence binary");
				centre.Add(45, "White dwarf & red main sequence binary");
				centre.Add(46, "White dwarf & blue main sequence binary");
				centre.Add(47, "Yellow main sequence binary");
				centre.Add(48, "Yellow main sequence & red main sequence binary");
				centre.Add(49, "Yellow main sequence & blue main sequence binary");
				centre.Add(50, "Red main sequence binary");
				centre.Add(51, "Red main sequence & blue main sequence binary");
				centre.Add(52, "Blue main sequence binary");

				//Text shared on multiple screens
				text.Add("intro0_0", "Tower: We are go for launch.");
				// The text table switches to string keys. Each intro key has the form
				// intro<screen>_<line>, with three lines for screen 0 and one each for screens 1
				// and 2.
				text.Add("intro0_1", "Catto Command: Go for launch.");
				text.Add("intro0_2", "Crew: Go.");
				text.Add("intro1_0", "Yaaay!!!");
				text.Add("intro2_0", "Thrusters at maximum!");

				//Menus
				text.Add("on", "On");
				// Short labels for toggles and menu choices. "on" and "off" are shared wherever a
				// setting's state is shown.
				text.Add("off", "Off");
				text.Add("cycle", "Cycle");
				text.Add("dynamic", "Dynamic");
				text.Add("newGame", "New game");
				text.Add("regenerate", "Regenerate cosmos");
				text.Add("play", "Play");
				text.Add("delete", "Delete");
				text.Add("chooseCosmos", "Choose cosmos");
				text.Add("noCosmos", "No cosmos generated");
				text.Add("generateCosmos", "Generate cosmos");
				text.Add("generation", "Generation");
				text.Add("cosmosName", "Cosmos name:");
				text.Add("newCosmosName", "Randomise name");
				text.Add("playAs", "Play as:");
				text.Add("doggos", "Doggos");
				text.Add("cattos", "Cattos");
				text.Add("cosmosListPrompt", "Go to the cosmos list to explore your new cosmos");
				text.Add("credits", "Credits");
				text.Add("options", "Options");
				text.Add("confirmDelete", "Confirm delete");
				// "{0}" is a positional placeholder in the composite-format style, here for the
				// name of the cosmos being deleted.
				text.Add("confirmDeleteCosmos", "Are you sure you want to delete {0}?");
				text.Add("confirm", "I'm sure");
				text.Add("cancel", "Cancel");

				//Debug options
				text.Add("devModeOn", "Developer mode on");
				// The debug toggles come in On/Off key pairs, one message for each state.
				text.Add("devModeOff", "Developer mode off");
				text.Add("itemModeOn", "Item preview mode on");
				text.Add("itemModeOff", "Item preview mode off");
				text.Add("buildUnlimitedOn", "Unlimited mode on");
				text.Add("buildUnlimitedOff", "Unlimited mode off");

				//Text
				text.Add("discordLink", "https://chat.example/invite");

				//Options
				text.Add("optionsSelect", "Select with ↑↓ change value with ←→");
				// Labels for the options screen. The key names mirror the settings they label.
				text.Add("language", "Language");
				text.Add("noLanguages", "No languages available");
				text.Add("autosave", "Auto-save");
				text.Add("obfuscateSave", "Obfuscate saved player data");
				text.Add("transitionCinematics", "Transition cinematics");
				text.Add("interfaceBeep", "Interface beep");
				text.Add("linuxWindowRefresh", "Automatic terminal refresh");
				text.Add("musicMode", "Music mode");
				text.Add("neutralInterfaceColour", "Neutral interface colour");
				text.Add("actionInterfaceColour", "Action interface colour");
				text.Add("sampleText", "Sample text");
				text.Add("highlightCharacterMode", "Highlight character");
				text.Add("front", "Front");
				// Credit lines are keyed credits3 to credits12, with one alternative line for
				// credits10 under its own key.
				text.Add("credits3", "Programming and artwork by Sam Keller");
				text.Add("credits4", "Intro music by Nightowl/Pixel Grove");
				text.Add("credits5", "In-game music by Tunewright & Qwarble");
				text.Add("credits6", "Thanks to those who support Startron on TIG forums & Discord");
				text.Add("credits7", "Special thanks to:");
				text.Add("credits8", "'PixelPilot', 'zbloop', 'Qwarble' & 'Mortwick'");
				text.Add("credits9", "Made possible with:");
				text.Add("credits10", ".NET Core, NCursesW, Visual Studio & C#");
				text.Add("credits10Unity", ".NET Core, NCursesW, Visual Studio, C# & Unity");
				text.Add("credits11", "☺");
				text.Add("credits12", "startron.example");

				// Progress messages shown in sequence while a cosmos is generated, from start
				// through saving.
				text.Add("generating", "Generating cosmos");
				text.Add("saving", "Saving");
				text.Add("loading", "Loading");
				text.Add("generateCosmosStart", "Generating cosmos...");
				text.Add("generateSystems", "Generating systems...");
				text.Add("generateConnections", "Generating system connections...");
				text.Add("generateCollectibles", "Generating collectibles...");
				text.Add("generatePlayer", "Generating player...");
				text.Add("generateHomeworlds", "Generating homeworlds...");
				text.Add("generateCleanup", "Cleaning up cosmos...");
				text.Add("generateSaving", "Saving...");

				// The four materialName entries are alternative names for loose material, numbered
				// 1 to 4.
				text.Add("invalid", "Invalid entity");
				text.Add("rocks", "Rocks");
				text.Add("materialName1", "Debris");
				text.Add("materialName2", "Materials");
				text.Add("materialName3", "Junk");
				text.Add("materialName4", "Scrap");
				text.Add("minor", "Minor");
				text.Add("unknownEntity", "Unidentified entity");

				//Space station names
				text.Add("nameStation", "Station");
				// Six alternative words for naming space stations.
				text.Add("namePlatform", "Platform");
				text.Add("nameOutpost", "Outpost");
				text.Add("nameBase", "Base");
				text.Add("nameArray", "Array");
				text.Add("nameConstruct", "Construct");

				//Cosmos generation log
				text.Add("generationReadoutTitle", "Cosmos generated with:<br/>");
				// Every readout line ends in "<br/>", so joining them stacks one count per line
				// under the title. For example, 12 systems gives "12 systems<br/>".
				text.Add("generationReadoutSystems", "{0} systems<br/>");
				text.Add("generationReadoutWormholes", "{0} wormholes<br/>");
				text.Add("generationReadoutRockyPlanets", "{0} rocky planets<br/>");
				text.Add("generationReadoutGasPlanets", "{0} gas planets<br/>");
				text.Add("generationReadoutMoons", "{0} moons<br/>");
				text.Add("generationReadoutAsteroids", "{0} asteroid fields<br/>");
				text.Add("generationReadoutDebris", "{0} chunks of debris<br/>");
				text.Add("generationReadoutSpaceStations", "{0} space stations<br/>");
				text.Add("generationReadoutShips", "{0} other ships<br/>");

				// Each of these ends in "<br/>" so it can be appended to the readout above. Most
				// correspond to a collectible in tile ids 240 to 253.
				text.Add("generationNoUrchin", "No collectible urchin though :(<br/>");
				text.Add("generationNoSocks", "No collectible pair of socks though :(<br/>");
				text.Add("generationNoShip", "No collectible toy ship though :(<br/>");
				text.Add("generationNoRelic", "No collectible floating relic though :(<br/>");
				text.Add("generationNo437", "No collectible codepage 437 though :(<br/>");
				text.Add("generationNoScrolls", "No collectible scrolls of Vectron though :(<br/>");
				text.Add("generationNoBeandog", "No beandogs though :(<br/>");
				text.Add("generationNoFossil", "No collectible fossil though :(<br/>");
				text.Add("generationNoTrash", "No trash to clean up though :(<br/>");
				text.Add("generationNoBlade", "No pointless McGuffin blade though :(<br/>");
				text.Add("generationNoRobuddy", "No collectible robuddy though :(<br/>");
				text.Add("generationNoFootprint", "No collectible footprint to find though :(<br/>");

				//Top menu
				text.Add("system", "{0} system");
				// "{0}" takes a name, so "system" with a hypothetical name N becomes "N system".
				text.Add("nebula", "{0} nebula");
				text.Add("wormhole", "{0} wormhole");
				text.Add("zoomIn", "Zoom in");
				text.Add("zoomOut", "Zoom out");
				text.Add("quit", "Quit");
				text.Add("bridge", "Bridge");
				text.Add("readyroom", "Ready room");
				text.Add("quarters", "Crew quarters");
				text.Add("cargoBay", "Cargo bay");
				text.Add("engineering", "Engineering");
				text.Add("log", "Log (`)");

				//Transmissions
				text.Add("transmissions", "Transmissions");
				// Transmission labels. "transmission" is positional, so {0}=2 and {1}=5 gives "2
				// of 5".
				text.Add("noTransmissions", "No transmissions received");
				text.Add("scrollTransmissions", "Ctrl+↑ / Ctrl+↓ to browse");
				// The constructor reads this entry again at the end to size
				// incomingTransmissionBlank, so it must be added before that step runs.
				text.Add("incomingTransmission", "Incoming transmission");
				text.Add("transmission", "{0} of {1}");

				//Starmap
				text.Add("captainsLog", "Captain's log");
				// Starmap labels. Several include their key hints in parentheses, such as
				// "(space)", so changing a binding means editing the text too.
				text.Add("wormholeTravel", "Use wormhole");
				text.Add("autosaving", "Auto-saving");
				text.Add("moveHelp", "Move with ↑←↓→");
				text.Add("panOn", "Pan freely");
				text.Add("panOff", "Don't pan freely");
				text.Add("flagSystem", "Flag system");
				text.Add("select", "Select with ↑↓");
				text.Add("goToEntity", "Go to entity");
				text.Add("flagEntity", "Flag entity");
				text.Add("science", "Science");
				text.Add("tourism", "Tourism");
				text.Add("production", "Production");
				text.Add("flip", "Flip sides");
				text.Add("beamUp", "Beam up (space)");
				text.Add("beamDown", "Beam down (space)");
				text.Add("fillYard", "Fill yard");
				text.Add("fitAddon", "Fit addon");
				text.Add("jettison", "Jettison");
				text.Add("moveCargo", "Move cargo");
				text.Add("placeCargo", "Place cargo");
				text.Add("deconstruct", "Deconstruct");
				text.Add("collect", "Collect all");
				text.Add("toggle", "Toggle");
				text.Add("mine", "Mine");
				text.Add("mining", "Mining");
				text.Add("dock", "Dock");
				text.Add("refuel", "Refuel (space)");
				text.Add("buildMenu", "Build menu");
				text.Add("buildMenuInstructions", "Ctrl+↑ / Ctrl+↓");
				text.Add("build", "Build {0}");
				text.Add("place", "Place {0}");
				text.Add("buildInstructions", "Space/Enter to build");
				text.Add("buildPrompt", "Build (space)");
				text.Add("aboveGround", "Above ground: {0}");
				text.Add("onGround", "On ground: {0}");

				//Bridge menu
				text.Add("info", "Info");
				// Bridge commands begin with "-" to read as list items. Where there is a "{0}", it
				// is filled with a target's name.
				text.Add("plan", "Plan");
				text.Add("actionStations", "Action stations");
				text.Add("generalStats", "General stats");
				text.Add("crew", "Crew listing");
				text.Add("inSystem", "System");
				text.Add("targetEntity", "Heading");
				text.Add("parkingOrbitOn", "Parking orbit around");
				text.Add("parkingOrbitOff", "Standard orbit around");
				text.Add("overTile", "Local area");
				text.Add("chits", "Chits");
				text.Add("shieldsUp", "Shields up");
				text.Add("shieldsDown", "Shields down");
				text.Add("hail", "-Hail {0}");
				text.Add("jam", "-Jam all frequencies");
				text.Add("shields", "-Toggle shields");
				text.Add("scan", "-Scan {0}");
				text.Add("beamIn", "-Beam in from {0}");
				text.Add("beamOut", "-Beam out to {0}");
				text.Add("grab", "-Grab {0}");
				text.Add("ram", "-Prepare for ramming speed");
				text.Add("backAway", "-Back away slowly");
				text.Add("evasiveManeuvers", "-Evasive manoeuvres");
				text.Add("parkingOrbit", "-Toggle parking orbit");
				text.Add("fireFutons", "-Fire futons at {0}");
				text.Add("zap", "-Zap {0}");
				text.Add("destruct", "-Emergency destruction system");
				text.Add("destructTitle", "DANGER");
				text.Add("destructDisclaimer", "EMERGENCY DESTRUCTION SYSTEM");
				// The destruct procedure lines are upper case throughout. destructProcedure3 takes
				// the countdown length in seconds as {0}.
				text.Add("destructProcedure1", "SELF DESTRUCT PROCEDURE:");
				text.Add("destructProcedure2", "TYPE 'DEAD'");
				text.Add("destructProcedure3", "ON ACTIVATION SHIP WILL DETONATE IN T MINUS {0} SECONDS");
				text.Add("destructAbort", "ABORT DESTRUCTION SEQUENCE");

				//Ready room menu
				text.Add("shelfSelect", "Browse with ←→");
				// "noCollectible" fills a shelf with nothing on it. The next four keys name
				// actions on shelf items.
				text.Add("noCollectible", "Nothing");

				text.Add("dust", "Dust");
				text.Add("cobweb", "Cobweb");
				text.Add("repair", "Repair");
				text.Add("remove", "Remove");

				//Cargo bay menu
				text.Add("addons", "Addons");
				// Add-on names here duplicate the tile names for ids 145 to 153 under separate
				// keys.
				text.Add("noAddon", "No addon");
				text.Add("grabberAddon", "Exterior manipulator");
				text.Add("wormholeAddon", "Integrity field emitter");
				text.Add("pinkThrustersAddon", "Pink thruster trails");
				text.Add("mintThrustersAddon", "Mint thruster trails");
				text.Add("cyanThrustersAddon", "Cyan thruster trails");
				text.Add("zoomDriveAddon", "Zoom drive");
				text.Add("radiationCompensatorAddon", "Radiation compensator");
				text.Add("fuelPumpAddon", "Fuel pump");
				text.Add("zippEngineAddon", "Zipp engine");

				//Engineering
				text.Add("shipComponents", "Ship components");
				// Names of the four ship components. The damage messages below refer to the same
				// four by name.
				text.Add("cosmosDrive", "Cosmos drive");
				text.Add("systemDrive", "System drive");
				text.Add("communications", "Communications array");
				text.Add("telepopper", "Telepopper relay");
				text.Add("damaged", "DAMAGED");
				text.Add("repairCost", "Cost to repair:");
				text.Add("petroop", "Petroop");
				text.Add("convertFuelOn", "Converting fuel to petroop");
				text.Add("convertFuelOff", "Not converting fuel to petroop");
				text.Add("upgradePetroop", "Upgrade petroop storage");
				text.Add("noCargo", "No cargo");

				//Space stations
				text.Add("leave", "Leave");
				// "fine" labels the space station's fine screen. fine1 and fine2 further down
				// carry the fine amount and the station name.
				text.Add("overview", "Overview");
				text.Add("fine", "Fine");

				// Bar names are keyed bar0 to bar5, so a number from 0 to 5 gives a valid key.
				text.Add("scrapShop", "Bob's Scrapyard");
				text.Add("bar0", "Lepton's Bar");
				text.Add("bar1", "Planck's Bar");
				text.Add("bar2", "BARyon");
				text.Add("bar3", "Kelvin's Bar");
				text.Add("bar4", "Gluon's Bar");
				text.Add("bar5", "Space Bar");
				text.Add("rockBlaster", "Rock Blaster");
				text.Add("mazeBase", "Maze Base");
				text.Add("talk", "Talk to patrons");
				text.Add("playSpacejack", "Play Spacejack");
				text.Add("work", "Work");
				text.Add("spacejack", "Spacejack");
				text.Add("randomPatron", "Random patron at the bar");

				text.Add("partsShop", "Parts shop");
				text.Add("addonsShop", "Addons shop");
				text.Add("database", "Cosmic database");
				text.Add("pirateHideout", "Pirate hideout");

				//Bank & administration
				text.Add("bank", "Bank");
				// "yourBank" and "inBank" have the same text under two keys. "page" takes the
				// current page as {0} and the total as {1}.
				text.Add("administration", "Administration");
				text.Add("airlockDoor", "The airlock will open when your ship is docked at a space station");
				text.Add("you", "On you");
				text.Add("yourBank", "In bank");
				text.Add("inBank", "In bank");
				text.Add("buy", "Buy");
				text.Add("sell", "Sell");
				text.Add("increase", "Increase");
				text.Add("decrease", "Decrease");
				text.Add("withdraw", "Withdraw");
				text.Add("deposit", "Deposit");
				text.Add("buyHelp", "Buy (Enter/space)");
				text.Add("sellHelp", "Sell (Backspace)");
				text.Add("page", "Page {0} of {1}");
				text.Add("alreadyInstalled", "This addon has already been installed");
				text.Add("fastWalk", "Double tap to skip walking");
				text.Add("walk", "Walk with ↑←↓→");

				// fine1 takes the amount after the "¢" sign, and fine2 takes the name of the place
				// that must be paid.
				text.Add("fine1", "Your activities have incurred a fine of: ¢{0}");
				text.Add("fine2", "You're not flying away from {0} until it's paid");
				text.Add("pay", "Pay fine");

				text.Add("scienceDelegate", "A scientist is requesting assistance");
				text.Add("tourismDelegate", "A casino owner needs a favour");
				text.Add("productionDelegate", "A business-friend wants help");
				text.Add("handIn", "Hand in");

				text.Add("gained", "You are rewarded: ¢{0}");
				// These three use the named tokens {amount}, {resource} and {reward} rather than
				// positional ones. They must be filled by replacing those names, because
				// string.Format would throw a FormatException on them.
				text.Add("workScience", "The labs aboard require {amount}x {resource}<br/>and will be happy to pay ¢{reward} upon receipt");
				text.Add("workTourism", "We need {amount}x {resource}<br/>to satisfy the gambling demands of our customers.<br/>In exchange, your cut will be ¢{reward}");
				text.Add("workProduction", "A shipment of {amount}x {resource}<br/>has been requested nearby<br/>You will be reimbursed ¢{reward}<br/>for your assistance");

				//Room messages
				text.Add("built", "{0} built");
				// "{0}" takes the name of what was built, received or found.
				text.Add("received", "Received {0}");
				text.Add("collectedCollectible", "You found {0}");
				text.Add("receivedLoot", "Received a collection of resources");
				text.Add("nothingToGrab", "There is nothing grabbable");
				text.Add("notBeamable", "There is nothing small enough in range");
				text.Add("collected", "Beamed all resources from storage yards to cargo bay");
				text.Add("noYard", "No storage yards found on surface");

				//Bridge messages
				text.Add("buildWarningInvalid", "Cannot build this here");
				// Three reasons a build can be refused, shown as bridge messages.
				text.Add("buildWarningInsufficient", "Not enough resources to build this");
				text.Add("buildWarningNotClear", "Unstable building conditions");

				// Shop and beaming refusals.
				text.Add("noFunds", "You do not have sufficient chits for that");
				text.Add("shopWontSell", "That is not available for purchase");
				text.Add("shopWontBuy", "You can't sell this here");
				text.Add("fullInventory", "Inventory full");
				text.Add("noBeamSite", "Beam down site is blocked");
				text.Add("nothingToBeam", "Nothing to beam down");

				text.Add("nothingToJettison", "Nothing to jettison");
				text.Add("wormholed", "Wormholed to the {0} system");
				text.Add("wormholedFail", "This wormhole does not appear to have an exit");
				text.Add("collectibleWarning", "Something seems to be blocking us");

				text.Add("crewFull", "Cannot add any more crew");

				// The damage messages come in two sets of four, worn from use and damaged by
				// misuse. Each set has one message per component, so the key is the prefix
				// followed by the component name.
				text.Add("oldVersion", "This cosmos has been loaded from a previous version");
				text.Add("damagedUseCosmosDrive", "Your cosmos drive has worn out from use - head to engineering to repair it");
				text.Add("damagedUseSystemDrive", "Your system drive has worn out from use - head to engineering to repair it");
				text.Add("damagedUseCommunications", "Your communications array has worn out from use - head to engineering to repair it");
				text.Add("damagedUseTelepopper", "Your telepopper relay has worn out from use - head to engineering to repair it");
				text.Add("damagedMisuseCosmosDrive", "Your cosmos drive has sustained heavy damaged - head to engineering to repair it");
				text.Add("damagedMisuseSystemDrive", "Your system drive has sustained heavy damaged - head to engineering to repair it");
				text.Add("damagedMisuseCommunications", "Your communications array has sustained heavy damaged - head to engineering to repair it");
				text.Add("damagedMisuseTelepopper", "Your telepopper relay has sustained heavy damaged - head to engineering to repair it");
				text.Add("telepopperMiningDoubled", "Surface operation time doubled due to manual resource transfer (telepopper relay damaged)");

				text.Add("nothingToHail", "There is nothing to hail");
				text.Add("hailedTransmission", "There is an incoming transmission for you Captain");
				text.Add("noResponse", "No response");

				// One scan report per kind of object, with line breaks marked by "<br/>" to fit
				// the message width.
				text.Add("nothingToScan", "Scanners show nothing in our vicinity");
				text.Add("scanRocks", "Scanners are picking up a collection of medium to large<br/>asteroids in the vicinity");
				text.Add("scanMoon", "Scanners are picking up various minerals on the surface<br/>of the nearby moon sized world");
				text.Add("scanPlanet", "Scanners are picking up various minerals and possible<br/>life signs on the surface of the nearby world");
				text.Add("scanGasGiant", "Scanners are picking up a collection of medium to large<br/>land masses within the nearby gas giant");
				text.Add("scanMaterial", "Scanners indicate this object to be of unknown origin but<br/>containing various precious materials");
				text.Add("scanShip", "Scanners indicate another ship in the vicinity with<br/>unknown intent and allegiance");
				text.Add("scanStation", "Scanners indicate there are numerous lifeforms and<br/>precious materials aboard the nearby space station");
				text.Add("scanWorm", "Scanners show this worker to be some kind of giant worm<br/>Its method of propulsion and nourishment cannot be determined");
				text.Add("scanWhale", "Scanners are unable to determine if this is a worker but<br/>it appears to have what looks like a heart and possibly a circulatory system");
				text.Add("scanHeart", "Scanners indicate this is the heart of a large interstellar worker");
				text.Add("scanHusk", "Scanners indicate this is the remains of a large interstellar worker");

				text.Add("futonsFired", "Firing futons! ... we don't have anywhere to sleep anymore :(");
				text.Add("noFutonsFired", "We have no more futons :(");

				text.Add("nothingToEvade", "What are we evading?");
				text.Add("evadeStatic", "It's not as though we're going to hit it");
				text.Add("evadeLargeObject", "I don't think it's going to jump out at us");
				text.Add("evadeObject", "Performing evasive manoeuvres");

				text.Add("nothingToRam", "What are we ramming?");
				// The ram outcomes follow the same split by target kind as the scan, jam and
				// back-away groups: materials, large object, ship, worm and whale.
				text.Add("ramMaterials", "The sudden change in velocity has caused the object to disintegrate");
				text.Add("ramLargeObject", "Ramming that would not end well for us");
				text.Add("ramShip", "Ramming them has damaged both vessels considerably");
				text.Add("ramWorm", "Ramming the worm has damaged our vessel considerably");
				text.Add("ramWhale", "Ramming the whale has damaged our vessel considerably");

				text.Add("nothingToJam", "Jamming all communication in the area");
				text.Add("jamInanimate", "I don't believe this is transmitting anything<br/>But we're jamming it anyway");
				text.Add("jamLargeObject", "It's too large to jam all frequencies effectively");
				text.Add("jamShip", "Jamming their communications");
				text.Add("jamWorm", "Jamming all frequencies");
				text.Add("jamWhale", "Jamming all frequencies - the worker has become visibly agitated");

				text.Add("zapNoEffect", "Our attack has no effect");
				text.Add("zapDestroy", "We've destroyed the entity");
				text.Add("zapHeart", "We've destroyed the entity - but its heart has been left in tact");
				text.Add("zapAttacked", "We've destroyed the entity - but in its frenzy it damaged our ship");

				text.Add("nothingToBackAway", "Not sure what we're backing away from");
				text.Add("backAwayMaterials", "Putting some distance between us and it");
				text.Add("backAwayLargeObject", "We are a safe distance away already");
				text.Add("backAwayShip", "Putting some distance between us and them");
				text.Add("backAwayWorm", "Putting some distance between us and the worm");
				text.Add("backAwayWhale", "Putting some distance between us and the whale");

				text.Add("shieldsShip", "The captain wants to know why we have raised shields");
				text.Add("interference", "Communications interference from the centre of this system");
				text.Add("interferenceNeutralised", "Communications interference neutralised");

				// fuelConvertSuccess and the petroop upgrade messages take a quantity as {0} and
				// an item name as {1}. For example, 3 and "Fuel" gives "Converted 3x Fuel from the
				// cargo bay to petroop".
				text.Add("fuelConvertSuccess", "Converted {0}x {1} from the cargo bay to petroop");
				text.Add("petroopUpgradeWarning", "This action requires {0}x {1} from the cargo bay");
				text.Add("petroopUpgradeSuccess", "Increased petroop storage using {0}x {1} from the cargo bay");
				text.Add("petroopEmpty", "Your ship cannot travel through interstellar space without petroop");
				text.Add("lowPetroop", "Your ship only has enough petroop for 1 more system hop");

				text.Add("fuelPumpWarning", "This action requires ¢{0}");
				text.Add("fuelPumpSuccess", "Purchased petroop for ¢{0}");
				text.Add("fuelPumpFull", "Your petroop storage is full");

				text.Add("cannotLeaveDestructOn", "You cannot fly the ship with the self destruct system on");
				text.Add("selfDestructed", "You have been given a new ship - don't blow it up this time");
				text.Add("meteorLanded", "A meteor just landed");

				text.Add("cannotHandIn", "You do not have what they're asking for");

				//Main game handler
				text.Add("musicPlayerNotReady", "Music player was not ready");
				// The value ends with ": " so the offending delimiter can be appended directly
				// after it.
				text.Add("invalidDelimiter", "Invalid delimiter: ");
				text.Add("configFileLoaded", "Config file loaded");
				text.Add("noConfigFileLoaded", "No config file loaded");
				text.Add("playing", "Entering cosmos...");
				text.Add("generateStart", "Generating cosmos...");
				text.Add("pickedUp", "Beamed up: {0} (x{1})");
				text.Add("beamedDown", "Beamed down: {0} (x{1})");
				text.Add("jettisoned", "Jettisoned: {0} (x{1})");
				text.Add("jettisonLifeForms", "It would be immoral to do that");
				text.Add("newShip", "A new ship has been launched into this system");

				text.Add("warnHarvest", "There is nothing to beam up from a yard here");
				text.Add("warnSaving", "Hold on - interrupting saving will corrupt data");
				text.Add("warnFailedCosmosGeneration", "Cosmos generation went drastically wrong - trying again");
				text.Add("warnNoQualification", "Nobody onboard is sufficiently qualified to perform that task");
				text.Add("warnNoShipFactory", "This task must be performed at a ship factory");
				text.Add("warnCosmosClash", "Too many cosmoses have been made, you'd be overwriting one");
				text.Add("warnTooManyEntities", "Don't you think that's enough entities in this system?");

				// errorNodeOverflow takes two coordinates as {0} and {1}, separated by a comma.
				text.Add("errorRender", "Invalid render data");
				text.Add("errorLoadingMap", "Error loading map");
				text.Add("errorLoadingImage", "Error loading image: [{0}]");
				text.Add("errorLoadingScene", "Error loading scene: [{0}]");
				text.Add("errorGenerating", "Error generating cosmos");
				text.Add("errorNodeOverflow", "Too many 3D nodes @ T: {0},{1}");
				text.Add("errorSystems", "Error corrupt cosmos");
				text.Add("errorMusicPlayer", "Error playing music");
				text.Add("errorInvalidCommand", "Error parsing command");
				text.Add("errorInvalidParameters", "Error parsing parameters");

				//Ship events
				text.Add("catto", "Catto");
				// Rank titles end in a space so that a name can follow directly, as in "Cmdr. "
				// plus a name. Role words such as "Engineer" have no trailing space.
				text.Add("beeboop", "Beeboop");
				text.Add("vectron", "Vectron");
				text.Add("lintorian", "Lintorian");
				text.Add("grogA", "Grog α");
				text.Add("grogB", "Grog ß");
				text.Add("doggo", "Doggo");
				text.Add("commander", "Cmdr. ");
				text.Add("lieutenantCommander", "Lt. Cmdr. ");
				text.Add("lieutenant", "Lt. ");
				text.Add("crewman", "Crewman ");
				text.Add("ensign", "Ensign ");
				text.Add("passenger", "Passenger");
				text.Add("engineer", "Engineer");
				text.Add("doctor", "Doctor");
				text.Add("waster", "Waster");
				text.Add("pirateLord", "Pirate Lord ");
				text.Add("pirate", "Pirate ");
				text.Add("unknown", "Unknown ");

				text.Add("recruit", "Recruit crew member");
				text.Add("dismiss", "Dismiss crew member");
				text.Add("dismissed", "Dismissed {0} from the ship");
				text.Add("crewActions", "Can peform the following actions:");

				// Many event lines end in "on " or "aboard " so that a place name can be appended.
				// eventIn and eventSystem carry leading spaces so they can continue the line, for
				// example: "Tourism booms on " + name + " in the " + system name + " system".
				text.Add("eventTamper", "Suspected sabotage attempt at Startron News Network");
				text.Add("eventSpaceCatto", "Cattos make it to space!");
				text.Add("eventSpaceDoggo", "Doggos make it to space!");
				text.Add("eventHiveDestroyCatto", "Cattos destroy indigenous population on ");
				text.Add("eventHiveDestroyDoggo", "Doggos destroy indigenous population on ");
				text.Add("eventColonyCatto", "Cattos start off-world colony on ");
				text.Add("eventColonyDoggo", "Doggos start off-world colony on ");
				text.Add("eventGamble", "Gambler wins big at spacejack!");
				text.Add("eventPirate", "Pirate tax-evasion suspected aboard ");
				text.Add("eventCollectible", "Rare artefact discovered on ");
				text.Add("eventTourism", "Tourism booms on ");
				text.Add("eventScience", "Scientific discoveries made on ");
				text.Add("eventPollution", "Pollution concerns over colony on ");
				text.Add("eventGrogReveal", "Mysterious force awakens and begins transmitting in the cosmos");
				text.Add("eventMeteor", "Meteor landing spotted on ");
				text.Add("eventSpaceStationAttack", "Unprovoked attack on ");
				text.Add("eventDestructEntity", "Vessel explosion takes out ");
				text.Add("eventIn", " in the ");
				text.Add("eventSystem", " system");

				text.Add("gameOver", "Game Over");
				// "score" and "highScore" each take a number as {0}.
				text.Add("score", "Score: {0}");
				text.Add("highScore", "High score: {0}");
				text.Add("pressSpace", "Press space to play");

				//Casino
				text.Add("deal", "Deal");
				// Casino labels. "leftWin" takes a name as {0}, while topWin and rightWin name
				// their players in the text itself.
				text.Add("drawCard", "Draw another card");
				text.Add("bet", "Bet");
				text.Add("otherPlayersDrawing", "Other players are drawing cards");
				text.Add("fold", "Fold");
				text.Add("betChits", "Bet ¢{0}");
				text.Add("placeBet", "Place bet");
				text.Add("otherPlayersBetting", "Other players are betting");
				text.Add("playAgain", "Play again");
				text.Add("noWin", "The house wins");
				text.Add("youWin", "You won!");
				text.Add("leftWin", "The {0} on your left won!");
				text.Add("topWin", "The Lintorian opposite you won!");
				text.Add("rightWin", "The Beeboop on your right won!");
				text.Add("winnings", "Winnings: ¢{0}");

				//Arcade games
				text.Add("level", "Level: ");
				// The arcade labels are numbered blurbs. mazeBaseWinLolBlurb0 to 6 form
				// consecutive lines, and "level" ends in a space so that a number can follow.
				text.Add("mazeBaseBlurb0", "Rescue the green aliens");
				text.Add("mazeBaseBlurb1", "Fight off the red aliens");
				text.Add("mazeBaseBlurb2", "with your space sword");
				text.Add("mazeBaseLoseBlurb0", "Game over");
				text.Add("mazeBaseLoseBlurb1", "You were absorbed by fuzzy red aliens");
				text.Add("mazeBaseWinBlurb", "You won!");
				text.Add("mazeBaseAliensSaved", "Aliens saved: {0}");
				text.Add("mazeBaseWinCookie0", "You saved all the baby aliens!");
				text.Add("mazeBaseWinCookie1", "Please consume 1x cookie.");
				text.Add("mazeBaseWinLolBlurb0", "CONGLATURATION !!!");
				text.Add("mazeBaseWinLolBlurb1", "YOU HAVE COMPLETED");
				text.Add("mazeBaseWinLolBlurb2", "A GREAT GAME.");
				text.Add("mazeBaseWinLolBlurb3", "AND PROOVED THE JUSTICE");
				text.Add("mazeBaseWinLolBlurb4", "OF OUR CULTURE.");
				text.Add("mazeBaseWinLolBlurb5", "NOW GO AND REST OUR");
				text.Add("mazeBaseWinLolBlurb6", "HERO !");

				//3D View
				text.Add("back", "Back");
				// The 3D detail modes have three keys.
				text.Add("mazeBaseKey", "I need a key to get through here");

				text.Add("detail3dNormal", "Normal");
				text.Add("detail3dAliased", "Aliased");
				text.Add("detail3dChunky", "Chunky");

				text.Add("north", "North");
				// Eight compass directions in clockwise order from north, plus "noDir" for when
				// none applies.
				text.Add("northEast", "North east");
				text.Add("east", "East");
				text.Add("southEast", "South east");
				text.Add("south", "South");
				text.Add("southWest", "South west");
				text.Add("west", "West");
				text.Add("northWest", "North west");
				text.Add("noDir", "No direction");

				//All about facilities
				text.Add("interface", "Interface");

				//Terraformer
				text.Add("terraformer", "Terraformer");
				// Labels for the terraformer facility screen.
				text.Add("soilColour", "Soil colour");
				text.Add("noSoil", "Unsuitable atmospheric conditions");
				text.Add("generateTree", "Grow trees");
				text.Add("generateGrass", "Grow grass");

				//Energy funnel
				text.Add("energyFunnel", "Energy funnel");
				// Energy funnel labels. The two funnel lines, energyFunnelFunnel1 and
				// energyFunnelFunnel2, are separate keys so they can be shown on separate lines,
				// and the asterisk in "energyFunnelFire" refers to the disclaimer key.
				text.Add("energyFunnelLowScience", "The science rating here is too low to operate this");
				text.Add("energyFunnelOffline", "Funnel offline");
				text.Add("energyFunnelOnline", "Funnel online");
				text.Add("energyFunnelFunnel1", "Funnel energy from");
				text.Add("energyFunnelFunnel2", "local star");
				text.Add("energyFunnelCharged", "Funnel charged");
				text.Add("energyFunnelNotCharged", "Funnel not charged");
				text.Add("energyFunnelAimedAt", "Exhaust aimed at:");
				text.Add("energyFunnelAimCosmos", "Aim funnel exhaust with ↑←↓→");
				text.Add("energyFunnelAimSystem", "Aim funnel exhaust with ↑↓");
				text.Add("energyFunnelZoomIn", "Zoom in");
				text.Add("energyFunnelZoomOut", "Zoom out");
				text.Add("energyFunnelNoEntity", "No entities");
				text.Add("energyFunnelEntityDestroyed", "Entity missing");
				text.Add("energyFunnelFire", "Purge energy funnel*");
				text.Add("energyFunnelDisclaimer", "*Do not aim at eyes or face");
				text.Add("energyFunnelSelf", "Destroying current entity not recommended");

				//Crew conversations
				text.Add("recruitConversation", "I am a {0} looking to board a starship.<br/>Permission to join your crew.");

				//Random patrons
				text.Add("patronConversation0", "1010100 1101000 1101001 1110011 0100000 1101001<br/>1110011 0100000 1100001 1101110 0100000 1101001<br/>1101110 1110110 1100001 1110011 1101001 1101111<br/>1101110 0100000 1101111 1100110 0100000 1110000<br/>1110010 1101001 1110110 1100001 1100011 1111001<br/>0100001");
				// Patron lines are keyed patronConversation0 to 27 without gaps, so any number
				// from 0 to 27 gives a valid key.
				text.Add("patronConversation1", "Praise Vectron!<br/><br/>You know, from the scrolls?<br/>I'm sure someone said something about scrolls...<br/>The ancient scrolls of Vectron?<br/>But then nobody I know has actually seen them...<br/>By Vectron's face, I sure hope someone finds the<br/>scrolls one day!");
				text.Add("patronConversation2", "Strange what turns up in the lithrogen seas and<br/>rivers on a planet's surface...");
				text.Add("patronConversation3", "I hear the first footprints on the moon were an<br/>awfully long time ago - I should like to have seen<br/>them in their prime.");
				text.Add("patronConversation4", "You can find some amazing things out there if you<br/>look hard enough ;)");
				text.Add("patronConversation5", "Have you ever gone through a wormhole?");
				text.Add("patronConversation6", "I wonder why there are no green stars...");
				text.Add("patronConversation7", "Watch out for pirates!");
				text.Add("patronConversation8", "Some say the Grog α and Grog ß have been fighting<br/>for millenia now.<br/><br/>Don't get caught up in one of their conflicts!");
				text.Add("patronConversation9", "Do you ever feel like you're being controlled?<br/>Did I say that of my own free will or is there<br/>someone pulling the strings?");
				text.Add("patronConversation10", "Check out them bits of floating space junk for<br/>shiny things you should");
				text.Add("patronConversation11", "Were you lucky enough to catch the conference on<br/>philosotropics?<br/>They were really touching on some ground breaking<br/>stuff.");
				text.Add("patronConversation12", "Do you think if you are small enough, there's no way<br/>to see white light?");
				text.Add("patronConversation13", "Bet you can't beat my high score on Rock Blaster");
				text.Add("patronConversation14", "Do you believe in space bugs?");
				text.Add("patronConversation15", "I just enjoy staring out the window and watching the<br/>cosmos go by");
				text.Add("patronConversation16", "You mean your species has a central set of guiding<br/>principles that you all have to follow for the good<br/>of the cosmos?<br/><br/>Sounds like a good idea to me - maybe we should get<br/>the pirates on board too.");
				text.Add("patronConversation17", "I used to be an explorer like you, but then I took<br/>a hypo-dart to the knee");
				text.Add("patronConversation18", "Do you ever wonder how machines can move and talk?<br/><br/>I see no tiny lifeforms running the gears and<br/>moving their limbs...<br/>But then I see no such thing in you either; you run<br/>on food and juice.<br/><br/>I guess we must have figured out what robots eat...");
				text.Add("patronConversation19", "Do you think maybe this cosmos is a test to see if<br/>the life within can figure out enough things to<br/>create a new cosmos?<br/><br/>Maybe some day we'll create a new cosmos and life<br/>will do its thing all over again in a better,<br/>custom-made cosmos.<br/><br/>Maybe that's how cosmoses reproduce...");
				text.Add("patronConversation20", "Have you seen the new IG-88?");
				text.Add("patronConversation21", "Don't let on that you don't know how to play<br/>Spacejack - the sharks will see you coming");
				text.Add("patronConversation22", "When you play, play for 21, but no higher...");
				text.Add("patronConversation23", "Lovely weather we're having ☺");
				text.Add("patronConversation24", "Have you ever tried to extract essence of Tytopop?");
				text.Add("patronConversation25", "Don't come too close, I don't want to catch cooties");
				text.Add("patronConversation26", "If your ships lasers can't get under the enemy's<br/>skin, try a more roundabout approach.");
				text.Add("patronConversation27", "Susnic poison is great against pests");

				//Quest 1
				text.Add("story0ACatto", "We finally made it to space!<br/><br/>Now that you're finally up in orbit, we need you<br/>to start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've supplied you with most of what you'll need for<br/>this but you'll have to collect a few things from<br/>our heliocentric space station first.<br/><br/>Go to 'Space Dock 1' in the 'Cattus' system.");
				// The first story step has one variant per playable side, Catto and Doggo. These
				// differ only in the home system they name, and the later story steps are shared.
				text.Add("story0ADoggo", "We finally made it to space!<br/><br/>Now that you're finally up in orbit, we need you<br/>to start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've supplied you with most of what you'll need for<br/>this but you'll have to collect a few things from<br/>our heliocentric space station first.<br/><br/>Go to 'Space Dock 1' in the 'Doggus' system.");
				text.Add("story0B", "Right, now you're here, you'll need to pick up the<br/>following:<br/> 4x crayons (any colour)<br/> 3x ird bars<br/> 1x bundle of stiff fibres<br/> 1x juice<br/><br/>This is important stuff, so don't mess up.");
				text.Add("story1", "Excellent! You'll want to find a suitable place to<br/>build a mine and start our mining colony so have a<br/>hunt for somewhere you can mine something valuable.<br/>(Check the shops for what sells)<br/><br/>Remember to build in a system with sufficient solar<br/>energy unless you're planning to build an explosion<br/>chamber to power this thing.");
				text.Add("story2", "So we've got a mine above something valuable right?<br/><br/>Now, that mine is going to need workers to operate<br/>it & energy to run the mechanism.<br/><br/>Build a dwelling & a sunlight absorber nearby, but<br/>not too close - a road & energy conduit need to<br/>connect the 2 buildings to the mine.<br/><br/>Once you've built the dwelling, you'll need to beam<br/>down some workers into it from your cargo bay.<br/>To do this, position your ship above the dwelling<br/>then go to the cargo bay, select the workers<br/>and beam them down.");
				text.Add("story2N", "That mine's not going to produce very much just<br/>drilling into dirt.<br/><br/>You're going to want to build one over a valuable<br/>deposit.");
				text.Add("story3", "Great! Now the mine will begin pumping out raw<br/>resources into any adjacent yards, so build a yard<br/>right next to it.<br/><br/>You're going to want to get these resources<br/>processed, so you'll need to build a refinery in<br/>range of the yard but not adjacent to it or it'll<br/>clog up the mine's output.<br/><br/>Refineries produce pollution in oxorine atmospheres<br/>so be careful not to build too close to a dwelling.");
				text.Add("story4", "Same deal as before, this refinery needs workers<br/>from a dwelling & energy from a sunlight absorber or<br/>explosion chamber.<br/><br/>Remember, you'll need some yards adjacent to the<br/>refinery for it to feed into; the more yards you<br/>have, the more you can stockpile valuable resources.");
				text.Add("story5", "Excellent! Now we have a permanent off-world colony<br/>and can truly spread out into the stars.<br/><br/>Remember to come back & collect the contents of the<br/>yards from time to time; you'll need the chits if<br/>you're going to expand our operations further.");

				//Ship log messages
				text.Add("spaceStationDamage", "Property damage is strictly frowned upon by<br/>management!<br/><br/>Cease your operations or face a fine!");
				// pirateTransmission and the two pilot transmissions take a ship name as {0}.
				text.Add("pirateClue", "Yarr!<br/>If it be fortune yee be lookin' for, seek out a<br/>space station around dead star or wormhole in<br/>the outer rim.<br/><br/>Once yer onboard, ask for Captain T! ;)");
				text.Add("pirateTransmission", "Yarr!<br/>This be Cpt. Fiercename of the {0}!<br/>Back ye ship off or prepare to be boarded! >:(");
				text.Add("pilotTransmissionGuttelus", "This is the captain of the {0}.<br/>We've just had a run-in with a Guttelus: a huge worm<br/>-like creature that can swallow a ship whole<br/>Be careful!");
				text.Add("pilotTransmissionDrengelus", "This is the captain of the {0}.<br/>We've picked up the distinctive lifesigns of a<br/>Drengelus somewhere out there but we're having<br/>trouble locating it.");
				text.Add("static", "kzzt<br/>fppbrrst<br/>nnnnnuiop");
				text.Add("primeDirective", "These lifeforms were here first!<br/><br/>You have been fined ¢1000 for your actions and your<br/>colony's science rating has been severely reduced<br/>as a result.");

				//Native messages for starting doggos
				text.Add("lintorianWelcome", "Welcome to the Lintorian home system!<br/><br/>Please keep off the grass. (Also if you could trade<br/>with us, that would be grand.)");
				// The two Beeboop welcomes differ only in the side they greet. The rest of their
				// text is identical.
				text.Add("beeboopWelcomeCatto", "Good time unit Catto, welcome to the Beeboop home<br/>system<br/><br/>Head to Beep bop for uplink...<br/>1100001 1101100 1110011 1101111 0100000 1100100<br/>1101111 1101110 0100111 1110100 0100000 1110010<br/>1100101 1100001 1100100 0100000 1110100 1101000<br/>1101001 1110011");
				text.Add("beeboopWelcomeDoggo", "Good time unit Doggo, welcome to the Beeboop home<br/>system<br/><br/>Head to Beep bop for uplink...<br/>1100001 1101100 1110011 1101111 0100000 1100100<br/>1101111 1101110 0100111 1110100 0100000 1110010<br/>1100101 1100001 1100100 0100000 1110100 1101000<br/>1101001 1110011");
				text.Add("grogWelcome", "kzzt fnnnrb azztln<br/><br/>Go<br/>fppbrrst back<br/>nnnnnuiop");

				//Petroop
				text.Add("petroopUsage", "If you're planning to travel through interstellar<br/>space, your ship must be fueled with petroop.<br/><br/>Petroop can be purchased from petroop stations<br/>orbitting planets and moons or it can be converted<br/>from {0} in engineering.<br/><br/>If you run out of petroop and have no way to refuel<br/>you WILL become stranded so plan your journeys<br/>carefully.<br/><br/>Upgrade your petroop storage or bring extra fuel for<br/>conversion to avoid this problem.");

				//Fines
				text.Add("fineNotPaid", "Don't come back until you've got the rest of what<br/>you owe us");

				//Main story triggers
				text.Add("grogEnergySignature", "Energy signature match: EF370299<br/>'Energy funnel' detected - coordinates plotted");
				// Messages for the main story triggers, with line breaks marked by "<br/>" like
				// the other multi-line text.
				text.Add("grogEnergyFunnels", "It looks like the Grog are building energy funnels!<br/><br/>They must either intend to use them on eachother or<br/>point them at whoever gets in their way!<br/><br/>Treat this situation with care!");
				text.Add("grogEnergyFunnels2", "The Grog appear to be trying to charge their energy<br/>funnels from a black hole.<br/><br/>Such a power source would provide enough energy<br/>for unlimited destructive uses if they figure it out.<br/><br/>We must find a way to neutralise this situation or<br/>everyone in the cosmos will be at risk.");

				//Homeworld destruction subplots
				text.Add("cattusPrimeDestroyed", "You have destroyed our homeworld!<br/>How could you do this to our own kind, you monster");
				// Messages shown when a homeworld is destroyed, with one key per homeworld.
				text.Add("beeboopsDestroyed", "What did the poor Beeboops do to diserve this?");
				text.Add("lintoriansDestroyed", "What did the Lintorians ever do to you?");
				text.Add("grogADestroyed", "You have eliminted one half of the problem, but was<br/>it the correct half?");
				text.Add("grogBDestroyed", "You have destroyed one of the two Grog homeworlds,<br/>but was it the correct choice?");
				text.Add("rocksPattern", "There's a strange formation buried into the surface<br/>of these rocks.<br/>We've never detected anything like this before.<br/><br/>We can only speculate as to its origin and purpose.");
				text.Add("sanctuaryRevealed", "Energy readings in the middle of these rocks<br/>indicate a highly ordered structure made up of some<br/>sort of plasnon.<br/><br/>The cloud appears to be exerting a pull on our ship<br/>but inertial dampeners are able to counter the<br/>effects for the moment.");
				text.Add("planetCreated", "The planet seed has somehow created a new planet at<br/>the outer edge of this system.");
				text.Add("stationCreated", "The station kit has unpacked itself into a brand new<br/>space station at the outer edge of this system.");

				//Database
				database = new string[,] {{
					"            ▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄"
					, "            ▌Welcome to the Startron database▐"
					, "            ▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀"
					, "         We hope you find what you're looking for"
					, "Contents:                   ▲"
					, " 2 - Elements               10 - Production chains"
					, " 3 - Compounds              12 - System types"
					, " 4 - Industry               13 - Dangers"
					, " 5 - Infrastructure         14 - Addons"
					, " 6 - Power                  15 - Crew functions"
					, " 7 - Power requirements     16 - Farming"
					, " 8 - Life                   17 - Guide"
					, " 9 - Automation             19 - Superstructures"
					, "        Use ← and → to navigate through the pages"
				}, {
					"Elements"
					, ""
					, "Li [  |12] - Lithrogen      Ss [ 6| 8] - Susnic"
					, "Ca [11|12] - Calgygen       Le [ 1|10] - Letin"
					, "Po [ 8| 4] - Potanium       Ox [  |16] - Oxorine"
					, "Ra [ 2|12] - Ranium         Pl [  |13] - Plasnon"
					, "Ch [ 9| 4] - Chronc         Pu [  | 0] - Pollution"
					, "Co [ 3|13] - Cobron"
					, "Ir [ 4|13] - Ird"
					, "Np [ 5| 8] - Nipper"
					, "Sb [ 7| 7] - Subalt"
					, "Go [10| 3] - Gomium"
					, "Ni [16|15] - Nitygen"
					, "Si [ 5|15] - Silitz            Symbol [Hardness|Abundance]"
				}, {
					"Compounds"
					, ""
					, "Si²Ir [ 2|  ] - Silird"
					, "CaCo² [ 5|  ] - Calron"
					, ""
					, ""
					, ""
					, ""
					, ""
					, ""
					, ""
					, ""
					, ""
					, "                               Symbol [Hardness|Abundance]"
				}, {
					"Industry"
					, ""
					, "Raw minerals can be extracted with mines                 ¥"
					, "Raw liquids and gases can be extracted with extractors   ±"
					, ""
					, "Raw resources can be processed in refineries             A"
					, "Processed resources can be turned into products in"
					, " factories                                               n"
					, ""
					, "Resources and products will be deposited in yards for use"
					, " by other industry or stockpiled until collection        ▒"
					, ""
					, "Collecting a resource from a yard will collect all"
					, " resources of that type from adjoining yards             ▲"
				}, {
					"Infrastructure"
					, ""
					, "All facilities require power to operate"
					, " ≡     ¥ ± A n ♦ ∩ ß 8 ◘ ì ⌂     Ω"
					, " └─────┴─┴─┴─┴─┴─┴─┴─┴─┴─┴─┴─────┘"
					, ""
					, "Certain structures need to be connected to occupied"
					, "dwellings with road to operate"
					, " ⌂     ¥ ± A n ∩ ß 8"
					, " ╚═════╩═╩═╩═╩═╩═╩═╝"
					, ""
					, ""
					, "Walls, dwellings, gardens and yards do not require"
					, " connections to any supplies"
				}, {
					"Power"
					, ""
					, "Power is produced by sunlight absorbers and explosion"
					, " chambers                                                Z"
					, "Power is transmitted along conduits                      │"
					, ""
					, "Sunlight absorbers require sunlight and must not be"
					, " adjacent to trees or pollution                          ≡"
					, ""
					, "Explosion chambers require adjacent lithrogen for cooling"
					, " (either directly from source, or via yards)             Ω"
					, ""
					, ""
					, ""
				}, {
					"Power requirements"
					, ""
					, "The following structures require power from a conduit"
					, " • Mine                                                  ¥"
					, " • Extractor                                             ±"
					, " • Refinery                                              A"
					, " • Factory                                               n"
					, " • Incinerator                                           ◘"
					, " • Resonating crystal                                    ♦"
					, " • Biosphere                                             ∩"
					, " • Hotel                                                 ß"
					, " • Picker                                                ì"
					, " • Lab*                                                  8"
					, " • Nursery                                               ⌂"
				}, {
					"Life"
					, ""
					, "The cosmos is full of life so have fun with that ☺"
					, "The following structures require access to an occupied"
					, " dwelling via a road"
					, " • Mine                                                  ¥"
					, " • Extractor                                             ±"
					, " • Refinery                                              A"
					, " • Factory                                               n"
					, " • Biosphere                                             ∩"
					, " • Hotel                                                 ß"
					, " • Lab*                                                  8"
					, "* Labs also require a supply of subalt bars to function"
					, ""
				}, {
					"Automation"
					, ""
					, "Resources will be deposited into any yard adjacent to an"
					, " industry                                                ▒"
					, ""
					, "Resources will be collected for use by an industry from"
					, " yards at a distance of up to 2 tiles away               ▒"
					, ""
					, "Resources can be cherry-picked from yards with pickers"
					, "Resources in range of the picker will be placed into a"
					, " yard directly adjacent to the picker                    ì"
					, ""
					, ""
					, ""
				}, {
					"Production chains                                    [1/2]"
					, ""
					, "    Ox → ± → Oxorine canister"
					, "    Pl → ± → Planson canister"
					, "    Li → ± → Lithrogen canister → n → Juice"
					, "    Ni → ± → Nitygen canister --→ n → Fuel"
					, "¥ → Ca → A → Condensed calcygen → n → Fluff"
					, "¥ → Po → A → Potanium lattice --→ n → Hard plating"
					, "¥ → Ra → A → Powdered ranium ---→ n → Enriched ranium"
					, "¥ → Ch → A → Chronc bar --------→ n → Support"
					, "¥ → Co → A → Refined cobron ----→ n → Crayons"
					, "¥ → Ir → A → Ird bar -----------→ n → Plating"
					, "¥ → Np → A → Nipper bar --------→ n → Conductor"
					, "¥ → Sb → A → Subalt bar --------→ n → Sunlight cup"
				}, {
					"Production chains                                    [2/2]"
					, ""
					, "¥ → Go → A → Gomium bar --------→ n → Valuables"
					, "¥ → Si → A → Silitz pellets ----→ n → Glass"
					, "¥ → Ss → A → Refined susnic ----→ n → Poison"
					, "¥ → Le → A → Letin bar ---------→ n → Soft plating"
					, "Si Ir -→ A → Silird ------------→ n → Stiff fibres"
					, "Ca Co -→ A → Calron ------------→ n → Hard plating"
					, "CaCo² Crayons Oracot → ⌂ → Worker"
					, ""
					, ""
					, ""
					, ""
					, ""
				}, {
					"Systems types"
					, ""
					, "☼ - Red giant                       Φ - Pulsar"
					, "    Blue giant                          Magnetar"
					, "    Red main sequence                   Neutron star"
					, "    Blue main sequence"
					, "    Yellow main sequence            • - Black hole"
					, "    White dwarf                         Black dwarf"
					, "    Red dwarf"
					, "    Brown dwarf                     Θ - Worm hole"
					, ""
					, "∞ - Binary system"
					, ""
					, "§ - Nebula"
				}, {
					"Dangers"
					, ""
					, "Watch out for pirates! - They might steal your crayons!"
					, ""
					, "On a serious note, there is the chance that a planet or"
					, "moon turns out to be inhabited by Tytopops which will eat"
					, "through various types of infrastructure. The only solution"
					, "to this problem is to simply wall off your facilities from"
					, "their hives if encountered."
					, ""
					, "Destroying the home of an alien worker, however"
					, "different from us, is strongly condemned by all governing"
					, "bodies."
					, ""
				}, {
					"Addons"
					, ""
					, "Exterior manipulator - Allows for collection of flotsam"
					, " and jetsam"
					, "Integrity field emitter - Allows for traversal through"
					, " wormholes"
					, "Pink thruster trails - Emit beautiful pink trails"
					, "Mint thruster trails - Emit minty fresh trails"
					, "Cyan thruster trails - Emit vibrant cyan trails"
					, "Zoom drive - Allows faster traversal between systems"
					, "Radiation compensator - Enhances communication signals"
					, "Fuel pump - Doubles the rate of fuel-petroop conversion"
					, "Zipp engine - Allows faster traversal between entities"
					, "* Addons must be fitted at a ship factory"
				}, {
					"Crew functions"
					, ""
					, "Different crew roles can perform various tasks:"
					, " • Commanders can pilot ships around the cosmos, within"
					, "    systems and on entities"
					, " • Lieutenant Commanders can pilot ships within systems,"
					, "    on entities and they can perform all bridge"
					, "    operations"
					, " • Lieutenants can only pilot ships on entities and"
					, "    perform limited bridge operations"
					, " • Crewmen and Ensigns can only perform basic bridge"
					, "    operations"
					, " • Engineers can facilitate construction and upgrade"
					, "    operations inside and outside ships"
				}, {
					"Farming"
					, ""
					, "Oracot and puff plants can be farmed using pickers       ì"
					, "Unset pickers will automatically harvest plants in range"
					, " into yards"
					, ""
					, "Plants require adjacent lithrogen to grow"
					, "Plants will die if poisoned or polluted"
					, ""
					, "Tytopops can be harvested with extractors                ±"
					, ""
					, ""
					, ""
					, ""
				}, {
					"Guide                                                [1/2]"
					, ""
					, "Your space faring civilisation should have provided you"
					, "with enough materials and funds to start up a basic"
					, "mining colony. You'll want to build this on a mineral you"
					, "can sell to a nearby space station."
					, ""
					, "If you run out of chits you may need to use the mining"
					, "laser on your ship to harvest minerals that you can sell"
					, "for more funds."
					, ""
					, "Your mining colony will allow you to more easily extract"
					, "a useful mineral that can be sold for a high price."
					, ""
				}, {
					"Guide                                                [2/2]"
					, ""
					, "Once you have enough chits you should upgrade your colony"
					, "with more infrastructure to support a refinery."
					, "This will allow you to sell a processed material for more"
					, "chits than the raw resource."
					, ""
					, "From this point you're free to expand or construct more"
					, "colonies in different places with different purposes or"
					, "embark on assignments from your homeworld."
					, ""
					, ""
					, ""
					, ""
				},{
					"Superstructure descriptions                          [1/6]"
					, "Classified under CAT05 power restriction act"
					, ""
					, "████████ ███████████ █ ████████ ██████ ██ ███████"
					, ""
					, "███████████ █ █████ █ ████████ █████████"
					, ""
					, "Ship factory - perform modifications on ships"
					, ""
					, "█████ ██████ █ ████████ ███████ █ ████████ ███████"
					, "               ██████████ ██████"
					, ""
					, "██████ ██████ █ █████ ██████████ ███ █████ ████████"
					, "                █████████"
				}, {
					"Superstructures                                      [2/6]"
					, "██████████ █████ █████ █████ ███████████ ███"
					, ""
					, "█ █████ ██ ████ █████ █ █████ ██ ████ ████"
					, " ███ █████████ ███████ ██ █████ ██ █████ ████"
					, " ████████ ████████ ███████ ██ █████ ██ █████ ████"
					, " ██████ ██ ████ ████ ██████ █████"
					, ""
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, ""
				}, {
					"Superstructures                                      [3/6]"
					, "██████████ █████ █████ █████ ███████████ ███"
					, ""
					, "█ ██████████ ███████ █ ████ ██ █████ ████ █ ███████ ██████"
					, " ███████ ████ ██████ █████"
					, ""
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, ""
					, "█████ ███████ ██████ ██ █████████████ ██████"
					, ""
				}, {
					"Ship factory                                         [4/6]"
					, "De-classified under CAT06 power restriction act"
					, ""
					, "4 walls surrounding a yard"
					, " 4 factories in corners"
					, ""
					, "n█n"
					, "█▒█"
					, "n█n"
					, ""
					, ""
					, ""
					, ""
					, ""
				}, {
					"Superstructures                                      [5/6]"
					, "██████████ █████ █████ █████ ███████████ ███"
					, ""
					, "█ ████████ █████████ ██ ████ ████ █████████ ████ ███████"
					, " █ ██████████ ██ █████ ████ ██████ ████ █████████ ██████"
					, " ████ █████"
					, ""
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, ""
					, ""
				}, {
					"Superstructures                                      [6/6]"
					, "██████████ █████ █████ █████ ███████████ ███"
					, ""
					, "██████ ██ ████████ █████████ ███████████ ██████ ██ ███████"
					, " ███████████ █████████ ███████       ██"
					, ""
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, "█████"
					, ""
					, "███████████ ███ ████████ ████████ ███████ ████████ ████"
					, " █████ ████ ██████ ██ ███████ ██████"
				}
				};

				//Pirate Database
				pirateDatabase = new string[,] {{
					"            ▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄"
					, "    ▀       ▌Welcome to the Startr yarrrrr"
					, "            ▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀       ▀▀"
					, "We took▀over their database ;D"
					, ""
					, ""
					, "Find w  hat ye be lookin for"
					, "              or ask for Cpt. T"
					, "                                                        l"
					, ""
					, "             ddddddddd"
					, "                            - Yours,▄the pirates _"
					, "     aa"
					, "        Use ← and → to go lefty or righty   ▀.."
				},{
					"Superstructure descriptions"
					, "Classified under CAT05 power restriction act"
					, ""
					, "Particle accelerator - reliable source of ███████"
					, ""
					, "Terraformer - █████ a planet's ecosystem"
					, ""
					, "Ship factory - perform modifications on ships"
					, ""
					, "Verse portal - Unproven concept - possible ███████"
					, "               tunnelling device"
					, ""
					, "Energy funnel - █████ absorbtion and █████ ████████"
					, "                expulsion"
				}, {
					"███ticle accelerator                              PA404218"
					, "Classified under CAT05 power restriction act"
					, ""
					, "5 walls on west side, 5 walls on east side"
					, " gas extractor flanked by walls on north side"
					, " resonant injector flanked by walls on south side"
					, " centre4 of ring must remain empty"
					, ""
					, "██±██"
					, "█   █"
					, "█   █"
					, "█   █"
					, "██♦██"
					, ""
				}, {
					"Terraformer                                       TF231760"
					, "Classified under CAT05 power restriction act"
					, ""
					, "4 bios████es outside a ring of yards with a central garden"
					, " corners must remain empty"
					, ""
					, "  n  "
					, " ▒▒▒ "
					, "n▒╪▒n"
					, " ▒▒▒                       ███"
					, "  n  "
					, ""
					, "NOTE: Limited effect on non-planetary bodies"
					, ""
				}, {
					"Ship factory                                      SF116240"
					, "De-classified under CAT06 power restriction act"
					, ""
					, "4 walls surrounding a yard"
					, " 4 factories in corners"
					, ""
					, "n█n"
					, "█▒█"
					, "n█n"
					, ""
					, ""
					, ""
					, ""
					, ""
				}, {
					"Verse port█l                                      VP299046"
					, "Classified under CAT05 power restriction act"
					, ""
					, "4 resonant injectors on each side connected with conduit"
					, " 1 laboratory in south east corner with remaining centre"
					, " left empty"
					, ""
					, "┌─♦─┐"
					, "│   │"
					, "♦   ♦"
					, "│  8┤"
					, "└─♦┴┘"
					, ""
					, ""
				}, {
					"Energy funnel                                     EF3702█9"
					, "Classified under CAT05 power restriction act"
					, ""
					, "Square of sunlight absorbers surrounding square of conduit"
					, " surrounding explosion chamber       ██"
					, ""
					, "≡≡≡≡≡"
					, "≡┼┼┼≡"
					, "≡┼Ω┼≡"
					, "≡┼┼┼≡"
					, "≡≡≡≡≡"
					, ""
					, "CORE███ION: One resonant injector must███ inserted into"
					, " north east cor█er of conduit square"
				}
				};
			}
			catch (ArgumentException)
			{
				// The catch handles the ArgumentException that a repeated key raises from Add. It
				// records a warning through ProgramUtil.SetWarning instead of letting the
				// exception escape, so the language object is still constructed, with whatever
				// entries came before the repeat.
				ProgramUtil.SetWarning("Duplicate key in default language file");
			}

			// This runs outside the try, so it executes whether or not the tables filled
			// completely.
			incomingTransmissionBlank = "";
			// Appends one space per character of the text returned by GetText for
			// "incomingTransmission". If GetText returns the entry added above, "Incoming
			// transmission" has 21 characters, so the result is 21 spaces. GetText is called again
			// on every loop check.
			for (int i = 0; i < GetText("incomingTransmission").Length; i++)
			{
				// Each += builds a new string one character longer than the last.
				incomingTransmissionBlank += " ";
			}
		}
	}
}
