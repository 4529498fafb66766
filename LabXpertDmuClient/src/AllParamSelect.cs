/*
 * Lets the user pick parameters from columns of check boxes, one column per group, above a
 * right-aligned OK/Cancel bar, all built in code. Every check box, tagged with its parameter code,
 * is kept in checkBoxes. OnParamCheckedChanged keeps the ordered selections list in step with
 * clicks. SetSelections rebuilds both the list and the check marks while the handler is detached,
 * so the preset order survives, and GetSelections returns a copy. OK and Cancel close the dialog
 * through their DialogResult values, with no click handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Dialog for picking parameters: each group is a column of check boxes. The selection keeps
    /// the order of the preset selections, with newly checked parameters appended.
    /// </summary>
    public class AllParamSelect : MRFormFoundation
    {
        private readonly FlowLayoutPanel pnlGroups = new FlowLayoutPanel();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly MRButton btnOK = new MRButton();
        private readonly MRButton btnCancel = new MRButton();
        private readonly List<CheckBox> checkBoxes = new List<CheckBox>();
        /// <summary>
        /// Selected parameter codes in selection order, each at most once.
        /// </summary>
        private readonly List<string> selections = new List<string>();

        public AllParamSelect(List<string[]> paramGroups)
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 480);
            pnlGroups.Dock = DockStyle.Fill;
            pnlGroups.AutoScroll = true;
            pnlGroups.WrapContents = false;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 40;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            btnOK.Size = btnCancel.Size = new Size(90, 30);
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.DialogResult = DialogResult.Cancel;
            // RightToLeft flow puts the first control added at the right, so Cancel sits rightmost
            // with OK to its left.
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // A null list gives a dialog with no columns.
            foreach (string[] group in paramGroups ?? new List<string[]>())
            {
                var column = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
                foreach (string param in group)
                {
                    // The text is the display name; the Tag keeps the code that selections store.
                    var chk = new CheckBox { Text = DataDictionary.GetParamName(param), Tag = param, AutoSize = true };
                    chk.CheckedChanged += OnParamCheckedChanged;
                    checkBoxes.Add(chk);
                    column.Controls.Add(chk);
                }
                pnlGroups.Controls.Add(column);
            }
            // The Fill panel is added before the bottom bar, so docking takes the bar's 40 px out
            // of the fill area instead of covering it.
            Controls.Add(pnlGroups);
            Controls.Add(pnlButtons);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Text = ResManager.GetStrOrId("IDS_SELECT_PARAMS");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        public void SetSelections(List<string> srcSelections)
        {
            selections.Clear();
            if (srcSelections != null)
            {
                // Codes with no check box are dropped, and duplicates keep their first place: a
                // preset of A, Z, B, A with no box for Z gives A, B.
                selections.AddRange(srcSelections.Where(s => checkBoxes.Any(c => (string)c.Tag == s)).Distinct());
            }
            foreach (CheckBox chk in checkBoxes)
            {
                // Detached so that setting Checked does not run the handler, which would re-append
                // each code in check-box order and lose the preset order.
                chk.CheckedChanged -= OnParamCheckedChanged;
                chk.Checked = selections.Contains((string)chk.Tag);
                chk.CheckedChanged += OnParamCheckedChanged;
            }
        }

        public List<string> GetSelections()
        {
            // Returns a copy, so callers cannot change the internal list.
            return new List<string>(selections);
        }

        private void OnParamCheckedChanged(object sender, EventArgs e)
        {
            var chk = (CheckBox)sender;
            string param = (string)chk.Tag;
            // Removing first means a recheck moves the code to the end, and an uncheck drops it:
            // from A, B, unchecking and then rechecking A gives B, A.
            selections.Remove(param);
            if (chk.Checked)
            {
                selections.Add(param);
            }
        }
    }
}
