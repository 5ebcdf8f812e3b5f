/*
 * Renders whatever is shown while the player is inside a ship or station. Draw looks up the
 * current system and entity once and passes them to DrawRoom. DrawRoom draws the space background
 * except in arcade rooms, then dispatches on GameState.room to one of the room renderers this
 * class holds, adding the 3D station view for most rooms. When the UI is shown, Draw then overlays
 * the shared interface: the navigation menu in the stargaze room and the transmissions strip
 * everywhere.
 */
using Game.MazeBase;
using Game.RockBlaster;
using Game.Spacejack;

namespace Game
{
    internal class InteriorRenderer
    {
        //how to render rooms
        BridgeRenderer bridgeRenderer = new BridgeRenderer();
        /// <summary>
        /// Each renderer is built once together with this object and reused on every frame;
        /// DrawRoom decides which one runs.
        /// </summary>
        CargoBayRenderer cargoBayRenderer = new CargoBayRenderer();
        EngineeringRenderer engineeringRenderer = new EngineeringRenderer();
        ReadyroomRenderer readyroomRenderer = new ReadyroomRenderer();
        QuartersRenderer quartersRenderer = new QuartersRenderer();
        ShopRenderer shopRenderer = new ShopRenderer();
        DatabaseRenderer databaseRenderer = new DatabaseRenderer();
        BarRenderer barRenderer = new BarRenderer();
        BankRenderer bankRenderer = new BankRenderer();
        AdminRenderer adminRenderer = new AdminRenderer();
        RockBlasterRenderer rockBlasterRenderer = new RockBlasterRenderer();
        MazeBaseRenderer mazeBaseRenderer = new MazeBaseRenderer();
        SpacejackRenderer spacejackRenderer = new SpacejackRenderer();

        /// <summary>
        /// The system and entity are resolved once per frame and shared by the room renderers and
        /// the overlay.
        /// </summary>
        public void Draw()
        {
            System thisSystem = GameUtil.GetCurrentSystem();
            Entity thisEntity = GameUtil.GetCurrentEntity(thisSystem);

            DrawRoom(thisSystem, thisEntity);
            if (ProgramState.showUi == true)
            {
                DrawUi(thisEntity);
            }
        }

