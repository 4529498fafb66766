/*
 * Carries the analyzers that existed before a renewal to event handlers. The internal constructor
 * copies the caller's list once, and OldAnalyzers returns that stored copy itself rather than a
 * new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 分析仪更新事件参数
    /// </summary>
    public class RenewingAnalyzersEventArgs : EventArgs
    {
        /// <summary>
        ///旧的IAnalyzer 集合
        /// </summary>
        private List<IAnalyzer> oldAnalyzers = new List<IAnalyzer>();



        /// <summary>
        /// 初始化 RenewingAnalyzersEventArgs 对象。
        /// </summary>
        /// <param name="srcOldAnalyzers">旧的分析仪集合（数组）</param>
        internal RenewingAnalyzersEventArgs(IList<IAnalyzer> srcOldAnalyzers)
        {
            if (srcOldAnalyzers == null)
            {
                throw new ArgumentNullException("srcOldAnalyzers");
            }           
                // The copy means that later changes to the caller's list do not reach handlers.
                this.oldAnalyzers = new List<IAnalyzer>(srcOldAnalyzers);           
        }

        /// <summary>
        /// 获取事件源分析仪所包含的旧分析仪 IAnalyzer 集合。
        /// </summary>
        public List<IAnalyzer> OldAnalyzers
        {
            get
            {
                return oldAnalyzers;
            }
        }

        public override string ToString()
        {
            // Joins each analyzer's ToString with "+". For example, two analyzers A and B give
            // "RenewingAnalyzersEventArgs(oldAnalyzers=A+B)", and an empty list gives
            // "oldAnalyzers=)".
            return string.Format(CultureInfo.CurrentCulture, "RenewingAnalyzersEventArgs(oldAnalyzers={0})", string.Join<IAnalyzer>("+", oldAnalyzers));
        }
    }
}
