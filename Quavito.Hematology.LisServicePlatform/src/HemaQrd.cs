using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 查询定义段,QRD(Query Definition)。
    /// </summary>
    public class HemaQrd : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaQrd(LisMessage owner)
            : base(owner, "QRD")
        {
        }
    }
}
