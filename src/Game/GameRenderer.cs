/*
 * Composes each game frame from the sub-renderers it owns, choosing the scene from
 * GameState.perspective and location and then layering overlays. Draw order matters because later
 * calls paint over earlier ones: scene, overview, transmissions panel, captain's log, transition
 * doors, autosave notice, then the debug panel. All seven sub-renderers are created once in the
 * constructor and reused every frame. Any exception thrown while drawing is caught, and that frame
 * shows an error button instead of ending the render.
 */
using System;

namespace Game {

    class GameRenderer {
        private OverviewRenderer overviewRenderer;
        private InteriorRenderer interiorRenderer;
        private CosmosRenderer cosmosRenderer;
        private SystemRenderer systemRenderer;
        private BodyRenderer bodyRenderer;
        private TransmissionsRenderer transmissionsRenderer;
        private CaptainsLogRenderer captainsLogRenderer;

        public GameRenderer() {
            overviewRenderer = new OverviewRenderer();
            interiorRenderer = new InteriorRenderer();
            cosmosRenderer = new CosmosRenderer();
            systemRenderer = new SystemRenderer();
            bodyRenderer = new BodyRenderer();
            transmissionsRenderer = new TransmissionsRenderer();
            captainsLogRenderer = new CaptainsLogRenderer();
        }

        public void Draw() {
            try {
                // Perspective 0 draws the cosmos, system or body scene for location 0, 1 or 2 and
                // then the overview; perspective 1 draws the interior. Other values draw no scene,
                // though the overlays below still run.
                switch(GameState.perspective) {
                    case 0:
                        switch(GameState.location) {
                            case 0:
                                cosmosRenderer.Draw();
                                break;
                            case 1:
                                systemRenderer.Draw();
                                break;
                            case 2:
                                bodyRenderer.Draw();
                                break;
                        }
                        // The overview is drawn in perspective 0 even when the location matches
                        // none of the cases.
                        overviewRenderer.Draw();
                        break;
                    case 1:
                        interiorRenderer.Draw();
                        break;
                }
                if(GameState.transmissionsOpen) {
                    transmissionsRenderer.Draw();
                }
                if(GameState.captainsLogOpen) {
                    captainsLogRenderer.Draw();
                }
                // The top door is drawn at transitionDoor minus midScreenY and the bottom at
                // screenHeight minus transitionDoor, so raising transitionDoor moves both toward
                // the centre; with screenHeight 50, midScreenY 25 and transitionDoor 25, the top
                // sits at 0 and the bottom at 25.
                if(ProgramState.transitionStage != 0) {
                    ImageDrawUtil.DrawImage(Resource.transitionDoorTop, 0, ProgramState.transitionDoor - ProgramState.midScreenY);
                    ImageDrawUtil.DrawImage(Resource.transitionDoorBottom, 0, ProgramState.screenHeight - ProgramState.transitionDoor);
                }
                // The notice shows only while the save task is in the Running state; a task still
                // waiting to start or already finished shows nothing.
                if(WriteUtil.saveThread != null && WriteUtil.saveThread.Status == global::System.Threading.Tasks.TaskStatus.Running) {
                    Graphics2D.DrawButton(ProgramState.language.GetText("autosaving"), ProgramState.actionInterfaceColour, ProgramState.midScreenX - 5, 1, 2);
                }
                if(ProgramState.showDebug) {
                    DrawDebug();
                }
            }
            catch(Exception) {
                // Whatever was drawn before the failure stays on screen, with the error button
                // added over it.
                Graphics2D.DrawButton(ProgramState.language.GetText("errorRender"), 4, 1, 2);
            }
        }

        /// <summary>
        /// One value per row from 0 to 17, inside a 30 by 18 box at the top-left corner.
        /// </summary>
        private void DrawDebug() {
            Graphics2D.DrawBox(0, 0, 0, 30, 18);
            Graphics2D.DrawText("v0.101", 0, 0);
            Graphics2D.DrawText("Cosmos position: " + GameState.cosmosPosX.ToString() + "," + GameState.cosmosPosZ.ToString(), 0, 1);
            Graphics2D.DrawText("System: " + GameState.inSystem.ToString(), 0, 2);
            Graphics2D.DrawText("System position: " + GameState.systemPosX.ToString() + "," + GameState.systemPosZ.ToString(), 0, 3);
            Graphics2D.DrawText("Entity: " + GameState.inEntity.ToString(), 0, 4);
            Graphics2D.DrawText("Entity position: " + GameState.bodyPosX.ToString() + "," + GameState.bodyPosZ.ToString(), 0, 5);
            Graphics2D.DrawText("Camera position: " + GameState.camPosX.ToString() + "," + GameState.camPosZ.ToString(), 0, 6);
            Graphics2D.DrawText("Tile: " + GameState.transientGroundTile.ToString() + "," + GameState.transientAirTile.ToString(), 0, 7);
            Graphics2D.DrawText("Transient position: " + GameState.transientPlayerTileX.ToString() + "," + GameState.transientPlayerTileZ.ToString(), 0, 8);
            Graphics2D.DrawText("Player3D: " + GameState.player3dX.ToString() + "," + GameState.player3dZ.ToString() + " facing " + ProgramState.language.GetText(ProgramUtil.GetDirectionName(GameState.player3dDirection)), 0, 9);
            // Room 11 reads the last node and face from the maze geometry, other rooms from the
            // space-station map; while the one in use is null, row 10 stays blank.
            if(GameState.room == 11) {
                if(MazeBase.MazeBaseGameState.geometry != null) {
                    Graphics2D.DrawText("Map3D: " + MazeBase.MazeBaseGameState.geometry.lastNode.ToString() + "N, " + MazeBase.MazeBaseGameState.geometry.lastFace.ToString() + "F, " + GameState.alphaShardIndex.ToString() + "S", 0, 10);
                }
            }
            else {
                if(GameState.spaceStationMap != null) {
                    Graphics2D.DrawText("Map3D: " + GameState.spaceStationMap.lastNode.ToString() + "N, " + GameState.spaceStationMap.lastFace.ToString() + "F, " + GameState.alphaShardIndex.ToString() + "S", 0, 10);
                }
            }
            Graphics2D.DrawText("Camera3D: " + GameState.camera3dX.ToString() + "," + GameState.camera3dY.ToString() + "," + GameState.camera3dZ.ToString(), 0, 11);
            Graphics2D.DrawText("Angle3D: " + GameState.camera3dAngleX.ToString() + "," + GameState.camera3dAngleY.ToString(), 0, 12);
            Graphics2D.DrawText("Detail3D: " + ProgramState.language.GetText(ProgramUtil.GetDetail3dName(GameState.detail3dLevel)), 0, 13);
            // The 8192 shown is a fixed literal, not read from any array.
            Graphics2D.DrawText("ActiveTileIndex: " + GameState.lastActiveTile.ToString() + "/" + 8192, 0, 14);
            Graphics2D.DrawText("FloodFillResets: " + GameState.floodFillResets.ToString(), 0, 15);
            Graphics2D.DrawText("FuelConversionTicks: " + GameState.fuelConversionTicks.ToString(), 0, 16);
            Graphics2D.DrawText("StoryPoint: " + GameState.storyPoint.ToString(), 0, 17);
        }
    }
}
