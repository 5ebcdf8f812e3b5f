/*
 * Covers the config and language files through the game's static state. Each test writes or edits
 * files in the temporary resource folder that TestGame.Start sets up, loads them, then checks the
 * ProgramState and GameState fields and the status text the loader leaves.
 */
using System.IO;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary folder
        /// and default settings.
        /// </summary>
        public SettingsTests()
        {
            TestGame.Start();
        }

        [Fact]
        public void OptionsAreWrittenToTheConfigAndReadBack()
        {
            ProgramState.autosaveInterval = 10000;
            ProgramState.musicMode = Constant.MUSIC_CYCLE;
            ProgramState.beeperOn = true;
            ProgramState.neutralInterfaceColour = 9;
            GameState.transitionCinematics = false;
            WriteUtil.SaveConfig();

            // Resetting between the save and the load shows that the asserted values come from the
            // file rather than from memory.
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadConfig();

            Assert.Equal(10000, ProgramState.autosaveInterval);
            Assert.Equal(Constant.MUSIC_CYCLE, ProgramState.musicMode);
            Assert.True(ProgramState.beeperOn);
            Assert.Equal(9, ProgramState.neutralInterfaceColour);
            Assert.False(GameState.transitionCinematics);
            Assert.Equal("Config file loaded", ProgramState.message);
        }

        [Fact]
        public void AnUnknownConfigKeyIsReportedAndABadNumberStopsTheLoad()
        {
            // beeper:off comes first, so it is applied even though warp is then rejected with a
            // warning.
            File.WriteAllText(ProgramState.resourcePath + "startron.cfg", "beeper:off\nwarp:9\n");
            ReadUtil.LoadConfig();
            Assert.False(ProgramState.beeperOn);
            Assert.Equal("Invalid delimiter: [warp]", ProgramState.warning);

            ProgramState.messageTick = 0;
            // The non-numeric autosave value on the first line stops the load. beeper:on is never
            // applied, so beeperOn stays off from the previous load.
            File.WriteAllText(ProgramState.resourcePath + "startron.cfg", "autosave:soon\nbeeper:on\n");
            ReadUtil.LoadConfig();
            Assert.False(ProgramState.beeperOn);
            Assert.Equal("No config file loaded", ProgramState.message);
        }

        [Fact]
        public void ALanguageFileIsLoadedAndSelectedAndAnUnknownOneFallsBackToTheDefault()
        {
            Directory.CreateDirectory(ProgramState.resourcePath + "lng");
            File.WriteAllText(ProgramState.resourcePath + "lng/de-de.lng", "// German\ntext:\n  play: \"Spielen\"\n  incomingTransmission: \"Eingehende Nachricht\"\nend\ntiles:\n  98: \"Fels\"\n");

            ReadUtil.LoadLanguages();
            InitialisationUtil.SwitchLanguage("de-de");

            Assert.Equal(new[] { "de-de" }, ProgramState.availableLanguages);
            Assert.Equal("de-de", ProgramState.languageName);
            Assert.Equal("Spielen", ProgramState.language.GetText("play"));
            Assert.Equal("Fels", ProgramState.language.GetTileName(98));

            InitialisationUtil.SwitchLanguage("xx-xx");

            Assert.Equal("en-gb", ProgramState.languageName);
            Assert.Same(ProgramState.defaultLanguage, ProgramState.language);
        }
    }
}
