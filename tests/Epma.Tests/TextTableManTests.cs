/*
 * Checks that a horizontal TextTableMan pads each cell to its column width and joins cells with
 * the gap string.
 */
using Calvetix.XB.Epma.Manager;
using Xunit;

namespace Epma.Tests
{
    public class TextTableManTests
    {
        [Fact]
        public void RowsAreSeparatedByTheGapAndRightAlignedToTheColumnWidth()
        {
            TextTableMan table = new TextTableMan(TextTableDir.Horizontal);
            table.Gap = "\t";
            table.AddHeader("WL\n(A)", 6);
            table.AddHeader("Int", 5);
            // The two-line header gives two title lines, so Int's empty second cell becomes five
            // blanks.
            Assert.Equal("WL    \tInt  \n(A)   \t     \n", table.TitleRow);

            table.BeginData();
            table.AddData("1.5", TextTableAlign.Right);
            table.AddData("20.25", TextTableAlign.Right);
            table.EndData();
            // Right-aligned "1.5" in width 6 gets three leading spaces.
            Assert.Equal("   1.5\t20.25\n", table.DataRow);
        }
    }
}
