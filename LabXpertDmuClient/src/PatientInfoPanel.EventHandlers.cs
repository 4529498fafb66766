/*
 * Copies what the user types or picks in the patient panel into the patient and sample records
 * held by the panel's view model, and checks date pickers before their values are stored. Most
 * handlers first check the view model, its inner ViewModel, the record they write to and
 * IsPatientInfoBeginEditOK, so nothing reaches the model until an edit has begun successfully.
 * Text values are trimmed before they are stored. Gender, age and age unit changes also call
 * SetCurrentRefGroup. Time pickers are checked in their Validating handlers and stored in
 * Validated, and the birthday path also fills in age and age unit from the birthday and the
 * sample's creation date.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class PatientInfoPanel : SampleDetailPanelBase
    {
        #region Event Handlers
        /// <summary>
        /// Shows or hides a vertical scroll bar on the remark box, depending on whether its text
        /// still fits.
        /// </summary>
        private void OntbRemark_TextChanged(
            object sender,
            EventArgs e)
        {
            // 自动滚动条
            Rectangle oldBounds = tbRemark.ClientRectangle;
            // The preferred size is measured against the current client area. With a client height
            // of 60 and a preferred height of 90 the scroll bar turns on, and once the text needs
            // 60 or less it turns off again.
            Size newBounds = tbRemark.GetPreferredSize(new Size(oldBounds.Width, oldBounds.Height));
            if (oldBounds.Width < newBounds.Width || oldBounds.Height < newBounds.Height)
            {
                tbRemark.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                tbRemark.ScrollBars = ScrollBars.None;
            }
        }

        /// <summary>
        /// Shows the LIS log that the sample manager service returns for the current sample's
        /// Identifier. When no sample is loaded, nothing happens.
        /// </summary>
        private void OnbtnLisLog_Click(object sender, EventArgs e)
        {
            if (this.ViewModel != null && this.ViewModel.ViewModel != null)
            {
                string log = ClientServiceOP.Instance.SampleManagerService.QuerySampleLisLog(this.ViewModel.ViewModel.Identifier);
                // The using block disposes the form once ShowDialog returns, because a form shown
                // modally is not disposed when it closes.
                using (MsgForm form = new MsgForm(ResManager.GetStrOrId("IDS_SAMPLE_LIS_RAW_DATA"), log))
                {
                    form.WindowState = FormWindowState.Maximized;
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Without an edit session that began successfully, or without a loaded patient record, the
        /// typed text changes only the screen and the model keeps its old value.
        /// </summary>
        private void OntbPatientName_TextChanged(
            object sender,
            EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                // Leading and trailing spaces are dropped, so " abc " is stored as "abc"; the
                // other text handlers trim in the same way.
                this.ViewModel.ViewModel.PatientInfo.PatientName = tbPatientName.Text.Trim();
            }
        }

        private void OntbLastName_TextChanged(
            object sender,
            EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.PatientLastName = tbLastName.Text.Trim();
            }
        }

        private void OncmbIncludeDep_TextChanged(
            object sender,
            EventArgs e)
        {
            if (ViewModel != null
                && ViewModel.IsPatientInfoBeginEditOK
                && this.ViewModel.ViewModel != null
                && this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.Department = cmbIncludeDep.Text.Trim();
            }
        }

        private void OncmbPatientArea_TextChanged(
            object sender,
            EventArgs e)
        {
            if (ViewModel != null
                && ViewModel.IsPatientInfoBeginEditOK
                && this.ViewModel.ViewModel != null
                && this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.PatientArea = cmbPatientArea.Text.Trim();
            }
        }

        /// <summary>
        /// The chart number box feeds PatientID.
        /// </summary>
        private void tbChartNo_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.PatientID = tbChartNo.Text.Trim();
            }
        }

        private void OnCmbGenderTextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                // Gender is written before SetCurrentRefGroup runs, so the reference group is
                // matched against the new value.
                this.ViewModel.ViewModel.PatientInfo.Gender = cmbGender.Text.Trim();
                // 自动匹配正常参考范围
                this.SetCurrentRefGroup(this.ViewModel.ViewModel.PatientInfo);
            }
        }

        /// <summary>
        /// Specimen type, reference group, submitter and serial number live on SampleInfo, so these
        /// handlers check SampleInfo rather than PatientInfo.
        /// </summary>
        private void OncmbSpecimenType_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                this.ViewModel.ViewModel.SampleInfo.SpecimenType = cmbSpecimenType.Text.Trim();
            }
        }

        private void OncmbRefgroup_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                this.ViewModel.ViewModel.SampleInfo.RefGroup = cmbRefgroup.Text.Trim();
            }
        }

        private void OncmbSender_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                // The sender combo box feeds the Submiter field.
                this.ViewModel.ViewModel.SampleInfo.Submiter = cmbSender.Text.Trim();
            }
        }

        private void OntbDiagnosis_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.Diagnosis = tbDiagnosis.Text.Trim();
            }
        }

        private void OncmbPatientType_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.PatientType = cmbPatientType.Text.Trim();
            }
        }

        private void OntbAge_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                // A failed parse stores null instead of 0. With NumberStyles.Any and the current
                // culture, "12" gives 12, while "abc" or an empty box gives null.
                double age = 0;
                this.ViewModel.ViewModel.PatientInfo.Age =
                    double.TryParse(
                    tbAge.Text,
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.CurrentCulture,
                    out age) ? (double?)age : null;
                // 自动匹配正常参考范围
                this.SetCurrentRefGroup(this.ViewModel.ViewModel.PatientInfo);
            }
        }

        private void OncmbAgeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                // The age type from DataDictionary is cast to the CommonTypes AgeType. This is a
                // different type from the LabXpertServices AgeType used in dtpBirthday_Validated.
                this.ViewModel.ViewModel.PatientInfo.AgeType = (Quavito.Hematology.CommonTypes.AgeType)DataDictionary.GetAgeType(cmbAgeUnit.Text.Trim());
                // 自动匹配正常参考范围
                this.SetCurrentRefGroup(this.ViewModel.ViewModel.PatientInfo);
            }
        }

        private void OntxtSerialNumber_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                this.ViewModel.ViewModel.SampleInfo.SerialNumber = txtSerialNumber.Text.Trim();
            }
        }

        private void OncmbChargeType_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.ChargeType = cmbChargeType.Text.Trim();
            }
        }

        private void OntbBedNo_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.BedNo = tbBedNo.Text.Trim();
            }
        }

        // SWF..04298 
        // 采样时间的值必须大于等于出生日期，并且小于等于创建时间.
        private void OndtpSampleTime_Validating(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // Runs only while editing, with both records loaded and a value in the picker; an
            // empty sample time is always accepted.
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null &&
                this.ViewModel.ViewModel.PatientInfo != null &&
                !dtpSampleTime.IsNull)
            {
                SampleInfo sampleInfo = this.ViewModel.ViewModel.SampleInfo;
                PatientInfo patientInfo = this.ViewModel.ViewModel.PatientInfo;
                // The rule is birthday <= sample day <= creation day, compared on dates only. A
                // sample time later on the same day as creation passes, but one on the next day
                // fails.
                if ((patientInfo.Birthday != null &&
                    patientInfo.Birthday.Value.Date > dtpSampleTime.Value.Date) ||
                    dtpSampleTime.Value.Date > sampleInfo.CreateTime.Date)
                {
                    // Cancelling keeps focus in the picker and skips the Validated event, so a
                    // rejected time never reaches SampleTime.
                    e.Cancel = true;
                    MRMsgTipsHelp.Instance.ShowTips(
                        this.dtpSampleTime,
                        ResManager.GetString("IDS_INVALID_INPUT"));
                }
            }
        }

        /// <summary>
        /// Stores the accepted sample time, or clears SampleTime when the picker is empty.
        /// </summary>
        private void dtpSampleTime_Validated(
            object sender,
            EventArgs e)
        {
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                if (dtpSampleTime.IsNull)
                {
                    this.ViewModel.ViewModel.SampleInfo.SampleTime = null;
                    // Returns here so that an empty picker's Value is never stored.
                    return;
                }
                // The model gets the result of GetNoSecondTime rather than the raw picker value.
                this.ViewModel.ViewModel.SampleInfo.SampleTime = GetNoSecondTime(this.dtpSampleTime.Value);
            }
        }

        // SWF..04298 
        // 送检时间的值必须大于等于出生日期，并且小于等于创建时间.
        private void OndtpSendTime_Validating(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // Applies the same day-level rule to the submission time. It is not compared with the
            // sample time.
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null &&
                this.ViewModel.ViewModel.PatientInfo != null &&
                !dtpSendTime.IsNull)
            {
                SampleInfo sampleInfo = this.ViewModel.ViewModel.SampleInfo;
                PatientInfo patientInfo = this.ViewModel.ViewModel.PatientInfo;
                if ((patientInfo.Birthday != null &&
                    patientInfo.Birthday.Value.Date > dtpSendTime.Value.Date) ||
                    dtpSendTime.Value.Date > sampleInfo.CreateTime.Date)
                {
                    e.Cancel = true;
                    MRMsgTipsHelp.Instance.ShowTips(
                        this.dtpSendTime,
                        ResManager.GetString("IDS_INVALID_INPUT"));
                }
            }
        }

        /// <summary>
        /// Mirrors dtpSampleTime_Validated, but for SubmissionTime.
        /// </summary>
        private void dtpSendTime_Validated(
             object sender,
             EventArgs e)
        {
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                if (dtpSendTime.IsNull)
                {
                    this.ViewModel.ViewModel.SampleInfo.SubmissionTime = null;
                    return;
                }
                this.ViewModel.ViewModel.SampleInfo.SubmissionTime = GetNoSecondTime(this.dtpSendTime.Value);
            }
        }

        // SWF..04298 
        // 出生日期的值必须小于等于送检时间、采样时间和创建时间.
        private void OndtpBirthday_Validating(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // The birthday day may not be later than the sample, submission or creation day.
            // Missing sample or submission times are skipped, and PatientInfo is not needed here
            // because only SampleInfo is read.
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.SampleInfo != null &&
                !dtpBirthday.IsNull)
            {
                SampleInfo sampleInfo = this.ViewModel.ViewModel.SampleInfo;

                if ((sampleInfo.SampleTime != null &&
                    dtpBirthday.Value.Date > sampleInfo.SampleTime.Value.Date)
                    || (sampleInfo.SubmissionTime != null &&
                    dtpBirthday.Value.Date > sampleInfo.SubmissionTime.Value.Date)
                    || dtpBirthday.Value.Date > sampleInfo.CreateTime.Date)
                {
                    e.Cancel = true;
                    MRMsgTipsHelp.Instance.ShowTips(
                        this.dtpBirthday,
                        ResManager.GetString("IDS_INVALID_INPUT"));
                }
            }
        }

        /// <summary>
        /// When a birthday is set, age and age unit are derived from it, so both controls become
        /// read-only. When the birthday is cleared, both become editable by hand again. Either way,
        /// the picker's date part is written to PatientInfo.Birthday.
        /// </summary>
        private void RefreshBirthRelatedControl()
        {
            if (dtpBirthday.IsNull)
            {
                tbAge.ReadOnly = false;
                cmbAgeUnit.ReadOnly = false;
                if (this.ViewModel != null && this.ViewModel.ViewModel != null)
                {
                    // Its caller, dtpBirthday_Validated, has already checked the edit flag and
                    // that PatientInfo is present.
                    this.ViewModel.ViewModel.PatientInfo.Birthday = null;
                }
            }
            else
            {
                tbAge.ReadOnly = true;
                cmbAgeUnit.ReadOnly = true;
                if (this.ViewModel != null && this.ViewModel.ViewModel != null)
                {
                    this.ViewModel.ViewModel.PatientInfo.Birthday = dtpBirthday.Value.Date;
                }
            }
        }

        /// <summary>
        /// Reached from the Validated, ValueChanged and CloseUp events, so the same date can arrive
        /// here several times.
        /// </summary>
        private void dtpBirthday_Validated(
            object sender,
            EventArgs e)
        {
            if (this.ViewModel != null &&
                this.ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null &&
                this.ViewModel.ViewModel.SampleInfo != null)
            {
                // Returns early when the model already holds the picker's date, or both are empty.
                // For example, a pick fires ValueChanged and stores the birthday, and the CloseUp
                // that follows finds them equal and recalculates nothing.
                if ((dtpBirthday.IsNull &&
                    this.ViewModel.ViewModel.PatientInfo.Birthday == null) ||
                    (!dtpBirthday.IsNull &&
                    this.ViewModel.ViewModel.PatientInfo.Birthday == dtpBirthday.Value.Date))
                {
                    return;
                }

                // Must run before CalculateAge, because it writes the Birthday that CalculateAge
                // reads.
                RefreshBirthRelatedControl();

                double? age = null;
                Quavito.Hematology.LabXpertServices.AgeType type = new Quavito.Hematology.LabXpertServices.AgeType();
                // Age is measured up to the sample's creation date, not the current day.
                AgeOpt.CalculateAge(
                    this.ViewModel.ViewModel.PatientInfo.Birthday,
                    this.ViewModel.ViewModel.SampleInfo.CreateTime.Date,
                    out age,
                    out type);

                // The age is floored before formatting, so 2.9 gives "2". When no age comes back,
                // the box is cleared.
                this.tbAge.Text = age == null ? string.Empty :
                    Math.Floor(age.Value).ToString("F0", System.Globalization.CultureInfo.CurrentCulture);
                // The unit combo box shows the text that DataDictionary gives for the returned age
                // type.
                this.cmbAgeUnit.Text = DataDictionary.GetAgeTypeStr(type);
            }
        }

        /// <summary>
        /// Routing ValueChanged and CloseUp through the Validated logic updates the age as soon as
        /// a date is picked, without waiting for focus to leave the picker.
        /// </summary>
        private void OndtpBirthday_ValueChanged(
            object sender,
            EventArgs e)
        {
            dtpBirthday_Validated(sender, e);
        }
        private void OndtpBirthday_CloseUp(
            object sender,
            EventArgs e)
        {
            dtpBirthday_Validated(sender, e);
        }

        #endregion Event Handlers

        /// <summary>
        /// Disposes the designer's component container before handing off to the base panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Sample Edit

        /// <summary>
        /// Cancelling this event blocks the edit in the control. The first edit tries to begin an
        /// edit session, and later edits reuse IsPatientInfoBeginEditOK.
        /// </summary>
        private void OnControlContentEditing(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            bool bSucceed = false;
            bool alreadyStartEdit = false;

            // 第一次。
            if (!this.ViewModel.IsEditing)
            {
                bSucceed = this.TryBeginEdit();
                alreadyStartEdit = true;
            }
            else
            {
                bSucceed = this.ViewModel.IsPatientInfoBeginEditOK;
                alreadyStartEdit = false;
            }

            // HandlePatientInfoEditStatus runs only when an edit was already in progress, not
            // straight after TryBeginEdit.
            if (!alreadyStartEdit)
            {
                this.ViewModel.HandlePatientInfoEditStatus();
            }

            // A failed or refused begin-edit cancels the event, so the control's content stays
            // unchanged.
            e.Cancel = !bSucceed;
        }

        #endregion
        #region Shorcuts Config

        /// <summary>
        /// Rebuilds the shortcut lists whenever the shortcut configuration changes.
        /// </summary>
        private void OnShortcutConfigChanged(
            object sender,
            EventArgs e)
        {
            this.FillShortcuts();
        }
        #endregion


        /// <summary>
        /// Stores the trimmed owner name under the same checks as the other patient fields.
        /// </summary>
        private void tbOwnerName_TextChanged(object sender, EventArgs e)
        {
            if (ViewModel != null &&
                ViewModel.IsPatientInfoBeginEditOK &&
                this.ViewModel.ViewModel != null &&
                this.ViewModel.ViewModel.PatientInfo != null)
            {
                this.ViewModel.ViewModel.PatientInfo.OwnerName = this.tbOwnerName.Text.Trim();
            }
        }
    }
}
