/*
 * Runs the main menu every frame. Process dispatches input by ProgramState.menuMode, or to the
 * debug item picker while itemMode is set, lets Q quit only from the main bar, and then advances
 * the timers. The sub-screens (save list, generation, options, credits, delete confirmation) move
 * between each other by setting menuMode. The Choose methods zero windowScale so the timers grow
 * each new window back in. Generation and saving run as Task objects held in WriteUtil. The timers
 * replace a completed task with a fresh unstarted one so Generate can Start it. Quit and
 * generation input are refused while either task is running.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Game
{
	class MenuProcessor
	{
		private static readonly Random random = new Random();

		private long lastStarTime;
		private long lastGenerationTime;
		private long lastSystemUpdate;
		private long lastCloudsUpdate;
		private long lastWindowUpdate;
		private Beeper beeper;
		private Input input;

		public MenuProcessor(Input input, Beeper beeper){
			this.input = input;
			this.beeper = beeper;
		}

		public void Process(){
			// Captured before input handling, so a key that returns to the main bar this frame
			// (such as Q on a sub-screen) is not also read as quit.
			byte menuMode = ProgramState.menuMode;
			if(ProgramState.itemMode){
				ProcessItemMode();
			}else{
				ProcessMenuInput();
			}
			if(menuMode == Constant.MENU_MAIN){
				ProcessGeneralInput();
			}
			ProcessTimers();
		}

		private void ProcessGeneralInput(){
			if(input.qKey){
				ChooseQuit();
			}
		}

		private void ProcessMenuInput(){
			switch(ProgramState.menuMode){
				case Constant.MENU_MAIN: ProcessMenuBarInput(); break;
				case Constant.MENU_SAVE: ProcessPlayInput(); break;
				case Constant.MENU_GENERATION: ProcessGenerationInput(); break;
				case Constant.MENU_OPTIONS: ProcessOptionsInput(); break;
				case Constant.MENU_CREDITS: ProcessCreditsInput(); break;
				case Constant.MENU_DELETE_CONFIRM: ProcessConfirmDeleteInput(); break;
			}
		}

		private void ProcessMenuBarInput(){
			if(input.pKey){
				ChoosePlay();
			}else if(input.gKey){
				ChooseGeneration();
			}else if(input.cKey){
				ChooseCredits();
			}else if(input.oKey){
				ChooseOptions();
			}else if(input.dKey && !ProgramState.isUnity){
				beeper.BeepAcknowledge();
				ProgramUtil.OpenLink(ProgramState.language.GetText("discordLink"));
			}
		}

		private void ProcessPlayInput(){
			if(input.lKey || input.escapeKey || input.qKey || input.xKey){
				beeper.BeepAcknowledge();
				ProgramState.menuMode = Constant.MENU_MAIN;
			}
			// Up and down wrap around the list: from index 0 up goes to the last entry, and from
			// the last entry down goes to 0.
			if(input.upKey || input.wKey){
				beeper.BeepAcknowledge();
				if(GameState.highlightedCosmos > 0){
					GameState.highlightedCosmos--;
				}else{
					GameState.highlightedCosmos = GameState.cosmosInfos.Length - 1;
				}
			}
			if(input.downKey || input.sKey){
				beeper.BeepAcknowledge();
				if(GameState.highlightedCosmos < GameState.cosmosInfos.Length - 1){
					GameState.highlightedCosmos++;
				}else{
					GameState.highlightedCosmos = 0;
				}
			}
			// Play and delete both index cosmosInfos by highlightedCosmos, so they need at least
			// one entry.
			if(input.pKey && GameState.cosmosInfos.Length > 0){
				ChooseCosmos(GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName);
			}else if(input.gKey){
				ChooseGeneration();
			}else if(input.tKey && GameState.cosmosInfos.Length > 0){
				ChooseDelete();
			}
		}

		private void ProcessGenerationInput(){
			// While a save or generation task is running, every key only shows a warning and none
			// of the actions below can run.
			if(WriteUtil.saveThread.Status == TaskStatus.Running || WriteUtil.generationThread.Status == TaskStatus.Running){
				if(input.GetAnyKey()){
					ProgramUtil.SetWarning(ProgramState.language.GetText("warnSaving"));
				}
			}else{
				if(input.lKey || input.escapeKey || input.qKey || input.xKey){
					beeper.BeepAcknowledge();
					ProgramState.menuMode = Constant.MENU_MAIN;
				}
				if(input.gKey){
					// Re-checks both tasks and also waits for savingTick to count down to 0 before
					// starting generation.
					if(ProgramState.savingTick <= 0 && WriteUtil.saveThread.Status != TaskStatus.Running && WriteUtil.generationThread.Status != TaskStatus.Running){
						Generate(GameState.desiredCosmosName);
					}
				}else if(input.pKey){
					ChoosePlay();
				}else if(input.rKey){
					// The list of existing names is rebuilt from disk here rather than taken from
					// GameState.cosmosInfos.
					FileInfo[] validCosmoses = ReadUtil.GetCosmoses();

					CosmosInfo[] cosmosInfos = new CosmosInfo[validCosmoses.Length];
					int n = 0;
					foreach(FileInfo file in validCosmoses){
						cosmosInfos[n] = ReadUtil.GetCosmosInfo(file.FullName, file.Name);
						n++;
					}

					// R rerolls the name. It draws random names until one matches no existing
					// PrettyName, and stops after 9999 attempts with a warning, leaving the last
					// drawn name in desiredCosmosName.
					bool isClashing = true;
					int safetyCount = 0;
					while(isClashing && safetyCount < 9999){
						GameState.desiredCosmosName = GenerateCosmosName();
						isClashing = false;
						foreach(CosmosInfo cosmosInfo in cosmosInfos){
							if(GameState.desiredCosmosName.Equals(cosmosInfo.PrettyName)){
								isClashing = true;
							}
						}
						safetyCount++;
					}
					if(safetyCount >= 9999){
						ProgramUtil.SetWarning(ProgramState.language.GetText("warnCosmosClash"));
					}
				}else if(input.dKey){
					GameState.doggos = true;
				}else if(input.cKey){
					GameState.doggos = false;
				}
			}
		}

		private static string GenerateCosmosName(){
			// The prefix and suffix are joined directly, then a space and a galaxy type are added,
			// each picked uniformly. For example, picks of "Ka", "lon" and "Ring" would give
			// "Kalon Ring".
			return Constant.COSMOS_NAME_PREFIXES[random.Next(Constant.COSMOS_NAME_PREFIXES.Length)] + Constant.COSMOS_NAME_SUFFIXES[random.Next(Constant.COSMOS_NAME_SUFFIXES.Length)] + " " + Constant.GALAXY_TYPE_NAMES[random.Next(Constant.GALAXY_TYPE_NAMES.Length)];
		}

		private void ProcessOptionsInput(){
			// Windows uses the Unity or Windows option list, and any other platform uses the Linux
			// list. optionsChoice indexes whichever list applies.
			string[] optionsMap;
			if(ProgramState.isWindows){
				if(ProgramState.isUnity){
					optionsMap = Constant.UNITY_OPTIONS;
				}else{
					optionsMap = Constant.WINDOWS_OPTIONS;
				}
			}else{
				optionsMap = Constant.LINUX_OPTIONS;
			}
			// The config is written only if an option changed since ChooseOptions cleared
			// optionsModified.
			if(input.oKey || input.lKey || input.escapeKey || input.qKey || input.xKey){
				beeper.BeepAcknowledge();
				if(ProgramState.optionsModified){
					WriteUtil.SaveConfig();
				}
				ProgramState.menuMode = Constant.MENU_MAIN;
			}
			// The else-if chain means only one of navigate, left or right acts per frame, and up
			// and down wrap like the save list.
			if(input.upKey || input.wKey){
				beeper.BeepMessage();
				if(ProgramState.optionsChoice > 0){
					ProgramState.optionsChoice--;
				}else{
					ProgramState.optionsChoice = optionsMap.Length - 1;
				}
			}else if(input.downKey || input.sKey){
				beeper.BeepMessage();
				if(ProgramState.optionsChoice < optionsMap.Length - 1){
					ProgramState.optionsChoice++;
				}else{
					ProgramState.optionsChoice = 0;
				}
			}else if(input.leftKey || input.aKey){
				// Left lowers or turns off each option. Toggles flip either way. Autosave is set
				// to 10000 instead of stepping (right sets 600000), and musicMode stops at
				// MUSIC_OFF.
				beeper.BeepMessage();
				switch(optionsMap[ProgramState.optionsChoice]){
					case "language":
						// The language wraps around the available list and is applied at once
						// through SwitchLanguage. With no languages the option does nothing.
						if(ProgramState.availableLanguages.Count > 0){
							if(ProgramState.languageSelector > 0){
								ProgramState.languageSelector--;
							}else{
								ProgramState.languageSelector = ProgramState.availableLanguages.Count - 1;
							}
							InitialisationUtil.SwitchLanguage(ProgramState.availableLanguages[ProgramState.languageSelector]);
						}
						break;
					case "autosave":
						ProgramState.autosaveInterval = 10000;
						break;
					case "obfuscateSave":
						ProgramState.obfuscatePlayerData = !ProgramState.obfuscatePlayerData;
						break;
					case "transitionCinematics":
						GameState.transitionCinematics = !GameState.transitionCinematics;
						break;
					case "interfaceBeep":
						ProgramState.beeperOn = !ProgramState.beeperOn;
						break;
					case "linuxWindowRefresh":
						ProgramState.refreshLinuxTerminalOnDraw = !ProgramState.refreshLinuxTerminalOnDraw;
						break;
					case "musicMode":
						if(ProgramState.musicMode > Constant.MUSIC_OFF){
							ProgramState.musicMode--;
						}
						break;
					case "neutralInterfaceColour":
						// Colours step through the sequence 0,1,2,3,5,6,8,9,10,11, skipping 4 and
						// 7. Left from 1 gives 0, and 0 or any value outside the sequence wraps to
						// 11.
						switch(ProgramState.neutralInterfaceColour){
							case 1: ProgramState.neutralInterfaceColour = 0; break;
							case 2: ProgramState.neutralInterfaceColour = 1; break;
							case 3: ProgramState.neutralInterfaceColour = 2; break;
							case 5: ProgramState.neutralInterfaceColour = 3; break;
							case 6: ProgramState.neutralInterfaceColour = 5; break;
							case 8: ProgramState.neutralInterfaceColour = 6; break;
							case 9: ProgramState.neutralInterfaceColour = 8; break;
							case 10: ProgramState.neutralInterfaceColour = 9; break;
							case 11: ProgramState.neutralInterfaceColour = 10; break;
							default: ProgramState.neutralInterfaceColour = 11; break;
						}
						break;
					case "actionInterfaceColour":
						switch(ProgramState.actionInterfaceColour){
							case 1: ProgramState.actionInterfaceColour = 0; break;
							case 2: ProgramState.actionInterfaceColour = 1; break;
							case 3: ProgramState.actionInterfaceColour = 2; break;
							case 5: ProgramState.actionInterfaceColour = 3; break;
							case 6: ProgramState.actionInterfaceColour = 5; break;
							case 8: ProgramState.actionInterfaceColour = 6; break;
							case 9: ProgramState.actionInterfaceColour = 8; break;
							case 10: ProgramState.actionInterfaceColour = 9; break;
							case 11: ProgramState.actionInterfaceColour = 10; break;
							default: ProgramState.actionInterfaceColour = 11; break;
						}
						break;
					case "highlightCharacterMode":
						ProgramState.highlightCharacterMode = false;
						break;
				}
				// Any left press marks the options as modified, even if the selected entry matched
				// no case.
				ProgramState.optionsModified = true;
			}else if(input.rightKey || input.dKey){
				beeper.BeepMessage();
				switch(optionsMap[ProgramState.optionsChoice]){
					case "language":
						if(ProgramState.availableLanguages.Count > 0){
							if(ProgramState.languageSelector < ProgramState.availableLanguages.Count - 1){
								ProgramState.languageSelector++;
							}else{
								ProgramState.languageSelector = 0;
							}
							InitialisationUtil.SwitchLanguage(ProgramState.availableLanguages[ProgramState.languageSelector]);
						}
						break;
					case "autosave":
						ProgramState.autosaveInterval = 600000;
						break;
					case "obfuscateSave":
						ProgramState.obfuscatePlayerData = !ProgramState.obfuscatePlayerData;
						break;
					case "transitionCinematics":
						GameState.transitionCinematics = !GameState.transitionCinematics;
						break;
					case "interfaceBeep":
						ProgramState.beeperOn = !ProgramState.beeperOn;
						break;
					case "linuxWindowRefresh":
						ProgramState.refreshLinuxTerminalOnDraw = !ProgramState.refreshLinuxTerminalOnDraw;
						break;
					case "musicMode":
						if(ProgramState.musicMode < Constant.MUSIC_DYNAMIC){
							ProgramState.musicMode++;
						}
						break;
					case "neutralInterfaceColour":
						// Right walks the same sequence upward: 11 wraps to 0, and 0 or any
						// unlisted value goes to 1.
						switch(ProgramState.neutralInterfaceColour){
							case 1: ProgramState.neutralInterfaceColour = 2; break;
							case 2: ProgramState.neutralInterfaceColour = 3; break;
							case 3: ProgramState.neutralInterfaceColour = 5; break;
							case 5: ProgramState.neutralInterfaceColour = 6; break;
							case 6: ProgramState.neutralInterfaceColour = 8; break;
							case 8: ProgramState.neutralInterfaceColour = 9; break;
							case 9: ProgramState.neutralInterfaceColour = 10; break;
							case 10: ProgramState.neutralInterfaceColour = 11; break;
							case 11: ProgramState.neutralInterfaceColour = 0; break;
							default: ProgramState.neutralInterfaceColour = 1; break;
						}
						break;
					case "actionInterfaceColour":
						switch(ProgramState.actionInterfaceColour){
							case 1: ProgramState.actionInterfaceColour = 2; break;
							case 2: ProgramState.actionInterfaceColour = 3; break;
							case 3: ProgramState.actionInterfaceColour = 5; break;
							case 5: ProgramState.actionInterfaceColour = 6; break;
							case 6: ProgramState.actionInterfaceColour = 8; break;
							case 8: ProgramState.actionInterfaceColour = 9; break;
							case 9: ProgramState.actionInterfaceColour = 10; break;
							case 10: ProgramState.actionInterfaceColour = 11; break;
							case 11: ProgramState.actionInterfaceColour = 0; break;
							default: ProgramState.actionInterfaceColour = 1; break;
						}
						break;
					case "highlightCharacterMode":
						ProgramState.highlightCharacterMode = true;
						break;
				}
				// Any right press marks the options as modified, even if the selected entry
				// matched no case.
				ProgramState.optionsModified = true;
			}
		}

		private void ProcessCreditsInput(){
			if(input.cKey || input.lKey || input.escapeKey || input.qKey || input.xKey){
				beeper.BeepAcknowledge();
				ProgramState.menuMode = Constant.MENU_MAIN;
			}
		}

		private void ProcessConfirmDeleteInput(){
			// C cancels on this screen as well as the usual back keys; S confirms deletion of the
			// highlighted cosmos.
			if(input.cKey || input.lKey || input.escapeKey || input.qKey || input.xKey){
				beeper.BeepAcknowledge();
				ChoosePlay();
			}else if(input.sKey){
				beeper.BeepAcknowledge();
				WriteUtil.DeleteCosmos(GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName);
				// Moving the highlight up one keeps it in range of the shorter list that
				// ChoosePlay rebuilds; at index 0 it stays put.
				if(GameState.highlightedCosmos > 0){
					GameState.highlightedCosmos--;
				}
				ChoosePlay();
			}
		}

		private void ProcessItemMode(){
			// Keeps debugItem within 0 to 255.
			if(input.leftKey && ProgramState.debugItem > 0){
				ProgramState.debugItem--;
			}
			if(input.rightKey && ProgramState.debugItem < 255){
				ProgramState.debugItem++;
			}
			if(input.iKey){
				ProgramState.itemMode = false;
			}
		}

		private void ProcessTimers(){
			long millis = ProgramUtil.GetMillis();
			// Every 100 ms a finished generation task is replaced by a new unstarted Task over
			// CosmosGenerator.Start. The save task is renewed only in a tick where generation was
			// not completed, so at most one task is replaced per tick. savingTick also counts down
			// once per tick here.
			if(millis >= lastGenerationTime + 100){
				if(WriteUtil.generationThread.IsCompleted){
					WriteUtil.generationThread = new Task(CosmosGenerator.Start);
				}else if(WriteUtil.saveThread.IsCompleted){
					WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
				}
				if(ProgramState.savingTick > 0){
					ProgramState.savingTick--;
				}
				lastGenerationTime = millis;
			}
			// Every 30 ms the stars scroll and zoom rises toward 0.5. The title moves down half a
			// row until midScreenY - 12, and the buttons move up half a row until screenHeight -
			// 4.
			if(millis >= lastStarTime + 30){
				ProgramState.menuStarsX++;
				if(ProgramState.menuZoom < 0.5f){
					ProgramState.menuZoom += 0.01f;
				}
				if(ProgramState.menuTitlePosition < ProgramState.midScreenY - 12){
					ProgramState.menuTitlePosition += 0.5f;
				}
				if(ProgramState.menuButtonPosition > ProgramState.screenHeight - 4){
					ProgramState.menuButtonPosition += -0.5f;
				}
				lastStarTime = millis;
			}
			if(millis >= lastSystemUpdate + 30){
				if(GameState.menuPlanet != null){
					GameState.menuPlanet.angle++;
					// Keeps the angle in 0 to 359; for example, 359 becomes 360 and then wraps to
					// 0.
					if(GameState.menuPlanet.angle >= 360){
						GameState.menuPlanet.angle -= 360;
					}
				}
				lastSystemUpdate = millis;
			}
			if(millis >= lastCloudsUpdate + 100){
				GameUtil.ProcessClouds(ref GameState.planetCloudMap, 320, 80);
				lastCloudsUpdate = millis;
			}
			if(millis > lastWindowUpdate + 20){
				// After a Choose method zeroes the scale, the window grows by 0.1 every 20 ms, so
				// it opens in about ten steps (roughly 200 ms).
				if(GameState.windowScale < 1){
					GameState.windowScale += 0.1f;
				}
				lastWindowUpdate = millis;
			}
		}

		/// <summary>
		/// Rebuilds the cosmos list from disk each time and sorts it only when it is non-empty. It
		/// then clamps the highlight into range, so with no cosmoses highlightedCosmos ends at -1.
		/// The Length checks before play and delete guard against this.
		/// </summary>
		private void ChoosePlay(){
			beeper.BeepAcknowledge();
			ProgramState.loading = true;
			GameState.windowScale = 0;

			FileInfo[] validCosmoses = ReadUtil.GetCosmoses();
			CosmosInfo[] cosmosInfos = new CosmosInfo[validCosmoses.Length];
			int n = 0;
			foreach(FileInfo file in validCosmoses){
				cosmosInfos[n] = ReadUtil.GetCosmosInfo(file.FullName, file.Name);
				n++;
			}
			if(cosmosInfos.Length > 0){
				GameState.cosmosInfos = ReadUtil.SortCosmosInfos(cosmosInfos, 0, cosmosInfos.Length - 1);
			}else{
				GameState.cosmosInfos = cosmosInfos;
			}

			if(GameState.highlightedCosmos > GameState.cosmosInfos.Length - 1){
				GameState.highlightedCosmos = GameState.cosmosInfos.Length - 1;
			}else if(GameState.highlightedCosmos < 0){
				GameState.highlightedCosmos = 0;
			}
			GameState.windowScale = 0;
			ProgramState.loading = false;
			ProgramState.menuMode = Constant.MENU_SAVE;
		}

		private void ChooseCosmos(string prettyFileName){
			ProgramUtil.SetMessage(ProgramState.language.GetText("playing"));
			// Game mode starts only if LoadCosmos reports success; on failure the menu stays on
			// the save list with an error beep.
			if(ReadUtil.LoadCosmos(prettyFileName)){
				beeper.BeepAcknowledge();
				InitialiseGame();
				ProgramState.mode = Constant.MODE_GAME;
			}else{
				beeper.BeepError();
			}
		}

		private void InitialiseGame(){
			// The seeking targets start equal to the loaded location. The body position comes from
			// the current entity's last player position when there is one, and the camera starts
			// on the body.
			GameState.seekingLocation = GameState.location;
			GameState.seekingPerspective = GameState.perspective;
			GameState.seekingRoom = GameState.room;
			Entity currentEntity = GameUtil.GetCurrentEntity();
			if(currentEntity != null){
				GameState.bodyPosX = currentEntity.lastPlayerX;
				GameState.bodyPosZ = currentEntity.lastPlayerZ;
			}
			GameState.camPosX = GameState.bodyPosX;
			GameState.camPosZ = GameState.bodyPosZ;
			// Sets the limits that ProcessTimers animates toward, so that menu animation counts as
			// finished.
			ProgramState.menuZoom = 0.5f;
			ProgramState.menuTitlePosition = ProgramState.midScreenY - 12;
			InteriorUtil.SetUp3DInterior();
			GameUtil.SetRoom(GameState.room);
			GameUtil.CheckCosmosForActiveTiles();
			ProgramUtil.ResetAutoSave();
		}

		private void ChooseGeneration(){
			beeper.BeepAcknowledge();
			GameState.justGenerated = false;
			GameState.windowScale = 0;
			GameState.desiredCosmosName = GenerateCosmosName();
			ProgramState.menuMode = Constant.MENU_GENERATION;
		}

		/// <summary>
		/// Task.Start throws on a task that has already started, so this relies on ProcessTimers
		/// having swapped in a fresh task and on the caller checking that none is running.
		/// </summary>
		private void Generate(string desiredName){
			beeper.BeepAcknowledge();
			ProgramUtil.SetMessage(ProgramState.language.GetText("generateStart"));
			GameUtil.ResetPlayer();
			GameState.cosmosReadout = null;
			GameState.cosmosName = desiredName;
			WriteUtil.generationThread.Start();
			GameState.justGenerated = true;
		}

		private void ChooseOptions(){
			beeper.BeepAcknowledge();
			GameState.windowScale = 0;
			// Cleared here so that leaving options saves the config only when something changed.
			ProgramState.optionsModified = false;
			ProgramState.menuMode = Constant.MENU_OPTIONS;
		}

		private void ChooseCredits(){
			beeper.BeepAcknowledge();
			GameState.windowScale = 0;
			ProgramState.menuMode = Constant.MENU_CREDITS;
		}

		private void ChooseDelete(){
			beeper.BeepAcknowledge();
			GameState.windowScale = 0;
			ProgramState.menuMode = Constant.MENU_DELETE_CONFIRM;
		}

		private void ChooseQuit(){
			// Quitting is refused while a save or generation task runs. Otherwise the config is
			// saved before MODE_STOP is set.
			if(WriteUtil.saveThread.Status == TaskStatus.Running || WriteUtil.generationThread.Status == TaskStatus.Running){
				ProgramUtil.SetWarning(ProgramState.language.GetText("warnSaving"));
			}else{
				beeper.BeepAcknowledge();
				WriteUtil.SaveConfig();

				ProgramState.mode = Constant.MODE_STOP;
			}
		}
	}
}
