// Stand-in for the runtime's table metadata model (GTP.Runtime.Metadata.Model.Table), which the
// library's callers normally supply: only the members that src/ uses, and what a caller needs to
// fill them.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GTP.Runtime.Metadata.Model.Table
{
    public interface IDataTableInfo
    {
        string Namespace { get; }
        string Name { get; }
        string DbTableName { get; }
        string FullName { get; }
        PrimaryKeyInfo PrimaryKey { get; }
        DataColumnInfoCollection Columns { get; }
        List<IForeignKeyInfo> ForeignKeys { get; }
    }

    /// <summary>
    /// A table definition; PrimaryKey stays null until it is set.
    /// </summary>
    public class DataTableInfo : IDataTableInfo
    {
        public string Namespace { get; set; }
        public string Name { get; set; }
        public string DbTableName { get; set; }

        /// <summary>
        /// Namespace and Name joined by a dot.
        /// </summary>
        public string FullName
        {
            get
            {
                return Namespace + "." + Name;
            }
        }

        public PrimaryKeyInfo PrimaryKey { get; set; }
        public DataColumnInfoCollection Columns { get; } = new DataColumnInfoCollection();
        public List<IForeignKeyInfo> ForeignKeys { get; } = new List<IForeignKeyInfo>();
    }

    public interface IDataColumnInfo
    {
        string Name { get; set; }
        DbType DbType { get; set; }
        int Length { get; set; }
        bool IsNullable { get; set; }
    }

    public class DataColumnInfo : IDataColumnInfo
    {
        public string Name { get; set; }
        public DbType DbType { get; set; }
        public int Length { get; set; }
        public bool IsNullable { get; set; }
    }

    /// <summary>
    /// The columns of a table, kept in order and keyed by column name.
    /// </summary>
    public class DataColumnInfoCollection : KeyedCollection<string, IDataColumnInfo>
    {
        protected override string GetKeyForItem(IDataColumnInfo item)
        {
            return item.Name;
        }
    }

    public class PrimaryKeyInfo
    {
        public List<ISortedColumnInfo> Columns { get; } = new List<ISortedColumnInfo>();
    }

    public interface ISortedColumnInfo
    {
        string ColumnName { get; set; }
        bool IsAsc { get; set; }
    }

    public class SortedColumnInfo : ISortedColumnInfo
    {
        public string ColumnName { get; set; }
        public bool IsAsc { get; set; }
    }

    public interface IForeignKeyInfo
    {
        string Name { get; set; }

        /// <summary>
        /// The FullName of the master table.
        /// </summary>
        string MasterTableName { get; set; }
        List<IColumnMapInfo> Columns { get; }
    }

    public class ForeignKeyInfo : IForeignKeyInfo
    {
        public string Name { get; set; }
        public string MasterTableName { get; set; }
        public List<IColumnMapInfo> Columns { get; } = new List<IColumnMapInfo>();
    }

    /// <summary>
    /// A detail column and the master column it refers to.
    /// </summary>
    public interface IColumnMapInfo
    {
        string ColumnName { get; set; }
        string RefColumnName { get; set; }
    }

    public class ColumnMapInfo : IColumnMapInfo
    {
        public string ColumnName { get; set; }
        public string RefColumnName { get; set; }
    }
}
