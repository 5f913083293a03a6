/*
 * Checks TableHelper.CombineDataTable. Merging two tables keeps one row per ID, with the later
 * table's values winning, and adds columns that only the later table has. An empty DataSet gives
 * null.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace GTP.BI.Common.Tests
{
    public class TableHelperTests
    {
        [Fact]
        public void Merge_LaterValuesWinForEqualKeys_AndMissingColumnsAreAdded()
        {
            DataTable first = new DataTable();
            first.Columns.Add("ID", typeof(int));
            first.Columns.Add("QTY", typeof(int));
            first.Rows.Add(1, 10);
            first.Rows.Add(2, 20);
            DataTable later = new DataTable();
            later.Columns.Add("ID", typeof(int));
            later.Columns.Add("QTY", typeof(int));
            // PRICE exists only in the later table, so row 1 has no value for it.
            later.Columns.Add("PRICE", typeof(int));
            later.Rows.Add(2, 25, 9);
            later.Rows.Add(3, 30, 7);

            DataTable merged = TableHelper.CombineDataTable(new List<DataTable>() { first, later }, 1);

            // Row 1's missing PRICE is DBNull, which joins as an empty string, hence the trailing
            // space in "1 10 ".
            Assert.Equal(new[] { "1 10 ", "2 25 9", "3 30 7" }, merged.Rows.Cast<DataRow>().Select(row => string.Join(" ", row.ItemArray)));
        }

        [Fact]
        public void Merge_EmptyDataSetGivesNull()
        {
            // A DataSet with no tables gives null rather than an empty table.
            Assert.Null(TableHelper.CombineDataTable(new DataSet(), new List<int>() { 0 }));
        }
    }
}
