/*
 * Renders the main-menu screen each frame from the static ProgramState and GameState fields, with
 * no state of its own. It draws in this order: the space background, the far cloud layer, the
 * planet, the near cloud layer, and then the title and the buttons for the current mode. Over that
 * it draws either a loading panel or a window whose contents depend on ProgramState.menuMode, and
 * finally a footer. The planet and both cloud layers read the same GameState.planetCloudMap. The
 * entity's angle decides which planet columns get a flag and which cloud cells get the alternate
 * colour.
 */
using System.Threading.Tasks;
using static Game.Constant;

namespace Game
{
    class MenuRenderer
    {
        /// <summary>
        /// Called once per frame. The order of these calls sets the layering: the far cloud layer
        /// (front = false) comes before the planet and the near layer comes after it.
        /// </summary>
        public void Draw()
        {
            SpaceDrawUtil.DrawBackground(GameState.menuSystem, GameState.menuPlanet);
            DrawClouds(GameState.menuPlanet, false);
            DrawPlanet(GameState.menuPlanet);
            DrawClouds(GameState.menuPlanet, true);
            DrawMenuBar();

            // While ProgramState.loading is set, the mode windows are skipped and only a small
            // centred panel with the loading text and spinner is drawn.
            if (ProgramState.loading)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 10, ProgramState.midScreenY - 2, ProgramState.midScreenX + 10, ProgramState.midScreenY + 9);
                // The text x is shifted left by half the text length plus 3. For example, a
                // 7-character translation gives 7 / 2 = 3 in integer division, so x = midScreenX -
                // 6.
                Graphics2D.DrawButton(ProgramState.language.GetText("loading"), 0, ProgramState.midScreenX - (ProgramState.language.GetText("loading").Length / 2) - 3, ProgramState.midScreenY, 2);
                ImageDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX - 2, ProgramState.midScreenY + 5);
            }
            else
            {
                // Every mode except MENU_MAIN opens a full-screen window inset 10 cells from each
                // edge, titled by its own text key.
                switch (ProgramState.menuMode)
                {
                    case MENU_MAIN:
                        // MENU_MAIN has no window; it draws one centred line of text two rows
                        // above the button row.
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("discord"), ProgramState.midScreenX, (int)ProgramState.menuButtonPosition - 2, 'd');
                        break;
                    case MENU_SAVE:
                        Graphics2D.DrawWindow(ProgramState.language.GetText("chooseCosmos"), ProgramState.actionInterfaceColour, 10, 10, ProgramState.screenWidth - 10, ProgramState.screenHeight - 10);
                        // The window contents appear only once GameState.windowScale is above 0.9;
                        // at 0.9 or below, only the frame from DrawWindow is drawn. The same test
                        // guards every window case below.
                        if (GameState.windowScale > 0.9f)
                        {
                            DrawCosmosList();
                        }
                        break;
                    case MENU_GENERATION:
                        Graphics2D.DrawWindow(ProgramState.language.GetText("generateCosmos"), ProgramState.actionInterfaceColour, 10, 10, ProgramState.screenWidth - 10, ProgramState.screenHeight - 10);
                        if (GameState.windowScale > 0.9f)
                        {
                            DrawGeneration();
                        }
                        break;
                    case MENU_OPTIONS:
                        Graphics2D.DrawWindow(ProgramState.language.GetText("options"), ProgramState.actionInterfaceColour, 10, 10, ProgramState.screenWidth - 10, ProgramState.screenHeight - 10);
                        if (GameState.windowScale > 0.9f)
                        {
                            DrawOptions();
                        }
                        break;
                    case MENU_CREDITS:
                        Graphics2D.DrawWindow(ProgramState.language.GetText("credits"), ProgramState.actionInterfaceColour, 10, 10, ProgramState.screenWidth - 10, ProgramState.screenHeight - 10);
                        if (GameState.windowScale > 0.9f)
                        {
                            DrawCredits();
                        }
                        break;
                    case MENU_DELETE_CONFIRM:
                        Graphics2D.DrawWindow(ProgramState.language.GetText("confirmDelete"), ProgramState.actionInterfaceColour, 10, 10, ProgramState.screenWidth - 10, ProgramState.screenHeight - 10);
                        if (GameState.windowScale > 0.9f)
                        {
                            DrawConfirmDelete();
                        }
                        break;
                }
            }

            // The footer sits five rows above the bottom edge (screenHeight - 4 - 1), with the
            // version label at the left and the two credit strings, joined by a space, drawn with
            // DrawRightText at the last column.
            Graphics2D.DrawText("v0.101", 0, ProgramState.screenHeight - 4 - 1);
            Graphics2D.DrawRightText(ProgramState.language.GetText("credits1") + " " + ProgramState.language.GetText("credits2"), ProgramState.screenWidth - 1, ProgramState.screenHeight - 4 - 1);
        }

        /// <summary>
        /// Draws a 128 × 64 grid of the entity's surface around the centre point, scaled by
        /// menuZoom. Columns always read entity data indices 0..127; the angle only changes which
        /// of them get the lookingBeyondEntity flag.
        /// </summary>
        private void DrawPlanet(Entity entity)
        {
            //Width of the entity surface in characters
            int entitySizeX = 256;

            //Number of rows and columns of entity characters to draw
            int rows = 64;
            // columns is half of entitySizeX, so half of the 256-wide surface is drawn.
            int columns = 128;

            //Screen position the planet is drawn around
            int centreX = ProgramState.midScreenX - 6;
            int centreY = ProgramState.midScreenY;

            //Index of the character to start rendering at
            int renderStartAngle = (int)((360 - entity.angle - 90) / 360f * entitySizeX);

            //Index of the character to end rendering at
            int renderEndAngle = (int)((360 - entity.angle + 90) / 360f * entitySizeX);

            //Colour of the soil for this entity
            short soilColour = 8;

            // Non-planet entities keep soil colour 8 and get no atmosphere. For planets, the
            // atmosphere is centred on the grid midpoint (centreX + 64, centreY + 32, half of 128
            // and 64), and every coordinate and size argument is multiplied by menuZoom before
            // truncating to int.
            if (entity.type == Constant.ENTITY_TYPE_PLANET)
            {
                //Get the soil colour for this entity subtype
                soilColour = GameUtil.GetSoilColour(entity.subType);

                //Draw the atmosphere
                SpaceDrawUtil.DrawAtmosphere(9, (int)((centreX + 64) * ProgramState.menuZoom), (int)((centreY + 32) * ProgramState.menuZoom), (int)(62f * ProgramState.menuZoom), (int)(68f * ProgramState.menuZoom));
            }

            //Draw columns of entity characters
            for (int x = 0; x < columns; x++)
            {
                //Index into entity raw data for this column
                int dataIndex = x;

                //Column of the cloud map that lies over this column
                int cloudX = x + 160;

                // The flag below holds when the index lies strictly between the start and end
                // indices, or beyond their copies shifted by 256. Worked example with entity.angle
                // 0: start = 270 / 360 * 256 = 192 and end = 450 / 360 * 256 = 320. For indices
                // 0..127, only the third test (index < 320 - 256 = 64) can hold, so columns 0..63
                // are flagged.
                for (int y = 0; y < rows; y++)
                {
                    //Whether or not this data index falls outside the entity
                    bool lookingBeyondEntity = (dataIndex > renderStartAngle && dataIndex < renderEndAngle) || (dataIndex > entitySizeX + renderStartAngle) || (dataIndex < renderEndAngle - entitySizeX);

                    //Whether or not this entity character contains a cloud
                    bool containsCloud = GameState.planetCloudMap[cloudX, y];

                    // The flag is cleared wherever the cloud map holds a cloud. cloudX = x + 160
                    // maps columns 0..127 onto cloud columns 160..287, which lie inside the
                    // 160..319 range that DrawClouds draws as the front layer. The map must
                    // therefore be at least 288 wide and 64 tall here.
                    TileDrawUtil.DrawScaledAirOnGround(entity, entity.GetAirRaw(dataIndex, y), entity.GetGroundRaw(dataIndex, y), centreX, centreY, x, y, dataIndex, lookingBeyondEntity && !containsCloud, soilColour, ProgramState.menuZoom);
                }
            }
        }

        /// <summary>
        /// Draws one of two cloud layers from GameState.planetCloudMap inside an elliptical bubble.
        /// The back layer (front = false) reads map columns 0..159 and is mirrored horizontally;
        /// the front layer reads columns 160..319 unmirrored. Both layers are offset by camPosX and
        /// camPosZ and scaled by menuZoom. Cells outside the angle-derived window get a different
        /// colour.
        /// </summary>
        private void DrawClouds(Entity entity, bool front)
        {
            //Width of the entity surface in characters
            int entitySizeX = 256;

            //Radius of the cloud bubble
            int cloudRadius = 64;

            //Screen position the clouds are drawn from
            int startX = ProgramState.midScreenX + 128 - 6 - 80 - GameState.camPosX - cloudRadius;
            // startX works out to midScreenX - 22 - camPosX, and startY to midScreenY - 8 -
            // camPosZ.
            int startY = ProgramState.midScreenY + 32 - 40 - GameState.camPosZ;

            int renderStartAngle = (int)((360 - entity.angle - 90) / 360f * entitySizeX);

            int renderEndAngle = (int)((360 - entity.angle + 90) / 360f * entitySizeX);

            //Shift the clouds window over (they dont look right without this)
            renderStartAngle += 20;
            // With entity.angle 0, the start of 192 and end of 320 become 212 and 360, which the
            // outsideWindow test below uses.
            renderEndAngle += 40;

            //The squared render radius, used to check if a cloud is in the bubble
            int bubbleSizeSquared = (cloudRadius + 6) * (cloudRadius + 6);

            // The bubble test compares against (64 + 6)^2 = 4900 with a strict <, and the row
            // offset is doubled, so the shape is twice as wide as tall in cells. Along the middle
            // row, columns 11..149 pass (69^2 = 4761 passes, 70^2 = 4900 fails). Along the middle
            // column, rows 6..74 pass (68^2 = 4624).
            for (int x = 0; x < 160; x++)
            {
                // lookX picks the map half. For the back layer the screen column is startX + 160 -
                // x, so map column 0 lands at the far right and that layer appears mirrored.
                int lookX = x + (front ? 160 : 0);

                int vDistanceSq = (80 - x) * (80 - x);

                for (int y = 0; y < 80; y++)
                {
                    bool cloudCharacterInsert = false;

                    int hDistance = (40 - y) * 2;
                    int hDistanceSq = hDistance * hDistance;

                    // Cells outside the bubble, or without a cloud in the map, draw nothing. With
                    // angle 0 (start 212, end 360), outsideWindow holds for map columns 104..212,
                    // since both lookX <= 212 and lookX >= 360 - 256 = 104 must be met. Those
                    // cells get colour 15 in front or 11 behind, instead of 8 or 1.
                    if (vDistanceSq + hDistanceSq < bubbleSizeSquared && GameState.planetCloudMap[lookX, y])
                    {
                        //Fancy drawing, checks nearby chunks and determines wether or not to fill in unfilled spots
                        if (lookX > 0 && lookX < 319 && y > 0 && y < 79 && GameState.planetCloudMap[lookX - 1, y] && GameState.planetCloudMap[lookX + 1, y] && GameState.planetCloudMap[lookX, y - 1] && GameState.planetCloudMap[lookX, y + 1])
                        {
                            // A cell counts as interior only when all four neighbours also hold
                            // clouds. The bounds tests (lookX 1..318, y 1..78) keep the neighbour
                            // reads inside a 320 × 80 map, so cells on the map edge always take
                            // the second glyph of their pair.
                            cloudCharacterInsert = true;
                        }

                        //Whether or not this cloud character lies outside the rendered window
                        bool outsideWindow = (lookX <= renderStartAngle || lookX >= renderEndAngle) && (lookX <= entitySizeX + renderStartAngle && lookX >= renderEndAngle - entitySizeX);

                        //Draw a cloud character
                        Graphics2D.DrawCharacter(
                                outsideWindow ? (front ? (short)15 : (short)11) : (front ? (short)8 : (short)1),
                                front ? (cloudCharacterInsert ? '█' : '▓') : (cloudCharacterInsert ? '▓' : '▒'),
                                (int)((front ? startX + x : startX + 160 - x) * ProgramState.menuZoom),
                                (int)((startY + y) * ProgramState.menuZoom));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the title image and the bottom button row for the current menuMode. It also draws
        /// a top-left status tag while generation or saving runs and, in item mode, a grid of item
        /// images.
        /// </summary>
        private void DrawMenuBar()
        {
            ImageDrawUtil.DrawImage(Resource.title, ProgramState.midScreenX - 32, (int)ProgramState.menuTitlePosition);
            switch (ProgramState.menuMode)
            {
                case MENU_MAIN:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("play"), 'p', 0, (int)ProgramState.menuButtonPosition, true);
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("options"), 'o', 30, (int)ProgramState.menuButtonPosition, true);
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("credits"), 'c', ProgramState.midScreenX, (int)ProgramState.menuButtonPosition, true);
                    // The quit button passes false as its last argument while WriteUtil.saveThread
                    // is running; every other button here passes true.
                    Graphics2D.DrawMenuButton(12, 15, ProgramState.language.GetText("quit"), 'q', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, WriteUtil.saveThread.Status != TaskStatus.Running);
                    break;
                case MENU_SAVE:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("generation"), 'g', 30, (int)ProgramState.menuButtonPosition, true);
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("leave"), 'l', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, true);
                    break;
                case MENU_GENERATION:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("play"), 'p', 0, (int)ProgramState.menuButtonPosition, true);
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("leave"), 'l', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, true);
                    break;
                case MENU_OPTIONS:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("leave"), 'l', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, true);
                    break;
                case MENU_CREDITS:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("leave"), 'l', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, true);
                    break;
                case MENU_DELETE_CONFIRM:
                    Graphics2D.DrawMenuButton(ProgramState.actionInterfaceColour, Colour.Brighten(ProgramState.actionInterfaceColour), ProgramState.language.GetText("leave"), 'l', ProgramState.screenWidth - 30, (int)ProgramState.menuButtonPosition, true);
                    break;
            }
            // Generation is checked first, so when both threads are running only the generating
            // tag is shown.
            if (WriteUtil.generationThread.Status == TaskStatus.Running)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("generating"), ProgramState.actionInterfaceColour, 1, 1, 4);
            } else if ( WriteUtil.saveThread.Status == TaskStatus.Running)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("saving"), ProgramState.actionInterfaceColour, 1, 1, 4);
            }

            if (ProgramState.itemMode)
            {
                // row counts only non-null items, so gaps in Resource.items leave no holes. Each
                // drawn image goes to x = 16 * (row % 7), y = 6 * (row / 7); for example, row 8
                // lands at (16, 6).
                int row = 0;
                for (int i = 0; i < Resource.items.Length; i++)
                {
                    if (Resource.items[i] != null)
                    {
                        ImageDrawUtil.DrawImage(Resource.items[i], 16 * (row % 7), 6 * (row / 7));
                        row++;
                    }
                }
                // The image at ProgramState.debugItem is then drawn at (0, 0), the same spot as
                // the first grid cell, with its tile name at row 7 below.
                if(Resource.items[ProgramState.debugItem] != null)
                {
                    ImageDrawUtil.DrawImage(Resource.items[ProgramState.debugItem], 0, 0);
                    Graphics2D.DrawText(ProgramState.language.GetTileName(ProgramState.debugItem), 0, 7);
                }
            }
        }
        
        /// <summary>
        /// Shows at most five saved cosmos entries around GameState.highlightedCosmos, stacked from
        /// halfMidScreenY in steps of 6 rows.
        /// </summary>
        private static void DrawCosmosList()
        {
            int row = 0;
            int offset = 0;
            if (GameState.cosmosInfos.Length > 0)
            {
                int start = GameState.highlightedCosmos - 2;
                int end = GameState.highlightedCosmos + 2;
                // Clamping start to 0 and end to at least 4 keeps five slots near the top:
                // highlighted 0 or 1 both show rows 0..4, and highlighted 7 shows rows 5..9. Near
                // the end nothing is clamped, so with 10 entries and highlighted 9 only rows 7..9
                // appear.
                if(start < 0)
                {
                    start = 0;
                }
                if(end < 4)
                {
                    end = 4;
                }
                foreach (CosmosInfo cosmosInfo in GameState.cosmosInfos)
                {
                    // offset counts only the entries actually drawn, so the first visible entry
                    // sits at halfMidScreenY whatever its index. The last argument is true only
                    // for the highlighted entry.
                    if (row >= start && row <= end)
                    {
                        Graphics2D.DrawCosmosInfo(cosmosInfo.PrettyName, cosmosInfo.Version, cosmosInfo.PrettyDate, cosmosInfo.Doggos, ProgramState.halfMidScreenX, ProgramState.halfMidScreenY + (offset * 6), GameState.highlightedCosmos == row);
                        offset++;
                    }
                    row++;
                }
            }
            else
            {
                // An empty list shows the noCosmos text at the screen centre instead.
                Graphics2D.DrawCentreText(ProgramState.language.GetText("noCosmos"), ProgramState.midScreenX, ProgramState.midScreenY);
            }
        }

        /// <summary>
        /// Lays out the new-cosmos form: the name on row 12, a hint on row 13, the player choice on
        /// row 14 and a character preview on the right. Below these come a status area, the
        /// generator messages and a readout panel.
        /// </summary>
        private static void DrawGeneration()
        {
            Graphics2D.DrawRightText(ProgramState.language.GetText("cosmosName"), ProgramState.midScreenX - 1, 12);
            Graphics2D.DrawText(GameState.desiredCosmosName, ProgramState.midScreenX + 1, 12);
            Graphics2D.DrawText(ProgramState.language.GetText("newCosmosName"), ProgramState.midScreenX + 1, 13, 'r');
            
            Graphics2D.DrawRightText(ProgramState.language.GetText("playAs"), ProgramState.midScreenX - 1, 14);
            Graphics2D.DrawText(ProgramState.language.GetText("cattos"), ProgramState.midScreenX + 1, 14, 'c');
            Graphics2D.DrawText(ProgramState.language.GetText("doggos"), ProgramState.midScreenX + ProgramState.language.GetText("cattos").Length + 3, 14, 'd');
            // The arrow sits at midScreenX, one column before the cattos text at midScreenX + 1.
            // When GameState.doggos is set, it moves to midScreenX + length + 2, one column before
            // the doggos text at midScreenX + length + 3, where length is the cattos text length.
            Graphics2D.DrawCharacter(4, '→', GameState.doggos ? ProgramState.midScreenX + ProgramState.language.GetText("cattos").Length + 2 : ProgramState.midScreenX, 14);

            // The preview is a rounded frame over columns midScreenX + 19..27 and rows 12..18,
            // with a colour-0 box one cell inside it (columns 20..26, rows 13..17). The character
            // frame is drawn at that box's top-left: index 28 when doggos is set, 1 otherwise.
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX + 19, 12, ProgramState.midScreenX + 27, 18);
            Graphics2D.DrawBox(0, ProgramState.midScreenX + 20, 13, ProgramState.midScreenX + 26, 17);

            if (GameState.doggos)
            {
                ImageDrawUtil.DrawCharacterFrame(28, ProgramState.midScreenX + 20, 13);
            }
            else
            {
                ImageDrawUtil.DrawCharacterFrame(1, ProgramState.midScreenX + 20, 13);
            }

            // Status order: generating first, then saving. The generate button appears only when
            // neither thread is running, plus the cosmosListPrompt button when
            // GameState.justGenerated is set. The generating panel is 30 columns wide, against 20
            // for saving.
            if (WriteUtil.generationThread.Status == TaskStatus.Running)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 15, ProgramState.midScreenY + 5, ProgramState.midScreenX + 15, ProgramState.midScreenY + 16);
                Graphics2D.DrawButton(ProgramState.language.GetText("generating"), 0, ProgramState.midScreenX - (ProgramState.language.GetText("generating").Length / 2) - 3, ProgramState.midScreenY + 7, 2);
                ImageDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX - 2, ProgramState.midScreenY + 12);
            } else if (WriteUtil.saveThread.Status == TaskStatus.Running)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 10, ProgramState.midScreenY + 5, ProgramState.midScreenX + 10, ProgramState.midScreenY + 16);
                Graphics2D.DrawButton(ProgramState.language.GetText("saving"), 0, ProgramState.midScreenX - (ProgramState.language.GetText("saving").Length / 2) - 3, ProgramState.midScreenY + 7, 2);
                ImageDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX - 2, ProgramState.midScreenY + 12);
            }
            else
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("generateCosmos"), ProgramState.actionInterfaceColour, ProgramState.midScreenX - (ProgramState.language.GetText("generateCosmos").Length / 2), 17, 0, 'g');
                if (GameState.justGenerated)
                {
                    Graphics2D.DrawButton(ProgramState.language.GetText("cosmosListPrompt"), ProgramState.actionInterfaceColour, ProgramState.midScreenX - (ProgramState.language.GetText("cosmosListPrompt").Length / 2), ProgramState.midScreenY + 7, 1, 'p');
                }
            }
            string[] messages = CosmosGenerator.GetMessages();
            
            // Messages are shown only when the array and its first entry are non-null, and the
            // loop then reads indices 0..7, so such an array needs at least eight entries. Entry i
            // is drawn at midScreenY - 2 - i, so entry 0 is lowest and later entries stack upward
            // inside the box spanning rows midScreenY - 10 to midScreenY.
            if (messages != null && messages[0] != null)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, 12, ProgramState.midScreenY - 2 - 8, ProgramState.midScreenX, ProgramState.midScreenY);
                Graphics2D.DrawBox(0, 14, ProgramState.midScreenY - 8 - 1, ProgramState.midScreenX - 2, ProgramState.midScreenY - 1);
                for(int i = 0; i < 8; i++)
                {
                    if(messages[i] != null)
                    {
                        Graphics2D.DrawText(messages[i], 14, ProgramState.midScreenY - 2 - i);
                    }
                }
            }

            // The readout's x is the screen width minus 13 minus the length of the
            // generationReadoutTitle text, so a longer title translation moves the panel left.
            if(GameState.cosmosReadout != null && GameState.cosmosReadout.Length > 0)
            {
                Graphics2D.DrawMultilineButton(GameState.cosmosReadout, ProgramState.actionInterfaceColour, 0, ProgramState.screenWidth - 13 - ProgramState.language.GetText("generationReadoutTitle").Length, ProgramState.midScreenY - 10, 2);
            }
        }

        /// <summary>
        /// Draws one labelled row per entry of the platform's option list. Values go at midScreenX
        /// + 3; for toggles, a traffic light goes there and the text at midScreenX + 5.
        /// </summary>
        private static void DrawOptions()
        {
            // Windows builds choose between two option lists by a second platform flag; every
            // other platform uses LINUX_OPTIONS. Array order sets the row order and the indices
            // that ProgramState.optionsChoice refers to.
            string[] options = ProgramState.isWindows ? (ProgramState.isUnity ? UNITY_OPTIONS : WINDOWS_OPTIONS) : LINUX_OPTIONS;
            byte row = 0;
            byte neutralRow = 0;
            foreach(string option in options)
            {
                // Option i is drawn at midScreenY + 2i - 8; for example, the fourth option (row 3)
                // sits at midScreenY - 2.
                Graphics2D.DrawRightText(ProgramState.language.GetText(option), ProgramState.midScreenX - 1, ProgramState.midScreenY + (row * 2) - 8);
                switch (option)
                {
                    case "language":
                        // ProgramState.languageSelector indexes availableLanguages directly. The
                        // flag is drawn at midScreenX + halfMidScreenX, one row above the language
                        // name.
                        if (ProgramState.availableLanguages.Count > 0)
                        {
                            string selectedLanguage = ProgramState.availableLanguages[ProgramState.languageSelector];
                            Graphics2D.DrawText(selectedLanguage, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                            ImageDrawUtil.DrawFlag(selectedLanguage, ProgramState.midScreenX + ProgramState.halfMidScreenX, ProgramState.midScreenY + (row * 2) - 8 - 1);
                        } else {
                            Graphics2D.DrawText(ProgramState.language.GetText("noLanguages"), ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        }
                        break;
                    case "autosave":
                        // Autosave reads as on only when the interval exceeds 10000; exactly 10000
                        // shows off.
                        ImageDrawUtil.DrawTrafficLight(ProgramState.autosaveInterval > 10000, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(GetOnOffString(ProgramState.autosaveInterval > 10000), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "obfuscateSave":
                        ImageDrawUtil.DrawTrafficLight(ProgramState.obfuscatePlayerData, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(GetOnOffString(ProgramState.obfuscatePlayerData), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "transitionCinematics":
                        ImageDrawUtil.DrawTrafficLight(GameState.transitionCinematics, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(GetOnOffString(GameState.transitionCinematics), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "interfaceBeep":
                        ImageDrawUtil.DrawTrafficLight(ProgramState.beeperOn, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(GetOnOffString(ProgramState.beeperOn), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "linuxWindowRefresh":
                        ImageDrawUtil.DrawTrafficLight(ProgramState.refreshLinuxTerminalOnDraw, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(GetOnOffString(ProgramState.refreshLinuxTerminalOnDraw), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "musicMode":
                        // The traffic light receives musicMode itself. Only the three MUSIC_*
                        // constants draw text, so any other value leaves the light with no text
                        // beside it.
                        ImageDrawUtil.DrawTrafficLight(ProgramState.musicMode, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        switch (ProgramState.musicMode)
                        {
                            case MUSIC_OFF:
                                Graphics2D.DrawText(ProgramState.language.GetText("off"), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                                break;
                            case MUSIC_CYCLE:
                                Graphics2D.DrawText(ProgramState.language.GetText("cycle"), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                                break;
                            case MUSIC_DYNAMIC:
                                Graphics2D.DrawText(ProgramState.language.GetText("dynamic"), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                                break;
                        }
                        break;
                    case "neutralInterfaceColour":
                        Graphics2D.DrawText(ProgramState.language.GetColourName(ProgramState.neutralInterfaceColour), ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        // neutralRow remembers this option's row for the sample text below. If the
                        // list has no such option it stays 0, so the sample shows whenever the
                        // first row is selected.
                        neutralRow = row;
                        break;
                    case "actionInterfaceColour":
                        Graphics2D.DrawText(ProgramState.language.GetColourName(ProgramState.actionInterfaceColour), ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                    case "highlightCharacterMode":
                        ImageDrawUtil.DrawTrafficLight(ProgramState.highlightCharacterMode, ProgramState.midScreenX + 3, ProgramState.midScreenY + (row * 2) - 8);
                        Graphics2D.DrawText(ProgramState.language.GetText(ProgramState.highlightCharacterMode ? "front" : "back"), ProgramState.midScreenX + 5, ProgramState.midScreenY + (row * 2) - 8);
                        break;
                }

                row++;
            }

            // While that row is selected, sample text is drawn in
            // ProgramState.neutralInterfaceColour near the right edge, on the same screen row.
            if (ProgramState.optionsChoice == neutralRow)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText("sampleText"), ProgramState.neutralInterfaceColour, ProgramState.screenWidth - ProgramState.language.GetText("sampleText").Length - 3, ProgramState.midScreenY + (neutralRow * 2) - 8);
            }

            // The arrow's x moves left by the selected label's text length, so it stays before
            // labels of any length.
            Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 2 - ProgramState.language.GetText(options[ProgramState.optionsChoice]).Length, ProgramState.midScreenY + (ProgramState.optionsChoice * 2) - 8);
            // After the loop, row equals the option count, so the divider ends at midScreenY + 2 *
            // count - 10, the last option's row. With 5 options it spans midScreenY - 8 to
            // midScreenY.
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 1, ProgramState.midScreenY - 8, ProgramState.midScreenX + 1, ProgramState.midScreenY + (row * 2) - 10);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("optionsSelect"), ProgramState.midScreenX, ProgramState.midScreenY + 10);
        }

        /// <summary>
        /// Draws centred credit lines at fixed offsets below halfMidScreenY, with blank rows
        /// between groups, and the title image at halfMidScreenY itself. A platform flag picks the
        /// key for one line.
        /// </summary>
        private static void DrawCredits()
        {
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits3"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 7);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits4"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 8);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits5"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 9);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits6"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 11);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits7"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 13);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits8"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 14);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits9"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 16);
            Graphics2D.DrawCentreText(ProgramState.language.GetText(ProgramState.isUnity ? "credits10Unity" : "credits10"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 17);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits11"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 19);
            Graphics2D.DrawCentreText(ProgramState.language.GetText("credits12"), ProgramState.midScreenX, ProgramState.halfMidScreenY + 23);
            ImageDrawUtil.DrawImage(Resource.title, ProgramState.midScreenX - 32, ProgramState.halfMidScreenY);
        }

        /// <summary>
        /// Asks about the entry at GameState.highlightedCosmos, which must be a valid index into
        /// cosmosInfos; its PrettyName is passed to GetText as a second argument. Confirm and
        /// cancel sit on either side of the centre column, two rows lower.
        /// </summary>
        private static void DrawConfirmDelete()
        {
            Graphics2D.DrawCentreText(ProgramState.language.GetText("confirmDeleteCosmos", GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName), ProgramState.midScreenX, ProgramState.midScreenY);
            Graphics2D.DrawRightText(ProgramState.language.GetText("confirm"), ProgramState.midScreenX - 1, ProgramState.midScreenY + 2, 's');
            Graphics2D.DrawText(ProgramState.language.GetText("cancel"), ProgramState.midScreenX + 1, ProgramState.midScreenY + 2, 'c');
        }

        /// <summary>
        /// Maps a toggle to the translated on or off text used by the option rows.
        /// </summary>
        private static string GetOnOffString(bool onOff)
        {
            return ProgramState.language.GetText(onOff ? "on" : "off");
        }
    }
}
