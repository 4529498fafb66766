namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Patient Visit
    /// </summary>
    public class HemaPv1 : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaPv1(LisMessage owner)
            : base(owner, "PV1")
        {
        }
    }
}
