/*
 * Shows a dialog where the user picks one of four QC limit multipliers, split into an SD group and
 * a CV group. The constructor checks the button for the value passed in. Every checked change goes
 * through OnCheckedChanged to SetLimitMagnify, which keeps one button checked across both groups.
 * OK maps the checked button to a QCLimitMagnify value, stores it and closes with OK, and the
 * caller then reads it through GetQCLimitMagnify.
 */
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
	public class LimitMagnifyForm : MRFormFoundation
	{
		private QCLimitMagnify limitMagnify;

		/// <summary>
		/// Lists every button SetLimitMagnify keeps in step, so a new radio button must be added
		/// here or it will stay checked beside another.
		/// </summary>
		private List<MRRadioButton> radioList;

		private System.ComponentModel.IContainer components = null;

		private MRButton btnCancel;

		private MRButton btnOK;

		private MRGroupBox groupBox1;

		private MRRadioButton rbtn3sd;

		private MRRadioButton rbtn2sd;

		private MRGroupBox groupBox2;

		private MRRadioButton rbtn3cv;

		private MRRadioButton rbtn2cv;

		public LimitMagnifyForm(QCLimitMagnify limitMagnify)
		{
			InitializeComponent();
			// Overrides the Font scaling set in InitializeComponent.
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			radioList = new List<MRRadioButton>
			{
				rbtn2sd,
				rbtn3sd,
				rbtn2cv,
				rbtn3cv
			};
			// Must run after radioList is built, since SetLimitMagnify walks that list.
			FreshLimitMagnify(limitMagnify);
		}

		/// <summary>
		/// Overwrites the captions set in InitializeComponent with resource strings looked up by
		/// id.
		/// </summary>
		public override void LoadCtrlsText()
		{
			Text = ResManager.GetStrOrId("IDS_BUTTON_GET_PREDEF");
			groupBox1.Text = ResManager.GetStrOrId("IDS_QC_CAL_ABSOLUTE");
			rbtn2sd.Text = ResManager.GetStrOrId("IDS_QC_LJ_2SD");
			rbtn3sd.Text = ResManager.GetStrOrId("IDS_QC_LJ_3SD");
			groupBox2.Text = ResManager.GetStrOrId("IDS_QC_CAL_PERCENT");
			rbtn2cv.Text = ResManager.GetStrOrId("IDS_QC_LJ_2CV");
			rbtn3cv.Text = ResManager.GetStrOrId("IDS_QC_LJ_3CV");
			btnOK.Text = ResManager.GetStrOrId("IDS_OK");
			btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
		}

		/// <summary>
		/// The field is assigned only in OnbtnOK_Click, so read it after an OK result.
		/// </summary>
		public QCLimitMagnify GetQCLimitMagnify()
		{
			return limitMagnify;
		}

		private void OnbtnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel is also the form's CancelButton and has its own DialogResult, so Esc gives
			// this same result.
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void OnbtnOK_Click(object sender, System.EventArgs e)
		{
			// Each branch maps one button to its value; for example, with rbtn3sd checked the
			// stored value is ThreeSD and the dialog closes with OK.
			if (rbtn2sd.Checked)
			{
				limitMagnify = QCLimitMagnify.TwoSD;
			}
			else if (rbtn3sd.Checked)
			{
				limitMagnify = QCLimitMagnify.ThreeSD;
			}
			else if (rbtn2cv.Checked)
			{
				limitMagnify = QCLimitMagnify.TwoCV;
			}
			else
			{
				// With nothing checked, a hint is shown and the dialog stays open.
				if (!rbtn3cv.Checked)
				{
					MRMessageBox.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
					return;
				}
				limitMagnify = QCLimitMagnify.ThreeCV;
			}
			// btnOK has no DialogResult of its own, so this assignment is what closes the dialog.
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void FreshLimitMagnify(QCLimitMagnify limitMagnify)
		{
			switch (limitMagnify)
			{
			case QCLimitMagnify.TwoSD:
				SetLimitMagnify(rbtn2sd);
				break;
			case QCLimitMagnify.ThreeSD:
				SetLimitMagnify(rbtn3sd);
				break;
			case QCLimitMagnify.TwoCV:
				SetLimitMagnify(rbtn2cv);
				break;
			case QCLimitMagnify.ThreeCV:
				SetLimitMagnify(rbtn3cv);
				break;
			// Any other value falls back to 2SD.
			default:
				SetLimitMagnify(rbtn2sd);
				break;
			}
		}

		private void SetLimitMagnify(MRRadioButton radion)
		{
			// The four buttons sit in two group boxes, and WinForms only clears sibling radio
			// buttons within one container, so this loop unchecks the other group by hand.
			foreach (MRRadioButton radio in radioList)
			{
				radio.Checked = radio == radion;
			}
		}

		/// <summary>
		/// Only a button turning on is handled; the unchecks made by SetLimitMagnify raise this
		/// with Checked false and stop here, so there is no recursion.
		/// </summary>
		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			if (sender is MRRadioButton && ((MRRadioButton)sender).Checked)
			{
				SetLimitMagnify((MRRadioButton)sender);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The two group boxes each hold one pair of radio buttons, and all four buttons share
		/// OnCheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(LimitMagnifyForm));
			btnCancel = new Quavito.Hematology.PublicControls.MRButton();
			btnOK = new Quavito.Hematology.PublicControls.MRButton();
			groupBox1 = new Quavito.Hematology.PublicControls.MRGroupBox();
			rbtn3sd = new Quavito.Hematology.PublicControls.MRRadioButton();
			rbtn2sd = new Quavito.Hematology.PublicControls.MRRadioButton();
			groupBox2 = new Quavito.Hematology.PublicControls.MRGroupBox();
			rbtn3cv = new Quavito.Hematology.PublicControls.MRRadioButton();
			rbtn2cv = new Quavito.Hematology.PublicControls.MRRadioButton();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			SuspendLayout();
			btnCancel.BackColor = System.Drawing.Color.Transparent;
			btnCancel.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("btnCancel.BackgroundImage");
			btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btnCancel.ConstHeight = 34;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.FlatAppearance.BorderSize = 0;
			btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.Image = null;
			btnCancel.Location = new System.Drawing.Point(340, 331);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(103, 34);
			btnCancel.TabIndex = 7;
			btnCancel.Text = "#取消";
			btnCancel.UseVisualStyleBackColor = false;
			btnCancel.Click += new System.EventHandler(OnbtnCancel_Click);
			btnOK.BackColor = System.Drawing.Color.Transparent;
			btnOK.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("btnOK.BackgroundImage");
			btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btnOK.ConstHeight = 34;
			btnOK.FlatAppearance.BorderSize = 0;
			btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnOK.Image = null;
			btnOK.Location = new System.Drawing.Point(151, 331);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(103, 34);
			btnOK.TabIndex = 6;
			btnOK.Text = "#确定";
			btnOK.UseVisualStyleBackColor = false;
			btnOK.Click += new System.EventHandler(OnbtnOK_Click);
			groupBox1.BackColor = System.Drawing.Color.Transparent;
			groupBox1.Controls.Add(rbtn3sd);
			groupBox1.Controls.Add(rbtn2sd);
			groupBox1.Location = new System.Drawing.Point(101, 75);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(397, 100);
			groupBox1.TabIndex = 8;
			groupBox1.TabStop = false;
			groupBox1.Text = "#按绝对值计算";
			groupBox1.CustomSkin = false;
			rbtn3sd.AutoSize = true;
			rbtn3sd.Image = null;
			rbtn3sd.Location = new System.Drawing.Point(239, 47);
			rbtn3sd.Name = "rbtn3sd";
			rbtn3sd.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			rbtn3sd.Size = new System.Drawing.Size(66, 25);
			rbtn3sd.TabIndex = 4;
			rbtn3sd.TabStop = true;
			rbtn3sd.Text = "3SD";
			rbtn3sd.UseVisualStyleBackColor = true;
			rbtn3sd.CheckedChanged += new System.EventHandler(OnCheckedChanged);
			rbtn2sd.AutoSize = true;
			rbtn2sd.Image = null;
			rbtn2sd.Location = new System.Drawing.Point(50, 47);
			rbtn2sd.Name = "rbtn2sd";
			rbtn2sd.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			rbtn2sd.Size = new System.Drawing.Size(66, 25);
			rbtn2sd.TabIndex = 3;
			rbtn2sd.TabStop = true;
			rbtn2sd.Text = "2SD";
			rbtn2sd.UseVisualStyleBackColor = true;
			rbtn2sd.CheckedChanged += new System.EventHandler(OnCheckedChanged);
			groupBox2.BackColor = System.Drawing.Color.Transparent;
			groupBox2.Controls.Add(rbtn3cv);
			groupBox2.Controls.Add(rbtn2cv);
			groupBox2.Location = new System.Drawing.Point(101, 198);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(397, 100);
			groupBox2.TabIndex = 9;
			groupBox2.TabStop = false;
			groupBox2.Text = "#按百分比计算";
			groupBox2.CustomSkin = false;
			rbtn3cv.AutoSize = true;
			rbtn3cv.Image = null;
			rbtn3cv.Location = new System.Drawing.Point(239, 47);
			rbtn3cv.Name = "rbtn3cv";
			rbtn3cv.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			rbtn3cv.Size = new System.Drawing.Size(67, 25);
			rbtn3cv.TabIndex = 4;
			rbtn3cv.TabStop = true;
			rbtn3cv.Text = "3CV";
			rbtn3cv.UseVisualStyleBackColor = true;
			rbtn3cv.CheckedChanged += new System.EventHandler(OnCheckedChanged);
			rbtn2cv.AutoSize = true;
			rbtn2cv.Image = null;
			rbtn2cv.Location = new System.Drawing.Point(50, 47);
			rbtn2cv.Name = "rbtn2cv";
			rbtn2cv.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			rbtn2cv.Size = new System.Drawing.Size(67, 25);
			rbtn2cv.TabIndex = 3;
			rbtn2cv.TabStop = true;
			rbtn2cv.Text = "2CV";
			rbtn2cv.UseVisualStyleBackColor = true;
			rbtn2cv.CheckedChanged += new System.EventHandler(OnCheckedChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(10f, 21f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnCancel;
			base.ClientSize = new System.Drawing.Size(600, 400);
			base.Controls.Add(groupBox2);
			base.Controls.Add(groupBox1);
			base.Controls.Add(btnCancel);
			base.Controls.Add(btnOK);
			base.Font = new System.Drawing.Font("微软雅黑", 12f);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MaximumSize = new System.Drawing.Size(600, 400);
			base.MinimizeBox = false;
			base.Name = "LimitMagnifyForm";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.Text = "LimitMagnifyForm";
			base.Controls.SetChildIndex(btnOK, 0);
			base.Controls.SetChildIndex(btnCancel, 0);
			base.Controls.SetChildIndex(groupBox1, 0);
			base.Controls.SetChildIndex(groupBox2, 0);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			ResumeLayout(false);
		}
	}
}
