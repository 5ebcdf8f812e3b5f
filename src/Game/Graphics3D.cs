/*
 * Renders a pseudo-3D view into a private colour buffer that is twice the console size in each
 * axis, then packs each 2x2 block of samples into one console character. Render3D runs the steps
 * in a fixed order. It clears the buffers, projects map nodes to screen columns, and records
 * opaque and then transparent faces as per-column shards. It then paints floor and ceiling, then
 * walls, then transparent shards, and finally converts the buffer to characters. All state is
 * static and shared between these methods, so SetUp must run before anything else. Transparent
 * shards are tested against the opaque buffer, which is why the opaque faces are gathered first.
 */
using System;

namespace Game
{
	class Graphics3D
	{
		// --------------------- 3D STUFF APPROACHING -------------------------------
		static int screenWidth;
		static int screenHeight;
		static int midScreenX;
		static int midScreenY;
		static int offsetX;
		static int offsetY;
		/// <summary>
		/// Indexed [x, y]. Entries equal to TRANSPARENCY_COLOUR mark samples that nothing drew this
		/// frame.
		/// </summary>
		static short[,] screenBuffer = null;

		/// <summary>
		/// Holds one nearest shard per screen column, indexed by column.
		/// </summary>
		static BufferedShard[] opaqueBuffer = null;
		/// <summary>
		/// Holds shards in the order they were added, up to 4096 of them. Only the first
		/// GameState.alphaShardIndex entries are live.
		/// </summary>
		static BufferedShard[] alphaBuffer = null;
		
		/// <summary>
		/// Must run before Render3D or ClearBuffers, because both index the buffers allocated here.
		/// offX and offY position the output in console cells.
		/// </summary>
		static public void SetUp(int sw, int sh, int offX, int offY)
		{
			screenWidth = sw * 2;
			screenHeight = sh * 2;
			screenBuffer = new short[screenWidth, screenHeight];
			midScreenX = screenWidth / 2;
			midScreenY = screenHeight / 2;
			offsetX = offX;
			offsetY = offY;

			opaqueBuffer = new BufferedShard[ProgramState.doubleScreenX];
			alphaBuffer = new BufferedShard[4096];
			GameState.alphaShardIndex = 0;
		}

