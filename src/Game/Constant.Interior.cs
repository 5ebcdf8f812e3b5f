using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The map of the ship and station interior: walls, floors, ceilings, textures, waypoints and the routes between them
    /// </summary>
    static partial class Constant
    {
        // The interior seen from above with north (z + 1) at the top: the first row is z = 63, and each row runs from x = 0 to 63.
        // The ship lies west of the airlock door at (29,32) and the station east of it. INTERIOR_TILE_KINDS says what each
        // character is; the numbers on the right are z.
        private static readonly string[] INTERIOR_MAP =
        {
            "################################################################", // 63
            "################################################################", // 62
            "################################################################", // 61
            "################################################################", // 60
            "################################################################", // 59
            "################################################################", // 58
            "################################################################", // 57
            "################################################################", // 56
            "################################################################", // 55
            "################################################################", // 54
            "################################################################", // 53
            "################################################################", // 52
            "################################################################", // 51
            "################################################################", // 50
            "################################################################", // 49
            "################################################################", // 48
            "######################################XVXX######################", // 47
            "#####################################Xbbbb$#####################", // 46
            "####################################XXbbab$#####################", // 45
            "###################################Xo/bbbs$#####################", // 44
            "###################################+*Xbbbs$#####################", // 43
            "#############WWwWWWwWW#############=oXXXXX######################", // 42
            "############W:::::::::W############XoQ##########################", // 41
            "############WH:HH:HH:HW############XoX##########################", // 40
            "############WH:HH:HH:HW############=*X##########################", // 39
            "############rH:HH:HH:Hr############Xo=##########################", // 38
            "########WTW#WH:HH:HH:HW############XoX##########################", // 37
            "#######3---WWH:HH:HH:HW##K#########BoX##########################", // 36
            "#######2---wW:::::::::W#W.W########Xo+##########################", // 35
            "####WkW1---W#WWWr:rWWW##W.W########=*X##########################", // 34
            "###Rh__WW-WWWWWWW:WWWWWWW.WdAWX=X=XXo=##########################", // 33
            "###C___......................|ggggggoX##########################", // 32
            "###Lh__WWWW:WWdwWWW~WwW;WWWWwWX=X=XXoX##########################", // 31
            "####WkW##WW:WW####W~W#S;W##########XoV##########################", // 30
            "########W:::::W##WP~PWW;W##########XoX##########################", // 29
            "########W:::::W###D~D##J###########QoX##########################", // 28
            "########M:::::m##WP~PW#############Xo+##########################", // 27
            "########W::O::W###D~D##############X*X##########################", // 26
            "########m:::::M##WP~PW#############EoX######XXX#################", // 25
            "########W:::::W###WwW##############XoXXXXXXXpppX################", // 24
            "#########WWkWW#####################Xooooooo!ppp$################", // 23
            "###################################XcXXXXXXXpppX################", // 22
            "###################################XcX######XXX#################", // 21
            "###################################XcXf#########################", // 20
            "###################################Xc?cX########################", // 19
            "####################################XXX#########################", // 18
            "################################################################", // 17
            "################################################################", // 16
            "################################################################", // 15
            "################################################################", // 14
            "################################################################", // 13
            "################################################################", // 12
            "################################################################", // 11
            "################################################################", // 10
            "################################################################", // 9
            "################################################################", // 8
            "################################################################", // 7
            "################################################################", // 6
            "################################################################", // 5
            "################################################################", // 4
            "################################################################", // 3
            "################################################################", // 2
            "################################################################", // 1
            "################################################################", // 0
        };

        // What each character of the map stands for: wall code, wall texture, floor texture and ceiling texture
        private static readonly Dictionary<char, byte[]> INTERIOR_TILE_KINDS = new Dictionary<char, byte[]>
        {
            { '#', new byte[] { 1, 0, 0, 0 } }, // solid inside of a wall
            { '.', new byte[] { 0, 0, 1, 1 } }, // ship corridor
            { ':', new byte[] { 0, 0, 6, 3 } }, // ship grating: engineering and cargo bay
            { '_', new byte[] { 0, 0, 5, 1 } }, // bridge
            { '-', new byte[] { 0, 0, 4, 1 } }, // ready room
            { '~', new byte[] { 0, 0, 2, 1 } }, // quarters
            { ';', new byte[] { 0, 0, 15, 1 } }, // washroom
            { 'W', new byte[] { 1, 16, 0, 0 } }, // ship wall
            { 'w', new byte[] { 1, 18, 0, 0 } }, // ship window
            { 'd', new byte[] { 1, 20, 0, 0 } }, // closed ship door
            { 'L', new byte[] { 1, 30, 0, 0 } }, // bridge view, left
            { 'C', new byte[] { 1, 31, 0, 0 } }, // bridge view, centre
            { 'R', new byte[] { 1, 32, 0, 0 } }, // bridge view, right
            { 'k', new byte[] { 1, 38, 0, 0 } }, // console
            { 'h', new byte[] { 10, 24, 5, 1 } }, // bridge chair
            { 'T', new byte[] { 1, 33, 0, 0 } }, // ready room desk
            { '1', new byte[] { 1, 40, 0, 0 } }, // shelves of collectibles
            { '2', new byte[] { 1, 41, 0, 0 } }, // shelves of collectibles
            { '3', new byte[] { 1, 42, 0, 0 } }, // shelves of collectibles
            { 'm', new byte[] { 1, 36, 0, 0 } }, // machine
            { 'M', new byte[] { 1, 37, 0, 0 } }, // machine
            { 'O', new byte[] { 11, 22, 6, 3 } }, // warp core behind a railing
            { 'H', new byte[] { 11, 70, 6, 3 } }, // cargo hold: UpdateInteriorCargobay shows the cargo
            { 'r', new byte[] { 1, 39, 0, 0 } }, // cargo readout
            { 'P', new byte[] { 13, 70, 2, 1 } }, // crew pod: UpdateInteriorQuarters shows the crew
            { 'D', new byte[] { 1, 17, 0, 0 } }, // ship decoration
            { 'J', new byte[] { 1, 29, 0, 0 } }, // john
            { 'S', new byte[] { 1, 28, 0, 0 } }, // sink
            { 'K', new byte[] { 1, 23, 0, 0 } }, // database kiosk
            { 'A', new byte[] { 1, 34, 0, 0 } }, // status wall
            { '|', new byte[] { 2, 5, 6, 3 } }, // airlock door, opened by InitialiseStation
            { 'g', new byte[] { 0, 0, 6, 1 } }, // gangway
            { 'o', new byte[] { 0, 0, 15, 1 } }, // promenade
            { '*', new byte[] { 0, 0, 15, 2 } }, // promenade under a window: SCRATCHED_CEILING_WINDOWS
            { 'c', new byte[] { 0, 0, 6, 3 } }, // alcove and secret cave
            { 'p', new byte[] { 0, 0, 3, 1 } }, // pirate hideout
            { 'b', new byte[] { 0, 0, 4, 1 } }, // bar
            { 'X', new byte[] { 1, 1, 0, 0 } }, // station wall
            { '=', new byte[] { 1, 3, 0, 0 } }, // station window: SCRATCHED_WALL_WINDOWS
            { '+', new byte[] { 1, 5, 0, 0 } }, // closed station door: SCRATCHED_DOORS
            { 'B', new byte[] { 1, 4, 0, 0 } }, // bank
            { 'E', new byte[] { 1, 12, 0, 0 } }, // administration desk
            { 'Q', new byte[] { 1, 6, 0, 0 } }, // open station door: scrap shop, and the shop door (37,41) that InitialiseStation sets
            { 'V', new byte[] { 1, 69, 0, 0 } }, // station screen
            { '$', new byte[] { 1, 9, 0, 0 } }, // bar counter
            { 's', new byte[] { 10, 10, 4, 1 } }, // bar stool
            { 'a', new byte[] { 10, 11, 4, 1 } }, // arcade cabinet (40,45), which InitialiseStation sets
            { '/', new byte[] { 4, 14, 4, 1 } }, // swing door of the bar
            { '!', new byte[] { 2, 5, 3, 1 } }, // pirate hideout door (43,23), which InitialiseStation sets
            { '?', new byte[] { 2, 1, 6, 3 } }, // secret wall (37,19), opened from (36,19)
            { 'f', new byte[] { 1, 26, 0, 0 } }, // dopefish
        };

        public static readonly short[,] INTERIOR_GEOMETRY = ReadInteriorMap<short>(0);
        public static readonly byte[,] INTERIOR_TEXTURES = ReadInteriorMap<byte>(1);
        public static readonly byte[,] INTERIOR_FLOORS = ReadInteriorMap<byte>(2);
        public static readonly byte[,] INTERIOR_CEILINGS = ReadInteriorMap<byte>(3);

        // x, z, direction. Waypoints 0 to 22 are in the ship, 23 to 40 in the station
        public static readonly byte[,] INTERIOR_WAYPOINTS = new byte[,]
        {
            { 5, 32, 6 }, // 0 bridge
            { 7, 32, 6 }, // 1 corridor, bridge door
            { 9, 32, 2 }, // 2 corridor, ready room door
            { 9, 34, 0 }, // 3 ready room door
            { 9, 36, 0 }, // 4 ready room
            { 11, 32, 2 }, // 5 corridor, engineering door
            { 17, 32, 2 }, // 6 corridor, cargo bay door
            { 19, 32, 2 }, // 7 corridor, quarters door
            { 23, 29, 4 }, // 8 washroom
            { 23, 32, 2 }, // 9 corridor, washroom door
            { 17, 35, 0 }, // 10 cargo bay
            { 17, 41, 0 }, // 11 cargo bay, back aisle
            { 25, 32, 2 }, // 12 corridor, database door
            { 25, 35, 0 }, // 13 database
            { 14, 35, 0 }, // 14 cargo bay, west aisle
            { 19, 30, 4 }, // 15 quarters
            { 20, 35, 0 }, // 16 cargo bay, east aisle
            { 9, 26, 4 }, // 17 engineering, west
            { 13, 26, 4 }, // 18 engineering, east
            { 11, 28, 4 }, // 19 engineering
            { 14, 41, 0 }, // 20 cargo bay, back west
            { 20, 41, 0 }, // 21 cargo bay, back east
            { 28, 32, 2 }, // 22 airlock
            { 30, 32, 2 }, // 23 gangway
            { 33, 32, 2 }, // 24 gangway
            { 36, 32, 0 }, // 25 promenade
            { 36, 41, 2 }, // 26 shop
            { 36, 44, 0 }, // 27 promenade, bar door
            { 39, 44, 2 }, // 28 bar
            { 36, 23, 4 }, // 29 promenade, hideout corridor
            { 42, 23, 2 }, // 30 hideout door
            { 36, 19, 4 }, // 31 alcove
            { 39, 46, 0 }, // 32 bar, back
            { 36, 36, 6 }, // 33 bank
            { 36, 34, 0 }, // 34 promenade
            { 36, 28, 6 }, // 35 scrap shop
            { 36, 42, 0 }, // 36 promenade
            { 45, 23, 2 }, // 37 pirate hideout
            { 36, 39, 0 }, // 38 promenade
            { 36, 25, 6 }, // 39 administration
            { 36, 30, 2 }, // 40 station database
        };

        // Pairs of waypoints joined by a walk along a corridor, or across a room
        private static readonly int[,] INTERIOR_WAYPOINT_LINKS = new int[,]
        {
            { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 4 }, { 2, 5 }, { 5, 19 }, { 19, 17 }, { 19, 18 }, { 5, 6 }, { 6, 10 },
            { 10, 14 }, { 10, 16 }, { 10, 11 }, { 11, 20 }, { 11, 21 }, { 6, 7 }, { 7, 15 }, { 7, 9 }, { 9, 8 }, { 9, 12 },
            { 12, 13 }, { 12, 22 }, { 22, 23 }, { 23, 24 }, { 24, 25 }, { 25, 40 }, { 40, 35 }, { 35, 39 }, { 39, 29 }, { 29, 30 },
            { 30, 37 }, { 29, 31 }, { 25, 34 }, { 34, 33 }, { 33, 38 }, { 38, 26 }, { 26, 36 }, { 36, 27 }, { 27, 28 }, { 28, 32 },
        };

        // [from, to]: the waypoint to walk to next from the waypoint "from" on the way to the waypoint "to"
        public static readonly int[,] INTERIOR_NAV_ROUTES = FindNavRoutes();

        public static readonly int[,] SCRATCHED_WALL_WINDOWS = FindInteriorTiles('=');
        public static readonly int[,] SCRATCHED_DOORS = FindInteriorTiles('+');
        public static readonly int[,] SCRATCHED_CEILING_WINDOWS = FindInteriorTiles('*');

        // One layer of the map: 0 wall codes, 1 wall textures, 2 floor textures, 3 ceiling textures; indexed [x, z]
        private static T[,] ReadInteriorMap<T>(int layer)
        {
            T[,] tiles = new T[64, 64];
            for (int x = 0; x < 64; x++)
            {
                for (int z = 0; z < 64; z++)
                {
                    tiles[x, z] = (T)Convert.ChangeType(INTERIOR_TILE_KINDS[INTERIOR_MAP[63 - z][x]][layer], typeof(T));
                }
            }
            return tiles;
        }

        // The x, z of every tile of the map drawn with the given character
        private static int[,] FindInteriorTiles(char kind)
        {
            List<int[]> found = new List<int[]>();
            for (int x = 0; x < 64; x++)
            {
                for (int z = 0; z < 64; z++)
                {
                    if (INTERIOR_MAP[63 - z][x] == kind)
                    {
                        found.Add(new int[] { x, z });
                    }
                }
            }
            int[,] tiles = new int[found.Count, 2];
            for (int i = 0; i < found.Count; i++)
            {
                tiles[i, 0] = found[i][0];
                tiles[i, 1] = found[i][1];
            }
            return tiles;
        }

        // Spreads out from each waypoint along the links; every waypoint reached walks next to the one it was reached from
        private static int[,] FindNavRoutes()
        {
            int count = INTERIOR_WAYPOINTS.GetLength(0);
            int[,] routes = new int[count, count];
            for (int to = 0; to < count; to++)
            {
                bool[] reached = new bool[count];
                Queue<int> queue = new Queue<int>();
                reached[to] = true;
                routes[to, to] = to;
                queue.Enqueue(to);
                while (queue.Count > 0)
                {
                    int waypoint = queue.Dequeue();
                    for (int i = 0; i < INTERIOR_WAYPOINT_LINKS.GetLength(0); i++)
                    {
                        for (int end = 0; end < 2; end++)
                        {
                            int other = INTERIOR_WAYPOINT_LINKS[i, 1 - end];
                            if (INTERIOR_WAYPOINT_LINKS[i, end] == waypoint && !reached[other])
                            {
                                reached[other] = true;
                                routes[other, to] = waypoint;
                                queue.Enqueue(other);
                            }
                        }
                    }
                }
            }
            return routes;
        }
    }
}
