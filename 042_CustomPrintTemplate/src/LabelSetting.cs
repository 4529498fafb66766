using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 标签的默认值设置：在属性窗口中修改默认标签
    /// </summary>
    public class LabelSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public LabelSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        protected override void InitInfo()
        {
            Info = MakeTemplateForm.DefaultLabel ?? new DrawTextRect() { Type = TextType.Fix };
            propertyGrid.SelectedObject = Info;
        }
    }
}
