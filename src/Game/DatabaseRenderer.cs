/*
 * Draws the database panel centred on screen when the UI is shown. It picks the pirate text table
 * when the entity is a pirate port and player3dZ is below 32, prints one page, masks cells using
 * the fade image and adds a page counter and a leave prompt.
 */
namespace Game {
	class DatabaseRenderer {
		public void Draw(System system, Entity entity) {
			bool isPiratePort = GameUtil.IsEntityPiratePort(system, entity);
			if (ProgramState.showUi) {
				Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 30, ProgramState.midScreenY - 10, ProgramState.midScreenX + 30, ProgramState.midScreenY + 10);
				Graphics2D.DrawText(ProgramState.language.GetText("database"), ProgramState.midScreenX - 29, ProgramState.midScreenY - 9);
				var pageContent = isPiratePort && GameState.player3dZ < 32 ? ProgramState.language.pirateDatabase : ProgramState.language.database;
				// pageContent is indexed [page, line], so dimension 1 is the line count per page
				// and each line is drawn one row further down from midY - 7.
				for (var i = 0; i < pageContent.GetLength(1); i++) {
					Graphics2D.DrawText(pageContent[GameState.databasePage, i], ProgramState.midScreenX - 29, ProgramState.midScreenY - 7 + i);
				}
				for (int i = 0; i < Constant.DATABASE_FADE_IMAGE_WIDTH; i++) {
					for (int j = 0; j < Constant.DATABASE_FADE_IMAGE_DEPTH; j++) {
						// Each true cell of the fade image overpaints a space in colour 15, using
						// the same origin as the text lines.
						if (GameState.databaseFadeImage[i, j]) {
							Graphics2D.DrawCharacterRaw(15, ' ', ProgramState.midScreenX + i - 29, ProgramState.midScreenY + j - 7);
						}
					}
				}
				// The counter is 1-based, so databasePage 0 in a 3-page table reads as 1 of 3.
				Graphics2D.DrawRightText(ProgramState.language.GetText("page", GameState.databasePage + 1, pageContent.GetLength(0)), ProgramState.midScreenX + 28, ProgramState.midScreenY + 8);
				Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 29, ProgramState.midScreenY + 8, 'l');
			}
		}
	}
}
