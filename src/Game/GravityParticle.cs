/*
 * Holds one particle's position, velocity, tick count and type; Initialise sets every field, so an
 * existing particle can be reused rather than allocating a new one.
 */
namespace Game
{
    /// <summary>
    /// A particle drawn in by the centre of a system
    /// </summary>
    class GravityParticle
    {
        public float x;
        public float y;
        public float vx;
        public float vy;
        public int ticks;
        public int type;

        public GravityParticle(int x, int z, float vx, float vz, int ticks, short type)
        {
            Initialise(x, z, vx, vz, ticks, type);
        }

        public void Initialise(int x, int z, float vx, float vz, int ticks, short type)
        {
            this.x = x;
            // The z position and velocity passed in are stored in y and vy.
            y = z;
            this.vx = vx;
            vy = vz;
            this.ticks = ticks;
            this.type = type;
        }
    }
}
