/*
 * Holds the automatic comment identifiers applied to microscopic-exam and re-exam reports, and
 * stores them in the configuration service. AutoCommentSpecification writes its two strings as
 * value nodes under the names in its fieldmap and reads them back from the same keys.
 * AutoCommentConfig nests one specification as an embedded node under "Specification", so saving
 * calls the specification's ToStoreObject and loading builds a new specification from the embedded
 * node. The key names used by each ToStoreObject must match those read by the matching
 * ToConfigObject or a saved file cannot be loaded back.
 */
using System;
using Quavito.Hematology.ConfigService;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自动签名信息结构
    /// </summary>
    [DataContract(Namespace = Constants.DataContractNamespace)]
    public class AutoCommentSpecification : IConfigData, IEquatable<AutoCommentSpecification>
    {
        /// <summary>
        /// Template name returned by TemplateName.
        /// </summary>
        private const string templateName = "AutoCommentSpecification";

        //fieldmap order must match the order of the fields in class by order
        static string[] fieldmap = new string[] {"MicroSampleAutoComment", "ReexamSampleAutoComment"};

        /// <summary>
        /// 配置文件名
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        /// <summary>
        /// 镜检报告的自动签名信息
        /// </summary>
        private string microSampleAutoComment = "IDS_COMMENT_MICROSCOPIC_VALIDATED";
        [DataMember]
        public string MicroSampleAutoComment
        {
            get { return this.microSampleAutoComment; }
            set { this.microSampleAutoComment = value; }
        }

        /// <summary>
        /// 重检报告的自动签名信息
        /// </summary>
        private string reexamSampleAutoComment = string.Empty;
        [DataMember]
        public string ReexamSampleAutoComment
        {
            get { return this.reexamSampleAutoComment; }
            set { this.reexamSampleAutoComment = value; }
        }

        //获取自动签名信息中的默认签名信息
        public static AutoCommentSpecification CreateDefaultSpecification()
        {
            // Sets the same values as the field initializers: the microscopic comment ID and an
            // empty re-exam comment.
            AutoCommentSpecification specification = new AutoCommentSpecification();
            specification.microSampleAutoComment = "IDS_COMMENT_MICROSCOPIC_VALIDATED";
            specification.reexamSampleAutoComment = string.Empty;
            return specification;
        }

        public static bool operator ==(AutoCommentSpecification obj1, AutoCommentSpecification obj2)
        {
            return ObjectHelper.Equals<AutoCommentSpecification>(obj1, obj2);
        }
        public static bool operator !=(AutoCommentSpecification obj1, AutoCommentSpecification obj2)
        {
            return !ObjectHelper.Equals<AutoCommentSpecification>(obj1, obj2);
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();
            // Keys come from fieldmap by position: index 0 is the microscopic comment and index 1
            // the re-exam comment.
            store.Add(fieldmap[0], new ConfigNode(this.microSampleAutoComment));
            store.Add(fieldmap[1], new ConfigNode(this.reexamSampleAutoComment));
            return store;
        }
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Reads both keys from the same positions used by ToStoreObject; after reading, the
            // method always returns true.
            this.microSampleAutoComment = storeObj[fieldmap[0]].ValueNode;
            this.reexamSampleAutoComment = storeObj[fieldmap[1]].ValueNode;
            return true;
        }

        public bool Equals(AutoCommentSpecification other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // Both strings must match for two specifications to be equal.
            return this.microSampleAutoComment == other.microSampleAutoComment
                && this.reexamSampleAutoComment == other.reexamSampleAutoComment;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AutoCommentSpecification);
        }
        public override int GetHashCode()
        {
            // Only the microscopic comment feeds the hash; equal objects still hash alike because
            // Equals also compares it.
            return this.microSampleAutoComment.GetHashCode();
        }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "AutoCommentSpecification(microSampleAutoComment={0}, reexamSampleAutoComment={1})",
                this.microSampleAutoComment, this.reexamSampleAutoComment);
        }

    }

    //需要保存用户下次登录的自动签名配置
    public class AutoCommentConfig : BaseConfigData, IEquatable<AutoCommentConfig>
    {
        const string ConfigTemplateName = "AutoCommentConfig";  // user config template name

        //fieldmap order must match the order of the fields in class by order
        static string[] fieldmap = new string[] {"Specification"};

        /// <summary>
        /// Starts with a new specification holding the default comment values.
        /// </summary>
        private AutoCommentSpecification specification = new AutoCommentSpecification();        // 设置镜检报告与重检报告的自动签名信息

        //无参数构造函数
        public AutoCommentConfig()
            : base(ConfigTemplateName)
        {
        }

        //外部获取和设置具体的自动签名信息结构
        public AutoCommentSpecification Specification
        {
            get { return this.specification; }
            set { this.specification = value; }
        }

        public static bool operator ==(AutoCommentConfig obj1, AutoCommentConfig obj2)
        {
            return ObjectHelper.Equals<AutoCommentConfig>(obj1, obj2);
        }
        public static bool operator !=(AutoCommentConfig obj1, AutoCommentConfig obj2)
        {
            return !ObjectHelper.Equals<AutoCommentConfig>(obj1, obj2);
        }

        /// <summary>
        /// Convert ConfigStoreDictionary object that store in userConfig file to BaseConfigData object.
        /// </summary>
        /// <param name="storeObject">input para, Specify the ConfigStoreDictionary to convert from.</param>
        /// <returns>转换失败时返回false</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            AutoCommentSpecification objSpecify = new AutoCommentSpecification();
            // The embedded node under "Specification" is parsed into a fresh object; if parsing
            // reports failure the current specification is left unchanged and false is returned.
            if (!objSpecify.ToConfigObject(storeObject[fieldmap[0]].EmbedNode))
            {
                return false;
            }

            this.specification = objSpecify;

            return true;
        }

        /// <summary>
        /// Convert BaseConfigData object to ConfigStoreDictionary object that store in userConfig file.
        /// </summary>
        /// <returns></returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();
            // The specification's own dictionary is wrapped as an embedded node, mirroring how
            // ToConfigObject reads it.
            store.Add(fieldmap[0], new ConfigNode(this.specification.ToStoreObject()));
            return store;
        }

        public bool Equals(AutoCommentConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // Uses AutoCommentSpecification's == operator, which goes through ObjectHelper.Equals
            // rather than comparing references directly.
            return this.specification == other.specification;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AutoCommentConfig);
        }
        public override int GetHashCode()
        {
            // A null specification hashes to 0.
            if (this.specification != null)
            {
                return this.specification.GetHashCode();
            }
            return 0;
        }
        public override string ToString()
        {
            // Shows the specification's text, or a bare type name when the specification is null.
            if (this.specification != null)
            {
                return this.specification.ToString();
            }
            return "AutoCommentConfig()";
        }
    }
}
