/*
 * Renders the close-up view of the entity the player is in: space background, a rear and a front
 * cloud shell, the body's tile grid, the ship, particles and the on-screen interface. Draw is the
 * entry point for each frame. It first fills this instance's geometry and cloud fields from the
 * entity type and nudges the shared camera. It then calls the layer methods back to front, so
 * later layers draw over earlier ones. Those fields are state shared by Draw, DrawBody, DrawClouds
 * and DrawFlippers, so the helpers only get correct offsets after Draw has set them for the
 * current entity. Almost all other input is read from the static GameState and ProgramState.
 */
namespace Game
{
	internal class BodyRenderer
	{
		/// <summary>
		/// Glyph colours for the cloud shells. DrawClouds picks one by whether the layer is in
		/// front and whether the cloud cell counts as lit; Draw sets them per entity type.
		/// </summary>
		private short litFrontCloudColour;
		private short litRearCloudColour;
		private short dimFrontCloudColour;
		private short dimRearCloudColour;
		
		/// <summary>
		/// halfDepth centres the body vertically in DrawBody and DrawFlippers; quarterWidth is only
		/// read to seed cloudSphereSize for moons and planets.
		/// </summary>
		private int halfDepth;
		private int quarterWidth;
		/// <summary>
		/// Cloud map geometry for the current body. The half and quarter values are stored
		/// ready-made rather than derived, so they have to be changed together with cloudMapWidth
		/// and cloudMapDepth for DrawClouds' half-map walk to stay aligned.
		/// </summary>
		private int cloudMapWidth;
		private int cloudMapDepth;
		private int halfCloudMapWidth;
		private int halfCloudMapDepth;
		private int quarterCloudMapWidth;
		/// <summary>
		/// Extra radius added to cloudSphereSize when DrawClouds tests which cloud cells fall
		/// inside the shell.
		/// </summary>
		private int cloudHeight;
		/// <summary>
		/// Screen offsets added to the cloud origin; the gas giant is the only type that sets a
		/// non-zero value, 64 on X.
		/// </summary>
		private int cloudTrimX;
		private int cloudTrimZ;
		/// <summary>
		/// Base radius of the cloud shell; it also shifts the cloud origin left, both in DrawClouds
		/// and in the gas giant flash lines.
		/// </summary>
		private int cloudSphereSize;
		/// <summary>
		/// Refers to one of the cloud maps held in GameState, indexed [x, z]; assigning the array
		/// shares it rather than copying it. Rocks and stations leave this and the other cloud
		/// fields at their previous values, which DrawClouds and the cloud reads in DrawBody never
		/// touch for those types.
		/// </summary>
		private bool[,] cloudMap;

		/// <summary>
		/// Millisecond time of the last gas giant rotation step, so the rotation advances at most
		/// once every 200 ms whatever the frame rate.
		/// </summary>
		private long lastGasGiantUpdate;

		/// <summary>
		/// Source for the occasional gas giant flash lines and for the flicker of the energy funnel
		/// beam.
		/// </summary>
		private readonly global::System.Random random;

		public BodyRenderer()
		{
			random = new global::System.Random();
		}

