using System.Collections.Generic;
using Game;
using Xunit;

namespace Startron.Tests
{
    public class SuperStructureTests
    {
        // The characters of the database pages and the tiles they stand for
        private static readonly Dictionary<char, byte> TILES = new Dictionary<char, byte>
        {
            { '≡', 110 }, { 'Ω', 111 }, { '♦', 125 }, { '8', 124 }, { '█', 95 }, { '±', 106 }, { 'n', 108 }, { '▒', 109 },
            { '∩', 122 }, { '╪', 94 }, { '┼', 196 }, { '─', 196 }, { '│', 196 }, { '┌', 196 }, { '┐', 196 }, { '└', 196 },
            { '┘', 196 }, { '┤', 196 }, { '┴', 196 }
        };

        /// <summary>
        /// Builds each character of the rows as its tile, on the ground or in the air as the game places it; ▓ is hard plating
        /// buried in the ground, as CosmosGenerator lays it in rocks X
        /// </summary>
        internal static void Lay(Entity entity, int x, int z, params string[] rows)
        {
            for (int row = 0; row < rows.Length; row++)
            {
                // Spaces lay nothing and leave the ground as StartOnRocks made it.
                for (int column = 0; column < rows[row].Length; column++)
                {
                    if (rows[row][column] == '▓')
                    {
                        entity.SetGroundRaw(x + column, z + row, 130);
                    }
                    else if (TILES.TryGetValue(rows[row][column], out byte tile))
                    {
                        // AddTile leaves it to the game whether the tile goes on the ground or in
                        // the air.
                        TileUtil.AddTile(entity, x + column, z + row, tile);
                    }
                }
            }
        }

        /// <summary>
        /// Each picture is laid with its top-left corner at (10, 10).
        /// </summary>
        [Theory]
        [InlineData(212, new[] { "┌─♦─┐", "│   │", "♦   ♦", "│  8┤", "└─♦┴┘" })]
        [InlineData(213, new[] { "██±██", "█   █", "█   █", "█   █", "██♦██" })]
        [InlineData(214, new[] { "n█n", "█▒█", "n█n" })]
        [InlineData(215, new[] { "  ∩  ", " ▒▒▒ ", "∩▒╪▒∩", " ▒▒▒ ", "  ∩  " })]
        [InlineData(216, new[] { "≡≡≡≡≡", "≡┼┼♦≡", "≡┼Ω┼≡", "≡┼┼┼≡", "≡≡≡≡≡" })]
        [InlineData(206, new[] { "     ", "     ", "  ▓  ", "     ", "     " })]
        public void EachStructureAsTheDatabaseDrawsItIsFound(int structure, string[] rows)
        {
            Entity rocks = BodyTestSetup.StartOnRocks();
            Lay(rocks, 10, 10, rows);

            // For 206 the plating sits at (12, 12), two cells in from the corner, yet the search
            // from (10, 10) still finds it.
            Assert.Equal(structure, TileUtil.FindSuperStructure(rocks, 10, 10));
            // A search started one column to the left finds nothing, so a match is tied to the
            // structure's corner.
            Assert.Equal(0, TileUtil.FindSuperStructure(rocks, 9, 10));
        }
    }
}
