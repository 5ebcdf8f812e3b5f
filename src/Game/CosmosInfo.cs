/*
 * Holds what the cosmos list needs of one saved cosmos as public fields filled by the constructor;
 * nothing here formats or checks the values.
 */
namespace Game
{
    /// <summary>
    /// What the cosmos list shows of a saved cosmos
    /// </summary>
    class CosmosInfo
    {
        public string PrettyName;
        public string Version;
        public string PrettyDate;
        public long UnixTimestamp;
        public bool Doggos;

        public CosmosInfo(string prettyName, string version, string prettyDate, long unixTimestamp, bool doggos)
        {
            PrettyName = prettyName;
            Version = version;
            PrettyDate = prettyDate;
            UnixTimestamp = unixTimestamp;
            Doggos = doggos;
        }
    }
}
