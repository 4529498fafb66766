/*
 * Event data reporting the new SampleViewType of the query box. The value is fixed at construction
 * and exposed read-only.
 */
using System;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 表示查询框显示类型发生变化的
    /// </summary>
    public class SampleViewTypeChangedEventArgs : EventArgs
    {
        private SampleViewType viewType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SampleViewTypeChangedEventArgs(SampleViewType viewType)
        {
            // The constructor sets the only field, and no setter exists afterwards.
            this.viewType = viewType;
        }

        public SampleViewType SampleViewType
        {
            get { return viewType; }
        }
    }
}
