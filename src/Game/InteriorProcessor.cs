/*
 * Drives the station and ship interiors once per frame. Process toggles transmissions, updates
 * grid movement and the trailing camera, then dispatches on GameState.room to a sub-room
 * processor, or by default to HandleInterior's walking and waypoint keys. The player stands on
 * integer tiles with a heading from 0 to 7 in 45° steps, and the camera follows at eight units per
 * tile. Walking input is read only after the camera catches up. Waypoint keys set seekingWaypoint,
 * ProcessPathFinding walks hop by hop along INTERIOR_NAV_ROUTES, and DetectWaypoint turns arriving
 * at a waypoint with its heading into a room change.
 */
using System;
using Game.RockBlaster;
using Game.MazeBase;
using Game.Spacejack;
namespace Game
{
	class InteriorProcessor
	{
	    /// <summary>
	    /// Set when a step is attempted, and cleared each time the camera has reached the player's
	    /// tile.
	    /// </summary>
	    bool playerMoving;
	    /// <summary>
	    /// True while the last 50 ms tick still moved the camera. Pathfinding waits for it to clear
	    /// before dropping an intermediate waypoint.
	    /// </summary>
	    bool cameraMoving;
	    /// <summary>
	    /// Tile the player stood on before the latest step attempt. A difference after the step
	    /// triggers the airlock and special-tile checks.
	    /// </summary>
	    int lastPlayerX;
	    int lastPlayerZ;
	    /// <summary>
	    /// Camera position and angle when waypoint detection last ran, so detection fires once each
	    /// time the camera settles rather than on every tick.
	    /// </summary>
	    int lastCamera3dX;
	    int lastCamera3dZ;
	    int lastCameraAngleY;
	    /// <summary>
	    /// Timestamps in milliseconds that gate the 50 ms camera-move tick and the 2 ms turn tick.
	    /// </summary>
	    long lastMoveTime;
	    long lastTurnTime;
	    
		Beeper beeper;
		Input input;
		
	    BridgeProcessor bridgeProcessor;
	    CargoBayProcessor cargoBayProcessor;
	    EngineeringProcessor engineeringProcessor;
	    ReadyroomProcessor readyroomProcessor;
	    QuartersProcessor quartersProcessor;
	    ShopProcessor shopProcessor;
		DatabaseProcessor databaseProcessor;
	    BarProcessor barProcessor;
	    BankProcessor bankProcessor;
	    AdminProcessor adminProcessor;
	    RockBlasterProcessor rockBlasterProcessor;
	    MazeBaseProcessor mazeBaseProcessor;
	    SpacejackProcessor spacejackProcessor;
	    
	    /// <summary>
	    /// Each sub-room processor is created once here, and all of them share this Input and
	    /// Beeper.
	    /// </summary>
	    public InteriorProcessor(Input input, Beeper beeper)
	    {
	    	this.input = input;
	    	this.beeper = beeper;
	    	
	        bridgeProcessor = new BridgeProcessor(input, beeper);
	        cargoBayProcessor = new CargoBayProcessor(input, beeper);
	        engineeringProcessor = new EngineeringProcessor(input, beeper);
	        readyroomProcessor = new ReadyroomProcessor(input, beeper);
	        quartersProcessor = new QuartersProcessor(input, beeper);
	        shopProcessor = new ShopProcessor(input, beeper);
	        databaseProcessor = new DatabaseProcessor(input, beeper);
	        barProcessor = new BarProcessor(input, beeper);
	        bankProcessor = new BankProcessor(input, beeper);
	        adminProcessor = new AdminProcessor(input, beeper);
	        rockBlasterProcessor = new RockBlasterProcessor(input, beeper);
	        mazeBaseProcessor = new MazeBaseProcessor(input, beeper);
	        spacejackProcessor = new SpacejackProcessor(input, beeper);
	    }
	    
