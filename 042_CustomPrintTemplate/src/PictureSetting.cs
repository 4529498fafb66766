using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 图片的默认值设置：在属性窗口中修改默认图片
    /// </summary>
    public class PictureSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public PictureSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        protected override void InitInfo()
        {
            Info = MakeTemplateForm.DefaultPicture ?? new DrawPicRect();
            propertyGrid.SelectedObject = Info;
        }
    }
}
