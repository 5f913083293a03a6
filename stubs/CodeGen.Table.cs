// Stand-in for the runtime's SQL builder (GTP.Runtime.Metadata.CodeGen.Table), which the
// library's callers normally supply. It builds PostgreSQL text from the table it is given.
using System.Collections.Generic;
using System.Linq;
using GTP.Runtime.Metadata.Model;
using GTP.Runtime.Metadata.Model.Table;

namespace GTP.Runtime.Metadata.CodeGen.Table
{
    public interface IGSqlBuiler
    {
        string CreateColumn();
        string CreatePK();
        string CreateFK();
        string DropFK();
        string DropTable();
    }

    public class GSqlBuilder : IGSqlBuiler
    {
        private readonly IDataTableInfo _Table;

        public GSqlBuilder(IDataTableInfo dataTable)
        {
            this._Table = dataTable;
        }

        /// <summary>
        /// CREATE TABLE with the table's columns.
        /// </summary>
        public string CreateColumn()
        {
            return CreateTable(Columns());
        }

        /// <summary>
        /// CREATE TABLE with the table's columns and its primary key.
        /// </summary>
        public string CreatePK()
        {
            List<string> parts = Columns();
            parts.Add("CONSTRAINT PK_" + _Table.DbTableName + " PRIMARY KEY ("
                + string.Join(", ", _Table.PrimaryKey.Columns.Select(m => m.ColumnName)) + ")");
            return CreateTable(parts);
        }

        /// <summary>
        /// One ALTER TABLE ... ADD CONSTRAINT line for each foreign key.
        /// </summary>
        public string CreateFK()
        {
            return string.Join("\n", _Table.ForeignKeys.Select(fk =>
                "ALTER TABLE " + _Table.DbTableName + " ADD CONSTRAINT " + fk.Name
                + " FOREIGN KEY (" + string.Join(", ", fk.Columns.Select(m => m.ColumnName))
                + ") REFERENCES " + fk.MasterTableName.Substring(fk.MasterTableName.LastIndexOf('.') + 1)
                + " (" + string.Join(", ", fk.Columns.Select(m => m.RefColumnName)) + ");"));
        }

        /// <summary>
        /// One ALTER TABLE ... DROP CONSTRAINT line for each foreign key.
        /// </summary>
        public string DropFK()
        {
            return string.Join("\n", _Table.ForeignKeys.Select(fk =>
                "ALTER TABLE " + _Table.DbTableName + " DROP CONSTRAINT " + fk.Name + ";"));
        }

        public string DropTable()
        {
            return "DROP TABLE " + _Table.DbTableName + ";";
        }

        private List<string> Columns()
        {
            return _Table.Columns.Select(m => m.Name + " " + SqlType(m) + (m.IsNullable ? "" : " NOT NULL")).ToList();
        }

        private string CreateTable(List<string> parts)
        {
            return "CREATE TABLE " + _Table.DbTableName + " (" + string.Join(", ", parts) + ");";
        }

        private static string SqlType(IDataColumnInfo column)
        {
            switch (column.DbType)
            {
                case DbType.String:
                    return "VARCHAR(" + column.Length + ")";
                case DbType.Int:
                    return "INT";
                case DbType.Decimal:
                    return "DECIMAL(" + column.Length + ")";
                default:
                    return "TIMESTAMP";
            }
        }
    }
}