		public void Process()
	    {
	        long time = ProgramUtil.GetMillis();
	    	
			System system = GameUtil.GetCurrentSystem();
	        Entity entity = GameUtil.GetCurrentEntity(system);
	        
			// R toggles transmissions in every interior room, before the room-specific handler
			// runs.
			if (input.rKey)
			{
				GameUtil.ToggleTransmissions();
			}
			
			// Room 11 skips interior movement, pathfinding and camera easing entirely.
			if (GameState.room != 11)
			{
				ProcessMovement(entity);
				ProcessTimers(time);
			}
			
	        // Rooms without a case, such as room 5 that the sub-rooms return to, fall through to
	        // HandleInterior.
	        switch (GameState.room)
	        {
	        	case 0: databaseProcessor.Process(system, entity); break;
	        	case 1: barProcessor.Process(system, entity); break;
	        	case 3:
	        	case 4:
	        	case 6:
	        	case 8: shopProcessor.Process(entity); break;
	        	case 12: adminProcessor.Process(); break;
	        	case 7:
	        		rockBlasterProcessor.Process();
	        		
					// In rooms 7, 9 and 11 the L key returns to room 1. Leaving room 11 also
					// rebuilds the 3D interior and calls SetRoom(1).
					if (input.lKey)
					{
						GameState.menuChoice = 0;
						GameState.room = 1;
					}
	        		break;
	        	case 10: bankProcessor.Process(); break;
	        	case 11:
	        		mazeBaseProcessor.Process();
					
					if (input.lKey)
					{
						InteriorUtil.SetUp3DInterior();
						GameState.menuChoice = 0;
						GameState.room = 1;
						
						GameUtil.SetRoom(1);
					}
	        		break;
	        	case 9:
	        		spacejackProcessor.Process();
					
					if (input.lKey)
					{
						GameState.menuChoice = 0;
						GameState.room = 1;
					}
					break;
	        	case 13: bridgeProcessor.Process(); break;
	        	case 14: cargoBayProcessor.Process(); break;
	        	case 15: engineeringProcessor.Process(); break;
	        	case 16: quartersProcessor.Process(); break;
	        	case 17: readyroomProcessor.Process(); break;
	        	default: HandleInterior(); break;
	        }
	    }
	    
	    private void HandleInterior()
	    {
	    	// Keys are ignored during key lock or text entry, and the else-if chain lets only one
	    	// navigation key act per call.
	    	if (!ProgramState.typing && !ProgramState.keyLock)
	    	{
		        System system = GameUtil.GetCurrentSystem();
		        Entity entity = GameUtil.GetCurrentEntity(system);
		        bool isPiratePort = GameUtil.IsEntityPiratePort(system, entity);
	    		
	            if (input.oKey)
	            {
	            	// Waypoints 13 and 40 both open the database. An x below 32 seeks 13, and any
	            	// other x seeks 40.
	            	if (GameState.player3dX < 32)
	            		SeekWaypoint(13);
	            	else
	            		SeekWaypoint(40);
	            }
	            else if (input.bKey) SeekWaypoint(0);
		        else if (input.mKey) SeekWaypoint(4);
		        else if (input.cKey) SeekWaypoint(10);
		        else if (input.eKey) SeekWaypoint(19);
		        else if (input.uKey) SeekWaypoint(15);
				else if (input.jKey) SeekWaypoint(8);
		        else if (input.lKey)
		        {
		        	// Leaving is refused while the destruction system is on. Otherwise
		        	// NavigateToExit chooses between walking out and heading to waypoint 39.
		        	if (GameState.destructionSystemOn)
		            	ProgramUtil.SetMessage(ProgramState.language.GetText("cannotLeaveDestructOn"));
		        	else
		            	NavigateToExit(isPiratePort);
		        }

		        // These keys work only inside a station where the ground tile under the transient
		        // player tile is 104, and T also needs a pirate port. N and P share waypoint 26,
		        // which DetectWaypoint splits by entity parity.
		        if (entity != null && entity.type == Constant.ENTITY_TYPE_STATION && entity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) == 104)
				{
					if (input.nKey || input.pKey) SeekWaypoint(26);
			        else if (input.yKey) SeekWaypoint(35);
			        else if (input.spaceKey) SeekWaypoint(28);
			        else if (input.kKey) SeekWaypoint(33);
			        else if (input.iKey) SeekWaypoint(39);
			        else if (input.tKey && isPiratePort) SeekWaypoint(37);
				}
	    	}
	    }
	    
