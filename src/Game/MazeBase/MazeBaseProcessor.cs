/*
 * Advances the maze game by one frame. Process picks a handler from MazeBaseGameState.state: the
 * menu and end screens wait for a key, and the game handler reads input only once the camera has
 * reached the player's tile and facing. Input changes the player's tile and direction in GameState
 * at once, and a fixed set of timers then slides the camera, turns its angle, moves and steers
 * baddies, applies their attacks, animates the avatar and counts down HUD effects. Pickups, doors,
 * exits and kills update the counters in MazeBaseGameState and remove entities from both the
 * entity array and the 3D geometry.
 */
using System;

namespace Game.MazeBase
{
    /// <summary>
    /// Holds the per-game timing and input bookkeeping. The world, player and camera themselves
    /// live in the static GameState and MazeBaseGameState, which MazeBaseRenderer reads.
    /// </summary>
    class MazeBaseProcessor
    {
        /// <summary>
        /// Set when a move is attempted and cleared by ProcessMovement once the camera has reached
        /// the player's tile again.
        /// </summary>
        private bool playerMoving = false;
        /// <summary>
        /// Holds the space key's state from the last time the controls were read. An attack fires
        /// only on the frame where space goes from up to down, so holding it strikes once.
        /// </summary>
        private bool keyLock = false;

        /// <summary>
        /// The tile where CheckFeet last ran. Pickups underfoot are checked once per tile entered,
        /// not every frame.
        /// </summary>
        private int lastPlayerX;
        private int lastPlayerZ;

        /// <summary>
        /// Last-run timestamps in milliseconds from ProgramUtil.GetMillis, one per timer. Each
        /// timer compares its own timestamp with its interval constant, so the timers fire
        /// independently of each other and of the frame rate.
        /// </summary>
        private long lastFidgetTime = 0;
        private long lastMoveTime = 0;
        private long lastTurnTime = 0;
        private long lastBaddyAttackTime = 0;
        private long lastPlayerAttackTime = 0;
        private long lastEntityThinkTime = 0;
        private long lastEntityMoveTime = 0;

        private readonly Random random;
        private Beeper beeper;
        private Input input;

        /// <summary>
        /// The Random is created here and is used only by the avatar fidget timer.
        /// </summary>
        public MazeBaseProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            this.random = new Random();
        }

        /// <summary>
        /// Called once per frame. Every handler is skipped while ProgramState.typing is set, so
        /// text entry elsewhere does not move the player or start a game.
        /// </summary>
        public void Process()
        {
            long currentTime = ProgramUtil.GetMillis();
            if (!ProgramState.typing)
            {
                switch (MazeBaseGameState.state)
                {
                    case MazeBaseConstant.STATE_MENU:
                        ProcessMenu();
                        break;
                    case MazeBaseConstant.STATE_GAME:
                        ProcessGame(currentTime);
                        break;
                    case MazeBaseConstant.STATE_WIN:
                        ProcessEnd();
                        break;
                    case MazeBaseConstant.STATE_LOSE:
                        ProcessEnd();
                        break;
                    // Any state value not listed is treated as the menu.
                    default:
                        ProcessMenu();
                        break;
                }
            }
        }

        /// <summary>
        /// The N key starts a run: level 0, no points, 10 health (the HUD draws 10 health cells).
        /// It then builds the first map and snaps the camera.
        /// </summary>
        private void ProcessMenu()
        {
            if (input.nKey)
            {
                MazeBaseGameState.level = 0;
                MazeBaseGameState.points = 0;
                MazeBaseGameState.health = 10;
                MazeBaseGenerationUtil.CreateNewMap();
                InteriorUtil.UpdateCamera();
            }
        }

        /// <summary>
        /// Input is handled before the timers in the same frame, so a newly chosen tile starts
        /// being approached by the camera in that frame.
        /// </summary>
        private void ProcessGame(long currentTime)
        {
            ProcessMovement();
            ProcessTimers(currentTime);
        }

        /// <summary>
        /// The win and lose screens share this handler; the B key returns to the menu.
        /// </summary>
        private void ProcessEnd()
        {
            if (input.bKey)
            {
                MazeBaseGameState.state = MazeBaseConstant.STATE_MENU;
            }
        }

