/*
 * Base for the default-object settings pages: a subclass supplies the object, and InitInfo stores
 * it in Info and shows it in a grid filling the page, so grid edits change that object directly.
 */
using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 在属性窗口中修改默认对象的设置：子类给出当前的默认对象
    /// </summary>
    public abstract class PropertyGridSetting : BaseSetting
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        protected PropertyGridSetting()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 当前的默认对象，未设置时为新对象
        /// </summary>
        protected abstract DrawObject DefaultInfo();

        protected override void InitInfo()
        {
            Info = DefaultInfo();
            propertyGrid.SelectedObject = Info;
        }
    }
}
