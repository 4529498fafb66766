using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 线的默认值设置：在属性窗口中修改默认线
    /// </summary>
    public class LineSetting : PropertyGridSetting
    {
        protected override DrawObject DefaultInfo()
        {
            return MakeTemplateForm.DefaultLine ?? new DrawLine();
        }
    }
}
