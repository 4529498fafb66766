using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 线的默认值设置：在属性窗口中修改默认线
    /// </summary>
    public class LineSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public LineSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        protected override void InitInfo()
        {
            Info = MakeTemplateForm.DefaultLine ?? new DrawLine();
            propertyGrid.SelectedObject = Info;
        }
    }
}
