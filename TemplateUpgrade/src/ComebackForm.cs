/*
 * Yes/No prompt whose notice and button captions are looked up by resource key once
 * InitializeComponent has built the controls; Yes and No close it with the matching DialogResult,
 * as do Enter and Escape.
 */
using System.Windows.Forms;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    /// <summary>
    /// 恢复确认：是则用备份模板恢复打印模板
    /// </summary>
    public partial class ComebackForm : Form
    {
        public ComebackForm()
        {
            InitializeComponent();
            labelNotice.Text = ResourceManager.GetString("ComebackNotice");
            buttonYes.Text = ResourceManager.GetString("Yes");
            buttonNo.Text = ResourceManager.GetString("No");
        }
    }
}
