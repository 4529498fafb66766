/*
 * Hands the property grid the stored default title to edit, or a new text object typed as a title
 * when none is stored.
 */
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 标题的默认值设置：在属性窗口中修改默认标题
    /// </summary>
    public class TitleSetting : PropertyGridSetting
    {
        protected override DrawObject DefaultInfo()
        {
            return MakeTemplateForm.DefaultTitle ?? new DrawTextRect() { Type = TextType.Title };
        }
    }
}
