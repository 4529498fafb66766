/*
 * Describes one manual quality-control rule entry: whether it is enabled, which rule policy it
 * applies and which out-of-control action goes with it. ToStoreObject writes the three values as
 * text under the fieldmap keys, and ToConfigObject reads them back; QCOufOfControlCfg uses both to
 * save and load its rule list as an array. Equality compares all three values. A static property
 * hands out a fresh, enabled MeanSDOutOfControlRule entry.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控性能人工质控规则信息类
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCOufOfControlSetInfo : IEquatable<QCOufOfControlSetInfo>
    {
        /// <summary>
        /// Keys for the enabled flag, the policy and the action, in that order. The stored key is
        /// exactly "IsEnable", and changing any key stops it matching entries that were already
        /// stored.
        /// </summary>
        private static string[] fieldmap = new string[] { "IsEnable", "QCOutOfControlRulePolicy", "QCOutOfControlStatusAction" };
        /// <summary>
        /// False by default, so a parameterless instance starts disabled. QCOufOfControlCfg builds
        /// such instances for loading and as the array template.
        /// </summary>
        private bool isEnabled;
        private QCOutOfControlRulePolicy outOfControlRulePolicy;
        private QCOutOfControlStatusAction outOfControlStatusAction;

        /// <summary>
        /// 初始化一个质控性能人工规则设置信息类实例
        /// </summary>
        public QCOufOfControlSetInfo()
        {
        }

        /// <summary>
        /// 初始化一个质控性能人工规则设置信息类实例
        /// </summary>
        /// <param name="srcIsEnbaled">是否启用人工质控规则</param>
        /// <param name="srcOutOfControlRulePolicy">人工质控规则</param>
        /// <param name="srcOutOfControlStatusAction">人工质控点失控状态操作</param>
        public QCOufOfControlSetInfo(bool srcIsEnbaled, QCOutOfControlRulePolicy srcOutOfControlRulePolicy, QCOutOfControlStatusAction srcOutOfControlStatusAction)
        {
            this.isEnabled = srcIsEnbaled;
            this.outOfControlRulePolicy = srcOutOfControlRulePolicy;
            this.outOfControlStatusAction = srcOutOfControlStatusAction;
        }

        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember]
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
            }
        }

        /// <summary>
        /// 质控规则
        /// </summary>
        [DataMember]
        public QCOutOfControlRulePolicy OutOfControlRulePolicy
        {
            get
            {
                return this.outOfControlRulePolicy;
            }

            set
            {
                this.outOfControlRulePolicy = value;
            }
        }

        /// <summary>
        /// 失控状态操作
        /// </summary>
        [DataMember]
        public QCOutOfControlStatusAction OutOfControlStatusAction
        {
            get
            {
                return this.outOfControlStatusAction;
            }

            set
            {
                this.outOfControlStatusAction = value;
            }
        }

        /// <summary>
        /// 缺省平均值加减标准差的质控规则设置
        /// </summary>
        public static QCOufOfControlSetInfo DefaultQCOufOfControlMeanSDSetInfo
        {
            get
            {
                // Each read returns a new instance, so a caller can change the returned entry
                // without affecting later reads.
                return new QCOufOfControlSetInfo(true, QCOutOfControlRulePolicy.MeanSDOutOfControlRule, QCOutOfControlStatusAction.Normal);
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回true</returns>
        public static bool operator ==(QCOufOfControlSetInfo obj1, QCOufOfControlSetInfo obj2)
        {
            // == and != both use ObjectHelper.Equals, one negating the other.
            return ObjectHelper.Equals<QCOufOfControlSetInfo>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>不相等返回true</returns>
        public static bool operator !=(QCOufOfControlSetInfo obj1, QCOufOfControlSetInfo obj2)
        {
            return !ObjectHelper.Equals<QCOufOfControlSetInfo>(obj1, obj2);
        }

        /// <summary>
        /// 配置对象转换成配置存储对象
        /// </summary>
        /// <returns>配置存储对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            // bool.ToString writes "True" or "False". The policy and action are written by their
            // ToString.
            storeObject.Add(fieldmap[0], new ConfigNode(this.isEnabled.ToString()));
            storeObject.Add(fieldmap[1], new ConfigNode(this.outOfControlRulePolicy.ToString()));
            storeObject.Add(fieldmap[2], new ConfigNode(this.outOfControlStatusAction.ToString()));

            return storeObject;
        }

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

            // The three keys are read back with CfgConverter, passing false and the two None
            // values as second arguments.
            this.isEnabled = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, false);
            this.outOfControlRulePolicy = CfgConverter.ToEnum(storeObject[fieldmap[1]].ValueNode, QCOutOfControlRulePolicy.None);
            this.outOfControlStatusAction = CfgConverter.ToEnum(storeObject[fieldmap[2]].ValueNode, QCOutOfControlStatusAction.None);
            // Returns true on every path that does not throw, so QCOufOfControlCfg.ToConfigObject
            // always goes on to the next entry.
            return true;
        }

        #region IEquatable<QCOufOfControlSetInfo> Members

        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <param name="other">对象实例</param>
        /// <returns>相等返回true,不相等返回false.</returns>
        public bool Equals(QCOufOfControlSetInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All three values must match. A null other is never equal.
            return
                this.outOfControlRulePolicy == other.outOfControlRulePolicy &&
                this.outOfControlStatusAction == other.outOfControlStatusAction &&
                this.isEnabled == other.isEnabled;
        }
        #endregion

        #region override object

        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <param name="obj">对象实例</param>
        /// <returns>相等返回true,不相等返回false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCOufOfControlSetInfo);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Only the policy feeds the hash. Entries with the same policy but a different flag or
            // action collide, and equal entries always hash alike.
            return this.outOfControlRulePolicy.GetHashCode();
        }

        /// <summary>
        /// 格式化成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // QCOufOfControlCfg.ToString joins this text with "+" for each entry in its list.
            return string.Format(CultureInfo.CurrentCulture, "QCOufOfControlSetInfo(outOfControlRulePolicy={0}, outOfControlStatusAction={1}, isEnabled={2})", this.outOfControlRulePolicy, this.outOfControlStatusAction, this.isEnabled);
        }

        #endregion
    }
}
