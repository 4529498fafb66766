using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画色谱表格：按下处为左上角，拖动右下角
    /// </summary>
    class ToolChromaTable : ToolObject
    {
        public ToolChromaTable()
        {
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            int x = UnitChange.PixToMmX(mousePoint.X);
            int y = UnitChange.PixToMmY(mousePoint.Y);
            A1cChromaTable obj = new A1cChromaTable(x, y, 1, 1);
            AddNewObjectAndSelected(drawArea, obj);
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;

            if (e.Button == MouseButtons.Left)
            {
                Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);

                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
