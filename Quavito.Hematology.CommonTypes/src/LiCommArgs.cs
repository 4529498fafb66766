/*
 * Holds a single on/off switch as a configuration object, plus two small carriers of series and
 * group names. PartialAuditConfig writes its one boolean into a ConfigStoreDictionary under one
 * key and reads it back with CfgConverter. Both directions use the same static key array, so a
 * saved value round-trips. Its copy constructor, Clone, Equals and GetHashCode look only at that
 * boolean. SeriesGroupParam is a data contract that carries a series name, a group name, a
 * parameter list and an audited flag. PartialAuditParamGroupAttribute attaches a series name and a
 * group name to fields.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 部分审核配置
    /// </summary>
    public class PartialAuditConfig: BaseConfigDataWithFile, ICloneable, IEquatable<PartialAuditConfig>
    {
        /// <summary>
        /// 配置文件模型名
        /// </summary>
        private const string ConfigTemplateName = "PartialAuditConfig";

        /// <summary>
        /// 构造函数
        /// </summary>
        public PartialAuditConfig()
            : base(ConfigTemplateName, "ReportConfig.xml")
        {

        }

        /// <summary>
        /// 是否支持部分审核构造函数
        /// </summary>
        /// <param name="src">PartialAuditConfig原对象</param>
        public PartialAuditConfig(PartialAuditConfig src)
            : base(ConfigTemplateName, "ReportConfig.xml")
        {
            // Only the flag is copied. The base is built with the same template and file names as
            // in the default constructor, and no other state is taken from src. A null src throws
            // NullReferenceException here.
            isSupportPartialAudit = src.isSupportPartialAudit;
        }

        /// <summary>
        /// 获取或设置是否支持设置部分审核
        /// </summary>
        public bool IsSupportPartialAudit
        {
            get
            {
                return isSupportPartialAudit;
            }
            set
            {
                isSupportPartialAudit = value;
            }
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>相等返回true，否则返回false</returns>
        public static bool operator ==(PartialAuditConfig obj1, PartialAuditConfig obj2)
        {
            // Both operators defer to ObjectHelper.Equals, and != is its exact negation, so the
            // two never disagree.
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断不等
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>不等返回true，否则返回false</returns>
        public static bool operator !=(PartialAuditConfig obj1, PartialAuditConfig obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable 成员

        /// <summary>
        /// 根据当前对象，创建一个副本
        /// </summary>
        /// <returns>当前对象的副本</returns>
        public object Clone()
        {
            // Clone goes through the copy constructor, so the copy gets the flag and nothing else.
            return new PartialAuditConfig(this);
        }

        #endregion

        #region IConfigData 成员
        
        /// <summary>
        /// 将配置存储对象序列化为配置对象
        /// </summary>
        /// <param name="storeObject">配置存储对象，不可为空</param>
        /// <returns>将结果</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The key is fieldmap[0], the same entry ToStoreObject writes, so a stored object read
            // back gets the flag it was saved with. Because the field is passed as out, it is
            // overwritten with whatever TryTo assigns, even when the conversion fails and false is
            // returned.
            if ( !CfgConverter.TryTo(storeObject[fieldmap[0]].ValueNode,
                out isSupportPartialAudit))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将配置对象序列化为配置存储对象
        /// </summary>
        /// <returns>对应的配置存储对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();
            // Writes exactly one entry, the flag turned into text by CfgConverter, which
            // ToConfigObject turns back into a boolean.
            ret.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(isSupportPartialAudit)));
            return ret;
        }

        #endregion

        #region IEquatable<PartialAuditConfig> 成员

        /// <summary>
        /// 比较部分审核配置内容是否相等
        /// </summary>
        /// <param name="other">另一部分审核配置实例</param>
        /// <returns>如果两个对象内容相同则返回true，否则返回false</returns>
        public bool Equals(PartialAuditConfig other)
        {
            // ReferenceEquals keeps this null check away from the overloaded == operator.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Only the flag decides equality, and no base-class state is compared.
            return this.isSupportPartialAudit == other.isSupportPartialAudit;
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj">另一个对象</param>
        /// <returns>相等返回ture,否则返回false</returns>
        public override bool Equals(object obj)
        {
            // A null or an object of another type makes the as-cast yield null, which the typed
            // Equals turns into false.
            return this.Equals(obj as PartialAuditConfig);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal instances always hash
            // alike.
            return isSupportPartialAudit.GetHashCode();
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>转换后的字符串</returns>
        public override string ToString()
        {
            return isSupportPartialAudit.ToString();
        }

        #endregion

        #region private

        /// <summary>
        /// 配置文件字段关键字
        /// </summary>
        private static string[] fieldmap = new string[] { "IsSupportPartialAudit" };

        #endregion

        #region fields
        /// <summary>
        /// 是否支持部分审核，默认不支持
        /// </summary>
        private bool isSupportPartialAudit;
        #endregion
    }
    
    
    /// <summary>
    /// 系列组参数类型结构
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = LiCommArgsWcf.WcfServiceNamespace)]
    public class SeriesGroupParam
    {
        /// <summary>
        /// 初始化SeriesGroupParam类的新实例
        /// </summary>
        /// <param name="seriesName">系列名</param>
        /// <param name="groupName">分组名</param>
        public SeriesGroupParam(string seriesName, string groupName)
        {
            // SeriesName and GroupName have private setters, so outside deserialization they are
            // fixed by this constructor. Params starts as an empty list that callers fill in place
            // or replace through its public setter.
            SeriesName = seriesName;
            GroupName = groupName;
            Params = new List<string>();
        }
        
        /// <summary>
        /// 获取部分审核系列名
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SeriesName { get; private set; }

        /// <summary>
        /// 获取部分审核分组名
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string GroupName { get; private set; }

        /// <summary>
        /// 获取或设置参与分析的参数
        /// </summary>
        /// <remarks>本属性返回一个引用，而不是复制</remarks>
        [System.Runtime.Serialization.DataMember]
        public List<string> Params { get; set; }

        /// <summary>
        /// 获取或设置是否已经被手动修改过
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IsAudited { get; set; }
    }

    /// <summary>
    /// 部分审核组参数描述
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
    public class PartialAuditParamGroupAttribute : Attribute
    {
        /// <summary>
        /// Both names are set once by the constructor and exposed read-only, so they stay as given
        /// where the attribute is applied, including null or empty.
        /// </summary>
        private string seriesIDS;

        private string groupIDS;

        /// <summary>
        /// 初始化PartialAuditParamGroupAttribute类的新实例
        /// </summary>
        /// <param name="seriesIDS">系列在Resource中的名字</param>
        /// <param name="groupIDS">分组在Resource中的名字</param>
        public PartialAuditParamGroupAttribute(string seriesIDS, string groupIDS)
        {
            this.seriesIDS = seriesIDS;
            this.groupIDS = groupIDS;
        }

        /// <summary>
        /// 获取系列在Resource中的名字
        /// </summary>
        public string SeriesIDS
        {
            get
            {
                return seriesIDS;
            }
        }

        /// <summary>
        /// 获取分组在Resource中的名字
        /// </summary>
        public string GroupIDS
        {
            get
            {
                return groupIDS;
            }
        }
    }
}
