namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 换肤资源分类
    /// </summary>
    public static class ThemeConst
    {
        /// <summary>
        /// 文本颜色
        /// </summary>
        public const string ColorTextDark = "TextDark";

        /// <summary>
        /// Size:尺寸 按钮高度名称
        /// </summary>
        public const string SizeBtnHeight = "BtnHeight";

        /// <summary>
        /// RadioButton的Horizontal padding
        /// </summary>
        public const string RadioBtnHPadding = "RadioBtnHPadding";

        /// <summary>
        /// RadioButton的Vertical padding
        /// </summary>
        public const string RadioBtnVPadding = "RadioBtnVPadding";

        /// <summary>
        /// Checkbox的Horizontal padding
        /// </summary>
        public const string CkbHPadding = "CkbHPadding";

        /// <summary>
        /// Checkbox的Vertical padding
        /// </summary>
        public const string CkbVPadding = "CkbVPadding";

        /// <summary>
        /// 标题栏高度
        /// </summary>
        public const string FormCaptionHeight = "FormCaptionHeight";

        /// <summary>
        /// 标题栏标题名称相对左边展示位置
        /// </summary>
        public const string FormCaptionLeft = "FormCaptionLeft";

        /// <summary>
        /// 窗体阴影效果
        /// </summary>
        public const string FormShadowEnabled = "FormShadowEnabled";

        /// <summary>
        /// 窗体圆角
        /// </summary>
        public const string FormRoundRadius = "FormRoundRadius";

        /// <summary>
        /// 窗体按钮按钮上边距离
        /// </summary>
        public const string FormBtnTop = "FormBtnTop";

        /// <summary>
        /// 窗体按钮有边距离
        /// </summary>
        public const string FormBtnRight = "FormBtnRight";

        /// <summary>
        /// TabText颜色
        /// </summary>
        public const string TabTextButtom = "TabTextButtom";

        /// <summary>
        /// Touch Checkbox的Horizontal padding
        /// </summary>
        public const string TouchCkbHPadding = "TouchCkbHPadding";

        /// <summary>
        /// Touch Checkbox的Vertical padding
        /// </summary>
        public const string TouchCkbVPadding = "TouchCkbVPadding";
    }
}
