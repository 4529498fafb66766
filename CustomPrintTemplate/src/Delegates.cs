namespace CustomPrintTemplate
{
    /// <summary>
    /// 刷新属性窗口，o为选中的对象
    /// </summary>
    public delegate void DelegateEventRefreshProperty(object o);

    /// <summary>
    /// 刷新绘图区
    /// </summary>
    public delegate void DelegateEventRefreshDrawArea();

    /// <summary>
    /// 默认值修改后刷新
    /// </summary>
    public delegate void DelegateEventRefreshDefault();
}
