using System.IO;
using System.Linq;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class CosmosTests
    {
        public CosmosTests()
        {
            TestGame.Start();
        }

        // Generates a cosmos as the menu's generation thread does, and waits for the save that follows it
        private static void Generate(string name)
        {
            GameUtil.ResetPlayer();
            GameState.cosmosName = name;
            CosmosGenerator.Start();
            WriteUtil.saveThread.Wait();
        }

        private static void Save()
        {
            // A new save thread is taken each time rather than restarting the one Generate waited
            // on.
            WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
            WriteUtil.saveThread.Start();
            WriteUtil.saveThread.Wait();
        }

        private static string[] SerialiseSystems()
        {
            // Empty slots in the systems array are skipped, so only generated systems are
            // compared.
            return GameState.systems.Where(system => system != null).Select(system => system.Serialise()).ToArray();
        }

        [Fact]
        public void AGeneratedCosmosIsSavedWithItsHomeSystem()
        {
            Generate("Home");

            Assert.True(File.Exists(ProgramState.resourcePath + "sav/Home.cms"));
            // Expects 255 systems, home first with its planet and station at entities 0 and 1, and
            // fewer than 25 systems with no link at all.
            Assert.Equal(255, GameState.systemCount);
            Assert.Equal("Cattus", GameState.systems[0].name);
            Assert.Equal("Cattus Prime", GameState.systems[0].entities[0].name);
            Assert.Equal("Space Dock 1", GameState.systems[0].entities[1].name);
            Assert.True(GameState.systems.Take(GameState.systemCount).Count(Unlinked) < 25);

            // the last system generated is linked as the others are: about one cosmos in a hundred leaves any one system unlinked
            for (int i = 0; i < 2 && Unlinked(GameState.systems[254]); i++)
            {
                Generate("Home");
            }
            Assert.False(Unlinked(GameState.systems[254]));
        }

        private static bool Unlinked(Game.System system)
        {
            // Links default to -1, so a system whose four links are all still -1 reaches nothing.
            return system.n == -1 && system.s == -1 && system.e == -1 && system.w == -1;
        }

        [Fact]
        public void SavedCosmosesAreListedNewestFirstWithVersionDateAndSpecies()
        {
            GameState.doggos = true;
            Generate("Older");
            File.SetLastWriteTimeUtc(ProgramState.resourcePath + "sav/Older.cms", System.DateTime.UtcNow);
            // Older's write time is set to now. Newer is a copy whose saved stamp gains a leading
            // 1, so its number is larger and it sorts first. Its species flag is flipped to check
            // that each file keeps its own.
            string older = File.ReadAllText(ProgramState.resourcePath + "sav/Older.cms").Replace("saved:", "saved:1");
            File.WriteAllText(ProgramState.resourcePath + "sav/Newer.cms", older.Replace("doggos:True", "doggos:False"));
            GameState.doggos = false;

            CosmosInfo[] infos = ReadUtil.GetCosmoses().Select(file => ReadUtil.GetCosmosInfo(file.FullName, file.Name)).ToArray();
            // The sort takes an inclusive index range, hence Length - 1.
            infos = ReadUtil.SortCosmosInfos(infos, 0, infos.Length - 1);

            Assert.Equal(new[] { "Newer", "Older" }, infos.Select(info => info.PrettyName));
            Assert.Equal("v0.101", infos[1].Version);
            Assert.False(infos[0].Doggos);
            Assert.True(infos[1].Doggos);
            Assert.Equal(ProgramUtil.GetPrettyDate(infos[1].UnixTimestamp), infos[1].PrettyDate);
            Assert.True(infos[0].UnixTimestamp > infos[1].UnixTimestamp);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ACosmosLoadsBackAsItWasSaved(bool obfuscate)
        {
            Generate("Saved");
            ProgramState.obfuscatePlayerData = obfuscate;
            InventoryUtil.Give(GameState.inventory, 138, 7);
            GameUtil.AddCrew(4, 8);
            AttributeUtil.Add(GameState.addons, 2);
            AttributeUtil.Add(GameState.collectibles, 245);
            GameState.shipComponents[2] = true;
            // The text mixes a line break tag, non-ASCII letters, an ampersand and quotes, so the
            // save must keep each as written; the single tag gives a line count of 2.
            GameUtil.SendTransmission(Constant.CONTACT_ORIGIN_0, 3, 1, 5, 6, "Go to Grog α<br/>(quickly!) & \"now\"");
            GameState.transmissions[0].seen = true;
            // The semicolon in the log entry checks that the saved log keeps it inside the entry.
            GameState.captainsLog[3] = "Day 1; we left for the stars";
            // Picks the first system after home that has entities, so the entity edits below have
            // a body to land on.
            int visited = System.Array.FindIndex(GameState.systems, 1, system => system.entities.Length > 0);
            GameState.inSystem = visited;
            GameState.inEntity = 0;
            GameState.bodyPosX = -12;
            GameState.bodyPosZ = 7;
            GameState.player3dX = 30;
            GameState.chits = 4321;
            GameState.systems[visited].entities[0].SetAir(2, 3, 105);
            GameState.systems[visited].entities[0].inventory[1, 0] = 98;
            // Captured before the save, so any change the save or load makes to a system shows up
            // as a mismatch.
            string[] systems = SerialiseSystems();
            Save();

            GameUtil.ResetPlayer();
            Assert.True(ReadUtil.LoadCosmos("Saved"));

            // The flag read back shows the file was written with the setting chosen for this run.
            Assert.Equal(obfuscate, GameState.playerDataObfuscated);
            Assert.Equal(systems, SerialiseSystems());
            Assert.Equal(7, InventoryUtil.GetAmount(GameState.inventory, 138));
            Assert.Equal(new byte[] { 4, 8 }, new[] { GameState.crew[3, 0], GameState.crew[3, 1] });
            Assert.True(AttributeUtil.Contains(GameState.addons, 2));
            Assert.True(AttributeUtil.Contains(GameState.collectibles, 245));
            Assert.True(GameState.shipComponents[2]);
            Transmission transmission = Assert.Single(GameState.transmissions);
            Assert.Equal("Go to Grog α<br/>(quickly!) & \"now\"", transmission.text);
            Assert.Equal(2, transmission.lineCount);
            Assert.Equal((Constant.CONTACT_ORIGIN_0, 3, 1, 5, 6, true), (transmission.frame, transmission.systemIndex, transmission.entityIndex, transmission.bodyX, transmission.bodyZ, transmission.seen));
            Assert.Equal("Day 1; we left for the stars", GameState.captainsLog[3]);
            Assert.Equal((visited, 0, -12, 7, 30, 4321), (GameState.inSystem, GameState.inEntity, GameState.bodyPosX, GameState.bodyPosZ, GameState.player3dX, GameState.chits));
        }

        [Fact]
        public void ADeletedCosmosIsGone()
        {
            Generate("Doomed");

            WriteUtil.DeleteCosmos("Doomed");

            // Expecting an empty list means the sav folder must hold no other cosmos at this
            // point.
            Assert.Empty(ReadUtil.GetCosmoses());
            Assert.False(ReadUtil.LoadCosmos("Doomed"));
        }
    }
}
