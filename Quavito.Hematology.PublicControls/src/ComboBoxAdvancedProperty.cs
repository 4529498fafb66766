/*
 * Holds the option settings MRComboBox reads at run time: the trim mode its Text setter applies,
 * whether the drop-down widens to fit its items, whether the edit selection is collapsed when
 * unfocused or after a font change, and whether keyboard changes are blocked. It also stores a
 * normal and a read-only back color. MRComboBox exposes one instance through AdvancedProperty as
 * expandable designer content.
 */
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// ComboBox相关高级属性.
    /// </summary>
    public class ComboBoxAdvancedProperty
    {
        /// <summary>
        /// Default Both: the MRComboBox Text setter strips ASCII and full-width spaces from both
        /// ends.
        /// </summary>
        private TrimMode trim = TrimMode.Both;
        /// <summary>
        /// 提供默认实现:取消文本开始和结尾处的空格(ASCII空格32位，全角空格12288位).
        /// </summary>
        public TrimMode Trim
        {
            get { return this.trim; }
            set { this.trim = value; }
        }

        /// <summary>
        /// When true, MRComboBox.OnDropDown sets DropDownWidth to the larger of the control width
        /// and the widest item plus 10 pixels.
        /// </summary>
        private bool autoSizeDropDownWith = true;
        /// <summary>
        /// 提供默认实现:自适应下拉宽度.
        /// </summary>
        public bool AutoSizeDropDownWith
        {
            get { return this.autoSizeDropDownWith; }
            set { this.autoSizeDropDownWith = value; }
        }

        /// <summary>
        /// Read in MRComboBox.WndProc after a SETCURSOR message while the control lacks focus.
        /// </summary>
        private bool deselectInUnfocusedState = true;
        /// <summary>
        /// 提供默认实现:在无输入焦点状态下，全选高亮转变为不选择状态.
        /// </summary>
        public bool DeselectInUnfocusedState
        {
            get { return this.deselectInUnfocusedState; }
            set { this.deselectInUnfocusedState = value; }
        }

        /// <summary>
        /// Read in MRComboBox.OnFontChanged.
        /// </summary>
        private bool deselectOnFontChanged = true;
        /// <summary>
        /// 提供默认实现:字体改变引发全选高亮被破坏，在字体变化后重新高亮.
        /// </summary>
        public bool DeselectOnFontChanged
        {
            get { return this.deselectOnFontChanged; }
            set { this.deselectOnFontChanged = value; }
        }

        private Color normalBackColor = SystemColors.Window;
        /// <summary>
        /// 获取或设置控件处于正常状态时的背景色.
        /// </summary>
        public Color NormalBackColor
        {
            get { return this.normalBackColor; }
            set { this.normalBackColor = value; }
        }

        private Color readonlyBackColor = SystemColors.Control;
        /// <summary>
        /// 获取或设置控件处于只读状态时的背景色.
        /// </summary>
        public Color ReadOnlyBackColor
        {
            get { return readonlyBackColor; }
            set { readonlyBackColor = value; }
        }

        /// <summary>
        /// When true, MRComboBox.ProcessCmdKey swallows keys as it does for ReadOnly, so the
        /// keyboard cannot change the selection. It defaults to false.
        /// </summary>
        private bool forbidKeyboardChgeSelect = false;
        public bool ForbidKeyboardChgeSelect
        {
            get
            {
                return this.forbidKeyboardChgeSelect;
            }
            set
            {
                this.forbidKeyboardChgeSelect = value;
            }
        }

        /// <summary>
        /// 提供默认实现:无.
        /// </summary>
        public ComboBoxAdvancedProperty()
        {
        }
    }
}
