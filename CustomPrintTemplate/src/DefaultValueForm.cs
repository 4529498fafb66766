/*
 * Dialog for editing the default settings of drawing controls: a tree lists five control kinds
 * under one root, and selecting a node shows a new BaseSetting panel for that kind in panelView.
 * OK and Apply both call Save on the panel currently shown, and Default calls its SetOrigin and
 * then repaints it. Each selection first raises the static EventRefreshDefault.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.TemplateManager;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 设置界面
    /// </summary>
    public partial class DefaultValueForm : Form
    {
        public DefaultValueForm()
        {
            InitializeComponent();
        }
        #region Event
        //请求重新计算
        public static event DelegateEventRefreshDefault EventRefreshDefault;
        #endregion
        /// <summary>
        /// The panel currently shown; it is null until the first tree selection, which is why OK
        /// and Apply check it.
        /// </summary>
        BaseSetting baseSetting;
        private void DefaultValueForm_Load(object sender, EventArgs e)
        {
            //常规操作，有关标签，线段，文本编辑框和其他控件的操作
            InitTreeView();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (baseSetting == null)
            {
                return;
            }
            //设置完成后根据选中的baseSetting执行Save操作，关闭界面
            baseSetting.Save();
        }

        //初始化树形菜单
        private void InitTreeView()
        {
            this.treeViewControl.Nodes.Add(ResourceManager.GetString("IDS_PRINT_CONTROL"));
            TreeNode node = treeViewControl.Nodes[0];
            //添加树的分支子菜单
            node.Nodes.Add(ResourceManager.GetString("IDS_PRINT_LINE"));
            node.Nodes.Add(ResourceManager.GetString("IDS_PRINT_LABEL"));
            node.Nodes.Add(ResourceManager.GetString("IDS_PRINT_TITLE"));
            node.Nodes.Add(ResourceManager.GetString("IDS_PRINT_EDIT"));
            node.Nodes.Add(ResourceManager.GetString("IDS_PRINT_PICTURE"));

            // Selecting the first child raises AfterSelect, so the form opens with the line
            // settings panel already shown.
            treeViewControl.SelectedNode = node.Nodes[0];
            //展开子树
            treeViewControl.Nodes[0].ExpandAll();
        }
        //树选择改变时
        private void treeViewControl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (panelView.Controls == null)
            {
                return;
            }
            // Because the event is static, it reaches handlers registered from anywhere, not just
            // through this form instance, and it fires before the old panel is removed.
            EventRefreshDefault();
            Control.ControlCollection cc = panelView.Controls;
            //清空原始数据--显示选中的目录对应界面
            cc.Clear();
            // A new panel is built on each selection, so unsaved edits in the previous panel are
            // dropped when it is cleared.
            baseSetting = GetBaseSetting(e.Node.Text);
            baseSetting.Visible = true;
            cc.Add(baseSetting);
        }

        //分类参数设置
        private BaseSetting GetBaseSetting(string control)
        {
            // Matches the node text against the localized names; any other text, such as the root
            // node's, gives a LineSetting.
            BaseSetting baseSetting = null;
            if (control == ResourceManager.GetString("IDS_PRINT_LINE"))
            {
                baseSetting = new LineSetting();
            }
            else if (control == ResourceManager.GetString("IDS_PRINT_LABEL"))
            {
                baseSetting = new LabelSetting();
            }
            else if (control == ResourceManager.GetString("IDS_PRINT_TITLE"))
            {
                baseSetting = new TitleSetting();
            }
            else if (control == ResourceManager.GetString("IDS_PRINT_EDIT"))
            {
                baseSetting = new EditSetting();
            }
            else if (control == ResourceManager.GetString("IDS_PRINT_PICTURE"))
            {
                baseSetting = new PictureSetting();
            }
            else
            {
                baseSetting = new LineSetting();
            }
            return baseSetting;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Same as OK, but the Apply button has no DialogResult, so the dialog stays open.
            if (baseSetting == null)
            {
                return;
            }
            //设置完成后根据选中的baseSetting执行Save操作
            baseSetting.Save();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        
        {
            //设置原始值，重绘
            baseSetting.SetOrigin();
            baseSetting.Invalidate();
        }
    }
}
