/*
 * Merges several DataTables into the first one, matching rows on key columns chosen by position.
 * The int overload turns a count into leading positions, and the list overload moves the tables
 * into a new DataSet before the DataSet overload does the merge.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GTP.BI.Common
{
    public class TableHelper
    {
        #region 合并表格
        public static DataTable CombineDataTable(List<DataTable> dts, int pkIndex)
        {
            List<int> pkIndexs = new List<int>();
            // A count of 2 gives key positions 0 and 1. A count of 0 gives no key, so the merge
            // appends every row.
            for (int i = 0; i < pkIndex; i++)
            {
                pkIndexs.Add(i);
            }
            return CombineDataTable(dts, pkIndexs);
        }

        public static DataTable CombineDataTable(List<DataTable> dts, List<int> pkIndex)
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < dts.Count; i++)
            {
                // A DataTable can belong to only one DataSet, so a table already in another
                // DataSet makes Add throw; two tables sharing a TableName throw here as well.
                ds.Tables.Add(dts[i]);
            }
            return CombineDataTable(ds, pkIndex);
        }

        public static DataTable CombineDataTable(DataSet ds, List<int> pkIndex)
        {
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            DataTable target = ds.Tables[0];

            List<DataColumn> columns = new List<DataColumn>();

            foreach (int idx in pkIndex)
            {
                // The first table is changed in place and returned. Positions beyond a table's
                // column count are skipped, which gives that table a shorter key.
                if (target.Columns.Count > idx)
                {
                    columns.Add(target.Columns[idx]);
                }
            }
            target.PrimaryKey = columns.ToArray();
            for (int i = 1; i < ds.Tables.Count; i++)
            {
                DataTable dt = ds.Tables[i];
                columns = new List<DataColumn>();
                foreach (int idx in pkIndex)
                {
                    if (dt.Columns.Count > idx)
                    {
                        columns.Add(dt.Columns[idx]);
                    }
                }
                dt.PrimaryKey = columns.ToArray();
                // With preserveChanges false, incoming rows whose key matches a target row
                // overwrite its values, other rows are appended, and columns the target lacks are
                // added.
                target.Merge(dt, false, MissingSchemaAction.Add);
            }
            return target;
        }
        #endregion
    }
}
