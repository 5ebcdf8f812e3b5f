/*
 * Checks that IsVersionBefore compares version strings by their numbers, so v0.92 comes before
 * v0.100, and treats an unreadable version as older.
 */
using Game;
using Xunit;

namespace Startron.Tests
{
    public class ProgramUtilTests
    {
        [Fact]
        public void VersionsCompareByNumberAndAnUnreadableVersionCountsAsOlder()
        {
            Assert.True(ProgramUtil.IsVersionBefore("v0.92", "v0.100"));
            Assert.False(ProgramUtil.IsVersionBefore("v0.101", "v0.101"));
            Assert.False(ProgramUtil.IsVersionBefore("v1.0", "v0.101"));
            Assert.True(ProgramUtil.IsVersionBefore("n/a", "v0.92"));
        }
    }
}
