using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 标题的默认值设置：在属性窗口中修改默认标题
    /// </summary>
    public class TitleSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public TitleSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        protected override void InitInfo()
        {
            Info = MakeTemplateForm.DefaultTitle ?? new DrawTextRect() { Type = TextType.Title };
            propertyGrid.SelectedObject = Info;
        }
    }
}