		/// <summary>
		/// Does nothing when geometry is null, so the previous frame stays on screen. The rest of
		/// the steps must keep their order: later passes overwrite or test against what earlier
		/// ones left.
		/// </summary>
		public static void Render3D(Map3D geometry, bool backgroundPlanet, int wallFogRange, int floorFogRange) {
			if (geometry != null) {
				ClearBuffers();
				SpaceDrawUtil.DrawBackground(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
				if (backgroundPlanet) {
					SpaceDrawUtil.DrawBackgroundPlanet();
				}

				int counter = 0;
				// Stops after geometry.lastNode entries. Null slots count toward that limit.
				foreach (Node3D node in geometry.nodes) {
					if (node != null) {
						double x = node.x * 4.0;
						double z = node.z * 4.0;
						node.angleToNode = AngleTo3D(new Coordinates3D(x, z));
						// horizontalScale lies in [-1, 1] and sets the screen column. For example,
						// an angle of 0 gives sin(180°) = 0, which is the screen centre. An angle
						// of 30 gives sin(210°) = -0.5, so centreX = midScreenX + 0.5 * doubleFov,
						// which is right of centre.
						node.horizontalScale = Math.Sin((180.0 + node.angleToNode) * Constant.DEGREES_TO_RADIANS);
						double cameraDistance = Math.Sqrt((GameState.camera3dX - x) * (GameState.camera3dX - x) + (GameState.camera3dZ - z) * (GameState.camera3dZ - z));
						// Euclidean distance in the scaled world, multiplied by the cosine of
						// horizontalScale. Shard heights below divide by this value.
						node.distance = cameraDistance * Math.Cos(node.horizontalScale);
					}

					counter++;
					// Same cutoff rule as the node loop, using geometry.lastFace.
					if (counter >= geometry.lastNode) {
						break;
					}
				}

				counter = 0;
				foreach (Face3D face in geometry.faces) {
					if (face != null && !face.isTransparent) { // do not draw transparent faces on opaque pass
						// A face with a single node is drawn as a flat strip centred on that node,
						// with a width taken from its distance. Otherwise the face spans the
						// projected columns of its two nodes.
						if (face.nodeIndexB == -1) {
							Node3D node = geometry.nodes[face.nodeIndexA];
							double centreX = (int)(midScreenX - node.horizontalScale * GameState.doubleFov);
							double normalisedAngle = ProgramUtil.WrapValue(node.angleToNode);
							// Accepts the face only if its angle is within fovOverlap of straight
							// ahead. Both 0 and 360 are tested, so it works whether the wrapped
							// angle falls just above 0 or just below 360.
							if ((normalisedAngle > -GameState.fovOverlap && normalisedAngle < GameState.fovOverlap) || (normalisedAngle > (360 - GameState.fovOverlap) && normalisedAngle < (360 + GameState.fovOverlap))) {
								double halfWidth = Math.Cos(node.horizontalScale) * (GameState.doubleFov * GameState.fov / node.distance / 30.0);
								double halfHeight = 2.0 * GameState.fov / node.distance;
								// The Y end passed here is midScreenY + 2 * halfHeight.
								// AddFaceToOpaqueBuffer mirrors it to midScreenY - 2 * halfHeight,
								// so start and end are equal and the flat path is taken. The last
								// argument shifts the shard vertically by the node's height
								// relative to the camera.
								AddFaceToOpaqueBuffer(face.textureIndex, (int)(centreX - halfWidth), (int)(midScreenY - halfHeight * Constant.TWO), (int)(centreX + halfWidth), (int)(midScreenY + halfHeight * Constant.TWO), (int)((node.y * 4.0 - GameState.camera3dY) * Constant.TWO));
							}
						} else {
							Node3D node0 = geometry.nodes[face.nodeIndexA];
							Node3D node1 = geometry.nodes[face.nodeIndexB];
							double centreX0 = (int)(midScreenX - node0.horizontalScale * GameState.doubleFov);
							double centreX1 = (int)(midScreenX - node1.horizontalScale * GameState.doubleFov);

							// Two-node faces are only drawn when node A projects left of node B.
							// Faces with the opposite order, or with equal columns, are skipped.
							if (centreX0 < centreX1) {
								double angle0 = node0.angleToNode;
								double angle1 = node1.angleToNode;
								// Unwraps the angles before averaging them. For example, 350 and
								// 10 would average to 180, which is behind the camera. After 10
								// becomes 370, the average is 360, which WrapValue folds back to
								// straight ahead.
								if (angle0 < angle1 - Constant.HALF_CIRCLE_DEGREES) {
									angle0 = angle0 + Constant.FULL_CIRCLE_DEGREES;
								}
								if (angle1 < angle0 - Constant.HALF_CIRCLE_DEGREES) {
									angle1 = angle1 + Constant.FULL_CIRCLE_DEGREES;
								}
								double normalisedAngle = ProgramUtil.WrapValue((angle0 + angle1) / Constant.TWO);
								if ((normalisedAngle > -GameState.fovOverlap && normalisedAngle < GameState.fovOverlap) || (normalisedAngle > (360 - GameState.fovOverlap) && normalisedAngle < (360 + GameState.fovOverlap))) {
									double halfHeight0 = 2.0 * GameState.fov / node0.distance;
									double halfHeight1 = 2.0 * GameState.fov / node1.distance;
									// Top rows come from each node's own height, so the wall edge
									// slopes between them. The vertical offset uses node A only.
									AddFaceToOpaqueBuffer(face.textureIndex, (int)centreX0, (int)(midScreenY - halfHeight0 * Constant.TWO), (int)centreX1, (int)(midScreenY + halfHeight1 * Constant.TWO), (int)((node0.y * 4.0 - GameState.camera3dY) * Constant.TWO));
								}
							}
						}
					}

					counter++;
					if (counter >= geometry.lastFace) {
						break;
					}
				}

				// Same projection as the opaque pass, but only for transparent faces. This must
				// run after the opaque pass, because AddShardToAlphaBuffer rejects shards behind
				// the opaque shard already in each column.
				foreach (Face3D face in geometry.faces) {
					if (face != null && face.isTransparent) { // do not draw opaque faces on transparent pass
						if (face.nodeIndexB == -1) {
							Node3D node = geometry.nodes[face.nodeIndexA];
							double centreX = (int)(midScreenX - node.horizontalScale * GameState.doubleFov);
							double normalisedAngle = ProgramUtil.WrapValue(node.angleToNode);
							if ((normalisedAngle > -GameState.fovOverlap && normalisedAngle < GameState.fovOverlap) || (normalisedAngle > (360 - GameState.fovOverlap) && normalisedAngle < (360 + GameState.fovOverlap))) {
								double halfWidth = Math.Cos(node.horizontalScale) * (GameState.doubleFov * GameState.fov / node.distance / 30.0);
								double halfHeight = 2.0 * GameState.fov / node.distance;
								AddFaceToAlphaBuffer(face.textureIndex, (int)(centreX - halfWidth), (int)(midScreenY - halfHeight * Constant.TWO), (int)(centreX + halfWidth), (int)(midScreenY + halfHeight * Constant.TWO), (int)((node.y * 4.0 - GameState.camera3dY) * Constant.TWO));
							}
						} else {
							Node3D node0 = geometry.nodes[face.nodeIndexA];
							Node3D node1 = geometry.nodes[face.nodeIndexB];
							double centreX0 = (int)(midScreenX - node0.horizontalScale * GameState.doubleFov);
							double centreX1 = (int)(midScreenX - node1.horizontalScale * GameState.doubleFov);

							if (centreX0 < centreX1) {
								double angle0 = node0.angleToNode;
								double angle1 = node1.angleToNode;
								if (angle0 < angle1 - Constant.HALF_CIRCLE_DEGREES) {
									angle0 = angle0 + Constant.FULL_CIRCLE_DEGREES;
								}
								if (angle1 < angle0 - Constant.HALF_CIRCLE_DEGREES) {
									angle1 = angle1 + Constant.FULL_CIRCLE_DEGREES;
								}
								double normalisedAngle = ProgramUtil.WrapValue((angle0 + angle1) / Constant.TWO);
								if ((normalisedAngle > -GameState.fovOverlap && normalisedAngle < GameState.fovOverlap) || (normalisedAngle > (360 - GameState.fovOverlap) && normalisedAngle < (360 + GameState.fovOverlap))) {
									double halfHeight0 = 2.0 * GameState.fov / node0.distance;
									double halfHeight1 = 2.0 * GameState.fov / node1.distance;
									AddFaceToAlphaBuffer(face.textureIndex, (int)centreX0, (int)(midScreenY - halfHeight0 * Constant.TWO), (int)centreX1, (int)(midScreenY + halfHeight1 * Constant.TWO), (int)((node0.y * 4.0 - GameState.camera3dY) * Constant.TWO));
								}
							}
						}
					}
				}

				// Floor and ceiling go first so that walls and transparent shards overwrite them.
				DrawFloorAndCeiling(floorFogRange);
				DrawWalls(wallFogRange);
				DrawScreenBuffer(GameState.detail3dLevel);
			}
		}

		/// <summary>
		/// Resets every sample to TRANSPARENCY_COLOUR. Each opaque column is reset to the
		/// MAX_3D_SHARD_HEIGHT value, so any real shard compares as nearer and DrawWalls skips
		/// columns left at that value.
		/// </summary>
		public static void ClearBuffers() {
			for (int i = 0; i < screenWidth; i++) {
				for (int j = 0; j < screenHeight; j++) {
					screenBuffer[i, j] = Constant.TRANSPARENCY_COLOUR;
				}
			}

			for (int i = 0; i < ProgramState.doubleScreenX; i++) {
				opaqueBuffer[i] = new BufferedShard(Constant.MAX_3D_SHARD_HEIGHT, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX);
			}

			// Only the entries used last frame are reset, and then the count goes back to zero.
			for (int i = 0; i < GameState.alphaShardIndex; i++) {
				alphaBuffer[i] = new BufferedShard(Constant.MAX_3D_SHARD_HEIGHT, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX, Constant.DEFAULT_TEXTURE_INDEX);
			}

			GameState.alphaShardIndex = 0;
		}

		/// <summary>
		/// 0 uses three samples per cell, 1 uses all four through a character table, and 2 uses
		/// two. Any other value falls back to 0.
		/// </summary>
		public static void DrawScreenBuffer(byte detailLevel) {
			switch (detailLevel) {
				case 0:
					DrawScreenBufferNormalDetail();
					break;
				case 1:
					DrawScreenBufferAliased();
					break;
				case 2:
					DrawScreenBufferChunkyDetail();
					break;
				default:
					DrawScreenBufferNormalDetail();
					break;
			}
		}
		/// <summary>
		/// Reads each 2x2 block as c{dx}{dy}. A block that is entirely transparent is skipped,
		/// which leaves that console cell as it was. Transparent samples in a partly drawn block
		/// become wipeColour.
		/// </summary>
		public static void DrawScreenBufferAliased() {
			char[] characters = Constant.ALIAS_DETAIL_3D_CHARACTERS;
			for (int i = 0; i < midScreenX; i++) {
				for (int j = 0; j < midScreenY; j++) {
					int baseX = i * Constant.TWO;
					int baseY = j * Constant.TWO;
					short c00 = screenBuffer[baseX, baseY];
					short c01 = screenBuffer[baseX, baseY + 1];
					short c10 = screenBuffer[baseX + 1, baseY];
					short c11 = screenBuffer[baseX + 1, baseY + 1];

					if (c00 != Constant.TRANSPARENCY_COLOUR || c01 != Constant.TRANSPARENCY_COLOUR || c10 != Constant.TRANSPARENCY_COLOUR || c11 != Constant.TRANSPARENCY_COLOUR) {
						if (c00 == Constant.TRANSPARENCY_COLOUR) {
							c00 = ProgramState.wipeColour;
						}
						if (c01 == Constant.TRANSPARENCY_COLOUR) {
							c01 = ProgramState.wipeColour;
						}
						if (c10 == Constant.TRANSPARENCY_COLOUR) {
							c10 = ProgramState.wipeColour;
						}
						if (c11 == Constant.TRANSPARENCY_COLOUR) {
							c11 = ProgramState.wipeColour;
						}
                        // Sets bit 8 if the top pair matches, bit 4 for the bottom pair, bit 2 for
                        // the left pair and bit 1 for the right pair. For example, four equal
                        // samples give 15, and a block whose left column differs from its right
                        // column gives 2 + 1 = 3. The top-left and bottom-right colours then
                        // colour the chosen character.
                        int aaBitmask = 0;

						if (c00 == c10) {
							aaBitmask += 8;
						}
						if (c01 == c11) {
							aaBitmask += 4;
						}
						if (c00 == c01) {
							aaBitmask += 2;
						}
						if (c10 == c11) {
							aaBitmask += 1;
						}
						Graphics2D.DrawCharacterRaw(c00, c11, characters[aaBitmask], i + offsetX, j + offsetY);
					}
				}
			}
		}
		/// <summary>
		/// Samples the top-left, bottom-left and top-right of each block. The bottom-right sample
		/// is never read.
		/// </summary>
		public static void DrawScreenBufferNormalDetail() {
			for (int i = 0; i < midScreenX; i++) {
				for (int j = 0; j < midScreenY; j++) {
					int baseX = i * Constant.TWO;
					int baseY = j * Constant.TWO;
					short c00 = screenBuffer[baseX, baseY];
					short c01 = screenBuffer[baseX, baseY + 1];
					short c10 = screenBuffer[baseX + 1, baseY];
					
					if (c00 != Constant.TRANSPARENCY_COLOUR || c01 != Constant.TRANSPARENCY_COLOUR || c10 != Constant.TRANSPARENCY_COLOUR) {
						if (c00 == Constant.TRANSPARENCY_COLOUR) {
							c00 = ProgramState.wipeColour;
						}
						if (c01 == Constant.TRANSPARENCY_COLOUR) {
							c01 = ProgramState.wipeColour;
						}
						if (c10 == Constant.TRANSPARENCY_COLOUR) {
							c10 = ProgramState.wipeColour;
						}

						// If all three samples match, the cell is a full block. If only the left
						// column matches, it is a left-half block split at the right sample. If
						// only the top row matches, it is an upper-half block over the bottom-left
						// colour. In the remaining case, a left-half block is used.
						if (c00 == c01) {
							if (c00 == c10) {
								Graphics2D.DrawCharacterRaw(c00, '█', i + offsetX, j + offsetY);
							} else {
								Graphics2D.DrawCharacterRaw(c00, c10, '▌', i + offsetX, j + offsetY);
							}
						} else {
							if (c00 == c10) {
								Graphics2D.DrawCharacterRaw(c00, c01, '▀', i + offsetX, j + offsetY);
							} else {
								Graphics2D.DrawCharacterRaw(c00, c10, '▌', i + offsetX, j + offsetY);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Reads only the left column of each block. It draws a full block when the two samples are
		/// equal, and otherwise an upper-half block.
		/// </summary>
		private static void DrawScreenBufferChunkyDetail() {
			for (int i = 0; i < midScreenX; i++) {
				for (int j = 0; j < midScreenY; j++) {
					int baseX = i * Constant.TWO;
					int baseY = j * Constant.TWO;
					short c00 = screenBuffer[baseX, baseY];
					short c01 = screenBuffer[baseX, baseY + 1];
					
					if (c00 != Constant.TRANSPARENCY_COLOUR || c01 != Constant.TRANSPARENCY_COLOUR) {
						if (c00 == Constant.TRANSPARENCY_COLOUR) {
							c00 = ProgramState.wipeColour;
						}
						if (c01 == Constant.TRANSPARENCY_COLOUR) {
							c01 = ProgramState.wipeColour;
						}

						if (c00 == c01) {
							Graphics2D.DrawCharacterRaw(c00, '█', i + offsetX, j + offsetY);
						} else {
							Graphics2D.DrawCharacterRaw(c00, c01, '▀', i + offsetX, j + offsetY);
						}
					}
				}
			}
		}

		/// <summary>
		/// Silently drops samples outside the buffer, and never writes TRANSPARENCY_COLOUR. Colour
		/// 0 is what the fog paths write.
		/// </summary>
		public static void SetPixel(short colour, int screenX, int screenY) {
			if (screenX >= 0 && screenY >= 0 && screenX < screenWidth && screenY < screenHeight && colour != Constant.TRANSPARENCY_COLOUR) {
				screenBuffer[screenX, screenY] = colour;
			}
		}

        /// <summary>
        /// Horizontal and vertical runs are half-open, so the end point is not drawn. Points that
        /// are already the same draw one sample.
        /// </summary>
        public static void DrawLine(short colour, int startX, int startY, int endX, int endY) {
			if (startX == endX) {
				if (startY == endY) {
					SetPixel(colour, startX, startY);
				} else {
					for (int i = Math.Min(startY, endY); i < Math.Max(startY, endY); i++) {
						SetPixel(colour, startX, i);
					}
				}
			} else {
				if (startY == endY) {
					for (int i = Math.Min(startX, endX); i < Math.Max(startX, endX); i++) {
						SetPixel(colour, i, startY);
					}
				} else {
					// Swaps the ends so that X always increases along the line.
					if (endX < startX) {
						var temp = endX;
						endX = startX;
						startX = temp;

						var temp2 = endY;
						endY = startY;
						startY = temp2;
					}
					double deltaX = endX - startX;
					double deltaY = endY - startY;
					// Steep lines step through Y so that no gaps appear. For example, from (0,0)
					// to (2,10): deltaX is 2, which is less than 10, so y runs from 0 to 9 and x =
					// 2 * y / 10.
					if (deltaX < Math.Abs(deltaY)) {
						for (int i = Math.Min(startY, endY); i < Math.Max(startY, endY); i++) {
							SetPixel(colour, (int)(startX + deltaX * (i - startY) / deltaY), i);
						}
					} else {
						for (int i = startX; i < endX; i++) {
							SetPixel(colour, i, (int)(startY + deltaY * (i - startX) / deltaX));
						}
					}

				}

			}
		}

		/// <summary>
		/// Splits a face into one shard per column. Each shard keeps its top row and a texture
		/// column from 0 to FIXED_TEXTURE_SCALE_3D, proportional to its position across the span.
		/// </summary>
		public static void AddFaceToOpaqueBuffer(int textureIndex, int screenXStart, int screenYStart, int screenXEnd, int screenYEnd, int worldY) {
			// Mirrors the end row around the buffer height. For example, with screenHeight 100 and
			// an end of 70, the result is 30, which is the top edge matching the start.
			screenYEnd = screenHeight - screenYEnd;

			if (screenXStart == screenXEnd) {
				if (screenYStart == screenYEnd) {
					AddShardToOpaqueBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
				} else {
					if (screenXStart >= 0 && screenXStart < screenWidth) { 
						AddShardToOpaqueBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
					}
				}

			} else {

				if (screenYStart == screenYEnd) {
					if (screenXStart == screenXEnd) {
						AddShardToOpaqueBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
					} else {
						for (int i = screenXStart; i < screenXEnd; i++) {
							if (i >= 0 && i < screenWidth) { 
								double screenRatio = screenXEnd - screenXStart;
								double textureX = (i - screenXStart) / screenRatio;
								// The texture column is the fraction of the span covered so far.
								// For example, in a span from 0 to 40, column 10 gets 0.25 *
								// FIXED_TEXTURE_SCALE_3D.
								AddShardToOpaqueBuffer(screenYEnd, (int)(textureX * Constant.FIXED_TEXTURE_SCALE_3D), textureIndex, worldY, i);
							}
						}
					}

				} else {
					// Interpolates the top row linearly between the two ends, so a wall seen at an
					// angle tapers across the screen.
					double deltaX = screenXEnd - screenXStart;
					double deltaY = screenYEnd - screenYStart;

					for (int i = screenXStart; i < screenXEnd; i++) {
						if (i >= 0 && i < screenWidth) { 
							double screenRatio = screenXEnd - screenXStart;
							double textureX = (i - screenXStart) / screenRatio;
							AddShardToOpaqueBuffer((int)(screenYStart + deltaY * (i - screenXStart) / deltaX), (int)(textureX * Constant.FIXED_TEXTURE_SCALE_3D), textureIndex, worldY, i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddFaceToOpaqueBuffer, but sends its shards to the alpha list.
		/// </summary>
		public static void AddFaceToAlphaBuffer(int textureIndex, int screenXStart, int screenYStart, int screenXEnd, int screenYEnd, int worldY) {
			screenYEnd = screenHeight - screenYEnd;

			if (screenXStart == screenXEnd) {
				if (screenYStart == screenYEnd) {
					AddShardToAlphaBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
				} else {
					if (screenXStart >= 0 && screenXStart < screenWidth) { 
						AddShardToAlphaBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
					}
				}

			} else {

				if (screenYStart == screenYEnd) {
					if (screenXStart == screenXEnd) {
						AddShardToAlphaBuffer(screenYEnd, Constant.PERPENDICULAR_TEXTURE_COORDINATE, textureIndex, worldY, screenXStart);
					} else {
						for (int i = screenXStart; i < screenXEnd; i++) {
							if (i >= 0 && i < screenWidth) { 
								double screenRatio = screenXEnd - screenXStart;
								double textureX = (i - screenXStart) / screenRatio;
								AddShardToAlphaBuffer(screenYEnd, (int)(textureX * Constant.FIXED_TEXTURE_SCALE_3D), textureIndex, worldY, i);
							}
						}
					}

				} else {
					double deltaX = screenXEnd - screenXStart;
					double deltaY = screenYEnd - screenYStart;

					for (int i = screenXStart; i < screenXEnd; i++) {
						if (i >= 0 && i < screenWidth) {
							double screenRatio = screenXEnd - screenXStart;
							double textureX = (i - screenXStart) / screenRatio;
							AddShardToAlphaBuffer((int)(screenYStart + deltaY * (i - screenXStart) / deltaX), (int)(textureX * Constant.FIXED_TEXTURE_SCALE_3D), textureIndex, worldY, i);
						}
					}
				}
			}
		}

		/// <summary>
		/// The "distance" stored here is the shard's top row. A smaller top means a taller, nearer
		/// shard, so each column keeps only the smallest value it has been given.
		/// </summary>
		static void AddShardToOpaqueBuffer(int distance, int textureX, int textureId, int height, int drawX) {
			if (drawX >= 0 && drawX < ProgramState.doubleScreenX && distance < opaqueBuffer[drawX].Distance) {
				opaqueBuffer[drawX] = new BufferedShard(distance, textureX, textureId, height, drawX);
			}
		}

		/// <summary>
		/// Rejects shards once 4096 are stored, and also any shard whose top is not above the
		/// opaque shard already in that column.
		/// </summary>
		static void AddShardToAlphaBuffer(int distance, int textureX, int textureId, int height, int drawX) {
			if (GameState.alphaShardIndex < 4096 && drawX >= 0 && drawX < ProgramState.doubleScreenX && distance < opaqueBuffer[drawX].Distance) { 
                alphaBuffer[GameState.alphaShardIndex] = new BufferedShard(distance, textureX, textureId, height, drawX);
				GameState.alphaShardIndex++;
			}
		}

		/// <summary>
		/// Opaque columns are drawn first. Alpha shards are then sorted by ascending top row and
		/// drawn from the end of the list, so the shortest, farthest shards are painted first and
		/// nearer ones go over them.
		/// </summary>
		public static void DrawWalls(int fogRange) {
			for (int i = 0; i < ProgramState.doubleScreenX; i++) {
				if (opaqueBuffer[i].Distance < Constant.MAX_3D_SHARD_HEIGHT) {
					DrawTextureShard(opaqueBuffer[i], i, fogRange);
				}
			}
			// With no alpha shards this call gets (0, -1), and the partition loop never runs.
			SortAlphaBuffer(0, GameState.alphaShardIndex - 1);
			for (int i = GameState.alphaShardIndex - 1; i >= 0; i--) {
				if (alphaBuffer[i].Distance < Constant.MAX_3D_SHARD_HEIGHT) {
					DrawTextureShard(alphaBuffer[i], alphaBuffer[i].DrawX, fogRange);
				}
			}
		}

		/// <summary>
		/// In-place quicksort over the inclusive range, comparing on Distance, with the leftmost
		/// entry as pivot.
		/// </summary>
		static void SortAlphaBuffer(int leftMostIndex, int rightMostIndex) {
			int i = leftMostIndex;
			int j = rightMostIndex;
			BufferedShard pivot = alphaBuffer[leftMostIndex];

			// partition
			while (i <= j) {
				while (alphaBuffer[i].Distance < pivot.Distance) {
					i++;
				}

				while (alphaBuffer[j].Distance > pivot.Distance) {
					j--;
				}

				if (i <= j) {
					BufferedShard tmp = alphaBuffer[i];
					alphaBuffer[i] = alphaBuffer[j];
					alphaBuffer[j] = tmp;
					i++;
					j--;
				}
			}
			// recursion
			if (leftMostIndex < j) {
				SortAlphaBuffer(leftMostIndex, j);
			}

			if (i < rightMostIndex) {
				SortAlphaBuffer(i, rightMostIndex);
			}
		}

		/// <summary>
		/// Spans the shard from its top row down to the mirrored bottom, with both ends clamped,
		/// and shifts the whole span by the shard's height offset. Transparent texels leave the
		/// buffer untouched. Fogged rows are written as colour 0.
		/// </summary>
		public static void DrawTextureShard(BufferedShard shard, int screenX, int fogRange) {

			int shardTopY = CapShardHeight(shard.Distance);
			int shardBottomY = CapShardHeight(screenHeight - shard.Distance);
			int shardHeight = shard.Height;

			// A zero-height shard, where Distance is half the buffer height, becomes a single fog
			// sample.
			if (shardTopY == shardBottomY) {
				SetPixel(0, screenX, shardTopY - shardHeight);
			} else {
				Texture texture = Resource.wallTextures[shard.TextureId];
				int xCoordinate = shard.TextureX;

				for (int i = shardTopY; i < shardBottomY; i++) {
					float textureHeightRatio = (float)(i - shardTopY) / (shardBottomY - shardTopY);
					if (textureHeightRatio < 0) {
						textureHeightRatio = 0;
					}
					int yCoordinate = (int)(textureHeightRatio * texture.height);

					// Animated textures show their second frame while ProgramState.flash is set.
					// Coordinates wrap with modulo, so they cannot exceed the texture size.
					short textureShade = texture.animated && ProgramState.flash ? texture.secondFrame[xCoordinate % texture.width, yCoordinate % texture.height] : texture.bitmap[xCoordinate % texture.width, yCoordinate % texture.height];
					if (textureShade != Constant.TRANSPARENCY_COLOUR) {
						// The second argument is the shard's on-screen height plus a column jitter
						// from 0 to 7. Short, distant shards fall below fogRange and come back
						// fogged. The row term adds a small offset taken from the camera state.
						if (GetDitherState(i + (int)(GameState.camera3dX + GameState.camera3dZ + GameState.camera3dAngleY) % Constant.TWO, shardBottomY - shardTopY + (screenX + xCoordinate) % Constant.EIGHT, fogRange)) {
							SetPixel(0, screenX, i - shardHeight);
						} else {
							SetPixel(textureShade, screenX, i - shardHeight);
						}
					}
				}
			}
		}

		/// <summary>
		/// After y is shifted by midScreenY: values below offset return true, values at or above
		/// offset + DITHER_HEIGHT return false, and values in between read the dither pattern. A
		/// negative x is mirrored so that it can index the pattern.
		/// </summary>
		public static bool GetDitherState(int x, int y, int offset) {
			y -= midScreenY;

			if (y < offset) {
				return true;
			}
			if (y >= offset + Constant.DITHER_HEIGHT) {
				return false;
			}
			if (x < 0) {
				x = -x;
			}
			return Constant.DITHER_PATTERN[(y - offset) % Constant.DITHER_HEIGHT, x % Constant.DITHER_WIDTH];
		}

		/// <summary>
		/// Caps the height of shards to avoid integer overflows and extend the dither radius beyond the fog render distance
		/// </summary>
		/// <param name="shardHeight">Shard height.</param>
		static int CapShardHeight(int shardHeight) {
			if (shardHeight < -200) {
				return -200;
			}
			if (shardHeight > 200) {
				return 200;
			}
			return shardHeight;
		}

		/// <summary>
		/// Gives the camera-relative heading, in degrees, from the camera to a point, with the
		/// camera's yaw and a half turn subtracted. Render3D treats values near 0 or 360 as
		/// straight ahead.
		/// </summary>
		public static double AngleTo3D(Coordinates3D coordinates3D) {
			return ProgramUtil.WrapValue(Math.Atan2(GameState.camera3dX - coordinates3D.X, GameState.camera3dZ - coordinates3D.Z) * Constant.RADIANS_TO_DEGREES - GameState.camera3dAngleY - Constant.HALF_CIRCLE_DEGREES);
		}

		/// <summary>
		/// For each row below the horizon, walks a line across the tile map between two points on
		/// rays either side of the view direction. It draws the floor sample below the centre line
		/// and the matching ceiling sample mirrored above it. Tiles are 8 world units wide, and a
		/// tile value of 0 draws nothing.
		/// </summary>
		public static void DrawFloorAndCeiling(int fogRange) {
			int mapWidth = GameState.floor3dTiles.GetLength(1);
			int mapHeight = GameState.floor3dTiles.GetLength(0);
			double camX = GameState.camera3dX + 4.0;
			double camZ = GameState.camera3dZ + 4.0;

			// stackoverflow magic indeed https://stackoverflow.com/questions/2220531/given-a-point-and-an-angle-how-can-i-find-another-point-on-that-line
			double leftAngle = (GameState.camera3dAngleY + 0.001) * Constant.DEGREES_TO_RADIANS - 0.5853975;
			double rightAngle = (GameState.camera3dAngleY + 0.001) * Constant.DEGREES_TO_RADIANS + 0.5853975;
			double leftAngleX = camZ + Math.Cos(leftAngle) * 7.68;
			double leftAngleY = camX + Math.Sin(leftAngle) * 7.68;
			double rightAngleX = camZ + Math.Cos(rightAngle) * 7.68;
			double rightAngleY = camX + Math.Sin(rightAngle) * 7.68;

			// Starts at row 2, because rows nearer the horizon would push the line far out, since
			// it is divided by a very small fraction.
			for (int screenY = Constant.TWO; screenY <= midScreenY; screenY++) { // finds string of pearls that correspond to tiles visible on screen vertically.
				double heightFraction = (double)screenY / midScreenY;
				// Dividing by heightFraction scales the line outward for rows near the horizon.
				// For example, at screenY = midScreenY / 2 the fraction is 0.5, so the end points
				// are twice as far as at the bottom row.
				double lineStartX = (leftAngleX - camZ) / heightFraction + camZ;
				double lineStartY = (leftAngleY - camX) / heightFraction + camX;
				double lineEndX = (rightAngleX - camZ) / heightFraction + camZ;
				double lineEndY = (rightAngleY - camX) / heightFraction + camX;
				
				for (int screenX = 0; screenX < screenWidth; screenX++) { // find string of pearls that correspond to tiles on screen horizontally.
					double spaceX = (double)screenX / screenWidth;
					double tileX = (lineEndX - lineStartX) * spaceX + lineStartX;
					double tileY = (lineEndY - lineStartY) * spaceX + lineStartY;

					// Points outside the map leave their samples untouched. tileX selects the
					// column, which is dimension 1, and tileY selects the row, which is dimension
					// 0.
					if (tileX >= 0 && tileY >= 0 && tileX < mapWidth * 8.0 && tileY < mapHeight * 8.0) {
						int textureMapX = (int)(tileX / 8.0);
						int textureMapY = (int)(tileY / 8.0);
						short floorTileValue = GameState.floor3dTiles[textureMapY, textureMapX];
						short ceilingTileValue = GameState.ceiling3dTiles[textureMapY, textureMapX];

						// Passes screenHeight - 2 * screenY as the height, which becomes
						// midScreenY - 2 * screenY after the shift. Rows near the horizon give
						// large values and come back false, so they are fogged to colour 0. Rows
						// near the bottom are textured.
						if (!GetDitherState(screenX + (int)((GameState.camera3dX + GameState.camera3dZ + GameState.camera3dAngleY) % Constant.TWO), screenHeight - screenY * Constant.TWO, fogRange)) {
							if (floorTileValue > 0) {
								SetPixel(0, screenX, screenY + midScreenY);
							}
							if (ceilingTileValue > 0) {
								SetPixel(0, screenX, midScreenY - screenY);
							}
						} else {
							if (floorTileValue > 0) {
								double subTileX = tileX % 8.0 / 8.0;
								double subTileY = tileY % 8.0 / 8.0;
								Texture floorTexture = Resource.floorTextures[floorTileValue];
								int textureX, textureY;

								if (floorTexture.animated) {
									// Animated flats scroll by the shared U and V offsets, wrapped
									// with % 1. Math.Abs keeps the index non-negative when an
									// offset makes the fraction negative.
									subTileX = (subTileX + GameState.animatedFlatSampleU) % 1;
									subTileY = (subTileY + GameState.animatedFlatSampleV) % 1;
									textureX = (int)Math.Abs(subTileX * Constant.FIXED_TEXTURE_SCALE_3D);
									textureY = (int)Math.Abs(subTileY * Constant.FIXED_TEXTURE_SCALE_3D);
								} else {
									textureX = (int)(subTileX * Constant.FIXED_TEXTURE_SCALE_3D);
									textureY = (int)(subTileY * Constant.FIXED_TEXTURE_SCALE_3D);
								}
								SetPixel(floorTexture.bitmap[textureX, textureY], screenX, screenY + midScreenY);
							}
							if (ceilingTileValue > 0) {
								// Uses the same sub-tile position as the floor, so the ceiling
								// texture lines up with the floor tile below it.
								double subTileX = tileX % 8.0 / 8.0;
								double subTileY = tileY % 8.0 / 8.0;
								Texture ceilingTexture = Resource.ceilingTextures[ceilingTileValue];
								int textureX, textureY;
								if (ceilingTexture.animated) {
									subTileX = (subTileX + GameState.animatedFlatSampleU) % 1;
									subTileY = (subTileY + GameState.animatedFlatSampleV) % 1;
									textureX = (int)Math.Abs(subTileX * Constant.FIXED_TEXTURE_SCALE_3D);
									textureY = (int)Math.Abs(subTileY * Constant.FIXED_TEXTURE_SCALE_3D);
								} else {
									textureX = (int)(subTileX * Constant.FIXED_TEXTURE_SCALE_3D);
									textureY = (int)(subTileY * Constant.FIXED_TEXTURE_SCALE_3D);
								}
								SetPixel(ceilingTexture.bitmap[textureX, textureY], screenX, midScreenY - screenY);
							}
						}
					}
				}
			}
		}
	}
}
