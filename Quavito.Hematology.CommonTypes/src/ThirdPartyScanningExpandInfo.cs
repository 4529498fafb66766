using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 扫描扩展信息
    /// </summary>
    public class ThirdPartyScanningExpandInfo
    {
        /// <summary>
        /// 生成逆向显示警报列表，例如：SVR, 生成 RVS
        /// </summary>
        private List<AbnormalAlert> orderedFlagAlerts = new List<AbnormalAlert>();

        /// <summary>
        /// 生成逆向显示警报列表，例如：SVR, 生成 RVS
        /// </summary>
        public List<AbnormalAlert> OrderedFlagAlerts
        {
            // Starts as an empty list. This class stores the alerts in the order given and never
            // reorders them.
            get { return this.orderedFlagAlerts; }
            set { this.orderedFlagAlerts = value; }
        }
    }
}
