/*
 * A tool that places a fixed-text label. Mouse down creates a 1×1 DrawTextRect at the click with
 * the text "Label" and a common label PrintID, copies the border and back style from
 * MakeTemplateForm.DefaultLabel when it is set, and adds it selected. Dragging with the left
 * button moves the bottom-right handle of GraphicsList[0], which assumes the new label sits at
 * index 0, and records it as LastSelected.
 */
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolRectLable : ToolObject
    {
        public ToolRectLable()
        {
            Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // Back-tracked pixels, not yet converted, whatever the variable name suggests. PixToMm
            // is applied in the constructor call below.
            Point mouseMmPoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));

            // Create new object
            DrawTextRect rect = new DrawTextRect(UnitChange.PixToMmX(mouseMmPoint.X), UnitChange.PixToMmY(mouseMmPoint.Y), 1, 1,TextType.Fix);
            if (MakeTemplateForm.DefaultLabel != null)
            {
                rect.BorderLineStyle = MakeTemplateForm.DefaultLabel.BorderLineStyle;
                rect.BorderLineColor = MakeTemplateForm.DefaultLabel.BorderLineColor;
                rect.BackColor = MakeTemplateForm.DefaultLabel.BackColor;
            }

            rect.Text = "Label";
            // The label gets a fixed common PrintID, whereas the edit tool sets none.
            rect.PrintID = "PRINTID_COMMON_LABEL";
           
            //Add to GraphicList
            AddNewObjectAndSelected(drawArea, rect);   
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;

            if (e.Button == MouseButtons.Left)
            {
                Point mousePoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                Point mouseMmPoint = new Point(UnitChange.PixToMmX(mousePoint.X), UnitChange.PixToMmY(mousePoint.Y));
                // The anchor stays at the click point, so dragging up or left gives a reversed
                // rectangle until something normalises it.
                drawArea.GraphicsList[0].MoveHandleTo(mouseMmPoint, HandlePosition.RightBottom);
              
                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];
                drawArea.Refresh();
            }
        }
    }
}
