/*
 * Records one quality-control point. It holds when the point was taken, by whom, and whether a new
 * ampoule was opened. It also holds the per-parameter results, a per-parameter control-line status
 * map, an identifier and a display flag. The copy constructor, also used by Clone, clones each
 * parameter result and copies the status map into a new dictionary, so the copy's collections can
 * change without touching the source. Equals compares every field, the collections through
 * CollectionAdditory helpers, and the == and != operators defer to ObjectHelper.Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控点
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCPointInfo
    {
        /// <summary>
        /// QC点时间
        /// </summary>
        private DateTime time = DateTime.MinValue;
        /// <summary>
        /// 是否为新安瓿
        /// </summary>
        private bool isNewBottle;
        /// <summary>
        /// 操作者
        /// </summary>
        private string operater;
        /// <summary>
        /// 质控点检测结果
        /// </summary>
        private List<QCPointParamFinalResult> paramResults;
        /// <summary>
        /// QC点参数的控线状态
        /// </summary>
        /// <remarks>
        /// 用于快速查看所有通道中是否各参数在任何一个通道中超出了控线。
        /// </remarks>
        private Dictionary<string, QCPointControlStatus> paramControlStatus;
        /// <summary>
        /// 唯一标识
        /// </summary>
        private string identifier;

        /// <summary>
        /// 是否显示
        /// </summary>
        private bool show;

        /// <summary>
        /// 初始化QCPointInfo实例。
        /// </summary>
        public QCPointInfo()
        {
        }

        /// <summary>
        /// 初始化QCPointInfo实例。
        /// </summary>
        public QCPointInfo(QCPointInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // Scalar fields and strings are assigned directly; only the two collections below get
            // new instances.
            this.identifier = src.identifier;
            this.time = src.time;
            this.isNewBottle = src.isNewBottle;
            this.operater = src.operater;
            // A null list stays null; otherwise each element is cloned, so editing a result in the
            // copy leaves the source alone.
            this.paramResults = src.paramResults == null ? null : src.paramResults.Select(r => (QCPointParamFinalResult)r.Clone()).ToList();
            // Entries go into a new dictionary built with the default key comparer, so adding or
            // removing entries in either object does not affect the other.
            this.paramControlStatus = src.paramControlStatus == null ? null : src.paramControlStatus.ToDictionary(p => p.Key, p => p.Value);
            this.show = src.show;
        }

        /// <summary>
        /// QC点时间
        /// </summary>
        [DataMember]
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// 是否为新安瓿
        /// </summary>
        [DataMember]
        public bool IsNewBottle
        {
            get { return isNewBottle; }
            set { isNewBottle = value; }
        }

        /// <summary>
        /// 操作者
        /// </summary>
        [DataMember]
        public string Operater
        {
            get { return operater; }
            set { operater = value; }
        }

        /// <summary>
        /// 质控点检测结果
        /// </summary>
        [DataMember]
        public List<QCPointParamFinalResult> ParamResults
        {
            get { return paramResults; }
            set { paramResults = value; }
        }

        /// <summary>
        /// QC点参数的控线状态
        /// </summary>
        /// <remarks>
        /// 用于快速查看所有通道中是否各参数在任何一个通道中超出了控线。
        /// </remarks>
        [DataMember]
        public Dictionary<string, QCPointControlStatus> ParamControlStatus
        {
            get { return paramControlStatus; }
            set { paramControlStatus = value; }
        }

        /// <summary>
        /// 唯一标识
        /// </summary>
        [DataMember]
        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        [DataMember]
        public bool Show
        {
            get { return show; }
            set { show = value; }
        }

        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCPointInfo obj1, QCPointInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCPointInfo obj1, QCPointInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region 克隆

        /// <summary>
        /// 克隆质控点。
        /// </summary>
        public object Clone()
        {
            return new QCPointInfo(this);
        }
        #endregion

        #region 比较

        /// <summary>
        /// 比较两个质控点是否相等。
        /// </summary>
        public bool Equals(QCPointInfo other)
        {
            // A null argument gives false. Identity is not checked first, so an object equals
            // itself only through the full comparison.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Time compares to the tick. Operator and identifier compare as strings, with null
            // equal to null. The result list and status map are compared through the
            // CollectionAdditory helpers.
            return this.time == other.time
                && this.isNewBottle == other.isNewBottle
                && string.Equals(this.operater, other.operater)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.paramResults, other.paramResults)
                && this.show == other.show
                && CollectionAdditory.DictionaryEqualsIncludingNull(this.paramControlStatus, other.paramControlStatus)
                && string.Equals(this.identifier, other.identifier)
                ;
        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCPointInfo);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            // Only the operator feeds the hash, and Equals also requires equal operators, so equal
            // points hash alike; a null operator hashes to 0.
            return this.operater == null ? 0 : this.operater.GetHashCode();
        }
        #endregion
    }
}
