/*
 * Runs each library helper once on sample data and prints what comes back. It builds a product
 * dimension and a sales fact table, caches both, and prints their create and drop SQL. It also
 * reads a two-language caption, finds the top and bottom levels of a three-level time hierarchy,
 * merges two DataTables on their ID, and maps two basic types to column types. The cache and SQL
 * regions use the tables built in the first region, so they must run after it; the other regions
 * stand alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GTP.Runtime.Metadata.Model;
using GTP.Runtime.Metadata.Model.BI;
using GTP.Runtime.Metadata.Model.Table;
using DbType = GTP.Runtime.Metadata.Model.DbType;

namespace GTP.BI.Common.Example
{
    /// <summary>
    /// Does a caller's part: calls each job of the library once, on data set up here, and prints
    /// what came back.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            #region 表定义
            IDataTableInfo dim = GSqlHelper.CreateTable("Sales", "DIM_PRODUCT");
            GSqlHelper.AddColumn(dim, "PRODUCT_ID", DbType.Int);
            GSqlHelper.AddColumn(dim, "PRODUCT_NAME", DbType.String, 100);
            // The name is already taken, so the return value is the name actually used;
            // GSqlHelperTests expects digits appended, as "A" then "A1". The true argument makes
            // the column nullable.
            string second = GSqlHelper.AddColumn(dim, "PRODUCT_NAME", DbType.String, true);
            // In GSqlHelperTests the name argument does not show up in the column list: the column
            // added is SYS_KEY, Decimal 38.
            GSqlHelper.AddSysKey(dim, "PRODUCT_ID");
            GSqlHelper.AddPrimaryKey(dim, "PRODUCT_ID");

            IDataTableInfo fact = GSqlHelper.CreateTable("Sales", "FACT_SALES");
            GSqlHelper.AddColumn(fact, "SALE_ID", DbType.Int);
            GSqlHelper.AddColumn(fact, "AMOUNT", DbType.Decimal);
            // Per GSqlHelperTests, this adds SYS_LOAD_TIME and SYS_TIMESTAMP as nullable DateTime
            // columns.
            GSqlHelper.AddSystemColumn(fact);
            GSqlHelper.AddPrimaryKey(fact, "SALE_ID");
            // Per GSqlHelperTests, this also adds the detail column to fact and names the key
            // master plus detail plus "_FK", giving DIM_PRODUCT_FACT_SALES_FK here.
            GSqlHelper.AddForeignKey(fact, "PRODUCT_ID", "PRODUCT_ID", dim);
            Console.WriteLine("PRODUCT_NAME added a second time as: " + second);
            #endregion

            #region 缓存
            // Keyed by FullName, "Sales.DIM_PRODUCT"; per the container tests, a second add under
            // a taken key keeps the first table.
            BIDatatableInfoContainer.Instance.AddDataTable(dim.FullName, dim);
            BIDatatableInfoContainer.Instance.AddDataTable(fact.FullName, fact);
            // The literal must match Namespace and Name joined by a dot, or the lookup gives null
            // and DbTableName throws.
            Console.WriteLine("Read back from the cache: " + BIDatatableInfoContainer.Instance.GetDataTable("Sales.FACT_SALES").DbTableName);
            #endregion

            #region SQL
            List<IDataTableInfo> tables = new List<IDataTableInfo>() { dim, fact };
            // Tables are created before foreign keys, because each constraint needs its master
            // table to exist.
            GSqlHelper.GetCreateTable(tables).ForEach(Console.WriteLine);
            GSqlHelper.GetCreateFK(tables).ForEach(Console.WriteLine);
            // Foreign keys are dropped before the tables, since a constraint that still refers to
            // DIM_PRODUCT would block dropping it.
            GSqlHelper.GetDropFK(tables).ForEach(Console.WriteLine);
            GSqlHelper.GetDropTable(tables).ForEach(Console.WriteLine);
            #endregion

            #region 别名
            MultilingualField caption = new MultilingualField() { { "zh-CN", "产品" }, { "en-US", "Product" } };
            // GetDefaultAlias gives null when the current culture has no entry, hence the fallback
            // text.
            Console.WriteLine("Alias for the current culture: " + (AliasHelper.GetDefaultAlias(caption) ?? "(none)"));
            // Falls back to the given name when the alias is missing or empty, as AliasHelperTests
            // shows for an empty entry.
            Console.WriteLine("Alias or name: " + AliasHelper.GetDefaultAliasName(caption, "PRODUCT"));
            Console.WriteLine("Alias in zh-CN: " + AliasHelper.GetAliasByLanguage(caption, "zh-CN"));
            #endregion

            #region 维度层级
            DimInfo time = new DimInfo();
            HieInfo hie = new HieInfo();
            string[] names = { "YEAR", "MONTH", "DAY" };
            for (int i = 0; i < names.Length; i++)
            {
                LevelInfo level = new LevelInfo() { Name = names[i] };
                time.LevelInfos.Add(level);
                // Index is the level's place in the hierarchy: YEAR 0, MONTH 1, DAY 2, so MaxLevel
                // (highest index) is DAY and MinLevel is YEAR.
                hie.LevelRefs.Add(new LevelRefInfo() { Index = i, LevelInfo = level });
            }
            time.HieInfos.Add(hie);
            Console.WriteLine("MaxLevel: " + time.MaxLevel().Name + ", MinLevel: " + time.MinLevel().Name);
            #endregion

            #region 合并表格
            DataTable first = new DataTable();
            first.Columns.Add("ID", typeof(int));
            first.Columns.Add("QTY", typeof(int));
            first.Rows.Add(1, 10);
            first.Rows.Add(2, 20);
            DataTable later = new DataTable();
            later.Columns.Add("ID", typeof(int));
            later.Columns.Add("QTY", typeof(int));
            later.Columns.Add("PRICE", typeof(decimal));
            later.Rows.Add(2, 25, 9.5m);
            later.Rows.Add(3, 30, 7m);
            Console.WriteLine("Merged rows (ID, QTY, PRICE):");
            // Per TableHelperTests, rows with equal ID merge, with the later table's values
            // winning, and PRICE is added. This prints "1, 10, " (PRICE empty), "2, 25, 9.5" and
            // "3, 30, 7".
            foreach (DataRow row in TableHelper.CombineDataTable(new List<DataTable>() { first, later }, 1).Rows)
            {
                Console.WriteLine(string.Join(", ", row.ItemArray));
            }
            #endregion

            #region 类型转换
            // Per TypeConvertTests, Date maps to DbType.Decimal, not to a date type.
            Console.WriteLine("Date -> " + TypeConvert.BasicDataTypeToDbTypeChange(BasicDataType.Date)
                + ", String -> " + TypeConvert.BasicDataTypeToDbTypeChange(BasicDataType.String));
            #endregion
        }
    }
}
