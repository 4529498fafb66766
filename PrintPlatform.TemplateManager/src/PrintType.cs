namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 打印模式
    /// </summary>
    public enum PrintType:int
    {
        /// <summary>
        /// Values are fixed at 0 and 1, so int casts map directly.
        /// </summary>
        Serial = 0,  //顺序
        Paginal = 1  //分页
    } ;
}
