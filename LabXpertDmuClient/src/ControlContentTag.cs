/*
 * Stores, for one control, a content object, the filter field type it stands for and a selection
 * flag, so that all three can travel together in the control's Tag. The constructor sets all three
 * at once. Each property then reads or writes its field directly, with no validation and no
 * notification, so callers can flip IsSelected or swap Content later and must refresh any display
 * themselves.
 */
namespace LabXpertDmuClient
{
    /// <summary>
    /// ControlContentTag 类
    /// Control 中 Tag对象容器，这里保存了内容、过滤条件和是否选中状态
    /// </summary>
    internal class ControlContentTag
    {
        // 内容
        private object content;

        // 过滤条件
        private FilterType filterType;

        // 是否选中
        private bool isSelected;

        /// <summary>
        /// 类实例构造函数
        /// </summary>
        /// <param name="srcContent">内容</param>
        /// <param name="srcIsSelected">按钮是否选中</param>
        /// <param name="srcFilterType">过滤字段类型</param>
        public ControlContentTag(object srcContent, bool srcIsSelected, FilterType srcFilterType)
        {
            // No checks are made here, so Content may be null and code that casts Content back
            // must handle that.
            this.isSelected = srcIsSelected;
            this.content = srcContent;
            this.filterType = srcFilterType;
        }

        /// <summary>
        /// 获取或设置内容
        /// </summary>
        public object Content
        {
            get
            {
                return this.content;
            }

            set
            {
                this.content = value;
            }
        }

        /// <summary>
        /// 获取或设置按钮是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                this.isSelected = value;
            }
        }

        /// <summary>
        /// 获取或设置过滤条件
        /// </summary>
        public FilterType FilterCondition
        {
            get
            {
                return this.filterType;
            }

            set
            {
                this.filterType = value;
            }
        }
    }
}
