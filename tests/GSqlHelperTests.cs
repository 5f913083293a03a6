/*
 * Checks how GSqlHelper builds table definitions and the SQL text made from them. Tables() builds
 * a dimension with a primary key and a fact table whose foreign key adds DIM_ID. The single-table
 * SQL calls are checked against the constants; the list calls are checked to give one statement
 * per table, in list order. The definition tests pin defaults, renaming of taken column names,
 * system columns and foreign key naming.
 */
using System.Collections.Generic;
using System.Linq;
using GTP.Runtime.Metadata.Model;
using GTP.Runtime.Metadata.Model.Table;
using Xunit;

namespace GTP.BI.Common.Tests
{
    public class GSqlHelperTests
    {
        /// <summary>
        /// NAME was given length 50; the primary key constraint follows the columns and is named
        /// PK_ plus DbTableName.
        /// </summary>
        private const string CreateDim = "CREATE TABLE DIM (ID INT NOT NULL, NAME VARCHAR(50) NOT NULL, CONSTRAINT PK_DIM PRIMARY KEY (ID));";
        /// <summary>
        /// DECIMAL(15) is the default Decimal length; DIM_ID was added by AddForeignKey, and there
        /// is no constraint because the fact has no primary key.
        /// </summary>
        private const string CreateFact = "CREATE TABLE FACT (AMOUNT DECIMAL(15) NOT NULL, DIM_ID INT NOT NULL);";
        /// <summary>
        /// REFERENCES uses DIM, not BI.DIM: the master's FullName is cut after its last dot.
        /// </summary>
        private const string CreateFK = "ALTER TABLE FACT ADD CONSTRAINT DIM_FACT_FK FOREIGN KEY (DIM_ID) REFERENCES DIM (ID);";
        private const string DropFK = "ALTER TABLE FACT DROP CONSTRAINT DIM_FACT_FK;";

        /// <summary>
        /// A dimension with a primary key, and a fact table without one whose foreign key refers
        /// to the dimension.
        /// </summary>
        private static List<IDataTableInfo> Tables()
        {
            IDataTableInfo dim = GSqlHelper.CreateTable("BI", "DIM");
            GSqlHelper.AddColumn(dim, "ID", DbType.Int);
            GSqlHelper.AddColumn(dim, "NAME", DbType.String, 50);
            GSqlHelper.AddPrimaryKey(dim, "ID");
            IDataTableInfo fact = GSqlHelper.CreateTable("BI", "FACT");
            GSqlHelper.AddColumn(fact, "AMOUNT", DbType.Decimal);
            GSqlHelper.AddForeignKey(fact, "DIM_ID", "ID", dim);
            return new List<IDataTableInfo>() { dim, fact };
        }

        [Fact]
        public void TableDefinition_HasTheColumnsAndKeysGiven()
        {
            IDataTableInfo dim = GSqlHelper.CreateTable("BI", "DIM");
            GSqlHelper.AddColumn(dim, "ID", DbType.Int);
            // true makes NAME nullable; its length defaults to 255, as the expected list shows.
            GSqlHelper.AddColumn(dim, "NAME", DbType.String, true);
            GSqlHelper.AddColumn(dim, "RATE", DbType.Decimal, 10);
            GSqlHelper.AddColumn(dim, new DataColumnInfo() { Name = "CODE", DbType = DbType.String, Length = 8 });
            // A second CODE passed as an object is dropped, not renamed, so the String 8 column
            // stays.
            GSqlHelper.AddColumn(dim, new DataColumnInfo() { Name = "CODE", DbType = DbType.Int });
            // The argument is not used as a column name; SYS_KEY and SYS_PERENTKEY are added, both
            // Decimal 38.
            GSqlHelper.AddSysKey(dim, "ignored");
            GSqlHelper.AddSysPerentKey(dim, "ignored");
            GSqlHelper.AddSystemColumn(dim);
            GSqlHelper.AddPrimaryKey(dim, "ID");
            IDataTableInfo fact = GSqlHelper.CreateTable("BI", "FACT");
            GSqlHelper.AddForeignKey(fact, "DIM_ID", "ID", dim);

            Assert.Equal("BI.DIM", dim.FullName);
            // Columns come back in the order added, system columns last.
            Assert.Equal(new[] { "ID Int 255 False", "NAME String 255 True", "RATE Decimal 10 False", "CODE String 8 False",
                "SYS_KEY Decimal 38 False", "SYS_PERENTKEY Decimal 38 False", "SYS_LOAD_TIME DateTime 0 True", "SYS_TIMESTAMP DateTime 0 True" },
                dim.Columns.Select(m => m.Name + " " + m.DbType + " " + m.Length + " " + m.IsNullable));
            Assert.Equal("ID", dim.PrimaryKey.Columns.Single().ColumnName);
            Assert.Equal(10, GSqlHelper.GetColumn(dim, "RATE").Length);
            Assert.Null(GSqlHelper.GetColumn(dim, "ABSENT"));
            Assert.Equal(DbType.String, GSqlHelper.GetDefaultDbType());
            Assert.Equal(15, GSqlHelper.GetDefaultLenght(DbType.Decimal));

            // The detail column is Int 255, like the master's ID.
            Assert.Equal("Int 255", GSqlHelper.GetColumn(fact, "DIM_ID").DbType + " " + GSqlHelper.GetColumn(fact, "DIM_ID").Length);
            IForeignKeyInfo fk = fact.ForeignKeys.Single();
            // The key name is master, detail and "_FK" joined, and MasterTableName is the master's
            // FullName.
            Assert.Equal("DIM_FACT_FK BI.DIM DIM_ID ID", fk.Name + " " + fk.MasterTableName + " " + fk.Columns.Single().ColumnName + " " + fk.Columns.Single().RefColumnName);
        }

