/*
 * Holds host data used during work: a flag and the list of selectable analysis mode nodes, both of
 * which Clear resets in place.
 */
using System.Collections;
using System.Collections.Generic;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 主机工作中相关信息
    /// </summary>
    public class HostWorkInfo
    {
        private List<AnalyzeModelNode> optsModels;

        /// <summary>
        /// 构造默认实例
        /// </summary>
        public HostWorkInfo()
        {
            this.optsModels = new List<AnalyzeModelNode>();
        }

        /// <summary>
        /// 是否能在查询时自动停止进仓
        /// </summary>
        public bool CanAutoQuery
        {
            get;
            set;
        }

        /// <summary>
        /// 可设置的许面模式
        /// </summary>
        public IList<AnalyzeModelNode> OptsModels
        {
            // Returns the internal list itself, not a copy, so callers' additions and removals
            // change this instance and are undone by Clear.
            get
            {
                return this.optsModels;
            }
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        internal void Clear()
        {
            CanAutoQuery = false;

            this.optsModels.Clear();
        }
    }
}
