/*
 * Holds one process-wide dictionary from a table's full name to its IDataTableInfo, so metadata
 * loaded once can be looked up by name later. The single instance is created lazily under a lock.
 * Callers register tables with AddDataTable, read them with GetDataTable, and evict them with
 * RemoveDataTable or ClearContainer.
 */
using System.Collections.Generic;
using GTP.Runtime.Metadata.Model.Table;

namespace GTP.BI.Common
{
    // BI元数据对象缓存器
    /// <summary>
    /// BI中数据表缓存，用于缓存BI中数据表定义，可以通过表名称将其获取，当然，
    /// 前提是需要保证DataTable的唯一性（预加载数据表）
    /// </summary>
    public sealed class BIDatatableInfoContainer
    {
        #region 成员
        private static BIDatatableInfoContainer _Instance;

        /// <summary>
        /// Keyed by the full name exactly as passed; the default string comparer makes lookups
        /// case-sensitive.
        /// </summary>
        private Dictionary<string, IDataTableInfo> _Container;
        #endregion

        #region 属性
        /// <summary>
        /// 使用单件模式保证BIDatatableInfoContainer的唯一性
        /// </summary>
        public static BIDatatableInfoContainer Instance
        {
            get
            {
                // Checked again inside the lock so that two threads arriving together still create
                // only one instance.
                if (_Instance == null)
                {
                    lock (lockObj)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new BIDatatableInfoContainer();
                        }
                    }
                }
                return _Instance;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// BIDatatableInfoContainer构造函数
        /// </summary>
        private BIDatatableInfoContainer()
        {
            this._Container = new Dictionary<string, IDataTableInfo>();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 将数据表添加到缓存中
        /// </summary>
        /// <param name="fullName">数据表名称</param>
        /// <param name="table">数据表</param>
        public void AddDataTable(string fullName, IDataTableInfo table)
        {
            // Blank names and null tables are ignored rather than rejected.
            if (string.IsNullOrWhiteSpace(fullName) || table == null)
                return;

            // The first table registered under a name wins. A later table with the same name is
            // dropped instead of replacing it, so Add is never reached for a duplicate key.
            if (this._Container.ContainsKey(fullName))
                return;

            this._Container.Add(fullName, table);
        }

        /// <summary>
        /// 根据表名获取缓存中的对应表的元数据
        /// </summary>
        /// <param name="fullName">待获取的表名</param>
        /// <returns>缓存中表名对应的数据表元数据</returns>
        public IDataTableInfo GetDataTable(string fullName)
        {
            // Returns null both for a blank name and for a name never registered, so callers
            // cannot tell these cases apart.
            if (string.IsNullOrWhiteSpace(fullName))
                return null;

            if (!this._Container.ContainsKey(fullName))
                return null;

            return this._Container[fullName];
        }

        /// <summary>
        /// 从元数据缓存中移除表名对应的元数据对象
        /// </summary>
        /// <param name="fullName">待移除的元数据表名</param>
        public void RemoveDataTable(string fullName)
        {
            if (string.IsNullOrWhiteSpace(fullName))
                return;

            if (!this._Container.ContainsKey(fullName))
                return;

            this._Container.Remove(fullName);
        }

        /// <summary>
        /// 清空元数据缓存
        /// </summary>
        public void ClearContainer()
        {
            this._Container.Clear();
        }

        private static readonly object lockObj = new object();
        #endregion
    }
}
