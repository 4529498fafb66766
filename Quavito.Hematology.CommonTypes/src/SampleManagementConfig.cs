/*
 * Stores sample-management settings: the automatic transmission mode and the number of days of
 * unfinished samples shown in the sample list. The base class receives the template name and the
 * file name LisConfig.xml. ToStoreObject writes both values as text under the fieldmap keys, and
 * ToConfigObject parses them back from the same keys, returning false when either value cannot be
 * parsed.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    //需要保存用户下次登录的系统设置参数
    //自动传输配置
    public class SampleManagementConfig : BaseConfigDataWithFile, IEquatable<SampleManagementConfig>
    {
        //默认的自动传输配置(关闭自动传输)
        public static readonly AutoCommType DefaultCommAfterAudit = AutoCommType.AutoCommClosed;

        //用户登录时的配置文件名
        public const string ConfigTemplateName = "SampleManagementConfig";

        // fields
        private AutoCommType sampleAutoCommType;

        //在样本列表中展示基础信息时, 能够查询到的未完成上机信息的样本时间范围(单位: 天)
        private int searchSampleRange = 2;

        //可配置样本信息, fieldmap order must match the order of the fields in class by order
        static string[] fieldmap = new string[] {"SampleAutoCommType", "SearchSampleRange"};

        /// <summary>
        /// The base class receives both the template name and the file that holds this
        /// configuration.
        /// </summary>
        public SampleManagementConfig() : base(ConfigTemplateName, "LisConfig.xml")
        {
        }

        /// <summary>
        /// 自动传输配置
        /// </summary>
        /// <remarks>
        /// 默认是AutoCommClosed(关闭自动传输)
        /// </remarks>
        public AutoCommType SampleAutoCommType
        {
            get { return this.sampleAutoCommType; }
            set { this.sampleAutoCommType = value; }
        }

        /// <summary>
        /// 获取/设置在样本列表中展示基础信息时, 能够查询到的未完成上机信息的样本时间范围(单位: 天)
        /// </summary>
        public int SearchSampleRange
        {
            get { return this.searchSampleRange; }
            set { this.searchSampleRange = value; }
        }

        public static bool operator ==(SampleManagementConfig obj1, SampleManagementConfig obj2)
        {
            return ObjectHelper.Equals<SampleManagementConfig>(obj1, obj2);
        }
        public static bool operator !=(SampleManagementConfig obj1, SampleManagementConfig obj2)
        {
            return !ObjectHelper.Equals<SampleManagementConfig>(obj1, obj2);
        }

        /// <summary>
        /// 从配置文件中获取数据，在子类中实现这个函数
        /// </summary>
        /// <param name="storeObject">参数字典</param>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Enum.TryParse accepts the member name written by ToStoreObject or a numeric string,
            // case-sensitively; on failure the method returns before changing any field.
            AutoCommType autoCommType = AutoCommType.AutoCommClosed;
            if (!Enum.TryParse(storeObject[fieldmap[0]].ValueNode, out autoCommType))
            {
                return false;
            }
            // The mode is stored before the range is parsed, so a bad range still leaves the new
            // mode in place.
            this.SampleAutoCommType = autoCommType;

            // Parses straight into the field, so a failed parse sets the range to 0 before false
            // is returned. NumberStyles.Any with the invariant culture also accepts surrounding
            // spaces, a sign or thousands separators, such as "1,000" for 1000.
            if (!int.TryParse(storeObject[fieldmap[1]].ValueNode, NumberStyles.Any,CultureInfo.InvariantCulture, out this.searchSampleRange))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 对牵涉到了模板映射的配置，生成ConfigStoreDictionary 
        /// 在子类重写
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();
            // The enum is written by name, which Enum.TryParse reads back; the range uses the
            // invariant culture to match its parse.
            store.Add(fieldmap[0], new ConfigNode(this.SampleAutoCommType.ToString()));
            store.Add(fieldmap[1], new ConfigNode(this.SearchSampleRange.ToString(CultureInfo.InvariantCulture)));
            return store;
        }

        public bool Equals(SampleManagementConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Both the mode and the range must match.
            return this.SampleAutoCommType == other.SampleAutoCommType
                && this.SearchSampleRange == other.SearchSampleRange;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleManagementConfig);
        }
        public override int GetHashCode()
        {
            // Hashes the two values joined as text; for example, AutoCommClosed with range 2
            // hashes the string "AutoCommClosed2".
            return (this.SampleAutoCommType.ToString() + this.SearchSampleRange.ToString()).GetHashCode();
        }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                "SampleManagementConfig(SampleAutoCommType={0},SearchSampleRange={1})",
                this.SampleAutoCommType.ToString(), this.SearchSampleRange);
        }
    }
}
