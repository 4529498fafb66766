using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 错误段，ERR。
    /// </summary>
    public class HemaErr : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaErr(LisMessage owner)
            : base(owner, "ERR")
        {
        }
    }
}
