using System;

namespace Game
{
    /// <summary>
    /// A body in a star system: rocks, a moon, a planet, a gas giant, materials, a vessel, a station or something stranger.
    /// Its map holds a ground layer and, below it, an air layer of tiles; moons and planets have a second side beside the first.
    /// </summary>
    class Entity
    {
        public string name;
        public byte type;
        public byte subType;
        public int distance;
        public int angle;
        public int x;
        public int z;
        public int flag;
        public bool visited;
        public bool hasCivilisation;
        public bool hasLithrogen;
        public bool hasChargedEnergyFunnel;
        public int ratingScience;
        public int ratingTourism;
        public int ratingProduction;
        public int lastPlayerX;
        public int lastPlayerZ;
        public long absentTime;
        public int varB;
        public int varC;
        public Entity target;
        /// <summary>
        /// There are thirty slots of four shorts each. SerialiseInventory and SetInventory both
        /// rely on these sizes.
        /// </summary>
        public short[,] inventory = new short[30, 4];

        private int width;
        private int editableWidth;
        private int depth;
        private byte[,] map;

        public Entity(string name, byte type, byte subType, int distance, int angle)
        {
            this.name = name;
            this.type = type;
            this.subType = subType;
            this.distance = distance;
            this.angle = angle;
            // Positions lie on an ellipse whose depth is halved, and the casts truncate toward
            // zero. At distance 100, angle 0 gives x 0 and z -50; angle 90 gives x 100 and z 0.
            x = (int)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * distance);
            z = (int)(-Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * 0.5 * distance);
            CreateMap();
        }

        /// <summary>
        /// The byte parameters keep the starting ratings within 0 to 255.
        /// </summary>
        public Entity(string name, byte type, byte subType, int distance, int angle, bool hasCivilisation, byte ratingScience, byte ratingTourism, byte ratingProduction) : this(name, type, subType, distance, angle)
        {
            this.hasCivilisation = hasCivilisation;
            this.ratingScience = ratingScience;
            this.ratingTourism = ratingTourism;
            this.ratingProduction = ratingProduction;
        }

        /// <summary>
        /// Reads an entity back from the line that System.Serialise wrote for it; its map and inventory follow on their own lines
        /// </summary>
        public Entity(string line)
        {
            // Fields are read by position in the order Serialise writes them, so a ';' inside the
            // name shifts every later field. Only "1" reads as true. target and inventory are not
            // part of this line, and the map stays blank until SetMap. CreateMap must run after
            // type is read, since the map size depends on it.
            string[] values = line.Split(';');
            name = values[0];
            type = byte.Parse(values[1]);
            subType = byte.Parse(values[2]);
            distance = int.Parse(values[3]);
            angle = int.Parse(values[4]);
            x = int.Parse(values[5]);
            z = int.Parse(values[6]);
            flag = int.Parse(values[7]);
            visited = values[8] == "1";
            hasCivilisation = values[9] == "1";
            hasLithrogen = values[10] == "1";
            hasChargedEnergyFunnel = values[11] == "1";
            ratingScience = int.Parse(values[12]);
            ratingTourism = int.Parse(values[13]);
            ratingProduction = int.Parse(values[14]);
            lastPlayerX = int.Parse(values[15]);
            lastPlayerZ = int.Parse(values[16]);
            absentTime = long.Parse(values[17]);
            varB = int.Parse(values[18]);
            varC = int.Parse(values[19]);
            CreateMap();
        }

        /// <summary>
        /// Keep this order in step with the string constructor.
        /// </summary>
        public string Serialise()
        {
            return name + ";" + type + ";" + subType + ";" + distance + ";" + angle + ";" + x + ";" + z + ";" + flag + ";"
                + (visited ? 1 : 0) + ";" + (hasCivilisation ? 1 : 0) + ";" + (hasLithrogen ? 1 : 0) + ";" + (hasChargedEnergyFunnel ? 1 : 0) + ";"
                + ratingScience + ";" + ratingTourism + ";" + ratingProduction + ";" + lastPlayerX + ";" + lastPlayerZ + ";" + absentTime + ";" + varB + ";" + varC;
        }

        public string SerialiseMap()
        {
            // The map is stored as width columns by depth * 2 rows. Ground uses rows 0 to depth -
            // 1, and air uses rows depth to depth * 2 - 1.
            return ProgramUtil.SerialiseMap(map, width, depth * 2);
        }

