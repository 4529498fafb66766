/*
 * Holds three string settings for report summary columns. Each field starts as an empty string,
 * and each property reads or replaces its field without validation, so null can still be assigned.
 */
namespace Quavito.Hematology.CoreDomains
{
    internal class ReportSummarySchema
    {
        public string ColumnState
        {
            get { return columnState; }
            set { columnState = value; }
        }
        public string ColumnAuditState
        {
            get { return columnAuditState; }
            set { columnAuditState = value; }
        }
        public string ColumnTatState
        {
            get { return columnTatState; }
            set { columnTatState = value; }
        }

        #region 成员变量

        string columnState = string.Empty;
        string columnAuditState = string.Empty;
        string columnTatState = string.Empty;

        #endregion
    }

    
}
