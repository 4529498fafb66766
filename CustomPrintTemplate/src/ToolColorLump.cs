/*
 * Creates a colour block at the press point, in millimetres, for ToolDragObject to stretch.
 */
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画色块：按下处为左上角，拖动右下角
    /// </summary>
    class ToolColorLump : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            return new DrawColorLump(x, y, 1, 1);
        }
    }
}
