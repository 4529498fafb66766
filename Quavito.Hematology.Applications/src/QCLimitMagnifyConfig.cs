using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控控制线倍率配置。
    /// </summary>
    public class QCLimitMagnifyConfig : BaseConfigDataWithFile, IEquatable<QCLimitMagnifyConfig>
    {
        #region Private Fields

        /// <summary>
        /// 配置模版名。
        /// </summary>
        public const string ConfigTemplateName = "QCLimitMagnifyConfig";

        /// <summary>
        /// 质控控制线倍率。
        /// </summary>
        private QCLimitMagnify limitMagnify = QCLimitMagnify.None;

        /// <summary>
        /// 配置文件的索引名字。
        /// </summary>
        private static string[] fieldmap = new string[] { "LimitMagnify" };
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QCLimitMagnifyConfig"/> class.
        /// </summary>
        public QCLimitMagnifyConfig()
            : base(ConfigTemplateName, "QcConfig.xml")
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the limit magnify.
        /// </summary>
        /// <value>
        /// The limit magnify.
        /// </value>
        public QCLimitMagnify LimitMagnify
        {
            get { return limitMagnify; }
            set { limitMagnify = value; }
        }
        #endregion Public Properties

        #region Public operator

        /// <summary>
        /// ==.
        /// </summary>
        /// <param name="obj1">first Object.</param>
        /// <param name="obj2">second Object.</param>
        /// <returns>判断值</returns>
        public static bool operator ==(QCLimitMagnifyConfig obj1, QCLimitMagnifyConfig obj2)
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
        public static bool operator !=(QCLimitMagnifyConfig obj1, QCLimitMagnifyConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion Public operator

        #region Public Methods

        /// <summary>
        /// 将质控控制线倍率配置节点中的数据转化为当前配置对象。
        /// </summary>
        /// <param name="storeObject">质控控制线倍率配置节点。</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // QCLimitMagnify.Normal, the value the field starts with, is passed beside the stored
            // text. Unlike QCComConfig, this method reports success whatever the text holds.
            limitMagnify = CfgConverter.ToEnum(storeObject[fieldmap[0]].ValueNode, QCLimitMagnify.None);

            return true;
        }

        /// <summary>
        /// 将当前配置对象中的数据转化为需要存储的质控控制线倍率配置节点。
        /// </summary>
        /// <returns>
        /// 存储质控控制线倍率数据的配置数据节点。
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary QCLimitMagnifyNode = new ConfigStoreDictionary();
            // Enum.ToString writes the member name, or the plain number for a value outside the
            // declared members.
            QCLimitMagnifyNode.Add(fieldmap[0], new ConfigNode(limitMagnify.ToString()));

            return QCLimitMagnifyNode;
        }

        #region IEquatable<QCLimitMagnifyConfig> 成员

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool Equals(QCLimitMagnifyConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Only limitMagnify is compared; state held by the base class plays no part.
            return this.limitMagnify == other.limitMagnify;
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // An argument of another type, or null, becomes null and compares unequal.
            return Equals(obj as QCLimitMagnifyConfig);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the single field that Equals compares, so equal objects hash alike.
            return this.limitMagnify.GetHashCode();
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "QCLimitMagnifyConfig(LimitMagnify={0})", this.limitMagnify);
        }
        #endregion

        #endregion Public Methods
    }
}
