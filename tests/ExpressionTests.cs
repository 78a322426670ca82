/*
 * 064 Expression: a rule text compiled at run time and run over every row of a table.
 */
using System.Data;
using Xunit;

namespace Cyroto.Tests
{
    public class ExpressionTests
    {
        [Fact]
        public void CalculateRunsTheRuleOnEveryRow()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("A", typeof(int));
            dt.Columns.Add("B", typeof(int));
            dt.Rows.Add(3, 0);
            dt.Rows.Add(5, 0);

            // The rule is C# text in which dr is the current row; it is expected to run once for
            // each row of the table.
            string result = new Expression.Expression().Calculate(dt, "dr[\"B\"] = (int)dr[\"A\"] * 2 + 1;");

            // "1" marks success; the rows then show 3×2+1=7 and 5×2+1=11.
            Assert.Equal("1", result);
            Assert.Equal(7, dt.Rows[0]["B"]);
            Assert.Equal(11, dt.Rows[1]["B"]);
        }

        [Fact]
        public void CalculateReturnsTheCompilerErrorsAndLeavesTheRowsAlone()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("A", typeof(int));
            dt.Rows.Add(3);

            string result = new Expression.Expression().Calculate(dt, "dr[\"A\"] = undefinedName;");

            // On failure the result is "0: " followed by the compiler messages, which name the
            // unknown identifier, and A stays 3, so nothing runs when compiling fails.
            Assert.StartsWith("0: ", result);
            Assert.Contains("undefinedName", result);
            Assert.Equal(3, dt.Rows[0]["A"]);
        }
    }
}
