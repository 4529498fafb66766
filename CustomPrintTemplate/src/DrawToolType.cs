namespace CustomPrintTemplate
{
    /// <summary>
    /// 画布工具，值为DrawArea工具数组中的下标
    /// </summary>
    public enum DrawToolType
    {
        Pointer,
        Line,
        EditRect,
        LableRect,
        TitleRect,
        PicRect,
        BusinessObjs,
        Table,
        Strip,
        ParamTable,
        ChromaTable,
        ParamTableEx,
        ColorLump
    }

    /// <summary>
    /// 选中对象的对齐与等大小方式
    /// </summary>
    public enum DrawObjFormat
    {
        LeftAlign,
        RightAlign,
        TopAlign,
        BottomAlign,
        SameWidth,
        SameHeight,
        SameSize
    }

    /// <summary>
    /// 等间距方向
    /// </summary>
    public enum SameDistance
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// 编辑窗口的内容：模板或业务对象
    /// </summary>
    public enum MakeFormType
    {
        Template,
        BusinessObj
    }

    /// <summary>
    /// 业务对象类型：报告头、报告体、报告尾
    /// </summary>
    public enum BsObjType
    {
        Head,
        Body,
        Tail
    }

    /// <summary>
    /// 模板配置类型，名称即配置文件中保存的值
    /// </summary>
    public enum ConfigType
    {
        PrintPlatform,
        Tpl3107,
        Tpl3008,
        Tpl5500,
        Tpl3150Vertical
    }
}
