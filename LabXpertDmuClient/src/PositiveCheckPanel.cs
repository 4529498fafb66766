using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Rule node panel of the force-positive rules: the rule list above and the rule editor
    /// below. The list and the editor are handed to RuleCheckPanel, which does the work.
    /// </summary>
    public partial class PositiveCheckPanel : RuleCheckPanel
    {
        public PositiveCheckPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;

            RuleControl editor = CreateRuleControl();
            editor.Location = new System.Drawing.Point(0, 0);
            this.pnlRuleEditor.Controls.Add(editor);

            this.DgvRule = this.dgvRule;
            this.RuleControl = editor;
        }

        /// <summary>
        /// The rule editor of this node.
        /// </summary>
        protected virtual RuleControl CreateRuleControl()
        {
            return new RuleControl();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Each column is named by its resource id.
            foreach (DataGridViewColumn col in this.dgvRule.Columns)
            {
                col.HeaderText = ResManager.GetStrOrId(col.Name);
            }
            this.btnAdd.Text = ResManager.GetStrOrId("IDS_NEW");
            this.btnDel.Text = ResManager.GetStrOrId("IDS_DELETE");
        }

        public override void SetReadonly(bool isReadonly)
        {
            base.SetReadonly(isReadonly);
            this.btnAdd.Enabled = !isReadonly;
            this.btnDel.Enabled = !isReadonly;
        }
    }
}
