namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 检查结果业务段，OBX(Observation/Result)
    /// </summary>
    public class HemaObx : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaObx(LisMessage owner)
            : base(owner, "OBX")
        {
        }
    }
}
