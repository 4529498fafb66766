/*
 * Shows and edits the turnaround-time settings: an enable flag, a warning threshold and a timeout
 * threshold in minutes, and two start-time choices. All of these are read from the server config
 * service and written back to it as one TATInfo. Entering the page reloads the values from the
 * server. CanLeave validates the text boxes, compares them with a fresh server read, and then asks
 * whether to save, discard or stay. Save parses without checking, so it depends on ValidateInput
 * having passed first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
	public class TATSetup : ModulePanel
	{
		public TATSetup()
		{
			this.InitializeComponent();
			// Runs the handler once so both group boxes start in step with the enable box. Setting
			// its initial state does not raise CheckedChanged.
			this.OncboxEnable_CheckedChanged(null, null);
		}

		/// <summary>
		/// Both unit labels take the same minute string.
		/// </summary>
		public override void LoadCtrlsText()
		{
			base.LoadCtrlsText();
			this.gboxRange.Text = ResManager.GetStrOrId("IDS_SET_TAT_TIME");
			this.lblWarning.Text = ResManager.GetStrOrId("IDS_SET_TAT_ALERT_TIME");
			this.lblAlarm.Text = ResManager.GetStrOrId("IDS_SET_TAT_TIMEOUT_TIME");
			this.lblRangeUnit1.Text = ResManager.GetStrOrId("IDS_SET_TAT_MINUTE");
			this.lblRangeUnit2.Text = ResManager.GetStrOrId("IDS_SET_TAT_MINUTE");
			this.gboxStart.Text = ResManager.GetStrOrId("IDS_SET_TAT_START_TIME");
			this.cbxCollect.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME");
			this.lblCollect.Text = ResManager.GetStrOrId("IDS_SET_TAT_START_TIME_DRAW_TIPS");
			this.cbxSign.Text = ResManager.GetStrOrId("IDS_SET_TAT_START_TIME_CHECKIN_TIME");
			this.lblSign.Text = ResManager.GetStrOrId("IDS_SET_TAT_START_TIME_CHECKIN_TIPS");
			this.cboxEnable.Text = ResManager.GetStrOrId("IDS_SET_ENABLE");
		}

		public override bool CanLeave()
		{
			bool result;
			// Invalid text keeps the user on the page even when nothing differs from the server.
			if (!this.ValidateInput())
			{
				result = false;
			}
			else if (this.IsChanged())
			{
				switch (MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel))
				{
				case DialogResult.Yes:
					// Leaving is allowed only if the server accepts the settings.
					result = this.Save();
					break;
				case DialogResult.No:
					// Reloads from the server so discarded edits do not reappear on the next
					// visit.
					this.RefreshUI();
					result = true;
					break;
				// Cancel or closing the dialog keeps the page open.
				default:
					result = false;
					break;
				}
			}
			else
			{
				// Reached only with valid, unchanged input, so the base class makes the final
				// decision.
				result = base.CanLeave();
			}
			return result;
		}

		/// <summary>
		/// Each entry replaces whatever the controls held with the server's current values.
		/// </summary>
		protected override void OnEnter()
		{
			base.OnEnter();
			this.RefreshUI();
		}

		/// <summary>
		/// If the service returns null, the page shows enable off, both start boxes unchecked and
		/// empty text fields, and ValidateInput rejects empty fields until they are filled. Setting
		/// cboxEnable.Checked raises CheckedChanged when the value differs, so the group boxes
		/// follow it.
		/// </summary>
		private void RefreshUI()
		{
			TATInfo tatInfo = ClientServiceOP.Instance.ServerConfigService.GetTATInfo();
			if (tatInfo != null)
			{
				this.cboxEnable.Checked = tatInfo.Enable;
				// Formats with the current culture, as IsChanged does, so an unedited value
				// compares equal there.
				this.txtWarningRange.Text = tatInfo.WarningRange.ToString(CultureInfo.CurrentCulture);
				this.txtTimeOutRange.Text = tatInfo.AlarmRange.ToString(CultureInfo.CurrentCulture);
				this.cbxCollect.Checked = tatInfo.UseCollectTime;
				this.cbxSign.Checked = tatInfo.UseSignTime;
			}
			else
			{
				this.cboxEnable.Checked = false;
				this.txtWarningRange.Clear();
				this.txtTimeOutRange.Clear();
				this.cbxCollect.Checked = false;
				this.cbxSign.Checked = false;
			}
		}

		/// <summary>
		/// Fetches the settings from the server on every call instead of keeping the copy read by
		/// RefreshUI.
		/// </summary>
		private bool IsChanged()
		{
			bool result = false;
			TATInfo tatInfo = ClientServiceOP.Instance.ServerConfigService.GetTATInfo();
			// With no settings from the server, the page always counts as changed so the entered
			// values can be saved.
			if (tatInfo != null)
			{
				// Compares text, not numbers, so "025" against a stored 25 counts as a change.
				result = (this.txtWarningRange.Text.Trim() != tatInfo.WarningRange.ToString(CultureInfo.CurrentCulture));
				result = (result || this.cboxEnable.Checked != tatInfo.Enable);
				result = (result || this.txtTimeOutRange.Text.Trim() != tatInfo.AlarmRange.ToString(CultureInfo.CurrentCulture));
				result = (result || this.cbxCollect.Checked != tatInfo.UseCollectTime);
				result = (result || this.cbxSign.Checked != tatInfo.UseSignTime);
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Stops at the first failure and shows a single tip. Empty text fails int.TryParse. Only
		/// parsing and ordering are checked here, so 0 and 5 pass.
		/// </summary>
		private bool ValidateInput()
		{
			int warningRange = 0;
			bool result;
			if (!int.TryParse(this.txtWarningRange.Text.Trim(), out warningRange))
			{
				MRMsgTipsHelp.Instance.ShowTips(this.txtWarningRange, ResManager.GetString("IDS_INVALID_INPUT"));
				result = false;
			}
			else
			{
				int timeOutRange = 0;
				if (!int.TryParse(this.txtTimeOutRange.Text.Trim(), out timeOutRange))
				{
					MRMsgTipsHelp.Instance.ShowTips(this.txtTimeOutRange, ResManager.GetString("IDS_INVALID_INPUT"));
					result = false;
				}
				else
				{
					// The warning must be strictly below the timeout: 25 and 30 pass, but 30 and
					// 30 fail.
					if (warningRange >= timeOutRange)
					{
						// The ordering tip is attached to the timeout box, not to the warning box.
						MRMsgTipsHelp.Instance.ShowTips(this.txtTimeOutRange, ResManager.GetString("IDS_SET_TAT_TIME_TIPS"));
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a new TATInfo from every control and returns the service's result, which CanLeave
		/// uses as its answer for Yes.
		/// </summary>
		private bool Save()
		{
			TATInfo tatInfo = new TATInfo();
			tatInfo.Enable = this.cboxEnable.Checked;
			// Parse assumes ValidateInput has already passed. Non-numeric text would throw here.
			tatInfo.WarningRange = int.Parse(this.txtWarningRange.Text.Trim());
			tatInfo.AlarmRange = int.Parse(this.txtTimeOutRange.Text.Trim());
			tatInfo.UseCollectTime = this.cbxCollect.Checked;
			tatInfo.UseSignTime = this.cbxSign.Checked;
			return ClientServiceOP.Instance.ServerConfigService.SetTATInfo(tatInfo);
		}

		private void OncboxEnable_CheckedChanged(object sender, EventArgs e)
		{
			// Disabling only greys out the boxes. Save still sends their values.
			this.gboxRange.Enabled = this.cboxEnable.Checked;
			this.gboxStart.Enabled = this.cboxEnable.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets designer defaults of 25 and 30 minutes with both start options checked, and these
		/// pass validation. RefreshUI overwrites them when the page is entered. cboxEnable starts
		/// unchecked, and its handler is attached here, before the constructor calls it directly.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtTimeOutRange = new MRTextBox();
			this.lblRangeUnit2 = new MRLabel();
			this.cbxCollect = new CheckBox();
			this.cbxSign = new CheckBox();
			this.gboxRange = new GroupBox();
			this.txtWarningRange = new MRTextBox();
			this.lblRangeUnit1 = new MRLabel();
			this.lblAlarm = new MRLabel();
			this.lblWarning = new MRLabel();
			this.gboxStart = new GroupBox();
			this.lblSign = new MRLabel();
			this.lblCollect = new MRLabel();
			this.cboxEnable = new CheckBox();
			this.gboxRange.SuspendLayout();
			this.gboxStart.SuspendLayout();
			base.SuspendLayout();
			this.txtTimeOutRange.AdvancedProperty.DecimalDigits = 0;
			this.txtTimeOutRange.AdvancedProperty.InputType = InputControl.AcsiiOnly;
			this.txtTimeOutRange.AdvancedProperty.Maxvalue = 9999.0;
			this.txtTimeOutRange.AdvancedProperty.Minvalue = 1.0;
			this.txtTimeOutRange.Identifier = null;
			this.txtTimeOutRange.Location = new global::System.Drawing.Point(200, 86);
			this.txtTimeOutRange.Name = "txtTimeOutRange";
			this.txtTimeOutRange.PageRepeatPrint = false;
			this.txtTimeOutRange.PrintForeColor = SystemColors.WindowText;
			this.txtTimeOutRange.PrintId = null;
			this.txtTimeOutRange.Size = new global::System.Drawing.Size(63, 21);
			this.txtTimeOutRange.TabIndex = 1;
			this.txtTimeOutRange.Text = "30";
			this.lblRangeUnit2.AutoSize = true;
			this.lblRangeUnit2.Identifier = null;
			this.lblRangeUnit2.Image = null;
			this.lblRangeUnit2.Location = new global::System.Drawing.Point(275, 88);
			this.lblRangeUnit2.Name = "lblRangeUnit2";
			this.lblRangeUnit2.PageRepeatPrint = false;
			this.lblRangeUnit2.PrintId = null;
			this.lblRangeUnit2.Size = new global::System.Drawing.Size(17, 12);
			this.lblRangeUnit2.TabIndex = 2;
			this.lblRangeUnit2.Text = "分";
			this.lblRangeUnit2.UseMnemonic = false;
			this.cbxCollect.AutoSize = true;
			this.cbxCollect.Checked = true;
			this.cbxCollect.CheckState = CheckState.Checked;
			this.cbxCollect.Location = new global::System.Drawing.Point(36, 45);
			this.cbxCollect.Name = "cbxCollect";
			this.cbxCollect.Padding = new Padding(4, 0, 4, 0);
			this.cbxCollect.Size = new global::System.Drawing.Size(80, 16);
			this.cbxCollect.TabIndex = 0;
			this.cbxCollect.Text = "采样时间";
			this.cbxCollect.UseVisualStyleBackColor = true;
			this.cbxSign.AutoSize = true;
			this.cbxSign.Checked = true;
			this.cbxSign.CheckState = CheckState.Checked;
			this.cbxSign.Location = new global::System.Drawing.Point(36, 94);
			this.cbxSign.Name = "cbxSign";
			this.cbxSign.Padding = new Padding(4, 0, 4, 0);
			this.cbxSign.Size = new global::System.Drawing.Size(80, 16);
			this.cbxSign.TabIndex = 1;
			this.cbxSign.Text = "签收时间";
			this.cbxSign.UseVisualStyleBackColor = true;
			this.gboxRange.Controls.Add(this.txtWarningRange);
			this.gboxRange.Controls.Add(this.lblRangeUnit1);
			this.gboxRange.Controls.Add(this.lblAlarm);
			this.gboxRange.Controls.Add(this.lblWarning);
			this.gboxRange.Controls.Add(this.txtTimeOutRange);
			this.gboxRange.Controls.Add(this.lblRangeUnit2);
			this.gboxRange.Location = new global::System.Drawing.Point(37, 75);
			this.gboxRange.Name = "gboxRange";
			this.gboxRange.Size = new global::System.Drawing.Size(609, 130);
			this.gboxRange.TabIndex = 24;
			this.gboxRange.TabStop = false;
			this.gboxRange.Text = "TAT阈值";
			this.txtWarningRange.AdvancedProperty.DecimalDigits = 0;
			this.txtWarningRange.AdvancedProperty.InputType = InputControl.AcsiiOnly;
			this.txtWarningRange.AdvancedProperty.Maxvalue = 9999.0;
			this.txtWarningRange.AdvancedProperty.Minvalue = 1.0;
			this.txtWarningRange.Identifier = null;
			this.txtWarningRange.Location = new global::System.Drawing.Point(200, 42);
			this.txtWarningRange.Name = "txtWarningRange";
			this.txtWarningRange.PageRepeatPrint = false;
			this.txtWarningRange.PrintForeColor = SystemColors.WindowText;
			this.txtWarningRange.PrintId = null;
			this.txtWarningRange.Size = new global::System.Drawing.Size(63, 21);
			this.txtWarningRange.TabIndex = 0;
			this.txtWarningRange.Text = "25";
			this.lblRangeUnit1.AutoSize = true;
			this.lblRangeUnit1.Identifier = null;
			this.lblRangeUnit1.Image = null;
			this.lblRangeUnit1.Location = new global::System.Drawing.Point(275, 44);
			this.lblRangeUnit1.Name = "lblRangeUnit1";
			this.lblRangeUnit1.PageRepeatPrint = false;
			this.lblRangeUnit1.PrintId = null;
			this.lblRangeUnit1.Size = new global::System.Drawing.Size(17, 12);
			this.lblRangeUnit1.TabIndex = 29;
			this.lblRangeUnit1.Text = "分";
			this.lblRangeUnit1.UseMnemonic = false;
			this.lblAlarm.AutoSize = true;
			this.lblAlarm.Identifier = null;
			this.lblAlarm.Image = null;
			this.lblAlarm.Location = new global::System.Drawing.Point(36, 88);
			this.lblAlarm.Name = "lblAlarm";
			this.lblAlarm.PageRepeatPrint = false;
			this.lblAlarm.PrintId = null;
			this.lblAlarm.Size = new global::System.Drawing.Size(29, 12);
			this.lblAlarm.TabIndex = 28;
			this.lblAlarm.Text = "超时";
			this.lblAlarm.UseMnemonic = false;
			this.lblWarning.AutoSize = true;
			this.lblWarning.Identifier = null;
			this.lblWarning.Image = null;
			this.lblWarning.Location = new global::System.Drawing.Point(36, 44);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.PageRepeatPrint = false;
			this.lblWarning.PrintId = null;
			this.lblWarning.Size = new global::System.Drawing.Size(29, 12);
			this.lblWarning.TabIndex = 27;
			this.lblWarning.Text = "预警";
			this.lblWarning.UseMnemonic = false;
			this.gboxStart.Controls.Add(this.lblSign);
			this.gboxStart.Controls.Add(this.lblCollect);
			this.gboxStart.Controls.Add(this.cbxCollect);
			this.gboxStart.Controls.Add(this.cbxSign);
			this.gboxStart.Location = new global::System.Drawing.Point(37, 229);
			this.gboxStart.Name = "gboxStart";
			this.gboxStart.Size = new global::System.Drawing.Size(609, 130);
			this.gboxStart.TabIndex = 25;
			this.gboxStart.TabStop = false;
			this.gboxStart.Text = "TAT开始时间";
			this.lblSign.AutoSize = true;
			this.lblSign.Identifier = null;
			this.lblSign.Image = null;
			this.lblSign.Location = new global::System.Drawing.Point(184, 96);
			this.lblSign.Name = "lblSign";
			this.lblSign.PageRepeatPrint = false;
			this.lblSign.PrintId = null;
			this.lblSign.Size = new global::System.Drawing.Size(203, 12);
			this.lblSign.TabIndex = 25;
			this.lblSign.Text = "Lis不支持或签收时间不准备请勿勾选";
			this.lblSign.UseMnemonic = false;
			this.lblCollect.AutoSize = true;
			this.lblCollect.Identifier = null;
			this.lblCollect.Image = null;
			this.lblCollect.Location = new global::System.Drawing.Point(184, 47);
			this.lblCollect.Name = "lblCollect";
			this.lblCollect.PageRepeatPrint = false;
			this.lblCollect.PrintId = null;
			this.lblCollect.Size = new global::System.Drawing.Size(203, 12);
			this.lblCollect.TabIndex = 24;
			this.lblCollect.Text = "Lis不支持或采样时间不准备请勿勾选";
			this.lblCollect.UseMnemonic = false;
			this.cboxEnable.AutoSize = true;
			this.cboxEnable.Location = new global::System.Drawing.Point(37, 32);
			this.cboxEnable.Name = "cboxEnable";
			this.cboxEnable.Padding = new Padding(4, 0, 4, 0);
			this.cboxEnable.Size = new global::System.Drawing.Size(80, 16);
			this.cboxEnable.TabIndex = 26;
			this.cboxEnable.Text = "#启用TAT";
			this.cboxEnable.UseVisualStyleBackColor = true;
			this.cboxEnable.CheckedChanged += new EventHandler(this.OncboxEnable_CheckedChanged);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(this.cboxEnable);
			base.Controls.Add(this.gboxStart);
			base.Controls.Add(this.gboxRange);
			base.Name = "TATSetup";
			base.Size = new global::System.Drawing.Size(697, 509);
			this.gboxRange.ResumeLayout(false);
			this.gboxRange.PerformLayout();
			this.gboxStart.ResumeLayout(false);
			this.gboxStart.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components;

		private MRTextBox txtTimeOutRange;

		private MRLabel lblRangeUnit2;

		private CheckBox cbxCollect;

		private CheckBox cbxSign;

		private GroupBox gboxRange;

		private GroupBox gboxStart;

		private MRLabel lblSign;

		private MRLabel lblCollect;

		/// <summary>
		/// Holds warning threshold text that ValidateInput and Save both parse as int.
		/// </summary>
		private MRTextBox txtWarningRange;

		private MRLabel lblRangeUnit1;

		private MRLabel lblAlarm;

		private MRLabel lblWarning;

		/// <summary>
		/// Master switch; its CheckedChanged handler sets the enabled state of gboxRange and
		/// gboxStart.
		/// </summary>
		private CheckBox cboxEnable;
	}
}
