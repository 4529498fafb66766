/*
 * Defines the chroma table's column keys as string constants. Each key carries a ColumnPrintID
 * pair and a ColumnDisplayName resource key with a flag, so the print and display details travel
 * with the column name.
 */
namespace PrintPlatform.DrawObjs
{
    public static class ChromaTableColumnType
    {
        /// <summary>
        /// Of the five columns, only this sequence column has an empty first print ID and a false
        /// display-name flag.
        /// </summary>
        [ColumnPrintID("", "PRINT_CHROMA_SEQ")]
        [ColumnDisplayName("IDS_SEQ_NUM", false)]
        public const string ChromaSeq = "ChromaSeq";

        [ColumnPrintID("IDS_CHROMA_NAME", "PRINT_CHROMA_NAME")]
        [ColumnDisplayName("IDS_REPORT_CHROMATOPEAK", true)]
        public const string ChromaName = "ChromaName";

        [ColumnPrintID("IDS_CHROMA_KEEPTIME", "PRINT_CHROMA_KEEPTIME")]
        [ColumnDisplayName("IDS_REPORT_KEEPTIME", true)]
        public const string ChromaTime = "ChromaTime";

        [ColumnPrintID("IDS_CHROMA_AREA", "PRINT_CHROMA_AREA")]
        [ColumnDisplayName("IDS_REPORT_AREA", true)]
        public const string ChromaArea = "ChromaArea";

        [ColumnPrintID("IDS_CHROMA_PER", "PRINT_CHROMA_PER")]
        [ColumnDisplayName("IDS_TITLE_PERCENT", true)]
        public const string ChromaPercent = "ChromaPercent";
    }
}
