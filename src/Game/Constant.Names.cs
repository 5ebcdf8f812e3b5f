namespace Game
{
    /// <summary>
    /// The parts that the generator builds names from
    /// </summary>
    static partial class Constant
    {
        // A cosmos is named prefix + suffix + " " + galaxy type
        public static readonly string[] COSMOS_NAME_PREFIXES = { "Andro", "Trian", "Sombre", "Whirl", "Cigar", "Pinwh", "Sunfl", "Black", "Canis", "Magel", "Sculp", "Fornax", "Draco", "Leo", "Ursa", "Carin" };
        public static readonly string[] COSMOS_NAME_SUFFIXES = { "meda", "gulum", "ro", "pool", "eel", "ix", "ower", "eye", "major", "lanic", "tor", "ina", "nis", "onia", "ella", "ara" };
        public static readonly string[] GALAXY_TYPE_NAMES = { "Spiral", "Barred spiral", "Elliptical", "Lenticular", "Irregular", "Dwarf", "Ring", "Cluster" };

        // A system is named prefix + one to three suffixes
        public static readonly string[] SYSTEM_NAME_PREFIXES = { "Al", "Bet", "Cor", "Del", "Eri", "Fom", "Gal", "Hy", "Ix", "Jor", "Kep", "Lyr", "Mir", "Nu", "Or", "Pol", "Qua", "Rig", "Sol", "Tau", "Ul", "Veg", "Wez", "Xi", "Yed", "Zan" };
        public static readonly string[] SYSTEM_NAME_SUFFIXES = { "a", "ar", "eus", "on", "is", "ax", "ia", "or", "um", "el", "ix", "os", "ara", "en", "oth", "ul" };

        // A planet is named prefix + suffix
        public static readonly string[] PLANET_NAME_PREFIXES = { "Ker", "Mun", "Dun", "Eve", "Jol", "Lay", "Tyl", "Vall", "Bop", "Pol", "Eel", "Dres", "Mo", "Gil", "Ik", "Ur" };
        public static readonly string[] PLANET_NAME_SUFFIXES = { "bin", "ia", "os", "une", "ath", "ora", "ix", "onde", "ava", "ell", "us", "eth" };

        // A vessel is named title + prefix + suffix
        public static readonly string[] VESSEL_TITLES = { "SS ", "HMS ", "ISS ", "The ", "USS ", "CSS " };
        public static readonly string[] VESSEL_NAME_PREFIXES = { "Star", "Sun", "Moon", "Comet", "Nova", "Void", "Dawn", "Dusk", "Iron", "Swift", "Bright", "Far" };
        public static readonly string[] VESSEL_NAME_SUFFIXES = { "runner", "hawk", "seeker", "wind", "fall", "strider", "blade", "song", "light", "wing", "ward", "chaser" };
    }
}
