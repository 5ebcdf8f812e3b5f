/*
 * Renders the star map: a wrapping background star field, the galaxy shape, the systems with the
 * links to their north, south, east and west neighbours, the ship and, when ProgramState.showUi is
 * set, overlays and control hints. Draw adds the pan offsets to the cosmos position once and
 * passes that camera position to every stage, so each world-to-screen conversion uses one formula:
 * world x minus camera x plus ProgramState.midScreenX, with world z giving the screen row. Later
 * draws cover earlier ones, so links lie under system glyphs and the ship and UI lie on top. All
 * blinking reads ProgramState.flash, which this class never writes.
 */
using Math = System.Math;

namespace Game
{
    /// <summary>
    /// Holds only the star field, generated once per instance; every other value is read from
    /// GameState and ProgramState on each Draw call.
    /// </summary>
    class CosmosRenderer
    {
        /// <summary>
        /// One byte per screen cell, sized to the screen dimensions at construction; a nonzero
        /// value marks a cell that may hold a star. DrawStars indexes it as [x, y], so it must be
        /// at least screenWidth by screenHeight.
        /// </summary>
        private readonly byte[,] stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth,
            ProgramState.screenHeight);

        /// <summary>
        /// Draws one frame of the map; the caller is expected to have cleared the screen.
        /// </summary>
        public void Draw()
        {
            // Read once per frame and passed down, so the link, highlight and UI stages all work
            // from the same system.
            var system = GameUtil.GetCurrentSystem();
            // The camera is the ship's cosmos position plus the pan offset; with no pan the ship's
            // position lands on the screen centre.
            var cosmosPosX = GameState.cosmosPosX + GameState.cosmosPanX;
            var cosmosPosZ = GameState.cosmosPosZ + GameState.cosmosPanZ;
            // Stars come first so that every later stage overwrites them.
            DrawStars(
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            DrawSystems(
                inSystem: system,
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            // The ship is drawn after the systems so its arrow stays visible when the ship is at a
            // system.
            DrawShip();
            // With the UI hidden, DrawSystems also skips its highlighted arrows and transmission
            // flashing, which leaves a bare map.
            if (ProgramState.showUi)
            {
                DrawUi(
                    system: system,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
        }

        /// <summary>
        /// Draws the background star field shifted by the camera and wrapped at the screen edges,
        /// so scrolling never leaves a blank strip.
        /// </summary>
        private void DrawStars(
                int cosmosPosX,
                int cosmosPosZ)
        {
            // A running counter that thins the field and picks colours and glyphs
            // deterministically: it grows by one per column and by one per cell, so each column
            // adds screenHeight + 1. With screenHeight 40, column 0 gives its cells indices 2 to
            // 41, and the multiple of 13 falls on y = 11.
            var index = 0;
            for (short x = 0; x < ProgramState.screenWidth; x++)
            {
                index++;
                for (short y = 0; y < ProgramState.screenHeight; y++)
                {
                    index++;
                    // Only cells whose index is a multiple of 13 can draw, so at most about one
                    // marked cell in thirteen shows a star.
                    if (stars[x, y] > 0 && index % 13 == 0)
                    {
                        // Stars are offset by the camera without adding the mid-screen offset that
                        // systems get; the wrap below keeps the result on screen either way.
                        var drawX = x - cosmosPosX;
                        var drawY = y - cosmosPosZ;
                        // Repeated adds and subtracts act as a modulo that also handles negatives.
                        // With screenWidth 80, x = 5 and cosmosPosX = 100, drawX is -95, then -15,
                        // then 65.
                        while (drawX < 0)
                            drawX += ProgramState.screenWidth;
                        while (drawX >= ProgramState.screenWidth)
                            drawX -= ProgramState.screenWidth;
                        while (drawY < 0)
                            drawY += ProgramState.screenHeight;
                        while (drawY >= ProgramState.screenHeight)
                            drawY -= ProgramState.screenHeight;
                        // The index chooses one of 7 colours and one of 10 glyphs, so a star's
                        // look stays fixed as the map scrolls.
                        Graphics2D.DrawCharacter(
                            SpaceDrawUtil.GetGalaxyColour(index % 7),
                            ProgramState.wipeColour,
                            SpaceDrawUtil.GetGalaxyCharacter(index % 10),
                            drawX,
                            drawY
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Draws the galaxy, all links between systems, the highlighted routes out of the current
        /// system, the system glyphs with their names and flags, and finally the blinking name of
        /// the current system. The links are drawn before the glyphs so that each glyph sits on top
        /// of the line ends meeting at it.
        /// </summary>
        private void DrawSystems(
                System inSystem,
                int cosmosPosX,
                int cosmosPosZ)
        {
            // Read once, so the loop below can flash the system that the current transmission
            // points to.
            var transmission = GameUtil.GetCurrentTransmission();
            // The galaxy is anchored at world origin (0, 0), which goes through the same camera
            // transform as the systems, so it scrolls with them.
            SpaceDrawUtil.DrawGalaxy(
                0 - cosmosPosX + ProgramState.midScreenX,
                0 - cosmosPosZ + ProgramState.midScreenY,
                120,
                GameState.lerpedGalaxyAngle
            );
            // Assumes every index below GameState.systemCount holds a system, since system fields
            // are read without a null check.
            for (var i = 0; i < GameState.systemCount; i++)
            {
                var system = GameState.systems[i];
                // World to screen: with system.x = 10, cosmosPosX = 4 and midScreenX = 40, the
                // system is drawn in column 46.
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                // A neighbour index of -1 means no link in that direction; a null entry at a valid
                // index is also skipped.
                if (system.n != -1)
                {
                    System toDraw = GameState.systems[system.n];
                    if (toDraw != null)
                    {
                        var drawX2 = toDraw.x - cosmosPosX + ProgramState.midScreenX;
                        var drawY2 = toDraw.z - cosmosPosZ + ProgramState.midScreenY;
                        // Each link is drawn as two halves meeting at the midpoint, the first with
                        // style argument 0 and the second with 1. Integer division rounds the
                        // midpoint toward zero.
                        var drawMidX = (drawX2 + drawX) / 2;
                        var drawMidY = (drawY2 + drawY) / 2;
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawX,
                            drawY,
                            drawMidX,
                            drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawMidX,
                            drawMidY,
                            drawX2,
                            drawY2,
                            1
                        );
                    }
                }
                // For south links the halves run from the neighbour toward this system, the
                // reverse of the north case, so that each half of the line runs the same way on
                // screen.
                if (system.s != -1)
                {
                    System toDraw = GameState.systems[system.s];
                    if (toDraw != null)
                    {
                        var drawX2 = toDraw.x - cosmosPosX + ProgramState.midScreenX;
                        var drawY2 = toDraw.z - cosmosPosZ + ProgramState.midScreenY;
                        var drawMidX = (drawX2 + drawX) / 2;
                        var drawMidY = (drawY2 + drawY) / 2;
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawX2,
                            drawY2,
                            drawMidX,
                            drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawMidX,
                            drawMidY,
                            drawX,
                            drawY,
                            1
                        );
                    }
                }
                // East links are drawn from this system outward, like north links.
                if (system.e != -1)
                {
                    System toDraw = GameState.systems[system.e];
                    if (toDraw != null)
                    {
                        var drawX2 = toDraw.x - cosmosPosX + ProgramState.midScreenX;
                        var drawY2 = toDraw.z - cosmosPosZ + ProgramState.midScreenY;
                        var drawMidX = (drawX2 + drawX) / 2;
                        var drawMidY = (drawY2 + drawY) / 2;
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawX,
                            drawY,
                            drawMidX,
                            drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawMidX,
                            drawMidY,
                            drawX2,
                            drawY2,
                            1
                        );
                    }
                }
                // West links run from the neighbour inward, like south links.
                if (system.w != -1)
                {
                    System toDraw = GameState.systems[system.w];
                    if (toDraw != null)
                    {
                        var drawX2 = toDraw.x - cosmosPosX + ProgramState.midScreenX;
                        var drawY2 = toDraw.z - cosmosPosZ + ProgramState.midScreenY;
                        var drawMidX = (drawX2 + drawX) / 2;
                        var drawMidY = (drawY2 + drawY) / 2;
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawX2,
                            drawY2,
                            drawMidX,
                            drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            Constant.ARROW_SPACE,
                            drawMidX,
                            drawMidY,
                            drawX,
                            drawY,
                            1
                        );
                    }
                }
            }
            // The current system is on the centre cell only when there is no pan offset and its
            // position matches the ship's cosmos position exactly.
            var drawCurrentX = inSystem.x - cosmosPosX + ProgramState.midScreenX;
            var drawCurrentY = inSystem.z - cosmosPosZ + ProgramState.midScreenY;
            var isCurrentMidScreen = false;
            // When they differ, a navigation line joins the ship's screen cell (the centre minus
            // the pan) to the current system, so the system can be found while panning.
            if (drawCurrentX == ProgramState.midScreenX && drawCurrentY == ProgramState.midScreenY)
                isCurrentMidScreen = true;
            else
            {
                isCurrentMidScreen = false;
                Graphics2D.DrawLine(
                    Constant.NAVIGATION,
                    ProgramState.midScreenX - GameState.cosmosPanX,
                    ProgramState.midScreenY - GameState.cosmosPanZ,
                    drawCurrentX,
                    drawCurrentY
                );
            }
            // Highlighted routes are drawn only while the view is centred on the current system;
            // during a pan they would not start from the ship.
            if (isCurrentMidScreen && ProgramState.showUi)
            {
                // Unlike the first loop, the index is tested with > -1, so any negative value
                // counts as no link.
                if (inSystem.n > -1 && GameState.systems[inSystem.n] != null)
                {
                    var drawToX = GameState.systems[inSystem.n].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.n].z - cosmosPosZ + ProgramState.midScreenY;
                    // The direction glyph is placed on the midpoint of the highlighted line. With
                    // the current system at (40, 12) and the north neighbour at (40, 4), the arrow
                    // lands at (40, 8).
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCurrentX,
                        drawCurrentY,
                        drawCenterX,
                        drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCenterX,
                        drawCenterY,
                        drawToX,
                        drawToY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '↑',
                        drawCenterX,
                        drawCenterY
                    );
                }
                // The south line is drawn from the neighbour inward, matching the direction used
                // for south links in the first loop, so the highlight covers the plain line
                // exactly.
                if (inSystem.s > -1 && GameState.systems[inSystem.s] != null)
                {
                    var drawToX = GameState.systems[inSystem.s].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.s].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawToX,
                        drawToY,
                        drawCenterX,
                        drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCenterX,
                        drawCenterY,
                        drawCurrentX,
                        drawCurrentY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '↓',
                        drawCenterX,
                        drawCenterY
                    );
                }
                // East highlight, drawn outward like the plain east link.
                if (inSystem.e > -1 && GameState.systems[inSystem.e] != null)
                {
                    var drawToX = GameState.systems[inSystem.e].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.e].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCurrentX,
                        drawCurrentY,
                        drawCenterX,
                        drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCenterX,
                        drawCenterY,
                        drawToX,
                        drawToY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '→',
                        drawCenterX,
                        drawCenterY
                    );
                }
                // West highlight, drawn inward like the plain west link.
                if (inSystem.w > -1 && GameState.systems[inSystem.w] != null)
                {
                    var drawToX = GameState.systems[inSystem.w].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.w].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawToX,
                        drawToY,
                        drawCenterX,
                        drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        drawCenterX,
                        drawCenterY,
                        drawCurrentX,
                        drawCurrentY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '←',
                        drawCenterX,
                        drawCenterY
                    );
                }
            }
            // Second pass over all systems, drawn after every line so the glyphs and labels cover
            // line ends.
            for (var i = 0; i < GameState.systemCount; i++)
            {
                var system = GameState.systems[i];
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                var centreChar = ' ';
                // A type missing from CENTRE_CHARACTERS leaves centreChar at the default char
                // value, because TryGetValue resets its out argument when the lookup fails.
                Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out centreChar);
                short sysColour = 0;
                // spaceColour 1, 2 and 3 map to red, amber and blue backgrounds; any other value,
                // including 0, gives black.
                switch (system.spaceColour)
                {
                    case 1:
                        sysColour = Constant.RED;
                        break;
                    case 2:
                        sysColour = Constant.AMBER;
                        break;
                    case 3:
                        sysColour = Constant.BLUE;
                        break;
                    default:
                        sysColour = Constant.BLACK;
                        break;
                }
                // The target system of the current transmission swaps its background to SELECTED
                // on flash frames, so it blinks; visited systems keep the HIGHLIGHT foreground
                // either way.
                if (transmission != null && transmission.systemIndex == i && ProgramState.showUi)
                {
                    Graphics2D.DrawCharacter(
                        system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        ProgramState.flash ? Constant.SELECTED : sysColour,
                        centreChar,
                        drawX,
                        drawY
                    );
                }
                else
                {
                    Graphics2D.DrawCharacter(
                        system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        sysColour,
                        centreChar,
                        drawX,
                        drawY
                    );
                }
                // Names are shown only while panning, one cell down and right of the glyph, so
                // they do not hide it.
                if (GameState.panningCosmos)
                {
                    Graphics2D.DrawColouredText(
                        system.name,
                        system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        drawX + 1,
                        drawY + 1
                    );
                }
                // A flagged system gets a diamond one row above its glyph; FLAG_COLOURS is indexed
                // directly by the flag value, so it must have an entry for every flag in use.
                if (system.flag > 0)
                {
                    Graphics2D.DrawCharacter(
                        Constant.FLAG_COLOURS[system.flag],
                        Constant.BLACK,
                        '♦',
                        drawX,
                        drawY - 1
                    );
                }
            }
            // Shown only on flash frames, so the current system's name blinks beside it while the
            // view is centred.
            if (isCurrentMidScreen && ProgramState.showUi && ProgramState.flash)
            {
                // The system is fetched again and its position recomputed, so the label follows
                // the current system as reported now.
                inSystem = GameUtil.GetCurrentSystem();
                var drawCurrentX2 = inSystem.x - cosmosPosX + ProgramState.midScreenX;
                var drawCurrentY2 = inSystem.z - cosmosPosZ + ProgramState.midScreenY;
                Graphics2D.DrawText(
                    inSystem.name,
                    drawCurrentX2 + 1,
                    drawCurrentY2 + 1
                );
            }
        }

        /// <summary>
        /// Recursively draws links outward from one system, never going straight back along the
        /// link it arrived by. The exclude codes are 0 for north, 2 for south, 1 for east and 3 for
        /// west; each recursive call passes the code of the link that leads back, so going north
        /// passes 2 and going east passes 3. Without a visited set, the walk ends only where a
        /// system has no neighbour other than the excluded one.
        /// </summary>
        private void DrawLines(
                int systemIndex,
                byte excludeDirection,
                int cosmosPosX,
                int cosmosPosZ)
        {
            var system = GameState.systems[systemIndex];
            // Links from the current system are highlighted while the UI is shown; otherwise they
            // use the plain space colour.
            var lineColour = systemIndex == GameState.inSystem && ProgramState.showUi ?
                Constant.ARROW_HIGHLIGHT :
                Constant.ARROW_SPACE;
            var fromDrawX = system.x - cosmosPosX + ProgramState.midScreenX;
            var fromDrawY = system.z - cosmosPosZ + ProgramState.midScreenY;
            // Neighbours are looked up without a null check, so any index above -1 must point to
            // an existing system.
            if (excludeDirection != 0 && system.n > -1)
            {
                var directionSystemIndex = system.n;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                // When the neighbour is the current system, the link is highlighted and a
                // direction glyph is placed one cell down and right of this system.
                if (system.n == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        0
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '↓',
                        fromDrawX + 1,
                        fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        lineColour,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        0
                    );
                }
                // Continues north; exclude code 2 stops the next call from walking south, back to
                // here.
                DrawLines(
                    systemIndex: system.n,
                    excludeDirection: 2,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
            // The south call passes exclude 0, so the next system does not walk north, back to
            // here.
            if (excludeDirection != 2 && system.s > -1)
            {
                var directionSystemIndex = system.s;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.s == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        2
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '↑',
                        fromDrawX + 1,
                        fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        lineColour,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        2
                    );
                }
                // Exclude code 0 here blocks the north link of the southern neighbour.
                DrawLines(
                    systemIndex: system.s,
                    excludeDirection: 0,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
            // East uses style 1 on its line; going east passes exclude 3, the code for west.
            if (excludeDirection != 1 && system.e > -1)
            {
                var directionSystemIndex = system.e;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.e == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '←',
                        fromDrawX + 1,
                        fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        lineColour,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        1
                    );
                }
                DrawLines(
                    systemIndex: system.e,
                    excludeDirection: 3,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
            // West uses style 3; going west passes exclude 1, the code for east.
            if (excludeDirection != 3 && system.w > -1)
            {
                var directionSystemIndex = system.w;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.w == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        Constant.ARROW_HIGHLIGHT,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        3
                    );
                    Graphics2D.DrawCharacter(
                        Constant.NAVIGATION,
                        '→',
                        fromDrawX + 1,
                        fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        lineColour,
                        fromDrawX,
                        fromDrawY,
                        toDrawX,
                        toDrawY,
                        3
                    );
                }
                DrawLines(
                    systemIndex: system.w,
                    excludeDirection: 1,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
        }

        /// <summary>
        /// Draws the ship's four-way arrow at the screen centre minus the pan offset, which is
        /// where the ship's cosmos position lands under the camera transform. While panning it
        /// shows only on flash frames, so it blinks; otherwise it is always drawn.
        /// </summary>
        private void DrawShip()
        {
            // && binds tighter than ||, so this reads as (panning and flash) or not panning.
            if (GameState.panningCosmos && ProgramState.flash || !GameState.panningCosmos)
                Graphics2D.DrawCharacter(
                    Constant.FOREGROUND_COLOUR,
                    Graphics2D.GetArrow4(GameState.shipDirection),
                    ProgramState.midScreenX - GameState.cosmosPanX,
                    ProgramState.midScreenY - GameState.cosmosPanZ
                );
        }

        /// <summary>
        /// Draws the overlays in order: transmission marker, pan frame, system name, context panel
        /// and controls help. It runs only when the UI is shown.
        /// </summary>
        private void DrawUi(
                System system,
                int cosmosPosX,
                int cosmosPosZ)
        {
            // The transmission marker is drawn first, so the panels drawn after it can cover it
            // near the screen corners.
            DrawTransmissionMarker(
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            if (GameState.panningCosmos)
            {
                // The pan frame is centred on the screen centre, which is the camera's cosmos
                // position during a pan.
                DrawPanMarker(
                    x: ProgramState.midScreenX,
                    y: ProgramState.midScreenY
                );
            }
            DrawSystemName(
                system: system,
                x: 0,
                y: 0
            );
            // The context panel takes the bottom six rows and spans columns x to x + 18.
            DrawContextControls(
                system: system,
                x: 0,
                y: ProgramState.screenHeight - 6
            );
            // Column 19 is the first column right of the context panel, which ends at column 18.
            DrawControlsHelp(
                x: 19,
                y: ProgramState.screenHeight - 3
            );
        }

        /// <summary>
        /// When the transmission's target system is off screen, draws a blinking arrow on the
        /// screen edge in its direction; when the system is visible, nothing is drawn here, since
        /// DrawSystems already flashes it.
        /// </summary>
        private void DrawTransmissionMarker(int cosmosPosX, int cosmosPosZ)
        {
            var transmission = GameUtil.GetCurrentTransmission();
            // A systemIndex of -1 or below means the transmission has no target system.
            if (transmission != null && transmission.systemIndex > -1)
            {
                var system = GameState.systems[transmission.systemIndex];
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                if (drawX < 0 || drawX >= ProgramState.screenWidth || drawY < 0 || drawY >= ProgramState.screenHeight)
                {
                    // The angle from the screen centre to the target is taken in degrees, as the
                    // conversion by PI / 180 below shows.
                    var atan = ProgramUtil.ATanFull(drawX - ProgramState.midScreenX,
                        drawY - ProgramState.midScreenY);
                    // The point is pushed a full screen width and height from the centre so it
                    // lands beyond the edge, then clamped back. With screenWidth 80 and a sine of
                    // 1, x is 40 - 80 = -40, which clamps to 0.
                    var drawIndicatorX =
                        (int) (ProgramState.midScreenX - Math.Sin(atan * (Math.PI / 180)) * ProgramState.screenWidth);
                    var drawIndicatorY =
                        (int) (ProgramState.midScreenY - Math.Cos(atan * (Math.PI / 180)) * ProgramState.screenHeight);
                    // Clamping pins the marker into columns 0 to screenWidth - 1 and rows 0 to
                    // screenHeight - 1.
                    if (drawIndicatorX < 0) drawIndicatorX = 0;
                    if (drawIndicatorY < 0) drawIndicatorY = 0;
                    if (drawIndicatorX > ProgramState.screenWidth - 1) drawIndicatorX = ProgramState.screenWidth - 1;
                    if (drawIndicatorY > ProgramState.screenHeight - 1) drawIndicatorY = ProgramState.screenHeight - 1;
                    // Foreground and background swap on each flash, so the marker blinks in
                    // inverse colours; the angle is truncated to a whole degree to pick the arrow
                    // glyph.
                    Graphics2D.DrawCharacter(
                        ProgramState.flash ? Constant.SELECTED : Constant.FOREGROUND_COLOUR,
                        ProgramState.flash ? Constant.FOREGROUND_COLOUR : Constant.SELECTED,
                        Graphics2D.GetArrowDirection((int) atan),
                        drawIndicatorX,
                        drawIndicatorY
                    );
                }
            }
        }

        /// <summary>
        /// On flash frames only, draws a five-cell frame centred on (x, y) with gaps in the middle
        /// of each side; the middle row is skipped so the ship's cell stays clear.
        /// </summary>
        private void DrawPanMarker(int x, int y)
        {
            if (ProgramState.flash)
            {
                // Starting at x - 2 centres the five-character strings on x.
                Graphics2D.DrawText(
                    "╔═ ═╗",
                    x - 2,
                    y - 2
                );
                Graphics2D.DrawText(
                    "║   ║",
                    x - 2,
                    y - 1
                );
                Graphics2D.DrawText(
                    "║   ║",
                    x - 2,
                    y + 1
                );
                Graphics2D.DrawText(
                    "╚═ ═╝",
                    x - 2,
                    y + 2
                );
            }
        }

        /// <summary>
        /// Shows the system's type glyph and name as a button at (x, y), plus a flag diamond under
        /// the glyph when the system is flagged.
        /// </summary>
        private void DrawSystemName(System system, int x, int y)
        {
            char ch;
            // An unknown type leaves ch at the default char, which is then put into the button
            // text.
            Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out ch);
            Graphics2D.DrawButton(
                ch.ToString() + " " + system.name,
                ProgramState.actionInterfaceColour,
                x,
                y
            );
            if (system.flag > 0)
            {
                // x + 2 and y + 1 put the diamond one row down, under the first character of the
                // button text.
                Graphics2D.DrawCharacter(
                    Constant.FLAG_COLOURS[system.flag],
                    '♦',
                    x + 2,
                    y + 1
                );
            }
        }

        /// <summary>
        /// Draws the panel of key hints for the map; each line passes its key character to
        /// DrawText.
        /// </summary>
        private void DrawContextControls(System system, int x, int y)
        {
            // The box runs from row y to the last screen row, so with y = screenHeight - 6 it is
            // six rows tall.
            Graphics2D.DrawRoundedBox(
                ProgramState.neutralInterfaceColour,
                x,
                y,
                x + 18,
                ProgramState.screenHeight
            );
            // The wormhole travel hint needs both a system of type 3 and value 2 in
            // GameState.addons.
            if (system.type == 3 && AttributeUtil.Contains(GameState.addons, 2))
            {
                Graphics2D.DrawText(
                    ProgramState.language.GetText("wormholeTravel"),
                    x + 1,
                    y + 1,
                    'h'
                );
            }
            // The pan hint text switches with the current pan state.
            Graphics2D.DrawText(
                ProgramState.language.GetText(GameState.panningCosmos ? "panOff" : "panOn"),
                x + 1,
                y + 2,
                'p'
            );
            Graphics2D.DrawText(
                ProgramState.language.GetText("flagSystem"),
                x + 1,
                y + 3,
                'f'
            );
            // The zoom-in hint is shown only while GameState.systemAvailable is set.
            if (GameState.systemAvailable)
                Graphics2D.DrawText(
                    ProgramState.language.GetText("zoomIn"),
                    x + 1,
                    y + 4,
                    'i'
                );
        }

        /// <summary>
        /// Shows the movement help button only while GameState.petroop is positive and
        /// ActionUtil.CanPerform(1) allows it.
        /// </summary>
        private void DrawControlsHelp(int x, int y)
        {
            if (GameState.petroop > 0 && ActionUtil.CanPerform(1))
            {
                Graphics2D.DrawButton(
                    ProgramState.language.GetText("moveHelp"),
                    ProgramState.actionInterfaceColour,
                    x,
                    y
                );
            }
        }
    }
}
