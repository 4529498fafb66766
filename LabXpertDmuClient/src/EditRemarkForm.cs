/*
 * Edits one free-text remark per report type in a single shared text box. The constructor maps
 * each radio button to a report type, hides the buttons when there is at most one type, and checks
 * the button for the first type. The text box's Tag holds the type whose text is on screen, and
 * CommitCurrentRemarkEdit writes the text back under that type before any switch or on OK. The
 * caller must assign RemarksData before the form loads, because OnLoad reloads the first type's
 * text from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class EditRemarkForm : MRFormFoundation
    {
        /// <summary>
        /// Types the caller wants remarks for; the first entry picks the type shown at start.
        /// </summary>
        private List<ReportType> remarkReportTypes = new List<ReportType>();
        private Dictionary<ReportType, string> remarksData = new Dictionary<ReportType, string>();
        private Dictionary<MRRadioButton, ReportType> radioBtnToReportTypes = new Dictionary<MRRadioButton, ReportType>();

        public Dictionary<ReportType, string> RemarksData
        {
            get { return remarksData; }
            // The setter keeps the caller's dictionary itself, so commits during editing write
            // straight into it, not only on OK.
            set { remarksData = value; }
        }

        public EditRemarkForm(List<ReportType> remarkReportTypes)
        {
            InitializeComponent();
            this.remarkReportTypes = remarkReportTypes;
            radioBtnToReportTypes = CreateRadioBtnToReportTypeDict();
            InitCtrlsLayout();
            InitRadioButtonDefaultCheckState();
            // Replaces the designer's limit of 300 with 120, the limit OnOkClick also checks
            // against.
            tbRemark.MaxLength = 120;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Text = ResManager.GetStrOrId("IDS_REMARK");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            btnInsert.Text = ResManager.GetStrOrId("IDS_MICROSCOPIC_COMMENT_QUICK_INPUT");
            lblInsert.Text = ResManager.GetStrOrId("IDS_MICROSCOPIC_COMMENT_QUICK_INPUT_HELP");
            radioBtnBloodRoutineRemark.Text = ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE");
            radionBtnHbA1cRemark.Text = ResManager.GetStrOrId("IDS_STATE_HBA1C");
        }

        private Dictionary<MRRadioButton, ReportType> CreateRadioBtnToReportTypeDict()
        {
            return new Dictionary<MRRadioButton, ReportType>() {
                {
                    radioBtnBloodRoutineRemark, ReportType.BloodRoutine
                },
                {
                    radionBtnHbA1cRemark, ReportType.HbA1c
                }
            };
        }

        private void InitCtrlsLayout()
        {
            // With one type or none, the radio buttons are hidden and the text box takes their
            // place: its top moves from 133 to 92 and its height grows by 25, from 334 to 359.
            if (remarkReportTypes.Count <= 1)
            {
                foreach (KeyValuePair<MRRadioButton, ReportType> p in radioBtnToReportTypes)
                {
                    p.Key.Visible = false;
                }
                tbRemark.Location = new Point(tbRemark.Location.X, radioBtnBloodRoutineRemark.Location.Y);
                tbRemark.Height += radioBtnBloodRoutineRemark.Height;
            }
        }

        private void InitRadioButtonDefaultCheckState()
        {
            foreach (KeyValuePair<MRRadioButton, ReportType> p in radioBtnToReportTypes)
            {
                p.Key.Checked = false;
            }
            // An empty list leaves both buttons unchecked.
            if (remarkReportTypes.Count <= 0)
            {
                return;
            }
            ReportType firstType = remarkReportTypes[0];
            // If the first type has no button, FirstOrDefault yields a default pair whose Key is
            // null.
            MRRadioButton btnNeedChecked = radioBtnToReportTypes.FirstOrDefault(n => n.Value == firstType).Key;
            if (btnNeedChecked == null)
            {
                return;
            }
            // This raises CheckedChanged while Tag is still null, so the commit is skipped and the
            // text is set from a dictionary that may not be filled yet; InitRemarkText loads it
            // again on load.
            btnNeedChecked.Checked = true;
        }

        private void InitRemarkText()
        {
            tbRemark.Text = string.Empty;
            // With no types, Tag stays Unknown rather than null, so OK stores the text under
            // ReportType.Unknown.
            tbRemark.Tag = ReportType.Unknown;
            if (remarkReportTypes.Count <= 0)
            {
                return;
            }
            ReportType firstType = remarkReportTypes[0];
            tbRemark.Tag = firstType;
            if (remarksData.ContainsKey(firstType))
            {
                tbRemark.Text = remarksData[firstType];
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitRemarkText();
            tbRemark.Focus();
        }

        #region Events

        private void OnOkClick(object sender, EventArgs e)
        {
            // MaxLength only limits typing; preloaded or quick-inserted text can still be longer,
            // so the form stays open and shows a tip instead.
            if (tbRemark.Text.Length > tbRemark.MaxLength)
            {
                MRMsgTipsHelp.Instance.ShowTips(btnOK, "IDS_COUNTER_NOTE_MAX_COUNT");
                return;
            }
            // Only the visible type needs saving here; other types were saved when the user
            // switched away from them.
            CommitCurrentRemarkEdit();
            this.DialogResult = DialogResult.OK;
        }

        private void CommitCurrentRemarkEdit()
        {
            if( tbRemark.Tag == null )
            {
                return;
            }
            ReportType reportType = (ReportType)tbRemark.Tag;
            remarksData[reportType] = tbRemark.Text;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OnInsertClick(object sender, EventArgs e)
        {
            QuickInputForm quickInputForm = new QuickInputForm();
            if (quickInputForm.ShowDialog(this) == DialogResult.OK
                && !string.IsNullOrEmpty(quickInputForm.SelectedData))
            {
                // The new entry goes on its own line unless the box is empty, and the caret is
                // then placed after it.
                if (!String.IsNullOrEmpty(tbRemark.Text))
                {
                    tbRemark.Text += Environment.NewLine;
                }
                tbRemark.Text += quickInputForm.SelectedData;
                tbRemark.Focus();
                tbRemark.SelectionStart = tbRemark.TextLength;
            }
        }

        private void SwitchToCurrentReportTypeRemark(ReportType type)
        {
            tbRemark.Text = remarksData.ContainsKey(type) ? remarksData[type] : string.Empty;
            tbRemark.Tag = type;
        }

        private ReportType GetReportTypeFromRadioReportTypeDic(MRRadioButton btn)
        {
            // A button with no mapping yields ReportType.Unknown.
            return radioBtnToReportTypes.ContainsKey(btn)? radioBtnToReportTypes[btn] : ReportType.Unknown;
        }

        private void OnHbA1cRemarkCheckedChanged(object sender, EventArgs e)
        {
            // The commit runs before the Checked test, so the button being unchecked saves the
            // outgoing text under its own type while Tag still names it.
            CommitCurrentRemarkEdit();
            if (radionBtnHbA1cRemark.Checked)
            {
                ReportType type = GetReportTypeFromRadioReportTypeDic(radionBtnHbA1cRemark);
                SwitchToCurrentReportTypeRemark(type);
            }
        }

        private void OnBloodRoutineRemarkCheckedChanged(object sender, EventArgs e)
        {
            CommitCurrentRemarkEdit();
            if (radioBtnBloodRoutineRemark.Checked)
            {
                ReportType type = GetReportTypeFromRadioReportTypeDic(radioBtnBloodRoutineRemark);
                SwitchToCurrentReportTypeRemark(type);
            }
        }
        #endregion
    }
}
