using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画布工具基类：DrawArea把鼠标事件转给当前工具
    /// </summary>
    abstract class Tool
    {
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }
    }

    /// <summary>
    /// 画新对象的工具：按下时放入对象，拖动时拉伸，抬起时记入撤销历史并回到指针工具
    /// </summary>
    abstract class ToolObject : Tool
    {
        private Cursor cursor;

        protected Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            if (drawArea.GraphicsList.Count > 0)
            {
                drawArea.GraphicsList[0].Normalize();
                drawArea.AddCommandToHistory(new CommandAdd(drawArea.GraphicsList[0]));
            }
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// 新对象放到最上层并作为唯一的选中对象
        /// </summary>
        protected void AddNewObjectAndSelected(DrawArea drawArea, DrawObject obj)
        {
            drawArea.GraphicsList.UnselectAll();
            obj.IsSelected = true;
            drawArea.GraphicsList.Add(obj);
            drawArea.GraphicsList.LastSelected = obj;
            drawArea.Capture = true;
            drawArea.SetDirty();
            drawArea.Refresh();
        }
    }
}
