using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 编辑框的默认值设置：在属性窗口中修改默认编辑框
    /// </summary>
    public class EditSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public EditSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        protected override void InitInfo()
        {
            Info = MakeTemplateForm.DefaultEdit ?? new DrawTextRect() { Type = TextType.Edit };
            propertyGrid.SelectedObject = Info;
        }
    }
}
