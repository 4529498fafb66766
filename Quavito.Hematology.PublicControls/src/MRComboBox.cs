/*
 * Extends the WinForms ComboBox with shortcut-code entry, a read-only mode, cancellable editing
 * and selection tweaks driven by an AdvancedProperty options object. SetShortcutData fills the
 * items and auto-complete list from a DataTable, including entries made of a code, a separator and
 * the display text. SetCurrentText, run on leave and on Enter or Tab, turns such an entry or a
 * typed prefix into the bare display text. Read-only state lives in a field and is pushed to the
 * native edit box once a handle exists. WndProc, ProcessCmdKey and a replacement edit-box window
 * procedure drop mouse, key and edit messages so that ReadOnly, ControlContentEditing and
 * SelectedIndexChanging can block changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// AdvancedComboBox.
    /// </summary>
    public class MRComboBox : System.Windows.Forms.ComboBox, IControlEditing
    {
        #region events
        /// <summary>
        /// SelectedIndexChanging事件.
        /// </summary>
        public event EventHandler<CancelEventArgs> SelectedIndexChanging;
        #endregion

        #region fields
        /// <summary>
        /// Non-null only after SetShortcutData received a table and a display column.
        /// SetCurrentText does nothing while it is null.
        /// </summary>
        private DataTable shortcutDt;
        private string displayItemColumnName;
        /// <summary>
        /// A tab followed by spaces, joining a code to its display text in auto-complete entries.
        /// SetCurrentText and GetInputString cut at its last occurrence to recover the display
        /// text.
        /// </summary>
        private string strLink = "\t    ";
        /// <summary>
        /// Holds both code entries and plain display texts in the dictionary's default string
        /// order. GetInputString returns the first prefix match in that order.
        /// </summary>
        private SortedDictionary<string, string> autoCompleteSourceDict = new SortedDictionary<string, string>();
        /// <summary>
        /// Used only to drop duplicate display texts before they are copied into Items.
        /// </summary>
        private Dictionary<string, string> itemsDict = new Dictionary<string, string>();
        #endregion

        #region properties
        private ComboBoxAdvancedProperty advancedProperty = new ComboBoxAdvancedProperty();

        /// <summary>
        /// 获取或设置ComboBox高级属性.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("AdvancedComboBox"),
        Description("ComboBox高级属性."),
        NotifyParentProperty(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComboBoxAdvancedProperty AdvancedProperty
        {
            get { return this.advancedProperty; }
            set
            {
                // A null value is ignored, so the Text setter and the handlers that read
                // advancedProperty never see null.
                if (value != null)
                {
                    this.advancedProperty = value;
                }
            }
        }

        /// <summary>
        /// 背景图片.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// The text associated with this control.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Null is passed through untouched, because trimming it would throw.
                if (value == null)
                {
                    base.Text = value;
                    return;
                }

                TrimMode trim = this.AdvancedProperty.Trim;
                switch (trim)
                {
                    case TrimMode.None:
                        base.Text = value;
                        break;
                    case TrimMode.Start:
                        base.Text = value.TrimStart(new char[] { ' ', '　' });//空格、全角空格
                        break;
                    case TrimMode.End:
                        base.Text = value.TrimEnd(new char[] { ' ', '　' });
                        break;
                    case TrimMode.Both:
                        base.Text = value.Trim(new char[] { ' ', '　' });
                        break;
                    default:
                        base.Text = value;
                        break;
                }
            }
        }

        private bool readOnly;

        /// <summary>
        /// 获取或设置一个值，表示控件是否只读.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
                // Without a handle this does nothing. OnHandleCreated applies the stored value
                // later.
                this.SetEditReadOnlyState(this.readOnly);
            }
        }
        #endregion//properties

        #region IControlEditing Members
        /// <summary>
        /// 编码区域的相关事件.
        /// </summary>
        public event EventHandler<CancelEventArgs> ControlContentEditing;

        #endregion

        #region properties
        private string[] shortcutCodeColumnNames;

        /// <summary>
        /// 声明快速录入需要的datatable，支持快速录入.
        /// </summary>
        /// <param name="table">数据源.</param>
        /// <param name="displayColumnName">显示列名称.</param>
        /// <param name="shortcutColumnNames">快捷字段.</param>
        public void SetShortcutData(DataTable table, string displayColumnName, params string[] shortcutColumnNames)
        {
            // Old shortcut state is cleared even if the new arguments are rejected below, so
            // passing a null table resets shortcut entry.
            this.autoCompleteSourceDict.Clear();
            this.itemsDict.Clear();
            this.shortcutDt = null;

            this.AutoCompleteCustomSource.Clear();

            if (table == null || string.IsNullOrEmpty(displayColumnName))
            {
                return;
            }

            this.shortcutDt = table;
            this.displayItemColumnName = displayColumnName;
            this.shortcutCodeColumnNames = shortcutColumnNames;

            for (int i = 0; i < shortcutDt.Rows.Count; i++)
            {
                // A column name missing from the table makes the DataRow indexer throw, here and
                // in the loops below.
                string strKey = this.shortcutDt.Rows[i][this.displayItemColumnName].ToString();

                if (!this.itemsDict.ContainsKey(strKey))
                {
                    this.itemsDict.Add(strKey, strKey);
                }
            }

            // Items are replaced only when auto-complete is on; otherwise the existing Items are
            // kept.
            if (this.AutoCompleteMode != AutoCompleteMode.None)
            {
                this.Items.Clear();
                foreach (KeyValuePair<string, string> kvp in this.itemsDict)
                {
                    this.Items.Add(kvp.Key);
                }
            }

            // preforming selection
            if (this.shortcutCodeColumnNames != null)
            {
                foreach (string columnName in this.shortcutCodeColumnNames)
                {
                    for (int i = 0; i < shortcutDt.Rows.Count; i++)
                    {
                        string code = this.shortcutDt.Rows[i][columnName].ToString();
                        if (!string.IsNullOrEmpty(code))
                        {
                            // For example, code "AB" for display "Alpha" gives "AB", the
                            // separator, then "Alpha". Empty codes are skipped, and duplicate
                            // entries are added only once.
                            string strKey = code + this.strLink + this.shortcutDt.Rows[i][this.displayItemColumnName].ToString();

                            if (!this.autoCompleteSourceDict.ContainsKey(strKey))
                            {
                                this.autoCompleteSourceDict.Add(strKey, strKey);
                            }
                        }
                    }
                }
            }

            // Plain display texts are also added, so typing the start of a display text matches as
            // well as typing a code.
            for (int i = 0; i < shortcutDt.Rows.Count; i++)
            {
                string strKey = this.shortcutDt.Rows[i][this.displayItemColumnName].ToString();

                if (!this.autoCompleteSourceDict.ContainsKey(strKey))
                {
                    this.autoCompleteSourceDict.Add(strKey, strKey);
                }
            }

            if (this.AutoCompleteMode != AutoCompleteMode.None)
            {
                foreach (KeyValuePair<string, string> kvp in this.autoCompleteSourceDict)
                {
                    this.AutoCompleteCustomSource.Add(kvp.Key);
                }
            }

            // Leaves nothing selected after the lists are rebuilt.
            this.SelectedIndex = -1;
        }

        #endregion

        #region Override methods
        /// <summary>
        /// 创建后.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The native edit box is recreated with the handle, so the read-only state and the
            // replacement window procedure are applied again each time.
            this.SetEditReadOnlyState(this.readOnly);
            this.SetTextboxWndProc();
        }

        /// <summary>
        /// 发生Leave事件.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Converts a shortcut entry to its display text before the Leave event is raised.
            this.SetCurrentText();

            base.OnLeave(e);

            // Reassigning the text runs it through the Trim rule of the Text setter.
            Text = base.Text;
        }

        /// <summary>
        /// 绘制.
        /// </summary>
        /// <param name="e">DrawItemEventArgs.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            // The container keeps the quality settings below from leaking into later drawing on
            // this Graphics.
            GraphicsContainer gContainer = e.Graphics.BeginContainer();

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            using (StringFormat strFormat = new StringFormat())
            {
                strFormat.LineAlignment = StringAlignment.Center;
                strFormat.Alignment = StringAlignment.Near;
                strFormat.FormatFlags = StringFormatFlags.NoWrap;

                // An out-of-range index (such as -1) or a null item draws an empty string.
                string strText = e.Index >= 0 && e.Index < this.Items.Count ?
                    (Items[e.Index] == null ? string.Empty : Items[e.Index].ToString()) :
                    string.Empty;

                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    // Text always uses the control's ForeColor, whatever the item state.
                    e.Graphics.DrawString(strText, e.Font, brush, e.Bounds, strFormat);
                }
            }


            e.Graphics.EndContainer(gContainer);

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// OnKeyDown.
        /// </summary>
        /// <param name="e">The KeyEventArgs.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Any key press closes an open list after base handling.
            if (this.DroppedDown)
            {
                this.DroppedDown = false;
            }
        }

        private bool isDroppedDown;
        /// <summary>
        /// OnDropDown.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDropDown(EventArgs e)
        {
            if (this.advancedProperty.AutoSizeDropDownWith)
            {
                // For example, a width of 120 and a widest item of 150 give 150 + 10 = 160, so
                // DropDownWidth becomes 160.
                int minWidth = this.GetItemsMaxWidth();
                this.DropDownWidth = System.Math.Max(this.Width, minWidth);
            }

            // Lets WndProc pass the mouse wheel through unchecked while the list is open.
            this.isDroppedDown = true;

            base.OnDropDown(e);
        }

        /// <summary>
        /// OnDropDownClosed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDropDownClosed(EventArgs e)
        {
            this.isDroppedDown = false;
            base.OnDropDownClosed(e);
        }

        #region Keyboard Forbid
        /// <summary>
        /// 为了禁用键盘键,
        /// 按下键盘触发的事件
        /// false:不继续向后传送
        /// true:继续向后传送消息.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="keyData">The key value.</param>
        /// <returns>if canceled:true;otherwise false.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the key. Editable styles let Left, Right, Home, End, Enter,
            // Tab, Shift+Tab and Shift+Enter through, while DropDownList lets only the Enter and
            // Tab forms through. Keys with any other modifier, such as Shift+Left, are swallowed.
            if (this.ReadOnly || this.AdvancedProperty.ForbidKeyboardChgeSelect)
            {
                if (DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    switch (keyData)
                    {
                        case Keys.Left:
                        case Keys.Right:
                            break;
                        default:
                            {
                                if (keyData == Keys.Home ||
                                    keyData == Keys.End ||
                                    keyData == Keys.Return ||
                                    keyData == Keys.Tab ||
                                    keyData == (Keys.Shift | Keys.Tab) ||
                                    keyData == (Keys.Shift | Keys.Return))
                                {
                                    break;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                    }
                }
                else
                {
                    if (!(keyData == Keys.Return ||
                                    keyData == Keys.Tab ||
                                    keyData == (Keys.Shift | Keys.Tab) ||
                                    keyData == (Keys.Shift | Keys.Return)))
                    {
                        return true;
                    }
                }
            }

            // Navigation keys in a DropDownList raise SelectedIndexChanging, and a cancel consumes
            // the key. When ForbidKeyboardChgeSelect is set, these keys were already consumed
            // above, so the event is not raised.
            if (!this.ReadOnly && ComboBoxStyle.DropDownList == this.DropDownStyle)
            {
                if (Keys.Left == keyData ||
                    Keys.Right == keyData ||
                    Keys.Up == keyData ||
                    Keys.Down == keyData ||
                    Keys.Home == keyData ||
                    Keys.End == keyData ||
                    Keys.PageDown == keyData ||
                    Keys.PageUp == keyData)
                {
                    if (this.SelectedIndexChanging != null)
                    {
                        CancelEventArgs ev = new CancelEventArgs();
                        this.SelectedIndexChanging(this, ev);
                        if (ev.Cancel)
                        {
                            return true;
                        }
                    }
                }
            }

            if (this.AutoCompleteMode != AutoCompleteMode.None)
            {
                if (Keys.Enter == keyData ||
                    Keys.Tab == keyData ||
                    (Keys.Shift | Keys.Tab) == keyData ||
                    (Keys.Shift | Keys.Return) == keyData)
                {
                    // Commits shortcut text before base processing moves focus or accepts the
                    // entry.
                    this.SetCurrentText();
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        /// <summary>
        /// OnFontChanged.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            if (this.advancedProperty.DeselectOnFontChanged)
            {
                // Collapses the edit selection left highlighted by the font change.
                this.ClearSelection();
            }
        }

        /// <summary>
        /// 响应输入消息.
        /// </summary>
        /// <param name="m">The Windows Message.</param>
        protected override void WndProc(ref Message m)
        {
            //只读情况下不响应鼠标左键点击，双击和滚轮;
            //只读情况下不显示下拉列表，点击下拉列表按钮不弹出下拉列表;
            //实现鼠标焦点响应，去掉单击选择文本时产生的文本选择效果(不然会一个个字母选择，有闪烁效果).
            if (this.ReadOnly)
            {
                // In read-only mode, clicks, double-clicks and wheel messages never reach base, so
                // the list neither opens nor changes.
                if (m.Msg == (int)WM.LBUTTONDOWN ||
                    m.Msg == (int)WM.LBUTTONDBLCLK ||
                    m.Msg == (int)WM.MOUSEWHEEL)
                {
                    return;
                }
            }

            if (!this.ReadOnly)
            {
                if (ComboBoxStyle.DropDownList == this.DropDownStyle ||
                    ComboBoxStyle.DropDown == this.DropDownStyle)
                {
                    // In the DropDown and DropDownList styles, clicks and double-clicks raise
                    // ControlContentEditing, and so does the wheel unless the list is open. A
                    // cancel drops the message.
                    if (m.Msg == (int)WM.LBUTTONDOWN ||
                        m.Msg == (int)WM.LBUTTONDBLCLK ||
                        (!this.isDroppedDown && m.Msg == (int)WM.MOUSEWHEEL))
                    {
                        if (this.ControlContentEditing != null)
                        {
                            CancelEventArgs ev = new CancelEventArgs();
                            this.ControlContentEditing(this, ev);
                            if (ev.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            //dropdownlist类型，单击可弹出下拉列表.
            if (!this.ReadOnly)
            {
                if (ComboBoxStyle.DropDownList == this.DropDownStyle)
                {
                    if (m.Msg == (int)WM.LBUTTONDOWN ||
                        m.Msg == (int)WM.LBUTTONDBLCLK ||
                        (!this.isDroppedDown && m.Msg == (int)WM.MOUSEWHEEL))
                    {
                        // Without SelectedIndexChanging subscribers, base handles the click. With
                        // subscribers and no cancel, a left button down opens the list directly
                        // and is not passed to base.
                        if (this.SelectedIndexChanging != null)
                        {
                            CancelEventArgs ev = new CancelEventArgs();
                            this.SelectedIndexChanging(this, ev);
                            if (ev.Cancel)
                            {
                                return;
                            }

                            //要重写为单击没有下拉框则下拉
                            if (m.Msg == (int)WM.LBUTTONDOWN)
                            {
                                this.DroppedDown = true;
                                return;
                            }
                        }
                    }
                }
            }

            base.WndProc(ref m);

            // Runs after base handles SETCURSOR, so moving the mouse over an unfocused control
            // collapses its selection.
            if ((int)WM.SETCURSOR == m.Msg &&
                this.advancedProperty.DeselectInUnfocusedState &&
                !this.Focused)
            {
                this.ClearSelection();
            }
        }

        /// <summary>
        /// Init.
        /// </summary>
        public MRComboBox()
            : base()
        {
        }

        #endregion

        #region private methods
        /// <summary>
        /// TextBox  WndProc.
        /// </summary>
        /// <param name="hwnd">The handle to the window.</param>
        /// <param name="msg">Message.</param>
        /// <param name="wparam">WParam.</param>
        /// <param name="lparam">LParam.</param>
        /// <returns>see declaration.</returns>
        private IntPtr TextBoxWndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            // Replacement window procedure for the native edit box. Typing, key-downs, cut, paste,
            // clear and undo raise ControlContentEditing. A cancel returns zero without
            // forwarding, so the edit box never sees the input. Everything else goes to the saved
            // original procedure.
            switch ((WM)msg)
            {
                case WM.KEYDOWN:
                case WM.CHAR:
                case WM.CUT:
                case WM.PASTE:
                case WM.CLEAR:
                case WM.UNDO:
                    if (this.ControlContentEditing != null)
                    {
                        CancelEventArgs ev = new CancelEventArgs();
                        this.ControlContentEditing(this, ev);
                        if (ev.Cancel)
                        {
                            return IntPtr.Zero;
                        }
                    }
                    break;
            }

            return NativeMethods.CallWindowProc(this.oldwndproc, hwnd, msg, wparam, lparam);
        }

        private void SetEditReadOnlyState(bool readOnly)
        {
            // DropDownList has no edit box. Without a live handle there is nothing to update.
            if (ComboBoxStyle.DropDownList != this.DropDownStyle && this.IsHandleCreated && !this.IsDisposed)
            {
                NativeMethods.COMBOBOXINFO pcbi = NativeMethods.COMBOBOXINFO.Empty;
                NativeMethods.GetComboBoxInfo(this.Handle, ref pcbi);

                IntPtr hEdit = pcbi.HwndItem;
                if (IntPtr.Zero != hEdit)
                {
                    // Sends the SETREADONLY message with 1 to lock the edit box or 0 to unlock it.
                    NativeMethods.SendMessage(hEdit, (int)WM.SETREADONLY, readOnly ? new IntPtr(1) : IntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        private IntPtr oldwndproc = IntPtr.Zero;
        /// <summary>
        /// Holds the delegate passed to native code, keeping it referenced for as long as the edit
        /// box may call it.
        /// </summary>
        private NewWndProc wpr;
        private void SetTextboxWndProc()
        {
            NativeMethods.COMBOBOXINFO pcbi = NativeMethods.COMBOBOXINFO.Empty;
            NativeMethods.GetComboBoxInfo(this.Handle, ref pcbi);

            IntPtr hEdit = pcbi.HwndItem;

            if (IntPtr.Zero != hEdit)
            {
                // Saves the previous procedure so TextBoxWndProc can forward to it.
                this.oldwndproc = NativeMethods.GetWindowLong(hEdit, NativeMethods.GWL_WNDPROC);
                this.wpr = new NewWndProc(this.TextBoxWndProc);
                NativeMethods.SetWindowLong(hEdit, NativeMethods.GWL_WNDPROC, this.wpr);
            }
        }

        /// <summary>
        /// 编辑改变，输入域不被选择.
        /// </summary>
        private void ClearSelection()
        {
            if (ComboBoxStyle.DropDownList != this.DropDownStyle &&
                this.IsHandleCreated && !this.IsDisposed &&
                !string.IsNullOrEmpty(this.Text))
            {
                // Collapses the selection to a caret at its start. For example, with "cdef"
                // selected in "abcdef", the caret ends at index 2 with length 0. A negative start
                // is clamped to 0.
                int oldSelecToIndex = this.SelectionStart;
                oldSelecToIndex = oldSelecToIndex < 0 ? 0 : oldSelecToIndex;
                this.Select(oldSelecToIndex, 0);
            }
        }

        /// <summary>
        /// 获取列表所有项中的最大宽度.
        /// </summary>
        /// <returns>最大宽度.</returns>
        private int GetItemsMaxWidth()
        {
            int maxWidth = 0;

            using (Graphics graph = this.CreateGraphics())
            {
                foreach (object item in this.Items)
                {
                    // Measured with the control's current font. With no items the loop adds
                    // nothing and the result is 10.
                    Size itemSize = graph.MeasureString(item.ToString(), this.Font).ToSize();
                    maxWidth = maxWidth < itemSize.Width ? itemSize.Width : maxWidth;
                }
            }

            return maxWidth + 10;// 为每行添加5个像素的左右边距
        }

        /// <summary>
        /// Set current text.
        /// </summary>
        private void SetCurrentText()
        {
            //当不可用也不用设置
            if (!this.Enabled || this.ReadOnly)
            {
                // Disabled or read-only controls keep their text as it is.
                return;
            }

            if (string.IsNullOrEmpty(this.Text))
            {
                return;
            }

            //替换成快速输入内容对应展示内容
            if (this.shortcutDt != null)
            {
                // If the text has the separator, it is cut after the last one. For example, "AB",
                // the separator, then "Alpha" becomes "Alpha".
                int pos = this.Text.LastIndexOf(this.strLink, StringComparison.OrdinalIgnoreCase);
                if (pos == -1)
                {
                    // Otherwise the text is treated as a typed prefix. With no match the text is
                    // left unchanged.
                    string input = this.GetInputString(this.Text);
                    if (!string.IsNullOrEmpty(input))
                    {
                        this.Text = input;
                    }
                }
                else
                {
                    int len = this.strLink.Length;
                    this.Text = this.Text.Substring(pos + len);
                }
            }
        }

        /// <summary>
        /// 获取按字母顺序排列的匹配的字符串.
        /// </summary>
        /// <param name="matchStr">用于匹配的字符串.</param>
        /// <returns>按字母顺序排列的匹配的字符串.</returns>
        private string GetInputString(string matchStr)
        {
            string temp = null;
            string tempKey = string.Empty;
            // Both sides are upper-cased in the current culture and compared ordinal ignoring
            // case. A match at index 0 means the key starts with the typed text.
            string upperMatchStr = matchStr.ToUpper(CultureInfo.CurrentCulture);

            foreach (KeyValuePair<string, string> kvp in autoCompleteSourceDict)
            {
                tempKey = kvp.Key.ToUpper(CultureInfo.CurrentCulture);
                if (tempKey.IndexOf(upperMatchStr, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    int pos = tempKey.LastIndexOf(strLink, StringComparison.OrdinalIgnoreCase);
                    // Returns the part after the separator, or the whole key for a plain display
                    // entry. For example, typed "ab" matching a code entry "AB" gives "Alpha".
                    // Only the first match counts.
                    temp = pos >= 0 ? kvp.Key.Substring(pos + strLink.Length) : kvp.Key;
                    break;
                }
            }

            // Null when no key starts with the input.
            return temp;
        }
        #endregion
    }
}
