using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Patient Identification
    /// </summary>
    public class HemaPid : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaPid(LisMessage owner)
            : base(owner, "PID")
        {
        }
    }
}