		/// <summary>
		/// A first press sets the seek target for ProcessPathFinding. Pressing the same key again
		/// while that waypoint is still sought jumps straight to it with Set3DToWaypoint. Seeking
		/// is cleared first, so DetectWaypoint then tests every waypoint at the new spot.
		/// </summary>
		private void SeekWaypoint(short waypointIndex)
		{
			if (GameState.seekingWaypoint == waypointIndex)
			{
				GameState.moveToWaypoint = GameState.seekingWaypoint = -1;
				InteriorUtil.Set3DToWaypoint(waypointIndex);
				
				DetectWaypoint();
			}
			else GameState.seekingWaypoint = waypointIndex;
		}
		
	    private void ProcessMovement(Entity entity)
		{
	    	// Any walking key cancels a seek in every room that reaches this point.
	    	if (input.upKey || input.wKey || input.downKey || input.sKey || input.aKey || input.dKey)
	    		GameState.moveToWaypoint = GameState.seekingWaypoint = -1;

            // Controls and pathfinding run only when the camera sits at the player's tile times
            // eight, so each step waits for the camera. A step from x 3 to x 4 moves the camera
            // from 24 to 32, which takes eight 50 ms ticks.
            if (ProgramUtil.IsSimilar(GameState.camera3dX, GameState.player3dX * 8D)
            && ProgramUtil.IsSimilar(GameState.camera3dZ, GameState.player3dZ * 8D))
            {
            	playerMoving = false;
            	
            	// Walking and turning are read only in room 5, and only once the camera faces
            	// heading × 45°, so no new step or turn starts in the middle of a turn.
            	if (GameState.room == 5 && GameState.camera3dAngleY == ProgramUtil.WrapValue(GameState.player3dDirection * 45))
            		ProcessMovementControls(entity);
            	
            	ProcessPathFinding();
            }
		}
		
	    private void ProcessMovementControls(Entity entity)
	    {
	        if (!playerMoving)
	        {
	            if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ)
	            {
	            	lastPlayerX = GameState.player3dX;
	            	lastPlayerZ = GameState.player3dZ;
	            }

		        // Back adds 4, A adds 6 and D adds 2 to the heading before wrapping, which gives
		        // the reverse step and the two sidesteps while the heading itself stays unchanged.
		        if (input.upKey || input.wKey) AttemptToMoveInDirection(entity, GameState.player3dDirection);
		        else if (input.downKey || input.sKey) AttemptToMoveInDirection(entity, ProgramUtil.WrapDirection(GameState.player3dDirection + 4));
		        else if (input.aKey) AttemptToMoveInDirection(entity, ProgramUtil.WrapDirection(GameState.player3dDirection + 6));
		        else if (input.dKey) AttemptToMoveInDirection(entity, ProgramUtil.WrapDirection(GameState.player3dDirection + 2));
	        }
	        
	        // The left and right arrows rotate the heading by one step, wrapping between 0 and 7,
	        // and cancel any seek. The turn timer then animates the camera.
	        if (input.leftKey)
	        {
	            GameState.moveToWaypoint = GameState.seekingWaypoint = -1;
	            if (GameState.player3dDirection > 0) GameState.player3dDirection--;
	            else GameState.player3dDirection = 7;
	        }

