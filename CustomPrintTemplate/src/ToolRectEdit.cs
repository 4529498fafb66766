/*
 * A tool that places an edit-type text box. Mouse down creates a 1×1 DrawTextRect at the clicked
 * point with the text "Edit", copies the border and back style from MakeTemplateForm.DefaultEdit
 * when it is set, and adds it selected. While the left button is held, mouse move stretches the
 * bottom-right handle of GraphicsList[0], which assumes the new object sits at index 0, the
 * topmost position.
 */
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolRectEdit : ToolObject
    {
        public ToolRectEdit()
        {
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // BackTrackMouse still returns pixels here. The PixToMm conversion happens when the
            // rectangle is built.
            Point mouseMmPoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));

            DrawTextRect rect = new DrawTextRect(UnitChange.PixToMmX(mouseMmPoint.X), UnitChange.PixToMmY(mouseMmPoint.Y), 1, 1,TextType.Edit);
            rect.Text = "Edit";
            
            if (MakeTemplateForm.DefaultEdit != null)
            {
                rect.BorderLineStyle = MakeTemplateForm.DefaultEdit.BorderLineStyle;
                rect.BorderLineColor = MakeTemplateForm.DefaultEdit.BorderLineColor;
                rect.BackColor = MakeTemplateForm.DefaultEdit.BackColor;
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
                // The top-left corner stays where the mouse was pressed, and only the bottom-right
                // corner follows the pointer.
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);

                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
