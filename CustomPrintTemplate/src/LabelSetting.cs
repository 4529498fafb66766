using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 标签的默认值设置：在属性窗口中修改默认标签
    /// </summary>
    public class LabelSetting : PropertyGridSetting
    {
        protected override DrawObject DefaultInfo()
        {
            return MakeTemplateForm.DefaultLabel ?? new DrawTextRect() { Type = TextType.Fix };
        }
    }
}
