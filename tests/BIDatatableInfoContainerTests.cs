/*
 * Exercises the process-wide table cache. The tests check that the stored instance itself comes
 * back, that a missing name gives null instead of throwing, and that removal and clearing take
 * effect. They also check that blank names, null tables and repeat names do not change what is
 * stored.
 */
using GTP.Runtime.Metadata.Model.Table;
using Xunit;

namespace GTP.BI.Common.Tests
{
    /// <summary>
    /// The cache is one per process, so all its tests sit in this class and clear it first.
    /// </summary>
    public class BIDatatableInfoContainerTests
    {
        [Fact]
        public void Cache_GivesBackStoredTablesUntilRemovedOrCleared()
        {
            BIDatatableInfoContainer cache = BIDatatableInfoContainer.Instance;
            cache.ClearContainer();
            IDataTableInfo table = GSqlHelper.CreateTable("BI", "DIM");

            cache.AddDataTable(table.FullName, table);
            // Same, not Equal: the cache hands back the very object stored.
            Assert.Same(table, cache.GetDataTable("BI.DIM"));
            Assert.Null(cache.GetDataTable("BI.OTHER"));
            cache.RemoveDataTable("BI.DIM");
            Assert.Null(cache.GetDataTable("BI.DIM"));
            cache.AddDataTable(table.FullName, table);
            cache.ClearContainer();
            Assert.Null(cache.GetDataTable("BI.DIM"));
        }

        [Fact]
        public void Cache_IgnoresBlankNamesAndNullTables_AndKeepsTheFirst()
        {
            BIDatatableInfoContainer cache = BIDatatableInfoContainer.Instance;
            cache.ClearContainer();
            IDataTableInfo first = GSqlHelper.CreateTable("BI", "DIM");
            IDataTableInfo second = GSqlHelper.CreateTable("BI", "DIM");

            // A null name and a null table are both dropped without throwing.
            cache.AddDataTable(null, first);
            cache.AddDataTable("BI.DIM", null);
            cache.AddDataTable("BI.DIM", first);
            // A second table under a taken name does not replace the first.
            cache.AddDataTable("BI.DIM", second);
            Assert.Same(first, cache.GetDataTable("BI.DIM"));
        }
    }
}
