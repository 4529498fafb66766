/*
 * Mouse handling for the canvas tools. The base does nothing for each event, and ToolObject ends a
 * drawing on mouse-up. ToolDragObject creates an object at the press point in millimetres and
 * stretches its bottom-right handle while the left button is held; subclasses only supply
 * CreateObject. Moves and mouse-up act on GraphicsList[0], so they rely on Add having put the new
 * object there.
 */
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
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
            // An empty canvas skips the history, but the tool still switches back to the pointer.
            if (drawArea.GraphicsList.Count > 0)
            {
                // Normalize runs before the command is built, so the object recorded is the
                // normalized one.
                drawArea.GraphicsList[0].Normalize();
                drawArea.AddCommandToHistory(new CommandAdd(drawArea.GraphicsList[0]));
            }
            drawArea.ActiveTool = DrawToolType.Pointer;
            // Releases the capture taken in AddNewObjectAndSelected.
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// 新对象放到最上层并作为唯一的选中对象
        /// </summary>
        protected void AddNewObjectAndSelected(DrawArea drawArea, DrawObject obj)
        {
            // Unselecting first leaves the new object as the only selection.
            drawArea.GraphicsList.UnselectAll();
            obj.IsSelected = true;
            drawArea.GraphicsList.Add(obj);
            drawArea.GraphicsList.LastSelected = obj;
            // Capture keeps mouse moves coming to the canvas while dragging outside it, until
            // OnMouseUp clears it.
            drawArea.Capture = true;
            drawArea.SetDirty();
            drawArea.Refresh();
        }
    }

    /// <summary>
    /// 按下处为左上角放入新对象、拖动右下角拉伸的工具
    /// </summary>
    abstract class ToolDragObject : ToolObject
    {
        protected ToolDragObject()
        {
            // The cursor resource is looked up by the concrete tool type that GetType returns.
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        /// <summary>
        /// 按下处（毫米）的新对象
        /// </summary>
        protected abstract DrawObject CreateObject(int x, int y);

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // The same BackTrackMouse and millimetre conversion as OnMouseMove, so press and drag
            // points agree.
            Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            AddNewObjectAndSelected(drawArea, CreateObject(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y)));
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            // Set on every move, whether or not a button is pressed.
            drawArea.Cursor = Cursor;

            if (e.Button == MouseButtons.Left)
            {
                Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
                // For example, a press at (20, 30) mm then a drag to (50, 45) mm moves the
                // bottom-right handle to (50, 45).
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);

                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
