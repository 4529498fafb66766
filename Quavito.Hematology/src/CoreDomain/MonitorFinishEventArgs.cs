/*
 * Event data that carries the ExamUnitInfo a finished monitor hands to its handlers, who may also
 * replace it through the property setter.
 */
using System;
using Quavito.Hematology.CommonType;

namespace Quavito.Hematology.CoreDomain
{
    /// <summary>
    /// 监视完成的参数载体
    /// </summary>
    public class MonitorFinishEventArgs : EventArgs
    {
        /// <summary>
        /// 记录传送过来的ExamUnitInfo
        /// </summary>
        private ExamUnitInfo examUnitInfo = new ExamUnitInfo();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">ExamUnit信息</param>
        public MonitorFinishEventArgs(ExamUnitInfo info)
        {
            // Replaces the default instance from the field initializer, so a null info is stored
            // and returned as null.
            examUnitInfo = info;
        }

        /// <summary>
        /// 监视结束后传回的ExamUnit信息
        /// </summary>
        public ExamUnitInfo ExamUnitInfoAfterMonitorFinish
        {
            get
            {
                return examUnitInfo;
            }

            set
            {
                examUnitInfo = value;
            }
        }
    }
}
