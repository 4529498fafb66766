/*
 * A modal dialog for editing one diagnosis text. The caller sets DiagnosisInfo before showing it,
 * and OnLoad copies that value into the text box. OK writes the edited text back and closes the
 * dialog with DialogResult.OK, while Cancel leaves DiagnosisInfo untouched.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 编辑诊断信息弹出窗体
    /// </summary>
    public partial class EditDiagnosisForm : MRFormFoundation
    {
        public EditDiagnosisForm()
        {
            this.InitializeComponent();
            // The 300-character limit is the same one that OnOkClick checks again before accepting
            // the text.
            this.tbDiagnosis.MaxLength = 300;
        }

        #region Properties
        public string DiagnosisInfo
        {
            get;
            set;
        }
        #endregion

        #region 重写基类虚方法

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DIAGNOSIS");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // DiagnosisInfo must be set before the form loads, because the text box is filled only
            // at this point.
            this.tbDiagnosis.Text = this.DiagnosisInfo;
            this.tbDiagnosis.Focus();
        }
 
        #endregion 重写基类虚方法

        #region Event handles
        private void OnOkClick(object sender, EventArgs e)
        {
            // Text longer than MaxLength (for example 301 characters) shows a tip beside btnOK and
            // keeps the dialog open, with DiagnosisInfo unchanged.
            if (this.tbDiagnosis.Text.Length > this.tbDiagnosis.MaxLength)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.btnOK, "IDS_COUNTER_NOTE_MAX_COUNT");
                return;
            }
            
            // Storing the text before setting DialogResult means the caller can read the new value
            // as soon as ShowDialog returns OK.
            this.DiagnosisInfo = this.tbDiagnosis.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel; 
        }
        #endregion 
    }
}
