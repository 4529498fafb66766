/*
 * Holds one entry of a sample's operation history: the sample key, an order number, the operation,
 * who performed it, when, and a HistoryActionDetail with the report type and analysis mode. Every
 * property except ActionDetail has a private setter, so those values are fixed by the
 * constructors. The copy constructor, and Clone through it, give the copy its own detail object.
 * Equality compares every property, including the detail through its == operator, and the == and
 * != operators route through ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 样本操作记录
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class HistoryAction : ICloneable, IEquatable<HistoryAction>
    {
        #region 私有成员
        /// <summary>
        /// Starts as an empty detail, but both constructors overwrite it; the main constructor
        /// stores whatever srcHistoryActionDetail is, including null.
        /// </summary>
        private HistoryActionDetail historyActionDetail = new HistoryActionDetail(); // 操作历史详细信息
        #endregion

        #region 构造函数
        /// <summary>
        /// 样本操作记录构造函数
        /// </summary>
        /// <param name="samplekey"> 样本标识 </param>
        /// <param name="action"> 操作 </param>
        /// <param name="actor"> 操作者 </param>
        /// <param name="time"> 时间 </param>
        public HistoryAction(string samplekey, HistoryActionDetail srcHistoryActionDetail, int order, SampleDoneAction action, string actor, DateTime time)
        {
            this.Action = action;
            this.Actor = actor;
            this.ActTime = time;
            this.SampleKey = samplekey;
            this.OrderNum = order;
            // The detail is stored as passed, not cloned, so later changes the caller makes to
            // that object show through this record.
            this.ActionDetail = srcHistoryActionDetail;
        }

        /// <summary>
        /// 拷贝构造
        /// </summary>
        /// <param name="src"></param>
        public HistoryAction(HistoryAction src)
        {
            this.Action = src.Action;
            this.Actor = src.Actor;
            this.ActTime = src.ActTime;
            this.SampleKey = src.SampleKey;
            this.OrderNum = src.OrderNum;

            // Unlike the main constructor, this gives the copy its own cloned detail; a null
            // detail in the source becomes a new empty detail rather than null.
            this.ActionDetail = null != src.ActionDetail ? (HistoryActionDetail)src.ActionDetail.Clone() : new HistoryActionDetail();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 历史操作列表记录的详细
        /// </summary>
        [DataMember]
        public HistoryActionDetail ActionDetail
        {
            get 
            {
                return historyActionDetail;
            }
            set
            {
                historyActionDetail = value;
            }
        }

        /// <summary>
        /// 操作次序
        /// </summary>        
        [DataMember]
        public int OrderNum
        {
            get;
            private set;
        }

        /// <summary>
        /// 执行的操作类型
        /// </summary>
        [DataMember]
        public SampleDoneAction Action
        {
            get;
            private set;
        }

        /// <summary>
        /// 样本标识符
        /// </summary>
        [DataMember]
        public string SampleKey
        {
            get;
            private set;
        }

        /// <summary>
        /// 执行操作者
        /// </summary>
        [DataMember]
        public string Actor
        {
            get;
            private set;
        }

        /// <summary>
        /// 操作的时间
        /// </summary>
        [DataMember]
        public DateTime ActTime
        {
            get;
            private set;
        }
        #endregion

        #region object重载的方法
        public static bool operator ==(HistoryAction obj1, HistoryAction obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(HistoryAction obj1, HistoryAction obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            return new HistoryAction(this);
        }
        #endregion

        #region IEquatable<HistoryAction> 成员

        public bool Equals(HistoryAction other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Strings are compared with ordinal, case-sensitive ==, and ActTime by exact ticks, so
            // two records one millisecond apart are unequal.
            return OrderNum == other.OrderNum && Action == other.Action && SampleKey == other.SampleKey && Actor == other.Actor && ActTime == other.ActTime && ActionDetail == other.ActionDetail;
        }

        #endregion

        #region 重载
        public override bool Equals(object obj)
        {
            return Equals(obj as HistoryAction);
        }

        public override int GetHashCode()
        {
            // Equal records always share OrderNum, so the hash agrees with Equals; records with
            // the same order number, such as two with OrderNum 3, both hash to 3 and are told
            // apart only by Equals.
            return OrderNum;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HistoryAction(OrderNum={0}, Action={1}, SampleKey={2}, Actor={3}, ActTime={4}, ActionDetail={5})", OrderNum, Action, SampleKey, Actor, ActTime, ActionDetail);
        }
        #endregion

    }
}
