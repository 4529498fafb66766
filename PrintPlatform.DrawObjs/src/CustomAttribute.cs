using System.ComponentModel;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 字段显示名称
    /// </summary>
    public class CustomDisplayName : DisplayNameAttribute
    {
        /// <summary>
        /// 标识
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">标识</param>
        public CustomDisplayName(string id)
        {
            // The id is a resource key, not display text. The text is fetched on every read of
            // DisplayName, so it follows the resources current at that moment.
            this.id = id;
        }

        /// <summary>
        /// 显示名称
        /// </summary >
        public override string DisplayName
        {
            get
            {
                return Common.ResourceManager.GetString(id);
            }
        }
    }

    /// <summary>
    /// 字段显示描述
    /// </summary>
    public class CustomDescription : DescriptionAttribute
    {
        /// <summary>
        /// 标识
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">标识</param>
        public CustomDescription(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// 显示描述
        /// </summary>
        public override string Description
        {
            get
            {
                return Common.ResourceManager.GetString(id);
            }
        }
    }

    /// <summary>
    /// 字段类型名称
    /// </summary>
    public class CustomCategory : CategoryAttribute
    {
        /// <summary>
        /// 标识
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">标识</param>
        public CustomCategory(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// 过滤其余语言名称
        /// </summary>
        /// <param name="value">名称</param>
        /// <returns>过滤后名称</returns>
        protected override string GetLocalizedString(string value)
        {
            // With an id the resource text replaces the category name; an empty id falls back to
            // the base lookup of value. CategoryAttribute calls this once and keeps the result.
            if (!string.IsNullOrEmpty(id))
            {
                return Common.ResourceManager.GetString(id);
            }

            return base.GetLocalizedString(value);
        }
    }
}
