/*
 * Loads the game's assets into static fields through one call to Load: scenes, images, textures
 * indexed by id, building image entries, item icons, digit images, intro fades and slides, and
 * cutscenes. Load reads each raw asset through ReadUtil first. It then builds the composite
 * objects (textures, Constant.BUILDING_IMAGES entries, slides and cutscenes) from fields it has
 * already filled, so its steps must keep their order. Until Load runs, every field here is null.
 * Load also reads ProgramState.language, midScreenX and screenHeight, so those must be ready
 * before it is called.
 */
namespace Game
{
	/// <summary>
	/// Has only static members, so it acts as one shared store; within this class only Load assigns
	/// the fields, and other code reads them directly or by numeric index.
	/// </summary>
	class Resource
	{
		/// <summary>
		/// Each scene is the string array that ReadUtil.LoadScene returns for one path under
		/// scene/.
		/// </summary>
		public static string[] bridgeScene;
		public static string[] shipScene;
		public static string[] quartersScene;
		public static string[] arcadeScene;
		public static string[] tableScene;
		/// <summary>
		/// Intro fade timings; the numbers line up with the slide lengths in introSlides, so a
		/// length changed in one array needs the matching change in the other.
		/// </summary>
		public static Fade[] introFades;
		/// <summary>
		/// The slide text is fetched from ProgramState.language when Load builds this array, so
		/// switching language afterwards leaves these strings as they were unless Load runs again.
		/// </summary>
		public static Slide[] introSlides;
		/// <summary>
		/// By position, 0 and 1 are the two intro sequences and 2 is the funnel sequence, as built
		/// at the end of Load.
		/// </summary>
		public static Cutscene[] cutscenes;
		/// <summary>
		/// emptyShelves and safeShipWall2 are kept outside wallTextures; slots 40 to 42 and slot 34
		/// are created from them with new Texture, so those slots hold distinct Texture objects
		/// rather than these same references.
		/// </summary>
		public static Texture emptyShelves;
		public static Texture emptyShipWall2;
		public static Texture safeShipWall2;
		/// <summary>
		/// Arrays indexed by texture id: wallTextures has 71 slots (0 to 70), floorTextures 16 and
		/// ceilingTextures 9, and slot 0 of each holds the texture/debug image.
		/// </summary>
		public static Texture[] wallTextures;
		public static Texture[] floorTextures;
		public static Texture[] ceilingTextures;
		/// <summary>
		/// Every image field is a two-dimensional short grid from ReadUtil.LoadImage, the same
		/// element type Load fills with Colour.TRANSPARENT to make wall slot 70.
		/// </summary>
		public static short[,] title;
		public static short[,] transitionDoorTop;
		public static short[,] transitionDoorBottom;
		public static short[,] introBlank;
		public static short[,] introLeftWall;
		public static short[,] introRightWall;
		public static short[,] introScreen;
		public static short[,] introConsole;
		public static short[,] introChair;
		public static short[,] introTower;
		public static short[,] introTowerTop;
		public static short[,] introGround;
		public static short[,] introShipBig;
		public static short[,] introCloud;
		public static short[,] introLeftBridge;
		public static short[,] introRightBridge;
		public static short[,] introBridge;
		public static short[,] introBridgeConsole;
		public static short[,] introBridgeConsoleLeft;
		public static short[,] introBridgeConsoleRight;
		public static short[,] introCattoLeft;
		public static short[,] introCattoRight;
		public static short[,] introStars;
		public static short[,] introPlanet;
		public static short[,] introShipSmall;
		public static short[,] cutsceneShip;
		public static short[,] cutsceneShipExplode1;
		public static short[,] cutsceneShipExplode2;
		public static short[,] cutsceneShipExplode3;
		public static short[,] cutsceneDebris;
		public static short[,] cutsceneEyes;
		public static short[,] cutsceneJournies1;
		public static short[,] cutsceneJournies2;
		public static short[,] cutsceneJournies3;
		public static short[,] cutsceneAchievements1;
		public static short[,] cutsceneAchievements2;
		public static short[,] cutsceneAchievements3;
		public static short[,] cutsceneCatto;
		public static short[,] cutsceneDoggo;
		public static short[,] cutsceneRotingula1;
		public static short[,] cutsceneRotingula2;
		public static short[,] cutsceneRotingula3;
		public static short[,] cutsceneSeed1;
		public static short[,] cutsceneSeed2;
		public static short[,] cutsceneSeed3;
		public static short[,] cutsceneWink;
		public static short[,] cutsceneFunnel1;
		public static short[,] cutsceneFunnel2;
		public static short[,] cutsceneFunnel3;
		public static short[,] biosphere;
		public static short[,] conduit;
		public static short[,] crystal;
		public static short[,] dwelling;
		public static short[,] explosionChamber;
		public static short[,] extractor;
		public static short[,] factory;
		public static short[,] garden;
		public static short[,] hotel;
		public static short[,] lab;
		public static short[,] mine;
		public static short[,] refinery;
		public static short[,] road;
		public static short[,] sunlightAbsorber;
		public static short[,] wall;
		public static short[,] yard;
		public static short[,] incinerator;
		public static short[,] picker;
		public static short[,] nursery;
		public static short[,] cobweb;
		public static short[,] planetSkybox;
		public static short[,] tv;
		public static short[,] mazeBase;
		public static short[,] enGb;
		public static short[,] enUs;
		/// <summary>
		/// Item icons indexed by item id, with 255 slots covering ids 0 to 254; any id not assigned
		/// in Load, including 0, holds null.
		/// </summary>
		public static short[][,] items;
		/// <summary>
		/// numbers[d] is the image for digit d, for d from 0 to 9.
		/// </summary>
		public static short[][,] numbers;