        public string SerialiseInventory()
        {
            string serialised = "";
            for (int i = 0; i < 30; i++)
            {
                // Every slot ends with ';', so the text ends with a separator.
                serialised += inventory[i, 0] + "," + inventory[i, 1] + "," + inventory[i, 2] + "," + inventory[i, 3] + ";";
            }
            return serialised;
        }

        public void SetMap(string line)
        {
            map = ProgramUtil.DeserialiseMap(line, width, depth * 2);
        }

        public void SetInventory(string line)
        {
            string[] slots = line.Split(';');
            // The trailing ';' leaves one empty piece after splitting, which Length - 1 skips.
            // Missing slots keep their old contents, and pieces past 30 are ignored. A slot with
            // fewer than four values throws.
            for (int i = 0; i < 30 && i < slots.Length - 1; i++)
            {
                string[] values = slots[i].Split(',');
                for (int j = 0; j < 4; j++)
                {
                    inventory[i, j] = short.Parse(values[j]);
                }
            }
        }

        // The size of the map follows from the type: rocks 64x32, moons two sides of 64x32, planets two sides of 128x64,
        // gas giants 128x64, stations and the rest 32x16.
        private void CreateMap()
        {
            switch (type)
            {
                case Constant.ENTITY_TYPE_ROCKS: width = 64; editableWidth = 64; depth = 32; break;
                // For moons and planets, width covers both sides and editableWidth covers one
                // side.
                case Constant.ENTITY_TYPE_MOON: width = 128; editableWidth = 64; depth = 32; break;
                case Constant.ENTITY_TYPE_PLANET: width = 256; editableWidth = 128; depth = 64; break;
                case Constant.ENTITY_TYPE_GAS_GIANT: width = 128; editableWidth = 128; depth = 64; break;
                default: width = 32; editableWidth = 32; depth = 16; break;
            }
            map = new byte[width, depth * 2];
        }

        public int GetWidth()
        {
            return width;
        }

        public int GetEditableWidth()
        {
            return editableWidth;
        }

        public int GetEditableDepth()
        {
            return depth;
        }

        public byte[,] GetMap()
        {
            return map;
        }

        private bool IsOnMap(int x, int z)
        {
            // The check uses depth rather than depth * 2, so air indexes z + depth stay within the
            // array. Off-map reads give 0, and off-map writes are dropped.
            return x >= 0 && x < width && z >= 0 && z < depth;
        }

        public byte GetGround(int x, int z)
        {
            return IsOnMap(x, z) ? map[x, z] : (byte)0;
        }

        public byte GetAir(int x, int z)
        {
            return IsOnMap(x, z) ? map[x, z + depth] : (byte)0;
        }

        // The raw forms read and write the same layers: the ship can be over space beside the map, and space is empty
        public byte GetGroundRaw(int x, int z)
        {
            return GetGround(x, z);
        }

        public byte GetAirRaw(int x, int z)
        {
            return GetAir(x, z);
        }

        public void SetGround(int x, int z, byte tile)
        {
            if (IsOnMap(x, z))
            {
                map[x, z] = tile;
            }
        }

        public void SetAir(int x, int z, byte tile)
        {
            if (IsOnMap(x, z))
            {
                map[x, z + depth] = tile;
            }
        }

        public void SetGroundRaw(int x, int z, byte tile)
        {
            SetGround(x, z, tile);
        }

        public void SetAirRaw(int x, int z, byte tile)
        {
            SetAir(x, z, tile);
        }

        /// <summary>
        /// Whether nothing is left on the map, on the ground or in the air
        /// </summary>
        public bool IsEmpty()
        {
            // foreach over a two-dimensional array visits every cell, in both layers.
            foreach (byte tile in map)
            {
                if (tile != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raises or lowers a rating: 0 science, 1 tourism, 2 production; ratings stay within 0 and 255
        /// </summary>
        public void ModifyRating(byte ratingType, short amount)
        {
            switch (ratingType)
            {
                // amount may be negative: 250 + 10 gives 255 and 3 - 25 gives 0. Any other rating
                // type is ignored.
                case 0: ratingScience = Math.Clamp(ratingScience + amount, 0, 255); break;
                case 1: ratingTourism = Math.Clamp(ratingTourism + amount, 0, 255); break;
                case 2: ratingProduction = Math.Clamp(ratingProduction + amount, 0, 255); break;
            }
        }
    }
}
