/*
 * Runs one game frame and the world simulation behind it. Process handles the escape, Q and
 * function keys, then story and events, then the processor chosen by GameState.location and the
 * one chosen by GameState.perspective, then transmissions and the captain's log, and last the
 * timers. Each timer compares GetMillis against its own stamp and does at most one step per call.
 * The cosmos timer walks GameState.activeTiles and runs ProcessTile on each one. ProcessTile and
 * PickResource pass results only through shared GameState fields (pickedResource,
 * pickedTileResult, pickedFrom coordinates, lastFilledX/Z), so those fields must be reset or
 * written before they are read.
 */
using System;
namespace Game {
  class GameProcessor {
    private Random random;
    /// <summary>
    /// Millisecond stamps of the last transition, cosmos and lerp steps. They start at 0, so each
    /// timer fires on its first call.
    /// </summary>
    private long lastTransitionUpdate;
    private long lastCosmosUpdate;
    private long lastLerpUpdate;
    Beeper beeper;
    Input input;
    private OverviewProcessor overviewProcessor;
    private InteriorProcessor interiorProcessor;
    private CosmosProcessor cosmosProcessor;
    private SystemProcessor systemProcessor;
    private BodyProcessor bodyProcessor;
    private TransmissionsProcessor transmissionsProcessor;
    private CaptainsLogProcessor captainsLogProcessor;
    private StoryProcessor storyProcessor;
    private EventsProcessor eventsProcessor;
    /// <summary>
    /// Every sub-processor gets the same Input, and most get the same Beeper. ResetAutoSave is
    /// called here as well as in ProcessAutosave after each autosave.
    /// </summary>
    public GameProcessor(Input input, Beeper beeper) {
      random = new Random();
      this.input = input;
      this.beeper = beeper;
      overviewProcessor = new OverviewProcessor(input, beeper);
      interiorProcessor = new InteriorProcessor(input, beeper);
      cosmosProcessor = new CosmosProcessor(input, beeper);
      systemProcessor = new SystemProcessor(input, beeper);
      bodyProcessor = new BodyProcessor(input, beeper);
      transmissionsProcessor = new TransmissionsProcessor(input);
      captainsLogProcessor = new CaptainsLogProcessor(input);
      storyProcessor = new StoryProcessor();
      eventsProcessor = new EventsProcessor();
      ProgramUtil.ResetAutoSave();
    }
    /// <summary>
    /// The order matters. ProcessGeneral runs first, so an escape, Q or F5 save starts before the
    /// rest of the frame. The timers run last and see the location and perspective this frame left
    /// behind.
    /// </summary>
    public void Process() {
      ProcessGeneral();
      ProcessLocation();
      ProcessPerspective();
      transmissionsProcessor.Process();
      captainsLogProcessor.Process();
      ProcessTimers();
    }
    /// <summary>
    /// Location 0, 1 and 2 select the cosmos, system and body processors. Any other value runs none
    /// of them this frame.
    /// </summary>
    private void ProcessLocation() {
      switch (GameState.location) {
        case 0:
          cosmosProcessor.Process();
          break;
        case 1:
          systemProcessor.Process();
          break;
        case 2:
          bodyProcessor.Process();
          break;
      }
    }
    /// <summary>
    /// Perspective 0 runs the overview processor and 1 runs the interior processor. Any other value
    /// runs neither.
    /// </summary>
    private void ProcessPerspective() {
      switch (GameState.perspective) {
        case 0:
          overviewProcessor.Process();
          break;
        case 1:
          interiorProcessor.Process();
          break;
      }
    }
    private void ProcessGeneral() {
      // keyLock blocks only the escape/Q save. The story, events and function keys below still run
      // while it is set.
      if (!ProgramState.keyLock) {
        if (input.escapeKey || input.qKey) {
          // Escape or Q saves the game and then goes to the menu, through the transitionToMode
          // that Save stores.
          Save(Constant.MODE_MENU);
        }
      }
      storyProcessor.Process();
      eventsProcessor.Process();
      ProcessFunctionKeys();
    }
    private void ProcessFunctionKeys() {
      if (input.f1Key) {
        ProgramState.showDebug = !ProgramState.showDebug;
      }
      if (input.f3Key) {
        ProgramState.showUi = !ProgramState.showUi;
      }
      if (input.f4Key) {
        // The detail level cycles 0, 1, 2, 0. From 2, adding 1 gives 3, which is above 2 and wraps
        // to 0.
        GameState.detail3dLevel += 1;
        if (GameState.detail3dLevel > 2) {
          GameState.detail3dLevel = 0;
        }
      }
      if (input.f5Key) {
        // F5 saves and then returns to game mode instead of the menu.
        Save(Constant.MODE_GAME);
      }
    }
    /// <summary>
    /// Switches the program into saving mode, resets the menu to the main page and the highlighted
    /// cosmos to 0, clears the message and starts a new save thread. savingTick is 15 on Windows
    /// and 40 elsewhere. transitionToMode is stored after the thread has started.
    /// </summary>
    private void Save(byte transitionToMode) {
      ProgramState.mode = Constant.MODE_SAVING;
      ProgramState.menuMode = Constant.MENU_MAIN;
      GameState.highlightedCosmos = 0;
      ProgramState.savingTick = ProgramState.isWindows ? (short) 15 : (short) 40;
      ProgramUtil.SetMessage(null);
      WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
      WriteUtil.saveThread.Start();
      ProgramState.transitionToMode = transitionToMode;
    }
    private void ProcessTimers() {
      // One timestamp is read and shared, so every timer in this call compares against the same
      // moment.
      long currentTime = ProgramUtil.GetMillis();
      ProcessAutosave(currentTime);
      ProcessTransmissions();
      ProcessTransitions(currentTime);
      ProcessCosmos(currentTime);
      ProcessDestructionTimer(beeper, currentTime);
    }
    /// <summary>
    /// At most one cosmos step runs per 50 ms. When cosmosTick is 0, the active tiles and the
    /// cosmos are processed and the tick is set to 20. It is then decremented at once to 19, so the
    /// next pass comes 20 steps later, which is at least 1000 ms.
    /// </summary>
    private void ProcessCosmos(long currentTime) {
      if (currentTime >= lastCosmosUpdate + 50) {
        if (GameState.cosmosTick == 0) {
          ProcessActiveTiles();
          GameUtil.ProcessCosmos();
          GameState.cosmosTick = 20;
        }
        GameState.cosmosTick -= 1;
        lastCosmosUpdate = currentTime;
      }
      // Every 2 ms or more, the lerped angle steps 0.002 toward galaxyAngle, but only downward. If
      // it is below the target, it stays where it is. The last step can pass the target by up to
      // 0.002.
      if (currentTime >= lastLerpUpdate + 2) {
        if (GameState.lerpedGalaxyAngle > GameState.galaxyAngle) {
          GameState.lerpedGalaxyAngle += -0.002f;
        }
        lastLerpUpdate = currentTime;
      }
    }
    /// <summary>
    /// Runs each active tile from index 0 up to lastActiveTile, exclusive. Slots with SystemIndex
    /// -1 are skipped and leave the last-seen indices alone. The flood-fill state is reset only
    /// when the system or entity differs from the previous processed tile, so consecutive tiles on
    /// one entity share it. A slot is cleared when its entity is null or its air tile is no longer
    /// active.
    /// </summary>
    private void ProcessActiveTiles() {
      int lastSystemIndex = -1;
      int lastEntityIndex = -1;
      GameState.floodFillResets = 0;
      for (int i = 0; i < GameState.lastActiveTile; i++) {
        // cancelFlood and its target are reset for every tile. Only case 113 in ProcessTile points
        // the target at a real source cell, and no earlier tile's flag may carry over.
        GameState.cancelFlood = false;
        GameState.cancelFloodOnX = GameState.pickedFromX;
        GameState.cancelFloodOnZ = GameState.pickedFromZ;
        ActiveTile activeTile = GameState.activeTiles[i];
        if (activeTile.SystemIndex != -1) {
          System system = GameState.systems[activeTile.SystemIndex];
          Entity entity = system.entities[activeTile.EntityIndex];
          if (entity == null) {
            TileUtil.ClearActiveTile(i);
          }
          else {
            if (activeTile.SystemIndex != lastSystemIndex || activeTile.EntityIndex != lastEntityIndex) {
              GameUtil.ResetFloodFill();
            }
            byte groundTile = entity.GetGroundRaw(activeTile.X, activeTile.Z);
            byte airTile = entity.GetAirRaw(activeTile.X, activeTile.Z);
            if (TileUtil.AirTileTypeIsActive(airTile)) {
              // The empty value passed on is 15 on planets and 0 on other entity types. systemLit
              // is false only when the system type is 1, 7 or 3.
              ProcessTile(entity, groundTile, airTile, activeTile.X, activeTile.Z, (entity.type == Constant.ENTITY_TYPE_PLANET) ? (byte) 15 : (byte) 0, (system.type != 1 && system.type != 7 && system.type != 3), i);
            }
            else {
              TileUtil.ClearActiveTile(i);
            }
          }
          lastSystemIndex = activeTile.SystemIndex;
          lastEntityIndex = activeTile.EntityIndex;
        }
      }
      // activeTileTick cycles 0 to 9, one step per pass over the tiles. The checks for a tick
      // divisible by 3 in ProcessTile therefore pass on ticks 0, 3, 6 and 9, which is 4 passes in
      // 10.
      GameState.activeTileTick++;
      if (GameState.activeTileTick > 9) {
        GameState.activeTileTick = 0;
      }
    }
    /// <summary>
    /// Acts on one active tile according to its air tile code. lastFilledX/Z are set to -1 first,
    /// so a placement from an earlier tile can never be taken as this tile's result.
    /// FindLocationToPlace reports its chosen cell through those two fields. An index out of range
    /// anywhere in here is caught and shown as a warning naming the tile, and whatever writes
    /// already happened stay in place.
    /// </summary>
    private void ProcessTile(Entity entity, byte groundTile, byte airTile, int x, int z, byte empty, bool systemLit, int activeTileIndex) {
      GameState.lastFilledX = -1;
      GameState.lastFilledZ = -1;
      try {
        switch (airTile) {
          case 121:
            // Next to tile 17 or 140, on either layer, tile 121 becomes air 103. Its entity loses
            // 25 on rating 1, and a headline is built from the "eventPollution" text and the
            // entity name.
            if (TileUtil.TileIsAdjacentToAir(entity, x, z, 17) || TileUtil.TileIsAdjacentToAir(entity, x, z, 140) || TileUtil.TileIsAdjacentToGround(entity, x, z, 17) || TileUtil.TileIsAdjacentToGround(entity, x, z, 140)) {
              entity.SetAirRaw(x, z, 103);
              GameUtil.ModifyEntityRating(entity, 1, -25);
              GameState.headline = ProgramState.language.GetText("eventPollution") + entity.name;
            }
            else {
              bool useConsumer = false;
              // Otherwise it places a 97 only when next to ground 101 or 100, or air 94 or 122, or
              // when the pass's tick is divisible by 3.
              if (TileUtil.TileIsAdjacentToGround(entity, x, z, 101) || TileUtil.TileIsAdjacentToGround(entity, x, z, 100) || TileUtil.TileIsAdjacentToAir(entity, x, z, 94) || TileUtil.TileIsAdjacentToAir(entity, x, z, 122) || GameState.activeTileTick%3 == 0) {
                useConsumer = true;
              }
              if (useConsumer) {
                GameUtil.FindLocationToPlace(entity, x, z, 192);
                if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                  entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, 97);
                }
              }
            }
            break;
          case 110:
            // Tile 110 places a 127 on every pass. Next to ground 101 or air 17, it places one
            // only on ticks divisible by 3. Nothing is placed in a system where systemLit is
            // false.
            bool useSource = true;
            if (TileUtil.TileIsAdjacentToGround(entity, x, z, 101) || TileUtil.TileIsAdjacentToAir(entity, x, z, 17)) {
              if (GameState.activeTileTick%3 != 0) {
                useSource = false;
              }
            }
            if (useSource) {
              if (systemLit) {
                GameUtil.FindLocationToPlace(entity, x, z, 196);
                if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                  entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, 127);
                }
              }
            }
            break;
          case 111:
            // PickResource finds a neighbouring 1 or 32 for tile 111. The resource must be
            // impassable. The source cell is then emptied and a 127 is placed. This case checks
            // for a resource above -1, not above 0.
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > -1 && !TileUtil.TileIsPassable((byte) GameState.pickedResource)) {
              entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
              GameUtil.FindLocationToPlace(entity, x, z, 196);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, 127);
              }
            }
            break;
          case 105:
          case 106:
            PickResource(entity, groundTile, airTile, x, z);
            // Here the resource must be above 0 and impassable. UseConnectedResource is tried for
            // 97 first, and for 127 only if that succeeds, because && stops at the first false.
            if (GameState.pickedResource > 0 && !TileUtil.TileIsPassable((byte) GameState.pickedResource) && TileUtil.UseConnectedResource(entity, x, z, 97, empty) && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              GameState.suppliedMineFlag = true;
              GameUtil.FindLocationToPlace(entity, x, z, 109);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                GameUtil.ModifyEntityRating(entity, 2, 1);
                // The picked resource is placed at the found cell. Only on tile 106's branch for
                // tile 204 is pickedTileResult set, and then the source cell is replaced with the
                // empty value.
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
                if (GameState.pickedTileResult > -1) {
                  entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, (byte) GameState.pickedTileResult);
                }
              }
            }
            break;
          case 107:
            // pickedFromX2/Z2 are cleared first, because TileIsNearby writes them only when it
            // finds a match. Without this, a partner cell recorded for an earlier tile would be
            // emptied here.
            GameState.pickedFromX2 = GameState.pickedFromZ2 = -1;
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > 0 && !TileUtil.TileIsPassable((byte) GameState.pickedResource) && TileUtil.UseConnectedResource(entity, x, z, 97, empty) && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              GameState.suppliedRefineryFlag = true;
              GameUtil.FindLocationToPlace(entity, x, z, 109);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                GameUtil.ModifyEntityRating(entity, 2, 2);
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
                if (GameState.pickedTileResult > -1) {
                  // The source cell is emptied, and so is the partner cell recorded by
                  // TileIsNearby for the combined results, before GeneratePollution may change one
                  // cell near the tile.
                  entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
                  if (GameState.pickedFromX2 > -1 && GameState.pickedFromZ2 > -1) {
                    entity.SetAirRaw(GameState.pickedFromX2, GameState.pickedFromZ2, empty);
                  }
                }
                GeneratePollution(entity, x, z);
              }
            }
            break;
          case 108:
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > 0 && !TileUtil.TileIsPassable((byte) GameState.pickedResource) && TileUtil.UseConnectedResource(entity, x, z, 97, empty) && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              GameUtil.FindLocationToPlace(entity, x, z, 109);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                GameUtil.ModifyEntityRating(entity, 2, 2);
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
                if (GameState.pickedTileResult > -1) {
                  entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
                }
              }
            }
            break;
          case 205:
            // On a roll of 1 in 100 per pass, tile 205 writes a 204 into one orthogonal neighbour
            // chosen at random, if that neighbour's air is passable.
            if (random.Next(100) == 0) {
              int xMod, zMod;
              int direction = random.Next(4);
              switch (direction) {
                case 0:
                  xMod = 0;
                  zMod = -1;
                  break;
                case 1:
                  xMod = -1;
                  zMod = 0;
                  break;
                case 2:
                  xMod = 0;
                  zMod = 1;
                  break;
                case 3:
                  xMod = 1;
                  zMod = 0;
                  break;
                default:
                  xMod = 0;
                  zMod = 0;
                  break;
              }
              if (TileUtil.TileIsPassable(entity.GetAir(x + xMod, z + zMod))) {
                entity.SetAir(x + xMod, z + zMod, 204);
              }
            }
            break;
          case 204:
            bool destroy = false;
            // Ground 100, 101, 192 and 196 under a 204 become 98 on a moon, 99 on a planet and the
            // empty value on other entities. Ground 205 removes the 204 instead.
            switch (groundTile) {
              case 100:
              case 101:
              case 192:
              case 196:
                switch (entity.type) {
                  case Constant.ENTITY_TYPE_MOON:
                    entity.SetGroundRaw(x, z, 98);
                    break;
                  case Constant.ENTITY_TYPE_PLANET:
                    entity.SetGroundRaw(x, z, 99);
                    break;
                  default:
                    entity.SetGroundRaw(x, z, empty);
                    break;
                }
                break;
              case 205:
                destroy = true;
                break;
            }
            // A 204 next to air 140 is also removed. The ground change above has already been
            // written when this check runs.
            if (entity.GetAir(x, z - 1) == 140 || entity.GetAir(x, z + 1) == 140 || entity.GetAir(x - 1, z) == 140 || entity.GetAir(x + 1, z) == 140) {
              destroy = true;
            }
            if (destroy) {
              entity.SetAirRaw(x, z, empty);
              break;
            }
            // Otherwise the 204 moves one cell: roll 0 to z-1, 2 to z+1, 1 to x+1, 3 to x-1. It
            // moves only inside the bounds, onto non-zero ground and passable air. Its active tile
            // entry is shifted with it, so the next pass finds it at the new cell.
            switch (random.Next(4)) {
              case 0:
                if (z > 0) {
                  if (entity.GetGroundRaw(x, z - 1) != 0 && TileUtil.TileIsPassable(entity.GetAirRaw(x, z - 1))) {
                    entity.SetAirRaw(x, z, empty);
                    entity.SetAirRaw(x, z - 1, airTile);
                    GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], -1);
                  }
                }
                break;
              case 2:
                if (z < entity.GetEditableDepth() - 1) {
                  if (entity.GetGroundRaw(x, z + 1) != 0 && TileUtil.TileIsPassable(entity.GetAirRaw(x, z + 1))) {
                    entity.SetAirRaw(x, z, empty);
                    entity.SetAirRaw(x, z + 1, airTile);
                    GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], 1);
                  }
                }
                break;
              case 1:
                if (x < entity.GetWidth() - 1) {
                  if (entity.GetGroundRaw(x + 1, z) != 0 && TileUtil.TileIsPassable(entity.GetAirRaw(x + 1, z))) {
                    entity.SetAirRaw(x, z, empty);
                    entity.SetAirRaw(x + 1, z, airTile);
                    GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], 1);
                  }
                }
                break;
              case 3:
                if (x > 0) {
                  if (entity.GetGroundRaw(x - 1, z) != 0 && TileUtil.TileIsPassable(entity.GetAirRaw(x - 1, z))) {
                    entity.SetAirRaw(x, z, empty);
                    entity.SetAirRaw(x - 1, z, airTile);
                    GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], -1);
                  }
                }
                break;
            }
            break;
          case 112:
            PickResource(entity, groundTile, airTile, x, z);
            // For tile 112, PickResource looks at one random cell in the 3x3 around the tile. A
            // cell it accepts is emptied once a connected 127 is used.
            if (GameState.pickedTileResult > -1 && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
            }
            break;
          case 124:
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedTileResult > -1 && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              // Tile 124 accepts only air 40 as its source, and each accepted cell adds 5 to
              // rating 0.
              GameUtil.ModifyEntityRating(entity, 0, 5);
              entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
            }
            break;
          case 213:
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > -1) {
              // Tile 213 picks 142 on a roll of 1 in 20 and searches for a place from two cells
              // lower in z. It uses no connected resource and clears no source.
              GameUtil.FindLocationToPlace(entity, x, z - 2, 109);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
              }
            }
            break;
          case 113:
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > -1 && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              // The cancel target is pointed at the source cell before the search. If
              // FindLocationToPlace sets cancelFlood, nothing is written. Otherwise the resource
              // is placed and the source becomes pickedTileResult, or the empty value when none
              // was set.
              GameState.cancelFloodOnX = GameState.pickedFromX;
              GameState.cancelFloodOnZ = GameState.pickedFromZ;
              GameUtil.FindLocationToPlace(entity, x, z, 109);
              if (!GameState.cancelFlood) {
                if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                  entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
                  entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, (GameState.pickedTileResult > -1) ? (byte) GameState.pickedTileResult : empty);
                }
              }
            }
            break;
          case 114:
          case 115:
          case 118:
          case 119:
            // Tiles 114, 115, 118 and 119 are removed when next to 17 or 140. Failing that, when
            // next to 1, a roll of 1 in 100 raises them by one: 114 to 115, 115 to 116, 118 to
            // 119, 119 to 120. PickResource for tile 113 turns 116 back into 115 and 120 back into
            // 119.
            if (TileUtil.TileIsAdjacentToAir(entity, x, z, 17) || TileUtil.TileIsAdjacentToAir(entity, x, z, 140) || TileUtil.TileIsAdjacentToGround(entity, x, z, 17) || TileUtil.TileIsAdjacentToGround(entity, x, z, 140)) {
              entity.SetAir(x, z, empty);
            }
            else if (TileUtil.TileIsAdjacentToAir(entity, x, z, 1) || TileUtil.TileIsAdjacentToGround(entity, x, z, 1)) {
              if (random.Next(100) == 0) {
                entity.SetAir(x, z, (byte) (airTile + 1));
              }
            }
            break;
          case 217:
            // The flag is set on every pass that sees tile 217 and is never cleared here.
            entity.hasChargedEnergyFunnel = true;
            break;
          case 117:
            // As with tile 107, the partner cell is cleared first. PickResource fills
            // pickedFromX3/Z3 whenever it returns 97, so the third clear below never uses an old
            // value.
            GameState.pickedFromX2 = GameState.pickedFromZ2 = -1;
            PickResource(entity, groundTile, airTile, x, z);
            if (GameState.pickedResource > -1 && !TileUtil.TileIsPassable((byte) GameState.pickedResource) && TileUtil.UseConnectedResource(entity, x, z, 127, empty)) {
              GameUtil.FindLocationToPlace(entity, x, z, 109);
              if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1) {
                GameUtil.ModifyEntityRating(entity, 2, 2);
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte) GameState.pickedResource);
                if (GameState.pickedTileResult > -1) {
                  entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, empty);
                  if (GameState.pickedFromX2 > -1 && GameState.pickedFromZ2 > -1) {
                    entity.SetAirRaw(GameState.pickedFromX2, GameState.pickedFromZ2, empty);
                  }
                  if (GameState.pickedFromX3 > -1 && GameState.pickedFromZ3 > -1) {
                    entity.SetAirRaw(GameState.pickedFromX3, GameState.pickedFromZ3, empty);
                  }
                }
              }
            }
            break;
        }
      }
      catch (IndexOutOfRangeException) {
        // The message is a fixed string joined to the language's name for the tile being
        // processed.
        ProgramUtil.SetWarning("Something's going wrong processing " + ProgramState.language.GetTileName(airTile));
      }
    }
    /// <summary>
    /// Picks one cell within 2 on each axis, since Next(-2, 3) returns -2 to 2. Air 15 or 239
    /// becomes 17 and costs 2 on rating 1. Air 17 becomes 15 and gives 2 back, but only while
    /// ratingTourism is above 0. Any other tile is left alone.
    /// </summary>
    private void GeneratePollution(Entity entity, int x, int z) {
      int offsetX = x + random.Next(-2, 3);
      int offsetZ = z + random.Next(-2, 3);
      if (entity.GetAir(offsetX, offsetZ) == 15 || entity.GetAir(offsetX, offsetZ) == 239) {
        entity.SetAir(offsetX, offsetZ, 17);
        GameUtil.ModifyEntityRating(entity, 1, -2);
      }
      else if (entity.GetAir(offsetX, offsetZ) == 17) {
        entity.SetAir(offsetX, offsetZ, 15);
        if (entity.ratingTourism > 0) {
          GameUtil.ModifyEntityRating(entity, 1, 2);
        }
      }
    }
    /// <summary>
    /// Writes its choice to GameState and returns nothing. pickedResource and pickedTileResult
    /// start at -1 and mean nothing was found. pickedFromX/Z point at the source cell only in the
    /// branches that set them; otherwise they keep older values. pickedTileResult 255 marks a found
    /// source in several branches. The 0 set in the default branches fails the above-0 checks in
    /// ProcessTile.
    /// </summary>
    private void PickResource(Entity entity, byte groundTile, byte airTile, int x, int z) {
      GameState.pickedResource = -1;
      GameState.pickedTileResult = -1;
      switch (airTile) {
        case 111:
          // Neighbours are checked left, right, z-1, z+1 for a 1 on either layer, and then in the
          // same order for air 32. A 32 overrides a 1. For example, with ground 1 on the left and
          // air 32 above, the result is 32 from (x, z-1).
          if (entity.GetGround(x - 1, z) == 1 || entity.GetAir(x - 1, z) == 1) {
            GameState.pickedFromX = x - 1;
            GameState.pickedFromZ = z;
            GameState.pickedResource = 1;
          }
          else if (entity.GetGround(x + 1, z) == 1 || entity.GetAir(x + 1, z) == 1) {
            GameState.pickedFromX = x + 1;
            GameState.pickedFromZ = z;
            GameState.pickedResource = 1;
          }
          else if (entity.GetGround(x, z - 1) == 1 || entity.GetAir(x, z - 1) == 1) {
            GameState.pickedFromX = x;
            GameState.pickedFromZ = z - 1;
            GameState.pickedResource = 1;
          }
          else if (entity.GetGround(x, z + 1) == 1 || entity.GetAir(x, z + 1) == 1) {
            GameState.pickedFromX = x;
            GameState.pickedFromZ = z + 1;
            GameState.pickedResource = 1;
          }
          if (entity.GetAir(x - 1, z) == 32) {
            GameState.pickedFromX = x - 1;
            GameState.pickedFromZ = z;
            GameState.pickedResource = 32;
          }
          else if (entity.GetAir(x + 1, z) == 32) {
            GameState.pickedFromX = x + 1;
            GameState.pickedFromZ = z;
            GameState.pickedResource = 32;
          }
          else if (entity.GetAir(x, z - 1) == 32) {
            GameState.pickedFromX = x;
            GameState.pickedFromZ = z - 1;
            GameState.pickedResource = 32;
          }
          else if (entity.GetAir(x, z + 1) == 32) {
            GameState.pickedFromX = x;
            GameState.pickedFromZ = z + 1;
            GameState.pickedResource = 32;
          }
          break;
        case 105:
          // One pass in 10 mines minable ground. Within that, one in 100 yields 144 and the rest
          // yield the ground tile, so 144 comes about once per 1000 passes.
          if (TileUtil.TileIsMinable(groundTile) && random.Next(10) == 0) {
            if (random.Next(100) == 0) {
              GameState.pickedResource = 144;
            }
            else {
              GameState.pickedResource = groundTile;
            }
          }
          break;
        case 106:
          // Extractable ground yields on one pass in 10. Within that, one in 100 gives 129.
          // Otherwise the ground tile is mapped 1 to 32, 11 to 42, 15 to 46 and 16 to 142, and any
          // other value is yielded as it is.
          if (TileUtil.TileIsExtractable(groundTile) && random.Next(10) == 0) {
            if (random.Next(100) == 0) {
              GameState.pickedResource = 129;
            }
            else {
              GameState.pickedResource = groundTile;
              switch (groundTile) {
                case 1:
                  GameState.pickedResource = 32;
                  break;
                case 11:
                  GameState.pickedResource = 42;
                  break;
                case 15:
                  GameState.pickedResource = 46;
                  break;
                case 16:
                  GameState.pickedResource = 142;
                  break;
              }
            }
          }
          else {
            // On every other pass, including every pass over non-extractable ground, a random cell
            // in the 5x5 is checked for a 204. If one is there, it yields 128 and the 204 is
            // replaced with the empty value for the entity type.
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            if (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ) == 204) {
              GameState.pickedTileResult = (entity.type == Constant.ENTITY_TYPE_PLANET) ? 15 : 0;
              GameState.pickedResource = 128;
            }
          }
          break;
        case 107:
          // Looks at one random cell in the 5x5. Air 2 to 14, except 11, maps to a resource, with
          // pickedTileResult 255. Pairs 2 with 6 and 6 with 2 give 65, and 7 with 12 and 12 with 7
          // give 64, when the partner is within 2. TileIsNearby then records the partner so the
          // caller empties it too.
          GameState.pickedFromX = x + random.Next(5) - 2;
          GameState.pickedFromZ = z + random.Next(5) - 2;
          switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ)) {
            case 2:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 6)) {
                GameState.pickedResource = 65;
              }
              else {
                GameState.pickedResource = 33;
              }
              break;
            case 3:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 34;
              break;
            case 4:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 35;
              break;
            case 5:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 36;
              break;
            case 6:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 2)) {
                GameState.pickedResource = 65;
              }
              else {
                GameState.pickedResource = 37;
              }
              break;
            case 7:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 12)) {
                GameState.pickedResource = 64;
              }
              else {
                GameState.pickedResource = 38;
              }
              break;
            case 8:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 39;
              break;
            case 9:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 40;
              break;
            case 10:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 41;
              break;
            case 12:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 7)) {
                GameState.pickedResource = 64;
              }
              else {
                GameState.pickedResource = 43;
              }
              break;
            case 13:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 44;
              break;
            case 14:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 45;
              break;
            default:
              GameState.pickedResource = 0;
              break;
          }
          break;
        case 108:
          GameState.pickedFromX = x + random.Next(5) - 2;
          GameState.pickedFromZ = z + random.Next(5) - 2;
          // This is a straight table from the random cell's air tile to the produced resource.
          // Tiles not listed yield 0, so nothing is produced.
          switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ)) {
            case 32:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 128;
              break;
            case 33:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 129;
              break;
            case 34:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 130;
              break;
            case 35:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 131;
              break;
            case 36:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 132;
              break;
            case 37:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 133;
              break;
            case 38:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 134;
              break;
            case 39:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 135;
              break;
            case 40:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 136;
              break;
            case 41:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 137;
              break;
            case 42:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 138;
              break;
            case 43:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 139;
              break;
            case 44:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 140;
              break;
            case 45:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 141;
              break;
            case 47:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 209;
              break;
            case 64:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 143;
              break;
            case 65:
              GameState.pickedTileResult = 255;
              GameState.pickedResource = 130;
              break;
            default:
              GameState.pickedResource = 0;
              break;
          }
          break;
        case 112:
          // Looks at one random cell in the 3x3, the tile's own cell included.
          GameState.pickedFromX = x + random.Next(3) - 1;
          GameState.pickedFromZ = z + random.Next(3) - 1;
          byte scrapTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
          // && binds tighter than ||, so this accepts tiles below 32 or from 128 to 191. For
          // example, 130 is accepted and 100 is not.
          if (scrapTile < 32 || scrapTile > 127 && scrapTile < 192) {
            GameState.pickedTileResult = scrapTile;
          }
          break;
        case 124:
          GameState.pickedFromX = x + random.Next(3) - 1;
          GameState.pickedFromZ = z + random.Next(3) - 1;
          byte fastScrapTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
          if (fastScrapTile == 40) {
            GameState.pickedTileResult = fastScrapTile;
          }
          break;
        case 213:
          if (random.Next(20) == 0) {
            GameState.pickedResource = 142;
          }
          break;
        case 113:
          GameState.pickedFromX = x + random.Next(5) - 2;
          GameState.pickedFromZ = z + random.Next(5) - 2;
          byte assemblyTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
          // A cell is taken as a plain resource only when its air equals the machine's ground tile
          // and its own ground is 109, and the value is below 32, exactly 97 or 128 to 191. The
          // break leaves the outer switch, so the 116/120 table is skipped.
          if (assemblyTile == groundTile && entity.GetGround(GameState.pickedFromX, GameState.pickedFromZ) == 109) {
            if (assemblyTile < 32 || assemblyTile == 97 || assemblyTile > 127 && assemblyTile < 192) {
              GameState.pickedResource = assemblyTile;
              break;
            }
          }
          switch (assemblyTile) {
            case 116:
              GameState.pickedTileResult = 115;
              GameState.pickedResource = 18;
              break;
            case 120:
              GameState.pickedTileResult = 119;
              GameState.pickedResource = 129;
              break;
          }
          break;
        case 117:
          GameState.pickedFromX = x + random.Next(5) - 2;
          GameState.pickedFromZ = z + random.Next(5) - 2;
          // A 97 needs all three of 65, 133 and 18: one at the random cell and the other two
          // within 2. pickedFromX3/Z3 copy the first partner's position before the second
          // TileIsNearby overwrites pickedFromX2/Z2. pickedTileResult is set to 255 even when the
          // partners are missing, but then pickedResource stays -1 and the caller does nothing.
          switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ)) {
            case 65:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 133)) {
                GameState.pickedFromX3 = GameState.pickedFromX2;
                GameState.pickedFromZ3 = GameState.pickedFromZ2;
                if (TileIsNearby(entity, x, z, 18)) {
                  GameState.pickedResource = 97;
                }
              }
              break;
            case 133:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 65)) {
                GameState.pickedFromX3 = GameState.pickedFromX2;
                GameState.pickedFromZ3 = GameState.pickedFromZ2;
                if (TileIsNearby(entity, x, z, 18)) {
                  GameState.pickedResource = 97;
                }
              }
              break;
            case 18:
              GameState.pickedTileResult = 255;
              if (TileIsNearby(entity, x, z, 133)) {
                GameState.pickedFromX3 = GameState.pickedFromX2;
                GameState.pickedFromZ3 = GameState.pickedFromZ2;
                if (TileIsNearby(entity, x, z, 65)) {
                  GameState.pickedResource = 97;
                }
              }
              break;
            default:
              GameState.pickedResource = 0;
              break;
          }
          break;
      }
    }
    /// <summary>
    /// Scans the 5x5 around (x, z), the centre included, x-major from the lowest corner. The first
    /// match is recorded in pickedFromX2/Z2. Those fields are left unchanged when nothing matches.
    /// </summary>
    private bool TileIsNearby(Entity entity, int x, int z, byte tile) {
      for (int nearbyX = x - 2; nearbyX <= x + 2; nearbyX++) {
        for (int nearbyZ = z - 2; nearbyZ <= z + 2; nearbyZ++) {
          if (entity.GetAir(nearbyX, nearbyZ) == tile) {
            GameState.pickedFromX2 = nearbyX;
            GameState.pickedFromZ2 = nearbyZ;
            return true;
          }
        }
      }
      return false;
    }
    private void ProcessAutosave(long currentTime) {
      // An interval of 10000 ms or less turns autosave off. Unlike Save, this does not change mode
      // or menu state. It only sets savingTick, starts a save thread and restarts the timer.
      if (ProgramState.autosaveInterval > 10000 && currentTime >= ProgramState.lastAutosaveUpdate + ProgramState.autosaveInterval) {
        ProgramState.savingTick = ProgramState.isWindows ? (short) 15 : (short) 40;
        WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
        WriteUtil.saveThread.Start();
        ProgramUtil.ResetAutoSave();
      }
    }
    private void ProcessTransmissions() {
      Transmission transmission = GameUtil.GetCurrentTransmission();
      // While the current transmission is unseen, flashTransmission follows the global flash
      // value. With no transmission or a seen one, it stays true.
      if (transmission != null && !transmission.seen) {
        GameState.flashTransmission = ProgramState.flash;
      }
      else {
        GameState.flashTransmission = true;
      }
    }
    private void ProcessTransitions(long currentTime) {
      // One step at most per 10 ms. Stage 1 moves the door up by 1 until it reaches midScreenY.
      // There the seeking location, perspective and room are applied, and stage 2 moves it back to
      // 0 and ends in stage 0. With midScreenY 300, each half takes at least 3000 ms.
      if (currentTime >= lastTransitionUpdate + 10) {
        switch (ProgramState.transitionStage) {
          case 1:
            ProgramState.transitionDoor += 1;
            if (ProgramState.transitionDoor >= ProgramState.midScreenY) {
              ProgramState.transitionStage = 2;
              GameUtil.SetLocation(GameState.seekingLocation);
              GameState.perspective = GameState.seekingPerspective;
              GameUtil.SetRoom(GameState.seekingRoom);
            }
            break;
          case 2:
            ProgramState.transitionDoor -= 1;
            if (ProgramState.transitionDoor <= 0) {
              ProgramState.transitionStage = 0;
              ProgramState.transitionDoor = 0;
            }
            break;
        }
        lastTransitionUpdate = currentTime;
      }
    }
    public void ProcessDestructionTimer(Beeper beeper, long currentTime) {
      // Runs once per 1000 ms while the countdown is above 0. Above 5 each step beeps 262; at 5
      // and 4 it beeps 294, at 3 330, at 2 349 and at 1 392. Each step lowers the count and
      // updates the interior readout. The step from 1 to 0 calls SelfDestruct.
      if (currentTime >= GameState.lastCountdownTime + 1000) {
        if (GameState.destructionCountdown > 0) {
          if (GameState.destructionCountdown <= 5) {
            switch (GameState.destructionCountdown) {
              case 1:
                beeper.Beep(392, 50);
                break;
              case 2:
                beeper.Beep(349, 50);
                break;
              case 3:
                beeper.Beep(330, 50);
                break;
              case 4:
              default:
                beeper.Beep(294, 50);
                break;
            }
          }
          else {
            beeper.Beep(262, 50);
          }
          GameState.destructionCountdown -= 1;
          InteriorUtil.UpdateInteriorCountdownReadout();
          if (GameState.destructionCountdown <= 0) {
            GameUtil.SelfDestruct();
          }
        }
        // The stamp moves on every second even when no countdown is running.
        GameState.lastCountdownTime = currentTime;
      }
    }
  }
}
