namespace LabXpertDmuClient
{
    /// <summary>
    /// None means no comparison was made, which is not the same as Equal.
    /// </summary>
    public enum CompareResultType
    {
        None,       // 不做比较
        Equal,      // 两值相等
        Bigger,     // 第一个值比第二个值大
        Less        // 第一个值比第二个值小
    }
}
