/*
 * Builds a single-choice dialog at runtime from a list of cell names and reports which one is
 * checked. SetData clears earlier radio buttons, sizes the form with CalcSize, then places each
 * option and the separator relative to the new height. GetSelectedCell reads the checked option
 * back. The OK and Cancel handlers only set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class MicroCheckCellSettingForm : MRFormFoundation
    {
        /// <summary>
        /// CalcSize and the separator placement use these constants, while the grid positions in
        /// SetData repeat 3, 30 and 15 as literals, so a change must be made in both places.
        /// </summary>
        private const int ColumnCount = 3;
        private const int ColumnWidth = 300;
        private const int RowHeight = 30;
        private const int RowSpace = 15;

        /// <summary>
        /// Horizontal is 50+15 = 65 and Vertical is 60+60 = 120, which CalcSize adds to the content
        /// size.
        /// </summary>
        private static Padding radiosPadding = new Padding(50, 60, 15, 60);

        public MicroCheckCellSettingForm()
        {
            InitializeComponent();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnCancel.Text = ResManager.GetString("IDS_CANCEL");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.Text = ResManager.GetStrOrId("IDS_SET_MICROSCOPIC_TOOL_KEYPAD");
        }

        public void SetData(List<string> allCells, string curCell)
        {
            // Throws ArgumentException when the list is null, curCell is empty, or curCell is not
            // in the list, so some option always starts checked.
            if (allCells == null || string.IsNullOrEmpty(curCell) || !allCells.Contains(curCell))
            {
                throw new ArgumentException("SetData");
            }

            // Runs backwards so RemoveAt does not shift controls not yet visited. This lets
            // SetData be called again on the same form.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                if (this.Controls[i] is MRRadioButton)
                {
                    this.Controls.RemoveAt(i);
                }
            }

            // The form is sized before the buttons are placed, because the last option is
            // positioned from this.Height.
            this.Size = CalcSize(allCells.Count);

            for (int i = 0; i < allCells.Count; i++)
            {
                var rb = new MRRadioButton();
                rb.BackColor = Color.Transparent;
                rb.Text = allCells[i];
                rb.AutoSize = true;
                this.Controls.Add(rb);

                // For i = 4 the column is 1 and the row is 1, giving (50+300, 60+45) = (350, 105).
                var pos = new Point(radiosPadding.Left + (i % 3) * ColumnWidth, radiosPadding.Top + (i / 3) * (30 + 15));
                // The last option goes on its own row at the bottom-left, below the separator,
                // instead of in the grid.
                pos = i == allCells.Count - 1 ? new Point(radiosPadding.Left, this.Height - radiosPadding.Bottom - RowHeight) : pos;

                rb.Location = pos;
                if (allCells[i] == curCell)
                {
                    rb.Checked = true;
                }
            }

            // Centres the separator in the RowSpace gap above the last row.
            this.sepLine.Top = this.Height - radiosPadding.Bottom - RowHeight - RowSpace + (RowSpace - this.sepLine.Height) / 2;
        }

        public string GetSelectedCell()
        {
            foreach (Control ctrl in this.Controls)
            {
                // Returns the Text of the first checked radio button in Controls order, so the
                // name is returned exactly as SetData received it.
                if ((ctrl as MRRadioButton) != null && ((ctrl as MRRadioButton).Checked))
                {
                    return (ctrl as MRRadioButton).Text;
                }
            }
            // Null when no option is checked.
            return null;
        }

        private Size CalcSize(int count)
        {
            // One option gives a form of only the padding, 65 by 120, and SetData then puts that
            // option at y = 120-60-30 = 30. SetData's checks rule out a count of 0.
            if (count <= 1)
            {
                return new Size(radiosPadding.Horizontal, radiosPadding.Vertical);
            }
            else
            {
                // The first count-1 options fill a 3-column grid and the last option adds one row.
                // For 5 options: rowCount = (4+2)/3+1 = 3, width 900, height 3*30+2*15 = 120,
                // giving 965 by 240 with padding.
                int rowCount = (count - 1 + ColumnCount - 1) / ColumnCount + 1;
                // Two options give rowCount (1+2)/3+1 = 2, width 300 and height 2*30+15 = 75, for
                // 365 by 195.
                int width = count - 1 >= ColumnCount ? ColumnWidth * ColumnCount : (count - 1) * ColumnWidth;
                int height = (rowCount * RowHeight + (rowCount > 1 ? (rowCount - 1) * RowSpace : 0));
                return new Size(width + radiosPadding.Horizontal, height + radiosPadding.Vertical);
            }
        }

        private void OnBtnOK(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it.
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private MRButton btnOK;
        private MRButton btnCancel;
        private Line sepLine;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons are anchored bottom-right, so they follow the form when SetData resizes it,
        /// and CancelButton lets Escape close the form with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MicroCheckCellSettingForm));
            this.btnOK = new MRButton();
            this.btnCancel = new MRButton();
            this.sepLine = new Line();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(503, 400);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOK);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(633, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancel);
            // 
            // sepLine
            // 
            this.sepLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sepLine.BackColor = System.Drawing.Color.Transparent;
            this.sepLine.Identifier = null;
            this.sepLine.LineColor = System.Drawing.Color.LightSteelBlue;
            this.sepLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.sepLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.sepLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.sepLine.LineWidth = 1F;
            this.sepLine.Location = new System.Drawing.Point(33, 333);
            this.sepLine.Name = "sepLine";
            this.sepLine.PageRepeatPrint = false;
            this.sepLine.PrintId = null;
            this.sepLine.Size = new System.Drawing.Size(723, 6);
            this.sepLine.TabIndex = 20;
            this.sepLine.Text = "line1";
            // 
            // MicroCheckCellSettingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(791, 460);
            this.Controls.Add(this.sepLine);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MicroCheckCellSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "镜检细胞设置";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.sepLine, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