	        if (input.rightKey)
	        {
	            GameState.moveToWaypoint = GameState.seekingWaypoint = -1;
	            if (GameState.player3dDirection < 7) GameState.player3dDirection++;
	            else GameState.player3dDirection = 0;
	        }
	    }
	    
	    /// <summary>
	    /// Headings map to grid steps as follows: 0 is +Z, 2 is +X, 4 is −Z, 6 is −X, and the odd
	    /// values are the diagonals between them.
	    /// </summary>
	    private void AttemptToMoveInDirection(Entity entity, byte direction)
	    {
	        playerMoving = true;
	        GameState.moveToWaypoint = GameState.seekingWaypoint = -1;

	        switch (direction)
	        {
	            case 0: 
	                if (InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1)) GameState.player3dZ++;
	                break;
	                
	            // A diagonal step needs both orthogonal neighbours to be passable or diagonal
	            // tiles, and the target itself to be passable, so a step past a solid corner tile
	            // is refused.
	            case 1:
	                if ((InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
	                && (InteriorUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
	                && InteriorUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ + 1))
	                {
	                    GameState.player3dX++;
	                    GameState.player3dZ++;
	                }
	                break;
	                
	            case 2:
	                if (InteriorUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ)) GameState.player3dX++;
	                break;
	                
	            case 3:
	             	if ((InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
	                && (InteriorUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
	                && InteriorUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ - 1))
	             	{
	                    GameState.player3dX++;
	                    GameState.player3dZ--;
	             	}
	                break;
	                
	            case 4:
	                if (InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1)) GameState.player3dZ--;
	                break;
	                
	            case 5:
	                if ((InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
	                && (InteriorUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
	                && InteriorUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ - 1))
	                {
	                    GameState.player3dX--;
	                    GameState.player3dZ--;
	                }
	                break;
	                
	            case 6:
	                if (InteriorUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ)) GameState.player3dX--;
	                break;
	                
	            case 7:
	                if ((InteriorUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
	                && (InteriorUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ)
	                || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
	                && InteriorUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ + 1))
	                {
	                    GameState.player3dX--;
	                    GameState.player3dZ++;
	                }
	                break;
	        }
	        
	        // The airlock and special-tile checks run only after manual steps that actually
	        // changed the tile, never after pathfinding moves.
	        if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ)
            {
                DetectAirlock(entity);
				DetectMagic();
            }
	    }
	    
	    private void DetectWaypoint()
	    {
	    	System system = GameUtil.GetCurrentSystem();
	    	Entity entity = GameUtil.GetCurrentEntity(system);
            bool isPiratePort = GameUtil.IsEntityPiratePort(system, entity);

	        // With no seek active every waypoint is tested, and otherwise only the sought one. A
	        // match needs the same x, z and heading.
	        for (short i = 0; i < Constant.INTERIOR_WAYPOINTS.GetLength(0); i++)
	        {
	            if (GameState.seekingWaypoint == -1 || i == GameState.seekingWaypoint)
	            {
	            	if (Constant.INTERIOR_WAYPOINTS[i, 0] == GameState.player3dX
	            	    && Constant.INTERIOR_WAYPOINTS[i, 1] == GameState.player3dZ
	            	    && Constant.INTERIOR_WAYPOINTS[i, 2] == GameState.player3dDirection)
	            	{
	            		switch (i)
	    	            {
	    	            	case 0:
	    	            		// Each room entry is skipped when the player is already in that
	    	            		// room, so repeated detection doesn't reset per-entry state such
	    	            		// as the bridge chat buffers.
	    	            		if (GameState.room != 13)
	    	            		{
	    			            	GameState.leftBridgeChat = new string[6];
	    			            	GameState.rightBridgeChat = new string[6];
	    	            			GameState.room = 13;
	    	            		}
	    	            		break;
	    	            	
	    	            	case 4:
	    	            		if (GameState.room != 17)
	    	            			GameState.room = 17;
	    	            		break;
	    	            	
	    	            	case 10:
	    	            		if (GameState.room != 14)
	    	            			GameState.room = 14;
	    	            		break;

	    	            	case 13:
	    	            	case 40:
	    	            		EnterDatabase();
	    	            		break;
	    	            	
	    	            	case 15:
	    	            		if (GameState.room != 16)
	    	            		{
	    	            			GameUtil.UpdateCrewFrames();
	    	            			GameState.room = 16;
	    	            		}
	    	            		break;
	    	            	
	    	            	case 19:
	    	            		if (GameState.room != 15)
	    	            			GameState.room = 15;
	    	            		break;

	    	            	case 26:
	    	            		// An even inEntity opens the addons shop, and an odd one opens the
	    	            		// parts shop.
	    	            		if (GameState.inEntity % 2 == 0)
	            					EnterAddonsShop();
	            				else if (GameState.inEntity % 2 == 1)
	            					EnterPartsShop();
	            				break;
	            			
	    	            	case 28:
	    	            		EnterBar();
	    	            		break;
	    	            	
	    	            	case 33:
	    	            		EnterBank();
	    	            		break;
	    	            	
	    	            	case 35:
	    	            		EnterScrapyard();
	    	            		break;
	    	            	
	    	            	case 37:
	    	            		EnterPirateShop();
	    	            		break;
	    	            	
	    	            	case 39:
	    	            		// Room 12, handled by AdminProcessor, opens only while a fine is
	    	            		// owed and the entity is not a pirate port.
	    	            		if (GameState.room != 12 && !isPiratePort && GameState.fine > 0)
	            					GameState.room = 12;
	    	            		break;
	    	            }
	            	}
	            }
	        }
	    }
		
	    private void DetectAirlock(Entity entity)
	    {
			// At tile (28, 32) a message is shown unless the entity is of type 7 and the transient
			// ground tile is 104.
			if (GameState.player3dX == 28 && GameState.player3dZ == 32)
			{
				if (entity == null || entity.type != 7 || entity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) != 104)
					ProgramUtil.SetMessage(ProgramState.language.GetText("airlockDoor"));
			}
	    }
	    
		private void DetectMagic()
		{
			// Standing on (36, 19) shows a message and changes map tile (37, 19), while (36, 20)
			// only shows a message.
			if (GameState.player3dX == 36 && GameState.player3dZ == 19)
			{
				ProgramUtil.SetMessage(ObfuscationUtil.Deobfuscate("8DC5409C6BC0546F9BB27CC5770163BFAAA7C58B70"));
				InteriorUtil.ChangeTile(GameState.spaceStationMap, 37, 19, 4, 6);
			}
			
			if (GameState.player3dX == 36 && GameState.player3dZ == 20)
				ProgramUtil.SetMessage(ObfuscationUtil.Deobfuscate("EB2C0DED8FDF19008AB0BCFFD363DA2EE66BED989CA8BA9E4E0B2F7C456DB32E9C914078001F793B4F0FBC8BECCFC8FA15ADDE221C6FFD7A"));
		}

	    private void ProcessPathFinding()
	    {
	        // This runs once each time the camera settles, so the player advances one tile per
	        // call.
	        if (GameState.seekingWaypoint > -1)
	        {
	            // With no intermediate target, the nearest waypoint by squared distance is chosen,
	            // and the lowest index wins ties. If the player already stands on it,
	            // INTERIOR_NAV_ROUTES[current, goal] gives the next hop instead. For example, at
	            // (3,4) a waypoint at (3,4) has distance 0, so its route entry is used.
	            if (GameState.moveToWaypoint == -1)
	            {
		            int closestDistance = int.MaxValue;
		            short closestWaypoint = -1;
		            
	                for (short i = 0; i < Constant.INTERIOR_WAYPOINTS.GetLength(0); i++)
	                {
	                	int deltaX = GameState.player3dX - Constant.INTERIOR_WAYPOINTS[i, 0];
	                	int deltaZ = GameState.player3dZ - Constant.INTERIOR_WAYPOINTS[i, 1];
	                	int distance = deltaX * deltaX + deltaZ * deltaZ;
	                	
			            if (distance < closestDistance)
			            {
			                closestDistance = distance;
			                closestWaypoint = i;
			            }
	                }
	                
	                if (closestDistance == 0) GameState.moveToWaypoint = Constant.INTERIOR_NAV_ROUTES[closestWaypoint, GameState.seekingWaypoint];
	                else GameState.moveToWaypoint = closestWaypoint;
	            }
	            else
	            {
	                int destinationX = Constant.INTERIOR_WAYPOINTS[GameState.moveToWaypoint, 0];
	                int destinationZ = Constant.INTERIOR_WAYPOINTS[GameState.moveToWaypoint, 1];
	
	                // The heading follows the step so the camera faces the direction of travel. X
	                // and z each change by one, so moves that are off both axes are diagonal.
	                if (destinationX == GameState.player3dX)
	                {
	                    if (destinationZ < GameState.player3dZ) GameState.player3dDirection = 4;
	                    if (destinationZ > GameState.player3dZ) GameState.player3dDirection = 0;
	                }
	
	                if (destinationX < GameState.player3dX)
	                {
	                    if (destinationZ == GameState.player3dZ) GameState.player3dDirection = 6;
	                    if (destinationZ < GameState.player3dZ) GameState.player3dDirection = 5;
	                    if (destinationZ > GameState.player3dZ) GameState.player3dDirection = 7;
	                }
	
	                if (destinationX > GameState.player3dX)
	                {
	                    if (destinationZ == GameState.player3dZ) GameState.player3dDirection = 2;
	                    if (destinationZ < GameState.player3dZ) GameState.player3dDirection = 3;
	                    if (destinationZ > GameState.player3dZ) GameState.player3dDirection = 1;
	                }
	
	                if (destinationX < GameState.player3dX) GameState.player3dX--;
	                if (destinationX > GameState.player3dX) GameState.player3dX++;
	                if (destinationZ < GameState.player3dZ) GameState.player3dZ--;
	                if (destinationZ > GameState.player3dZ) GameState.player3dZ++;
	
	                // Dropping the intermediate target makes the next call find the player at
	                // distance 0 and take the next route hop.
	                if (!cameraMoving && GameState.player3dX == destinationX && GameState.player3dZ == destinationZ)
	                    GameState.moveToWaypoint = -1;
	
	                // DetectWaypoint runs here before the heading is set to the waypoint's, so it
	                // matches only if the arrival heading already equals it. Otherwise clearing
	                // the seek lets the turn timer run detection once the camera finishes turning.
	                if (GameState.player3dX == Constant.INTERIOR_WAYPOINTS[GameState.seekingWaypoint, 0]
	                    && GameState.player3dZ == Constant.INTERIOR_WAYPOINTS[GameState.seekingWaypoint, 1])
	                {
	                    DetectWaypoint();
	                    GameState.player3dDirection = Constant.INTERIOR_WAYPOINTS[GameState.seekingWaypoint, 2];
	                    GameState.moveToWaypoint = GameState.seekingWaypoint = -1;
	                }
	            }
	        }
	    }
	    
	    private void ProcessTimers(long currentTime)
	    {
	    	ProcessMovementTimer(currentTime);
	    	ProcessTurnTimer(currentTime);
	    }
	    
	    private void ProcessMovementTimer(long currentTime)
	    {
			// Every 50 ms the camera moves one unit per axis toward player × 8. When it stops at a
			// new position and no seek is active, DetectWaypoint runs once, which is how walking
			// onto a waypoint by hand enters a room.
			if (currentTime >= lastMoveTime + 50)
			{
				cameraMoving = false;

				if (GameState.camera3dX < GameState.player3dX * 8D)
				{ GameState.camera3dX += 1; cameraMoving = true; }
				
				if (GameState.camera3dX > GameState.player3dX * 8D)
				{ GameState.camera3dX -= 1; cameraMoving = true; }

				if (GameState.camera3dZ < GameState.player3dZ * 8D)
				{ GameState.camera3dZ += 1; cameraMoving = true; }
				
				if (GameState.camera3dZ > GameState.player3dZ * 8D)
				{ GameState.camera3dZ -= 1; cameraMoving = true; }

				if (!cameraMoving)
				{
					if (lastCamera3dX != GameState.camera3dX || lastCamera3dZ != GameState.camera3dZ)
					{
						if (GameState.seekingWaypoint == -1)
							DetectWaypoint();
						
						lastCamera3dX = (int)GameState.camera3dX;
						lastCamera3dZ = (int)GameState.camera3dZ;
					}
				}
				
				lastMoveTime = currentTime;
			}
	    }
	    
	    private void ProcessTurnTimer(long currentTime)
	    {
	    	// Every 2 ms the angle moves 5° toward heading × 45, going the short way around 0/360.
	    	// From 10° toward 315° the angle decreases, and a 45° turn takes nine ticks.
	    	if (currentTime >= lastTurnTime + 2)
	    	{
	            double currentAngle = ProgramUtil.WrapValue(GameState.camera3dAngleY);
	            bool isTurning = false;
	            
	            double desiredAngle = GameState.player3dDirection * 45;

	            if (currentAngle < 180 && desiredAngle > currentAngle + 180)
	            { currentAngle -= 5; isTurning = true; }
	            else if (currentAngle > 180 && desiredAngle < currentAngle - 180)
	            { currentAngle += 5; isTurning = true; }
	            else if (desiredAngle > currentAngle)
	            { currentAngle += 5; isTurning = true; }
	            else if (desiredAngle < currentAngle)
	            { currentAngle -= 5; isTurning = true; }

	        	GameState.camera3dAngleY = currentAngle;
				
				// Detection runs once when a turn ends at a new angle, so turning in place on a
				// waypoint tile can enter its room.
				if (!isTurning && lastCameraAngleY != (int)GameState.camera3dAngleY)
				{
					if (GameState.seekingWaypoint == -1)
						DetectWaypoint();
						
					lastCameraAngleY = (int)GameState.camera3dAngleY;
				}
				
				lastTurnTime = currentTime;
	    	}
	    }
	    
		private void EnterDatabase()
		{
			// The menu, the page and the fade are reset only on entry.
			if (GameState.room != 0)
			{
				GameState.room = 0;
				GameState.currentMenu = null;
				GameState.databasePage = 0;
								
				Graphics2D.RefreshDatabaseFade();
			}
		}
	    
		private void NavigateToExit(bool isPiratePort)
		{
	        // With no fine, or at a pirate port, a nearest waypoint index of 22 or below leaves at
	        // once through ZoomOut. A higher index walks the player to waypoint 22, which has no
	        // DetectWaypoint case, so a further L press is needed to leave. When a fine is owed
	        // elsewhere, the player is sent to waypoint 39 instead.
	        int closestDistance = int.MaxValue;
	        short closestWaypoint = -1;
	        
	        for (short i = 0; i < Constant.INTERIOR_WAYPOINTS.GetLength(0); i++)
            {
	        	int deltaX = GameState.player3dX - Constant.INTERIOR_WAYPOINTS[i, 0];
	        	int deltaZ = GameState.player3dZ - Constant.INTERIOR_WAYPOINTS[i, 1];
	        	int distance = deltaX * deltaX + deltaZ * deltaZ;
	        	
	            if (distance < closestDistance)
	            {
	                closestDistance = distance;
	                closestWaypoint = i;
	            }
            }
	        
	        if (GameState.fine == 0 | isPiratePort)
	        {
	        	if (closestWaypoint <= 22) ZoomOut();
	        	else SeekWaypoint(22);
	        }
	        else SeekWaypoint(39);
		}
		
		private void ZoomOut()
		{
            // Clears any seek so pathfinding stops once the room is set to 5 and the transition
            // starts.
            GameState.room = 5;
            GameState.moveToWaypoint = GameState.seekingWaypoint = -1;
            GameUtil.Transition(GameState.location, 0);
		}
		
		private void EnterAddonsShop()
	    {
	    	// The shop entries set the room and load its menu only if the player isn't already
	    	// there, so repeated detection keeps the current menu state.
	    	if (GameState.room != 4)
	    	{
                GameState.room = 4;
                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
	    	}
	    }
	    
	    private void EnterPartsShop()
	    {
	    	if (GameState.room != 3)
	    	{
                GameState.room = 3;
                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
	    	}
	    }
	    
	    private void EnterScrapyard()
	    {
	    	if (GameState.room != 6)
	    	{
                GameState.room = 6;
                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
	    	}
	    }
	    
		private void EnterBar()
		{
			if (GameState.room != 1)
			{
                GameState.room = 1;
                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
			}
		}
		
	    private void EnterBank()
	    {
	    	if (GameState.room != 10)
	            GameState.room = 10;
	    }
	    
	    private void EnterPirateShop()
	    {
	    	if (GameState.room != 8)
	    	{
	    		Entity entity = GameUtil.GetCurrentEntity(GameUtil.GetCurrentSystem());
	    		
	    		// Item 253 is added to the collectibles only on the first visit, which also
	    		// refreshes the shelves and sets a message and a headline naming the entity. The
	    		// room and menu switch happens on every entry.
	    		if (!AttributeUtil.Contains(GameState.collectibles, 253))
	    		{
	    			AttributeUtil.Add(GameState.collectibles, 253);
	    			InteriorUtil.UpdateInteriorShelves();
	    		
		    		ProgramUtil.SetMessage(ProgramState.language.GetText("collectedCollectible", ProgramState.language.GetTileName(253)));
		    		GameState.headline = ProgramState.language.GetText("eventCollectible") + entity.name;
	            }
	    		
                GameState.room = 8;
                GameState.currentMenu = GameUtil.GetCurrentMenuFromRoom(GameState.room);
	    	}
	    }
	}
}
