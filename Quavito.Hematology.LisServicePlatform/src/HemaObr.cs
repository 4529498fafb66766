using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 标本描述业务段，OBR(observation Report-id).
    /// </summary>
    public class HemaObr : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaObr(LisMessage owner)
            : base(owner, "OBR")
        {
        }
    }
}
