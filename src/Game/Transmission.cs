namespace Game
{
    /// <summary>
    /// A message to the ship: who sends it (a portrait frame), what it is about (a system, an entity and a place on it) and its text,
    /// with "&lt;br/&gt;" between lines
    /// </summary>
    class Transmission
    {
        public byte frame;
        public int systemIndex;
        public int entityIndex;
        public int bodyX;
        public int bodyZ;
        public string text;
        public int lineCount;
        public bool seen;

        public Transmission(byte frame, int systemIndex, int entityIndex, int bodyX, int bodyZ, string text)
        {
            this.frame = frame;
            this.systemIndex = systemIndex;
            this.entityIndex = entityIndex;
            this.bodyX = bodyX;
            this.bodyZ = bodyZ;
            this.text = text;
            lineCount = text.Split("<br/>").Length;
        }

        /// <summary>
        /// Reads a transmission back from the line that ToString wrote
        /// </summary>
        public Transmission(string line)
        {
            string[] values = line.Split(',', 7);
            frame = byte.Parse(values[0]);
            systemIndex = int.Parse(values[1]);
            entityIndex = int.Parse(values[2]);
            bodyX = int.Parse(values[3]);
            bodyZ = int.Parse(values[4]);
            seen = values[5] == "1";
            text = values[6];
            lineCount = text.Split("<br/>").Length;
        }

        public override string ToString()
        {
            return frame + "," + systemIndex + "," + entityIndex + "," + bodyX + "," + bodyZ + "," + (seen ? 1 : 0) + "," + text;
        }
    }
}
