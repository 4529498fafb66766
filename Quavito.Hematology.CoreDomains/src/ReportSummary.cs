/*
 * Holds a comparable record of a report's six status values: type, state, audit, TAT, transmit and
 * print. The values are read from an IReport at construction or set directly through the
 * properties. Equality requires all six to match, the hash code uses only the type, and == and !=
 * route through a shared helper.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 报告摘要信息类.
    /// 
    /// 包含报告状态，审核状态，TAT状态，传输状态，打印状态，类型属性的ReportSummary。
    /// </summary>
    public class ReportSummary : IEquatable<ReportSummary>
    {

        #region Constructors

        /// <summary>
        /// 无参数构造函数.
        /// </summary>
        public ReportSummary()
        {
        }

        /// <summary>
        /// 此构造函数通过报告来创建此类的实例.
        /// </summary>
        /// <param name="report">报告</param>
        public ReportSummary(IReport report)
        {
            // The report is required here; the parameterless constructor instead leaves every
            // field at its type's default value.
            if (report == null)
            {
                throw new ArgumentNullException("report");
            }

            // Each property of the report is read once; later reassignment of the report's
            // properties is not reflected in this summary.
            this.type = report.Type;
            this.state = report.State;
            this.auditState = report.AuditState;
            this.tatState = report.TATState;
            this.transmitState = report.TransmitState;
            this.printState = report.PrintState;
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获取报告类型.
        /// </summary>
        public ReportType Type
        {
            get
            {
                return this.type;
            }
            // Every property has a public setter, so the summary can be edited after construction
            // and equality then reflects the edited values.
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// 获取报告的状态.
        /// </summary>
        public SampleState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// 获取报告的审核状态.
        /// </summary>
        public SampleState AuditState
        {
            get
            {
                return this.auditState;
            }
            // AuditState uses the same SampleState type as State; the two are stored and compared
            // as separate fields.
            set
            {
                this.auditState = value;
            }
        }

        /// <summary>
        /// 获取报告的TAT状态.
        /// </summary>
        public TATState TATState
        {
            get
            {
                return this.tatState;
            }
            set
            {
                this.tatState = value;
            }
        }

        /// <summary>
        /// 获取报告的传输状态.
        /// </summary>
        public TransmitState TransmitState
        {
            get
            {
                return this.transmitState;
            }
            set
            {
                this.transmitState = value;
            }
        }

        /// <summary>
        /// 获取报告的打印状态.
        /// </summary>
        public SamplePrintState PrintState
        {
            get
            {
                return this.printState;
            }
            set
            {
                this.printState = value;
            }
        }
        #endregion

        #region Operators

        /// <summary>
        /// 重载"=="操作符.
        /// </summary>
        /// <param name="obj1">ReportSummary对象</param>
        /// <param name="obj2">ReportSummary对象</param>
        /// <returns>相等返回true,不等返回false</returns>
        public static bool operator ==(ReportSummary obj1,
            ReportSummary obj2)
        {
            // Both operators use the same helper call, so != is always the negation of ==.
            return ObjectHelper.Equals<ReportSummary>(obj1, obj2);
        }

        /// <summary>
        /// 重载"!="操作符.
        /// </summary>
        /// <param name="obj1">ReportSummary对象</param>
        /// <param name="obj2">ReportSummary对象</param>
        /// <returns>相等返回false,不等返回true</returns>
        public static bool operator !=(ReportSummary obj1,
            ReportSummary obj2)
        {
            return !ObjectHelper.Equals<ReportSummary>(obj1, obj2);
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// 判断是否与另一个<seealso cref="ReportSummary"/>实例相同.
        /// </summary>
        /// <param name="other">另一个<seealso cref="ReportSummary"/>实例</param>
        /// <returns>如果相同返回true, 否则返回false</returns>
        public bool Equals(ReportSummary other)
        {
            // A null argument yields false; otherwise all six fields must be equal. There is no
            // reference shortcut, so comparing an instance with itself still walks the six
            // comparisons.
            return      !Object.ReferenceEquals(other, null)
                        && this.type == other.type
                        && this.state == other.state
                        && this.auditState == other.auditState
                        && this.tatState == other.tatState
                        && this.transmitState == other.transmitState
                        && this.printState == other.printState;
        }

        /// <summary>
        /// Aka. <seealso cref="Object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">同基类描述</param>
        /// <returns>同基类描述</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a ReportSummary becomes null through the as cast and
            // therefore compares unequal.
            return this.Equals(obj as ReportSummary);
        }


        /// <summary>
        /// Aka. <seealso cref="Object.GetHashCode()"/>
        /// </summary>
        /// <returns>同基类描述</returns>
        // NOTE, 重写了 Equals, 则同时也需要重写 GetHashCode 好保证哈希表可以正确运行
        public override int GetHashCode()
        {
            // Only the type feeds the hash; this agrees with Equals because equal summaries share
            // a type, but every summary of the same type gets the same hash. Setting Type changes
            // the hash, so an instance should not be edited while it is a key in a hash-based
            // collection.
            return this.type.GetHashCode();
        }

        /// <summary>
        /// 提供类的可读性字符串.
        /// </summary>
        /// <returns>可读性字符串</returns>
        public override string ToString()
        {
            // Arguments are listed in placeholder order, with state first and type third, so the
            // output order differs from the field order; formatting uses the current culture.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "ReportSummary(reportState={0}, auditState={1}, type={2}, " +
                       "tatState={3}, transmitState={4}, printState={5}.)",
                  this.state,this.auditState, this.type, this.tatState, 
                  this.transmitState,this.printState);
        }
        #endregion

        #region Fields

        /// <summary>
        /// 报告类型.
        /// </summary>
        private ReportType type;

        /// <summary>
        /// 报告状态.
        /// </summary>
        private SampleState state;

        /// <summary>
        /// 报告审核状态.
        /// </summary>
        private SampleState auditState;

        /// <summary>
        /// 报告TAT状态.
        /// </summary>
        private TATState tatState;

        /// <summary>
        /// 报告传输状态.
        /// </summary>
        private TransmitState transmitState;

        /// <summary>
        /// 报告打印状态.
        /// </summary>
        private SamplePrintState printState;

        #endregion
    }
}
