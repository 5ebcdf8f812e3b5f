/*
 * Manages particle effects held in two fixed pools in GameState, one for ship particles and one
 * for gravity particles. The emit methods write into the slot at the pool's cursor, creating an
 * object only the first time a slot is used and reinitialising it afterwards. They then advance
 * the cursor, wrapping it to 0 at 256, so a new particle overwrites the oldest one.
 * ProcessShipParticle advances one ship particle per call, and ClearParticles ends every pooled
 * particle by zeroing its ticks while keeping the objects for reuse.
 */
using System;

namespace Game {
    class ParticleUtil {
        private static readonly Random random = new Random();

        /// <summary>
        /// Moves a live particle one unit per call and spends one tick; once ticks reach 0 it stays
        /// put. Directions run clockwise from dir 0 (y - 1): 2 is x + 1, 4 is y + 1, 6 is x - 1,
        /// and each odd value combines its two neighbours, so dir 3 moves by (+1, +1). A dir
        /// outside 0 to 7 leaves the position unchanged but still spends the tick.
        /// </summary>
        public static void ProcessShipParticle(ShipParticle particle) {
            if (particle != null) {
                if (particle.ticks > 0) {
                    switch (particle.dir) {
                        case 0:
                            particle.y--;
                            break;
                        case 1:
                            particle.x++;
                            particle.y--;
                            break;
                        case 2:
                            particle.x++;
                            break;
                        case 3:
                            particle.x++;
                            particle.y++;
                            break;
                        case 4:
                            particle.y++;
                            break;
                        case 5:
                            particle.y++;
                            particle.x--;
                            break;
                        case 6:
                            particle.x--;
                            break;
                        case 7:
                            particle.x--;
                            particle.y--;
                            break;
                    }
                    particle.ticks--;
                }
            }
        }

        public static void EmitShipParticle(byte dir, int x, int z, int ticks, short colour) {
            if (GameState.shipParticles[GameState.lastShipParticle] == null) {
                GameState.shipParticles[GameState.lastShipParticle] = new ShipParticle(dir, x, z, ticks, colour);
            } else {
                GameState.shipParticles[GameState.lastShipParticle].Initialise(dir, x, z, ticks, colour);
            }
            GameState.lastShipParticle++;
            if (GameState.lastShipParticle >= 256) {
                GameState.lastShipParticle = 0;
            }
        }

        public static void EmitGravityParticle(int x, int z, float vx, float vz, int ticks, short type) {
            if (GameState.gravityParticles[GameState.lastGravityParticle] == null) {
                GameState.gravityParticles[GameState.lastGravityParticle] = new GravityParticle(x, z, vx, vz, ticks, type);
            } else {
                GameState.gravityParticles[GameState.lastGravityParticle].Initialise(x, z, vx, vz, ticks, type);
            }
            GameState.lastGravityParticle++;
            if (GameState.lastGravityParticle >= 256) {
                GameState.lastGravityParticle = 0;
            }
        }

        /// <summary>
        /// Emits 2 * radius + 1 gravity particles along one line through the origin at a random
        /// whole-degree angle, with z halved. All of them share one velocity whose components are
        /// (Next(20) - 10) / 40, so they range from -0.25 to 0.225. Example: radius 2 at angle 0
        /// gives x = 2, 1, 0, -1, -2 with z = 0; the casts truncate toward zero. A negative radius
        /// emits nothing.
        /// </summary>
        public static void EmitCoronaParticle(int radius, int ticks, short type) {
            int angle = random.Next(360);
            float vx = (random.Next(20) - 10) / 40f;
            float vz = (random.Next(20) - 10) / 40f;
            for (int i = radius; i >= -radius; i--) {
                int x = (int)(Math.Cos(angle * Constant.DEGREES_TO_RADIANS) * i);
                int z = (int)(Math.Sin(angle * Constant.DEGREES_TO_RADIANS) * i * 0.5f);
                EmitGravityParticle(x, z, vx, vz, ticks, type);
            }
        }

        public static void ClearParticles() {
            for (int i = 0; i < GameState.shipParticles.Length; i++) {
                ShipParticle particle = GameState.shipParticles[i];
                if (particle != null) {
                    particle.ticks = 0;
                }
            }
            for (int i = 0; i < GameState.gravityParticles.Length; i++) {
                GravityParticle particle = GameState.gravityParticles[i];
                if (particle != null) {
                    particle.ticks = 0;
                }
            }
        }
    }
}
