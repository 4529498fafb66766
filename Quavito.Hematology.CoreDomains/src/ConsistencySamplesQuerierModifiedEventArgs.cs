using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 一致性样本查询器修改事件的参数。
    /// </summary>
    ///	<remarks>
    ///	向一致性样本修改的事件函数提供数据。 
    ///	</remarks>
    public class ConsistencySamplesQuerierModifiedEventArgs
    {
        /// <summary>
        /// 一致性样本。
        /// </summary>
        private IConsistencySample sample;
        
        /// <summary>
        /// 新的 ConsistencySamplesQuerierModifiedEventArgs 实例。
        /// </summary>
        /// <param name="srcSample">源一致性样本，不能为空。</param>
       internal ConsistencySamplesQuerierModifiedEventArgs(IConsistencySample srcSample)
        {
            // Null is rejected here, so the Sample property never returns null to handlers.
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            this.sample = srcSample;
        }

        /// <summary>
        /// 一致性样本。
        /// </summary>
        public IConsistencySample Sample
        {
            get
            {
                return this.sample;
            }
        }

        /// <summary>
        /// 重写 ToString 函数。
        /// </summary>
        /// <returns>ToString 函数的内容。</returns>
        public override string ToString()
        {
            // The sample is formatted through its own ToString; the culture only governs the
            // surrounding format call.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "ConsistencySamplesQuerierModifiedEventArgs(this.sample={0})",
                this.sample);
        }
    }      
}
