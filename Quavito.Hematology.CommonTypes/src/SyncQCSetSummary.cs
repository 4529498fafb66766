/*
 * Carries one quality-control setup summary: identifier, batch number, instrument, material, count
 * and user info objects, who entered it, Useable, the channel list, reference limits per channel,
 * and current and total counts. Clone builds a deep copy, cloning each nested object that is set
 * and rebuilding the channel list and the limit dictionary. Equals compares all twelve members,
 * nested objects with == and both collections with CollectionAdditory.OrderedEquals; == and !=
 * route through ObjectHelper.Equals. The class lists no interfaces, so Clone and
 * Equals(SyncQCSetSummary) are plain public methods.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// QC小结对象
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class SyncQCSetSummary
    {
        #region 接口
        /// <summary>
        /// 标识符
        /// </summary>
        [DataMember]
        public string Identifier
        {
            get;
            set;
        }

        /// <summary>
        /// 批号
        /// </summary>
        [DataMember]
        public int BatchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 仪器信息
        /// </summary>
        [DataMember]
        public QCInstrumentInfo QCInstrumentInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 质控物信息
        /// </summary>
        [DataMember]
        public QCMaterialInfo QCMaterialInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 血球计数类型信息
        /// </summary>
        [DataMember]
        public QCCountInfo QCCountInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 标识信息
        /// </summary>
        [DataMember]
        public QCUserIdentifier QCUserIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// 录入者
        /// </summary>
        [DataMember]
        public string InputPerson
        {
            get;
            set;
        }

        /// <summary>
        /// 是否生效
        /// </summary>
        [DataMember]
        public bool Useable
        {
            get;
            set;
        }

        /// <summary>
        /// 通道策略
        /// </summary>
        [DataMember]
        public List<CountChannelType> Channels
        {
            get;
            set;
        }

        /// <summary>
        /// 各通道的参考限
        /// </summary>
        [DataMember]
        public Dictionary<CountChannelType, IList<QCParamRefLimit>> RefLimits
        {
            get;
            set;
        }

        /// <summary>
        /// 总项目数
        /// </summary>
        [DataMember]
        public int Total
        {
            get;
            set;
        }

        /// <summary>
        /// 当前项目
        /// </summary>
        [DataMember]
        public int CurrentNo
        {
            get;
            set;
        }
        #endregion // 接口

        #region 重载
        public static bool operator ==(SyncQCSetSummary obj1, SyncQCSetSummary obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SyncQCSetSummary obj1, SyncQCSetSummary obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            // Strings and value members are copied directly; strings need no cloning because they
            // cannot be changed in place.
            var cloned = new SyncQCSetSummary()
            {
                Identifier = Identifier,
                BatchNo = BatchNo
            };

            // A null nested object stays null in the copy instead of being replaced by an empty
            // one.
            if (null != QCInstrumentInfo)
            {
                cloned.QCInstrumentInfo = (QCInstrumentInfo)QCInstrumentInfo.Clone();
            }

            if (null != QCMaterialInfo)
            {
                cloned.QCMaterialInfo = (QCMaterialInfo)QCMaterialInfo.Clone();
            }

            if (null != QCCountInfo)
            {
                cloned.QCCountInfo = (QCCountInfo)QCCountInfo.Clone();
            }

            if (null != QCUserIdentifier)
            {
                cloned.QCUserIdentifier = (QCUserIdentifier)QCUserIdentifier.Clone();
            }

            cloned.InputPerson = InputPerson;
            cloned.Useable = Useable;
            cloned.CurrentNo = CurrentNo;
            cloned.Total = Total;

            if (Channels != null)
            {
                // Makes a new list of the same enum values, so adding or removing channels on the
                // copy leaves the source list alone.
                cloned.Channels = Channels.Select(c => c).ToList();
            }

            if (RefLimits != null)
            {
                // Each per-channel list is rebuilt and every QCParamRefLimit cloned, so the copy
                // shares no limit objects; a channel whose list is null makes Select throw
                // ArgumentNullException.
                cloned.RefLimits = RefLimits.ToDictionary(p => p.Key, p => (IList<QCParamRefLimit>)p.Value.Select(rf => (QCParamRefLimit)rf.Clone()).ToList());
            }

            return cloned;
        }
        #endregion // 重载

        #region IEquatable<SyncQCSetSummary> 成员

        public bool Equals(SyncQCSetSummary other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Nested objects are compared with ==, so whether they match depends on those types'
            // own operators.
            return Identifier == other.Identifier
                && BatchNo == other.BatchNo
                && QCInstrumentInfo == other.QCInstrumentInfo
                && QCMaterialInfo == other.QCMaterialInfo
                && QCCountInfo == other.QCCountInfo
                && QCUserIdentifier == other.QCUserIdentifier
                && InputPerson == other.InputPerson
                && Useable == other.Useable
                && CurrentNo == other.CurrentNo
                && Total == other.Total
                && CollectionAdditory.OrderedEquals(this.Channels, other.Channels)
                && CollectionAdditory.OrderedEquals(RefLimits, other.RefLimits);
        }

        #endregion

        #region 重载
        public override bool Equals(object obj)
        {
            return Equals(obj as SyncQCSetSummary);
        }

        public override int GetHashCode()
        {
            // Agrees with Equals because equal summaries share Identifier; a null Identifier,
            // which a new object has, makes this throw NullReferenceException.
            return Identifier.GetHashCode();
        }

        public override string ToString()
        {
            // Channels and RefLimits are left out of the text.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "SyncQCSetSummary(Identifier={0}, BatchNo={1}, QCInstrumentInfo={2}, QCMaterialInfo={3}, QCCountInfo={4}, QCUserIdentifier={5}, InputPerson={6}, Useable={7},CurrentNo={8}, Total={9})", Identifier, BatchNo, QCInstrumentInfo, QCMaterialInfo, QCCountInfo, QCUserIdentifier, InputPerson, Useable, CurrentNo, Total);
        }
        #endregion
    }
}
