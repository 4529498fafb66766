/*
 * Base for the combined-object tools. It stores the cursor that subclasses load, and on mouse up
 * it sets the draw area back to the pointer tool, releases mouse capture and repaints.
 */
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolCombineObjs:Tool
    {
        private Cursor cursor;

        protected Cursor Cursor
        {
            set
            {
                cursor = value;
            }
            get
            {
                return cursor;
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.Capture = false;
            drawArea.Refresh();
        }
        /// <summary>
        /// Does nothing here; derived tools can override it to add an object.
        /// </summary>
        protected virtual void AddNewObject(DrawArea drawArea, DrawCombineObjs co)
        { }

    }
}
