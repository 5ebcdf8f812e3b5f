namespace Game
{
    /// <summary>
    /// The nodes and faces of a 3D view, built tile by tile by GeometryUtil and drawn by Graphics3D
    /// </summary>
    class Map3D
    {
        public Node3D[] nodes;
        public Face3D[] faces;
        public int lastNode;
        public int lastFace;
        private readonly bool cullHiddenFaces;
        private readonly bool transparentFaces;

        public Map3D(int maxNodes, int maxFaces, bool cullHiddenFaces, bool transparentFaces)
        {
            nodes = new Node3D[maxNodes];
            faces = new Face3D[maxFaces];
            this.cullHiddenFaces = cullHiddenFaces;
            this.transparentFaces = transparentFaces;
        }

        /// <summary>
        /// Adds a node at x, z in half tiles, belonging to the tile tileX, tileZ
        /// </summary>
        public void AddNode(int x, int z, int tileX, int tileZ)
        {
            if (lastNode < nodes.Length)
            {
                nodes[lastNode] = new Node3D(x, z, tileX, tileZ);
                lastNode++;
            }
        }

        /// <summary>
        /// Adds a billboard: a face that stands on one node and always faces the camera
        /// </summary>
        public void AddFace(int node, byte textureIndex)
        {
            AddFace(node, -1, textureIndex);
        }

        /// <summary>
        /// Adds a face between two nodes, seen from the side where node A is on the left
        /// </summary>
        public void AddFace(int nodeA, int nodeB, byte textureIndex)
        {
            if (lastFace < faces.Length)
            {
                bool isTransparent = transparentFaces && Resource.wallTextures != null && Resource.wallTextures[textureIndex] != null && Resource.wallTextures[textureIndex].isTransparent;
                faces[lastFace] = new Face3D(nodeA, nodeB, textureIndex, isTransparent);
                lastFace++;
            }
        }

        /// <summary>
        /// Adds a face between two nodes unless it is buried between two walls of the same kind
        /// </summary>
        public void AddFaceWithCull(int nodeA, int nodeB, byte textureIndex)
        {
            if (cullHiddenFaces)
            {
                Node3D a = nodes[nodeA];
                Node3D b = nodes[nodeB];
                // the tile on the outer side of the face, in half tiles
                int outsideX = (int)((a.x + b.x) / 2 + (b.z - a.z) / 2);
                int outsideZ = (int)((a.z + b.z) / 2 - (b.x - a.x) / 2);
                short[,] walls = GameState.wall3dTiles;
                if (outsideX >= 0 && outsideZ >= 0 && outsideX / 2 < walls.GetLength(0) && outsideZ / 2 < walls.GetLength(1) && walls[outsideX / 2, outsideZ / 2] == walls[a.tileX, a.tileZ])
                {
                    return;
                }
            }
            AddFace(nodeA, nodeB, textureIndex);
        }
    }

    /// <summary>
    /// A corner of the 3D geometry, and where it fell on screen in the last frame
    /// </summary>
    class Node3D
    {
        public double x;
        public double y;
        public double z;
        public int tileX;
        public int tileZ;
        public double angleToNode;
        public double distance;
        public double horizontalScale;

        public Node3D(double x, double z, int tileX, int tileZ)
        {
            this.x = x;
            this.z = z;
            this.tileX = tileX;
            this.tileZ = tileZ;
        }
    }

    /// <summary>
    /// A wall between two nodes, or a billboard on one node when nodeIndexB is -1
    /// </summary>
    class Face3D
    {
        public int nodeIndexA;
        public int nodeIndexB;
        public int textureIndex;
        public bool isTransparent;

        public Face3D(int nodeIndexA, int nodeIndexB, int textureIndex, bool isTransparent)
        {
            this.nodeIndexA = nodeIndexA;
            this.nodeIndexB = nodeIndexB;
            this.textureIndex = textureIndex;
            this.isTransparent = isTransparent;
        }
    }

    /// <summary>
    /// A column of a face waiting to be drawn by Graphics3D
    /// </summary>
    struct BufferedShard
    {
        public readonly int Distance;
        public readonly int TextureX;
        public readonly int TextureId;
        public readonly int Height;
        public readonly int DrawX;

        public BufferedShard(int distance, int textureX, int textureId, int height, int drawX)
        {
            Distance = distance;
            TextureX = textureX;
            TextureId = textureId;
            Height = height;
            DrawX = drawX;
        }
    }

    /// <summary>
    /// A point on the floor plane of the 3D views
    /// </summary>
    struct Coordinates3D
    {
        public readonly double X;
        public readonly double Z;

        public Coordinates3D(double x, double z)
        {
            X = x;
            Z = z;
        }
    }
}