        public void DrawRoom(System system, Entity entity)
        {
            if (GameState.room != 9 && GameState.room != 7 && GameState.room != 11)
            {
                //Only draw background if we are outside or in the ship, that is not played as a game
                SpaceDrawUtil.DrawBackground(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
            }
            // Any room number not listed here, for example 2 or 5, falls through to DrawMainRoom.
            switch (GameState.room)
            {
                case 0:
                    Draw3D();
                    databaseRenderer.Draw(system, entity);
                    break;
                case 1:
                    Draw3D();
                    barRenderer.Draw();
                    break;
                // Rooms 6, 3, 4 and 8 share one ShopRenderer and differ only in the title passed
                // to it.
                case 6:
                    Draw3D();
                    shopRenderer.Draw(ProgramState.language.GetText("scrapShop"));
                    break;
                case 3:
                    Draw3D();
                    shopRenderer.Draw(ProgramState.language.GetText("partsShop"));
                    break;
                case 4:
                    Draw3D();
                    shopRenderer.Draw(ProgramState.language.GetText("addonsShop"));
                    break;
                case 8:
                    Draw3D();
                    shopRenderer.Draw(ProgramState.language.GetText("pirateHideout"));
                    break;
                // The arcade rooms 7, 11 and 9 skip Draw3D and the background, so their renderers
                // own the whole screen.
                case 7:
                    rockBlasterRenderer.Draw();
                    break;
                case 11:
                    mazeBaseRenderer.Draw();
                    break;
                case 9:
                    spacejackRenderer.Draw();
                    break;
                case 10:
                    Draw3D();
                    bankRenderer.Draw();
                    break;
                case 12:
                    Draw3D();
                    // Only the admin room receives the entity, which it uses for its name.
                    adminRenderer.Draw(entity);
                    break;
                // The bridge is drawn without the 3D station view beneath it.
                case 13:
                    bridgeRenderer.Draw();
                    break;
                case 14:
                    Draw3D();
                    cargoBayRenderer.Draw();
                    break;
                case 15:
                    Draw3D();
                    engineeringRenderer.Draw();
                    break;
                case 16:
                    Draw3D();
                    quartersRenderer.Draw();
                    break;
                case 17:
                    Draw3D();
                    readyroomRenderer.Draw();
                    break;
                default:
                    DrawMainRoom(entity);
                    break;
            }
        }

        /// <summary>
        /// Draws the 3D view, then, if the UI is on, a name button at the top left and a chits
        /// button at the top right.
        /// </summary>
        private void DrawMainRoom(Entity entity)
        {
            Draw3D();

            if (ProgramState.showUi == true)
            {
                // The entity can be null, in which case only the chits button is drawn.
                if (entity != null)
                {
                    Graphics2D.DrawButton(entity.name, ProgramState.actionInterfaceColour, 0, 0, 2);
                }
                string chitsNeeded;
                // An outstanding fine is appended to the balance. For example, 120 chits and a
                // fine of 30 give the label followed by ": ¢120 - ¢30".
                if (GameState.fine > 0)
                {
                    chitsNeeded = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits + " - ¢" + GameState.fine;
                }
                else
                {
                    chitsNeeded = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
                }
                // The chits button is right-aligned by subtracting the text length plus 6 from the
                // screen width.
                Graphics2D.DrawButton(chitsNeeded, ProgramState.actionInterfaceColour, ProgramState.screenWidth - chitsNeeded.Length - 6, 0, 2);
            }
        }

        public void Draw3D()
        {
            if (GameState.recalculating3dGeometry == false) //If we are busy recalculating, show nothing so that the user can see it (slower renders), rather than leaving them staring at a message
                Graphics3D.Render3D(GameState.spaceStationMap, false, -60, 32);

        }

        private void DrawUi(Entity entity)
        {
            if (GameState.room == Constant.ROOM_SHIP_STARGAZE)
            {
                // Station controls appear only when the entity is a station and the ground value
                // at the player's transient tile is 104; in every other case, including a null
                // entity, the ship controls are used.
                if (entity != null && entity.type == Constant.ENTITY_TYPE_STATION && entity.GetGround(GameState.transientPlayerTileX, GameState.transientPlayerTileZ) == 104)
                {
                    this.DrawGeneralStationControls(ProgramState.screenWidth - 22, ProgramState.screenHeight - 17);
                } 
                else
                {
                    this.DrawGeneralShipControls(ProgramState.screenWidth - 17, ProgramState.screenHeight - 12);
                }

                DrawControlsHelp(18, ProgramState.screenHeight - 5);
            }
            // Transmissions are drawn in every room whenever the UI is shown, not only in the
            // stargaze room.
            UiUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        /// <summary>
        /// The box runs from (x, y) to the bottom-right screen corner. With y = screenHeight - 17,
        /// the last row (y + 15) lands at screenHeight - 2.
        /// </summary>
        private void DrawGeneralStationControls(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
            // The "‼" mark is added only while flashTransmission is false.
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
            Graphics2D.DrawText(ProgramState.language.GetText("bridge"), x + 1, y + 3, 'b');
            Graphics2D.DrawText(ProgramState.language.GetText("readyroom"), x + 1, y + 4, 'm');
            Graphics2D.DrawText(ProgramState.language.GetText("cargoBay"), x + 1, y + 5, 'c');
            Graphics2D.DrawText(ProgramState.language.GetText("engineering"), x + 1, y + 6, 'e');
            Graphics2D.DrawText(ProgramState.language.GetText("quarters"), x + 1, y + 7, 'u');
            Graphics2D.DrawText(ProgramState.language.GetText("database"), x + 1, y + 8, 'o');
            // The bar entry uses the same inEntity % 6 key as the bar's title. Its ' ' key matches
            // the "(space)" in the label.
            Graphics2D.DrawText(ProgramState.language.GetText("bar" + GameState.inEntity % 6) + " (space)", x + 1, y + 9, ' ');
            // Even inEntity offers the addons shop on 'n'; odd inEntity offers the parts shop on
            // 'p'.
            Graphics2D.DrawText(ProgramState.language.GetText(GameState.inEntity % 2 == 0 ? "addonsShop" : "partsShop"), x + 1, y + 10, GameState.inEntity % 2 == 0 ? 'n' : 'p');
            Graphics2D.DrawText(ProgramState.language.GetText("scrapShop"), x + 1, y + 11, 'y');
            Graphics2D.DrawText(ProgramState.language.GetText("bank"), x + 1, y + 12, 'k');
            Graphics2D.DrawText(ProgramState.language.GetText("administration"), x + 1, y + 13, 'i');
            // While destructionSystemOn is true the leave row is left blank, and quit stays on its
            // fixed row.
            if (GameState.destructionSystemOn == false)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 14, 'l');
            }
            Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 15, 'q');
        }

        /// <summary>
        /// The ship menu is the first eight station rows without the facilities. Anchoring at
        /// screenHeight - 12 puts its last row (y + 10) at screenHeight - 2, matching the station
        /// menu.
        /// </summary>
        private void DrawGeneralShipControls(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("log"), x + 1, y + 1, '`');
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), x + 1, y + 2, 'r');
            Graphics2D.DrawText(ProgramState.language.GetText("bridge"), x + 1, y + 3, 'b');
            Graphics2D.DrawText(ProgramState.language.GetText("readyroom"), x + 1, y + 4, 'm');
            Graphics2D.DrawText(ProgramState.language.GetText("cargoBay"), x + 1, y + 5, 'c');
            Graphics2D.DrawText(ProgramState.language.GetText("engineering"), x + 1, y + 6, 'e');
            Graphics2D.DrawText(ProgramState.language.GetText("quarters"), x + 1, y + 7, 'u');
            Graphics2D.DrawText(ProgramState.language.GetText("database"), x + 1, y + 8, 'o');
            if (GameState.destructionSystemOn == false)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 1, y + 9, 'l');
            }
            Graphics2D.DrawText(ProgramState.language.GetText("quit"), x + 1, y + 10, 'q');
        }

        private void DrawControlsHelp(int x, int y)
        {
            if (GameState.room == Constant.ROOM_SHIP_STARGAZE)
            {
                // Fast walk and walk buttons are drawn two rows apart near the bottom left.
                Graphics2D.DrawButton(ProgramState.language.GetText("fastWalk"), ProgramState.actionInterfaceColour, x, y);
                Graphics2D.DrawButton(ProgramState.language.GetText("walk"), ProgramState.actionInterfaceColour, x, y + 2);
            }
        }
    }
}
