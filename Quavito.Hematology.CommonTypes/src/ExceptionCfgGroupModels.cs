/*
 * Holds the exception models of one rule model ID. Both building constructors and Clone store new
 * lists of element clones, so an instance never shares ExceptionModel objects with its source. The
 * ExceptionModels setter, by contrast, keeps the list it is given. Equality asks
 * CollectionAdditory.UniqueCollectionEquals about the two lists and compares RuleModelID.
 * RelatedNodeID and RelateCfgGroup are neither copied nor compared, and the hash is just the
 * element count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 异常规则用组模型集合
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ExceptionCfgGroupModels : RuleModelBase, ICloneable, IEquatable<ExceptionCfgGroupModels>
    {
        /// <summary>
        /// 异常模型集合
        /// </summary>
        private List<ExceptionModel> exceptionModels = new List<ExceptionModel>();

        /// <summary>
        /// 初始化ExceptionCfgGroupModels实例
        /// </summary>
        public ExceptionCfgGroupModels()
        {
            this.exceptionModels = new List<ExceptionModel>();
        }

        /// <summary>
        /// 初始化ExceptionCfgGroupModels实例
        /// </summary>
        /// <param name="srcExceptionModels">异常模型组</param>
        /// <param name="srcRuleModelID">规则ID</param>
        public ExceptionCfgGroupModels(List<ExceptionModel> srcExceptionModels, string srcRuleModelID)
            : base(srcRuleModelID)
        {
            // Enumerable.Select throws ArgumentNullException for a null list. A null element
            // throws NullReferenceException inside the lambda.
            this.exceptionModels = srcExceptionModels.Select(m => { return (ExceptionModel)m.Clone(); }).ToList();
        }

        /// <summary>
        /// 初始化ExceptionCfgGroupModels的副本
        /// </summary>
        /// <param name="src">要拷贝的实例</param>
        public ExceptionCfgGroupModels(ExceptionCfgGroupModels src)
            :base(ReferenceEquals(src, null) ? null : src.RuleModelID)
        {
            // The base call runs before this body, so the conditional there avoids touching a null
            // source and this check raises the exception.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.ExceptionModels = src.ExceptionModels.Select(m => { return (ExceptionModel)m.Clone(); }).ToList();
        }

        /// <summary>
        /// 获取或设置异常模型组
        /// </summary>
        [DataMember]
        public List<ExceptionModel> ExceptionModels
        {
            get { return this.exceptionModels; }
            // The setter keeps the caller's list without copying, so later changes to that list
            // show through.
            set { this.exceptionModels = value; }
        }

        /// <summary>
        /// 判断等式 ==
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public static bool operator ==(ExceptionCfgGroupModels obj1, ExceptionCfgGroupModels obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断不等式 !=
        /// </summary>
        /// <param name="obj1">左运算数</param>
        /// <param name="obj2">右运算数</param>
        /// <returns>返回false-相等，否则为true</returns>
        public static bool operator !=(ExceptionCfgGroupModels obj1, ExceptionCfgGroupModels obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 返回对象副本实例
        /// </summary>
        /// <returns>克隆得到的新实例</returns>
        public override object Clone()
        {
            return new ExceptionCfgGroupModels(this);
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="other">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public bool Equals(ExceptionCfgGroupModels other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // The list comparison runs first; RuleModelID is checked only when it passes.
            return CollectionAdditory.UniqueCollectionEquals(this.ExceptionModels, other.ExceptionModels)
                && this.RuleModelID == other.RuleModelID;
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj">比较数</param>
        /// <returns>返回true-相等，否则为false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ExceptionCfgGroupModels);
        }

        /// <summary>
        /// 返回当前对象的散列，散列相等的对象不一定相等，但相等的对象散列一定相等
        /// </summary>
        /// <returns>返回当前对象的hashcode</returns>
        public override int GetHashCode()
        {
            // Only the count feeds the hash: two groups with three models each hash alike whatever
            // the models are.
            return this.ExceptionModels.Count;
        }
    }
}
