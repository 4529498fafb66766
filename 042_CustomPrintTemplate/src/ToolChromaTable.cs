using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画色谱表格：按下处为左上角，拖动右下角
    /// </summary>
    class ToolChromaTable : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            return new A1cChromaTable(x, y, 1, 1);
        }
    }
}
