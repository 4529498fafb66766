using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
	public class LimitMagnifyForm : MRFormFoundation
	{
		private QCLimitMagnify limitMagnify;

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
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void OnbtnOK_Click(object sender, System.EventArgs e)
		{
			if (((System.Windows.Forms.RadioButton)rbtn2sd).Checked)
			{
				limitMagnify = QCLimitMagnify.TwoSD;
			}
			else if (((System.Windows.Forms.RadioButton)rbtn3sd).Checked)
			{
				limitMagnify = QCLimitMagnify.ThreeSD;
			}
			else if (((System.Windows.Forms.RadioButton)rbtn2cv).Checked)
			{
				limitMagnify = QCLimitMagnify.TwoCV;
			}
			else
			{
				// With nothing checked, a hint is shown and the dialog stays open.
				if (!((System.Windows.Forms.RadioButton)rbtn3cv).Checked)
				{
					MRMessageBox.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
					return;
				}
				limitMagnify = QCLimitMagnify.ThreeCV;
			}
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
				((System.Windows.Forms.RadioButton)radio).Checked = (object)radio == radion;
			}
		}

		/// <summary>
		/// Only a button turning on is handled; the unchecks made by SetLimitMagnify raise this
		/// with Checked false and stop here, so there is no recursion.
		/// </summary>
		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			if (sender is MRRadioButton && ((System.Windows.Forms.RadioButton)(MRRadioButton)sender).Checked)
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
			((System.Windows.Forms.Control)groupBox1).SuspendLayout();
			((System.Windows.Forms.Control)groupBox2).SuspendLayout();
			SuspendLayout();
			((System.Windows.Forms.Control)btnCancel).BackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.Control)btnCancel).BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("btnCancel.BackgroundImage");
			((System.Windows.Forms.Control)btnCancel).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btnCancel.ConstHeight = 34;
			((System.Windows.Forms.Button)btnCancel).DialogResult = System.Windows.Forms.DialogResult.Cancel;
			((System.Windows.Forms.ButtonBase)btnCancel).FlatAppearance.BorderSize = 0;
			((System.Windows.Forms.ButtonBase)btnCancel).FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnCancel).FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnCancel).FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnCancel).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.Image = null;
			((System.Windows.Forms.Control)btnCancel).Location = new System.Drawing.Point(340, 331);
			((System.Windows.Forms.Control)btnCancel).Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(103, 34);
			((System.Windows.Forms.Control)btnCancel).TabIndex = 7;
			((System.Windows.Forms.Control)btnCancel).Text = "#取消";
			((System.Windows.Forms.ButtonBase)btnCancel).UseVisualStyleBackColor = false;
			((System.Windows.Forms.Control)btnCancel).Click += new System.EventHandler(OnbtnCancel_Click);
			((System.Windows.Forms.Control)btnOK).BackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.Control)btnOK).BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("btnOK.BackgroundImage");
			((System.Windows.Forms.Control)btnOK).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btnOK.ConstHeight = 34;
			((System.Windows.Forms.ButtonBase)btnOK).FlatAppearance.BorderSize = 0;
			((System.Windows.Forms.ButtonBase)btnOK).FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnOK).FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnOK).FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.ButtonBase)btnOK).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnOK.Image = null;
			((System.Windows.Forms.Control)btnOK).Location = new System.Drawing.Point(151, 331);
			((System.Windows.Forms.Control)btnOK).Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(103, 34);
			((System.Windows.Forms.Control)btnOK).TabIndex = 6;
			((System.Windows.Forms.Control)btnOK).Text = "#确定";
			((System.Windows.Forms.ButtonBase)btnOK).UseVisualStyleBackColor = false;
			((System.Windows.Forms.Control)btnOK).Click += new System.EventHandler(OnbtnOK_Click);
			((System.Windows.Forms.Control)groupBox1).BackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.Control)groupBox1).Controls.Add((System.Windows.Forms.Control)(object)rbtn3sd);
			((System.Windows.Forms.Control)groupBox1).Controls.Add((System.Windows.Forms.Control)(object)rbtn2sd);
			((System.Windows.Forms.Control)groupBox1).Location = new System.Drawing.Point(101, 75);
			((System.Windows.Forms.Control)groupBox1).Name = "groupBox1";
			((System.Windows.Forms.Control)groupBox1).Size = new System.Drawing.Size(397, 100);
			((System.Windows.Forms.Control)groupBox1).TabIndex = 8;
			((System.Windows.Forms.GroupBox)groupBox1).TabStop = false;
			((System.Windows.Forms.Control)groupBox1).Text = "#按绝对值计算";
			((MRGroupBox)groupBox1).CustomSkin = false;
			((System.Windows.Forms.Control)rbtn3sd).AutoSize = true;
			rbtn3sd.Image = null;
			((System.Windows.Forms.Control)rbtn3sd).Location = new System.Drawing.Point(239, 47);
			((System.Windows.Forms.Control)rbtn3sd).Name = "rbtn3sd";
			((System.Windows.Forms.Control)rbtn3sd).Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			((System.Windows.Forms.Control)rbtn3sd).Size = new System.Drawing.Size(66, 25);
			((System.Windows.Forms.Control)rbtn3sd).TabIndex = 4;
			((System.Windows.Forms.RadioButton)rbtn3sd).TabStop = true;
			((System.Windows.Forms.Control)rbtn3sd).Text = "3SD";
			((System.Windows.Forms.ButtonBase)rbtn3sd).UseVisualStyleBackColor = true;
			((System.Windows.Forms.RadioButton)rbtn3sd).CheckedChanged += new System.EventHandler(OnCheckedChanged);
			((System.Windows.Forms.Control)rbtn2sd).AutoSize = true;
			rbtn2sd.Image = null;
			((System.Windows.Forms.Control)rbtn2sd).Location = new System.Drawing.Point(50, 47);
			((System.Windows.Forms.Control)rbtn2sd).Name = "rbtn2sd";
			((System.Windows.Forms.Control)rbtn2sd).Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			((System.Windows.Forms.Control)rbtn2sd).Size = new System.Drawing.Size(66, 25);
			((System.Windows.Forms.Control)rbtn2sd).TabIndex = 3;
			((System.Windows.Forms.RadioButton)rbtn2sd).TabStop = true;
			((System.Windows.Forms.Control)rbtn2sd).Text = "2SD";
			((System.Windows.Forms.ButtonBase)rbtn2sd).UseVisualStyleBackColor = true;
			((System.Windows.Forms.RadioButton)rbtn2sd).CheckedChanged += new System.EventHandler(OnCheckedChanged);
			((System.Windows.Forms.Control)groupBox2).BackColor = System.Drawing.Color.Transparent;
			((System.Windows.Forms.Control)groupBox2).Controls.Add((System.Windows.Forms.Control)(object)rbtn3cv);
			((System.Windows.Forms.Control)groupBox2).Controls.Add((System.Windows.Forms.Control)(object)rbtn2cv);
			((System.Windows.Forms.Control)groupBox2).Location = new System.Drawing.Point(101, 198);
			((System.Windows.Forms.Control)groupBox2).Name = "groupBox2";
			((System.Windows.Forms.Control)groupBox2).Size = new System.Drawing.Size(397, 100);
			((System.Windows.Forms.Control)groupBox2).TabIndex = 9;
			((System.Windows.Forms.GroupBox)groupBox2).TabStop = false;
			((System.Windows.Forms.Control)groupBox2).Text = "#按百分比计算";
			((MRGroupBox)groupBox2).CustomSkin = false;
			((System.Windows.Forms.Control)rbtn3cv).AutoSize = true;
			rbtn3cv.Image = null;
			((System.Windows.Forms.Control)rbtn3cv).Location = new System.Drawing.Point(239, 47);
			((System.Windows.Forms.Control)rbtn3cv).Name = "rbtn3cv";
			((System.Windows.Forms.Control)rbtn3cv).Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			((System.Windows.Forms.Control)rbtn3cv).Size = new System.Drawing.Size(67, 25);
			((System.Windows.Forms.Control)rbtn3cv).TabIndex = 4;
			((System.Windows.Forms.RadioButton)rbtn3cv).TabStop = true;
			((System.Windows.Forms.Control)rbtn3cv).Text = "3CV";
			((System.Windows.Forms.ButtonBase)rbtn3cv).UseVisualStyleBackColor = true;
			((System.Windows.Forms.RadioButton)rbtn3cv).CheckedChanged += new System.EventHandler(OnCheckedChanged);
			((System.Windows.Forms.Control)rbtn2cv).AutoSize = true;
			rbtn2cv.Image = null;
			((System.Windows.Forms.Control)rbtn2cv).Location = new System.Drawing.Point(50, 47);
			((System.Windows.Forms.Control)rbtn2cv).Name = "rbtn2cv";
			((System.Windows.Forms.Control)rbtn2cv).Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			((System.Windows.Forms.Control)rbtn2cv).Size = new System.Drawing.Size(67, 25);
			((System.Windows.Forms.Control)rbtn2cv).TabIndex = 3;
			((System.Windows.Forms.RadioButton)rbtn2cv).TabStop = true;
			((System.Windows.Forms.Control)rbtn2cv).Text = "2CV";
			((System.Windows.Forms.ButtonBase)rbtn2cv).UseVisualStyleBackColor = true;
			((System.Windows.Forms.RadioButton)rbtn2cv).CheckedChanged += new System.EventHandler(OnCheckedChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(10f, 21f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnCancel;
			((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(600, 400);
			((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)groupBox2);
			((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)groupBox1);
			((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)btnCancel);
			((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)btnOK);
			((System.Windows.Forms.Control)this).Font = new System.Drawing.Font("微软雅黑", 12f);
			((System.Windows.Forms.Form)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			((System.Windows.Forms.Form)this).Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			((System.Windows.Forms.Form)this).MaximizeBox = false;
			((System.Windows.Forms.Form)this).MaximumSize = new System.Drawing.Size(600, 400);
			((System.Windows.Forms.Form)this).MinimizeBox = false;
			((System.Windows.Forms.Control)this).Name = "LimitMagnifyForm";
			((System.Windows.Forms.Form)this).ShowInTaskbar = false;
			((System.Windows.Forms.Form)this).StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.Windows.Forms.Control)this).Text = "LimitMagnifyForm";
			((MRFormFoundation)this).Controls.SetChildIndex((System.Windows.Forms.Control)(object)btnOK, 0);
			((MRFormFoundation)this).Controls.SetChildIndex((System.Windows.Forms.Control)(object)btnCancel, 0);
			((MRFormFoundation)this).Controls.SetChildIndex((System.Windows.Forms.Control)(object)groupBox1, 0);
			((MRFormFoundation)this).Controls.SetChildIndex((System.Windows.Forms.Control)(object)groupBox2, 0);
			((System.Windows.Forms.Control)groupBox1).ResumeLayout(false);
			((System.Windows.Forms.Control)groupBox1).PerformLayout();
			((System.Windows.Forms.Control)groupBox2).ResumeLayout(false);
			((System.Windows.Forms.Control)groupBox2).PerformLayout();
			ResumeLayout(false);
		}
	}
}
