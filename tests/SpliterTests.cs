/*
 * 078 Cyroto.Common.Split: splitting at a separator and between markers, with and without case.
 */
using Cyroto.Common.Split;
using Xunit;

namespace Cyroto.Tests
{
    /// <summary>
    /// Splits text at a separator or between markers, in case-sensitive and case-insensitive forms,
    /// as the four tests below show.
    /// </summary>
    public class SpliterTests
    {
        [Fact]
        public void SplitStringCutsAtEachSeparatorAndKeepsTheEmptyLastPiece()
        {
            // A two-character separator splits into three pieces. A trailing separator, as in
            // "a,b,", gives an empty last piece instead of being dropped.
            Assert.Equal(new[] { "a", "bb", "c" }, Spliter.SplitString("a||bb||c", "||"));
            Assert.Equal(new[] { "a", "b", "" }, Spliter.SplitString("a,b,", ","));
        }

        [Fact]
        public void SplitStringTakesTheTextBetweenMarkers()
        {
            // Only complete marker pairs give pieces: "{z" has no closing "}", so it is left out.
            Assert.Equal(new[] { "x", "yy" }, Spliter.SplitString("{x} and {yy} and {z", "{", "}"));
        }

        [Fact]
        public void SplitStringKeepsEveryShortMarkedPiece()
        {
            // Adjacent pairs with one-character contents each give a piece, four in all.
            Assert.Equal(new[] { "a", "b", "c", "d" }, Spliter.SplitString("[a][b][c][d]", "[", "]"));
        }

        [Fact]
        public void IgnoreCapsVariantsMatchAnyCaseAndKeepThePiecesCasing()
        {
            // Spaces are removed first, so the input is "AbAndCdandEF". Both "And" and "and" match
            // "AND", and each piece keeps its own case.
            Assert.Equal(new[] { "Ab", "Cd", "EF" }, Spliter.SplitStringIgnoreCaps("AbAndCdand EF".Replace(" ", ""), "AND"));
            Assert.Equal(new[] { "One", "Two" }, Spliter.SplitStringIgnoreCaps("<B>One</b><b>Two</B>", "<b>", "</B>"));
        }
    }
}
