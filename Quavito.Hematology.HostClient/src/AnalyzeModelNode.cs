namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 分析模式设置节点
    /// </summary>
    public class AnalyzeModelNode
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string ModelName
        {
            // All three values are set only inside this assembly. A new node has a null name and
            // both flags false.
            get;
            internal set;
        }

        /// <summary>
        /// 是否原血模式
        /// </summary>
        public bool IsEnlarged
        {
            get;
            internal set;
        }

        /// <summary>
        /// 是否默认模式
        /// </summary>
        public bool IsDefault
        {
            get;
            internal set;
        }
    }
}
