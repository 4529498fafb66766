/*
 * Holds the user setting for manual out-of-control rules: one point-selection mode and a list of
 * rule entries, each entry converted by QCOufOfControlSetInfo. The constructor first fills in
 * three default rules and the All mode, then hands the instance to ConfigKeeper.GetConfigData for
 * the user-set config type. ToStoreObject and ToConfigObject translate between these fields and a
 * ConfigStoreDictionary keyed by the fieldmap names, with the rule list held as an array of nested
 * dictionaries. Equality compares the list through CollectionAdditory.UniqueCollectionEquals
 * together with the mode.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;
using System.Globalization;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控性能人工质控规则设置类
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCOufOfControlCfg : IConfigDataWithFile, IEquatable<QCOufOfControlCfg>
    {
        /// <summary>
        /// 质控性能人工质控规则配置类型
        /// </summary>
        public const ConfigType ConfigFileType = ConfigType.UserSetConfig;

        /// <summary>
        /// 质控性能人工质控规则配置模板名称
        /// </summary>
        public const string ConfigTemplateName = "QCOufOfControlCfg";

        /// <summary>
        /// Key 0 is the point-selection mode and key 1 is the rule array. Both conversion methods
        /// index this table, so they stay in step; renaming a key changes which stored data is
        /// read.
        /// </summary>
        private static readonly string[] fieldmap = new string[] { "OutOfControlStatusPointSelect", "QCOufOfControlSetInfo" };

        private QCOutOfControlStatusPointSelect outOfControlStatusPointSelect;

        /// <summary>
        /// The constructor replaces this initial empty list with the default rules.
        /// </summary>
        private List<QCOufOfControlSetInfo> outOfControlSetInfos = new List<QCOufOfControlSetInfo>();

        /// <summary>
        /// 初始化一个质控性能人工质控规则设置类实例
        /// </summary>
        public QCOufOfControlCfg()
        {
            // The defaults are set before GetConfigData receives the instance, so that call starts
            // from three rules and the All mode.
            this.outOfControlSetInfos = this.GetDefaultOutOfControlSetInfos();
            this.outOfControlStatusPointSelect = QCOutOfControlStatusPointSelect.All;
            // This passes ConfigType.UserSetConfig, the same value as ConfigFileType.
            ConfigKeeper.GetConfigData(ConfigType.UserSetConfig, this);
        }

        /// <summary>
        /// 获取配置模板名称
        /// </summary>
        public string TemplateName
        {
            get
            {
                return QCOufOfControlCfg.ConfigTemplateName;
            }
        }

        /// <summary>
        /// 获取配置文件名称
        /// </summary>
        public string FileName
        {
            get
            {
                // The file name is fixed and does not depend on TemplateName.
                return "QCOutOfControlSpecificationConfig.xml";
            }
        }

        /// <summary>
        /// 人工质控规则设置信息
        /// </summary>
        [DataMember]
        public List<QCOufOfControlSetInfo> OutOfControlSetInfos
        {
            get
            {
                return this.outOfControlSetInfos;
            }

            set
            {
                this.outOfControlSetInfos = value;
            }
        }

        /// <summary>
        /// 获取或设置性能失控点状态筛选方式
        /// </summary>
        [DataMember]
        public QCOutOfControlStatusPointSelect OutOfControlStatusPointSelect
        {
            get
            {
                return this.outOfControlStatusPointSelect;
            }

            set
            {
                this.outOfControlStatusPointSelect = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回true, 不相等返回false</returns>
        public static bool operator ==(QCOufOfControlCfg obj1, QCOufOfControlCfg obj2)
        {
            return ObjectHelper.Equals<QCOufOfControlCfg>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回false, 不相等返回true</returns>
        public static bool operator !=(QCOufOfControlCfg obj1, QCOufOfControlCfg obj2)
        {
            return !ObjectHelper.Equals<QCOufOfControlCfg>(obj1, obj2);
        }

        #region IConfgiDataWithFile接口

        /// <summary>
        /// 配置存储对象转配置对象
        /// </summary>
        /// <param name="storeObject">配置存储对象</param>
        /// <returns>转换成功返回true,转换失败返回false</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The mode is read from key 0 by CfgConverter.ToEnum, with
            // QCOutOfControlStatusPointSelect.None as the second argument.
            this.OutOfControlStatusPointSelect = CfgConverter.ToEnum(storeObject[fieldmap[0]].ValueNode, QCOutOfControlStatusPointSelect.None);
            // The existing list is cleared in place, so any reference obtained earlier from
            // OutOfControlSetInfos sees the reload. The mode has already been updated at this
            // point.
            this.outOfControlSetInfos.Clear();

            foreach (var configNode in storeObject[fieldmap[1]].ArrayNode)
            {
                QCOufOfControlSetInfo outOfControlSetInfo = new QCOufOfControlSetInfo();
                if (!outOfControlSetInfo.ToConfigObject(configNode.EmbedNode))
                {
                    // Stops at the first entry that fails to convert. The list then holds only the
                    // entries read before it, and the new mode stays set.
                    return false;
                }

                this.outOfControlSetInfos.Add(outOfControlSetInfo);
            }

            // An empty array gives an empty list and a result of true.
            return true;
        }

        /// <summary>
        /// 配置对象转换成配置存储对象
        /// </summary>
        /// <returns>配置存储对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // The mode is stored as the text from its ToString.
            storeObject.Add(fieldmap[0], new ConfigNode(this.outOfControlStatusPointSelect.ToString()));
            // Key 1 is created as an array-style node before its describe node and its items are
            // set.
            storeObject.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node holds the store layout of a default-constructed
            // QCOufOfControlSetInfo, built from that instance's ToStoreObject.
            storeObject[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new QCOufOfControlSetInfo().ToStoreObject());
            foreach (QCOufOfControlSetInfo obj in this.outOfControlSetInfos)
            {
                // Entries are appended in list order, each as a node wrapping the entry's own
                // store dictionary.
                storeObject[fieldmap[1]].ArrayNode.Add(new ConfigNode(obj.ToStoreObject()));
            }

            return storeObject;
        }
        #endregion

        #region IEquatable<QCOufOfControlCfg> Members

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">质控性能人工规则设置类实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCOufOfControlCfg other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The rule lists must match under CollectionAdditory.UniqueCollectionEquals, and the
            // modes must also match.
            return CollectionAdditory.UniqueCollectionEquals(this.outOfControlSetInfos, other.outOfControlSetInfos) &&
                this.outOfControlStatusPointSelect == other.outOfControlStatusPointSelect;
        }
        #endregion

        #region override object

        /// <summary>
        /// 比较对象相等性
        /// </summary>
        /// <param name="obj">比较对象</param>
        /// <returns>相等返回true, 不相等返回false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCOufOfControlCfg);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Only the mode feeds the hash, so configurations that are equal share a hash code.
            return this.outOfControlStatusPointSelect.GetHashCode();
        }

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>字符串实例</returns>
        public override string ToString()
        {
            // Rule entries are joined with "+". An empty list leaves that slot empty.
            return string.Format(CultureInfo.CurrentCulture, "QCOufOfControlCfg(outOfControlSetInfos={0}, outOfControlStatusPointSelect={1})", string.Join<QCOufOfControlSetInfo>("+", this.outOfControlSetInfos), this.outOfControlStatusPointSelect);
        }

        #endregion

        /// <summary>
        /// Builds a new list on each call with three rules in this order: RefLimitRule enabled,
        /// then MeanSDWarningRule and MeanSDOutOfControlRule disabled, all with the Normal action.
        /// </summary>
        private List<QCOufOfControlSetInfo> GetDefaultOutOfControlSetInfos()
        {
            List<QCOufOfControlSetInfo> outOfControlSetInfos = new List<QCOufOfControlSetInfo>();
            QCOufOfControlSetInfo info1 = new QCOufOfControlSetInfo(true, QCOutOfControlRulePolicy.RefLimitRule, QCOutOfControlStatusAction.Normal);
            QCOufOfControlSetInfo info2 = new QCOufOfControlSetInfo(false, QCOutOfControlRulePolicy.MeanSDWarningRule, QCOutOfControlStatusAction.Normal);
            QCOufOfControlSetInfo info3 = new QCOufOfControlSetInfo(false, QCOutOfControlRulePolicy.MeanSDOutOfControlRule, QCOutOfControlStatusAction.Normal);

            outOfControlSetInfos.Add(info1);
            outOfControlSetInfos.Add(info2);
            outOfControlSetInfos.Add(info3);
            return outOfControlSetInfos;
        }
    }
}
