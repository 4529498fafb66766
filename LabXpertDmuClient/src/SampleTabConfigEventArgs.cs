namespace LabXpertDmuClient
{
    using System;
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// SampleTabPanelChangedArgs 类
    /// SampleTabConfigurationControl中SampleTabPanelChanged事件的参数
    /// </summary>
    public class SampleTabPanelChangedArgs : EventArgs
    {
        /// <summary>
        /// 内容
        /// </summary>
        private object content;

        /// <summary>
        /// Initializes a new instance of the SampleTabPanelChangedArgs class.
        /// </summary>
        /// <param name="srcContent">内容</param>
        public SampleTabPanelChangedArgs(object srcContent)
        {
            // Content is untyped, so handlers must cast it to whatever the raiser passes.
            this.content = srcContent;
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
    }

    /// <summary>
    /// SampleTabConfigurationControl中SampleTabNameValid事件的参数
    /// </summary>
    public class SampleTabNameIsValidArgs : EventArgs
    {
        /// <summary>
        /// 当前样本页签
        /// </summary>
        private SampleTabSpecification currentSampleTabSpecification;

        /// <summary>
        /// 当前样本页签名称是否重复
        /// </summary>
        private bool isCurrentTabNameRepeat;

        /// <summary>
        /// 当前样本页签的名称
        /// </summary>
        private string currentTabName = string.Empty;

        /// <summary>
        ///  Initializes a new instance of the <see cref="SampleTabNameIsValidArgs"/> class.
        /// </summary>
        /// <param name="currentTabName">当前样本页签名称</param>
        /// <param name="currentSampleTabSpecification">当前样本页签</param>
        public SampleTabNameIsValidArgs(string currentTabName, SampleTabSpecification currentSampleTabSpecification)
        {
            // The name and the specification are fixed at construction. The name under test is
            // passed separately from the specification.
            this.currentTabName = currentTabName;
            this.currentSampleTabSpecification = currentSampleTabSpecification;
        }

        /// <summary>
        /// Gets 获得当前样本页签的名称
        /// </summary>
        public string CurrentTabName
        {
            get
            {
                return this.currentTabName;
            }
        }

        /// <summary>
        /// Gets 获得当前样本页签
        /// </summary>
        public SampleTabSpecification CurrentSampleTabSpecification
        {
            get
            {
                return this.currentSampleTabSpecification;
            }
        }

        /// <summary>
        /// Gets or sets 获取或设置当前样本页签名称是否重复
        /// </summary>
        public bool IsCurrentTabNameRepeat
        {
            get
            {
                return this.isCurrentTabNameRepeat;
            }

            set
            {
                // Handlers set this flag to report a duplicate name back to the raiser. It starts
                // false, so if no handler answers, the name counts as not repeated.
                this.isCurrentTabNameRepeat = value;
            }
        }
    }
}
