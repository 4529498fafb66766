namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 查询定义段,QRF(Query Filter)。
    /// </summary>
    public class HemaQrf : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaQrf(LisMessage owner)
            : base(owner, "QRF")
        {
        }
    }
}
