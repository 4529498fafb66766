/*
 * Defines serialisable data-contract types for consistency groups. A location holds an identifier,
 * a name and a repository. Group info and the filter condition carry instruments with a target
 * flag, a target type, parameter ranges, a date window and optional limits. The group model
 * carries instruments, ranges, samples and rack orders. Most types define value equality over
 * their fields, route == and != through ObjectHelper.Equals, and hash on one of the compared
 * fields. Equality nests: a filter condition compares its GroupInfo with ==, which in turn
 * compares its GroupLocation with ==. Clone depth differs by type, as noted at each Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    #region ConsistencyGroupInfomation

    /// <summary>
    /// 质控品分组位置类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupLoaction : IEquatable<ConsistencyGroupLoaction>
    {
        /// <summary>
        /// 主仓库名称
        /// </summary>
        public const string MasterRepositoryName = "master";

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyGroupLoaction()
        {
            // A default location starts with empty strings, so GetHashCode can hash GroupIdentify.
            // RepositoryName is empty rather than "master", so IsMasterLoaction is false here,
            // unlike the Empty location.
            RepositoryName = string.Empty;
            GroupIdentify = string.Empty;
            GroupName = string.Empty;
        }

        /// <summary>
        /// 构造函数-标识，组别和仓库名
        /// </summary>
        /// <param name="identifier">指定的标识</param>
        /// <param name="groupName">指定的分组名</param>
        /// <param name="repository">指定的仓库</param>
        public ConsistencyGroupLoaction(string identifier, string groupName, string repository)
        {
            // The arguments are stored exactly as given. No null check is made, so a null
            // identifier makes GetHashCode throw later.
            this.GroupIdentify = identifier;
            this.GroupName = groupName;
            this.RepositoryName = repository;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src">对象</param>
        public ConsistencyGroupLoaction(ConsistencyGroupLoaction src)
        {
            // Only immutable strings are copied, so the new location is fully independent of src.
            // A null src throws a NullReferenceException on the first read.
            this.GroupIdentify = src.GroupIdentify;
            this.GroupName = src.GroupName;
            this.RepositoryName = src.RepositoryName;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 仓库名称
        /// </summary>
        [DataMember]
        public string RepositoryName { get; set; }
        /// <summary>
        /// 标识
        /// </summary>
        [DataMember]
        public string GroupIdentify { get; set; }
        /// <summary>
        /// 分组名称
        /// </summary>
        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// 是否是master(即默认配置文件)
        /// </summary>
        [DataMember]
        public bool IsMasterLoaction
        {
            get
            {
                // String == is an ordinal, case-sensitive comparison. A RepositoryName of "master"
                // gives true, while "Master" or " master" gives false.
                return (this.RepositoryName == MasterRepositoryName);
            }
            // An assigned value, including one read back during deserialisation, is discarded. The
            // flag always follows RepositoryName.
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// 获取空的位置信息
        /// </summary>
        /// <returns>Empty</returns>
        public static ConsistencyGroupLoaction Empty
        {
            get
            {
                // Each read builds a new instance in the master repository, so a caller can change
                // the result without affecting any other user of Empty.
                return new ConsistencyGroupLoaction(string.Empty, string.Empty, MasterRepositoryName);
            }
        }

        /// <summary>
        /// 比较两个质控分组位置信息是否相等（==）
        /// </summary>
        /// <param name="obj1">ConsistencyGroupLoaction  位置信息1</param>
        /// <param name="obj2">ConsistencyGroupLoaction  位置信息2</param>
        /// <returns>
        /// 两个位置信息相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator ==(ConsistencyGroupLoaction obj1, ConsistencyGroupLoaction obj2)
        {
            // Both operators delegate to ObjectHelper.Equals, and != is exactly its negation.
            // Comparing with == inside this class's Equals would therefore pass back through that
            // helper.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较两个质控分组位置信息是否不相等（！=）
        /// </summary>
        /// <param name="obj1">ConsistencyGroupLoaction  位置信息1</param>
        /// <param name="obj2">ConsistencyGroupLoaction  位置信息2</param>
        /// <returns>
        /// 两个位置信息不相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator !=(ConsistencyGroupLoaction obj1, ConsistencyGroupLoaction obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<ConsistencyGroupLoaction> 成员

        public bool Equals(ConsistencyGroupLoaction other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All three strings must match ordinally. Two locations that differ only in GroupName,
            // or only in repository, are therefore unequal.
            return (this.GroupIdentify == other.GroupIdentify
                    && this.GroupName == other.GroupName
                    && this.RepositoryName == other.RepositoryName);
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            // Any object that is not a ConsistencyGroupLoaction becomes null through "as" and so
            // compares unequal.
            return Equals(obj as ConsistencyGroupLoaction);
        }

        public override int GetHashCode()
        {
            // Only GroupIdentify feeds the hash. Because Equals requires equal identifiers, equal
            // locations share a hash, and locations that differ only in name or repository collide
            // on purpose.
            return this.GroupIdentify.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// 设备类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupInstrumentInfo
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyGroupInstrumentInfo()
        {
            // New instruments start with empty text and are not the target. GetTargetInstrument
            // skips an instrument until IsTargetIvd is set.
            SerialNo = string.Empty;
            Name = string.Empty;
            IsTargetIvd = false;
        }
        #endregion


        #region 属性
        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember]
        public string SerialNo { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 值定标
        /// </summary>
        [DataMember]
        public bool IsTargetIvd { get; set; }
        #endregion
    }

    /// <summary>
    /// 质控分组信息类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupInfo : ICloneable, IEquatable<ConsistencyGroupInfo>
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyGroupInfo()
        {
            // A new group starts in the master repository through ConsistencyGroupLoaction.Empty,
            // uses TargetIvdResult, and has empty, non-null lists, so GetTargetInstrument and
            // Clone work on it directly.
            GroupLocation = ConsistencyGroupLoaction.Empty;
            IvdInfos = new List<ConsistencyGroupInstrumentInfo>();
            TargetType = TargetValueType.TargetIvdResult;
            ParamRangeInfos = new List<ConsistencyGroupInControlParamRange>();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 位置信息
        /// </summary>
        [DataMember]
        public ConsistencyGroupLoaction GroupLocation { get; set; }

        /// <summary>
        /// 所选择的设备信息
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupInstrumentInfo> IvdInfos { get; set; }

        /// <summary>
        /// 范围和状态
        /// </summary>
        [DataMember]
        public TargetValueType TargetType { get; set; }
        /// <summary>
        /// 满迪项目及通道范围
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupInControlParamRange> ParamRangeInfos { get; set; }
        #endregion

        #region 方法
        /// <summary>
        /// 比较两个状态配置文件是否相等（==）
        /// </summary>
        /// <param name="obj1">ConsistencyGroupInfo  配置文件1</param>
        /// <param name="obj2">ConsistencyGroupInfo  配置文件2</param>
        /// <returns>
        /// 两个配置文件相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator ==(ConsistencyGroupInfo obj1, ConsistencyGroupInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较两个状态配置文件是否不相等（！=）
        /// </summary>
        /// <param name="obj1">ConsistencyGroupInfo  配置文件1</param>
        /// <param name="obj2">ConsistencyGroupInfo  配置文件2</param>
        /// <returns>
        /// 两个配置文件不相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator !=(ConsistencyGroupInfo obj1, ConsistencyGroupInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 获取目标定值设备
        /// </summary>
        /// <returns>设备序列号</returns>
        public string GetTargetInstrument()
        {
            // A target instrument exists only for the TargetIvdResult type and a non-empty list.
            // Any other target type, a null list or an empty list gives an empty string, never
            // null.
            if (TargetType != TargetValueType.TargetIvdResult
                || IvdInfos == null || IvdInfos.Count <= 0)
            {
                return string.Empty;
            }
            // The first flagged instrument wins. If the list holds A (not flagged), B (flagged)
            // and C (flagged), the result is B's SerialNo. If none is flagged, the result is an
            // empty string.
            foreach (ConsistencyGroupInstrumentInfo consistencyGroupInstrumentInfo in IvdInfos)
            {
                if (consistencyGroupInstrumentInfo.IsTargetIvd)
                {
                    return consistencyGroupInstrumentInfo.SerialNo;
                }
            }
            return string.Empty;
        }

        #endregion

        #region ICloneable members
        public object Clone()
        {
            // The location is deep-copied, but the two lists are new List objects that hold the
            // same element references. Editing an instrument in the clone therefore also edits it
            // in the original. The List copy constructor rejects a null list, so both lists must
            // be set.
            return new ConsistencyGroupInfo()
            {
                GroupLocation = new ConsistencyGroupLoaction(this.GroupLocation),
                IvdInfos = new List<ConsistencyGroupInstrumentInfo>(this.IvdInfos),
                TargetType = this.TargetType,
                ParamRangeInfos = new List<ConsistencyGroupInControlParamRange>(this.ParamRangeInfos),
            };
        }
        #endregion

        #region IEquatable<ConsistencyGroupInfo> 成员

        public bool Equals(ConsistencyGroupInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The location is compared with its == operator, and the two lists with
            // CollectionAdditory.UniqueCollectionEqualsIncludingNull. TargetType is a plain enum
            // comparison.
            return (this.GroupLocation == other.GroupLocation
                    && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.IvdInfos, other.IvdInfos)
                    && this.TargetType == other.TargetType
                    && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ParamRangeInfos, other.ParamRangeInfos)
                    );
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            return Equals(obj as ConsistencyGroupInfo);
        }

        public override int GetHashCode()
        {
            // The hash reaches through GroupLocation, so GroupLocation and its GroupIdentify must
            // be non-null.
            return this.GroupLocation.GroupIdentify.GetHashCode();
        }
        #endregion
    }


    /// <summary>
    /// 质控创建过滤条件
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyFilterCondition : IEquatable<ConsistencyFilterCondition>, ICloneable
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyFilterCondition()
        {
            // GroupInfo starts as a new default group, so GetHashCode and Clone can reach
            // GroupLocation without a null.
            this.GroupInfo = new ConsistencyGroupInfo();
            // Both dates are truncated to midnight. If DateTimeHelper.Now is day D at 15:20,
            // StartDate becomes D−30 at 00:00 and EndDate becomes D at 00:00.
            this.StartDate = DateTimeHelper.Now.AddDays(-30).Date;
            this.EndDate = DateTimeHelper.Now.Date;
            this.FilterParam = string.Empty;
            this.ParamUnit = string.Empty;
            // Both limits start unset. Under lifted nullable equality, two null limits are equal,
            // while null compared with 0.0 is unequal.
            this.ParamDowmLimit = null;
            this.ParamUpLimit = null;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 位置信息
        /// </summary>
        [DataMember]
        public ConsistencyGroupInfo GroupInfo { get; set; }

        /// <summary>
        /// 报告起始日期
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 报告结束日期
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 过滤的参数
        /// </summary>
        [DataMember]
        public string FilterParam { get; set; }

        /// <summary>
        /// 过滤的参数单位
        /// </summary>
        [DataMember]
        public string ParamUnit { get; set; }

        /// <summary>
        /// 过滤参数的最小值
        /// </summary>
        [DataMember]
        public double? ParamDowmLimit { get; set; }

        /// <summary>
        /// 过滤参数的最大值
        /// </summary>
        [DataMember]
        public double? ParamUpLimit { get; set; }

        #endregion

        #region 方法
        /// <summary>
        /// 比较两个过滤条件是否相等（==）
        /// </summary>
        /// <param name="obj1">ConsistencyFilterCondition  过滤条件1</param>
        /// <param name="obj2">ConsistencyFilterCondition  过滤条件2</param>
        /// <returns>
        /// 两个过滤条件相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator ==(ConsistencyFilterCondition obj1, ConsistencyFilterCondition obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较两个过滤条件是否不相等（！=）
        /// </summary>
        /// <param name="obj1">ConsistencyFilterCondition  过滤条件1</param>
        /// <param name="obj2">ConsistencyFilterCondition  过滤条件2</param>
        /// <returns>
        /// 两个过滤条件不相等则返回 true，否则返回 false
        /// </returns>
        public static bool operator !=(ConsistencyFilterCondition obj1, ConsistencyFilterCondition obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IEquatable<ConsistencyFilterCondition> members
        public bool Equals(ConsistencyFilterCondition other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // GroupInfo is compared with ConsistencyGroupInfo's ==. DateTime == compares ticks
            // only, so two equal times with different Kind still match. The nullable limits use
            // lifted equality, so both null counts as equal.
            return
                (
                    this.GroupInfo == other.GroupInfo
                    && this.StartDate == other.StartDate
                    && this.EndDate == other.EndDate
                    && this.FilterParam == other.FilterParam
                    && this.ParamUnit == other.ParamUnit
                    && this.ParamDowmLimit == other.ParamDowmLimit
                    && this.ParamUpLimit == other.ParamUpLimit
                );
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            return Equals(obj as ConsistencyFilterCondition);
        }

        public override int GetHashCode()
        {
            // The hash uses only the group identifier. This requires GroupInfo and its
            // GroupLocation to be non-null, which the constructor guarantees until a caller
            // replaces them.
            return this.GroupInfo.GroupLocation.GroupIdentify.GetHashCode();
        }
        #endregion

        #region ICloneable members
        public object Clone()
        {
            // The object initialiser runs the default constructor first, which reads
            // DateTimeHelper.Now and builds a throwaway GroupInfo before every property is
            // overwritten. GroupInfo is cloned through its own Clone, so its location is
            // independent but its list elements are shared. The rest are value types or strings.
            return new ConsistencyFilterCondition()
            {
                GroupInfo = (ConsistencyGroupInfo)this.GroupInfo.Clone(),
                StartDate = this.StartDate,
                EndDate = this.EndDate,
                FilterParam = this.FilterParam,
                ParamUnit = this.ParamUnit,
                ParamDowmLimit = this.ParamDowmLimit,
                ParamUpLimit = this.ParamUpLimit
            };
        }
        #endregion
    }


    #endregion


    #region ConsistencyInfomation

    /// <summary>
    /// 状态关联IVD信息类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupIVDInfo : ICloneable, IEquatable<ConsistencyGroupIVDInfo>
    {
        #region private fields
        /// <summary>
        /// IVD串口号字段
        /// </summary>
        private string serialNo = string.Empty;

        /// <summary>
        /// 目标值以IVD标志字段
        /// </summary>
        private bool isTargetIvd = false;
        #endregion

        #region Public properties
        /// <summary>
        /// IVD设备串号
        /// </summary>
        [DataMember]
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// 目标值以IVD标志 默认为 false
        /// </summary>
        [DataMember]
        public bool IsTargetIvd
        {
            get
            {
                return this.isTargetIvd;
            }
            set
            {
                this.isTargetIvd = value;
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆后的对象</returns>
        public object Clone()
        {
            // The private fields are copied directly. Both are a string and a bool, so the copy
            // shares nothing mutable with the source.
            ConsistencyGroupIVDInfo ivdInfo = new ConsistencyGroupIVDInfo();
            ivdInfo.serialNo = this.serialNo;
            ivdInfo.isTargetIvd = this.isTargetIvd;
            return ivdInfo;
        }
        #endregion

        #region IEquatable<ConsistencyGroupIVDInfo> Members

        /// <summary>
        /// 相等比较
        /// </summary>
        /// <param name="other">比较对象</param>
        /// <returns>比较结果 true相等  false不等</returns>
        public bool Equals(ConsistencyGroupIVDInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Both the serial number, compared ordinally, and the target flag must match. The same
            // serial with a different flag is unequal.
            return this.serialNo == other.serialNo
                    && this.isTargetIvd == other.isTargetIvd;
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyGroupIVDInfo);
        }

        public override int GetHashCode()
        {
            // A null SerialNo hashes to 0 instead of throwing, so an instance with a null serial
            // can still sit in a hashed collection.
            if (SerialNo == null)
            {
                return 0;
            }
            return SerialNo.GetHashCode();
        }

        public override string ToString()
        {
            // Formats the class label, the serial number and the flag with the current culture, so
            // the text form of the bool follows the current culture.
            return string.Format(CultureInfo.CurrentCulture
                                 , "{0}( SerialNo = {1}, IsTargetIvd = {2}"
                                 , "ConsistencyGroupIVDInfo"
                                 , this.serialNo
                                 , this.isTargetIvd);
        }
        #endregion

        #region Operator Overloads
        /// <summary>
        /// 重载相等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator ==(ConsistencyGroupIVDInfo obj1, ConsistencyGroupIVDInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator !=(ConsistencyGroupIVDInfo obj1, ConsistencyGroupIVDInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion
    }

    /// <summary>
    /// 质控品分组配置文件配置文件类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupModel : ICloneable, IEquatable<ConsistencyGroupModel>
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyGroupModel()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="groupIdentifier">分组标识</param>
        /// <param name="groupName">分组名称</param>
        /// <param name="ivds">状态关联设备的列表</param>
        /// <param name="targetValType">目标值的类型</param>
        /// <param name="consistencyGroupInControlParamRangeSet">一致性质控范围</param>
        /// <param name="consistencySampleSet">样本信息</param>
        /// <param name="consistencyGroupRackOrderSet">架号信息</param>
        public ConsistencyGroupModel(string groupIdentifier, string groupName, List<ConsistencyGroupIVDInfoDto> ivds, TargetValueType targetValType, List<ConsistencyGroupInControlParamRange> consistencyGroupInControlParamRangeSet, List<ConsistencyGroupSampleInfo> consistencySampleSet, List<ConsistencyGroupRackOrder> consistencyGroupRackOrderSet)
        {
            // A null name and an empty name are both rejected with ArgumentNullException.
            // groupIdentifier is not checked, so it may be null or empty.
            if (string.IsNullOrEmpty(groupName))
            {
                throw new ArgumentNullException("groupName");
            }

            this.groupIdentifier = groupIdentifier;
            this.groupName = groupName;
            // The lists are stored by reference, not copied, so later changes the caller makes to
            // them show up in this model.
            this.Ivds = ivds;
            this.targetValType = targetValType;
            this.consistencyGroupInControlParamRangeSet = consistencyGroupInControlParamRangeSet;
            this.consistencyGroupSampleInfoSet = consistencySampleSet;
            this.consistencyGroupRackOrderSet = consistencyGroupRackOrderSet;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcConsistencyGroupInfo">
        /// 状态配置文件
        /// </param>
        public ConsistencyGroupModel(ConsistencyGroupModel srcConsistencyGroupInfo)
        {
            // A null source is rejected before any field is read.
            if (null == srcConsistencyGroupInfo)
            {
                throw new ArgumentNullException("srcConsistencyGroupInfo");
            }

            this.groupIdentifier = srcConsistencyGroupInfo.groupIdentifier;
            this.groupName = srcConsistencyGroupInfo.groupName;
            // Each list is deep-copied by cloning every element into a new list. A null list stays
            // null. This differs from ConsistencyGroupInfo.Clone, which shares its list elements.
            this.Ivds = srcConsistencyGroupInfo.ivds == null ? null : srcConsistencyGroupInfo.ivds.Select(n => (ConsistencyGroupIVDInfoDto)n.Clone()).ToList();
            this.targetValType = srcConsistencyGroupInfo.targetValType;
            this.consistencyGroupInControlParamRangeSet = srcConsistencyGroupInfo.consistencyGroupInControlParamRangeSet == null ? null : srcConsistencyGroupInfo.consistencyGroupInControlParamRangeSet.Select(n => (ConsistencyGroupInControlParamRange)n.Clone()).ToList();
            this.consistencyGroupSampleInfoSet = srcConsistencyGroupInfo.consistencyGroupSampleInfoSet == null ? null : srcConsistencyGroupInfo.consistencyGroupSampleInfoSet.Select(n => (ConsistencyGroupSampleInfo)n.Clone()).ToList();
            this.consistencyGroupRackOrderSet = srcConsistencyGroupInfo.consistencyGroupRackOrderSet == null ? null : srcConsistencyGroupInfo.consistencyGroupRackOrderSet.Select(n => (ConsistencyGroupRackOrder)n.Clone()).ToList();
        }
        #endregion

        #region Fields

        /// <summary>
        /// 状态标识
        /// </summary>
        private string groupIdentifier = string.Empty;

        /// <summary>
        /// 状态名称
        /// </summary>
        private string groupName = string.Empty;

        /// <summary>
        /// 状态关联设备的列表
        /// </summary>
        private List<ConsistencyGroupIVDInfoDto> ivds = new List<ConsistencyGroupIVDInfoDto>();

        /// <summary>
        /// 一致性质控目标设备类型 默认为 分析仪一致性设备状态
        /// </summary>
        private TargetValueType targetValType = TargetValueType.TargetIvdResult;

        /// <summary>
        /// 一致性质控范围
        /// </summary>
        private List<ConsistencyGroupInControlParamRange> consistencyGroupInControlParamRangeSet = new List<ConsistencyGroupInControlParamRange>();

        /// <summary>
        /// 样本信息
        /// </summary>
        private List<ConsistencyGroupSampleInfo> consistencyGroupSampleInfoSet = new List<ConsistencyGroupSampleInfo>();

        /// <summary>
        /// 架号信息
        /// </summary>
        private List<ConsistencyGroupRackOrder> consistencyGroupRackOrderSet = new List<ConsistencyGroupRackOrder>();
        #endregion

        #region Properties
        /// <summary>
        /// 获取或设置状态分组名称
        /// </summary>
        [DataMember]
        public string GroupName
        {
            get
            {
                return this.groupName;
            }
            set
            {
                this.groupName = value;
            }
        }

        /// <summary>
        /// 获取或设置状态关联设备的列表
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupIVDInfoDto> Ivds
        {
            get
            {
                return this.ivds;
            }
            set
            {
                this.ivds = value;
            }
        }

        /// <summary>
        /// 获取或设置目标值的类型
        /// </summary>
        [DataMember]
        public TargetValueType TargetValType
        {
            get
            {
                return this.targetValType;
            }
            set
            {
                this.targetValType = value;
            }
        }

        /// <summary>
        /// 获取或设置一致性质控范围
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupInControlParamRange> ConsistencyGroupInControlParamRangeSet
        {
            get
            {
                return this.consistencyGroupInControlParamRangeSet;
            }
            set
            {
                this.consistencyGroupInControlParamRangeSet = value;
            }
        }


        /// <summary>
        /// 获取或设置一致性质控样本信息
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupSampleInfo> ConsistencyGroupSampleInfoSet
        {
            get
            {
                return this.consistencyGroupSampleInfoSet;
            }
            set
            {
                this.consistencyGroupSampleInfoSet = value;
            }
        }

        /// <summary>
        /// 获取或设置架号信息
        /// </summary>
        [DataMember]
        public List<ConsistencyGroupRackOrder> ConsistencyGroupRackOrderSet
        {
            get
            {
                return this.consistencyGroupRackOrderSet;
            }
            set
            {
                this.consistencyGroupRackOrderSet = value;
            }
        }

        /// <summary>
        /// 获取或设置状态标识
        /// </summary>
        [DataMember]
        public string GroupIdentifier
        {
            get
            {
                return this.groupIdentifier;
            }
            set
            {
                this.groupIdentifier = value;
            }
        }
        #endregion


        #region ICloneable Members
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆之后的对象</returns>
        public object Clone()
        {
            // Cloning goes through the copy constructor, so the clone shares no list or list
            // element with this model.
            return new ConsistencyGroupModel(this);
        }
        #endregion


        #region IEquatable<ConsistencyGroupInfo> Members
        /// <summary>
        /// 判断实体内容是否相同
        /// </summary>
        /// <param name="other">需要比较的目标对象</param>
        /// <returns>判断的结果</returns>
        public bool Equals(ConsistencyGroupModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All seven fields must match. The four lists are compared with
            // CollectionAdditory.UniqueCollectionEqualsIncludingNull, and the strings and enum
            // with ==.
            if (groupIdentifier == other.groupIdentifier
                && groupName == other.groupName
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(Ivds, other.Ivds)
                && targetValType == other.targetValType
                 && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.consistencyGroupInControlParamRangeSet, other.consistencyGroupInControlParamRangeSet)
                 && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.consistencyGroupSampleInfoSet, other.consistencyGroupSampleInfoSet)
                 && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.consistencyGroupRackOrderSet, other.consistencyGroupRackOrderSet)
                )
            {
                return true;
            }

            return false;
        }
        #endregion

        #region object members

        /// <summary>
        /// 判断实体内容是否相同
        /// </summary>
        /// <param name="obj">需要比较的目标对象</param>
        /// <returns>判断的结果</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyGroupModel);
        }

        /// <summary>
        /// 获取hash碼
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // GroupName is one of the fields Equals compares, so equal models hash alike. Models
            // that differ only in other fields share a hash.
            return this.GroupName.GetHashCode();
        }
        #endregion

        #region Operator Overloads
        /// <summary>
        /// 判断对象的唯一
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>是否相等</returns>
        public static bool operator ==(ConsistencyGroupModel obj1, ConsistencyGroupModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断对象的唯一
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>是否不相等</returns>
        public static bool operator !=(ConsistencyGroupModel obj1, ConsistencyGroupModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion
    }

    /// <summary>
    /// 状态关联IVD信息类
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupIVDInfoDto : ICloneable, IEquatable<ConsistencyGroupIVDInfoDto>
    {
        #region private fields
        /// <summary>
        /// IVD类型字段
        /// </summary>
        private IVDType ivdType;

        /// <summary>
        /// IVD串口号字段
        /// </summary>
        private string serialNo = string.Empty;

        /// <summary>
        /// 仪器类型字段
        /// </summary>
        private InstrumentType instrumentType;

        /// <summary>
        /// 目标值以IVD标志字段
        /// </summary>
        // 当状态中类型为目标值定标时，可设置其中一个IVD被作为目标仪器，作为该状态的目标值
        private bool isTargetIvd = false;
        #endregion

        #region Public properties
        /// <summary>
        /// IVD设备串号
        /// </summary>
        [DataMember]
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// IVD设备类型 IVD_None, IVD_Hematology, IVD_HemoRheo, IVD_Biochemistry, IVD_Immunity
        /// </summary>
        [DataMember]
        public IVDType IvdType
        {
            get
            {
                return this.ivdType;
            }
            set
            {
                this.ivdType = value;
            }
        }

        /// <summary>
        /// IVD设备类型 InstrumentType_Unknown,InstrumentType_Precise,InstrumentType_Standard,InstrumentType_Basic
        /// </summary>
        [DataMember]
        public InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
            set
            {
                this.instrumentType = value;
            }
        }

        /// <summary>
        /// 目标值以IVD标志 默认为 false
        /// </summary>
        [DataMember]
        public bool IsTargetIvd
        {
            get
            {
                return this.isTargetIvd;
            }
            set
            {
                this.isTargetIvd = value;
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆后的对象</returns>
        public object Clone()
        {
            // Every field is a value type or a string, so the field-by-field copy gives a fully
            // independent object. ConsistencyGroupModel's copy constructor relies on this Clone
            // for its deep copy.
            ConsistencyGroupIVDInfoDto ivdInfo = new ConsistencyGroupIVDInfoDto();
            ivdInfo.ivdType = this.ivdType;
            ivdInfo.serialNo = this.serialNo;
            ivdInfo.instrumentType = this.instrumentType;
            ivdInfo.isTargetIvd = this.isTargetIvd;

            return ivdInfo;
        }
        #endregion

        #region IEquatable<ConsistencyGroupIVDInfo> Members

        /// <summary>
        /// 相等比较
        /// </summary>
        /// <param name="other">比较对象</param>
        /// <returns>比较结果 true相等  false不等</returns>
        public bool Equals(ConsistencyGroupIVDInfoDto other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All four fields must match, so the same serial number under a different IVD type or
            // instrument type is unequal.
            return (this.ivdType == other.ivdType
                    && this.serialNo == other.serialNo
                    && this.instrumentType == other.instrumentType
                    && this.isTargetIvd == other.isTargetIvd);
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyGroupIVDInfoDto);
        }

        public override int GetHashCode()
        {
            // A null SerialNo hashes to 0. Equal objects always share a serial number, so their
            // hashes agree.
            if (SerialNo == null)
            {
                return 0;
            }
            return SerialNo.GetHashCode();
        }

        public override string ToString()
        {
            // Formats the two enums, the serial number and the target flag with the current
            // culture.
            return string.Format(CultureInfo.CurrentCulture
                                 , "{0}(IvdType={1}, SerialNo={2}, InstrumentType={3}), IsTargetIvd = {4}"
                                 , "ConsistencyGroupIVDInfo"
                                 , this.ivdType
                                 , this.serialNo
                                 , this.instrumentType
                                 , this.isTargetIvd);
        }
        #endregion

        #region Operator Overloads
        /// <summary>
        /// 重载相等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator ==(ConsistencyGroupIVDInfoDto obj1, ConsistencyGroupIVDInfoDto obj2)
        {
            // Both operators go through ObjectHelper.Equals, in the same way as the other types in
            // this file.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator !=(ConsistencyGroupIVDInfoDto obj1, ConsistencyGroupIVDInfoDto obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion
    }

    /// <summary>
    /// 架号信息
    /// </summary>
    [DataContract(Namespace = "http://labsystem.example/")]
    public class ConsistencyGroupRackOrder
    {
        #region Fields
        /// <summary>
        /// 质控样本架号
        /// </summary>       
        private int rackNo = -1;

        /// <summary>
        /// 架号分析模式；100:顶帽分析 500:开帽分析 600:ToB快速分析
        /// </summary>
        private string analyzeMode = string.Empty;

        #endregion

        #region propties
        /// <summary>
        /// 获取或设置架号
        /// </summary>
        [DataMember]
        public int RackNo
        {
            get
            {
                return this.rackNo;
            }
            set
            {
                this.rackNo = value;
            }
        }

        /// <summary>
        /// 获取或设置分析模式；100:顶帽分析 500:开帽分析
        /// </summary>
        [DataMember]
        public string AnalyzeMode
        {
            get
            {
                return this.analyzeMode;
            }
            set
            {
                this.analyzeMode = value;
            }
        }
        #endregion


        #region ICloneable Members
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆后的对象</returns>
        public object Clone()
        {
            // Both fields are an int and a string, so the copy is independent of the source.
            // ConsistencyGroupModel's copy constructor calls this for each rack order.
            ConsistencyGroupRackOrder rackOrder = new ConsistencyGroupRackOrder();
            rackOrder.rackNo = this.rackNo;
            rackOrder.analyzeMode = this.analyzeMode;

            return rackOrder;
        }
        #endregion

        #region IEquatable<ConsistencyGroupRackOrder> Members
        /// <summary>
        /// 相等比较
        /// </summary>
        /// <param name="other">比较对象</param>
        /// <returns>比较结果 true相等  false不等</returns>
        public bool Equals(ConsistencyGroupRackOrder other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The rack number and the ordinal analysis-mode string must both match. The same rack
            // number with a different mode is unequal.
            return (this.rackNo == other.rackNo
                    && this.analyzeMode == other.analyzeMode);
        }
        #endregion

        #region object members
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyGroupRackOrder);
        }

        public override int GetHashCode()
        {
            // An int hashes to its own value, so rack 5 hashes to 5, and orders that differ only
            // in mode collide.
            return this.RackNo.GetHashCode();
        }

        public override string ToString()
        {
            // Formats the class label, the rack number and the mode with the current culture.
            return string.Format(CultureInfo.CurrentCulture
                                 , "{0}(RackNo={1}, AnalyzeMode={2}"
                                 , "ConsistencyGroupRackOrder"
                                 , this.rackNo
                                 , this.analyzeMode);
        }
        #endregion

        #region Operator Overloads
        /// <summary>
        /// 重载相等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator ==(ConsistencyGroupRackOrder obj1, ConsistencyGroupRackOrder obj2)
        {
            // Equality goes through ObjectHelper.Equals, in the same way as the other types in
            // this file.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等比较运算符
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator !=(ConsistencyGroupRackOrder obj1, ConsistencyGroupRackOrder obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion
    }

    #endregion
}
