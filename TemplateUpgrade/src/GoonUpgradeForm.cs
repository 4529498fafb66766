/*
 * Yes/No dialog without a control box, where Enter gives DialogResult.Yes and Escape gives No
 * through AcceptButton and CancelButton. Its notice and captions come from resource keys, set
 * after the controls exist.
 */
using System.Windows.Forms;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    /// <summary>
    /// 当前模板已是新版本时询问是否继续升级
    /// </summary>
    public partial class GoonUpgradeForm : Form
    {
        public GoonUpgradeForm()
        {
            InitializeComponent();
            labelNotice.Text = ResourceManager.GetString("GoonUpgradeNotice");
            buttonYes.Text = ResourceManager.GetString("Yes");
            buttonNo.Text = ResourceManager.GetString("No");
        }
    }
}
