/*
 * Holds one pending change for a cached table: the table name, the condition sentence, the
 * field-to-parameter dictionary, the update type and the condition parameters. The constructor
 * throws ArgumentNullException for an empty or null table name, a null sentence or a null
 * dictionary; paras and the update type are not checked. There are no setters, but each property
 * hands back the same reference it was given, so later edits to the dictionary or sentence show
 * through.
 */
using System.Collections.Generic;
using System.Data.Common;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 缓存修改信息
    /// </summary>
    public class ModifiedInfo
    {
        // 表名
        private string tableName = string.Empty;

        // 修改条件
        private QuerySentence modifiedStce;

        // 修改字段信息
        private Dictionary<string, DbParameter> modifiedDic;

        // 修改类型
        private UpdateType updateType;

        // 修改参数
        private DbParameter[] dbparas;


        public ModifiedInfo(string srcTableName, QuerySentence srcStce, Dictionary<string, DbParameter> srcModifiedDic,
                            UpdateType srcType, DbParameter[] paras)
        {
            if (string.IsNullOrEmpty(srcTableName))
            {
                throw new System.ArgumentNullException("srcTableName");
            }
            if (srcStce == null)
            {
                throw new System.ArgumentNullException("srcStce");
            }
            if (srcModifiedDic == null)
            {
                throw new System.ArgumentNullException("srcModifiedDic");
            }

            this.tableName = srcTableName;
            this.modifiedStce = srcStce;
            this.modifiedDic = srcModifiedDic;
            this.updateType = srcType;
            // paras is stored as given, so Dbparas may be null.
            this.dbparas = paras;
        }

        /// <summary>
        /// 数据表名
        /// </summary>
        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// 修改条件，比如ID = 999
        /// </summary>
        public QuerySentence ModifiedStce
        {
            get { return modifiedStce; }
        }

        /// <summary>
        /// 修改信息字典
        /// </summary>
        public Dictionary<string, DbParameter> ModifiedDic
        {
            get { return modifiedDic; }
        }

        /// <summary>
        /// 修改类型
        /// </summary>
        public UpdateType UpdateType
        {
            get { return updateType; }
        }

        /// <summary>
        /// 修改参数
        /// </summary>
        public DbParameter[] Dbparas
        {
            get { return dbparas; }
        }
    }
}
