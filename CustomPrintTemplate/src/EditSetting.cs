using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 编辑框的默认值设置：在属性窗口中修改默认编辑框
    /// </summary>
    public class EditSetting : PropertyGridSetting
    {
        protected override DrawObject DefaultInfo()
        {
            return MakeTemplateForm.DefaultEdit ?? new DrawTextRect() { Type = TextType.Edit };
        }
    }
}
