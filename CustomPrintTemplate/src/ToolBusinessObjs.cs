/*
 * A business-object tool with its own cursor: mouse down does nothing, mouse move only shows the
 * cursor, and the inherited mouse up switches back to the pointer tool.
 */
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;


namespace CustomPrintTemplate
{
    class ToolBusinessObjs : ToolCombineObjs
    {
        public ToolBusinessObjs()
        {
            Cursor = new Cursor(this.GetType(), "Combine.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        { 
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {            
           drawArea.Cursor = Cursor;
        }
    }
}
