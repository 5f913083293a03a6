/*
 * Builds table metadata in memory and turns it into DDL text through GSqlBuilder. The Add* methods
 * fill an IDataTableInfo created by CreateTable with columns, system columns, key columns and
 * foreign keys, renaming clashing column and key names with numeric suffixes. The Get* methods
 * then hand each table to a new GSqlBuilder to get create, foreign-key and drop statements.
 * Foreign-key statements are produced apart from table statements, and each list overload leaves
 * out the empty strings its single-table overload returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTP.Runtime.Metadata.Model.Table;
using GTP.Runtime.Metadata.Model;
using GTP.Runtime.Metadata.CodeGen.Table;

namespace GTP.BI.Common
{
    public class GSqlHelper
    {
        #region 建表语句
        /// <summary>
        /// Produces one statement per table in input order, skipping tables whose builder output is
        /// null or empty.
        /// </summary>
        public static List<string> GetCreateTable(List<IDataTableInfo> dataTables)
        {
            List<string> strs = new List<string>();
            foreach (IDataTableInfo item in dataTables)
            {
                string str = GetCreateTable(item);
                if (!string.IsNullOrEmpty(str))
                {
                    strs.Add(str);
                }
            }
            return strs;
        }

        /// <summary>
        /// 创建当前数据表
        /// </summary>
        public static string GetCreateTable(IDataTableInfo dataTable)
        {
            IGSqlBuiler gsqlBuider = new GSqlBuilder(dataTable);

            string str = "";
            // Tables with at least one primary-key column go through CreatePK; a missing or empty
            // key falls back to CreateColumn.
            if (dataTable.PrimaryKey != null && dataTable.PrimaryKey.Columns != null && dataTable.PrimaryKey.Columns.Count > 0)
            {
                str = gsqlBuider.CreatePK();
            }
            else
            {
                str = gsqlBuider.CreateColumn();
            }

            return str;
        }

        #endregion

        #region 建主外键语句

        public static List<string> GetCreateFK(List<IDataTableInfo> dataTables)
        {
            List<string> strs = new List<string>();
            foreach (IDataTableInfo item in dataTables)
            {
                string str = GetCreateFK(item);
                if (!string.IsNullOrEmpty(str))
                {
                    strs.Add(str);
                }
            }
            return strs;
        }

        public static string GetCreateFK(IDataTableInfo dataTable)
        {
            IGSqlBuiler gsqlBuider = new GSqlBuilder(dataTable);

            // Only tables with foreign keys reach the builder. Others give an empty string, which
            // the list overload then leaves out.
            if (dataTable.ForeignKeys != null && dataTable.ForeignKeys.Count > 0)
            {
                return gsqlBuider.CreateFK();
            }

            return "";
        }
        #endregion


        #region 删表语句
        public static List<string> GetDropTable(List<IDataTableInfo> dataTables)
        {
            List<string> strs = new List<string>();
            foreach (IDataTableInfo item in dataTables)
            {
                string str = GetDropTable(item);
                if (!string.IsNullOrEmpty(str))
                {
                    strs.Add(str);
                }
            }
            return strs;
        }

        public static string GetDropTable(IDataTableInfo dataTable)
        {
            IGSqlBuiler gsqlBuider = new GSqlBuilder(dataTable);

            // Unlike the other single-table methods, nothing is checked here: every table is
            // passed to DropTable.
            return gsqlBuider.DropTable();
        }

        #endregion

        #region 删主外键语句

        public static List<string> GetDropFK(List<IDataTableInfo> dataTables)
        {
            List<string> strs = new List<string>();
            foreach (IDataTableInfo item in dataTables)
            {
                string str = GetDropFK(item);
                if (!string.IsNullOrEmpty(str))
                {
                    strs.Add(str);
                }
            }
            return strs;
        }

        public static string GetDropFK(IDataTableInfo dataTable)
        {
            IGSqlBuiler gsqlBuider = new GSqlBuilder(dataTable);
            string str = "";
            // Mirrors GetCreateFK: a table without foreign keys gives an empty string.
            if (dataTable.ForeignKeys != null && dataTable.ForeignKeys.Count > 0)
            {
                 str = gsqlBuider.DropFK();
            }

            return str;
        }
        #endregion


        #region 表操作
        public static IDataTableInfo CreateTable(string tableNamespace, string tableName)
        {
            // PrimaryKey is set up front so AddPrimaryKey has a key object to add columns to; Name
            // and DbTableName both start as tableName.
            IDataTableInfo dataTable = new DataTableInfo()
            {
                Namespace = tableNamespace,
                Name = tableName,
                DbTableName = tableName,
                PrimaryKey = new PrimaryKeyInfo()
            };
            return dataTable;
        }

        /// <summary>
        /// 默认加入数据寄存表
        /// </summary>
        public static void AddColumn(IDataTableInfo dataTable, string columnField, DbType dbType)
        {
            // A length of 0 keeps the default length for dbType. The possibly renamed column name
            // is not returned from this overload.
            AddColumn(dataTable, columnField, dbType, 0);
        }

        /// <summary>
        /// 默认加入数据寄存表
        /// </summary>
        public static string AddColumn(IDataTableInfo dataTable, string columnField, DbType dbType,bool isnull)
        {
            return AddColumn(dataTable, columnField, dbType, 0,isnull);
        }

        /// <summary>
        /// Adds the given column only if the table has none under its name. Unlike the name-based
        /// overloads, a clash is silently ignored rather than renamed.
        /// </summary>
        public static void AddColumn(IDataTableInfo dataTable, IDataColumnInfo dataColumn)
        {
            if (!dataTable.Columns.Contains(dataColumn.Name))
            {
                dataTable.Columns.Add(dataColumn);
            }
        }

        public static string AddColumn(IDataTableInfo dataTable, string columnField, DbType dbType, int length)
        {
            return AddColumn(dataTable, columnField, dbType, length, false);
        }

        public static string AddColumn(IDataTableInfo dataTable, string columnField, DbType dbType, int length,bool isnull)
        {
            // The requested name is first made unique, so each call adds a new column instead of
            // reusing an existing one. Callers must use the returned name: adding SYS_KEY twice
            // gives SYS_KEY and then SYS_KEY1.
            columnField = GetColumnName(dataTable, columnField,0);
            if (!dataTable.Columns.Contains(columnField))
            {
                IDataColumnInfo dataColumn = new DataColumnInfo()
                {
                    Name = columnField,
                    DbType = dbType,
                    Length = GetDefaultLenght(dbType),
                    IsNullable = isnull
                };
                dataTable.Columns.Add(dataColumn);
                // The column starts with the default length for its type, and a non-zero length
                // then overrides it; Decimal with 38 ends at 38 instead of 15.
                if (length != 0)
                {
                    dataColumn.Length = length;
                }
                return columnField;
            }
            return columnField;
        }

        private static string GetColumnName(IDataTableInfo dataTable, string name,int idx)
        {
            string temp = name;
            // Names are compared ordinally and case-sensitively. Suffixes accumulate rather than
            // count up: with AMT and AMT1 present, AMT becomes AMT1, which also clashes, so the
            // next call appends 2 and gives AMT12.
            if ((from m in dataTable.Columns.ToList()
                 where m.Name == temp
                 select m).ToList().Exists(m => m.Name == temp))
            {
                idx++;
                temp += idx.ToString();
                return GetColumnName(dataTable, temp,idx);
            }
            return name;
        }
        public static void AddLoadTimeColumn(IDataTableInfo dataTable)
        {
            // Added at most once, as a nullable DateTime with no explicit length.
            if (!dataTable.Columns.Contains(BIConst.LOADTIME))
            {
                IDataColumnInfo dataColumn = new DataColumnInfo()
                {
                    Name = BIConst.LOADTIME,
                    DbType = DbType.DateTime,
                    IsNullable = true
                };
                dataTable.Columns.Add(dataColumn);
            }
        }

        public static void AddTimestampColumn(IDataTableInfo dataTable)
        {
            if (!dataTable.Columns.Contains(BIConst.TIMESTAMP))
            {
                IDataColumnInfo dataColumn = new DataColumnInfo()
                {
                    Name = BIConst.TIMESTAMP,
                    DbType = DbType.DateTime,
                    IsNullable = true
                };
                dataTable.Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// Adds the load-time column and then the timestamp column; each is skipped if it is
        /// already present.
        /// </summary>
        public static void AddSystemColumn(IDataTableInfo dataTable)
        {
            AddLoadTimeColumn(dataTable);
            AddTimestampColumn(dataTable);
        }

        public static void AddPrimaryKey(IDataTableInfo dataTable, string keyField)
        {
            // Each call appends one ascending column, so repeated calls build a composite key in
            // call order. Neither the column's existence nor a repeated column is checked.
            ISortedColumnInfo sortedColumnInfo = new SortedColumnInfo()
            {
                ColumnName = keyField,
                IsAsc = true
            };
            dataTable.PrimaryKey.Columns.Add(sortedColumnInfo);
        }

        public static void AddForeignKey(IDataTableInfo dataTable, string columnField, string primaryKey, IDataTableInfo dataTableMaster)
        {
            // A missing foreign-key column copies its DbType and Length from the master's
            // primaryKey column, which the master table must contain.
            if (!dataTable.Columns.Contains(columnField))
            {
                IDataColumnInfo dataColumnMaster = dataTableMaster.Columns.ToList().Find(m => m.Name == primaryKey);
                IDataColumnInfo dataColumn = new DataColumnInfo()
                {
                    Name = columnField,
                    DbType = dataColumnMaster.DbType,
                    Length = dataColumnMaster.Length
                };
                dataTable.Columns.Add(dataColumn);
            }

            // At most one foreign key is kept per master table. If any key already points at the
            // master's FullName, nothing is added, even for a different column.
            if (dataTable.ForeignKeys.ToList().FindAll(m => m.MasterTableName == dataTableMaster.FullName).Count == 0)
            {
                // Named master_detail_FK, so ORG and SALES give ORG_SALES_FK, then made unique
                // among this table's foreign keys by GetFKName.
                string fkName = dataTableMaster.Name + "_" + dataTable.Name + "_FK";

                fkName = GetFKName(dataTable, fkName, 0);
                IForeignKeyInfo fk = new ForeignKeyInfo()
                {
                    Name = fkName,
                };
                IColumnMapInfo colMap = new ColumnMapInfo()
                {
                    RefColumnName = primaryKey,
                    ColumnName = columnField
                };
                fk.MasterTableName = dataTableMaster.FullName;
                fk.Columns.Add(colMap);

                dataTable.ForeignKeys.Add(fk);
            }
        }

        /// <summary>
        /// Uses the same accumulating suffix scheme as GetColumnName, applied to foreign-key names.
        /// </summary>
        private static string GetFKName(IDataTableInfo dataTable, string name, int idx)
        {
            string temp = name;
            if ((from m in dataTable.ForeignKeys.ToList()
                 where m.Name == temp
                 select m).ToList().Exists(m => m.Name == temp))
            {
                idx++;
                temp += idx.ToString();
                return GetFKName(dataTable, temp, idx);
            }
            return name;
        }

        /// <summary>
        /// 默认加入数据寄存表
        /// </summary>
        public static void AddSysKey(IDataTableInfo dataTable, string columnField)
        {
            // Adds a Decimal column of length 38 named SYS_KEY, or a suffixed name if SYS_KEY
            // already exists.
            AddColumn(dataTable, BIConst.SYSTEMKEYBAK, BIConst.SYSTEMKEYBAKTYPE, BIConst.SYSTEMKEYBAKLENGTH);
        }

        /// <summary>
        /// 默认加入数据寄存表
        /// </summary>
        public static void AddSysPerentKey(IDataTableInfo dataTable, string columnField)
        {
            // Same as AddSysKey, for SYS_PERENTKEY.
            AddColumn(dataTable, BIConst.SYSTEMPERENTKEY, BIConst.SYSTEMKEYBAKTYPE, BIConst.SYSTEMKEYBAKLENGTH);
        }

        /// <summary>
        /// 获取数据列
        /// </summary>
        public static IDataColumnInfo GetColumn(IDataTableInfo dataTable, string columnField)
        {
            // Returns null when the table has no column under that name.
            if (dataTable.Columns.Contains(columnField))
            {
                return dataTable.Columns[columnField];
            }
            return null;
        }
        #endregion

        #region static

        public static DbType GetDefaultDbType()
        {
            return DbType.String;
        }

        public static int GetDefaultLenght(DbType dbType)
        {
            // String gives 255, Decimal gives 15, and every other type also gives 255.
            if (dbType == DbType.String)
            {
                return BIConst.DEFAULTSTRINGLENGTH;
            }
            else if (dbType == DbType.Decimal)
            {
                return BIConst.DEFAULTNUMBERLENGTH;
            }

            return BIConst.DEFAULTSTRINGLENGTH;
        }
        #endregion
    }
}