		/// <summary>
		/// Renders one frame of the body view. The order matters: rear clouds go before the body so
		/// the body covers them, front clouds go after the reflection and particles so they sit on
		/// top, and the ship and UI come last. An unknown entity type prints the localised invalid
		/// text but drawing still continues, using whatever geometry fields remain from the
		/// previous call.
		/// </summary>
		public void Draw()
		{
			System currentSystem = GameUtil.GetCurrentSystem();
			Entity currentEntity = GameUtil.GetCurrentEntity();
			bool systemLit;
			// Maps the system's space colour index to the wipe colour; any value outside 0 to 3
			// falls back to 0.
			switch (currentSystem.spaceColour)
			{
				case 0: ProgramState.wipeColour = 0; break;
				case 1: ProgramState.wipeColour = 1; break;
				case 2: ProgramState.wipeColour = 8; break;
				case 3: ProgramState.wipeColour = 5; break;
				default: ProgramState.wipeColour = 0; break;
			}
			// Per-type geometry. Moon and planet share one layout at two scales: the planet's
			// cloud map is twice the moon's on each axis. The gas giant reuses the planet's map
			// size but has a sphere size of 64, clouds 12 tall and a 64 column trim.
			switch (currentEntity.type)
			{
				case Constant.ENTITY_TYPE_ROCKS:
					halfDepth = 16;
					quarterWidth = 16;
					break;
				case Constant.ENTITY_TYPE_MOON:
					halfDepth = 16;
					quarterWidth = 32;
					cloudSphereSize = quarterWidth;
					cloudMap = GameState.moonCloudMap;
					cloudMapWidth = 160;
					cloudMapDepth = 40;
					halfCloudMapWidth = 80;
					halfCloudMapDepth = 20;
					quarterCloudMapWidth = 40;
					cloudTrimX = cloudTrimZ = 0;
					cloudHeight = 3;
					litFrontCloudColour = 15;
					litRearCloudColour = 7;
					dimFrontCloudColour = 7;
					dimRearCloudColour = 8;
					break;
				case Constant.ENTITY_TYPE_PLANET:
					halfDepth = 32;
					quarterWidth = 64;
					cloudSphereSize = quarterWidth;
					cloudMap = GameState.planetCloudMap;
					cloudMapWidth = 320;
					cloudMapDepth = 80;
					halfCloudMapWidth = 160;
					halfCloudMapDepth = 40;
					quarterCloudMapWidth = 80;
					cloudTrimX = cloudTrimZ = 0;
					cloudHeight = 6;
					litFrontCloudColour = 15;
					litRearCloudColour = 11;
					dimFrontCloudColour = 8;
					dimRearCloudColour = 1;
					break;
				case Constant.ENTITY_TYPE_GAS_GIANT:
					halfDepth = 32;
					quarterWidth = 32;
					cloudSphereSize = 64;
					cloudMap = GameState.gasGiantCloudMap;
					cloudMapWidth = 320;
					cloudMapDepth = 80;
					halfCloudMapWidth = 160;
					halfCloudMapDepth = 40;
					quarterCloudMapWidth = 80;
					cloudTrimX = 64;
					cloudTrimZ = 0;
					cloudHeight = 12;
					litFrontCloudColour = 10;
					litRearCloudColour = 14;
					dimFrontCloudColour = 2;
					dimRearCloudColour = 6;
					break;
				case Constant.ENTITY_TYPE_STATION: halfDepth = quarterWidth = 8; break;
				default:
					Graphics2D.DrawText(ProgramState.language.GetText("invalid"), ProgramState.midScreenX, ProgramState.midScreenY);
					break;
			}
			// The camera follows the body with a dead zone of 20 columns and 10 rows and moves one
			// unit per frame. With bodyPosX 50 and camPosX 25, 50 > 45, so camPosX becomes 26, and
			// it keeps stepping on later frames until the gap is 20 or less.
			if (GameState.bodyPosX < GameState.camPosX - 20)
				--GameState.camPosX;
			if (GameState.bodyPosX > GameState.camPosX + 20)
				++GameState.camPosX;
			if (GameState.bodyPosZ < GameState.camPosZ - 10)
				--GameState.camPosZ;
			if (GameState.bodyPosZ > GameState.camPosZ + 10)
				++GameState.camPosZ;
			// Systems of type 1, 3 and 7 count as unlit. The DrawAirOnGround lighting in DrawBody
			// and the cloud colours are ANDed with this flag, so in those systems tiles and clouds
			// use their dim forms.
			systemLit = currentSystem.type != 1 && currentSystem.type != 7 && currentSystem.type != 3;
			SpaceDrawUtil.DrawBackground(currentSystem, currentEntity);
			DrawClouds(currentEntity, systemLit, false);
			DrawBody(currentEntity, systemLit);
			// When transientReflectionTile is 1, a shadow copy of the ship arrow is drawn at the
			// ship's screen position plus the reflection offsets. It is drawn under the particles
			// and front clouds.
			if (GameState.transientReflectionTile == 1) {
				Graphics2D.DrawShadowCharacter(Graphics2D.GetArrow4(GameState.shipDirection), GameState.bodyPosX - GameState.camPosX + ProgramState.midScreenX + GameState.transientReflectionOffsetX, GameState.bodyPosZ - GameState.camPosZ + ProgramState.midScreenY + GameState.transientReflectionOffsetZ);
			}
			DrawParticles();
			DrawClouds(currentEntity, systemLit, true);
			DrawFlippers(currentEntity);
			// The ship's screen position is the body position relative to the camera, measured
			// from the centre of the screen.
			DrawEntities(currentEntity, GameState.bodyPosX - GameState.camPosX + ProgramState.midScreenX, GameState.bodyPosZ - GameState.camPosZ + ProgramState.midScreenY);
			if (ProgramState.showUi) {
				DrawUi(currentSystem, currentEntity);
			}
		}
		/// <summary>
		/// Draws the body's tile grid according to entity type. Stations and flat bodies (rocks,
		/// gas giant) are centred on half their editable width. Moons and planets are offset by the
		/// whole editable width and show one face at a time, chosen by GameState.flipSide.
		/// lightFrom reduces the entity angle to one of four quadrants, which decides which
		/// neighbouring tile makes a tile lit.
		/// </summary>
		private void DrawBody(Entity entity, bool systemLit)
		{
			int editableWidth = entity.GetEditableWidth();
			int halfEditableWidth = editableWidth / 2;
			int width = entity.GetWidth();
			int editableDepth = entity.GetEditableDepth();
			// Quadrant of 360 minus the angle: below 90 gives 2, below 180 gives 1, below 270
			// gives 0, otherwise 3. For example, angle 300 gives 60 and so 2, while angle 100
			// gives 260 and so 0.
			byte lightFrom = 360 - entity.angle >= 90 ? (360 - entity.angle < 180 ? (byte) 1 : ((360 - entity.angle < 270 ? (byte) 0 : (byte) 3))) : (byte) 2;
			switch (entity.type)
			{
				case Constant.ENTITY_TYPE_STATION:
				{
					int drawX = ProgramState.midScreenX - halfEditableWidth - GameState.camPosX;
					int drawY = ProgramState.midScreenY - halfDepth - GameState.camPosZ;
					for (int x = 0; x < entity.GetEditableWidth(); ++x) {
						for (int z = 0; z < entity.GetEditableDepth(); ++z) {
							bool lit;
							// Lighting depends on the horizontal ground neighbour. Quadrants 0 and
							// 3 light a tile whose right or left neighbour is empty, or that sits
							// on that edge; quadrants 1 and 2 light a tile whose left or right
							// neighbour is filled. The right edge here is column 31.
							switch (lightFrom) {
								case 0: lit = x == 31 || entity.GetGroundRaw(x + 1, z) == 0; break;
								case 1: lit = x != 0 && entity.GetGroundRaw(x - 1, z) != 0; break;
								case 2: lit = x != 31 && entity.GetGroundRaw(x + 1, z) != 0; break;
								case 3: lit = x == 0 || entity.GetGroundRaw(x - 1, z) == 0; break;
								default: lit = false; break;
							}
							byte groundRaw = entity.GetGroundRaw(x, z);
							// Only filled ground cells are drawn. The station's ground value is
							// passed in the air slot, with TILE_PLATING as the ground beneath and
							// colour 8.
							if (groundRaw > 0) {
								TileDrawUtil.DrawAirOnGround(entity, groundRaw, Constant.TILE_PLATING, drawX, drawY, x, z, x, systemLit & lit, 8);
							}
						}
					}
					// Stations skip the extra layer pass that rocks and gas giants get.
					return;
				}
				case Constant.ENTITY_TYPE_ROCKS:
				case Constant.ENTITY_TYPE_GAS_GIANT:
				{
					int drawX = ProgramState.midScreenX - halfEditableWidth - GameState.camPosX;
					int drawY = ProgramState.midScreenY - halfDepth - GameState.camPosZ;
					// The gas giant's disc is drawn behind the tile grid, with a shading argument
					// of 0.1 per step of inSystem modulo 10; system 23 gives 0.3.
					if (entity.type == Constant.ENTITY_TYPE_GAS_GIANT) {
						SpaceDrawUtil.DrawGasGiant(2, 6, drawX + halfEditableWidth, drawY + halfDepth, 128, 0.1f * (GameState.inSystem % 10), GameState.gasGiantAngle);
						// Rotation advances by one wrapped step only once at least 200 ms have
						// passed since the last step, so its speed does not follow the frame rate.
						long millis = ProgramUtil.GetMillis();
						if (millis >= lastGasGiantUpdate + 200L) {
							GameState.gasGiantAngle = ProgramUtil.WrapValue(GameState.gasGiantAngle + 1);
							lastGasGiantUpdate = millis;
						}
					}
					for (int x = 0; x < editableWidth; ++x) {
						for (int z = 0; z < editableDepth; ++z) {
							bool lit;
							switch (lightFrom) {
								// Same neighbour lighting as the station case, except that the
								// edge is the last editable column.
								case 0: lit = x == editableWidth - 1 || entity.GetGroundRaw(x + 1, z) == 0; break;
								case 1: lit = x != 0 && entity.GetGroundRaw(x - 1, z) != 0; break;
								case 2: lit = x != editableWidth - 1 && entity.GetGroundRaw(x + 1, z) != 0; break;
								case 3: lit = x == 0 || entity.GetGroundRaw(x - 1, z) == 0; break;
								default: lit = false; break;
							}
							byte groundRaw = entity.GetGroundRaw(x, z);
							// Unlike the station case, every cell is drawn, empty ground included,
							// with its own air tile on top.
							TileDrawUtil.DrawAirOnGround(entity, entity.GetAirRaw(x, z), groundRaw, drawX, drawY, x, z, x, systemLit & lit, 8);
							if (entity.type == Constant.ENTITY_TYPE_GAS_GIANT) {
								// The gas giant reads the second half of its cloud map unless the
								// view is flipped.
								int cloudX = x + (GameState.flipSide ? 0 : halfCloudMapWidth);
								
								float cloudScaleX = 1f;
								float cloudScaleZ = 1f;
								// Each frame, a filled ground cell under a set cloud cell has a
								// one in a thousand chance of drawing a diagonal line from the
								// tile to that cloud cell's front-layer screen position. The scale
								// factors are 1, so tile coordinates index the map directly.
								if (cloudMap[(int) (cloudX * cloudScaleX), (int) (z * cloudScaleZ)] && random.Next(1000) == 0 && groundRaw > 0) {
									Graphics2D.DrawDiagonalLine(15, drawX + x, drawY + z, x + ProgramState.midScreenX - quarterCloudMapWidth - GameState.camPosX - cloudSphereSize + cloudTrimX, z + ProgramState.midScreenY - halfCloudMapDepth - GameState.camPosZ + cloudTrimZ);
								}
							}
						}
					}
					// Special tiles and the funnel beam are drawn after the whole grid so no tile
					// overwrites them.
					DrawExtraFlatLayer(entity, editableWidth, editableDepth, drawX, drawY, 8);
					return;
				}
				case Constant.ENTITY_TYPE_MOON:
				case Constant.ENTITY_TYPE_PLANET:
				{
					// Moons and planets are positioned by the full editable width, so their left
					// edge lies editableWidth columns left of centre rather than half that.
					int drawXFinal = ProgramState.midScreenX - editableWidth - GameState.camPosX;
					int drawYFinal = ProgramState.midScreenY - halfDepth - GameState.camPosZ;
					// The sun band is half the full width, centred on (360 - angle)/360 of it,
					// with the float result truncated. With width 128 and angle 0, sunMin is 96
					// and sunMax 160. Columns 97 to 127 are lit directly, and because sunMax
					// passes the width, columns below 32 are lit through the wrap test.
					int sunMin = (int) ((360 - entity.angle - 90) / 360f * width);
					int sunMax = (int) ((360 - entity.angle + 90) / 360f * width);
					short groundColour = 8;
					if (entity.type == Constant.ENTITY_TYPE_PLANET) {
						groundColour = GameUtil.GetSoilColour(entity.subType);
						// Planets use their soil colour and get an atmosphere drawn 64 columns and
						// 32 rows from the body's top-left, the planet's quarterWidth and
						// halfDepth values.
						SpaceDrawUtil.DrawAtmosphere(9, drawXFinal + 64, drawYFinal + 32, 62, 68);
					}
					float cloudScaleX = 1f;
					float cloudScaleZ = 1f;
					for (int x = 0; x < editableWidth; ++x) {
						// entityX selects the visible face, with the flipped view starting at
						// column editableWidth. cloudX reads the same half of the cloud map that
						// the front cloud layer in DrawClouds shows.
						int entityX = x + (GameState.flipSide ? editableWidth : 0);
						int cloudX = x + (GameState.flipSide ? 0 : halfCloudMapWidth);
						for (int z = 0; z < editableDepth; ++z) {
							// A tile is lit only in a lit system, inside the sun band and not
							// under a set cloud cell.
							bool sunlit = entityX > sunMin && entityX < sunMax || entityX > width + sunMin || entityX < sunMax - width;
							bool clouded = this.cloudMap[(int) (cloudX * cloudScaleX), (int) (z * cloudScaleZ)];
							TileDrawUtil.DrawAirOnGround(entity, entity.GetAirRaw(entityX, z), entity.GetGroundRaw(entityX, z), drawXFinal, drawYFinal, x, z, entityX, systemLit & sunlit && !clouded, groundColour);
						}
					}
					DrawExtraSphereLayer(entity, editableWidth, editableDepth, lightFrom, drawXFinal, drawYFinal, sunMin, sunMax, width, groundColour);
					return;
				}
				default:
					Graphics2D.DrawText(ProgramState.language.GetText("invalid"), ProgramState.midScreenX, ProgramState.midScreenY);
					return;
			}
		}
		/// <summary>
		/// Second pass over the flat grid that draws air tiles 212 to 217 with DrawSpecialAirTile,
		/// always unlit. While energyFunnelFired is positive, each such tile also draws the beam: a
		/// thick horizontal line from the fired position leftward by energyFunnelDrawToX, drawn
		/// once per matching tile.
		/// </summary>
		private void DrawExtraFlatLayer(Entity entity, int editableWidth, int height, int drawX, int drawY, short groundColour)
		{
			for (int x = 0; x < editableWidth; ++x) {
				for (int z = 0; z < height; ++z) {
					byte airRaw = entity.GetAirRaw(x, z);
					if (airRaw != 15 && airRaw != 0 && airRaw != 218 && airRaw >= 212 && airRaw <= 217) {
						TileDrawUtil.DrawSpecialAirTile(airRaw, drawX + x, drawY + z, groundColour, false);
						if (GameState.energyFunnelFired > 0) {
							int funnelX = GameState.energyFunnelFiredPosX - GameState.camPosX + ProgramState.midScreenX;
							int funnelY = GameState.energyFunnelFiredPosY - GameState.camPosZ + ProgramState.midScreenY;
							// The beam colour is chosen at random between two shades on each draw:
							// 9 or 15 while energyFunnelFired is above 8, and 1 or 8 from 8 down.
							Graphics2D.DrawThickLine(random.Next(0, 2) == 0 ? (short) (GameState.energyFunnelFired > 8 ? 9 : 1) : (short) (GameState.energyFunnelFired > 8 ? 15 : 8), funnelX, funnelY, funnelX - GameState.energyFunnelDrawToX, funnelY);
						}
					}
				}
			}
		}
		/// <summary>
		/// Second pass for the visible face of a moon or planet. Air value 93 is drawn as a ground
		/// tile with its own neighbour lighting, where neighbours count as filled when they are
		/// also 93. That result is combined with the sun band but not with system lighting. Values
		/// 212 to 217 are handled as in DrawExtraFlatLayer, and every other value is skipped.
		/// </summary>
		private void DrawExtraSphereLayer(Entity entity, int editableWidth, int height, int lightFrom, int drawX, int drawY, int sunMin, int sunMax, int totalWidth, short groundColour)
		{
			for (int x = 0; x < editableWidth; ++x) {
				int entityX = x + (GameState.flipSide ? editableWidth : 0);
				for (int z = 0; z < height; ++z) {
					bool sunlit = entityX > sunMin && entityX < sunMax || entityX > totalWidth + sunMin || entityX < sunMax - totalWidth;
					byte airRaw = entity.GetAirRaw(entityX, z);
					if (airRaw != 15 && airRaw != 0 && airRaw != 218) {
						if (airRaw == 93) {
							bool lit;
							switch (lightFrom) {
								case 0: lit = entityX == editableWidth - 1 || entity.GetAirRaw(entityX + 1, z) != 93; break;
								case 1: lit = entityX != 0 && entity.GetAirRaw(entityX - 1, z) == 93; break;
								case 2: lit = entityX != editableWidth - 1 && entity.GetAirRaw(entityX + 1, z) == 93; break;
								case 3: lit = entityX == 0 || entity.GetAirRaw(entityX - 1, z) != 93; break;
								default: lit = false; break;
							}
							// The quadrant rules are written for the unflipped face, so the result
							// is inverted when the other face is shown.
							if (GameState.flipSide) {
								lit = !lit;
							}
							TileDrawUtil.DrawNormalGroundTile(airRaw, drawX + x, drawY + z, x, z, groundColour, sunlit & lit);
						} else if (airRaw >= 212 && airRaw <= 217) {
							TileDrawUtil.DrawSpecialAirTile(airRaw, drawX + x, drawY + z, groundColour, false);
							if (GameState.energyFunnelFired > 0) {
								int funnelX = GameState.energyFunnelFiredPosX - GameState.camPosX + ProgramState.midScreenX;
								int funnelY = GameState.energyFunnelFiredPosY - GameState.camPosZ + ProgramState.midScreenY;
								Graphics2D.DrawThickLine(random.Next(0, 2) == 0 ? (short) (GameState.energyFunnelFired > 8 ? 9 : 1) : (short) (GameState.energyFunnelFired > 8 ? 15 : 8), funnelX, funnelY, funnelX - GameState.energyFunnelDrawToX, funnelY);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Draws each live ship particle (non-null, ticks above 0) relative to the camera.
		/// Particles with dir 8 are blocks that switch to lowColour for their last ticks, once
		/// ticks is below 4; all others are asterisks in their main colour.
		/// </summary>
		private void DrawParticles()
		{
			foreach (ShipParticle particle in GameState.shipParticles) {
				if (particle != null && particle.ticks > 0) {
					if (particle.dir == 8) {
						Graphics2D.DrawCharacter(particle.ticks >= 4 ? particle.colour : particle.lowColour, '■', ProgramState.midScreenX + particle.x - GameState.camPosX, ProgramState.midScreenY + particle.y - GameState.camPosZ);
					} else {
						Graphics2D.DrawCharacter(particle.colour, '*', ProgramState.midScreenX + particle.x - GameState.camPosX, ProgramState.midScreenY + particle.y - GameState.camPosZ);
					}
				}
			}
		}
		/// <summary>
		/// Draws one half of the cloud shell for moons, planets and gas giants; Draw calls it with
		/// front false before the body and front true after it. Each call walks half the map width
		/// and picks its half by comparing flipSide with front, so the rear and front layers always
		/// show opposite halves. The rear half is mirrored horizontally, and only cells inside an
		/// ellipse of radius cloudSphereSize plus cloudHeight are drawn.
		/// </summary>
		private void DrawClouds(Entity entity, bool systemLit, bool front)
		{
			if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) {
				int width = entity.GetWidth();
				int startX = ProgramState.midScreenX - quarterCloudMapWidth - GameState.camPosX - cloudSphereSize + cloudTrimX;
				int startY = ProgramState.midScreenY - halfCloudMapDepth - GameState.camPosZ + cloudTrimZ;
				int sunMin = (int) ((360 - entity.angle - 90) / 360f * width);
				int sunMax = (int) ((360 - entity.angle + 90) / 360f * width);
				// Cloud shading uses a band shifted past the sun band: 20 beyond sunMin and 40
				// beyond sunMax.
				int shadeMin = sunMin + 20;
				int shadeMax = sunMax + 40;
				// For a planet this is (64 + 6) squared, 4900.
				int radiusSquared = (cloudSphereSize + cloudHeight) * (cloudSphereSize + cloudHeight);
				for (int x = 0; x < halfCloudMapWidth; ++x) {
					int cloudX = x + (GameState.flipSide != front ? halfCloudMapWidth : 0);
					// Distances are measured from the middle of the half-map, and the z distance
					// counts double, so the drawn shape is twice as wide as it is tall. For a
					// planet, x 0 gives 80 squared, 6400, and is skipped, while at the centre
					// column rows with |40 - z| below 35 pass.
					int offsetX = quarterCloudMapWidth - x;
					int offsetXSquared = offsetX * offsetX;
					for (int z = 0; z < cloudMapDepth; ++z) {
						bool solid = false;
						int offsetZ = (halfCloudMapDepth - z) * 2;
						int offsetZSquared = offsetZ * offsetZ;
						if (offsetXSquared + offsetZSquared < radiusSquared && cloudMap[cloudX, z]) {
							// A cell away from the map border whose four map neighbours are all
							// set counts as solid and gets a denser glyph.
							if (cloudX > 0 && cloudX < cloudMapWidth - 1 && z > 0 && z < cloudMapDepth - 1 && cloudMap[cloudX - 1, z] && cloudMap[cloudX + 1, z] && cloudMap[cloudX, z - 1] && cloudMap[cloudX, z + 1]) {
								solid = true;
							}
							// A cell takes the lit colour when the system is lit, its map column
							// is outside the shade band, and the width-wrapped bounds also hold.
							// With width 256 and angle 0, sunMin 192 and sunMax 320 give a band of
							// 212 to 360 and a wrap bound of 104, so column 150 is lit while 100
							// and 220 are dim. Front cells use █ or ▓, rear cells ▓ or ▒.
							Graphics2D.DrawCharacter(systemLit && ((cloudX <= shadeMin || cloudX >= shadeMax) && (cloudX <= width + shadeMin && cloudX >= shadeMax - width)) ? (front ? litFrontCloudColour : litRearCloudColour) : (front ? dimFrontCloudColour : dimRearCloudColour), front ? (solid ? '█' : '▓') : (solid ? '▓' : '▒'), front ? startX + x : startX + halfCloudMapWidth - x, startY + z);
						}
					}
				}
			}
		}
		/// <summary>
		/// For moons and planets, draws arrows two columns outside the left and right edges of the
		/// visible face at its vertical middle; foreground and background swap on each flash.
		/// </summary>
		private void DrawFlippers(Entity entity)
		{
			if (entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_MOON) {
				int startX = ProgramState.midScreenX - entity.GetEditableWidth() - GameState.camPosX;
				int startY = ProgramState.midScreenY - halfDepth - GameState.camPosZ;
				Graphics2D.DrawCharacter(ProgramState.flash ? (short) 4 : (short) 1, ProgramState.flash ? (short) 1 : (short) 4, '◄', startX - 2, startY + halfDepth);
				Graphics2D.DrawCharacter(ProgramState.flash ? (short) 4 : (short) 1, ProgramState.flash ? (short) 1 : (short) 4, '►', startX + entity.GetEditableWidth() + 2, startY + halfDepth);
			}
		}
		/// <summary>
		/// Draws the ship, then the edge markers and the catchment tint. With the build menu open,
		/// the ship alternates with the chosen build tile on each flash. Otherwise the ship shows
		/// steadily on passable air tiles and blinks on impassable ones.
		/// </summary>
		private void DrawEntities(Entity entity, int drawX, int drawY)
		{
			if (GameState.buildMenuOpen) {
				if (ProgramState.flash) {
					DrawShip(drawX, drawY);
				} else {
					TileDrawUtil.DrawNormalAirTile(Constant.BUILD_MENU[GameState.buildChoice].tile, drawX, drawY, 0, 0, true);
				}
			} else {
				bool passable = TileUtil.TileIsPassable(GameState.transientAirTile);
				if (passable || !passable && ProgramState.flash) {
					DrawShip(drawX, drawY);
				}
			}
			// Four markers on the screen edges line up with the ship's row and column, switching
			// to inverted colours in the other flash phase.
			if (ProgramState.showUi)
            {
				if (ProgramState.flash) {
					Graphics2D.DrawCharacter(15, '├', 0, drawY);
					Graphics2D.DrawCharacter(15, '┤', ProgramState.screenWidth - 1, drawY);
					Graphics2D.DrawCharacter(15, '┬', drawX, 0);
					Graphics2D.DrawCharacter(15, '┴', drawX, ProgramState.screenHeight - 1);
					}
				else
					{
						Graphics2D.DrawCharacter(0, 15, '├', 0, drawY);
						Graphics2D.DrawCharacter(0, 15, '┤', ProgramState.screenWidth - 1, drawY);
						Graphics2D.DrawCharacter(0, 15, '┬', drawX, 0);
						Graphics2D.DrawCharacter(0, 15, '┴', drawX, ProgramState.screenHeight - 1);
					}
			}
			DrawCatchmentArea(GameState.transientAirTile, drawX, drawY);
		}
		/// <summary>
		/// The arrow points along shipDirection. While mining (mineTick non-zero) its background
		/// blinks 4 and 8, which takes priority over shields; with shields up it blinks 1 and 9.
		/// </summary>
		private void DrawShip(int drawX, int drawY)
		{
			if (GameState.mineTick == 0) {
				if (GameState.shields) {
					Graphics2D.DrawCharacter(15, ProgramState.flash ? (short)1 : (short)9, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
				} else {
					Graphics2D.DrawCharacter(15, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
				}
			} else {
				Graphics2D.DrawCharacter(15, ProgramState.flash ? (short)4 : (short)8, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
			}
		}
		/// <summary>
		/// Tints the background around the ship according to the air tile under it. Tiles 106, 107,
		/// 108, 113 and 117 get a 5 by 5 square, 112 and 124 a 3 by 3 square, and 111 the four
		/// orthogonal neighbours without the centre. Any other tile gets nothing, and the colour
		/// blinks between 5 and 1.
		/// </summary>
		private void DrawCatchmentArea(byte tile, int drawX, int drawY)
		{
			short colour = ProgramState.flash ? (short)5 : (short)1;
			switch (tile) {
				case 106:
				case 107:
				case 108:
				case 113:
				case 117:
					for (int x = drawX - 2; x <= drawX + 2; ++x) {
						for (int y = drawY - 2; y <= drawY + 2; ++y) {
							Graphics2D.SetBackgroundRaw(colour, x, y);
						}
					}
					break;
				case 111:
					Graphics2D.SetBackgroundRaw(colour, drawX + 1, drawY);
					Graphics2D.SetBackgroundRaw(colour, drawX - 1, drawY);
					Graphics2D.SetBackgroundRaw(colour, drawX, drawY + 1);
					Graphics2D.SetBackgroundRaw(colour, drawX, drawY - 1);
					break;
				case 112:
				case 124:
					for (int x = drawX - 1; x <= drawX + 1; ++x) {
						for (int y = drawY - 1; y <= drawY + 1; ++y) {
							Graphics2D.SetBackgroundRaw(colour, x, y);
						}
					}
					break;
			}
		}
		/// <summary>
		/// Draws the entity name, then one panel chosen by userInterface (0 normal controls, 1
		/// terraformer, 2 energy funnel, any other value none), then tile info last.
		/// </summary>
		private void DrawUi(System system, Entity entity)
		{
			DrawEntityName(entity, 0, 0);
			string str;
			switch (GameState.userInterface) {
				case 0:
					DrawContextControls(entity, 0, ProgramState.screenHeight - 10);
					DrawControlsHelp(entity, 18, ProgramState.screenHeight - 6);
					// The build menu is offered only on moons, planets, rocks and gas giants, not
					// when inSystem and inEntity are both 0, and not in lintorianSystem,
					// beeboopSystem or grogSystem. DrawContextControls applies the same test to
					// the plan hint.
					if ((entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) && (GameState.inSystem != 0 || GameState.inEntity != 0) && !(GameState.inSystem == GameState.lintorianSystem || GameState.inSystem == GameState.beeboopSystem || GameState.inSystem == GameState.grogSystem)) {
						if (GameState.buildMenuOpen) {
							DrawBuildMenu(ProgramState.screenWidth - 24, 3);
							DrawBuildOverview(0, 3);
							break;
						}
						str = ProgramState.language.GetText("buildMenu");
						Graphics2D.DrawButton(str, ProgramState.neutralInterfaceColour, ProgramState.screenWidth - str.Length - 2, 3, 0, 'u');
						break;
					}
					break;
				case 1:
					// halfMidScreenY serves as the panel's left edge, its top edge and its right
					// margin.
					DrawTerraformerInterface(entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.screenWidth - ProgramState.halfMidScreenY);
					break;
				case 2:
					DrawEnergyFunnelInterface(system, entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.screenWidth - ProgramState.halfMidScreenY);
					break;
			}
			DrawTileInfo(entity, GameState.showInfoForTile, 20, ProgramState.screenHeight - 20);
		}
		private void DrawEntityName(Entity entity, int x, int y)
		{
			// A flagged entity gets a diamond in its flag colour before the name, and the name
			// shifts one column right.
			if (entity.flag > 0) {
				Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', x, y);
			}
			Graphics2D.DrawText(entity.name, entity.flag > 0 ? x + 1 : x, y);
		}
		/// <summary>
		/// Shown only when showInfoForTile is 0 or more; the value is narrowed to a byte for the
		/// lookups. The sample tile goes after the name: ground tiles use the soil colour on
		/// planets and colour 8 elsewhere, and other tiles are drawn as air.
		/// </summary>
		private void DrawTileInfo(Entity entity, short tile, int x, int y)
		{
			if (GameState.showInfoForTile > -1)
            {
				byte tileId = (byte) tile;
				string tileName = ProgramState.language.GetTileName(tileId);
				Graphics2D.DrawMultilineButton(ProgramState.language.GetTileInfo(tileId), ProgramState.actionInterfaceColour, x, y, 2);
				Graphics2D.DrawText(tileName, x + 2, y);
				if (TileUtil.TileIsGround(tileId))
                {
					if (entity.type == Constant.ENTITY_TYPE_PLANET) {
						TileDrawUtil.DrawNormalGroundTile(tileId, x + tileName.Length + 3, y, 0, 0, GameUtil.GetSoilColour(entity.subType), false);
						return;
					}
					TileDrawUtil.DrawNormalGroundTile(tileId, x + tileName.Length + 3, y, 0, 0, 8, false);
					return;
				}
				TileDrawUtil.DrawNormalAirTile(tileId, x + tileName.Length + 3, y, 0, 0, false);
			}
		}
		/// <summary>
		/// Draws the key hint box at the bottom left, 18 columns wide and reaching the screen
		/// bottom. Some hints share a row: collect and toggle use row 6, and mine, mining, dock and
		/// refuel use row 7. When more than one applies, the later call draws over the earlier.
		/// </summary>
		private void DrawContextControls(Entity entity, int x, int y)
		{
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 17, ProgramState.screenHeight);
			// Air tiles 215 to 217 replace the info hint with an interface hint on the same key.
			if (GameState.transientAirTile == 215 || GameState.transientAirTile == 216 || GameState.transientAirTile == 217) {
				Graphics2D.DrawText(ProgramState.language.GetText("interface"), x + 1, y + 2, 'i');
			} else {
				Graphics2D.DrawText(ProgramState.language.GetText("info"), x + 1, y + 2, 'i');
			}
			if (entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET) {
				Graphics2D.DrawText(ProgramState.language.GetText("flip"), x + 1, y + 3, 'f');
			}
			if ((entity.type == Constant.ENTITY_TYPE_MOON || entity.type == Constant.ENTITY_TYPE_PLANET || entity.type == Constant.ENTITY_TYPE_ROCKS || entity.type == Constant.ENTITY_TYPE_GAS_GIANT) && (GameState.inSystem != 0 || GameState.inEntity != 0) && !(GameState.inSystem == GameState.lintorianSystem || GameState.inSystem == GameState.beeboopSystem || GameState.inSystem == GameState.grogSystem)) {
				Graphics2D.DrawText(ProgramState.language.GetText("plan"), x + 1, y + 1, 'p');
				
				if (GameState.buildMenuOpen) {
					Graphics2D.DrawText(ProgramState.language.GetText("buildPrompt"), x + 1, y + 4, ' ');
				} else if (ActionUtil.CanPerform(Constant.ACTION_HARVEST)) {
					Graphics2D.DrawText(ProgramState.language.GetText("beamUp"), x + 1, y + 4, ' ');
				}
			}
			// The action hints use the same location test as the build menu but apply to any
			// entity type.
			if ((GameState.inSystem != 0 || GameState.inEntity != 0) && !(GameState.inSystem == GameState.lintorianSystem || GameState.inSystem == GameState.beeboopSystem || GameState.inSystem == GameState.grogSystem)) {
				if (ActionUtil.CanPerform(Constant.ACTION_DECONSTRUCT)) {
					Graphics2D.DrawText(ProgramState.language.GetText("deconstruct"), x + 1, y + 5, 't');
				}
				if (GameState.transientGroundTile == Constant.TILE_GROUND_YARD && ActionUtil.CanPerform(Constant.ACTION_HARVEST)) {
					Graphics2D.DrawText(ProgramState.language.GetText("collect"), x + 1, y + 6, 'l');
				}
				if (TileUtil.TileCanBeToggled(GameState.transientAirTile)) {
					Graphics2D.DrawText(ProgramState.language.GetText("toggle"), x + 1, y + 6, 'g');
				}
				if (GameState.mineTick == 0) {
					if (TileUtil.TileIsMinableOrExtractable(GameState.transientGroundTile) && ActionUtil.CanPerform(Constant.ACTION_MINE)) {
						Graphics2D.DrawText(ProgramState.language.GetText("mine"), x + 1, y + 7, 'm');
					}
				} else {
					// The dot count is 3 minus mineTick modulo 4, because index 0 adds none:
					// mineTick 4 gives 3 dots, 5 gives 2 and 7 gives none.
					string str = "";
					for (int index = 0; index < 4 - GameState.mineTick % 4; ++index) {
						if (index > 0) {
							str += ".";
						}
					}
					Graphics2D.DrawText(ProgramState.language.GetText("mining") + str, x + 1, y + 7);
				}
			}
			// Ground tile 104 offers docking, tile 126 in either layer offers refuelling, and the
			// zoom out hint is hidden while mining.
			if (GameState.transientGroundTile == 104) {
				Graphics2D.DrawText(ProgramState.language.GetText("dock"), x + 1, y + 7, 'k');
			}
			if (GameState.transientGroundTile == 126 || GameState.transientAirTile == 126) {
				Graphics2D.DrawText(ProgramState.language.GetText("refuel"), x + 1, y + 7, ' ');
			}
			if (GameState.mineTick == 0) {
				Graphics2D.DrawText(ProgramState.language.GetText("zoomOut"), x + 1, y + 8, 'o');
			}
		}
		/// <summary>
		/// Previews the air and ground tiles under the ship, with the ground preview three rows
		/// lower and in the soil colour on planets.
		/// </summary>
		private void DrawControlsHelp(Entity entity, int x, int y)
		{
			DrawAirPreview(x, y);
			if (entity.type == Constant.ENTITY_TYPE_PLANET) {
				DrawGroundPreview(x, y + 3, GameUtil.GetSoilColour(entity.subType));
			} else {
				DrawGroundPreview(x, y + 3, 8);
			}
		}
		/// <summary>
		/// Adds the air tile's status name when its status is above 0, then draws the tile sample
		/// two columns past the text and one row down.
		/// </summary>
		private void DrawAirPreview(int x, int y)
		{
			string str = ProgramState.language.GetTileName(GameState.transientAirTile);
			if (GameState.transientAirStatus > 0) {
				str = str + " " + ProgramState.language.GetTileStatusName(GameState.transientAirStatus);
			}
			string text = ProgramState.language.GetText("aboveGround", str);
			Graphics2D.DrawButton(text + "  ", ProgramState.actionInterfaceColour, x, y);
			TileDrawUtil.DrawNormalAirTile(GameState.transientAirTile, x + text.Length + 2, y + 1, 0, 0, false);
		}
		private void DrawGroundPreview(int x, int y, short groundColour)
		{
			string text = ProgramState.language.GetText("onGround", ProgramState.language.GetTileName(GameState.transientGroundTile));
			Graphics2D.DrawButton(text + "  ", ProgramState.actionInterfaceColour, x, y);
			TileDrawUtil.DrawNormalGroundTile(GameState.transientGroundTile, x + text.Length + 2, y + 1, 0, 0, groundColour, false);
		}
		/// <summary>
		/// Draws the terraformer panel, 20 rows tall. On planets it shows four soil swatches in
		/// colours 4, 6, 5 and 8, two columns apart, with an arrow under the one at subType:
		/// subType 0 points at the first and 3 at the last, at boxStartX + 10.
		/// </summary>
		private void DrawTerraformerInterface(Entity entity, int boxStartX, int boxStartY, int boxEndX)
		{
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 20);
			Graphics2D.DrawText(ProgramState.language.GetText("terraformer"), boxStartX + 2, boxStartY + 1);
			Graphics2D.DrawText(ProgramState.language.GetText("soilColour"), boxStartX + 3, boxStartY + 3);
			if (entity.type == Constant.ENTITY_TYPE_PLANET) {
				Graphics2D.DrawCharacter(4, '█', boxStartX + 4, boxStartY + 4);
				Graphics2D.DrawCharacter(6, '█', boxStartX + 6, boxStartY + 4);
				Graphics2D.DrawCharacter(5, '█', boxStartX + 8, boxStartY + 4);
				Graphics2D.DrawCharacter(8, '█', boxStartX + 10, boxStartY + 4);
				Graphics2D.DrawCharacter(4, '↑', boxStartX + 4 + entity.subType * 2, boxStartY + 5);
			} else {
				Graphics2D.DrawText(ProgramState.language.GetText("noSoil"), boxStartX + 4, boxStartY + 4);
			}
			Graphics2D.DrawText(ProgramState.language.GetText("generateTree"), boxStartX + 3, boxStartY + 6, 't');
			Graphics2D.DrawText(ProgramState.language.GetText("generateGrass"), boxStartX + 3, boxStartY + 8, 'g');
			Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), boxEndX - 3, boxStartY + 18, 'l');
		}
		/// <summary>
		/// Energy funnel panel with a framed display area on its right. Air tile 216 shows online
		/// or offline according to whether the system has a sun. Tile 217 shows the aimed target,
		/// taken from energyFunnelAimSystem and energyFunnelAimEntity, in the zoomed-in or
		/// zoomed-out view. A flashing warning is centred on row 16 while the current entity's
		/// science rating is below 100.
		/// </summary>
		private void DrawEnergyFunnelInterface(System system, Entity entity, int boxStartX, int boxStartY, int boxEndX)
		{
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 20);
			Graphics2D.DrawText(ProgramState.language.GetText("energyFunnel"), boxStartX + 2, boxStartY + 1);
			Graphics2D.DrawRoundedBox(0, boxEndX - 30, boxStartY + 1, boxEndX - 2, boxStartY + 14);
			if (GameState.transientAirTile == 216) {
				if (GameUtil.SystemHasSun(system)) {
					Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelOnline"), boxStartX + 3, boxStartY + 3);
					Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelFunnel1"), boxStartX + 3, boxStartY + 5, 'f');
					Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelFunnel2"), boxStartX + 3, boxStartY + 6, 'f');
					Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelNotCharged"), boxStartX + 3, boxStartY + 7);
				} else {
					Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelOffline"), boxStartX + 3, boxStartY + 3);
				}
			}
			if (GameState.transientAirTile == 217) {
				System aimedSystem = GameState.systems[GameState.energyFunnelAimSystem];
				Entity aimedEntity;
				
				// A system with no entities gives a null target, and the zoomed-in view reports
				// that.
				if (aimedSystem.entities.Length != 0) {
					aimedEntity = aimedSystem.entities[GameState.energyFunnelAimEntity];
				} else {
					aimedEntity = null;
				}
				Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelCharged"), boxStartX + 3, boxStartY + 5);
				Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelAimedAt"), boxStartX + 3, boxStartY + 7);
				Graphics2D.DrawText(aimedSystem.name, boxStartX + 4, boxStartY + 8);
				// Centre of the framed display area, which spans boxEndX - 30 to boxEndX - 2: 16
				// columns left of the panel's right edge and 7 rows down.
				int zoomedInInfoCentreX = boxEndX - 16;
				int zoomedInInfoCentreY = boxStartY + 7;
				if (GameState.energyFunnelZoomedIn) {
					DrawEnergyFunnelZoomedInInterface(aimedSystem, aimedEntity, boxStartX, boxStartY, zoomedInInfoCentreX, zoomedInInfoCentreY, boxEndX);
				} else {
					DrawEnergyFunnelZoomedOutInterface(aimedSystem, boxStartY, zoomedInInfoCentreX, zoomedInInfoCentreY, boxEndX);
				}
			}
			if (entity.ratingScience < 100) {
				string text = ProgramState.language.GetText("energyFunnelLowScience");
				Graphics2D.DrawColouredText(text, ProgramState.flash ? (short) 4 : (short) 15, (boxStartX + boxEndX) / 2 - text.Length / 2, boxStartY + 16);
			}
			Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), boxEndX - 3, boxStartY + 18, 'l');
		}
		/// <summary>
		/// Shows the aim and zoom key hints, then either a message for a null target or the target
		/// picture. The zoom hint uses key o while zoomed in and i otherwise.
		/// </summary>
		private void DrawEnergyFunnelZoomedInInterface(System aimedSystem, Entity aimedEntity, int boxStartX, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY, int boxEndX)
		{
			Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelAimSystem"), boxEndX - 3, boxStartY + 15);
			Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelZoomOut"), boxEndX - 3, boxStartY + 16, GameState.energyFunnelZoomedIn ? 'o' : 'i');
			if (aimedEntity == null) {
				if (aimedSystem.entities.Length != 0) {
					Graphics2D.DrawCentreText(ProgramState.language.GetText("energyFunnelEntityDestroyed"), boxDisplayCentreX, boxDisplayCentreY);
					return;
				}
				Graphics2D.DrawCentreText(ProgramState.language.GetText("energyFunnelNoEntity"), boxDisplayCentreX, boxDisplayCentreY);
				return;
			}
			DrawAimedEnergyFunnelInterface(aimedSystem, aimedEntity, boxStartX, boxStartY, boxDisplayCentreX, boxDisplayCentreY);
		}
		/// <summary>
		/// Draws the target's name, the fire and disclaimer text, and a small picture chosen by
		/// entity type: shaded spheres in a lit system, flat circles otherwise. Type 3 draws a
		/// radius 5 sphere with a radius 4 one on top coloured by subType. Types 8 and 9 draw
		/// chains of spheres that bob with wormAngle or wormholeAngle, and other types draw their
		/// character from ENTITY_CHARACTERS.
		/// </summary>
		private void DrawAimedEnergyFunnelInterface(System aimedSystem, Entity aimedEntity, int boxStartX, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY)
		{
			// Same unlit system types as in Draw, applied to the aimed system.
			bool systemLit = aimedSystem.type != 1 && aimedSystem.type != 7 && aimedSystem.type != 3;
			Graphics2D.DrawText(aimedEntity.name, boxStartX + 4, boxStartY + 9);
			Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelFire"), boxStartX + 3, boxStartY + 11, 'p');
			Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelDisclaimer"), boxStartX + 3, boxStartY + 18);
			char c;
			switch (aimedEntity.type) {
				case 2:
					if (systemLit) {
						SpaceDrawUtil.DrawSphere(7, 8, boxDisplayCentreX, boxDisplayCentreY, 3, aimedEntity.angle, aimedEntity.distance / 10);
						break;
					}
					SpaceDrawUtil.DrawFilledCircle(8, boxDisplayCentreX, boxDisplayCentreY, 3);
					break;
				case 3:
					if (systemLit) {
						SpaceDrawUtil.DrawSphere(9, 1, boxDisplayCentreX, boxDisplayCentreY, 5, aimedEntity.angle, aimedEntity.distance / 10);
						switch (aimedEntity.subType) {
							case 1:
								SpaceDrawUtil.DrawSphere(14, 6, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
								break;
							case 2:
								SpaceDrawUtil.DrawSphere(13, 5, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
								break;
							case 3:
								SpaceDrawUtil.DrawSphere(7, 8, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
								break;
							case 4:
								SpaceDrawUtil.DrawEgg(7, 14, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle);
								break;
							case 5:
							case 6:
							case 7:
							case 8:
								SpaceDrawUtil.DrawSphere(9, 1, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
								break;
							default:
								SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
								break;
						}
					} else {
						SpaceDrawUtil.DrawFilledCircle(1, boxDisplayCentreX, boxDisplayCentreY, 5);
						switch (aimedEntity.subType) {
							case 1:
								SpaceDrawUtil.DrawFilledCircle(6, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
							case 2:
								SpaceDrawUtil.DrawFilledCircle(5, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
							case 3:
								SpaceDrawUtil.DrawFilledCircle(8, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
							case 4:
								SpaceDrawUtil.DrawFilledCircle(14, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
							case 5:
							case 6:
							case 7:
							case 8:
								SpaceDrawUtil.DrawFilledCircle(1, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
							default:
								SpaceDrawUtil.DrawFilledCircle(4, boxDisplayCentreX, boxDisplayCentreY, 4);
								break;
						}
					}
					break;
				case 4:
					if (systemLit) {
						SpaceDrawUtil.DrawSphere(10, 2, boxDisplayCentreX, boxDisplayCentreY, 5, aimedEntity.angle, aimedEntity.distance / 10);
					} else {
						SpaceDrawUtil.DrawFilledCircle(2, boxDisplayCentreX, boxDisplayCentreY, 5);
					}
					// Type 4 gets a ring of radius 9 around it in either lighting.
					SpaceDrawUtil.DrawCircle(15, ProgramState.wipeColour, boxDisplayCentreX, boxDisplayCentreY, 9, '≡');
					break;
				case 8:
					SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX, boxDisplayCentreY, 3, aimedEntity.angle, aimedEntity.distance / 10);
					// Each segment sits 3 columns further right, with its phase 30 degrees ahead;
					// adding 0.5 before the int cast rounds the positive sum. With wormAngle 60,
					// the first segment's sine is 1 and the sum is centre + 1.5, so it lands at
					// boxDisplayCentreY + 1.
					SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX + 3, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormAngle + 30f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX + 6, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormAngle + 60f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX + 9, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormAngle + 90f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX + 12, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormAngle + 120f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					Graphics2D.DrawCharacter(7, ProgramState.wipeColour, '◄', boxDisplayCentreX - 3, boxDisplayCentreY - 1);
					Graphics2D.DrawCharacter(7, ProgramState.wipeColour, '◄', boxDisplayCentreX - 3, boxDisplayCentreY);
					break;
				case 9:
					SpaceDrawUtil.DrawSphere(8, 5, boxDisplayCentreX, boxDisplayCentreY, 2, aimedEntity.angle, aimedEntity.distance / 10);
					// Same bobbing with 10 degree steps of wormholeAngle. The flashing ☼ goes in
					// the second segment's column but uses the 20 degree phase of the third.
					SpaceDrawUtil.DrawSphere(8, 9, boxDisplayCentreX + 3, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormholeAngle + 10f) * (global::System.Math.PI / 180.0)) + 0.5), 3, aimedEntity.angle, aimedEntity.distance / 10);
					SpaceDrawUtil.DrawSphere(8, 5, boxDisplayCentreX + 6, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormholeAngle + 20f) * (global::System.Math.PI / 180.0)) + 0.5), 3, aimedEntity.angle, aimedEntity.distance / 10);
					Graphics2D.DrawCharacter(ProgramState.flash ? (short) 3 : (short) 9, '☼', boxDisplayCentreX + 3, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormholeAngle + 20f) * (global::System.Math.PI / 180.0)) + 0.5));
					SpaceDrawUtil.DrawSphere(8, 9, boxDisplayCentreX + 9, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormholeAngle + 30f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					SpaceDrawUtil.DrawSphere(8, 5, boxDisplayCentreX + 12, (int)(boxDisplayCentreY + global::System.Math.Sin((GameState.wormholeAngle + 40f) * (global::System.Math.PI / 180.0)) + 0.5), 2, aimedEntity.angle, aimedEntity.distance / 10);
					break;
				default:
					// A type missing from the table leaves c at the default char value.
					Constant.ENTITY_CHARACTERS.TryGetValue(aimedEntity.type, out c);
					Graphics2D.DrawCharacter(15, c, boxDisplayCentreX, boxDisplayCentreY);
					break;
			}
		}
		/// <summary>
		/// Draws the aimed system's centre character with up to four neighbouring systems n, e, s
		/// and w. Each is joined by a line and placed 5 rows up or down or 10 columns to either
		/// side, and -1 means no neighbour. Every flagged system, the aimed one included, gets a
		/// diamond one row above its character.
		/// </summary>
		private void DrawEnergyFunnelZoomedOutInterface(System aimedSystem, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY, int boxEndX)
		{
			Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelAimCosmos"), boxEndX - 3, boxStartY + 15);
			Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelZoomIn"), boxEndX - 3, boxStartY + 16, GameState.energyFunnelZoomedIn ? 'o' : 'i');
			char ch;
			// The final DrawLine argument runs 0, 1, 2, 3 in the order n, e, s, w.
			Constant.CENTRE_CHARACTERS.TryGetValue(aimedSystem.type, out ch);
			Graphics2D.DrawCharacter(15, 0, ch, boxDisplayCentreX, boxDisplayCentreY);
			if (aimedSystem.n > -1) {
				System system = GameState.systems[aimedSystem.n];
				char c;
				Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out c);
				Graphics2D.DrawLine(8, boxDisplayCentreX, boxDisplayCentreY - 1, boxDisplayCentreX, boxDisplayCentreY - 5, 0);
				Graphics2D.DrawCharacter(15, 0, c, boxDisplayCentreX, boxDisplayCentreY - 5);
				if (system.flag > 0) {
					Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[system.flag], 0, '♦', boxDisplayCentreX, boxDisplayCentreY - 6);
				}
			}
			if (aimedSystem.e > -1) {
				System system = GameState.systems[aimedSystem.e];
				char c;
				Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out c);
				Graphics2D.DrawLine(8, boxDisplayCentreX + 1, boxDisplayCentreY, boxDisplayCentreX + 10, boxDisplayCentreY, 1);
				Graphics2D.DrawCharacter(15, 0, c, boxDisplayCentreX + 10, boxDisplayCentreY);
				if (system.flag > 0) {
					Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[system.flag], 0, '♦', boxDisplayCentreX + 10, boxDisplayCentreY - 1);
				}
			}
			if (aimedSystem.s > -1) {
				System system = GameState.systems[aimedSystem.s];
				char c;
				Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out c);
				Graphics2D.DrawLine(8, boxDisplayCentreX, boxDisplayCentreY + 1, boxDisplayCentreX, boxDisplayCentreY + 5, 2);
				Graphics2D.DrawCharacter(15, 0, c, boxDisplayCentreX, boxDisplayCentreY + 5);
				if (system.flag > 0) {
					Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[system.flag], 0, '♦', boxDisplayCentreX, boxDisplayCentreY + 4);
				}
			}
			if (aimedSystem.w > -1) {
				System system = GameState.systems[aimedSystem.w];
				char c;
				Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out c);
				Graphics2D.DrawLine(8, boxDisplayCentreX - 1, boxDisplayCentreY, boxDisplayCentreX - 10, boxDisplayCentreY, 3);
				Graphics2D.DrawCharacter(15, 0, c, boxDisplayCentreX - 10, boxDisplayCentreY);
				if (system.flag > 0) {
					Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[system.flag], 0, '♦', boxDisplayCentreX - 10, boxDisplayCentreY - 1);
				}
			}
			if (aimedSystem.flag > 0) {
				Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[aimedSystem.flag], 0, '♦', boxDisplayCentreX, boxDisplayCentreY - 1);
			}
		}
		/// <summary>
		/// Draws the build list against the right edge: the title on row 1, a rule on row 2 and one
		/// entry per BUILD_MENU item from row 3, with arrows on the buildChoice row, then a rule
		/// and the instructions after the last entry. The box bottom is y + 6 + item count; for
		/// this one-dimensional array GetLength(0) equals Length.
		/// </summary>
		private void DrawBuildMenu(int x, int y)
		{
			int length = Constant.BUILD_MENU.GetLength(0);
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, y + 6 + Constant.BUILD_MENU.Length);
			Graphics2D.DrawText(ProgramState.language.GetText("buildMenu"), x + 1, y + 1, 'u');
			Graphics2D.DrawLine(15, x + 1, y + 2, ProgramState.screenWidth - 2, y + 2);
			Graphics2D.DrawCharacter(4, '→', x + 1, y + 3 + GameState.buildChoice);
			Graphics2D.DrawCharacter(4, '←', ProgramState.screenWidth - 3, y + 3 + GameState.buildChoice);
			for (int index = 0; index < length; ++index) {
				BuildTemplate buildTemplate = Constant.BUILD_MENU[index];
				Graphics2D.DrawText(ProgramState.language.GetTileName(buildTemplate.tile), x + 4, y + 3 + index);
				TileDrawUtil.DrawNormalAirTile(buildTemplate.tile, x + 2, y + 3 + index, 0, 0, true);
			}
			Graphics2D.DrawLine(15, x + 1, y + 3 + length, ProgramState.screenWidth - 2, y + 3 + length);
			Graphics2D.DrawText(ProgramState.language.GetText("buildMenuInstructions"), x + 1, y + 4 + length);
		}
		/// <summary>
		/// Describes the chosen build item: its name and tile, then one row per required resource
		/// with held and needed amounts, flashing in colour 4 when short. It adds build
		/// instructions when the action can be performed, then a picture. resources holds a tile in
		/// column 0 and a required amount in column 1 on each row.
		/// </summary>
		private void DrawBuildOverview(int x, int y)
		{
			BuildTemplate buildTemplate = Constant.BUILD_MENU[GameState.buildChoice];
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 30, y + 20);
			string text = ProgramState.language.GetText(TileUtil.IsCargo(buildTemplate.tile) ? "place" : "build", ProgramState.language.GetTileName(buildTemplate.tile));
			// The title goes at the fixed screen position (1, 4), which matches x + 1 and y + 1
			// for the caller's (0, 3).
			Graphics2D.DrawText(text, 1, 4);
			TileDrawUtil.DrawNormalAirTile(buildTemplate.tile, x + text.Length + 2, y + 1, 0, 0, true);
			for (int index = 0; index < buildTemplate.resources.GetLength(0); ++index) {
				byte tile = buildTemplate.resources[index, 0];
				int amount = InventoryUtil.GetAmount(GameState.inventory, tile);
				int required = buildTemplate.resources[index, 1];
				if (amount < required && ProgramState.flash) {
					Graphics2D.DrawColouredText(ProgramState.language.GetTileName(tile) + " (" + amount + "/" + required + ")", 4, x + 3, y + 2 + index);
				} else {
					Graphics2D.DrawText(ProgramState.language.GetTileName(tile) + " (" + amount + "/" + required + ")", x + 3, y + 2 + index);
				}
				TileDrawUtil.DrawNormalAirTile(tile, x + 1, y + 2 + index, 0, 0, false);
			}
			if (ActionUtil.CanPerform(Constant.ACTION_BUILD)) {
				Graphics2D.DrawText(ProgramState.language.GetText("buildInstructions"), x + 1, y + 9);
			}
			short[,] image;
			// A dedicated building image comes first. Otherwise the item sprite is tried, and any
			// exception from its lookup or drawing is swallowed, so the picture is simply left
			// out.
			if (Constant.BUILDING_IMAGES.TryGetValue(buildTemplate.tile, out image)) {
				Graphics2D.DrawRoundedBox(0, x + 1, y + 11, x + 19, y + 19);
				ImageDrawUtil.DrawImage(image, x + 2, y + 12);
				return;
			}
			try {
				ImageDrawUtil.DrawImage(Resource.items[buildTemplate.tile], x + 2, y + 12);
			}
			catch (global::System.Exception) {}
		}
	}
}
