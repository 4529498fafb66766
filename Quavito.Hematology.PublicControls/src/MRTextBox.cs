/*
 * Wraps a Windows Forms text box so that typed, pasted, cut, cleared and undone input is filtered
 * by the input type and limits in AdvancedProperty, optionally offers auto-complete entries built
 * from a DataTable, and can draw its text into a print rectangle. WndProc intercepts the edit
 * messages, raises the cancelable ControlContentEditing event where it is wired, and hands each
 * message to an On...Action handler; a ProcessResult of Default lets base.WndProc run, and
 * anything else swallows the message. In DigitalOnly mode every keystroke or paste first builds
 * the text as it would become, then checks it against a culture-aware regex, a double parse and
 * the Minvalue/Maxvalue range. SetShortcutData fills a sorted dictionary that SetCurrentText and
 * GetInputString read back on Enter, Tab or Leave. Every assignment to Text goes through the
 * override, which applies the Trim mode and then TruncateText.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
/////////////////////////////////////////////////////////////////////////
namespace Quavito.Hematology.PublicControls
/////////////////////////////////////////////////////////////////////////
{
    /// <summary>
    ///文本控件MRTextBox
    ///</summary>
     public   class MRTextBox : TextBox, IPrint, IControlEditing
    {
        #region TextBox消息常量
        /////////////////////////////////////////////////////////////////////////
        //     Represents the virtual key code of the BackSpace key.
        // 
        // Returns:
        //     The virtual key code of the BackSpace key.
        private const int BackSpaceCode = 8;

        /////////////////////////////////////////////////////////////////////////
        //     Represents the virtual key code of the Delete key.
        // 
        // Returns:
        //     The virtual key code of the Delete key.
        private const int DeleteCode = 46;
        #endregion

        /// <summary>
        /// 初始化 MRTextBox 类的新实例。
        /// </summary>
        public MRTextBox()
        {
            // The field initializer has already set printForeColor to Color.Empty; this overwrites
            // it with the ForeColor at construction time. Later changes to ForeColor do not reach
            // printing unless PrintForeColor is set as well.
            this.printForeColor = this.ForeColor;
        }

        #region TextBox控件公共属性
        //////////////////////////////////////////////////////////
        /// <summary>
        /// 获取或设置与此控件定义的区域关联的用户定义的数据。
        /// </summary>
        [DefaultValue("")]
        public string Identifier { get; set; }

        private string printId;
        /// <summary>
        /// 获取或设置集合跟打印设置系统内控件对象关联的用户定义的数据。
        /// </summary>
        [DefaultValue("")]
        public String PrintId
        {
            get { return this.printId; }
            set { this.printId = value; }
        }

        /// <summary>
        /// 获取或设置是否此控件已经分配绘图数据。
        /// </summary>
        [DefaultValue(false)]
        public bool HasSetData { get; set; }

        /// <summary>
        /// 获取或设置是否此控件在多页的时候需要重复绘制。
        /// </summary>
        [DefaultValue(true)]
        public bool PageRepeatPrint { get; set; }

        private bool printBorderLine = false;
        /// <summary>
        /// 获取或设置是否打印控件的边框线。
        /// </summary>
        [DefaultValue(false)]
        public bool IsPrintBorderLine
        {
            get { return this.printBorderLine; }
            set { this.printBorderLine = value; }
        }

        /// <summary>
        /// 获取当前 System.Windows.Forms.Control 的边界。
        /// </summary>
        /// <value>
        ///  System.Drawing.Rectangle，它表示当前 System.Windows.Forms.Control 的边界。
        /// </value>
        public virtual Rectangle Rect
        {
            get { return this.Bounds; }
        }

        /// <summary>
        /// Starts with a default instance, and the setter below ignores null, so code that reads
        /// advancedProperty never finds it null through this property.
        /// </summary>
        private MRTextBoxAdvancedProperty advancedProperty = new MRTextBoxAdvancedProperty();
        /// <summary>
        /// 获取或设置此控件属性的集合。
        /// </summary>
        /// <value>
        /// 属性对象的集合，包含了控件的长度,宽度,高度,精度，数值上下界限以及右键菜单，不包含后台数据属性。
        /// </value>
        [NotifyParentProperty(true), TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("MRTextBox"), Description(@"TextBox高级属性.")]
        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get { return this.advancedProperty; }
            // A null assignment is silently ignored and the previous property object is kept.
            set { if (null != value) { this.advancedProperty = value; } }
        }

        #endregion

        #region TextBox控件公共方法
        //////////////////////////////////////////////////////////
        /// <summary>
        /// 去除当下的字符串中左右空格。
        /// </summary>
        public void TrimSpace()
        {
            // Assigning base.Text back through the overridden Text setter re-applies the Trim mode
            // and TruncateText to the current content; with TrimMode.None only the truncation can
            // change anything.
            Text = base.Text;
        }

        /// <summary>
        /// 绘图。
        /// </summary>
        /// <param name="gphs">ILogicGraphics类型的接口。</param>
        /// <param name="rect">System.Drawing.Rectangle,指定的矩形范围。</param>
        public void Draw(ILogicGraphics gphs, Rectangle rect)
        {
            // A null graphics object or an empty or negative rectangle draws nothing. The
            // background is filled before the text check, so an empty box still prints as a filled
            // rectangle.
            if (null != gphs && rect.Width > 0 && rect.Height > 0)
            {
                gphs.FillRectangle(this.BackColor, rect);

                string strDraw = this.Text;

                if (string.IsNullOrEmpty(strDraw))
                {
                    return;
                }

                using (StringFormat drawFormat = new StringFormat())
                {
                    drawFormat.Trimming = StringTrimming.EllipsisCharacter;
                    ContentAlignmentHelper.SetStringFormatAlign(drawFormat,this.TextAlign);

                 /// Textbox的控件宽高和打印区域计算出Textbox所在区域的比例系数
                 float scaleW = (float)rect.Width / (float)this.Width;
                 // Scale factors map control pixels to the print rectangle: a 100×20 control
                 // printed into a 200×30 rectangle gives scaleW 2.0 and scaleH 1.5.
                 float scaleH = (float)rect.Height / (float)this.Height;
                
                 /// Textbox中文本光标所在的横、竖坐标 HeightPerChar 是当前文本高度值
                 int HeightPerChar = this.Font.Height;

                 int xValue, yValue;

                 // The glyph size follows only the horizontal factor; the vertical factor affects
                 // just the line spacing, so a rectangle stretched only vertically spreads the
                 // lines apart without enlarging the letters.
                 using (Font printFont = new Font(this.Font.FontFamily, scaleW * this.Font.Size, this.Font.Style))
                 {
                     Point pos = Point.Empty;
                     int curLine = 0;
                     //使用Textbox文本的长度值 Textbox.GetPositionFromCharIndex(文本值，当前字符所在的位置) 与Textbox.GetLineFromCharIndex(文本值，当前字符所在的行) 
                     //算出打印文本的矩形并打印文本
                     for (int i = 0; i < strDraw.Length; i++)
                     {
                         // 获取当前字符的坐标与z所在行
                         pos = this.GetPositionFromCharIndex(i);
                         // The column comes from the control's own layout
                         // (GetPositionFromCharIndex), but the row is computed from the line index
                         // times Font.Height instead of pos.Y.
                         curLine = this.GetLineFromCharIndex(i);

                         xValue = (int)(rect.Left + pos.X * scaleW);
                         yValue = rect.Top + (int)(curLine * HeightPerChar * scaleH);
                         // Each character gets its own box 2×Font.Height wide (unscaled) and
                         // scaleH×Font.Height tall, rounded to the nearest pixel; the ellipsis
                         // trimming applies when a glyph does not fit.
                         Rectangle textRect = new Rectangle(
                             xValue,
                             yValue,
                             2 * HeightPerChar,
                             (int)(scaleH * HeightPerChar + 0.5f));
                         // One DrawString call per character, in PrintForeColor rather than
                         // ForeColor, so that each character lands where the on-screen layout put
                         // it.
                         gphs.DrawString(strDraw.Substring(i, 1), printFont, this.PrintForeColor, textRect, drawFormat);
                     }
                 }
                    
                }
            }
        }

        /// <summary>
        /// 给当前控件的设置绘图数据。
        /// </summary>
        /// <param name="data">数据对象，该数据根据指定种类来确定。</param>
        public void SetDrawData(object data)
        {
            // Both branches assign through the Text override, so data set for drawing is also
            // trimmed and, in DigitalOnly mode, truncated.
            if (null == data)
            {
                this.Text = String.Empty;
            }
            else
            {
                this.Text = data.ToString();
            }
        }

        /// <summary>
        /// 的设置数据。
        /// </summary>
        /// <param name="table">DataTable.</param>
        /// <param name="displayColumnName">DisplayColumnName.</param>
        /// <param name="shortcutColumnNames">shortcutColumnNames.</param>
        public void SetShortcutData(DataTable table, string displayColumnName, params string[] shortcutColumnNames)
        {
            // Earlier entries are cleared first, so a call with a null table or an empty display
            // column leaves auto-complete empty rather than stale.
            autoCompleteSourceDict.Clear();
            this.AutoCompleteCustomSource.Clear();

            if (null == table || string.IsNullOrEmpty(displayColumnName))
            {
                return;
            }

            // The column names are kept in fields, but only this method reads them.
            displayItemColumnName = displayColumnName;
            shortcutCodeColumnNames = shortcutColumnNames;

            if (null != shortcutCodeColumnNames)
            {
                foreach (string codeName in shortcutCodeColumnNames)
                {
                    // The display column is skipped here because its values are added on their own
                    // in the second loop.
                    if (displayColumnName == codeName)
                    {
                        continue;
                    }

                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // A DBNull cell converts to an empty string and is skipped by the check
                        // below.
                        string Currentcode = table.Rows[i][codeName].ToString();

                        if (string.IsNullOrEmpty(Currentcode) || string.IsNullOrEmpty(Currentcode))
                        {
                            continue;
                        }

                        // Each shortcut entry is "code" + strLink + "display": code "A1" with
                        // display "Alpha" becomes "A1\t    Alpha". SetCurrentText and
                        // GetInputString later keep only the part after the last strLink.
                        string strCurCode = Currentcode + strLink + table.Rows[i][displayItemColumnName].ToString();

                        // Duplicate entries are dropped. The SortedDictionary orders keys with the
                        // default string comparer, and GetInputString takes the first match in
                        // that order.
                        if (!autoCompleteSourceDict.ContainsKey(strCurCode))
                        {
                            autoCompleteSourceDict.Add(strCurCode, strCurCode);
                        }
                    }
                }
            }

            for (int i = 0; i < table.Rows.Count; i++)
            {
                // The plain display values are added as well, so typing the start of a display
                // name also finds a match.
                string strDispCode = table.Rows[i][displayItemColumnName].ToString();

                if (!autoCompleteSourceDict.ContainsKey(strDispCode))
                {
                    autoCompleteSourceDict.Add(strDispCode, strDispCode);
                }
            }

            // The dictionary is filled whatever the mode, but AutoCompleteCustomSource is filled
            // only while AutoCompleteMode is not None. Setting the mode after this call leaves the
            // custom source empty until SetShortcutData runs again.
            if (AutoCompleteMode.None != AutoCompleteMode)
            {
                foreach (KeyValuePair<string, string> kvp in autoCompleteSourceDict)
                {
                    AutoCompleteCustomSource.Add(kvp.Key);
                }
            }
        }
        #endregion

        #region TextBox控件受限属性
        /// <summary>
        /// 获取或设置控件的背景图像。
        /// </summary>
        /// <value>
        ///   表示要在控件的背景中显示的图像。
        /// </value>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            // Hidden from the designer and from IntelliSense; getting and setting still behave as
            // in TextBox.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// 设置当前文本框Text的值。
        /// </summary>
        /// <value>
        /// 用户进入或者设置的字符串。
        /// </value>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Null goes straight to the base control without trimming or truncation.
                if (null == value)
                {
                    base.Text = value;
                    return;
                }
                // Trimming removes only the characters in spaceCharArr (the ASCII space and the
                // ideographic space U+3000); tabs and line breaks are kept.
                switch (this.AdvancedProperty.Trim)
                {
                    case TrimMode.None:
                        base.Text = value;
                        break;
                    case TrimMode.Start:
                        base.Text = value.TrimStart(spaceCharArr);
                        break;
                    case TrimMode.End:
                        base.Text = value.TrimEnd(spaceCharArr);
                        break;
                    case TrimMode.Both:
                        base.Text = value.Trim(spaceCharArr);
                        break;
                    default:
                        base.Text = value;
                        break;
                }
                // Truncation runs after trimming and only changes text when IsTruncate is set and
                // the input type is DigitalOnly.
                base.Text = TruncateText(base.Text);
            }
        }

        /// <summary>
        /// 获取或设置指定是否文本框是只读的文本框。
        /// </summary>
        /// <value>
        ///   如果该文本框是只读为 true，这是默认值。否则为false。
        /// </value>
        public new bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                base.ReadOnly = value;
                // Setting true attaches a new MRContextMenu each time; setting false removes any
                // ContextMenu. Because this property is declared with new, code that holds the
                // control as a TextBox sets base.ReadOnly and skips this menu change.
                this.ContextMenu = value ? (ContextMenu)(new MRContextMenu()) : null;
            }
        }

        /// <summary>
        /// The color Draw uses for text; it starts as the ForeColor captured in the constructor.
        /// </summary>
        public Color PrintForeColor
        {
            get { return this.printForeColor; }
            set { this.printForeColor = value; }
        }
        #endregion

        #region TextBox控件受限属性支持变量
        //////////////////////////////////////////////////////////
        private char[] spaceCharArr = { ' ', '　' };
        /// <summary>
        /// Characters that input types FileNameAcsiiOnly and FileNameCharOnly reject, both when
        /// typed and when pasted.
        /// </summary>
        private char[] fileNameForbidCharArr = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
        private string[] shortcutCodeColumnNames;
        private string displayItemColumnName;
        /// <summary>
        /// A tab plus four spaces separate a shortcut code from its display text in auto-complete
        /// entries.
        /// </summary>
        private string strLink = "\t    ";
        /// <summary>
        /// Keys and values are always equal; the dictionary serves as a sorted set that removes
        /// duplicates.
        /// </summary>
        private SortedDictionary<string, string> autoCompleteSourceDict = new SortedDictionary<string, string>();
        private Color printForeColor = Color.Empty;
        #endregion

        #region TextBox控件公共事件
        //////////////////////////////
        /// <summary>
        /// 当控件内容编辑之时发生.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.CancelEventArgs> ControlContentEditing;
        #endregion

        /// <summary>
        /// With auto-complete on, Enter, Tab or the key combination LButton|Back|Shift replaces the
        /// typed shortcut with its display text before normal key handling. Ctrl+A selects all when
        /// enabled; both paths still pass the key to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (AutoCompleteMode.None != this.AutoCompleteMode)
            {
                if (Keys.Enter == keyData || Keys.Tab == keyData || (Keys.LButton | Keys.Back | Keys.Shift) == keyData)
                {
                    SetCurrentText();
                }
            }

            if (this.Enabled && (Keys.A | Keys.Control) == keyData)
            {
                this.SelectAll();
                return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.GotFocus"/> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Runs after base handling, every time focus arrives, so the caret stays hidden
            // whenever HideCaret is set.
            if (this.advancedProperty.HideCaret)
            {
                NativeMethods.HideCaret(this.Handle);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // The auto-complete text is resolved before the Leave event is raised. Handlers of
            // Leave therefore see resolved text, and the assignment after base.OnLeave applies
            // trimming and truncation afterwards.
            if (AutoCompleteMode.None != this.AutoCompleteMode)
            {
                SetCurrentText();
            }

            base.OnLeave(e);

            this.Text = base.Text;
        }

        protected override void WndProc(ref Message m)
        {
            // Every interception follows the same rule: a handler result other than
            // ProcessResult.Default returns without calling base.WndProc, so the edit never
            // happens.
            switch (m.Msg)
            {
                case (int)(WindowMessages.WM_COPY):
                    {
                        // Copy is dropped entirely when AllowCopy is false.
                        ProcessResult copyRet = this.OnCopyAction(ref m);

                        if (ProcessResult.Default != copyRet)
                        {
                            return;
                        }
                        break;
                    }
                case (int)(WindowMessages.WM_PASTE):
                    {
                        // The cancelable edit event is raised before the paste checks; a cancel
                        // drops the paste even if the clipboard text would be valid.
                        if (null != this.ControlContentEditing)
                        {
                            CancelEventArgs editArgs = new CancelEventArgs();
                            this.ControlContentEditing(this, editArgs);
                            if (editArgs.Cancel)
                            {
                                return;
                            }
                        }

                        ProcessResult pasteRet = this.OnPasteAction(ref m);

                        if (ProcessResult.Default != pasteRet)
                        {
                            return;
                        }
                        break;
                    }
                case (int)(WindowMessages.WM_KEYDOWN):
                    {
                        // Delete produces no WM_CHAR, so in DigitalOnly mode it is checked on key
                        // down. It is refused when the remaining text would fail the number
                        // checks.
                        if (InputControl.DigitalOnly == this.AdvancedProperty.InputType && DeleteCode == (Int32)m.WParam)
                        {
                            ProcessResult digitalRet = this.OnDeleteKeyDownDigitalOnlyAction(ref m);

                            if (ProcessResult.Default != digitalRet)
                            {
                                return;
                            }
                        }
                        break;
                    }
                case (int)(WindowMessages.WM_CHAR):
                    {
                        if (null != this.ControlContentEditing)
                        {
                            CancelEventArgs editArgs = new CancelEventArgs();
                            this.ControlContentEditing(this, editArgs);
                            if (editArgs.Cancel)
                            {
                                return;
                            }
                        }

                        // Control characters below 32 other than backspace (for example Enter, 13,
                        // or Ctrl+C, 3) skip the input-type checks, but the edit event above has
                        // already been raised for them.
                        if ((Int32)m.WParam > 31 || BackSpaceCode == (Int32)m.WParam)
                        {
                            ProcessResult charRet = this.OnCharAction(ref m);

                            if (ProcessResult.Default != charRet)
                            {
                                return;
                            }
                        }
                        break;
                    }
                case (int)(WindowMessages.WM_MOUSEWHEEL):
                    {
                        // When enabled on a multiline box with a live parent, the box scrolls
                        // itself and then sends the same wheel message to the parent, so both
                        // scroll.
                        if (this.advancedProperty.DispatchMouseWheelMsgOnMultiline && this.Multiline && null != this.Parent && this.Parent.IsHandleCreated && !this.Parent.IsDisposed)
                        {
                            base.WndProc(ref m);
                            NativeMethods.SendMessage(this.Parent.Handle, m.Msg, m.WParam, m.LParam);
                            return;
                        }
                        break;
                    }

                // Cut, clear and undo are only subject to the cancelable event; AllowCopy and the
                // input-type checks do not apply to them.
                case (int)WindowMessages.WM_CUT:
                case (int)WindowMessages.WM_CLEAR:
                case (int)WindowMessages.WM_UNDO:
                    {
                        if (null != this.ControlContentEditing)
                        {
                            CancelEventArgs editArgs = new CancelEventArgs();
                            this.ControlContentEditing(this, editArgs);
                            if (editArgs.Cancel)
                            {
                                return;
                            }
                        }
                    }
                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Tests the whole string against the pattern built by GetDigitRegexString.
        /// </summary>
        private static bool IsStringDigitsFormat(string stringNumber, int decimalLen)
        {
            string regexString = GetDigitRegexString(decimalLen);

            if (Regex.IsMatch(stringNumber, regexString))
            {
                return true;
            }
            return false;
        }

        private static bool IsClipboardDataTextFormat()
        {
            //创建剪切板对象
            IDataObject datafromclip = Clipboard.GetDataObject();
            //根据剪切板数据格式判断隐藏选择粘贴选项  
            if (datafromclip.GetDataPresent(DataFormats.Text))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With "." as separator, "-" as sign and decimalLen 2 the pattern is
        /// ^-?\d+(\.\d{0,2})?$|^\d*(\.\d{0,2})?$. It accepts "-12.3", "12.", ".5" and "", and
        /// rejects "-" and "1.234". With decimalLen 0 or less no separator is allowed. The
        /// separator is escaped with a backslash; the sign is inserted as it is.
        /// </summary>
        private static string GetDigitRegexString(int decimalLen)
        {
            string decimalPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string minusSymbol = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

            if (decimalLen > 0)
            {
                return @"^" + minusSymbol + "?" + @"\d+(\" + decimalPoint + @"\d{0," + decimalLen.ToString(CultureInfo.CurrentCulture) + @"})?$" + @"|^\d*(\" + decimalPoint + @"\d{0," + decimalLen.ToString(CultureInfo.CurrentCulture) + @"})?$";
            }
            else
            {
                return @"^" + minusSymbol + "?" + @"\d+$" + @"|^\d*$";
            }
        }

        /// <summary>
        /// Null or empty counts as valid; otherwise every character must be in the range 0 to 0x7F.
        /// </summary>
        private static bool IsstringAsciiOnly(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return true;
            }

            for (int i = 0; i < src.Length; i++)
            {
                if (src[i] < 0x00 || src[i] > 0x7f)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only '0' to '9', with no sign or separator; null or empty counts as valid.
        /// </summary>
        private static bool IsstringDigitOnly(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return true;
            }

            for (int i = 0; i < src.Length; i++)
            {
                if (src[i] < '0' || src[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The regex finds any character outside ASCII letters and digits; one such character makes
        /// the result false.
        /// </summary>
        private static bool IsStringDigitAlphaOnly(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return true;
            }

            Regex dAReg = new Regex(@"[^a-zA-Z0-9]");
            if (dAReg.IsMatch(src))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as IsStringDigitAlphaOnly, but the hyphen is also allowed.
        /// </summary>
        private static bool IsStringDigitAlphaDashOnly(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return true;
            }

            Regex dADReg = new Regex(@"[^a-zA-Z0-9-]");
            if (dADReg.IsMatch(src))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Character codes 97–122 are a–z, 65–90 are A–Z and 48–57 are 0–9.
        /// </summary>
        private static bool IsCharDigitAlpha(int c)
        {
            if ((c >= 97 && c <= 122) || (c >= 65 && c <= 90) || (c >= 48 && c <= 57))
            {
                return true;
            }
            return false;
        }

        private static bool IsCharDigitAlphaDash(int c)
        {
            // The same letter and digit ranges as IsCharDigitAlpha, plus 45, the hyphen.
            if ((c >= 97 && c <= 122) || (c >= 65 && c <= 90) || (c >= 48 && c <= 57) || c == 45)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null or empty set matches nothing. In SpecificChar mode with no AllowInputChars, only
        /// backspace is accepted when typing.
        /// </summary>
        private static bool IsspecialChar(char[] charArr, char c)
        {
            if (null == charArr || charArr.Length <= 0)
            {
                return false;
            }

            for (int i = 0; i < charArr.Length; i++)
            {
                if (c == charArr[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any character of str is in the set; an empty string is false.
        /// </summary>
        private static bool IsspecialChar(char[] charArr, string str)
        {
            if (null == charArr || charArr.Length <= 0 || string.IsNullOrEmpty(str))
            {
                return false;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (IsspecialChar(charArr, str[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when every character is in the set. An empty string or an empty set gives
        /// false, so pasting empty text in SpecificChar mode is refused.
        /// </summary>
        private static bool IsStringSpecialCharOnly(char[] charArr, string str)
        {
            if (null == charArr || charArr.Length <= 0 || string.IsNullOrEmpty(str))
            {
                return false;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (!IsspecialChar(charArr, str[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returning Processed with a zero result makes WndProc return before the base control
        /// copies anything.
        /// </summary>
        private ProcessResult OnCopyAction(ref Message msg)
        {
            if (advancedProperty.AllowCopy)
            {
                return ProcessResult.Default;
            }

            msg.Result = IntPtr.Zero;
            return ProcessResult.Processed;
        }

        /// <summary>
        /// When AllowPaste is false every paste is swallowed, whatever the input type.
        /// </summary>
        private ProcessResult OnPasteAction(ref Message msg)
        {
            if (advancedProperty.AllowPaste)
            {
                switch (this.AdvancedProperty.InputType)
                {
                    case InputControl.DigitalOnly:
                        {
                            // Each restricted mode refuses a clipboard without text first; the
                            // default branch lets any paste through unchecked.
                            if (!IsClipboardDataTextFormat())
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }

                            string pasteString = (string)Clipboard.GetData(DataFormats.Text);
                            string curString = this.Text;
                            string checkString = string.Empty;
                            string trimCheckString = string.Empty;
                            string headString = string.Empty;
                            string tailString = string.Empty;

                            int startIndex = this.SelectionStart;
                            int selectLen = this.SelectionLength;

                            // Builds the text as it would be after the paste replaces the
                            // selection. For text "1234" with SelectionStart 1 and SelectionLength
                            // 2, pasting "9" gives "1" + "9" + "4" = "194".
                            if (string.IsNullOrEmpty(curString))
                            {
                                checkString = pasteString;
                            }
                            else
                            {
                                headString = curString.Substring(0, startIndex);
                                tailString = curString.Substring(startIndex + selectLen, curString.Length - startIndex - selectLen);
                                checkString = headString + pasteString + tailString;
                            }
                            // Only the check ignores leading and trailing spaces; the base handler
                            // still inserts the clipboard text as it is.
                            trimCheckString = checkString.Trim(spaceCharArr);

                            if (!IsStringDigitsFormat(trimCheckString, this.AdvancedProperty.DecimalDigits))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            double doubleValue;
                            try
                            {
                                if (!double.TryParse(trimCheckString, out doubleValue))
                                {
                                    msg.Result = IntPtr.Zero;
                                    return ProcessResult.Processed;
                                }
                            }
                            catch (OverflowException)
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }

                            // Paste uses the strict Minvalue..Maxvalue range. With Minvalue 10,
                            // typing "5" is allowed as a start, but pasting "5" into an empty box
                            // is refused.
                            if (doubleValue > this.AdvancedProperty.Maxvalue || doubleValue < this.AdvancedProperty.Minvalue)
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.NotRangeLimitDigitalOnly:
                        {
                            // Plain digits only: a sign or separator in the clipboard refuses the
                            // paste, and an empty clipboard string is accepted.
                            if (!IsClipboardDataTextFormat() || !IsstringDigitOnly((string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.AcsiiOnly:
                        {
                            if (!IsClipboardDataTextFormat() || !IsstringAsciiOnly((string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.FileNameAcsiiOnly:
                        {
                            if (!IsClipboardDataTextFormat()
                                || !IsstringAsciiOnly((string)Clipboard.GetData(DataFormats.Text))
                                || IsspecialChar(fileNameForbidCharArr, (string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    // Reads UnicodeText, so any characters are accepted except the nine forbidden
                    // file-name characters.
                    case InputControl.FileNameCharOnly:
                        {
                            if (!IsClipboardDataTextFormat()
                                || IsspecialChar(fileNameForbidCharArr, (string)Clipboard.GetData(DataFormats.UnicodeText)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.DigitAlphaOnly:
                        {
                            if (!IsClipboardDataTextFormat() || !IsStringDigitAlphaOnly((string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.DigitAlphaDashOnly:
                        {
                            if (!IsClipboardDataTextFormat() || !IsStringDigitAlphaDashOnly((string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    case InputControl.SpecificChar:
                        {
                            // Every pasted character must be in AllowInputChars.
                            if (!IsClipboardDataTextFormat() || !IsStringSpecialCharOnly(advancedProperty.AllowInputChars, (string)Clipboard.GetData(DataFormats.Text)))
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                            return ProcessResult.Default;
                        }
                    // Input types without a rule accept any paste.
                    default:
                        {
                            return ProcessResult.Default;
                        }
                }
            }

            msg.Result = IntPtr.Zero;
            return ProcessResult.Processed;
        }

        /// <summary>
        /// Shared check for the text a keystroke or delete would produce. Empty text passes so that
        /// the user can clear the box, and a lone negative sign passes only when Minvalue is below
        /// zero, so that a negative number can be started. After that come the regex, the parse and
        /// the range test.
        /// </summary>
        private ProcessResult OnDigitalOnlyAction(ref Message msg, string predicateStr)
        {
            string trimCheckString = predicateStr.Trim(spaceCharArr);
            if (string.IsNullOrEmpty(trimCheckString))
            {
                return ProcessResult.Default;
            }
            if (trimCheckString == CultureInfo.CurrentCulture.NumberFormat.NegativeSign
                && this.AdvancedProperty.Minvalue < 0.0)
            {
                return ProcessResult.Default;
            }
            if (!IsStringDigitsFormat(trimCheckString, this.AdvancedProperty.DecimalDigits))
            {
                msg.Result = IntPtr.Zero;
                return ProcessResult.Processed;
            }
            double doubleValue;
            // Parsed with the current culture's default number styles, the same culture that built
            // the regex.
            if (!double.TryParse(trimCheckString, out doubleValue))
            {
                msg.Result = IntPtr.Zero;
                return ProcessResult.Processed;
            }
            // The text may be half typed: a positive value below the minimum can still grow into
            // range with more digits, so only a value below both the minimum and zero is refused.
            if (doubleValue > this.AdvancedProperty.Maxvalue || doubleValue < Math.Min(this.AdvancedProperty.Minvalue, 0.0))
            {
                msg.Result = IntPtr.Zero;
                return ProcessResult.Processed;
            }
            return ProcessResult.Default;
        }

        /// <summary>
        /// Works out the text after Delete: a selection is removed; without one the character after
        /// the caret is removed; at the end of the text nothing is removed. For "105" with the
        /// caret at 1 the result is "1" + "5" = "15", and it is then checked like typed input.
        /// </summary>
        private ProcessResult OnDeleteKeyDownDigitalOnlyAction(ref Message msg)
        {
            //当删除字符时，正则表达式判断不合格
            string curString = Text;
            string tempString = string.Empty;
            string headString = string.Empty;
            string tailString = string.Empty;

            int startIndex = SelectionStart;
            int selectLen = SelectionLength;

            if (string.IsNullOrEmpty(curString))
            {
                return ProcessResult.Default;
            }
            else
            {
                headString = curString.Substring(0, startIndex);
                if (selectLen > 0)
                {
                    tailString = curString.Substring(startIndex + selectLen, curString.Length - startIndex - selectLen);
                }
                else if (startIndex < curString.Length)
                {
                    tailString = curString.Substring(startIndex + 1, curString.Length - startIndex - 1);
                }
                else
                {
                    tailString = string.Empty;
                }
                tempString = headString + tailString;
            }

            return OnDigitalOnlyAction(ref msg, tempString);
        }

        private ProcessResult OnCharDigitalOnlyAction(ref Message msg)
        {
            // WParam holds the character code. Only the first character of the culture's separator
            // and sign strings is compared.
            int c = msg.WParam.ToInt32();
            int decimalPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
            int minusSymbol = CultureInfo.CurrentCulture.NumberFormat.NegativeSign.ToCharArray()[0];
            bool isDigOrSymOrDot = (c > 0x2f && c < 0x3a) || (c == decimalPoint) || (c == minusSymbol);
            bool isBackSpace = (c == BackSpaceCode);

            // Typing the separator into an empty or fully selected box replaces the content with
            // "0" + separator + "0" (for example "0.0" or "0,0") and selects the last zero so the
            // next digit replaces it. The character itself is swallowed. A read-only box falls
            // through to the normal checks.
            if (decimalPoint == c && this.advancedProperty.DecimalDigits > 0)
            {
                if (string.IsNullOrEmpty(this.Text) || this.Text.Length == this.SelectionLength)
                {
                    if (false == this.ReadOnly)
                    {
                        this.Text = "0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
                        this.Select(2, 1);
                        return ProcessResult.Processed;
                    }
                }
            }
            string curString = this.Text;
            string tempString = string.Empty;
            string headString = string.Empty;
            string tailString = string.Empty;
            int startIndex = this.SelectionStart;
            int selectLen = this.SelectionLength;

            char[] parseArr;
            // A digit, sign or separator is inserted in place of the selection, and the result is
            // validated. Inserting "-" between digits yields a string that the regex rejects.
            if (isDigOrSymOrDot)
            {
                parseArr = new char[] { (char)c };
                if (string.IsNullOrEmpty(curString))
                {
                    tempString = new string(parseArr);
                }
                else
                {
                    headString = curString.Substring(0, startIndex);
                    tailString = curString.Substring(startIndex + selectLen, curString.Length - startIndex - selectLen);
                    tempString = headString + new string(parseArr) + tailString;
                }
                return this.OnDigitalOnlyAction(ref msg, tempString);
            }
            else if (isBackSpace)
            {
                if (string.IsNullOrEmpty(curString))
                {
                    return ProcessResult.Default;
                }

                // Backspace removes the selection, or else the character before the caret. For
                // "123" with the caret at 2 this gives "1" + "3" = "13". At position 0 without a
                // selection the text is unchanged.
                headString = curString.Substring(0, (selectLen > 0) ? startIndex : ((startIndex - 1 < 0) ? 0 : startIndex - 1));
                tailString = curString.Substring(startIndex + selectLen, curString.Length - startIndex - selectLen);
                tempString = headString + tailString;
                return OnDigitalOnlyAction(ref msg, tempString);
            }

            // Any other character, such as a letter, is refused in DigitalOnly mode.
            msg.Result = IntPtr.Zero;
            return ProcessResult.Processed;
        }

        /// <summary>
        /// Dispatches a printable character or backspace to the rule for the current input type;
        /// only DigitalOnly looks at the resulting text, while the other types judge the single
        /// character.
        /// </summary>
        private ProcessResult OnCharAction(ref Message msg)
        {
            switch (this.AdvancedProperty.InputType)
            {
                case InputControl.DigitalOnly:
                    {
                        return OnCharDigitalOnlyAction(ref msg);
                    }
                case InputControl.NotRangeLimitDigitalOnly:
                    {
                        // Only 0x30–0x39 ('0'–'9') and backspace are accepted; no range or format
                        // check follows.
                        int value = msg.WParam.ToInt32();
                        if (value < 0x30 || value > 0x39)
                        {
                            if (BackSpaceCode != value)
                            {
                                msg.Result = IntPtr.Zero;
                                return ProcessResult.Processed;
                            }
                        }
                        return ProcessResult.Default;
                    }
                case InputControl.AcsiiOnly:
                    {
                        // Codes 0–0x7F pass, which already includes backspace (8).
                        int value = msg.WParam.ToInt32();
                        if (value < 0x00 || value > 0x7f)
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }
                case InputControl.FileNameAcsiiOnly:
                    {
                        int value = msg.WParam.ToInt32();

                        // ASCII only, minus the forbidden file-name characters.
                        if (value < 0x00 || value > 0x7f || IsspecialChar(fileNameForbidCharArr, (char)value))
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }
                case InputControl.FileNameCharOnly:
                    {
                        int value = msg.WParam.ToInt32();

                        // Any character passes except the forbidden file-name characters, so
                        // non-ASCII text is allowed.
                        if (IsspecialChar(fileNameForbidCharArr, (char)value))
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }
                case InputControl.DigitAlphaOnly:
                    {
                        int value = msg.WParam.ToInt32();

                        if (!IsCharDigitAlpha(value) && BackSpaceCode != value)
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }

                case InputControl.DigitAlphaDashOnly:
                    {
                        int value = msg.WParam.ToInt32();

                        if (!IsCharDigitAlphaDash(value) && BackSpaceCode != value)
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }

                case InputControl.SpecificChar:
                    {
                        int value = msg.WParam.ToInt32();
                        // Only characters in AllowInputChars, plus backspace, are accepted.
                        if (!IsspecialChar(advancedProperty.AllowInputChars, (char)value) && BackSpaceCode != value)
                        {
                            msg.Result = IntPtr.Zero;
                            return ProcessResult.Processed;
                        }
                        return ProcessResult.Default;
                    }

                // Input types without a rule accept every character.
                default:
                    {
                        return ProcessResult.Default;
                    }
            }
        }

        /// <summary>
        /// Does nothing on a disabled, read-only or empty box. Text that contains strLink (a chosen
        /// "code + link + display" entry) is cut down to the part after the last link. Otherwise
        /// the first dictionary entry that starts with the typed text supplies its display part;
        /// with no match the text stays as typed. Example: "a1" with the entry "A1\t    Alpha"
        /// becomes "Alpha".
        /// </summary>
        private void SetCurrentText()
        {
            if (!this.Enabled || this.ReadOnly || string.IsNullOrEmpty(Text))
            {
                return;
            }
            int index = this.Text.LastIndexOf(strLink, StringComparison.OrdinalIgnoreCase);

            if (-1 == index)
            {
                string strReturn;
                strReturn = GetInputString(this.Text);
                if (!string.IsNullOrEmpty(strReturn))
                {
                    this.Text = strReturn;
                    return;
                }
            }
            else
            {
                int linkLen = strLink.Length;
                this.Text = this.Text.Substring(index + linkLen);
            }
        }

        /// <summary>
        /// Walks the entries in sorted order and stops at the first key whose upper-cased form
        /// starts with the upper-cased input. It returns the text after the key's last strLink, or
        /// the whole key for a plain display entry, and null when nothing matches.
        /// </summary>
        private string GetInputString(string matchStr)
        {
            string returnString = null;
            string currentSource = string.Empty;
            string formatSrcStr = matchStr.ToUpper(CultureInfo.CurrentCulture);
            foreach (KeyValuePair<string, string> kvp in autoCompleteSourceDict)
            {
                currentSource = kvp.Key.ToUpper(CultureInfo.CurrentCulture);
                if (currentSource.IndexOf(formatSrcStr, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    int index = currentSource.LastIndexOf(strLink, StringComparison.OrdinalIgnoreCase);
                    if (index >= 0)
                    {
                        returnString = kvp.Key.Substring(index + strLink.Length);
                    }
                    else
                    {
                        returnString = kvp.Key;
                    }
                    break;
                }
            }

            return returnString;
        }

        /// <summary>
        /// Applies only to DigitalOnly with IsTruncate set; empty text, text that does not parse
        /// and a negative DecimalDigits are all returned unchanged.
        /// </summary>
        private string TruncateText(string text)
        {
            if (string.IsNullOrEmpty(text) || this.advancedProperty == null
                || this.advancedProperty.IsTruncate == false
                || InputControl.DigitalOnly != this.advancedProperty.InputType)
            {
                return text;
            }

            double max = this.advancedProperty.Maxvalue;
            double min = this.advancedProperty.Minvalue;
            double v = 0.0;

            // Parsed after removing white space at both ends, using the current culture.
            if (!double.TryParse(text.Trim(), out v))
            {
                return text;
            }

            int digits = this.advancedProperty.DecimalDigits;

            //内部错误， DecimalDigits must not be less than zero
            if (0 > digits)
            {
                return text;
            }

            string format = string.Format(System.Globalization.CultureInfo.InvariantCulture, "F{0}", digits);

            // A value below Minvalue is raised to it; for example, with Minvalue 5, "3" becomes
            // "5".
            if (v < min)
            {
                v = min;
            }
            else if (v > max)
            {
                // A value above Maxvalue is shifted down by powers of ten instead of being
                // clamped. For example, with max 100 and digits 1, 4567 becomes 456.7, then 45.67,
                // and is returned as "45.7". A shifted value below Minvalue is raised to it.
                while (v > max)
                {
                    v = v / 10;
                }
                if (v < min)
                {
                    v = min;
                }
            }

            // With 0 digits, F0 rounds to a whole number: "12.6" becomes "13". With more digits,
            // trailing zeros and then the separator are stripped: with 2 digits, 3.10 becomes
            // "3.1" and 5.00 becomes "5".
            if (0 == digits)
            {
                return v.ToString(format, CultureInfo.CurrentCulture);
            }
            else
            {
                return v.ToString(format, CultureInfo.CurrentCulture).TrimEnd(new char[] { '0' }).TrimEnd(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
            }
        }
     }
}
