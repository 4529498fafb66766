/*
 * Defines the text encodings offered for CellaVision communication and the configuration that
 * picks one. CellaVisionConfigEncodingEntry keeps a fixed table of four entries. Each entry links
 * a config name, a UI resource key and a .NET code page name.
 * CellaVisionCommunicationSpecification holds the chosen config name and compares by it.
 * CellaVisionCommunicationConfig wraps one specification and saves and loads its name under the
 * Encoding store key. GetCodePage maps that name back through the table to a code page, falling
 * back to the platform default when nothing matches.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// CellaVision 通信特殊配置的编码方式项
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class CellaVisionConfigEncodingEntry
    {
        /// <summary>
        /// A fixed table shared by all callers, and Entries hands out this same array. Only the
        /// WesternEuropean entry is flagged as default.
        /// </summary>
        private static CellaVisionConfigEncodingEntry[] entries =
            new CellaVisionConfigEncodingEntry[]
                {
                    new CellaVisionConfigEncodingEntry("WesternEuropean",
                                                       "IDS_CV_CODEPAGE_LATIN1",
                                                       "iso-8859-1",
                                                       true),
                    new CellaVisionConfigEncodingEntry("ChineseSimplied",
                                                       "IDS_CV_CODEPAGE_SIMPLIFIED_CHINESE",
                                                       "gb2312",
                                                       false),
                    new CellaVisionConfigEncodingEntry("Russian",
                                                       "IDS_CV_CODEPAGE_RUSSIAN1251",
                                                       "windows-1251",
                                                       false),
                    new CellaVisionConfigEncodingEntry("Thai",
                                                       "IDS_CV_CODEPAGE_THAI874",
                                                       "windows-874",
                                                       false),
                };
        /// <summary>
        /// Same text as the first table entry's name; DefaultConfigName exposes it publicly.
        /// </summary>
        private const string ConfigNameWesternEuropean = "WesternEuropean";

        /// <summary>
        /// 实例化一个新的 <see cref="CellaVisionConfigEncodingEntry"/> 对象
        /// </summary>
        /// <param name="srcName">CellaVision 通信特殊配置的编码方式</param>
        /// <param name="srcIds">资源文件关键字</param>
        /// <param name="srcCodePage">编码名称（如 GBK）</param>
        /// <param name="srcIsDefault">是否缺省编方式</param>
        public CellaVisionConfigEncodingEntry(string srcName, string srcIds, string srcCodePage, bool srcIsDefault)
        {
            // Stores the four values as given, without checks.
            this.name = srcName;
            this.ids = srcIds;
            this.codePage = srcCodePage;
            this.isDefault = srcIsDefault;
        }

        /// <summary>
        /// CellaVision 通信特殊配置的所有编码方式
        /// </summary>
        public static CellaVisionConfigEncodingEntry[] Entries
        {
            get { return entries; }
        }

        /// <summary>
        /// 表示缺省的编码方式名称 <c>WesternEuropean</c>
        /// </summary>
        public const string DefaultConfigName = ConfigNameWesternEuropean;

        /// <summary>
        /// GetCodePage does not read this flag. Its fallback is
        /// CellaVisionEncodings.DefaultEncoding instead.
        /// </summary>
        private bool isDefault;
        /// <summary>
        /// CellaVision 通信特殊配置的编码方式名称
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// A resource key used for the entry's display text, kept apart from Name, which is the
        /// lookup key.
        /// </summary>
        private string ids = string.Empty;
        /// <summary>
        /// CellaVision 通信特殊配置编码方式 WinForm 界面的资源文件键值
        /// </summary>
        [DataMember]
        public string Ids
        {
            get { return ids; }
            set { ids = value; }
        }

        /// <summary>
        /// Both fields start empty, so ToString and lookups see an empty string rather than null
        /// unless a setter assigns null.
        /// </summary>
        private string name = string.Empty;
        private string codePage = string.Empty;
        /// <summary>
        /// CellaVision 通信特殊配置的编码种类（如 GBK）
        /// </summary>
        [DataMember]
        public string CodePage
        {
            get { return codePage; }
            set { codePage = value; }
        }

        /// <summary>
        /// 缺省的编码方式
        /// </summary>
        [DataMember]
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        /// <summary>
        /// 从当前类的所有默认实例中获取与给定名称匹配的实例，如果不匹配返回 null
        /// </summary>
        /// <param name="name">要匹配的名称</param>
        /// <returns>匹配的实例或 <c>null</c></returns>
        public static CellaVisionConfigEncodingEntry GetEncoding(string name)
        {
            // Matches Name exactly and case-sensitively. "Thai" returns the windows-874 entry,
            // while "thai", null or an unknown name returns null.
            return entries.FirstOrDefault(e => e.name == name);
        }

        /// <summary>
        /// 返回 <see cref="CellaVisionConfigEncodingEntry" /> 的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Returns the config name, such as "Russian", not the resource key or the code page.
            return this.name;
        }
    }

    /// <summary>
    /// CellaVision 通信配置特殊业务
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class CellaVisionCommunicationSpecification : IEquatable<CellaVisionCommunicationSpecification>
    {
        /// <summary>
        /// Holds a table entry name such as "WesternEuropean", not a code page. GetCodePage matches
        /// it against the entry names.
        /// </summary>
        private string encodingAppConfigName = string.Empty;
        /// <summary>
        /// CellaVision 通信特殊配置的编码方式（如 GBK）
        /// </summary>
        [DataMember]
        public string EncodingAppConfigName
        {
            get { return encodingAppConfigName; }
            set { encodingAppConfigName = value; }
        }

        /// <summary>
        /// 比较两个 <see cref="CellaVisionCommunicationSpecification"/> 对象相等
        /// </summary>
        public static bool operator ==(CellaVisionCommunicationSpecification obj1, CellaVisionCommunicationSpecification obj2)
        {
            // Using == here would call this operator again, so the comparison goes through
            // ObjectHelper.Equals instead.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较两个 <see cref="CellaVisionCommunicationSpecification"/> 对象不相等
        /// </summary>
        public static bool operator !=(CellaVisionCommunicationSpecification obj1, CellaVisionCommunicationSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较当前 <see cref="CellaVisionCommunicationSpecification"/> 实例与另一个实例相等
        /// </summary>
        /// <param name="other">另一个实例</param>
        /// <returns></returns>
        public bool Equals(CellaVisionCommunicationSpecification other)
        {
            // Equal only when the config names match exactly. Two specifications with null names
            // are equal, and a null other never is.
            return (!object.ReferenceEquals(other, null))
                && this.encodingAppConfigName == other.encodingAppConfigName;
        }

        /// <summary>
        /// 比较当前 <see cref="CellaVisionCommunicationSpecification"/> 实例与另一个对象相等
        /// </summary>
        /// <param name="obj">另一个对象，实际类型应为 <see cref="CellaVisionCommunicationSpecification"/>，否则返回 <c>false</c></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CellaVisionCommunicationSpecification);
        }

        /// <summary>
        /// 返回当前 <see cref="CellaVisionCommunicationSpecification"/> 实例的哈希值代码
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only the config name, with 0 for null, so specifications that Equals treats
            // as equal always hash the same.
            return this.encodingAppConfigName != null ? this.encodingAppConfigName.GetHashCode() : 0;
        }

        /// <summary>
        /// 返回 <see cref="CellaVisionCommunicationSpecification"/> 的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Prints just the config name, formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.encodingAppConfigName);
        }
    }

    /// <summary>
    ///  CellaVision 的通信配置数据
    /// </summary>
    public class CellaVisionCommunicationConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// Each new config starts with the default name. An unsaved config therefore resolves
        /// through GetCodePage to "WesternEuropean" and then to "iso-8859-1".
        /// </summary>
        private CellaVisionCommunicationSpecification details = new CellaVisionCommunicationSpecification()
        {
            EncodingAppConfigName = CellaVisionConfigEncodingEntry.DefaultConfigName,
        };

        /// <summary>
        /// Hands the group name and file name to the base class, which decides where the config is
        /// stored.
        /// </summary>
        public CellaVisionCommunicationConfig()
            : base(CommunicationConfigGroupName, CommunicationConfigFileName)
        { }

        /// <summary>
        /// Fixed list of store keys. Index 0 is the Encoding item, and both ToStoreObject and
        /// ToConfigObject use it, so they write and read the same key.
        /// </summary>
        private static string[] fieldmaps = new string[]
            {
                EncodingItemName,
            };

        /// <summary>
        /// 默认的配置文件名称 <c>CellaVisionCommunicationConfig.xml</c>
        /// </summary>
        public const string CommunicationConfigFileName = "CellaVisionCommunicationConfig.xml";
        /// <summary>
        /// 通信配置的分组名称 <c>CellaVisionCommunication</c>
        /// </summary>
        public const string CommunicationConfigGroupName = "CellaVisionCommunication";
        /// <summary>
        ///  CellaVision 通信配置的编码配置项名称 <c>Encoding</c>
        /// </summary>
        public const string EncodingItemName = "Encoding";

        /// <summary>
        /// 获取 CellaVision 的通信配置数据
        /// </summary>
        public CellaVisionCommunicationSpecification Details
        {
            get { return details; }
            set { details = value; }
        }

        /// <summary>
        /// 比较两个 <see cref="CellaVisionCommunicationConfig"/> 对象相等
        /// </summary>
        public static bool operator ==(CellaVisionCommunicationConfig obj1, CellaVisionCommunicationConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较两个 <see cref="CellaVisionCommunicationConfig"/> 对象不相等
        /// </summary>
        public static bool operator !=(CellaVisionCommunicationConfig obj1, CellaVisionCommunicationConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 获取当前 CellaVision 通信配置的编码方式
        /// </summary>
        /// <param name="config">CellaVision 通信配置数据</param>
        /// <returns>当前编码方式对应的编码名称（如 GBK），如果不匹配则返回系统缺省的编码方式名称</returns>
        public static string GetCodePage(CellaVisionCommunicationConfig config)
        {
            // A null config reads as an empty name, which matches no entry and so takes the
            // fallback.
            var configName = config == null ? string.Empty : config.details.EncodingAppConfigName;

            var entries = CellaVisionConfigEncodingEntry.Entries;
            // Lookup by exact entry name. For example, "ChineseSimplied" returns "gb2312", and an
            // empty or unknown name falls through to the default below.
            var entry = entries == null ? null : entries.FirstOrDefault(e => e.Name == configName);
            if (entry == null)
            {
                // Not match, use the default encoding
                return Quavito.Hematology.LisServicePlatform.CellaVisionEncodings.DefaultEncoding;
            }

            return entry.CodePage;
        }

        /// <summary>
        /// 将配置数据转成对应的配置项对象
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            var result = new ConfigStoreDictionary();
            // Writes one node under the Encoding key holding the config name, not the code page.
            result.Add(fieldmaps[0], new ConfigNode(this.details.EncodingAppConfigName));
            return result;
        }

        /// <summary>
        /// 将配置项对象转成对应的配置数据对象
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // Replaces only the name inside the existing details object and always reports
            // success.
            this.details.EncodingAppConfigName = storeObject[fieldmaps[0]].ValueNode;
            return true;
        }

        /// <summary>
        /// 比较当前 <see cref="CellaVisionCommunicationConfig"/> 实例与另一个实例相等
        /// </summary>
        /// <param name="other">另一个实例</param>
        public bool Equals(CellaVisionCommunicationConfig other)
        {
            // Uses the specification's == operator, so two configs are equal when their encoding
            // names match, even if their details are different instances.
            return (!object.ReferenceEquals(other, null))
                && this.details == other.details;
        }

        /// <summary>
        /// 比较当前 <see cref="CellaVisionCommunicationConfig"/> 实例与另一个对象相等
        /// </summary>
        /// <param name="obj">另一个对象，实际类型应为 <see cref="CellaVisionCommunicationConfig"/>，否则返回 <c>false</c></param>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CellaVisionCommunicationConfig);
        }

        /// <summary>
        /// 返回当前 <see cref="CellaVisionCommunicationConfig"/> 实例的哈希值代码
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes through the details, which agrees with the details-based Equals above.
            return this.details == null ? 0 : this.details.GetHashCode();
        }

        /// <summary>
        /// 返回 <see cref="CellaVisionCommunicationConfig"/> 的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Prints the details' string form, which is the encoding config name.
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.details);
        }
    }
}
