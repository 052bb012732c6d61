using Torvofen.EtubeCommons;
using Xunit;

namespace Etube.Tests
{
    public class TextTableTests
    {
        [Fact]
        public void EnglishTableLoadsAndLooksUpTexts()
        {
            var table = TextTableManager.Load("en");

            Assert.True(table.TextCount > 0);
            Assert.Equal("Cancel", TextTableManager.GetCommonText("en", "Cancel"));
            Assert.Null(TextTableManager.GetText("en", "Commons", "NoSuchKey"));
            Assert.Null(TextTableManager.GetText("xx", "Commons", "Cancel"));
        }
    }
}
