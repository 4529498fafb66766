/*
 * Builds LabXpertMenuItem objects with one fixed colour and separator style, and sizes each to its
 * text. Width is 80 pixels plus the text width measured in the theme's content font, and height is
 * fixed at 45.
 */
namespace LabXpertDmuClient
{
    using System.Drawing;
    using System.Windows.Forms;

    using Quavito.Hematology.PublicControls;

    /// <summary>
    /// LabXpertMenuItem帮助类
    /// </summary>
    public class LabXpertMenuItemHelper
    {
        /// <summary>
        /// 创建菜单项
        /// </summary>
        /// <param name="text">菜单项文本</param>
        /// <returns></returns>
        public static LabXpertMenuItem CreateMenuItem(string text)
        {
            LabXpertMenuItem menu = new LabXpertMenuItem();
            menu.Text = text;
            menu.BackColor = Color.Transparent;
            menu.CheckedBackColor = Color.White;
            menu.CheckedBarHeight = 8;
            menu.CheckedForeColor = Color.FromArgb(44, 80, 106);
            menu.ForeColor = Color.White;
            menu.HasCount = false;
            menu.SeprateLineStyle =LabXpertMenuItem.SepLineStyle.BothFull;
            // Example: text that measures 52 px wide gives an item of 132 × 45.
            menu.Size = new Size(80 + TextRenderer.MeasureText(menu.Text, ThemeManager.Instance.ContentFont).Width, 45);
            menu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            menu.UnCheckedForeColor = Color.FromArgb(44, 80, 106);
            return menu;
        }

        /// <summary>
        /// 根据文字重新调整菜单大小
        /// </summary>
        /// <param name="menu"></param>
        public static void UpdateMenuItemSize(LabXpertMenuItem menu)
        {
            // Same formula as CreateMenuItem. It must be called again after menu.Text changes,
            // such as after a language switch, or the old width stays.
            menu.Size = new Size(80 + TextRenderer.MeasureText(menu.Text, ThemeManager.Instance.ContentFont).Width, 45);
        }
    }
}
