using Math = System.Math;

namespace Game
{
    class CosmosRenderer
    {
        private readonly byte[,] stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth,
            ProgramState.screenHeight);

        public void Draw()
        {
            var system = GameUtil.GetCurrentSystem();
            var cosmosPosX = GameState.cosmosPosX + GameState.cosmosPanX;
            var cosmosPosZ = GameState.cosmosPosZ + GameState.cosmosPanZ;
            DrawStars(
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            DrawSystems(
                inSystem: system,
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            DrawShip();
            if (ProgramState.showUi)
            {
                DrawUi(
                    system: system,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
        }

        private void DrawStars(
                int cosmosPosX,
                int cosmosPosZ)
        {
            var index = 0;
            for (short x = 0; x < ProgramState.screenWidth; x++)
            {
                index++;
                for (short y = 0; y < ProgramState.screenHeight; y++)
                {
                    index++;
                    if (stars[x, y] > 0 && index % 13 == 0)
                    {
                        var drawX = x - cosmosPosX;
                        var drawY = y - cosmosPosZ;
                        while (drawX < 0)
                            drawX += ProgramState.screenWidth;
                        while (drawX >= ProgramState.screenWidth)
                            drawX -= ProgramState.screenWidth;
                        while (drawY < 0)
                            drawY += ProgramState.screenHeight;
                        while (drawY >= ProgramState.screenHeight)
                            drawY -= ProgramState.screenHeight;
                        Graphics2D.DrawCharacter(
                            colour: SpaceDrawUtil.GetGalaxyColour(index % 7),
                            background: ProgramState.wipeColour,
                            c: SpaceDrawUtil.GetGalaxyCharacter(index % 10),
                            x: drawX,
                            y: drawY
                        );
                    }
                }
            }
        }

        private void DrawSystems(
                System inSystem,
                int cosmosPosX,
                int cosmosPosZ)
        {
            var transmission = GameUtil.GetCurrentTransmission();
            SpaceDrawUtil.DrawGalaxy(
                x: 0 - cosmosPosX + ProgramState.midScreenX,
                y: 0 - cosmosPosZ + ProgramState.midScreenY,
                radius: 120,
                angle: GameState.lerpedGalaxyAngle
            );
            for (var i = 0; i < GameState.systemCount; i++)
            {
                var system = GameState.systems[i];
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.n != -1)
                {
                    System toDraw = GameState.systems[system.n];
                    if (toDraw != null)
                    {
                        var drawX2 = toDraw.x - cosmosPosX + ProgramState.midScreenX;
                        var drawY2 = toDraw.z - cosmosPosZ + ProgramState.midScreenY;
                        var drawMidX = (drawX2 + drawX) / 2;
                        var drawMidY = (drawY2 + drawY) / 2;
                        Graphics2D.DrawLine(
                            colour: Constant.ARROW_SPACE,
                            x1: drawX,
                            y1: drawY,
                            x2: drawMidX,
                            y2: drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            colour: Constant.ARROW_SPACE,
                            x1: drawMidX,
                            y1: drawMidY,
                            x2: drawX2,
                            y2: drawY2,
                            1
                        );
                    }
                }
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
                            colour: Constant.ARROW_SPACE,
                            x1: drawX2,
                            y1: drawY2,
                            x2: drawMidX,
                            y2: drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            colour: Constant.ARROW_SPACE,
                            x1: drawMidX,
                            y1: drawMidY,
                            x2: drawX,
                            y2: drawY,
                            1
                        );
                    }
                }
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
                            colour: Constant.ARROW_SPACE,
                            x1: drawX,
                            y1: drawY,
                            x2: drawMidX,
                            y2: drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            colour: Constant.ARROW_SPACE,
                            x1: drawMidX,
                            y1: drawMidY,
                            x2: drawX2,
                            y2: drawY2,
                            1
                        );
                    }
                }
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
                            colour: Constant.ARROW_SPACE,
                            x1: drawX2,
                            y1: drawY2,
                            x2: drawMidX,
                            y2: drawMidY,
                            0
                        );
                        Graphics2D.DrawLine(
                            colour: Constant.ARROW_SPACE,
                            x1: drawMidX,
                            y1: drawMidY,
                            x2: drawX,
                            y2: drawY,
                            1
                        );
                    }
                }
            }
            var drawCurrentX = inSystem.x - cosmosPosX + ProgramState.midScreenX;
            var drawCurrentY = inSystem.z - cosmosPosZ + ProgramState.midScreenY;
            var isCurrentMidScreen = false;
            if (drawCurrentX == ProgramState.midScreenX && drawCurrentY == ProgramState.midScreenY)
                isCurrentMidScreen = true;
            else
            {
                isCurrentMidScreen = false;
                Graphics2D.DrawLine(
                    colour: Constant.NAVIGATION,
                    x1: ProgramState.midScreenX - GameState.cosmosPanX,
                    y1: ProgramState.midScreenY - GameState.cosmosPanZ,
                    x2: drawCurrentX,
                    y2: drawCurrentY
                );
            }
            if (isCurrentMidScreen && ProgramState.showUi)
            {
                if (inSystem.n > -1 && GameState.systems[inSystem.n] != null)
                {
                    var drawToX = GameState.systems[inSystem.n].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.n].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawCurrentX,
                        y1: drawCurrentY,
                        x2: drawCenterX,
                        y2: drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawCenterX,
                        y1: drawCenterY,
                        x2: drawToX,
                        y2: drawToY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '↑',
                        x: drawCenterX,
                        y: drawCenterY
                    );
                }
                if (inSystem.s > -1 && GameState.systems[inSystem.s] != null)
                {
                    var drawToX = GameState.systems[inSystem.s].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.s].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawToX,
                        y1: drawToY,
                        x2: drawCenterX,
                        y2: drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawCenterX,
                        y1: drawCenterY,
                        x2: drawCurrentX,
                        y2: drawCurrentY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '↓',
                        x: drawCenterX,
                        y: drawCenterY
                    );
                }
                if (inSystem.e > -1 && GameState.systems[inSystem.e] != null)
                {
                    var drawToX = GameState.systems[inSystem.e].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.e].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawToX,
                        y1: drawToY,
                        x2: drawCenterX,
                        y2: drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawCenterX,
                        y1: drawCenterY,
                        x2: drawCurrentX,
                        y2: drawCurrentY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '→',
                        x: drawCenterX,
                        y: drawCenterY
                    );
                }
                if (inSystem.w > -1 && GameState.systems[inSystem.w] != null)
                {
                    var drawToX = GameState.systems[inSystem.w].x - cosmosPosX + ProgramState.midScreenX;
                    var drawToY = GameState.systems[inSystem.w].z - cosmosPosZ + ProgramState.midScreenY;
                    var drawCenterX = (drawToX + drawCurrentX) / 2;
                    var drawCenterY = (drawToY + drawCurrentY) / 2;
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawToX,
                        y1: drawToY,
                        x2: drawCenterX,
                        y2: drawCenterY,
                        0
                    );
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: drawCenterX,
                        y1: drawCenterY,
                        x2: drawCurrentX,
                        y2: drawCurrentY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '←',
                        x: drawCenterX,
                        y: drawCenterY
                    );
                }
            }
            for (var i = 0; i < GameState.systemCount; i++)
            {
                var system = GameState.systems[i];
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                var centreChar = ' ';
                Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out centreChar);
                short sysColour = 0;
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
                if (transmission != null && transmission.systemIndex == i && ProgramState.showUi)
                {
                    Graphics2D.DrawCharacter(
                        colour: system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        background: ProgramState.flash ? Constant.SELECTED : sysColour,
                        c: centreChar,
                        x: drawX,
                        y: drawY
                    );
                }
                else
                {
                    Graphics2D.DrawCharacter(
                        colour: system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        background: sysColour,
                        c: centreChar,
                        x: drawX,
                        y: drawY
                    );
                }
                if (GameState.panningCosmos)
                {
                    Graphics2D.DrawColouredText(
                        text: system.name,
                        colour: system.visited ? Constant.HIGHLIGHT : Constant.FOREGROUND_COLOUR,
                        x: drawX + 1,
                        y: drawY + 1
                    );
                }
                if (system.flag > 0)
                {
                    Graphics2D.DrawCharacter(
                        colour: Constant.FLAG_COLOURS[system.flag],
                        background: Constant.BLACK,
                        c: '♦',
                        x: drawX,
                        y: drawY - 1
                    );
                }
            }
            if (isCurrentMidScreen && ProgramState.showUi && ProgramState.flash)
            {
                inSystem = GameUtil.GetCurrentSystem();
                var drawCurrentX2 = inSystem.x - cosmosPosX + ProgramState.midScreenX;
                var drawCurrentY2 = inSystem.z - cosmosPosZ + ProgramState.midScreenY;
                Graphics2D.DrawText(
                    text: inSystem.name,
                    x: drawCurrentX2 + 1,
                    y: drawCurrentY2 + 1
                );
            }
        }

        private void DrawLines(
                int systemIndex,
                byte excludeDirection,
                int cosmosPosX,
                int cosmosPosZ)
        {
            var system = GameState.systems[systemIndex];
            var lineColour = systemIndex == GameState.inSystem && ProgramState.showUi ?
                Constant.ARROW_HIGHLIGHT :
                Constant.ARROW_SPACE;
            var fromDrawX = system.x - cosmosPosX + ProgramState.midScreenX;
            var fromDrawY = system.z - cosmosPosZ + ProgramState.midScreenY;
            if (excludeDirection != 0 && system.n > -1)
            {
                var directionSystemIndex = system.n;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.n == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        0
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '↓',
                        x: fromDrawX + 1,
                        y: fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        colour: lineColour,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        0
                    );
                }
                DrawLines(
                    systemIndex: system.n,
                    excludeDirection: 2,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
            if (excludeDirection != 2 && system.s > -1)
            {
                var directionSystemIndex = system.s;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.s == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        2
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '↑',
                        x: fromDrawX + 1,
                        y: fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        colour: lineColour,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        2
                    );
                }
                DrawLines(
                    systemIndex: system.s,
                    excludeDirection: 0,
                    cosmosPosX: cosmosPosX,
                    cosmosPosZ: cosmosPosZ
                );
            }
            if (excludeDirection != 1 && system.e > -1)
            {
                var directionSystemIndex = system.e;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.e == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        1
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '←',
                        x: fromDrawX + 1,
                        y: fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        colour: lineColour,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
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
            if (excludeDirection != 3 && system.w > -1)
            {
                var directionSystemIndex = system.w;
                var directionSystem = GameState.systems[directionSystemIndex];
                var toDrawX = directionSystem.x - cosmosPosX + ProgramState.midScreenX;
                var toDrawY = directionSystem.z - cosmosPosZ + ProgramState.midScreenY;
                if (system.w == GameState.inSystem && ProgramState.showUi)
                {
                    Graphics2D.DrawLine(
                        colour: Constant.ARROW_HIGHLIGHT,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
                        3
                    );
                    Graphics2D.DrawCharacter(
                        colour: Constant.NAVIGATION,
                        c: '→',
                        x: fromDrawX + 1,
                        y: fromDrawY + 1
                    );
                }
                else
                {
                    Graphics2D.DrawLine(
                        colour: lineColour,
                        x1: fromDrawX,
                        y1: fromDrawY,
                        x2: toDrawX,
                        y2: toDrawY,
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

        private void DrawShip()
        {
            if (GameState.panningCosmos && ProgramState.flash || !GameState.panningCosmos)
                Graphics2D.DrawCharacter(
                    colour: Constant.FOREGROUND_COLOUR,
                    c: Graphics2D.GetArrow4(GameState.shipDirection),
                    x: ProgramState.midScreenX - GameState.cosmosPanX,
                    y: ProgramState.midScreenY - GameState.cosmosPanZ
                );
        }

        private void DrawUi(
                System system,
                int cosmosPosX,
                int cosmosPosZ)
        {
            DrawTransmissionMarker(
                cosmosPosX: cosmosPosX,
                cosmosPosZ: cosmosPosZ
            );
            if (GameState.panningCosmos)
            {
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
            DrawContextControls(
                system: system,
                x: 0,
                y: ProgramState.screenHeight - 6
            );
            DrawControlsHelp(
                x: 19,
                y: ProgramState.screenHeight - 3
            );
        }

        private void DrawTransmissionMarker(int cosmosPosX, int cosmosPosZ)
        {
            var transmission = GameUtil.GetCurrentTransmission();
            if (transmission != null && transmission.systemIndex > -1)
            {
                var system = GameState.systems[transmission.systemIndex];
                var drawX = system.x - cosmosPosX + ProgramState.midScreenX;
                var drawY = system.z - cosmosPosZ + ProgramState.midScreenY;
                if (drawX < 0 || drawX >= ProgramState.screenWidth || drawY < 0 || drawY >= ProgramState.screenHeight)
                {
                    var atan = ProgramUtil.ATanFull(drawX - ProgramState.midScreenX,
                        drawY - ProgramState.midScreenY);
                    var drawIndicatorX =
                        (int) (ProgramState.midScreenX - Math.Sin(atan * (Math.PI / 180)) * ProgramState.screenWidth);
                    var drawIndicatorY =
                        (int) (ProgramState.midScreenY - Math.Cos(atan * (Math.PI / 180)) * ProgramState.screenHeight);
                    if (drawIndicatorX < 0) drawIndicatorX = 0;
                    if (drawIndicatorY < 0) drawIndicatorY = 0;
                    if (drawIndicatorX > ProgramState.screenWidth - 1) drawIndicatorX = ProgramState.screenWidth - 1;
                    if (drawIndicatorY > ProgramState.screenHeight - 1) drawIndicatorY = ProgramState.screenHeight - 1;
                    Graphics2D.DrawCharacter(
                        colour: ProgramState.flash ? Constant.SELECTED : Constant.FOREGROUND_COLOUR,
                        background: ProgramState.flash ? Constant.FOREGROUND_COLOUR : Constant.SELECTED,
                        c: Graphics2D.GetArrowDirection((int) atan),
                        x: drawIndicatorX,
                        y: drawIndicatorY
                    );
                }
            }
        }

        private void DrawPanMarker(int x, int y)
        {
            if (ProgramState.flash)
            {
                Graphics2D.DrawText(
                    text: "╔═ ═╗",
                    x: x - 2,
                    y: y - 2
                );
                Graphics2D.DrawText(
                    text: "║   ║",
                    x: x - 2,
                    y: y - 1
                );
                Graphics2D.DrawText(
                    text: "║   ║",
                    x: x - 2,
                    y: y + 1
                );
                Graphics2D.DrawText(
                    text: "╚═ ═╝",
                    x: x - 2,
                    y: y + 2
                );
            }
        }

        private void DrawSystemName(System system, int x, int y)
        {
            char ch;
            Constant.CENTRE_CHARACTERS.TryGetValue(system.type, out ch);
            Graphics2D.DrawButton(
                text: ch.ToString() + " " + system.name,
                foreground: ProgramState.actionInterfaceColour,
                x: x,
                y: y
            );
            if (system.flag > 0)
            {
                Graphics2D.DrawCharacter(
                    colour: Constant.FLAG_COLOURS[system.flag],
                    c: '♦',
                    x: x + 2,
                    y: y + 1
                );
            }
        }

        private void DrawContextControls(System system, int x, int y)
        {
            Graphics2D.DrawRoundedBox(
                foreground: ProgramState.neutralInterfaceColour,
                x: x,
                y: y,
                width: x + 18,
                height: ProgramState.screenHeight
            );
            if (system.type == 3 && AttributeUtil.Contains(GameState.addons, 2))
            {
                Graphics2D.DrawText(
                    text: ProgramState.language.GetText("wormholeTravel"),
                    x: x + 1,
                    y: y + 1,
                    highlight: 'h'
                );
            }
            Graphics2D.DrawText(
                text: ProgramState.language.GetText(GameState.panningCosmos ? "panOff" : "panOn"),
                x: x + 1,
                y: y + 2,
                highlight: 'p'
            );
            Graphics2D.DrawText(
                text: ProgramState.language.GetText("flagSystem"),
                x: x + 1,
                y: y + 3,
                highlight: 'f'
            );
            if (GameState.systemAvailable)
                Graphics2D.DrawText(
                    text: ProgramState.language.GetText("zoomIn"),
                    x: x + 1,
                    y: y + 4,
                    highlight: 'i'
                );
        }

        private void DrawControlsHelp(int x, int y)
        {
            if (GameState.petroop > 0 && ActionUtil.CanPerform(1))
            {
                Graphics2D.DrawButton(
                    text: ProgramState.language.GetText("moveHelp"),
                    foreground: ProgramState.actionInterfaceColour,
                    x: x,
                    y: y
                );
            }
        }
    }
}
