/*
 * A fixed 250×32 search box that shows gray placeholder (watermark) text while empty. Pressing
 * Enter or clicking the search button raises SearchRequest with the trimmed input and then clears
 * the box. InitSearchSet can optionally add a drop-down of search settings; closing it with a
 * selection switches the watermark and raises SearchSetChanged. waterMarkState records whether the
 * text box holds the watermark rather than user input. viewInilizing silences the text-changed
 * handler while the code rewrites the text itself. RefreshBackGround recomputes the background
 * image and text-box color from the enabled, focus, press and mouse-over flags whenever one may
 * have changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 水印搜索框控件
    /// </summary>
    public class WaterMarkControl : MRUserControl 
    {

        private bool waterMarkState = true; //表示当前是否处于文本框无内容的水印显示状态
        private string waterMarkText = string.Empty; //表示在不可用状态以及无内容状态下的显示

        #region Image
        /// <summary>
        /// One background image per visual state, chosen by RefreshBackGround. The constructor sets
        /// none, so the background stays null until they are assigned.
        /// </summary>
        private Image availableImg;
        private Image floatImg;
        private Image focusImg;
        private Image pressImg;
        private Image invalidImg;
        #endregion //Image

        #region BackState
        private bool press = false;
        private bool mouseOn = false;
        private bool viewInilizing = false; //在指示界面正在初始化属性的时候不加入处理
        #endregion //BackState

        #region ComponentDesigner
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 搜索按钮
        /// </summary>
        private CommandMenuItem cmdSearch;
        /// <summary>
        /// 搜索框
        /// </summary>
        private MRTextBox txtSearch;
        /// <summary>
        /// 下拉按钮
        /// </summary>
        private CommandMenuItem cmdSetDown;
        /// <summary>
        /// 搜索设置下拉框
        /// </summary>
        private SeachSetStripDropDown<UserSearchSetEntry> dropdown;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdSearch = new Quavito.Hematology.PublicControls.CommandMenuItem();
            this.txtSearch = new MRTextBox();
            this.cmdSetDown = new Quavito.Hematology.PublicControls.CommandMenuItem();
            this.SuspendLayout();
            // 
            // cmdSearch
            // 
            this.cmdSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cmdSearch.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.AvaiableImg = global::Quavito.Hematology.PublicControls.Properties.Resources.SearchIcon_Available;
            this.cmdSearch.BackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdSearch.CheckedBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.CheckedForeColor = System.Drawing.Color.White;
            this.cmdSearch.FloatBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.FloatImg = global::Quavito.Hematology.PublicControls.Properties.Resources.SearchIcon_Float;
            this.cmdSearch.FocusBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.FocusImg = global::Quavito.Hematology.PublicControls.Properties.Resources.SearchIcon_Focus;
            this.cmdSearch.ForeColor = System.Drawing.Color.White;
            this.cmdSearch.Identifier = null;
            this.cmdSearch.Image = null;
            this.cmdSearch.InvalidBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.InvalidImg = global::Quavito.Hematology.PublicControls.Properties.Resources.SearchIcon_Invalid;
            this.cmdSearch.Location = new System.Drawing.Point(212, 0);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.PageRepeatPrint = false;
            this.cmdSearch.PressBackColor = System.Drawing.Color.Transparent;
            this.cmdSearch.PressImg = global::Quavito.Hematology.PublicControls.Properties.Resources.SearchIcon_Press;
            this.cmdSearch.PrintId = null;
            this.cmdSearch.Size = new System.Drawing.Size(38, 32);
            this.cmdSearch.TabIndex = 0;
            this.cmdSearch.UnCheckedForeColor = System.Drawing.Color.White;
            this.cmdSearch.UseMnemonic = false;
            this.cmdSearch.Click += new System.EventHandler(this.OnSearchClick);

            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearch.Identifier = null;
            this.txtSearch.Location = new System.Drawing.Point(13, 5);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.PageRepeatPrint = false;
            this.txtSearch.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSearch.PrintId = null;
            this.txtSearch.Size = new System.Drawing.Size(193, 14);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.LocationChanged += new System.EventHandler(this.OnTextLocationChanged);
            this.txtSearch.SizeChanged += new System.EventHandler(this.OnTextSizeChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
            this.txtSearch.GotFocus += new System.EventHandler(this.OnTxtFocusChanged);
            this.txtSearch.LostFocus += new System.EventHandler(this.OnTxtFocusChanged);
            this.txtSearch.MouseEnter += new System.EventHandler(this.OnTextMouseEnter);
            this.txtSearch.MouseLeave += new System.EventHandler(this.OnTextMouseLeave);
            this.txtSearch.GotFocus += new System.EventHandler(this.OnTxtSearchGotFocus);
            this.txtSearch.LostFocus += new System.EventHandler(this.OnTxtSearchLostFocus);
            this.txtSearch.TextChanged += new System.EventHandler(this.OnTxtSearchTextChanged);
            this.txtSearch.Click += new System.EventHandler(this.OnTxtClick);
            
            // 
            // cmdSetDown
            // 
            this.cmdSetDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSetDown.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.AvaiableImg = global::Quavito.Hematology.PublicControls.Properties.Resources.searchsetarrow;
            this.cmdSetDown.BackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdSetDown.CheckedBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.CheckedForeColor = System.Drawing.Color.White;
            this.cmdSetDown.FloatBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.FloatImg = global::Quavito.Hematology.PublicControls.Properties.Resources.searchsetarrow;
            this.cmdSetDown.FocusBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.FocusImg = global::Quavito.Hematology.PublicControls.Properties.Resources.searchsetarrow;
            this.cmdSetDown.ForeColor = System.Drawing.Color.White;
            this.cmdSetDown.Identifier = null;
            this.cmdSetDown.Image = null;
            this.cmdSetDown.InvalidBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.InvalidImg = global::Quavito.Hematology.PublicControls.Properties.Resources.searchsetarrow;
            this.cmdSetDown.Location = new System.Drawing.Point(0, 0);
            this.cmdSetDown.Name = "cmdSetDown";
            this.cmdSetDown.PageRepeatPrint = false;
            this.cmdSetDown.PressBackColor = System.Drawing.Color.Transparent;
            this.cmdSetDown.PressImg = global::Quavito.Hematology.PublicControls.Properties.Resources.searchsetarrow;
            this.cmdSetDown.PrintId = null;
            this.cmdSetDown.Size = new System.Drawing.Size(38, 32);
            this.cmdSetDown.TabIndex = 2;
            this.cmdSetDown.UnCheckedForeColor = System.Drawing.Color.White;
            this.cmdSetDown.UseMnemonic = false;
            this.cmdSetDown.Visible = false;
            this.cmdSetDown.Click += new System.EventHandler(this.cmdSetDown_Click);

            // 
            // SearchControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmdSetDown);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.cmdSearch);
            this.MaximumSize = new System.Drawing.Size(250, 32);
            this.MinimumSize = new System.Drawing.Size(250, 32);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(250, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }




        #endregion ComponentDesigner


        /// <summary>
        /// The control starts in watermark state, but waterMarkText is empty, so nothing is shown
        /// until WaterMarkText is set.
        /// </summary>
        public WaterMarkControl()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            //控件
            this.SetStyle(ControlStyles.Selectable, false);
            // Gray marks the text as watermark; QuitWaterMarkState switches it to black for user
            // input.
            this.txtSearch.ForeColor = Color.Gray;
            // Centres the text box vertically using the sizes the designer code just applied.
            UpdateTextLocation();
        }


        #region Event
        /// <summary>
        /// 搜索事件
        /// </summary>
        public event EventHandler<SearchEventArgs> SearchRequest;

        /// <summary>
        /// 搜索设置变化事件
        /// </summary>
        public event EventHandler<SearchSetChangedEventArgs> SearchSetChanged;

        /// <summary>
        /// 搜索框点击事件
        /// </summary>
        public event EventHandler<SearchSetChangedEventArgs> SearchInputBoxClick;

        #endregion //Event

        /// <summary>
        /// 搜索框背景图像，该控件给“可用、未选取”的搜索控件
        /// </summary>
        public Image AvaiableImg
        {
            get { return availableImg; }
            set
            {
                // Each image setter repaints at once, so swapping an image takes effect without
                // waiting for a state change.
                availableImg = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 搜索框背景图像，该控件给“可用，有鼠标经过（Mouse on）”的搜索控件
        /// </summary>
        public Image FloatImg
        {
            get { return floatImg; }
            set
            {
                floatImg = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 搜索框背景图像，该控件给“可用，有焦点时”的搜索控件
        /// </summary>
        public Image FocusImg
        {
            get { return focusImg; }
            set
            {
                focusImg = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 搜索框背景图像，该控件给 “可用，按下鼠标并且鼠标在这个区域时”的搜索控件
        /// </summary>
        public Image PressImg
        {
            get { return pressImg; }
            set
            {
                pressImg = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 搜索框背景图像，该控件给“不可用状态下”的搜索控件
        /// </summary>
        public Image InvalidImg
        {
            get { return invalidImg; }
            set
            {
                invalidImg = value;
                RefreshBackGround();
            }
        }


        /// <summary>
        /// 获取并设定搜索中的关键字
        /// 当文本框允许时获取，无关键字或无字段时获取为string.empty。此属性同WaterMarkText相互影响，获取生效。
        /// </summary>
        public string RawSearchText
        {
            get
            {
                //判定是否有字段
                if (this.WaterMarkText == txtSearch.Text && waterMarkState)
                {
                    return string.Empty;
                }
                else
                {
                    return txtSearch.Text;
                }
            }
            set
            {
                //判定是否有字段
                if (string.IsNullOrEmpty(value))
                {
                    this.AccessWaterMarkState();
                }
                else
                {
                    QuitWaterMarkState();
                    this.txtSearch.Text = value;
                }
            }
        }

        /// <summary>
        /// 获取和设定关键字为空时的水印显示内容，该属性影响RawSearchText的读取。
        /// </summary>
        public string WaterMarkText
        {
            get { return waterMarkText; }
            set 
            {
                // viewInilizing keeps OnTxtSearchTextChanged from treating this programmatic
                // change as user input.
                viewInilizing = true;
                waterMarkText = value;
                // The shown text changes only in watermark state. Text the user typed stays, and
                // the new watermark appears the next time the box loses focus while empty.
                if (waterMarkState)
                {
                    txtSearch.Text = value;
                }
                viewInilizing = false;
            }
        }

        /// <summary>
        /// 获得搜索框的边框
        /// </summary>
        public Rectangle SearchInputBox
        {
            get 
            {
                if (txtSearch == null)
                {
                    // Returns an empty rectangle instead of throwing if read before
                    // InitializeComponent has created the text box.
                    return Rectangle.Empty;
                }
                return txtSearch.Bounds;
            }
        }


        /// <summary>
        /// 初始化搜索框中的搜索设置，有可编辑文本部分和下来管理下拉菜单
        /// </summary>
        /// <param name="searchSetItems"></param>
        public void InitSearchSet(List<UserSearchSetEntry> searchSetItems)
        {
            // Can run only once; a second call throws InvalidOperationException.
            if (this.dropdown != null)
            {
                throw new InvalidOperationException("SearchSet already init.");
            }

            this.cmdSetDown.Visible = true;
            // Moves the text box right of the 38-wide cmdSetDown button at x 0 and narrows it by
            // 25, so the designer width of 193 becomes 168.
            this.txtSearch.Left = 38;
            this.txtSearch.Width = txtSearch.Width - 25;

            // The list is kept in Tag so the click and close handlers can look up entries by
            // WaterText.
            this.cmdSetDown.Tag = searchSetItems;
            this.dropdown = new SeachSetStripDropDown<UserSearchSetEntry>(searchSetItems);
            // The chosen setting is applied only when the drop-down closes.
            dropdown.Closed += new ToolStripDropDownClosedEventHandler(OnDropDownClosed);
        }



        #region Mouse
        /// <summary>
        /// 鼠标进入控件时的效果
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.UpdateMouseOnState();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 鼠标离开控件时的效果
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            UpdateMouseOnState();
            base.OnMouseLeave(e);
        }

        private void OnTextMouseEnter(object sender, EventArgs e)
        {
            UpdateMouseOnState();
        }

        private void OnTextMouseLeave(object sender, EventArgs e)
        {
            UpdateMouseOnState();
        }

        private void UpdateMouseOnState()
        {
            // Enter and leave events from this control and from the text box both arrive here.
            // Testing the cursor's screen position against the whole control keeps mouseOn true
            // while the pointer moves from the control onto its child text box.
            mouseOn = this.RectangleToScreen(new Rectangle(0, 0, this.Width, this.Height)).Contains(Control.MousePosition);
            RefreshBackGround();
        }

        #endregion //Mouse

        #region TextBoxEvent

        private void OnSearchClick(object sender, EventArgs e)
        {
            this.RaiseSearchRequest();
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RaiseSearchRequest();
            }
        }

        private void RaiseSearchRequest()
        {
            //是处于非搜索状态的输入状态，才出触发搜索事件
            string srcStr = this.waterMarkState ? string.Empty : txtSearch.Text.Trim();

            // SearchRequest is raised even when the search string is empty.
            if (SearchRequest != null)
            {
                SearchRequest(this, new SearchEventArgs(srcStr));
            }

            //搜索后清空文本框
            this.txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// 文本框/水印输入框的焦点状态发生变化时的响应
        /// </summary>
        private void OnTxtFocusChanged(object sender, EventArgs e)
        {
            RefreshBackGround();
        }

        private void OnTxtSearchTextChanged(object sender, EventArgs e)
        {
            // Skips text changes made by AccessWaterMarkState, QuitWaterMarkState and the
            // WaterMarkText setter.
            if (viewInilizing)
            {
                return;
            }

            // Only edits made while the box has focus count as user input; changes made while
            // unfocused leave waterMarkState as it is.
            if (this.txtSearch.Focused)
            {
                this.waterMarkState = false;
            }
        }

        private void OnTxtSearchLostFocus(object sender, EventArgs e)
        {
            //失去焦点时，有字符则直接显示，则不用切换状态；没有字段则回到水印状态
            if (string.IsNullOrEmpty(txtSearch.Text))
            {
                AccessWaterMarkState();
            }
        }

        private void AccessWaterMarkState()
        {
            // Flag set, gray color, watermark text, then waterMarkState true, so the text change
            // raised here is ignored.
            viewInilizing = true;
            this.txtSearch.ForeColor = Color.Gray;
            this.txtSearch.Text = this.waterMarkText;
            this.waterMarkState = true;
            viewInilizing = false;
        }

        private void OnTxtClick(object sender, EventArgs e)
        {
            // Copying the delegate to a local keeps it from changing between the null check and
            // the call.
            EventHandler<SearchSetChangedEventArgs> handler = SearchInputBoxClick;
            if (handler == null)
            {
                return;
            }

            // The drop-down's current selection wins. Without one, the entry whose WaterText
            // equals the current watermark is used.
            if (dropdown != null && dropdown.CurSearchSet != null)
            {
                handler(this, new SearchSetChangedEventArgs(dropdown.CurSearchSet.SearchType));
                return;
            }

            List<UserSearchSetEntry> searchSetItems = this.cmdSetDown.Tag as List<UserSearchSetEntry>;
            if(searchSetItems == null)
            {
                return;
            }

            // Takes the first matching entry in list order; with no match, no event is raised.
            UserSearchSetEntry curItem = searchSetItems.Find(p => p.WaterText == this.waterMarkText);
            if (curItem == null)
            {
                return;
            }
            handler(this, new SearchSetChangedEventArgs(curItem.SearchType));
        }

        private void OnTxtSearchGotFocus(object sender, EventArgs e)
        {
            // Focusing the box clears the watermark, so the user types into an empty box with
            // black text.
            if (this.waterMarkState)
            {
                QuitWaterMarkState();
            }
        }

        private void QuitWaterMarkState()
        {
            viewInilizing = true;
            txtSearch.ForeColor = Color.Black;
            txtSearch.Text = string.Empty;
            waterMarkState = false;
            viewInilizing = false;
        }

        protected void RefreshBackGround()
        {
            if (Enabled)
            {
                // Float applies when the mouse is over the control and not pressing, focused or
                // not, or when focused and pressed with the mouse away. For example, a focused box
                // under the mouse shows the float image, not the focus image.
                if ((!txtSearch.Focused && !press && mouseOn) || (txtSearch.Focused && !press && mouseOn) || (txtSearch.Focused && press && !mouseOn))
                {
                    //浮动状态下的背景和焦点加上浮动公用的背景
                    BackgroundImage = floatImg;
                    txtSearch.BackColor = ClassicColorTable.Instance.SearchFloat; 
                }
                else
                    if (txtSearch.Focused && !press && !mouseOn)
                    {
                        // The focus image applies only when focused, not pressed, with the mouse
                        // elsewhere.
                        BackgroundImage = focusImg;
                        txtSearch.BackColor = ClassicColorTable.Instance.SearchFocus;
                    }
                    else
                        if (press && mouseOn)
                        {
                            // The press image applies when pressed with the mouse over the
                            // control; any other combination falls to the available image.
                            BackgroundImage = pressImg;
                            txtSearch.BackColor = ClassicColorTable.Instance.SearchPress;
                        }
                        else
                        {
                            BackgroundImage = availableImg;
                            txtSearch.BackColor = ClassicColorTable.Instance.SearchAvaiable;
                        }
            }
            else
            {
                //定义非可用状态下搜索的背景
                this.BackgroundImage = invalidImg;
                txtSearch.BackColor = ClassicColorTable.Instance.SearchInvalid;
            }
        }

        /// <summary>
        /// 更新主文本框的位置，保持垂直居中显示
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateTextLocation();
        }

        private void OnTextSizeChanged(object sender, EventArgs e)
        {
            UpdateTextLocation();
        }

        private void OnTextLocationChanged(object sender, EventArgs e)
        {
            UpdateTextLocation();
        }

        private void UpdateTextLocation()
        {
            if (txtSearch != null)
            {
                // Integer division rounds down: height 32 with a 14-high box gives 9, and with a
                // 15-high box gives 8.
                int newTop = (this.Height - txtSearch.Height) /2;
                // Setting Top raises LocationChanged, which calls back here; the equality check
                // ends that loop on the second call.
                if (newTop != txtSearch.Top)
                {
                    txtSearch.Top = newTop;
                }
            }
        }

        #endregion //TextBoxEvent

        private void cmdSetDown_Click(object sender, EventArgs e)
        {
            if (this.dropdown == null)
            {
                return;
            }
            List<UserSearchSetEntry> searchSetItems = this.cmdSetDown.Tag as List<UserSearchSetEntry>;
            // Opens directly below the control, passing the entry whose WaterText matches the
            // current watermark, or null if none matches.
            this.dropdown.Show(this, 0, this.Height, searchSetItems.Find(p => p.WaterText.Equals(waterMarkText)), null);
        }

        private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (this.dropdown == null || this.dropdown.CurSearchSet == null)
            {
                return;
            }
            // Writes the field directly rather than through WaterMarkText, so the shown text is
            // updated only by the check below.
            this.waterMarkText = this.dropdown.CurSearchSet.WaterText;

            List<UserSearchSetEntry> searchSetItems = this.cmdSetDown.Tag as List<UserSearchSetEntry>;
            // If the box shows the watermark text of any entry, the old watermark is replaced by
            // the new one. Text that matches no entry's watermark is left as it is.
            if (searchSetItems.Exists(p => p.WaterText.Equals(txtSearch.Text)))
            {
                this.txtSearch.Text = this.waterMarkText;
                this.waterMarkState = true;
            }

            // Raised on every close that has a selection, even if the selection is the same as
            // before.
            EventHandler<SearchSetChangedEventArgs> handler = SearchSetChanged;
            if (handler != null)
            {
                handler(this, new SearchSetChangedEventArgs(dropdown.CurSearchSet.SearchType));
            }
        }
    }
}
