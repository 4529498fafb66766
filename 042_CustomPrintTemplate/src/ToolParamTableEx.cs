using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画扩展参数表格：按下处为左上角，拖动右下角
    /// </summary>
    class ToolParamTableEx : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            return new ParamTableEx(x, y, 1, 1);
        }
    }
}
