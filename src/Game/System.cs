using System.Text;

namespace Game
{
    /// <summary>
    /// A star system: its centre, its place on the cosmos map, the systems it links to north, south, east and west (-1 for none)
    /// and the entities that orbit it
    /// </summary>
    class System
    {
        public string name;
        public byte type;
        public int spaceColour;
        public int x;
        public int z;
        public int n = -1;
        public int s = -1;
        public int e = -1;
        public int w = -1;
        public int flag;
        public bool visited;
        public bool hasStation;
        public Entity[] entities = new Entity[0];

        public System(string name, byte type, byte spaceColour, int x, int z)
        {
            this.name = name;
            this.type = type;
            this.spaceColour = spaceColour;
            this.x = x;
            this.z = z;
        }

        /// <summary>
        /// Reads a system back from the line that Serialise wrote; its entities follow on their own lines
        /// </summary>
        public System(string line)
        {
            string[] values = line.Split(';');
            name = values[0];
            type = byte.Parse(values[1]);
            spaceColour = int.Parse(values[2]);
            x = int.Parse(values[3]);
            z = int.Parse(values[4]);
            n = int.Parse(values[5]);
            s = int.Parse(values[6]);
            e = int.Parse(values[7]);
            w = int.Parse(values[8]);
            flag = int.Parse(values[9]);
            visited = values[10] == "1";
            hasStation = values[11] == "1";
            entities = new Entity[int.Parse(values[12])];
        }

        /// <summary>
        /// The lines of a save file for this system and each of its entities: its map and inventory follow each entity
        /// </summary>
        public string Serialise()
        {
            StringBuilder serialised = new StringBuilder();
            serialised.Append("system:" + name + ";" + type + ";" + spaceColour + ";" + x + ";" + z + ";" + n + ";" + s + ";" + e + ";" + w + ";"
                + flag + ";" + (visited ? 1 : 0) + ";" + (hasStation ? 1 : 0) + ";" + entities.Length + "\n");
            foreach (Entity entity in entities)
            {
                if (entity == null)
                {
                    serialised.Append("entity:null\n");
                }
                else
                {
                    serialised.Append("entity:" + entity.Serialise() + "\n");
                    serialised.Append("entityMap:" + entity.SerialiseMap() + "\n");
                    serialised.Append("entityInventory:" + entity.SerialiseInventory() + "\n");
                }
            }
            return serialised.ToString();
        }

        /// <summary>
        /// The star loses mass, as when an energy funnel draws on it: a star becomes the next smaller kind, down to a black dwarf
        /// </summary>
        public void Downgrade()
        {
            if (type > 8 && type <= 16)
            {
                type--;
            }
        }

        public static int DistanceBetween(System a, System b)
        {
            int dx = a.x - b.x;
            int dz = a.z - b.z;
            return (int)global::System.Math.Sqrt(dx * dx + dz * dz);
        }
    }
}
