/*
 * Dialog where one of four replacement choices is picked with radio buttons and confirmed with OK,
 * which closes it with DialogResult.OK. Des is shown as the top label's text. The form has no
 * control box and no Cancel button.
 */
using System;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace TemplateUpgrade
{
    /// <summary>
    /// 选择升级时模板的替换方式，Des为被替换的打印模板目录
    /// </summary>
    public partial class UpgradeForm : Form
    {
        public UpgradeForm()
        {
            InitializeComponent();
            radioButtonAll.Text = ResourceManager.GetString("ReplaceAll");
            radioButtonAllNot.Text = ResourceManager.GetString("ReplaceAllNot");
            radioButtonNotChanged.Text = ResourceManager.GetString("ReplaceNotChanged");
            radioButtonSingle.Text = ResourceManager.GetString("ReplaceSingle");
            buttonOK.Text = ResourceManager.GetString("OK");
        }

        public string Des
        {
            get { return labelDes.Text; }
            set { labelDes.Text = value; }
        }

        public ReplaceType ReplaceType
        {
            get
            {
                // The buttons that are not the default are checked in turn, and All is the
                // fall-through, which matches radioButtonAll being checked when the form opens.
                if (radioButtonAllNot.Checked) return ReplaceType.AllNot;
                if (radioButtonNotChanged.Checked) return ReplaceType.NotChanged;
                if (radioButtonSingle.Checked) return ReplaceType.Single;
                return ReplaceType.All;
            }
        }
    }
}