        /// <summary>
        /// Controls are read only when the camera sits on 8 times the player's tile on both axes
        /// and its angle equals the facing times 45. This makes each key press commit to one full
        /// tile step or one 45-degree turn. The angle test is an exact equality; it can still be
        /// met because the turn timer moves in 5-degree steps and 45 is 9 of those steps.
        /// </summary>
        private void ProcessMovement()
        {
            if (ProgramUtil.IsSimilar(GameState.camera3dX, 8 * GameState.player3dX) && ProgramUtil.IsSimilar(GameState.camera3dZ, 8 * GameState.player3dZ) && GameState.camera3dAngleY == ProgramUtil.WrapValue(GameState.player3dDirection * 45))
            {
                playerMoving = false;
                ProcessMovementControls();
            }
        }

        /// <summary>
        /// Movement keys map to directions relative to the facing, on a 0–7 compass of 45-degree
        /// steps. Forward adds 0, back adds 4, A adds 6 and D adds 2, each passed through
        /// WrapDirection. For example, facing 1, D asks for direction 3. A and D also set the
        /// side-facing avatar frame.
        /// </summary>
        private void ProcessMovementControls()
        {
            if (!playerMoving)
            {
                // Runs CheckFeet on the first settled frame after the player's tile has changed,
                // before any new move is taken.
                if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ)
                {
                    CheckFeet();
                    lastPlayerX = GameState.player3dX;
                    lastPlayerZ = GameState.player3dZ;
                }
                if (input.upKey || input.wKey)
                {
                    AttemptToMoveInDirection(GameState.player3dDirection);
                }
                else if (input.downKey || input.sKey)
                {
                    AttemptToMoveInDirection(ProgramUtil.WrapDirection(GameState.player3dDirection + 4));
                }
                else if (input.aKey)
                {
                    AttemptToMoveInDirection(ProgramUtil.WrapDirection(GameState.player3dDirection + 6));
                    MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO : MazeBaseConstant.PLAYER_RIGHT;
                }
                else if (input.dKey)
                {
                    AttemptToMoveInDirection(ProgramUtil.WrapDirection(GameState.player3dDirection + 2));
                    MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO : MazeBaseConstant.PLAYER_LEFT;
                }
            }
            // The arrow keys turn the facing by one step, wrapping 0 to 7 and 7 to 0. Only
            // GameState.player3dDirection changes here; the camera angle catches up later in
            // ProcessTurnTimer, and no new input is read until it does.
            if (input.leftKey)
            {
                if (GameState.player3dDirection > 0)
                {
                    GameState.player3dDirection--;
                }
                else
                {
                    GameState.player3dDirection = 7;
                }
                MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO : MazeBaseConstant.PLAYER_RIGHT;
            }
            if (input.rightKey)
            {
                if (GameState.player3dDirection < 7)
                {
                    GameState.player3dDirection++;
                }
                else
                {
                    GameState.player3dDirection = 0;
                }
                MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO : MazeBaseConstant.PLAYER_LEFT;
            }
            // An attack resets the sword animation to 20, which ProcessUiTimer counts down. Only
            // the four straight facings name a target square; with a diagonal facing the switch
            // matches no case, so the swing hits nothing.
            if (!keyLock && input.spaceKey)
            {
                beeper.BeepMessage();
                MazeBaseGameState.attacking = true;
                MazeBaseGameState.swordPosition = 20;
                switch (GameState.player3dDirection)
                {
                    case Constant.FACING_NORTH:
                        CheckTileAtCoordinate(GameState.player3dX, GameState.player3dZ + 1);
                        CheckEntityAtCoordinate(GameState.player3dX, GameState.player3dZ + 1);
                        break;
                    case Constant.FACING_EAST:
                        CheckTileAtCoordinate(GameState.player3dX + 1, GameState.player3dZ);
                        CheckEntityAtCoordinate(GameState.player3dX + 1, GameState.player3dZ);
                        break;
                    case Constant.FACING_SOUTH:
                        CheckTileAtCoordinate(GameState.player3dX, GameState.player3dZ - 1);
                        CheckEntityAtCoordinate(GameState.player3dX, GameState.player3dZ - 1);
                        break;
                    case Constant.FACING_WEST:
                        CheckTileAtCoordinate(GameState.player3dX - 1, GameState.player3dZ);
                        CheckEntityAtCoordinate(GameState.player3dX - 1, GameState.player3dZ);
                        break;
                }
            }
            // Recorded after the attack check, so the next settled frame sees this frame's space
            // state as the previous one.
            keyLock = input.spaceKey;
        }

        /// <summary>
        /// Collects every points or key entity on the player's tile: it plays a sound, bumps the
        /// counter, flashes the vignette with colour 10 and removes the entity. Removing only nulls
        /// the array slot, so the loop index stays valid.
        /// </summary>
        private void CheckFeet()
        {
            for (int i = 0; i < GameState.entityCount3d; i++)
            {
                Entity3D entity = GameState.entities3d[i];
                if (entity != null && entity.tileX == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                {
                    switch (entity.type)
                    {
                        case MazeBaseConstant.ENT_POINTS:
                            beeper.BeepAcknowledge();
                            MazeBaseGameState.points++;
                            Vignette(10);
                            RemoveEntity(i);
                            break;

                        case MazeBaseConstant.ENT_KEY:
                            beeper.BeepAcknowledge();
                            MazeBaseGameState.keys++;
                            Vignette(10);
                            RemoveEntity(i);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the wall tile in front of the player when attacking. An exit advances the level.
        /// A door opens by replacing its tile through InteriorUtil.ChangeTile; it costs a key, but
        /// in unlimited mode it opens even with no keys, and a key is spent only if one is held.
        /// </summary>
        private void CheckTileAtCoordinate(int x, int z)
        {
            switch (GameState.wall3dTiles[x, z])
            {
                case MazeBaseConstant.TYPE_EXIT:
                    NextLevel();
                    break;

                case MazeBaseConstant.TYPE_DOOR:
                    if (MazeBaseGameState.keys > 0 || GameState.unlimitedMode)
                    {
                        if (MazeBaseGameState.keys > 0)
                        {
                            MazeBaseGameState.keys--;
                        }
                        InteriorUtil.ChangeTile(MazeBaseGameState.geometry, x, z, 16, 53);
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.SetMessage(ProgramState.language.GetText("mazeBaseKey"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Finds every entity on the struck square. Points and keys are collected just as CheckFeet
        /// does, and a baddy is removed in a single hit with no sound or vignette.
        /// </summary>
        private void CheckEntityAtCoordinate(int x, int z)
        {
            for (int i = 0; i < GameState.entityCount3d; i++)
            {
                Entity3D entity = GameState.entities3d[i];
                if (entity != null && entity.tileX == x && entity.tileZ == z)
                {
                    switch (entity.type)
                    {
                        case MazeBaseConstant.ENT_POINTS:
                            beeper.BeepAcknowledge();
                            MazeBaseGameState.points++;
                            Vignette(10);
                            RemoveEntity(i);
                            break;

                        case MazeBaseConstant.ENT_KEY:
                            beeper.BeepAcknowledge();
                            MazeBaseGameState.keys++;
                            Vignette(10);
                            RemoveEntity(i);
                            break;

                        case MazeBaseConstant.ENT_BADDY:
                            RemoveEntity(i);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the player one tile at most, by changing only the tile coordinates. The camera
        /// glides there later in ProcessMovementTimer. playerMoving is set even when the move is
        /// blocked.
        /// </summary>
        private void AttemptToMoveInDirection(byte direction)
        {
            playerMoving = true;
            try
            {
                // Writes 15 into texture 51's bitmap at a cell found from the tile before the
                // move: X is mirrored as 25 minus X and Z is shifted by 6, so tile (3,4) gives
                // cell [22,10]. Any exception, such as an index outside the bitmap, is ignored so
                // movement still goes ahead.
                Resource.wallTextures[51].bitmap[25 - GameState.player3dX, GameState.player3dZ + 6] = 15;
            }
            catch (Exception) { }

            // Each diagonal step needs the target tile to be passable. It also needs both straight
            // neighbours it passes between to be passable or diagonal tiles, so the player cannot
            // squeeze between two solid corners. Tile x+1 is treated as east and z+1 as north.
            switch (direction)
            {
                case Constant.FACING_NORTH:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        GameState.player3dZ++;
                    }
                    break;

                case Constant.FACING_NORTH_EAST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ + 1))
                            {
                                GameState.player3dX++;
                                GameState.player3dZ++;
                            }
                        }
                    }
                    break;

                case Constant.FACING_EAST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ))
                    {
                        GameState.player3dX++;
                    }
                    break;

                case Constant.FACING_SOUTH_EAST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ - 1))
                            {
                                GameState.player3dX++;
                                GameState.player3dZ--;
                            }
                        }
                    }
                    break;

                case Constant.FACING_SOUTH:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        GameState.player3dZ--;
                    }
                    break;

                case Constant.FACING_SOUTH_WEST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ - 1))
                            {
                                GameState.player3dX--;
                                GameState.player3dZ--;
                            }
                        }
                    }
                    break;

                case Constant.FACING_WEST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ))
                    {
                        GameState.player3dX--;
                    }
                    break;

                case Constant.FACING_NORTH_WEST:
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ + 1))
                            {
                                GameState.player3dX--;
                                GameState.player3dZ++;
                            }
                        }
                    }
                    break;
            }

            try
            {
                // Writes 6 at the cell for the tile after the move, using the same mapping as
                // before the move. When the move is blocked, this overwrites the cell that was
                // just set to 15.
                Resource.wallTextures[51].bitmap[25 - GameState.player3dX, GameState.player3dZ + 6] = 6;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Every timer runs every game frame. Each one does its own interval check, and the order
        /// only matters where two of them touch the same state in the same frame.
        /// </summary>
        private void ProcessTimers(long currentTime)
        {
            ProcessMovementTimer(currentTime);
            ProcessTurnTimer(currentTime);
            ProcessEntityThinkingTimer(currentTime);
            ProcessEntityMovementTimer(currentTime);
            ProcessEntityAttackingTimer(currentTime);
            ProcessAvatarTimer(currentTime);
            ProcessUiTimer(currentTime);
        }

        /// <summary>
        /// Steps the camera one unit per axis toward 8 times the player's tile on each tick. A
        /// straight move of one tile takes 8 ticks, and a diagonal move takes the same 8 because
        /// both axes step together. The timestamp is set to the current time, not advanced by the
        /// interval, so a slow frame delays later ticks rather than causing catch-up ticks.
        /// </summary>
        private void ProcessMovementTimer(long currentTime)
        {
            if (currentTime >= lastMoveTime + MazeBaseConstant.INTERNAL_MOVE_INTERVAL)
            {
                if (GameState.camera3dX < 8 * GameState.player3dX)
                {
                    GameState.camera3dX++;
                }
                if (GameState.camera3dX > 8 * GameState.player3dX)
                {
                    GameState.camera3dX--;
                }
                if (GameState.camera3dZ < 8 * GameState.player3dZ)
                {
                    GameState.camera3dZ++;
                }
                if (GameState.camera3dZ > 8 * GameState.player3dZ)
                {
                    GameState.camera3dZ--;
                }
                lastMoveTime = currentTime;
            }
        }

        /// <summary>
        /// Turns the camera 5 degrees per tick toward the facing times 45, so one 45-degree turn
        /// takes 9 ticks. The north case is written on both sides of zero: angles from 315 upward
        /// rise toward 360, and angles in (0, 45] fall toward 0. The value is wrapped by WrapValue
        /// before the comparison.
        /// </summary>
        private void ProcessTurnTimer(long currentTime)
        {
            if (currentTime >= lastTurnTime + MazeBaseConstant.INTERNAL_TURN_INTERVAL)
            {
                double angle = ProgramUtil.WrapValue(GameState.camera3dAngleY);
                switch (GameState.player3dDirection)
                {
                    case Constant.FACING_NORTH:
                        if (angle >= 315 && angle < 362)
                        {
                            angle += 5;
                        }
                        else if (angle <= 45 && angle > 0)
                        {
                            angle -= 5;
                        }
                        break;

                    case Constant.FACING_NORTH_EAST:
                    case Constant.FACING_EAST:
                    case Constant.FACING_SOUTH_EAST:
                    case Constant.FACING_SOUTH:
                    case Constant.FACING_SOUTH_WEST:
                    case Constant.FACING_WEST:
                        if (angle < GameState.player3dDirection * 45)
                        {
                            angle += 5;
                        }
                        else if (angle > GameState.player3dDirection * 45)
                        {
                            angle -= 5;
                        }
                        break;

                    case Constant.FACING_NORTH_WEST:
                        if (angle > 315 || angle <= 0)
                        {
                            angle -= 5;
                        }
                        else if (angle < 315)
                        {
                            angle += 5;
                        }
                        break;
                }
                GameState.camera3dAngleY = angle;
                lastTurnTime = currentTime;
            }
        }

        /// <summary>
        /// A baddy chooses a new step only while it is settled on its tile, meaning its real
        /// position matches 8 times its tile. It steps toward the player only when the player is
        /// exactly two tiles away in a straight line. For example, a baddy at (5,3) with the player
        /// at (3,3) tries to move west. Whether the step happens is left to
        /// MiniGameUtil.AttemptToMoveEntityInDirection.
        /// </summary>
        private void ProcessEntityThinkingTimer(long currentTime)
        {
            if (currentTime >= lastEntityThinkTime + MazeBaseConstant.ENTITY_THINK_TICK)
            {
                for (int i = 0; i < GameState.entityCount3d; i++)
                {
                    Entity3D entity = GameState.entities3d[i];
                    if (entity != null && entity.type == MazeBaseConstant.ENT_BADDY)
                    {
                        if (ProgramUtil.IsSimilar(entity.realX, 8 * entity.tileX) && ProgramUtil.IsSimilar(entity.realZ, 8 * entity.tileZ))
                        {
                            if (entity.tileX - 2 == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                            {
                                MiniGameUtil.AttemptToMoveEntityInDirection(entity, Constant.FACING_WEST);
                            }
                            if (entity.tileX + 2 == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                            {
                                MiniGameUtil.AttemptToMoveEntityInDirection(entity, Constant.FACING_EAST);
                            }
                            if (entity.tileX == GameState.player3dX && entity.tileZ - 2 == GameState.player3dZ)
                            {
                                MiniGameUtil.AttemptToMoveEntityInDirection(entity, Constant.FACING_SOUTH);
                            }
                            if (entity.tileX == GameState.player3dX && entity.tileZ + 2 == GameState.player3dZ)
                            {
                                MiniGameUtil.AttemptToMoveEntityInDirection(entity, Constant.FACING_NORTH);
                            }
                        }
                    }
                }
                lastEntityThinkTime = currentTime;
            }
        }

        /// <summary>
        /// Slides each baddy's real position one unit per axis toward 8 times its tile, the same
        /// glide the camera uses. MiniGameUtil.UpdateEntity is then called for every baddy on every
        /// tick, whether or not it moved.
        /// </summary>
        private void ProcessEntityMovementTimer(long currentTime)
        {
            if (currentTime >= lastEntityMoveTime + MazeBaseConstant.ENTITY_MOVE_TICK)
            {
                for (int i = 0; i < GameState.entityCount3d; i++)
                {
                    Entity3D entity = GameState.entities3d[i];
                    if (entity != null && entity.type == MazeBaseConstant.ENT_BADDY)
                    {
                        if (entity.realX < 8 * entity.tileX)
                        {
                            entity.realX++;
                        }
                        if (entity.realX > 8 * entity.tileX)
                        {
                            entity.realX--;
                        }
                        if (entity.realZ < 8 * entity.tileZ)
                        {
                            entity.realZ++;
                        }
                        if (entity.realZ > 8 * entity.tileZ)
                        {
                            entity.realZ--;
                        }

                        MiniGameUtil.UpdateEntity(entity);
                    }
                }
                lastEntityMoveTime = currentTime;
            }
        }

        /// <summary>
        /// Scans the whole entity array, not just the first entityCount3d entries. A baddy on the
        /// player's tile or next to it in one of the four straight directions costs one health. The
        /// break means at most one health is lost per tick, however many baddies are adjacent.
        /// </summary>
        private void ProcessEntityAttackingTimer(long currentTime)
        {
            if (currentTime >= lastBaddyAttackTime + MazeBaseConstant.BADDY_ATTACK_TICK)
            {
                foreach (Entity3D entity in GameState.entities3d)
                {
                    if (entity != null && entity.type == MazeBaseConstant.ENT_BADDY)
                    {
                        if (entity.tileX == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                        {
                            TakeHealth();
                            break;
                        }
                        if (entity.tileX == GameState.player3dX - 1 && entity.tileZ == GameState.player3dZ)
                        {
                            TakeHealth();
                            break;
                        }
                        if (entity.tileX == GameState.player3dX + 1 && entity.tileZ == GameState.player3dZ)
                        {
                            TakeHealth();
                            break;
                        }
                        if (entity.tileX == GameState.player3dX && entity.tileZ - 1 == GameState.player3dZ)
                        {
                            TakeHealth();
                            break;
                        }
                        if (entity.tileX == GameState.player3dX && entity.tileZ + 1 == GameState.player3dZ)
                        {
                            TakeHealth();
                            break;
                        }
                    }
                }
                lastBaddyAttackTime = currentTime;
            }
        }

        /// <summary>
        /// On each fidget tick there is a 1-in-10 chance to swap between the standing and lifted
        /// frame on the same side. Any other frame, such as the damaged frame, resets to
        /// right-facing standing. The doggos flag picks the matching frame set in every comparison.
        /// </summary>
        private void ProcessAvatarTimer(long currentTime)
        {
            if (currentTime >= lastFidgetTime + MiniGameConstant.FIDGET_TICK)
            {
                if (random.Next(10) == 0)
                {
                    if (MazeBaseGameState.playerFrame == (GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO : MazeBaseConstant.PLAYER_RIGHT))
                    {
                        MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO_LIFT : MazeBaseConstant.PLAYER_RIGHT_LIFT;
                    }
                    else if (MazeBaseGameState.playerFrame == (GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO : MazeBaseConstant.PLAYER_LEFT))
                    {
                        MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO_LIFT : MazeBaseConstant.PLAYER_LEFT_LIFT;
                    }
                    else if (MazeBaseGameState.playerFrame == (GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO_LIFT : MazeBaseConstant.PLAYER_RIGHT_LIFT))
                    {
                        MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO : MazeBaseConstant.PLAYER_RIGHT;
                    }
                    else if (MazeBaseGameState.playerFrame == (GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO_LIFT : MazeBaseConstant.PLAYER_LEFT_LIFT))
                    {
                        MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_LEFT_DOGGO : MazeBaseConstant.PLAYER_LEFT;
                    }
                    else
                    {
                        MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_RIGHT_DOGGO : MazeBaseConstant.PLAYER_RIGHT;
                    }
                }
                lastFidgetTime = currentTime;
            }
        }

        /// <summary>
        /// One shared tick counts down the sword animation and the vignette, both stopping at zero.
        /// It also clears attacking, so the flag stays set only until the next UI tick.
        /// </summary>
        private void ProcessUiTimer(long currentTime)
        {
            if (currentTime >= lastPlayerAttackTime + MazeBaseConstant.PLAYER_ATTACK_TICK)
            {
                if (MazeBaseGameState.swordPosition > 0)
                {
                    MazeBaseGameState.swordPosition--;
                }
                if (MazeBaseGameState.vignetteTicks > 0)
                {
                    MazeBaseGameState.vignetteTicks--;
                }
                MazeBaseGameState.attacking = false;
                lastPlayerAttackTime = currentTime;
            }
        }

        /// <summary>
        /// Clears the entity's node and the first face whose nodeIndexA is that node, which takes
        /// the entity out of the rendered geometry. It then nulls the array slot. Slots are never
        /// compacted, and every loop over entities skips null slots.
        /// </summary>
        private static void RemoveEntity(int index)
        {
            Entity3D entity = GameState.entities3d[index];
            MazeBaseGameState.geometry.nodes[entity.node] = null;
            for (int i = 0; i < MazeBaseGameState.geometry.lastFace; i++)
            {
                Face3D face = MazeBaseGameState.geometry.faces[i];
                if (face != null && face.nodeIndexA == entity.node)
                {
                    MazeBaseGameState.geometry.faces[i] = null;
                    break;
                }
            }
            GameState.entities3d[index] = null;
        }

        /// <summary>
        /// Health never goes below zero. While some health remains, a hit shows the damaged frame,
        /// beeps and flashes vignette colour 4. The hit that reaches zero plays a 220, 50 beep
        /// instead and switches to the lose state.
        /// </summary>
        private void TakeHealth()
        {
            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.health--;
            }
            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.playerFrame = GameState.doggos ? MazeBaseConstant.PLAYER_DAMAGED_DOGGO : MazeBaseConstant.PLAYER_DAMAGED;
                beeper.BeepError();
                Vignette(4);
            }
            else
            {
                beeper.Beep(220, 50);
                MazeBaseGameState.state = MazeBaseConstant.STATE_LOSE;
            }
        }

        /// <summary>
        /// The level count is the length of POINTS_PER_LEVEL. With a length of 5, levels 0 to 3
        /// lead to a new map, and reaching the exit on level 4 switches to the win state.
        /// </summary>
        private void NextLevel()
        {
            if (MazeBaseGameState.level < MazeBaseConstant.POINTS_PER_LEVEL.Length - 1)
            {
                MazeBaseGameState.level++;
                MazeBaseGenerationUtil.CreateNewMap();
            }
            else
            {
                MazeBaseGameState.state = MazeBaseConstant.STATE_WIN;
            }
        }

        /// <summary>
        /// Starts a coloured screen border that MazeBaseRenderer.DrawUi shows while vignetteTicks
        /// is above zero; ProcessUiTimer counts it down.
        /// </summary>
        private void Vignette(short vignetteColour)
        {
            MazeBaseGameState.vignetteColour = vignetteColour;
            MazeBaseGameState.vignetteTicks = MazeBaseConstant.VIGNETTE_TIME;
        }
    }
}
