/*
 * A tool that places a picture frame. Mouse down creates a 1×1 DrawPicRect at the clicked point,
 * copies the border and back style from MakeTemplateForm.DefaultPicture when it is set, and adds
 * it selected. While the left button is held, mouse move drags the bottom-right handle of
 * GraphicsList[0], assuming the new picture is at index 0, then repaints.
 */
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolRectPic : ToolObject
    {
        public ToolRectPic()
        {
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point mouseMmPoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));

            // It starts at 1×1 so the object exists right away. The drag in OnMouseMove then gives
            // it its real size.
            DrawPicRect rect = new DrawPicRect(UnitChange.PixToMmX(mouseMmPoint.X), UnitChange.PixToMmY(mouseMmPoint.Y), 1, 1);


            if (MakeTemplateForm.DefaultPicture != null)
            {
                rect.BorderLineStyle = MakeTemplateForm.DefaultPicture.BorderLineStyle;
                rect.BorderLineColor = MakeTemplateForm.DefaultPicture.BorderLineColor;
                rect.BackColor = MakeTemplateForm.DefaultPicture.BackColor;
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
                // Only the bottom-right handle moves, so the clicked point stays as the fixed
                // corner.
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);

                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
