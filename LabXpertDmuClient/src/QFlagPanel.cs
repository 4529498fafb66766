/*
 * Shows a sample's Q-flag values in a QFlag control with room for at least 14 rows. RefreshData
 * takes the report's current test from the view model and, once that test has an analyse time,
 * passes its QFlags to ShowQflagData. ShowQflagData turns each alert known to AlertIdsMap into a
 * QFlagData with a localised name, value and limit. A missing sample, test or analyse time, or an
 * empty flag array, clears the control instead. LoadCtrlsText sets the control's two column
 * captions from resources.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class QFlagPanel : SampleDetailPanelBase
    {
        private const int RowCount = 14;
        private IContainer components;
        private Quavito.Hematology.CustomControls.QFlag qFlagControl;

        public QFlagPanel()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, which leaves MinRowCount at 0; 14 matches RowCount.
            this.qFlagControl.MinRowCount = 14;
        }

        private void Clear()
        {
            this.qFlagControl.Clear();
            // Refresh repaints at once instead of waiting for the next paint.
            this.qFlagControl.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum and maximum heights are equal, so the height stays fixed. The left and right
        /// anchors let only the width follow the panel, within the two width bounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.qFlagControl = new Quavito.Hematology.CustomControls.QFlag();
            base.SuspendLayout();
            this.qFlagControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.qFlagControl.Location = new Point(5, 5);
            this.qFlagControl.Margin = new Padding(5, 5, 5, 5);
            this.qFlagControl.MaximumSize = new Size(0x400, 0x3b0);
            this.qFlagControl.MaxValue = 100;
            this.qFlagControl.MinimumSize = new Size(620, 0x3b0);
            this.qFlagControl.MinRowCount = 0;
            this.qFlagControl.Name = "qFlagControl";
            this.qFlagControl.Size = new Size(0x400, 0x3b0);
            this.qFlagControl.TabIndex = 0;
            this.qFlagControl.TextParamName = "#参数名";
            this.qFlagControl.TextParamValue = "#参数值";
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(this.qFlagControl);
            this.Font = new Font("微软雅黑", 12f);
            base.Name = "QFlagPanel";
            base.Size = new Size(0x50d, 0x3d3);
            base.ResumeLayout(false);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // These two captions replace the placeholder texts set in InitializeComponent.
            this.qFlagControl.TextParamName = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.qFlagControl.TextParamValue = ResManager.GetStrOrId("IDS_DELTACHECK_VALUE");
        }

        /// <summary>
        /// Flags show only for the sample's WBC test, and only once it has an analyse time;
        /// otherwise the control is emptied.
        /// </summary>
        protected override void RefreshData()
        {
            base.RefreshData();
            // Each step becomes null when the one before it is null, so a missing piece anywhere
            // leads to Clear.
            SampleModelDto dto = (this.ViewModel == null) ? null : this.ViewModel.ViewModel;
            // Report selects which of the sample's tests supplies the flags.
            TestModel test = (dto == null) ? null : dto.GetReportCurrentTest(this.Report);
            AnalyseInfo analyseInfo = (test == null) ? null : test.AnalyseInfo;
            if (((test != null) && (analyseInfo != null)) && analyseInfo.AnalyseTime.HasValue)
            {
                this.ShowQflagData(test.QFlags);
            }
            else
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Null or empty input clears the control rather than updating it.
        /// </summary>
        private void ShowQflagData(QFlagValue[] abnormalAlarm)
        {
            if ((abnormalAlarm != null) && (abnormalAlarm.Length > 0))
            {
                List<QFlagData> list = new List<QFlagData>();
                for (int i = 0; i < abnormalAlarm.Length; i++)
                {
                    QFlagValue qflag = abnormalAlarm[i];
                    // Alerts without an entry in AlertIdsMap are dropped, so the list can end up
                    // empty and still goes to UpdateData.
                    if (DictionaryServiceOP.AlertIdsMap.Keys.Contains((AbnormalAlert)qflag.Alert))
                    {
                        // The alert is first mapped to a resource ID, and that ID is then resolved
                        // to the displayed flag name.
                        string flag = ResManager.GetStrOrId(DictionaryServiceOP.AlertIdsMap[(AbnormalAlert)qflag.Alert]);
                        int flagValue = qflag.Value;
                        // The value and its limit go to the control unchanged; this panel does no
                        // comparison or scaling.
                        int limit = qflag.Limit;
                        list.Add(new QFlagData(flag, flagValue, limit));
                    }
                }
                this.qFlagControl.UpdateData(list);
            }
            else
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Fixed to WBC, so this panel always reads the WBC test.
        /// </summary>
        private ReportType Report
        {
            get
            {
                return ReportType.BloodRoutine;
            }
        }
    }
}
