/*
 * Keeps the RuleCtrModel entries of the forced microscopy rule for one rule model ID. Construction
 * from a list, copy construction and Clone all build new lists of cloned entries, while the
 * ForceMicroCheckModels setter stores the given list itself. Two instances are equal when
 * CollectionAdditory.UniqueCollectionEquals accepts their lists and their RuleModelID matches. The
 * node and config-group links from RuleModelBase are left out of both copying and comparison. The
 * hash is only the entry count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 强制镜检规则用组模型集合
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ForceMicroCheckGroupModels : RuleModelBase, ICloneable, IEquatable<ForceMicroCheckGroupModels>
    {
        /// <summary>
        /// 强制镜检模型集合
        /// </summary>
        private List<RuleCtrModel> forceMicroCheckModels = new List<RuleCtrModel>();

        /// <summary>
        /// 初始化ForceMicroCheckGroupModels实例
        /// </summary>
        public ForceMicroCheckGroupModels()
        {
            this.forceMicroCheckModels = new List<RuleCtrModel>();
        }

        /// <summary>
        /// 初始化ForceMicroCheckGroupModels实例
        /// </summary>
        /// <param name="srcForceMicroCheckModels">强制镜检模型组</param>
        /// <param name="srcRuleModelID">规则ID</param>
        public ForceMicroCheckGroupModels(List<RuleCtrModel> srcForceMicroCheckModels, string srcRuleModelID)
            : base(srcRuleModelID)
        {
            // A null source list makes Select throw ArgumentNullException, and a null entry fails
            // inside the lambda when Clone is called on it.
            this.forceMicroCheckModels = srcForceMicroCheckModels.Select(m => { return (RuleCtrModel)m.Clone(); }).ToList();
        }

        /// <summary>
        /// 初始化ForceMicroCheckGroupModels的副本
        /// </summary>
        /// <param name="src">要拷贝的实例</param>
        public ForceMicroCheckGroupModels(ForceMicroCheckGroupModels src)
            : base(ReferenceEquals(src, null) ? null : src.RuleModelID)
        {
            // The base initializer executes before this body and reads RuleModelID only behind the
            // null test. That leaves this check to report a null source.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Each entry is cloned, so editing a RuleCtrModel in the copy leaves the source's
            // entry unchanged.
            this.ForceMicroCheckModels = src.ForceMicroCheckModels.Select(m => { return (RuleCtrModel)m.Clone(); }).ToList();
        }

        /// <summary>
        /// 获取或设置强制镜检模型组
        /// </summary>
        [DataMember]
        public List<RuleCtrModel> ForceMicroCheckModels
        {
            get { return this.forceMicroCheckModels; }
            set { this.forceMicroCheckModels = value; }
        }

        /// <summary>
        /// 判断等式 ==
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public static bool operator ==(ForceMicroCheckGroupModels obj1, ForceMicroCheckGroupModels obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断不等式 !=
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回false-相等，否则为true</returns>
        public static bool operator !=(ForceMicroCheckGroupModels obj1, ForceMicroCheckGroupModels obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 返回对象副本实例
        /// </summary>
        /// <returns>克隆得到的新实例</returns>
        public override object Clone()
        {
            return new ForceMicroCheckGroupModels(this);
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="other">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public bool Equals(ForceMicroCheckGroupModels other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // Order and duplicate handling of the list comparison are up to
            // UniqueCollectionEquals. Lists that compare equal still fail here when RuleModelID
            // differs, and null versus empty counts as different.
            return CollectionAdditory.UniqueCollectionEquals(this.ForceMicroCheckModels, other.ForceMicroCheckModels)
                && this.RuleModelID == other.RuleModelID;
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ForceMicroCheckGroupModels);
        }

        /// <summary>
        /// 返回当前对象的散列，散列相等的对象不一定相等，但相等的对象散列一定相等
        /// </summary>
        /// <returns>返回当前对象的hashcode</returns>
        public override int GetHashCode()
        {
            // The hash ignores content: any two instances with the same entry count share a hash.
            return this.ForceMicroCheckModels.Count;
        }
    }
}
