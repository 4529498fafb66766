using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控通讯设置配置。
    /// </summary>
    public class QCComConfig : BaseConfigDataWithFile, IEquatable<QCComConfig>
    {
        #region Private Fields

        /// <summary>
        /// 配置模版名。
        /// </summary>
        public const string ConfigTemplateName = "QCComConfig";

        /// <summary>
        /// 默认：是否自动传输QC。
        /// </summary>
        public static readonly bool DefaultAutoCommQC = true;

        /// <summary>
        /// 自动传输QC。
        /// </summary>
        private bool autoCommQC = DefaultAutoCommQC;

        /// <summary>
        /// 配置文件的索引名字。
        /// </summary>
        private static string[] fieldmap = new string[] { "AutoCommQC" };
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QCComConfig"/> class.
        /// </summary>
        public QCComConfig()
            : base(ConfigTemplateName, "LisConfig.xml")
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [automatic comm qc].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic comm qc]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoCommQC
        {
            get { return autoCommQC; }
            set { autoCommQC = value; }
        }
        #endregion Public Properties

        #region Public operator

        /// <summary>
        /// ==.
        /// </summary>
        /// <param name="obj1">first Object.</param>
        /// <param name="obj2">second Object.</param>
        /// <returns>判断值</returns>
        public static bool operator ==(QCComConfig obj1, QCComConfig obj2)
        {
            // The != operator below negates this same call, so the two operators cannot disagree.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// !=.
        /// </summary>
        /// <param name="obj1">first Object.</param>
        /// <param name="obj2">second Object.</param>
        /// <returns>判断值</returns>
        public static bool operator !=(QCComConfig obj1, QCComConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion Public operator

        #region Public Methods

        /// <summary>
        /// 将质控通讯设置配置节点中的数据转化为当前配置对象。
        /// </summary>
        /// <param name="storeObject">质控通讯设置配置节点。</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Boolean.TryParse accepts True or False in any case, with surrounding white space. On
            // failure it sets autoCommQC to false, not to DefaultAutoCommQC, so "yes" turns
            // automatic QC transfer off and returns false.
            if (!Boolean.TryParse(storeObject[fieldmap[0]].ValueNode, out autoCommQC))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 将当前配置对象中的数据转化为需要存储的质控通讯设置配置节点。
        /// </summary>
        /// <returns>
        /// 存储质控通讯设置数据的配置数据节点。
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary QCLimitMagnifyNode = new ConfigStoreDictionary();
            // bool.ToString writes True or False, which Boolean.TryParse reads back on load.
            QCLimitMagnifyNode.Add(fieldmap[0], new ConfigNode(autoCommQC.ToString()));

            return QCLimitMagnifyNode;
        }

        #region IEquatable<QCComConfig> 成员

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool Equals(QCComConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Only autoCommQC is compared; the template name and file held by the base class play
            // no part.
            return this.autoCommQC == other.autoCommQC;
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // An argument of another type, or null, becomes null and compares unequal.
            return Equals(obj as QCComConfig);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the single field that Equals compares, so equal objects hash alike.
            return this.autoCommQC.GetHashCode();
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "QCComConfig(AutoCommQC={0})", this.autoCommQC);
        }
        #endregion

        #endregion Public Methods
    }
}
