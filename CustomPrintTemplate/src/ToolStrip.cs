/*
 * Creates a value strip at the press point, in millimetres, for ToolDragObject to stretch.
 */
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画数值条：按下处为左上角，拖动右下角
    /// </summary>
    class ToolStrip : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            return new DrawStrip(x, y, 1, 1);
        }
    }
}
