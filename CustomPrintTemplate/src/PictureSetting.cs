/*
 * Hands the property grid the stored default picture to edit, or a new picture object when none is
 * stored.
 */
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 图片的默认值设置：在属性窗口中修改默认图片
    /// </summary>
    public class PictureSetting : PropertyGridSetting
    {
        protected override DrawObject DefaultInfo()
        {
            return MakeTemplateForm.DefaultPicture ?? new DrawPicRect();
        }
    }
}
