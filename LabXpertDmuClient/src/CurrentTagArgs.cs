using System;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 当前标签参数类
    /// </summary>
    class CurrentTagArgs:EventArgs
    {
        /// <summary>
        /// 文件标签
        /// </summary>
        public TagItemType TagItem { get; private set; }
        

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="item">文件标签</param>
        public CurrentTagArgs(TagItemType item)
        {
            // TagItem is set only here. Its private setter keeps it fixed after construction.
            this.TagItem = item;
        }
    }
}
