/*
 * Two-page wizard that fills the new template's info. Each page is a BaseStep on one panel, with
 * only the current page visible. Next and Finish first call Accept, which has the page check
 * itself and, if it stays valid, copy its values into info; Back moves without checking. The form
 * is sized to the largest page, and Finish sets the OK result that closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 新建模板向导：第一页模板信息，第二页业务对象；完成时info为新模板的信息
    /// </summary>
    public class WizardForm : Form
    {
        /// <summary>
        /// Filled by each page's UpdateInfo as Next or Finish accepts that page.
        /// </summary>
        public TemplateInfo info;
        private BaseStep[] steps;
        private int current;
        private Panel panelStep;
        private Button btnBack;
        private Button btnNext;
        private Button btnFinish;
        private Button btnCancel;

        public WizardForm()
        {
            info = new TemplateInfo();
            Text = ResourceManager.GetString("IDS_PRINT_TEMPLATEGUIDE");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            steps = new BaseStep[] { new Step1(), new Step2() };
            panelStep = new Panel();
            panelStep.Location = new Point(0, 0);
            int width = 0;
            int height = 0;
            foreach (BaseStep step in steps)
            {
                // Each page gets this form as its controller and starts hidden; ShowStep picks the
                // visible one.
                step.controller = this;
                step.Visible = false;
                step.Location = new Point(0, 0);
                width = Math.Max(width, step.Width);
                height = Math.Max(height, step.Height);
                panelStep.Controls.Add(step);
            }
            // Pages of 400x300 and 380x320 give a 400x320 panel and a 400x364 client area;
            // narrower pages still get a width of 340 for the four buttons.
            panelStep.Size = new Size(width, height);
            ClientSize = new Size(Math.Max(width, 340), height + 44);

            // Buttons are placed from the right edge, 84 apart, 10 below the pages; with width
            // 400, Back sits at x 64.
            btnBack = AddButton("< Back", ClientSize.Width - 336, height + 10);
            btnNext = AddButton("Next >", ClientSize.Width - 252, height + 10);
            btnFinish = AddButton("Finish", ClientSize.Width - 168, height + 10);
            btnCancel = AddButton("Cancel", ClientSize.Width - 84, height + 10);
            // Cancel closes through its DialogResult without Accept, so info keeps only what
            // earlier accepted pages wrote.
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            // No check here; Back is disabled on the first page, so the index never drops below 0.
            btnBack.Click += delegate { ShowStep(current - 1); };
            btnNext.Click += delegate
            {
                if (Accept())
                {
                    ShowStep(current + 1);
                }
            };
            btnFinish.Click += delegate
            {
                if (Accept())
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.Add(panelStep);
            ShowStep(0);
        }

        public Button BtnCancel
        {
            get { return btnCancel; }
        }

        private Button AddButton(string text, int x, int y)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, y, 78, 24);
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// 当前页有效时写入info
        /// </summary>
        private bool Accept()
        {
            BaseStep step = steps[current];
            // Valid is reset before each check, so CheckValid only has to set it false on a
            // failure.
            step.Valid = true;
            step.CheckValid();
            if (!step.Valid)
            {
                return false;
            }
            step.UpdateInfo();
            return true;
        }

        private void ShowStep(int index)
        {
            current = index;
            for (int i = 0; i < steps.Length; i++)
            {
                steps[i].Visible = i == index;
            }
            btnBack.Enabled = index > 0;
            // Finish stays enabled on every page; only Back and Next change.
            btnNext.Enabled = index < steps.Length - 1;
        }
    }
}
