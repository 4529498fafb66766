/*
 * Creates a line from the press point to 1 mm right and below it, which dragging then stretches.
 */
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画线：按下处为左上角，拖动右下角
    /// </summary>
    class ToolLine : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            return new DrawLine(x, y, x + 1, y + 1);
        }
    }
}
