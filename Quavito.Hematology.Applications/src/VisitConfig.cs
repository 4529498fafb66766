/*
 * Holds one integer range rule, historyRange, stored under "HistoryRange" in RuleConfig.xml under
 * template name VisitConfig. ToStoreObject writes it as culture-neutral text and ToConfigObject
 * parses it back; equality and hashing use that one value.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 查阅历史的时间范围规则
    /// </summary>
    public class VisitConfig : BaseConfigDataWithFile, IEquatable<VisitConfig>
    {
        /// <summary>
        /// Value historyRange takes unless a constructor argument or a loaded store replaces it.
        /// </summary>
        public const int DefaultRange = 90;

        /// <summary>
        ///  配置文件模板名，必须与xml文件里的属性"TemplateName"一致
        /// </summary>
        public const string ConfigTemplateName = "VisitConfig";

        private int historyRange = DefaultRange;

        public VisitConfig()
            : base(ConfigTemplateName, "RuleConfig.xml")
        {
        }

        /// <summary>
        /// The range is taken as given with no bounds check, so zero or negative values are kept.
        /// </summary>
        public VisitConfig(int srcHistoryRange)
            : base(ConfigTemplateName, "RuleConfig.xml")
        {
            historyRange = srcHistoryRange;
        }

        public int HistoryRange
        {
            get
            {
                return this.historyRange;
            }

            set
            {
                this.historyRange = value;
            }
        }

        public static bool operator ==(VisitConfig obj1, VisitConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(VisitConfig obj1, VisitConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // int.TryParse writes straight into the field, so text that is not an integer, such as
            // "abc", returns false and leaves historyRange at 0, not the previous or default
            // value.
            if (!int.TryParse(storeObject[fieldmap[0]].ValueNode, out this.historyRange))
            {
                return false;
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary customValue = new ConfigStoreDictionary();
            // NeutralCulture keeps the written digits independent of the user's culture, matching
            // the format ToString uses.
            customValue.Add(fieldmap[0], new ConfigNode(this.historyRange.ToString(NeutralCulture)));
            return customValue;
        }

        public bool Equals(VisitConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return this.historyRange == other.historyRange;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as VisitConfig);
        }

        public override int GetHashCode()
        {
            // Hash and Equals both depend only on historyRange, so they stay consistent.
            return this.historyRange.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(NeutralCulture, "VisitConfig(historyRange={0})", this.historyRange);
        }

        private static readonly string[] fieldmap = new[] { "HistoryRange" };
    }
}
