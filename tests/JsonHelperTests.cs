using System.Linq;
using Heimvisir;
using Xunit;

public class JsonHelperTests
{
    [Theory]
    [InlineData(@"{""a"": ""x\""y\\z\n\t\/""}", "a=x\"y\\z\n\t/")] // escapes
    [InlineData(@"{""a"": ""1"", ""b"": ""2"", ""a"": ""3""}", "a=3;b=2")] // later duplicate key wins
    [InlineData(@"x {""a"" y : z ""1"" , w ""b"":""2""}", "a=1;b=2")] // text outside quotes skipped
    [InlineData(@"{""a"": ""1"", ""b"" ""2""}", "a=1")] // missing colon stops, keeps earlier pairs
    [InlineData(@"{""a"": ""1"", ""b"": }", "a=1")] // missing value stops, keeps earlier pairs
    [InlineData(@"{""a"": ""open", "a=open")] // unterminated string runs to the end
    [InlineData("", "")]
    public void ParsesFlatQuotedPairs(string content, string expected)
    {
        var pairs = JsonHelper.ParseFullTextContent(content);
        Assert.Equal(expected, string.Join(";", pairs.Select(p => p.Key + "=" + p.Value)));
    }

    [Fact]
    public void MissingResourceGivesNoWords()
    {
        Assert.Empty(Localization_Patch.LoadEmbeddedJson("Heimvisir.Languages.None.json"));
    }
}
