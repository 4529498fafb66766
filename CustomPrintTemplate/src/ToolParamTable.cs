using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 画参数表格：按下处为左上角，拖动右下角
    /// </summary>
    class ToolParamTable : ToolDragObject
    {
        protected override DrawObject CreateObject(int x, int y)
        {
            // A new table starts with the columns, rows and style the platform gives it.
            return DrawObjFactory.Instance.Create(typeof(ParamTable), x, y);
        }
    }
}
