using Game;
using Xunit;

namespace Startron.Tests
{
    public class ObfuscationTests
    {
        [Fact]
        public void ASaveLineObfuscatedAndCollapsedComesBackUnchanged()
        {
            string line = "inventory:132,10;134,25;" + string.Concat(System.Linq.Enumerable.Repeat("0,0;", 28)) + " /?\"";
            string written = ObfuscationUtil.Obfuscate(ObfuscationUtil.Collapse(line));
            Assert.NotEqual(line, written);
            Assert.Equal(line, ObfuscationUtil.Deobfuscate(ObfuscationUtil.Expand(written)));
        }
    }
}
