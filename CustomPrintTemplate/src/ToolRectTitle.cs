/*
 * A tool that places a title text box. Mouse down creates a 1×1 DrawTextRect at the click with the
 * title text and a common title PrintID, then adds it selected. Dragging with the left button
 * moves the bottom-right handle of GraphicsList[0], which assumes the new title sits at index 0,
 * and records it as LastSelected.
 */
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolRectTitle : ToolObject
    {
        public ToolRectTitle()
        {
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point mouseMmPoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));

            DrawTextRect rect = new DrawTextRect(UnitChange.PixToMmX(mouseMmPoint.X), UnitChange.PixToMmY(mouseMmPoint.Y), 1, 1,TextType.Title);
            rect.Text = "%sTitle";
            rect.PrintID = "PRINTID_COMMON_TITLE";
            // White is only the border colour used when no title default is set. If
            // MakeTemplateForm.DefaultTitle exists, the next block overwrites it.
            rect.BorderLineColor = System.Drawing.Color.White;

            if (MakeTemplateForm.DefaultTitle != null)
            {
                rect.BorderLineStyle = MakeTemplateForm.DefaultTitle.BorderLineStyle;
                rect.BorderLineColor = MakeTemplateForm.DefaultTitle.BorderLineColor;
                rect.BackColor = MakeTemplateForm.DefaultTitle.BackColor;
            }

            AddNewObjectAndSelected(drawArea, rect);   
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;

            if (e.Button == MouseButtons.Left)
            {
                Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
                // The first corner stays at the click point while the opposite corner follows the
                // pointer.
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);

                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