		/// <summary>
		/// Runs in a fixed order: raw scenes and images first, then textures and lookup entries
		/// built from them, then intro and cutscene objects that take already loaded images as
		/// constructor arguments. Moving a composite step above the loads it uses would pass null
		/// images into it. Running Load a second time replaces every field and calls Add on
		/// Constant.BUILDING_IMAGES with the same keys again.
		/// </summary>
		public static void Load()
		{
			// The path is passed without a file extension, so ReadUtil decides how each name maps
			// to a file.
			bridgeScene = ReadUtil.LoadScene("scene/bridge");
			shipScene = ReadUtil.LoadScene("scene/ship");
			quartersScene = ReadUtil.LoadScene("scene/quarters");
			arcadeScene = ReadUtil.LoadScene("scene/arcade");
			tableScene = ReadUtil.LoadScene("scene/table");

			title = ReadUtil.LoadImage("title");
			transitionDoorTop = ReadUtil.LoadImage("transitionDoorTop");
			transitionDoorBottom = ReadUtil.LoadImage("transitionDoorBottom");

			// cutscene
			cutsceneShip = ReadUtil.LoadImage("cutscene/ship");
			cutsceneShipExplode1 = ReadUtil.LoadImage("cutscene/shipExplode1");
			cutsceneShipExplode2 = ReadUtil.LoadImage("cutscene/shipExplode2");
			cutsceneShipExplode3 = ReadUtil.LoadImage("cutscene/shipExplode3");
			cutsceneDebris = ReadUtil.LoadImage("cutscene/debris");
			cutsceneEyes = ReadUtil.LoadImage("cutscene/eyes");
			// The journies, achievements, rotingula, seed and funnel images come in numbered sets
			// of three, and each set is passed together to a single CutsceneSlide below.
			cutsceneJournies1 = ReadUtil.LoadImage("cutscene/journies1");
			cutsceneJournies2 = ReadUtil.LoadImage("cutscene/journies2");
			cutsceneJournies3 = ReadUtil.LoadImage("cutscene/journies3");
			cutsceneAchievements1 = ReadUtil.LoadImage("cutscene/achievements1");
			cutsceneAchievements2 = ReadUtil.LoadImage("cutscene/achievements2");
			cutsceneAchievements3 = ReadUtil.LoadImage("cutscene/achievements3");
			// catto and doggo form the one two-image pair, used together in a single CutsceneSlide
			// whose leading number is 3.
			cutsceneCatto = ReadUtil.LoadImage("cutscene/catto");
			cutsceneDoggo = ReadUtil.LoadImage("cutscene/doggo");
			cutsceneRotingula1 = ReadUtil.LoadImage("cutscene/rotingula1");
			cutsceneRotingula2 = ReadUtil.LoadImage("cutscene/rotingula2");
			cutsceneRotingula3 = ReadUtil.LoadImage("cutscene/rotingula3");
			cutsceneSeed1 = ReadUtil.LoadImage("cutscene/seed1");
			cutsceneSeed2 = ReadUtil.LoadImage("cutscene/seed2");
			cutsceneSeed3 = ReadUtil.LoadImage("cutscene/seed3");
			cutsceneWink = ReadUtil.LoadImage("cutscene/wink");
			cutsceneFunnel1 = ReadUtil.LoadImage("cutscene/funnel1");
			cutsceneFunnel2 = ReadUtil.LoadImage("cutscene/funnel2");
			cutsceneFunnel3 = ReadUtil.LoadImage("cutscene/funnel3");

			// structure
			biosphere = ReadUtil.LoadImage("structure/biosphere");
			// Each structure image is loaded into its own field here and later stored in
			// Constant.BUILDING_IMAGES under a number code.
			conduit = ReadUtil.LoadImage("structure/conduit");
			crystal = ReadUtil.LoadImage("structure/crystal");
			dwelling = ReadUtil.LoadImage("structure/dwelling");
			explosionChamber = ReadUtil.LoadImage("structure/explosionChamber");
			extractor = ReadUtil.LoadImage("structure/extractor");
			factory = ReadUtil.LoadImage("structure/factory");
			garden = ReadUtil.LoadImage("structure/garden");
			hotel = ReadUtil.LoadImage("structure/hotel");
			lab = ReadUtil.LoadImage("structure/lab");
			mine = ReadUtil.LoadImage("structure/mine");
			refinery = ReadUtil.LoadImage("structure/refinery");
			road = ReadUtil.LoadImage("structure/road");
			sunlightAbsorber = ReadUtil.LoadImage("structure/sunlightAbsorber");
			wall = ReadUtil.LoadImage("structure/wall");
			yard = ReadUtil.LoadImage("structure/yard");
			incinerator = ReadUtil.LoadImage("structure/incinerator");
			picker = ReadUtil.LoadImage("structure/picker");
			nursery = ReadUtil.LoadImage("structure/nursery");

			// misc
			cobweb = ReadUtil.LoadImage("misc/cobweb");
			// The field name differs from the file name (misc/planet), so search by path when
			// tracing this asset.
			planetSkybox = ReadUtil.LoadImage("misc/planet");
			tv = ReadUtil.LoadImage("misc/tv");
			mazeBase = ReadUtil.LoadImage("misc/mazeBase");
			// The flag images come from flags/ rather than misc/ and each variant has its own
			// field.
			enGb = ReadUtil.LoadImage("flags/en-gb");
			enUs = ReadUtil.LoadImage("flags/en-us");

			// textures
			wallTextures = new Texture[71];
			// These sizes fix the highest usable id, which is 70 for walls, 15 for floors and 8
			// for ceilings; assigning past these bounds throws IndexOutOfRangeException.
			floorTextures = new Texture[16];
			ceilingTextures = new Texture[9];

			// Slot 0 of all three arrays loads texture/debug separately, giving three independent
			// Texture objects from the same file.
			wallTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"), 32, 32);
			short[,] transparent = new short[32, 32];
			// A new short array starts with every cell at zero, so this loop writes
			// Colour.TRANSPARENT into each of the 32 × 32 = 1024 cells; slot 70, the last index of
			// the 71-slot array, is built with no file at all.
			for (int x = 0; x < 32; x++) for (int y = 0; y < 32; y++) transparent[x, y] = Colour.TRANSPARENT;
			wallTextures[70] = new Texture(transparent, 32, 32);

			// Assignment order does not follow slot order (1, 5, 3, 2, 6, 4 and so on); only the
			// index matters, and the station textures fill slots 1 to 15 plus 69.
			wallTextures[1] = new Texture(ReadUtil.LoadImage("texture/wall/stationWall"), 32, 32);
			wallTextures[5] = new Texture(ReadUtil.LoadImage("texture/wall/stationDoorClosed"), 32, 32);
			wallTextures[3] = new Texture(ReadUtil.LoadImage("texture/wall/stationWindow"), 32, 32);
			wallTextures[2] = new Texture(ReadUtil.LoadImage("texture/wall/stationWall2"), 32, 32);
			wallTextures[6] = new Texture(ReadUtil.LoadImage("texture/wall/stationDoorOpen"), 32, 32);
			wallTextures[4] = new Texture(ReadUtil.LoadImage("texture/wall/stationBankA"), 32, 32);
			// An animated texture gets its second frame from a separate image, set on the same
			// object right after construction by assigning animated and secondFrame.
			wallTextures[4].animated = true;
			wallTextures[4].secondFrame = ReadUtil.LoadImage("texture/wall/stationBankB");
			wallTextures[7] = new Texture(ReadUtil.LoadImage("texture/wall/stationScratchedWindow"), 32, 32);
			wallTextures[8] = new Texture(ReadUtil.LoadImage("texture/wall/stationScratchedClosedDoor"), 32, 32);
			wallTextures[9] = new Texture(ReadUtil.LoadImage("texture/wall/stationBar"), 32, 32);
			wallTextures[10] = new Texture(ReadUtil.LoadImage("texture/wall/stationStool"), 32, 32);
			wallTextures[11] = new Texture(ReadUtil.LoadImage("texture/wall/stationArcadeA"), 32, 32);
			wallTextures[11].animated = true;
			wallTextures[11].secondFrame = ReadUtil.LoadImage("texture/wall/stationArcadeB");
			wallTextures[12] = new Texture(ReadUtil.LoadImage("texture/wall/stationDeskAndChairA"), 32, 32);
			// Slots 12 and 16 load a second frame while animated is false; the flag and the frame
			// are set separately from each other.
			wallTextures[12].animated = false;
			wallTextures[12].secondFrame = ReadUtil.LoadImage("texture/wall/stationDeskAndChairB");
			wallTextures[13] = new Texture(ReadUtil.LoadImage("texture/wall/stationPartsDoorA"), 32, 32);
			wallTextures[13].animated = true;
			wallTextures[13].secondFrame = ReadUtil.LoadImage("texture/wall/stationPartsDoorB");
			wallTextures[14] = new Texture(ReadUtil.LoadImage("texture/wall/stationBarDoor"), 32, 32);
			wallTextures[15] = new Texture(ReadUtil.LoadImage("texture/wall/stationPirateDoor"), 32, 32);
			wallTextures[69] = new Texture(ReadUtil.LoadImage("texture/wall/stationTv"), 32, 32);

			// Ship textures fill slots 16 to 48 without a gap, including the cargo textures at the
			// end of that run.
			wallTextures[16] = new Texture(ReadUtil.LoadImage("texture/wall/shipWallA"), 32, 32);
			wallTextures[16].animated = false;
			wallTextures[16].secondFrame = ReadUtil.LoadImage("texture/wall/shipWallB");
			wallTextures[17] = new Texture(ReadUtil.LoadImage("texture/wall/shipDecor"), 32, 32);
			wallTextures[18] = new Texture(ReadUtil.LoadImage("texture/wall/shipWindow"), 32, 32);
			wallTextures[19] = new Texture(ReadUtil.LoadImage("texture/wall/shipDoorOpen"), 32, 32);
			wallTextures[20] = new Texture(ReadUtil.LoadImage("texture/wall/shipDoorClosed"), 32, 32);
			wallTextures[21] = new Texture(ReadUtil.LoadImage("texture/wall/shipHold"), 32, 32);
			wallTextures[22] = new Texture(ReadUtil.LoadImage("texture/wall/shipCoreA"), 32, 32);
			wallTextures[22].animated = true;
			wallTextures[22].secondFrame = ReadUtil.LoadImage("texture/wall/shipCoreB");
			wallTextures[23] = new Texture(ReadUtil.LoadImage("texture/wall/shipKiosk"), 32, 32);
			wallTextures[24] = new Texture(ReadUtil.LoadImage("texture/wall/shipChair"), 32, 32);
			wallTextures[25] = new Texture(ReadUtil.LoadImage("texture/wall/shipRailing"), 32, 32);
			wallTextures[26] = new Texture(ReadUtil.LoadImage("texture/wall/shipDopefish"), 32, 32);
			wallTextures[27] = new Texture(ReadUtil.LoadImage("texture/wall/shipExterior"), 32, 32);
			wallTextures[28] = new Texture(ReadUtil.LoadImage("texture/wall/shipSink"), 32, 32);
			wallTextures[29] = new Texture(ReadUtil.LoadImage("texture/wall/shipJohn"), 32, 32);
			wallTextures[30] = new Texture(ReadUtil.LoadImage("texture/wall/shipLeftView"), 32, 32);
			wallTextures[31] = new Texture(ReadUtil.LoadImage("texture/wall/shipCentreViewA"), 32, 32);
			wallTextures[31].animated = true;
			wallTextures[31].secondFrame = ReadUtil.LoadImage("texture/wall/shipCentreViewB");
			wallTextures[32] = new Texture(ReadUtil.LoadImage("texture/wall/shipRightView"), 32, 32);
			wallTextures[33] = new Texture(ReadUtil.LoadImage("texture/wall/shipDesk"), 32, 32);
			// emptyShipWall2 (shipWall2E) and safeShipWall2 (shipWall2A with shipWall2B as its
			// second frame) are kept as fields; slot 34 is the only slot built from either.
			emptyShipWall2 = new Texture(ReadUtil.LoadImage("texture/wall/shipWall2E"), 32, 32);
			safeShipWall2 = new Texture(ReadUtil.LoadImage("texture/wall/shipWall2A"), 32, 32);
			safeShipWall2.animated = true;
			safeShipWall2.secondFrame = ReadUtil.LoadImage("texture/wall/shipWall2B");
			// Slot 34 is created with new Texture(safeShipWall2). It then gets animated = true and
			// a shipWall2B frame loaded a second time, so its flag and frame are set here whatever
			// that constructor carries across.
			wallTextures[34] = new Texture(safeShipWall2);
			wallTextures[34].animated = true;
			wallTextures[34].secondFrame = ReadUtil.LoadImage("texture/wall/shipWall2B");
			wallTextures[35] = new Texture(ReadUtil.LoadImage("texture/wall/shipBed"), 32, 32);
			wallTextures[36] = new Texture(ReadUtil.LoadImage("texture/wall/shipMachine"), 32, 32);
			wallTextures[37] = new Texture(ReadUtil.LoadImage("texture/wall/shipMachine2A"), 32, 32);
			wallTextures[37].animated = true;
			wallTextures[37].secondFrame = ReadUtil.LoadImage("texture/wall/shipMachine2B");
			wallTextures[38] = new Texture(ReadUtil.LoadImage("texture/wall/shipConsole"), 32, 32);
			wallTextures[39] = new Texture(ReadUtil.LoadImage("texture/wall/shipCargoReadoutA"), 32, 32);
			wallTextures[39].animated = true;
			wallTextures[39].secondFrame = ReadUtil.LoadImage("texture/wall/shipCargoReadoutB");
			// Slots 40, 41 and 42 are three separate Texture objects built from emptyShelves, so
			// assigning a field on one of them does not touch the other two or emptyShelves
			// itself.
			emptyShelves = new Texture(ReadUtil.LoadImage("texture/wall/shipShelves"), 32, 32);
			wallTextures[40] = new Texture(emptyShelves);
			wallTextures[41] = new Texture(emptyShelves);
			wallTextures[42] = new Texture(emptyShelves);
			// The cargo textures take slots 43 to 48, right after the three shelf slots.
			wallTextures[43] = new Texture(ReadUtil.LoadImage("texture/wall/cargoRaw"), 32, 32);
			wallTextures[44] = new Texture(ReadUtil.LoadImage("texture/wall/cargoProcessed"), 32, 32);
			wallTextures[45] = new Texture(ReadUtil.LoadImage("texture/wall/cargoNon"), 32, 32);
			wallTextures[46] = new Texture(ReadUtil.LoadImage("texture/wall/cargoValuable"), 32, 32);
			wallTextures[47] = new Texture(ReadUtil.LoadImage("texture/wall/cargoAddon"), 32, 32);
			wallTextures[48] = new Texture(ReadUtil.LoadImage("texture/wall/cargoCrazy"), 32, 32);

			// The maze walls run from 49 to 57. The slots from 58 upward load images from
			// texture/entity/ rather than texture/wall/, yet they sit in the same wallTextures
			// array.
			wallTextures[49] = new Texture(ReadUtil.LoadImage("texture/wall/mazeWall"), 32, 32);
			wallTextures[50] = new Texture(ReadUtil.LoadImage("texture/wall/mazeGoal"), 32, 32);
			wallTextures[51] = new Texture(ReadUtil.LoadImage("texture/wall/mazeMap"), 32, 32);
			wallTextures[52] = new Texture(ReadUtil.LoadImage("texture/wall/mazeDoorClosed"), 32, 32);
			wallTextures[53] = new Texture(ReadUtil.LoadImage("texture/wall/mazeDoorOpen"), 32, 32);
			wallTextures[54] = new Texture(ReadUtil.LoadImage("texture/wall/mazeJefferiesTube"), 32, 32);
			wallTextures[55] = new Texture(ReadUtil.LoadImage("texture/wall/mazeCoreSurround"), 32, 32);
			wallTextures[56] = new Texture(ReadUtil.LoadImage("texture/wall/mazeCoreInteriorA"), 32, 32);
			wallTextures[56].animated = true;
			wallTextures[56].secondFrame = ReadUtil.LoadImage("texture/wall/mazeCoreInteriorB");
			wallTextures[57] = new Texture(ReadUtil.LoadImage("texture/wall/mazeWindow"), 32, 32);
			wallTextures[58] = new Texture(ReadUtil.LoadImage("texture/entity/mazePoints"), 32, 32);
			wallTextures[59] = new Texture(ReadUtil.LoadImage("texture/entity/mazeBaddy"), 32, 32);
			wallTextures[59].animated = true;
			wallTextures[59].secondFrame = ReadUtil.LoadImage("texture/entity/mazeBaddy2");
			wallTextures[61] = new Texture(ReadUtil.LoadImage("texture/entity/mazeKey"), 32, 32);
			wallTextures[62] = new Texture(ReadUtil.LoadImage("texture/entity/catto"), 32, 32);
			wallTextures[63] = new Texture(ReadUtil.LoadImage("texture/entity/beeboop"), 32, 32);
			wallTextures[64] = new Texture(ReadUtil.LoadImage("texture/entity/vectron"), 32, 32);
			wallTextures[65] = new Texture(ReadUtil.LoadImage("texture/entity/lintorian"), 32, 32);
			wallTextures[66] = new Texture(ReadUtil.LoadImage("texture/entity/grogA"), 32, 32);
			wallTextures[67] = new Texture(ReadUtil.LoadImage("texture/entity/grogB"), 32, 32);
			wallTextures[68] = new Texture(ReadUtil.LoadImage("texture/entity/doggo"), 32, 32);

			// Floor ids 1 to 6 are single tiles. 7 to 10 and 11 to 14 are sets of four loaded in
			// NW, NE, SW, SE order, and 15 is the plain turquoise tile.
			floorTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"), 32, 32);
			floorTextures[1] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetal"), 32, 32);
			floorTextures[2] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetal"), 32, 32);
			floorTextures[3] = new Texture(ReadUtil.LoadImage("texture/floor/redMetal"), 32, 32);
			floorTextures[4] = new Texture(ReadUtil.LoadImage("texture/floor/purpleMetal"), 32, 32);
			floorTextures[5] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetal"), 32, 32);
			floorTextures[6] = new Texture(ReadUtil.LoadImage("texture/floor/grate"), 32, 32);
			floorTextures[7] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetalNW"), 32, 32);
			floorTextures[8] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetalNE"), 32, 32);
			floorTextures[9] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetalSW"), 32, 32);
			floorTextures[10] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetalSE"), 32, 32);
			floorTextures[11] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalNW"), 32, 32);
			floorTextures[12] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalNE"), 32, 32);
			floorTextures[13] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalSW"), 32, 32);
			floorTextures[14] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalSE"), 32, 32);
			floorTextures[15] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetal"), 32, 32);

			// Ceiling ids follow the same pattern, with the metal set of four at 4 to 7 in NW, NE,
			// SW, SE order.
			ceilingTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"), 32, 32);
			ceilingTextures[1] = new Texture(ReadUtil.LoadImage("texture/ceiling/metal"), 32, 32);
			ceilingTextures[2] = new Texture(ReadUtil.LoadImage("texture/ceiling/window"), 32, 32);
			ceilingTextures[3] = new Texture(ReadUtil.LoadImage("texture/ceiling/grate"), 32, 32);
			ceilingTextures[4] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalNW"), 32, 32);
			ceilingTextures[5] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalNE"), 32, 32);
			ceilingTextures[6] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalSW"), 32, 32);
			ceilingTextures[7] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalSE"), 32, 32);
			ceilingTextures[8] = new Texture(ReadUtil.LoadImage("texture/ceiling/scratchedWindow"), 32, 32);

			// The building images are registered under fixed number codes, and each key appears
			// once in this list. Add stores the array reference the field holds at this moment, so
			// the fields must already be loaded, and reassigning a field such as yard later leaves
			// the stored entry unchanged.
			Constant.BUILDING_IMAGES.Add(109, yard);
			Constant.BUILDING_IMAGES.Add(192, road);
			Constant.BUILDING_IMAGES.Add(196, conduit);
			Constant.BUILDING_IMAGES.Add(95, wall);
			Constant.BUILDING_IMAGES.Add(94, garden);
			Constant.BUILDING_IMAGES.Add(103, dwelling);
			Constant.BUILDING_IMAGES.Add(110, sunlightAbsorber);
			Constant.BUILDING_IMAGES.Add(111, explosionChamber);
			Constant.BUILDING_IMAGES.Add(105, mine);
			Constant.BUILDING_IMAGES.Add(106, extractor);
			Constant.BUILDING_IMAGES.Add(107, refinery);
			Constant.BUILDING_IMAGES.Add(108, factory);
			Constant.BUILDING_IMAGES.Add(122, biosphere);
			Constant.BUILDING_IMAGES.Add(123, hotel);
			Constant.BUILDING_IMAGES.Add(124, lab);
			Constant.BUILDING_IMAGES.Add(125, crystal);
			Constant.BUILDING_IMAGES.Add(112, incinerator);
			Constant.BUILDING_IMAGES.Add(113, picker);
			Constant.BUILDING_IMAGES.Add(117, nursery);

			// items
			items = new short[255][,];
			// The ids come in groups: 1 to 16 and 18, 32 to 47, 64 and 65, 96 and 97, 114 and 118,
			// 128 to 153, 206 to 210, 237 and 238, and 240 to 253. Every id outside these groups
			// stays null.
			items[1] = ReadUtil.LoadImage("item/lithrogen");
			items[2] = ReadUtil.LoadImage("item/calcygen");
			items[3] = ReadUtil.LoadImage("item/potanium");
			items[4] = ReadUtil.LoadImage("item/ranium");
			items[5] = ReadUtil.LoadImage("item/chronc");
			items[6] = ReadUtil.LoadImage("item/cobron");
			items[7] = ReadUtil.LoadImage("item/ird");
			items[8] = ReadUtil.LoadImage("item/nipper");
			items[9] = ReadUtil.LoadImage("item/subalt");
			items[10] = ReadUtil.LoadImage("item/gomium");
			items[11] = ReadUtil.LoadImage("item/nitygen");
			items[12] = ReadUtil.LoadImage("item/silitz");
			items[13] = ReadUtil.LoadImage("item/susnic");
			items[14] = ReadUtil.LoadImage("item/letin");
			items[15] = ReadUtil.LoadImage("item/oxorine");
			items[16] = ReadUtil.LoadImage("item/plasnon");
			items[18] = ReadUtil.LoadImage("item/oracot");
			items[32] = ReadUtil.LoadImage("item/lithrogenCanister");
			items[33] = ReadUtil.LoadImage("item/condensedCalcygen");
			items[34] = ReadUtil.LoadImage("item/potaniumLattice");
			items[35] = ReadUtil.LoadImage("item/powderedRanium");
			items[36] = ReadUtil.LoadImage("item/chroncBar");
			items[37] = ReadUtil.LoadImage("item/refinedCobron");
			items[38] = ReadUtil.LoadImage("item/irdBar");
			items[39] = ReadUtil.LoadImage("item/nipperBar");
			items[40] = ReadUtil.LoadImage("item/subaltBar");
			items[41] = ReadUtil.LoadImage("item/gomiumBar");
			items[42] = ReadUtil.LoadImage("item/nitygenCanister");
			items[43] = ReadUtil.LoadImage("item/silitzPellets");
			items[44] = ReadUtil.LoadImage("item/refinedSusnic");
			items[45] = ReadUtil.LoadImage("item/letinBar");
			items[46] = ReadUtil.LoadImage("item/oxorineCanister");
			items[47] = ReadUtil.LoadImage("item/meteor");
			items[64] = ReadUtil.LoadImage("item/silird");
			items[65] = ReadUtil.LoadImage("item/calron");
			items[96] = ReadUtil.LoadImage("item/organics");
			items[97] = ReadUtil.LoadImage("item/worker");
			items[114] = ReadUtil.LoadImage("item/oracotSeed");
			items[118] = ReadUtil.LoadImage("item/puffSeed");
			items[128] = ReadUtil.LoadImage("item/juice");
			items[129] = ReadUtil.LoadImage("item/fluff");
			items[131] = ReadUtil.LoadImage("item/enrichedRanium");
			items[132] = ReadUtil.LoadImage("item/support");
			items[133] = ReadUtil.LoadImage("item/crayons");
			items[134] = ReadUtil.LoadImage("item/plating");
			items[135] = ReadUtil.LoadImage("item/conductor");
			items[136] = ReadUtil.LoadImage("item/sunlightCup");
			items[137] = ReadUtil.LoadImage("item/valuables");
			items[138] = ReadUtil.LoadImage("item/fuel");
			items[139] = ReadUtil.LoadImage("item/glass");
			items[140] = ReadUtil.LoadImage("item/poison");
			items[141] = ReadUtil.LoadImage("item/softPlating");
			items[142] = ReadUtil.LoadImage("item/plasnonCanister");
			items[143] = ReadUtil.LoadImage("item/stiffFibres");
			// Id 130 is assigned after 143; only the index matters, so entries may appear in any
			// order, but repeating an id would overwrite the earlier image.
			items[130] = ReadUtil.LoadImage("item/hardPlating");
			items[144] = ReadUtil.LoadImage("item/gemstone");
			items[145] = ReadUtil.LoadImage("item/addonGrabber");
			items[146] = ReadUtil.LoadImage("item/addonWormHoler");
			items[147] = ReadUtil.LoadImage("item/addonPinkThrusters");
			items[148] = ReadUtil.LoadImage("item/addonCyanThrusters");
			items[149] = ReadUtil.LoadImage("item/addonMintThrusters");
			items[150] = ReadUtil.LoadImage("item/addonZoomDrive");
			items[151] = ReadUtil.LoadImage("item/addonRadiationCompensator");
			items[152] = ReadUtil.LoadImage("item/addonFuelPump");
			items[153] = ReadUtil.LoadImage("item/addonZippEngine");
			items[206] = ReadUtil.LoadImage("item/greyOrb");
			items[207] = ReadUtil.LoadImage("item/blueOrb");
			items[208] = ReadUtil.LoadImage("item/whiteOrb");
			items[209] = ReadUtil.LoadImage("item/redOrb");
			items[210] = ReadUtil.LoadImage("item/yellowOrb");
			items[237] = ReadUtil.LoadImage("item/stationKit");
			items[238] = ReadUtil.LoadImage("item/planetSeed");
			// collectible
			items[240] = ReadUtil.LoadImage("collectible/urchin");
			// The collectible images come from collectible/ but share the items array, taking ids
			// 240 to 253 at the top of its range.
			items[241] = ReadUtil.LoadImage("collectible/socks");
			items[242] = ReadUtil.LoadImage("collectible/record");
			items[243] = ReadUtil.LoadImage("collectible/ship");
			items[244] = ReadUtil.LoadImage("collectible/relic");
			items[245] = ReadUtil.LoadImage("collectible/437");
			items[246] = ReadUtil.LoadImage("collectible/scrolls");
			items[247] = ReadUtil.LoadImage("collectible/beandog");
			items[248] = ReadUtil.LoadImage("collectible/fossil");
			items[249] = ReadUtil.LoadImage("collectible/trash");
			items[250] = ReadUtil.LoadImage("collectible/blade");
			items[251] = ReadUtil.LoadImage("collectible/robuddy");
			items[252] = ReadUtil.LoadImage("collectible/footprint");
			items[253] = ReadUtil.LoadImage("collectible/flag");

			// There are exactly ten slots, one for each decimal digit.
			numbers = new short[10][,];
			// The digit is appended to the path, so i = 7 loads number/number7 into numbers[7].
			for (int i = 0; i < 10; i++) numbers[i] = ReadUtil.LoadImage("number/number" + i);

			// The intro images must load here, before introSlides below passes them to SlidePuppet
			// constructors; building the slides first would hand null to every puppet.
			introBlank = ReadUtil.LoadImage("intro/blank");
			introLeftWall = ReadUtil.LoadImage("intro/leftWall");
			introRightWall = ReadUtil.LoadImage("intro/rightWall");
			introScreen = ReadUtil.LoadImage("intro/screen");
			introConsole = ReadUtil.LoadImage("intro/console");
			introChair = ReadUtil.LoadImage("intro/chair");
			introTower = ReadUtil.LoadImage("intro/tower");
			introTowerTop = ReadUtil.LoadImage("intro/towerTop");
			introGround = ReadUtil.LoadImage("intro/ground");
			introShipBig = ReadUtil.LoadImage("intro/shipBig");
			introCloud = ReadUtil.LoadImage("intro/cloud");
			introLeftBridge = ReadUtil.LoadImage("intro/leftBridge");
			introRightBridge = ReadUtil.LoadImage("intro/rightBridge");
			introBridge = ReadUtil.LoadImage("intro/bridge");
			introBridgeConsole = ReadUtil.LoadImage("intro/bridgeConsole");
			introBridgeConsoleLeft = ReadUtil.LoadImage("intro/bridgeConsoleLeft");
			introBridgeConsoleRight = ReadUtil.LoadImage("intro/bridgeConsoleRight");
			introCattoLeft = ReadUtil.LoadImage("intro/cattoLeft");
			introCattoRight = ReadUtil.LoadImage("intro/cattoRight");
			introStars = ReadUtil.LoadImage("intro/stars");
			introPlanet = ReadUtil.LoadImage("intro/planet");
			// Several images are reused across puppets: introConsole and introChair are placed
			// many times in the first scene slide, and introBridge is tiled four times, at (0,0),
			// (64,0), (0,32) and (64,32), in the third.
			introShipSmall = ReadUtil.LoadImage("intro/shipSmall");

			// Nine fades alternate true with 50 and false with a longer count. The first 50
			// matches the opening 50-long slide, and each later false count plus the true 50 after
			// it matches the next slide: 550 + 50 = 600, 400 + 50 = 450, 250 + 50 = 300 and 450 +
			// 50 = 500. Both arrays therefore total 1900, and editing one slide length means
			// editing its fade.
			introFades = new Fade[]
			{
				new Fade(true, 50),
				new Fade(false, 550),
				new Fade(true, 50),
				new Fade(false, 400),
				new Fade(true, 50),
				new Fade(false, 250),
				new Fade(true, 50),
				new Fade(false, 450),
				new Fade(true, 50)
		};
		// After Slide(0, 50), each slide takes a leading number, three text lines, a text
		// position, puppets and a final length. Text sits at screenHeight - 14, with x at
		// midScreenX - 12, or midScreenX - 8 for the tower slide. In the first scene, puppets with
		// a larger y get a more negative first float (-0.05 at y 16 through -0.105 at y 40). The
		// tower pieces stack in 16-unit steps from y 48 to 112 with identical floats. In the
		// bridge slide, each catto has the same x as a chair and a y 3 less.
		introSlides = new Slide[]
		{
			new Slide(0, 50),
			new Slide(4, ProgramState.language.GetText("intro0_0") + "                                    ", ProgramState.language.GetText("intro0_1") + "                                    ", ProgramState.language.GetText("intro0_2"), ProgramState.midScreenX - 12, ProgramState.screenHeight - 14, new SlidePuppet[]
			{
				new SlidePuppet(introBlank, 16, 16, -0.05f, 0f),
				new SlidePuppet(introLeftWall, 32, 16, -0.05f, 0f),
				new SlidePuppet(introRightWall, 128, 16, -0.05f, 0f),
				new SlidePuppet(introScreen, 64, 16, -0.05f, 0f),
				new SlidePuppet(introConsole, 56, 32, -0.075f, 0f),
				new SlidePuppet(introChair, 60, 35, -0.08f, 0f),
				new SlidePuppet(introChair, 70, 35, -0.08f, 0f),
				new SlidePuppet(introConsole, 54, 37, -0.1f, 0f),
				new SlidePuppet(introChair, 58, 40, -0.105f, 0f),
				new SlidePuppet(introChair, 68, 40, -0.105f, 0f),
				new SlidePuppet(introConsole, 80, 32, -0.075f, 0f),
				new SlidePuppet(introChair, 84, 35, -0.08f, 0f),
				new SlidePuppet(introChair, 94, 35, -0.08f, 0f),
				new SlidePuppet(introConsole, 78, 37, -0.1f, 0f),
				new SlidePuppet(introChair, 82, 40, -0.105f, 0f),
				new SlidePuppet(introChair, 92, 40, -0.105f, 0f),
				new SlidePuppet(introConsole, 116, 32, -0.075f, 0f),
				new SlidePuppet(introChair, 122, 35, -0.08f, 0f),
				new SlidePuppet(introChair, 132, 35, -0.08f, 0f),
				new SlidePuppet(introConsole, 134, 37, -0.1f, 0f),
				new SlidePuppet(introChair, 140, 40, -0.105f, 0f),
				new SlidePuppet(introChair, 150, 40, -0.105f, 0f),
				new SlidePuppet(introConsole, 140, 32, -0.075f, 0f),
				new SlidePuppet(introChair, 146, 35, -0.08f, 0f),
				new SlidePuppet(introChair, 156, 35, -0.08f, 0f),
				new SlidePuppet(introConsole, 158, 37, -0.1f, 0f),
				new SlidePuppet(introChair, 164, 40, -0.105f, 0f),
				new SlidePuppet(introChair, 174, 40, -0.105f, 0f)
			}, 600),
			new Slide(9, "                                    ", "                                    ", ProgramState.language.GetText("intro1_0"), ProgramState.midScreenX - 8, ProgramState.screenHeight - 14, new SlidePuppet[]
			{
				new SlidePuppet(introGround, 16, 48, 0f, -0.04f),
				new SlidePuppet(introCloud, 96, 20, -0.1f, -0.04f),
				new SlidePuppet(introCloud, 16, 30, -0.1f, -0.08f),
				new SlidePuppet(introTowerTop, 18, 48, 0f, -0.1f),
				new SlidePuppet(introTower, 18, 64, 0f, -0.1f),
				new SlidePuppet(introTower, 18, 80, 0f, -0.1f),
				new SlidePuppet(introTower, 18, 96, 0f, -0.1f),
				new SlidePuppet(introTower, 18, 112, 0f, -0.1f),
				new SlidePuppet(introShipBig, 40, 70, 0f, -0.2f, true)
			}, 450),
			new Slide(0, "                                    ", ProgramState.language.GetText("intro2_0"), "", ProgramState.midScreenX - 12, ProgramState.screenHeight - 14, new SlidePuppet[]
			{
				new SlidePuppet(introBridge, 0, 0),
				new SlidePuppet(introBridge, 64, 0),
				new SlidePuppet(introBridge, 0, 32),
				new SlidePuppet(introBridge, 64, 32),
				new SlidePuppet(introBridgeConsoleLeft, 4, 13),
				new SlidePuppet(introBridgeConsoleLeft, 20, 12),
				new SlidePuppet(introBridgeConsole, 36, 12),
				new SlidePuppet(introBridgeConsole, 52, 12),
				new SlidePuppet(introBridgeConsole, 68, 12),
				new SlidePuppet(introBridgeConsoleRight, 84, 12),
				new SlidePuppet(introBridgeConsoleRight, 100, 13),
				new SlidePuppet(introCattoLeft, 72, 20, 0f, 0f, true),
				new SlidePuppet(introLeftBridge, 25, 24),
				new SlidePuppet(introRightBridge, 60, 24),
				new SlidePuppet(introChair, 57, 30, 0f, 0f, true),
				new SlidePuppet(introChair, 31, 32, 0f, 0f, true),
				new SlidePuppet(introChair, 82, 32, 0f, 0f, true),
				new SlidePuppet(introCattoLeft, 57, 27, 0f, 0f, true),
				new SlidePuppet(introCattoLeft, 31, 29, 0f, 0f, true),
				new SlidePuppet(introCattoRight, 82, 29, 0f, 0f, true)
			}, 300),
			new Slide(0, "", "", "", 0, 0, new SlidePuppet[]
			{
				new SlidePuppet(introStars, 16, 16),
				new SlidePuppet(introPlanet, 16, 28, -0.04f, 0.04f),
				new SlidePuppet(introShipSmall, 32, 40, 0.04f, -0.02f)
			}, 500)
		};
			// The leading number goes with the image count: 0 with one image or null, 2 with three
			// images, and 3 with the catto and doggo pair. The last argument is the slide length,
			// so the first cutscene totals 10 + 20 + 5 = 35 and the second totals 480. The text
			// here is literal English rather than language lookups, so it does not follow
			// ProgramState.language.
			cutscenes = new Cutscene[]
			{
				new Cutscene(new CutsceneSlide[] // 1st intro
				{
					new CutsceneSlide(0, "", "", "", cutsceneShip, 10),
					new CutsceneSlide(2, "POW", "", "", cutsceneShipExplode1, cutsceneShipExplode2, cutsceneShipExplode3, 20),
					new CutsceneSlide(0, "...", "", "", cutsceneDebris, 5)
				}),
				new Cutscene(new CutsceneSlide[] // 2nd intro
				{
					new CutsceneSlide(0, "", "", "", cutsceneEyes, 10),
					new CutsceneSlide(0, "Spawn of us...", "greeting...", "", cutsceneEyes, 30),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(2, "Your journies...", "have been...", "noted.", cutsceneJournies1, cutsceneJournies2, cutsceneJournies3, 60),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(2, "Your achivements...", "noticed...", "gladly.", cutsceneAchievements1, cutsceneAchievements2, cutsceneAchievements3, 60),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(3, "We seed worlds...", "yours...", "& others...", cutsceneCatto, cutsceneDoggo, 60),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(2, "We are Rotingula.", "We are you.", "You are we.", cutsceneRotingula1, cutsceneRotingula2, cutsceneRotingula3, 60),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(2, "We grant you...", "a world seed...", "of our power.", cutsceneSeed1, cutsceneSeed2, cutsceneSeed3, 80),
					new CutsceneSlide(0, "", "", "", null, 10),
					new CutsceneSlide(0, "Use it well...", "", "", cutsceneEyes, 30),
					new CutsceneSlide(0, "Use it well...", "", "Best before: see date on lid.", cutsceneWink, 30)
				}),
				new Cutscene(new CutsceneSlide[] // funnel use
				{
					new CutsceneSlide(2, "[Gathering energy]", "", "[Solar mass reducing]", cutsceneFunnel1, cutsceneFunnel2, cutsceneFunnel3, 50)
				})
			};
		}
	}
}
