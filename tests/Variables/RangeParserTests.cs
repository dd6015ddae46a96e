/*
 * Checks the page-list parser in two ways. The static Parse reads a string and must return pages
 * in ascending order with duplicates removed, skipping spaces and empty entries. An instance has
 * Min and Max bounds that are set before Parse. Every rejected input is expected as
 * InvalidOperationException: an empty list, a reversed range, page zero, a non-number, or a number
 * too large for int.
 */
using System;
using ExtractVars;
using Xunit;

namespace renteBex.Tests.Variables
{
    /// <summary>001's RangeParser: "1,3-5" page lists, ascending, without duplicates.</summary>
    public class RangeParserTests
    {
        [Theory]
        [InlineData("1,3-5", new[] { 1, 3, 4, 5 })]
        [InlineData("5,1-2,2", new[] { 1, 2, 5 })]
        [InlineData(" ,2-3,3, ", new[] { 2, 3 })]
        [InlineData("4 - 6, 5", new[] { 4, 5, 6 })]
        public void ParsesToSortedDistinctPages(string input, int[] expected)
        {
            Assert.Equal(expected, RangeParser.Parse(input));
        }

        [Theory]
        [InlineData("")]
        [InlineData(" , ")]
        [InlineData("3-1")]
        [InlineData("0")]
        [InlineData("1-2-3")]
        [InlineData("a")]
        [InlineData("1,x-2")]
        [InlineData("99999999999")]
        public void RejectsMalformedOrOutOfRangeInput(string input)
        {
            Assert.Throws<InvalidOperationException>(() => RangeParser.Parse(input));
        }

        [Fact]
        public void MaxBoundsThePagesAsTheStationeryActionSetsIt()
        {
            // 012 sets Min and Max (the page count) before Parse.
            RangeParser rp = new RangeParser("2-3");
            rp.Min = 1;
            rp.Max = 3;
            Assert.Equal(new[] { 2, 3 }, rp.Parse());

            // Page 4 lies past Max = 3, so the whole parse fails instead of dropping that page.
            RangeParser over = new RangeParser("2-4");
            over.Min = 1;
            over.Max = 3;
            Assert.Throws<InvalidOperationException>(() => over.Parse());
        }
    }
}
