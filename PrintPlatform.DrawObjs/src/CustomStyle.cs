namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 客户定制样式
    /// </summary>
    public enum CustomStyle
    {
        /// <summary>
        /// 兽医医院定制样式
        /// </summary>
        CustomStyle_VetHospital,

        /// <summary>
        /// 第三方实验室定制模式
        /// </summary>
        CustomStyle_Lab,
    }
}