        [Fact]
        public void TableDefinition_TakenNamesGetDigits_AndASecondKeyToAMasterAddsNothing()
        {
            IDataTableInfo table = GSqlHelper.CreateTable("BI", "DIM");
            // Each taken name gets a digit: A is taken, so the second call gives A1; A and A1 are
            // taken, so the third gives A12.
            Assert.Equal("A", GSqlHelper.AddColumn(table, "A", DbType.String, 0));
            Assert.Equal("A1", GSqlHelper.AddColumn(table, "A", DbType.String, 0));
            Assert.Equal("A12", GSqlHelper.AddColumn(table, "A", DbType.String, 0));

            List<IDataTableInfo> tables = Tables();
            // A second key from FACT to DIM, even on another column, leaves a single foreign key.
            GSqlHelper.AddForeignKey(tables[1], "DIM_ID2", "ID", tables[0]);
            Assert.Single(tables[1].ForeignKeys);
        }

        [Fact]
        public void CreateStatements_AreBuiltFromTheTables()
        {
            List<IDataTableInfo> tables = Tables();

            Assert.Equal(CreateDim, GSqlHelper.GetCreateTable(tables[0]));
            Assert.Equal(new[] { CreateDim, CreateFact }, GSqlHelper.GetCreateTable(tables));
            Assert.Equal(CreateFK, GSqlHelper.GetCreateFK(tables[1]));
            // DIM has no foreign key, so the list holds one statement, not an empty string for
            // DIM.
            Assert.Equal(new[] { CreateFK }, GSqlHelper.GetCreateFK(tables));
        }

        [Fact]
        public void CreateStatements_NoPrimaryKeyGivesNoConstraint_AndNoForeignKeyGivesEmpty()
        {
            List<IDataTableInfo> tables = Tables();

            Assert.Equal(CreateFact, GSqlHelper.GetCreateTable(tables[1]));
            // A table with no foreign keys gives an empty string, not null.
            Assert.Equal("", GSqlHelper.GetCreateFK(tables[0]));
            Assert.Equal("", GSqlHelper.GetDropFK(tables[0]));
        }

        [Fact]
        public void DropStatements_AreBuiltFromTheTables()
        {
            List<IDataTableInfo> tables = Tables();

            Assert.Equal(DropFK, GSqlHelper.GetDropFK(tables[1]));
            Assert.Equal(new[] { DropFK }, GSqlHelper.GetDropFK(tables));
            Assert.Equal("DROP TABLE DIM;", GSqlHelper.GetDropTable(tables[0]));
            // Tables are dropped in list order, DIM first, which relies on the foreign keys having
            // been dropped already.
            Assert.Equal(new[] { "DROP TABLE DIM;", "DROP TABLE FACT;" }, GSqlHelper.GetDropTable(tables));
        }
    }
}
