namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 主机本体相关信息
    /// </summary>
    public class HostBaseInfo
    {
        /// <summary>
        /// 构造默认实例
        /// </summary>
        public HostBaseInfo()
        {
        }

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo
        {
            // These setters are internal, so values are filled only inside this assembly and other
            // code only reads them.
            get;
            internal set;
        }

        /// <summary>
        /// 主机名称
        /// </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// 版本信息
        /// </summary>
        public string Versions
        {
            get;
            internal set;
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        internal void Clear()
        {
            // Resets all three fields to empty strings. A new instance still holds null until
            // something sets them.
            this.SerialNo = string.Empty;
            this.Name = string.Empty;
            this.Versions = string.Empty;
        }
    }
}
