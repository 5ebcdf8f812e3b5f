/*
 * Advances the rock shooting game once per call. It moves the ship from held keys and fires on a
 * timer, then, every 20 ms, it steps bullets and rocks, tests collisions, scores hits and spawns
 * new rocks. Bullets and rocks live in fixed 64-slot pools in RockBlasterGameState; Fire,
 * SpawnRandomRock and SpawnRock fill these as rings and reuse objects through Initialise. EndGame
 * raises the high score if it was beaten and clears alive; while not alive, pressing space calls
 * ResetGame to start a fresh round.
 */
using System;

namespace Game.RockBlaster {
    class RockBlasterProcessor {

        /// <summary>
        /// Millisecond timestamps from ProgramUtil.GetMillis; both start at 0, so the first call
        /// can fire and step at once.
        /// </summary>
        private long lastBulletTime;
        private long lastMoveUpdate;

        /// <summary>
        /// One generator serves every spawn position, health and velocity roll.
        /// </summary>
        private readonly Random random;

        private Beeper beeper;
        private Input input;

        public RockBlasterProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            random = new Random();
        }

        /// <summary>
        /// Ship input is handled on every call, but the simulation step runs at most once per 20
        /// ms; when calls arrive more slowly, missed steps are not made up.
        /// </summary>
        public void Process() {
            long millis = ProgramUtil.GetMillis();

            // While typing is active, keys are ignored, so the ship neither moves nor fires.
            if (!ProgramState.typing) {
                // Each held key moves the ship one cell per call. The checks run in the order up,
                // down, left, right, so with several keys held the last one sets the facing: up
                // plus right moves diagonally and faces right.
                if (input.upKey || input.wKey) {
                    RockBlasterGameState.shipY--;
                    RockBlasterGameState.shipDirection = Direction4.UP;
                }
                if (input.downKey || input.sKey) {
                    RockBlasterGameState.shipY++;
                    RockBlasterGameState.shipDirection = Direction4.DOWN;
                }
                if (input.leftKey || input.aKey) {
                    RockBlasterGameState.shipX--;
                    RockBlasterGameState.shipDirection = Direction4.LEFT;
                }
                if (input.rightKey || input.dKey) {
                    RockBlasterGameState.shipX++;
                    RockBlasterGameState.shipDirection = Direction4.RIGHT;
                }
                if (input.spaceKey) {
                    // Example: a shot at 1000 ms blocks further shots until 1250 ms, even with
                    // space held.
                    if (millis >= lastBulletTime + RockBlasterConstant.BULLET_DELAY) {
                        this.Fire();
                        lastBulletTime = millis;
                    }
                }

                // Wrapping keeps x in 0..79 and y in 0..39: a step left from column 0 gives -1,
                // which becomes 79, and column 80 becomes 0.
                if (RockBlasterGameState.shipX < 0) {
                    RockBlasterGameState.shipX = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH;
                }
                if (RockBlasterGameState.shipX > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH) {
                    RockBlasterGameState.shipX = 0;
                }
                if (RockBlasterGameState.shipY < 0) {
                    RockBlasterGameState.shipY = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT;
                }
                if (RockBlasterGameState.shipY > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT) {
                    RockBlasterGameState.shipY = 0;
                }
            }

            // Ship movement above runs whatever the value of alive; only the simulation depends on
            // it.
            if (RockBlasterGameState.alive) {
                if (millis >= lastMoveUpdate + 20) {
                    // Each live bullet moves one cell in its direction, wraps like the ship and
                    // spends one tick. A bullet with 0 ticks stays in its slot but is skipped here
                    // and by the renderer.
                    foreach (Bullet b in RockBlasterGameState.bullets) {
                        if (b != null) {
                            if (b.ticks > 0) {
                                switch (b.dir) {
                                    case (Direction4.UP): {
                                            b.y--;
                                            break;
                                        }
                                    case (Direction4.DOWN): {
                                            b.y++;
                                            break;
                                        }
                                    case (Direction4.RIGHT): {
                                            b.x++;
                                            break;
                                        }
                                    case (Direction4.LEFT): {
                                            b.x--;
                                            break;
                                        }
                                }
                                if (b.x < 0) {
                                    b.x = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH;
                                }
                                if (b.x > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH) {
                                    b.x = 0;
                                }
                                if (b.y < 0) {
                                    b.y = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT;
                                }
                                if (b.y > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT) {
                                    b.y = 0;
                                }
                                b.ticks--;
                            }
                        }
                    }

                    foreach (Rock r in RockBlasterGameState.rocks) {
                        if (r != null) {
                            if (r.health > 0) {
                                // Velocity is fractional, so a rock moving 0.06 per step needs
                                // about 17 steps to cross one cell; the float position is
                                // truncated only when drawn or when passed as a fragment's spawn
                                // point.
                                r.x += r.vx;
                                r.y += r.vy;

                                // Wrapping jumps to the opposite edge and drops any overshoot, so
                                // an x of -0.12 becomes 79.
                                if (r.x < 0f) {
                                    r.x = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH;
                                }
                                if (r.x > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH) {
                                    r.x = 0f;
                                }
                                if (r.y < 0f) {
                                    r.y = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT;
                                }
                                if (r.y > RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT) {
                                    r.y = 0f;
                                }

                                // Hit boxes are smaller than the drawn radius: 2 * (size / 3) with
                                // integer division turns radius 6 into 4 and radius 3 into 2.
                                int size = r.health > RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_THRESHOLD ? RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_RADIUS : RockBlasterConstant.ROCK_BLASTER_SMALL_ROCK_RADIUS;
                                size = 2 * (size / 3);

                                // The ship dies when it is within size / 2 of the rock's centre on
                                // both axes, which is 2 cells for a big rock and 1 for a small
                                // one. EndGame clears alive, but the rest of this step still runs.
                                if (RockBlasterGameState.shipX >= r.x - size / 2 && RockBlasterGameState.shipX <= r.x + size / 2 && RockBlasterGameState.shipY >= r.y - size / 2 && RockBlasterGameState.shipY <= r.y + size / 2) {
                                    this.EndGame();
                                }
                                // Bullets hit within the full size on both axes, 4 cells for big
                                // rocks and 2 for small ones. Setting the bullet's ticks to 0
                                // spends it, so one bullet hits at most one rock, while several
                                // bullets can hit the same rock in one step.
                                foreach (Bullet b in RockBlasterGameState.bullets) {
                                    if (b != null) {
                                        if (b.ticks > 0 && r.health > 0) {
                                            if (b.x >= r.x - size && b.x <= r.x + size && b.y >= r.y - size && b.y <= r.y + size) {
                                                // Worked case: a hit takes a rock with health 7 to
                                                // 6, and the next hit shatters it. It gets a new
                                                // velocity from the larger shatter range, a health-2
                                                // fragment spawns at its position, 100 points are
                                                // added, and its health drops to 5, which makes it
                                                // small. A rock at health 1 scores 10 and drops to
                                                // 0, which takes it out of play.
                                                if (r.health == RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_THRESHOLD + 1) {
                                                    r.vx = random.Next(-2, 3) * RockBlasterConstant.SHATTER_SPEED;
                                                    r.vy = random.Next(-2, 3) * RockBlasterConstant.SHATTER_SPEED;
                                                    // SpawnRock writes into the ring's next slot, which
                                                    // may hold any earlier rock, including one still in
                                                    // play.
                                                    this.SpawnRock((int)r.x, (int)r.y);
                                                    RockBlasterGameState.points += RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_POINTS;
                                                }
                                                if (r.health == 1) {
                                                    RockBlasterGameState.points += RockBlasterConstant.ROCK_BLASTER_SMALL_ROCK_POINTS;
                                                }

                                                r.health--;
                                                b.ticks = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // rockTicks counts steps, and a rock spawns on the 201st step after the last
                    // spawn, about every 4 seconds at 20 ms per step.
                    RockBlasterGameState.rockTicks++;
                    if (RockBlasterGameState.rockTicks > RockBlasterConstant.ROCK_BLASTER_SPAWN_RATE) {
                        this.SpawnRandomRock();
                        RockBlasterGameState.rockTicks = 0;
                    }

                    // Only the step time is recorded, so the next step waits a full 20 ms from
                    // this call.
                    lastMoveUpdate = millis;
                }
            }
            else {
                // ResetGame leaves the ship position, facing, ring cursors and rockTicks as they
                // were.
                if (input.spaceKey) {
                    this.ResetGame();
                }
            }
        }

        /// <summary>
        /// Writes the bullet at the ring cursor from the ship's position and facing, creating it on
        /// first use and reinitialising it after that; with 64 slots, the 65th shot reuses slot 0.
        /// </summary>
        private void Fire() {
            if (RockBlasterGameState.bullets[RockBlasterGameState.lastBullet] == null) {
                RockBlasterGameState.bullets[RockBlasterGameState.lastBullet] = new Bullet(RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
            }
            else {
                RockBlasterGameState.bullets[RockBlasterGameState.lastBullet].Initialise(RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
            }

            RockBlasterGameState.lastBullet++;

            if (RockBlasterGameState.lastBullet >= RockBlasterConstant.ROCK_BLASTER_BULLETS) {
                RockBlasterGameState.lastBullet = 0;
            }
        }

        /// <summary>
        /// Starts a rock on a random edge (0 top, 1 right, 2 bottom, 3 left). Each velocity
        /// component is drawn from -2..2 and multiplied by 0.06, so speed is at most 0.12 cells per
        /// step and can be zero on both axes.
        /// </summary>
        private void SpawnRandomRock() {
            int x, y;
            float vx = random.Next(-2, 3) * RockBlasterConstant.IDLE_SPEED;
            float vy = random.Next(-2, 3) * RockBlasterConstant.IDLE_SPEED;

            switch (random.Next(4)) {
                case 0: {
                        // Random.Next excludes its upper bound, so edge positions run 0..78 across
                        // and 0..38 down.
                        x = random.Next(0, RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH);
                        y = 0;
                        break;
                    }
                case 1: {
                        x = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH;
                        y = random.Next(0, RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT);
                        break;
                    }
                case 2: {
                        x = random.Next(0, RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_WIDTH);
                        y = RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT;
                        break;
                    }
                case 3:
                default: {
                        x = 0;
                        y = random.Next(0, RockBlasterConstant.ROCK_BLASTER_PLAY_AREA_HEIGHT);
                        break;
                    }
            }

            if (RockBlasterGameState.rocks[RockBlasterGameState.lastRock] == null) {
                // Health is drawn from 2 to 9, because the upper bound of 10 is excluded; values 6
                // to 9 make a big rock.
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock] = new Rock(x, y, vx, vy, random.Next(RockBlasterConstant.ROCK_BLASTER_MINIMUM_HEALTH, RockBlasterConstant.ROCK_BLASTER_MAXIMUM_HEALTH));
            }
            else {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock].Initialise(x, y, vx, vy, random.Next(RockBlasterConstant.ROCK_BLASTER_MINIMUM_HEALTH, RockBlasterConstant.ROCK_BLASTER_MAXIMUM_HEALTH));
            }

            RockBlasterGameState.lastRock++;

            if (RockBlasterGameState.lastRock >= RockBlasterConstant.ROCK_BLASTER_ROCKS) {
                RockBlasterGameState.lastRock = 0;
            }
        }

        /// <summary>
        /// Creates a shatter fragment at the given cell with health 2 (5 minus 3), a small rock
        /// that takes two hits, with each velocity component drawn from -2..2 times 0.2, up to 0.4
        /// cells per step.
        /// </summary>
        private void SpawnRock(int x, int y) {
            float vx = random.Next(-2, 3) * RockBlasterConstant.SHATTER_SPEED;
            float vy = random.Next(-2, 3) * RockBlasterConstant.SHATTER_SPEED;

            if (RockBlasterGameState.rocks[RockBlasterGameState.lastRock] == null) {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock] = new Rock(x, y, vx, vy, RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_THRESHOLD - 3);
            }
            else {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock].Initialise(x, y, vx, vy, RockBlasterConstant.ROCK_BLASTER_BIG_ROCK_THRESHOLD - 3);
            }

            RockBlasterGameState.lastRock++;

            if (RockBlasterGameState.lastRock >= RockBlasterConstant.ROCK_BLASTER_ROCKS) {
                RockBlasterGameState.lastRock = 0;
            }
        }

        /// <summary>
        /// Raises the shared high score only when this round beat it; a tie keeps the old value.
        /// </summary>
        private void EndGame() {
            if (RockBlasterGameState.points > GameState.rockBlasterHighScore) {
                GameState.rockBlasterHighScore = RockBlasterGameState.points;
            }
            RockBlasterGameState.alive = false;
        }

        /// <summary>
        /// New arrays drop every bullet and rock at once, so the next simulation step starts from
        /// empty pools.
        /// </summary>
        private void ResetGame() {
            RockBlasterGameState.bullets = new Bullet[RockBlasterConstant.ROCK_BLASTER_BULLETS];
            RockBlasterGameState.rocks = new Rock[RockBlasterConstant.ROCK_BLASTER_ROCKS];
            RockBlasterGameState.alive = true;
            RockBlasterGameState.points = 0;
        }
    }
}
