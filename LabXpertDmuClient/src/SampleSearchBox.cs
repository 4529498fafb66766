/*
 * Builds the report-type filter drop-down. Each choice pairs a display label with the set of
 * report types it selects. Every ReportTypeStripDropDown instance passes one shared static list of
 * three choices to its base class: all types, blood routine only, and HbA1c only. Each choice is a
 * ReportTypeDropDownItem, which rejects a null type list and shows its label through ToString.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 报告类型
    /// </summary>
    public class ReportTypeStripDropDown : SeachSetStripDropDown<ReportTypeDropDownItem>
    {
        /// <summary>
        /// This is a static initializer, so the list is created once per type load and every
        /// drop-down instance shares it. The labels are resolved from resources at that moment and
        /// are not re-read later.
        /// </summary>
        private static List<ReportTypeDropDownItem> defaultReportTypeDropDownItem = CreateDefaultReportTypes();

        /// <summary>
        /// 创建一个新的实例
        /// </summary>
        public ReportTypeStripDropDown()
            : base(defaultReportTypeDropDownItem)
        { }

        public List<ReportTypeDropDownItem> ReportTypeDropDownItems
        {
            // Returns the shared static list itself, so any change made through this property is
            // seen by every instance.
            get { return defaultReportTypeDropDownItem; }
        }

        private static List<ReportTypeDropDownItem> CreateDefaultReportTypes()
        {
            // The first entry holds both BloodRoutine and HbA1c, so picking it selects every
            // report type. The other two entries each hold a single type.
            return new List<ReportTypeDropDownItem>()
            {
                new ReportTypeDropDownItem(new List<ReportType>{ ReportType.BloodRoutine, ReportType.HbA1c},ResManager.GetStrOrId("IDS_SET_ALL")),
                new ReportTypeDropDownItem(new List<ReportType>{ ReportType.BloodRoutine},ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE")),
                new ReportTypeDropDownItem(new List<ReportType>{ ReportType.HbA1c},ResManager.GetStrOrId("IDS_STATE_HBA1C"))
            };
        }
    }

    /// <summary>
    /// 报告类型
    /// </summary>
    public class ReportTypeDropDownItem
    {
        private List<ReportType> reportTypes = new List<ReportType>();
        private String text = string.Empty;

        /// <summary>
        /// 创建一个新的实例
        /// </summary>
        /// <param name="srcReportTypes">报告类型</param>
        /// <param name="srcText">报告文本显示</param>
        public ReportTypeDropDownItem(List<ReportType> srcReportTypes, String srcText)
        {
            // A null list is rejected here, so ReportTypes is never null. The text is not checked
            // and may be null.
            if (srcReportTypes == null)
            {
                throw new ArgumentNullException("srcReportTypes");
            }

            // Keeps the caller's list reference and does not copy it, so later changes to that
            // list show through ReportTypes.
            reportTypes = srcReportTypes;
            text = srcText;
        }

        public List<ReportType> ReportTypes
        {
            get { return reportTypes; }
        }

        public String Text
        {
            get { return text; }
        }

        public override string ToString()
        {
            // Returns the display label, which is null if null was passed to the constructor.
            return this.text;
        }
    }
}
