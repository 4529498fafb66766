/*
 * Event data that carries one sample. The constructor rejects null, so Sample is never null, and
 * ToString formats the sample with the current culture.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    //当前工作日查询样本对象触发的事件参数 通知一个样本完成初始化
    public class WorkDaySamplesQuerierModifiedEventArgs : EventArgs
    {
        #region private Members

        //已加载样本
        private ISample sample;

        #endregion

        #region Construct

        /// <summary>
        /// Internal, so only this assembly can create these event args.
        /// </summary>
        internal WorkDaySamplesQuerierModifiedEventArgs(ISample srcSample)
        {
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            this.sample = srcSample;
        }

        #endregion

        #region Public Properies

        public ISample Sample
        {
            get
            {
                return this.sample;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "WorkDaySamplesQuerierModifiedEventArgs(this.sample={0})", this.Sample);
        }

        #endregion
    }
}
