/*
 * String constants naming the parameter-table columns, each tagged with ColumnDisplayName carrying
 * a resource id and a flag for showing the name in the header. Four columns carry false:
 * ParamCategory, ParamSeq, ParamReseachMark and ParamHint. The constant values are plain strings,
 * so renaming one changes the stored column type.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 参数表格的列类型。每个值与字段名相同，ColumnDisplayName给出列名资源id及表头是否显示列名。
    /// 新建表格按这里的顺序生成全部列。
    /// </summary>
    public static class ParamTableColumnType
    {
        [ColumnDisplayName("IDS_PARAM_CATEGORY", false)]
        public const string ParamCategory = "ParamCategory";

        [ColumnDisplayName("IDS_SEQ_NUM", false)]
        public const string ParamSeq = "ParamSeq";

        [ColumnDisplayName("IDS_TITLE_FLAG", false)]
        public const string ParamReseachMark = "ParamReseachMark";

        [ColumnDisplayName("IDS_TITLE_PARAMETER", true)]
        public const string ParamItem = "ParamItem";

        [ColumnDisplayName("IDS_COMMON_NAME", true)]
        public const string ParamItemName = "ParamItemName";

        /// <summary>
        /// ParamReseachMark and ParamHint share the resource id IDS_TITLE_FLAG, and neither shows
        /// it in the header.
        /// </summary>
        [ColumnDisplayName("IDS_TITLE_FLAG", false)]
        public const string ParamHint = "ParamHint";

        [ColumnDisplayName("IDS_TITLE_RESULT", true)]
        public const string ParamResult = "ParamResult";

        [ColumnDisplayName("IDS_UNIT", true)]
        public const string ParamUnit = "ParamUnit";

        [ColumnDisplayName("IDS_MENU_SET_REFERRANGE", true)]
        public const string ParamRange = "ParamRange";

        [ColumnDisplayName("IDS_PRINT_HERAER_HISTORY", true)]
        public const string HistoryResult = "HistoryResult";

        [ColumnDisplayName("IDS_REPORT_EXPLAIN", true)]
        public const string DiagnosticHint = "DiagnosticHint";

        [ColumnDisplayName("IDS_CLINICAL_SIGNIFICANCE", true)]
        public const string ClinicalSignificance = "ClinicalSignificance";
    }
}
