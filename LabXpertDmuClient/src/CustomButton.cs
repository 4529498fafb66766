/*
 * Draws a flat, owner-painted button that works either as a toggle or as a drop-down selector. In
 * toggle mode a click flips isSelected and repaints. In drop-down mode a click reads a
 * List<CustomButtonDropDownItem> from Tag, fills the nested CustomButtonDropDown popup and shows
 * it under the button. When the popup closes, OnDropDownClosed copies the chosen item into Text,
 * isSelected and dropDrowData and raises DropDownItemSelected. OnPaint derives the colours from
 * isSelected, enableSelected and isMouseEnter.
 */
namespace LabXpertDmuClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 自定义按钮
    /// </summary>
    public class CustomButton : UserControl
    {
        /// <summary>
        /// 下箭头图片
        /// </summary>
        private static readonly Image ArrowImage = LabXpertDmuClient.Properties.Resources.ArrowDown_invalid;
        
        /// <summary>
        /// 鼠标进入背景色
        /// </summary>
        private static readonly Color MouseEnterBakColor = Color.FromArgb(220, 223, 225);

        /// <summary>
        /// 被选中且鼠标进入背景色
        /// </summary>
        private static readonly Color MouseEnterSelectBakColor = Color.FromArgb(201, 215, 229);
        
        /// <summary>
        /// 默认背景色
        /// </summary>
        private static readonly Color DefBakColor = Color.FromArgb(245, 248, 251);

        /// <summary>
        /// 选中的边框颜色
        /// </summary>
        private static readonly Color SelectedBtnBorderColor = Color.FromArgb(115, 199, 112);

        /// <summary>
        /// 选中的边框宽度
        /// </summary>
        private static readonly int SelectedBorderWidth = 2;

        /// <summary>
        /// 是否被选中 
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// 选中时的背景色
        /// </summary>
        private Color SelectedBtnBackColor = Color.FromArgb(224, 240, 255);
        
        /// <summary>
        /// 是否启用被选中状态
        /// </summary>
        private bool enableSelected = true;

        /// <summary>
        /// 鼠标是否在控件上
        /// </summary>
        private bool isMouseEnter;

        /// <summary>
        /// 是否为下拉类型
        /// </summary>
        private bool isDropDownStayle;

        /// <summary>
        /// 下拉的弹出窗体
        /// </summary>
        private CustomButtonDropDown dropDown = new CustomButtonDropDown();

        /// <summary>
        /// 当前选中项的数据绑定
        /// </summary>
        private object dropDrowData;

        /// <summary>
        /// 初始化 CustomButton 类的新实例
        /// </summary>
        public CustomButton()
        {
            // With user painting and double buffering, OnPaint draws everything. ResizeRedraw
            // repaints on every resize, because the text rectangle and the arrow position depend
            // on Width and Height.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 下拉的菜单项被点击的事件
        /// </summary>
        public event EventHandler DropDownItemSelected;

        /// <summary>
        /// 获取或设置是否启用被选中状态
        /// </summary>
        public bool EnableSelected
        {
            get
            {
                return this.enableSelected;
            }

            set
            {
                this.enableSelected = value;
                // A repaint is needed because GetBackColor uses the selected colours only while
                // enableSelected is true; the green border follows isSelected either way.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置是否被选中状态
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                // In drop-down mode this setter does nothing, because selection there is derived
                // from the chosen item's text in DropDownData and OnDropDownClosed.
                if (!this.isDropDownStayle)
                {
                    this.isSelected = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置是否为下拉类型
        /// </summary>
        public bool IsDropDownStayle
        {
            get
            {
                return this.isDropDownStayle;
            }

            set
            {
                // No repaint is requested here; OnClick, OnPaint and ShowTips read this flag each
                // time, so a change takes effect from the next click or paint.
                this.isDropDownStayle = value;
            }
        }

        /// <summary>
        /// 获取或设置下拉类型时默认的按钮名称
        /// </summary>
        public string DropDownDefText
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置下拉类型下菜单选项的数据绑定
        /// </summary>
        public CustomButtonDropDownItem DropDownData
        {
            get
            {
                // The cast cannot fail, because the field is assigned only in this property's
                // setter and in OnDropDownClosed, both times from a CustomButtonDropDownItem or
                // null.
                return (CustomButtonDropDownItem)this.dropDrowData;
            }

            set
            {
                // A null value leaves the previous item and Text in place instead of clearing
                // them. The comparison is by reference, because the field is typed object.
                if (value != null && this.dropDrowData != value)
                {
                    this.dropDrowData = value;
                    this.Text = value.Text;
                }

                // Selection is recomputed from Text on every set, even a null one. For example,
                // setting null while Text is "ABC" keeps the button selected. The field is written
                // directly because the IsSelected setter is ignored in drop-down mode.
                this.isSelected = !string.IsNullOrEmpty(this.Text);
                this.Invalidate();
            }
        }

        /// <summary>
        /// 重画按钮
        /// </summary>
        /// <param name="pevent">图形对象</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // The graphics state is saved in a container so that the smoothing and text hints set
            // below do not carry over to later drawing on this Graphics; EndContainer restores it
            // at the end.
            GraphicsContainer state = pevent.Graphics.BeginContainer();
            pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            using (var brush = new SolidBrush(this.GetBackColor()))
            {
                pevent.Graphics.FillRectangle(brush, this.DisplayRectangle);
            }

            // An unselected button still draws with a transparent pen. Pulling the outline in by
            // one pixel keeps the 2-pixel border from running past the right and bottom edges of
            // the client area.
            using (var pen = new Pen(this.isSelected ? SelectedBtnBorderColor : Color.Transparent, SelectedBorderWidth))
            {
                Rectangle rect = this.ClientRectangle;
                rect.Inflate(-1, -1);
                pevent.Graphics.DrawRectangle(pen, rect);
            }

            if (this.isDropDownStayle)
            {
                // The arrow is right-aligned and centred vertically. For example, a 100x30 button
                // with a 16x16 arrow draws it at (84, 7).
                pevent.Graphics.DrawImage(ArrowImage, new Rectangle(this.Width - ArrowImage.Width, (this.Height - ArrowImage.Height) / 2, ArrowImage.Width, ArrowImage.Height));
            }

            {
                string text = this.Text;
                // When no item has been chosen, the placeholder DropDownDefText is drawn instead
                // of an empty label.
                if (this.isDropDownStayle && string.IsNullOrEmpty(this.Text))
                {
                    text = this.DropDownDefText;
                }

                using (var brush = new SolidBrush(Color.Black))
                {
                    using (var format = new StringFormat())
                    {
                        format.Trimming = StringTrimming.EllipsisWord;
                        ContentAlignmentHelper.SetStringFormatAlign(format, ContentAlignment.MiddleCenter);
                        // In drop-down mode the text area ends where the arrow begins, so centred
                        // text does not overlap the arrow. ShowTips measures against the same
                        // rectangle.
                        Rectangle rect = this.IsDropDownStayle ? new Rectangle(0, 0, this.Width - ArrowImage.Width, this.Height) : new Rectangle(0, 0, this.Width, this.Height);
                        pevent.Graphics.DrawString(text, this.Font, brush, rect, format);
                    }
                }

                pevent.Graphics.EndContainer(state);
            }
        }

        /// <summary>
        /// 重写鼠标进入事件代码
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseEnter = true;
            this.Invalidate();
            // A tooltip appears on hover only when the text does not fit in the button (see
            // ShowTips).
            this.ShowTips();
        }

        /// <summary>
        /// 重写鼠标离开事件代码
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseEnter = false;
            this.Invalidate();
        }

        /// <summary>
        /// 重写单击事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnClick(EventArgs e)
        {
            if (this.isDropDownStayle)
            {
                // In drop-down mode Tag must hold a List<CustomButtonDropDownItem> or null, and
                // any other type throws here. An empty or missing list makes the click do nothing.
                // In this mode base.OnClick is never reached, so the Click event is not raised and
                // listeners should use DropDownItemSelected.
                var items = (List<CustomButtonDropDownItem>)this.Tag;
                if (items == null || items.Count <= 0)
                {
                    return;
                }

                this.dropDown.Font = ThemeManager.Instance.ContentFont;
                // The popup is rebuilt on every open, so changes to the Tag list appear the next
                // time it opens. The current DropDownData pre-checks its matching entry.
                this.dropDown.SetData(items, this.DropDownData, this.GetDropDownMaxWith(items));
                this.dropDown.Show(this, 0, this.Height);
                return;
            }

            // Toggle mode writes the field directly, so the button flips even when EnableSelected
            // is false; that flag only affects the background colour.
            this.isSelected = !this.isSelected;
            this.Invalidate();

            base.OnClick(e);
        }

        /// <summary>
        /// 重写创建句柄事件代码
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // This subscription is paired with its removal in OnHandleDestroyed.
            this.dropDown.Closed += this.OnDropDownClosed;
        }

        /// <summary>
        /// 重写句柄释放事件代码
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            this.dropDown.Closed -= this.OnDropDownClosed;
            // The popup belongs to this button and is disposed here, together with the handle.
            this.dropDown.Dispose();
        }

        /// <summary>
        /// 获取背景色
        /// </summary>
        /// <returns>背景色</returns>
        private Color GetBackColor()
        {
            // The background takes one of four colours. A selected button uses
            // SelectedBtnBackColor, or MouseEnterSelectBakColor under the mouse, but only while
            // enableSelected is true. Any other button uses DefBakColor, or MouseEnterBakColor
            // under the mouse.
            if (this.enableSelected && this.IsSelected)
            {
                if (!this.isMouseEnter)
                {
                    return this.SelectedBtnBackColor;
                }
                else
                {
                    return MouseEnterSelectBakColor;
                }
            }
            else if (!this.isMouseEnter)
            {
                return DefBakColor;
            }

            return MouseEnterBakColor;
        }

        /// <summary>
        /// 当前菜单关闭时触发的事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // This runs on every close, including an AutoClose when the user clicks away. In that
            // case CurDropDownSelectedItem still holds the item passed in when the popup opened,
            // so the previous choice is kept; if there was none, the button is cleared.
            CustomButtonDropDownItem data = this.dropDown.CurDropDownSelectedItem;
            this.Text = data != null ? data.Text : string.Empty;
            // An item with empty text counts as no selection, which matches how the DropDownData
            // setter derives isSelected from Text.
            this.isSelected = data != null && !string.IsNullOrEmpty(data.Text);
            this.dropDrowData = data;
            this.Invalidate();

            // The event is raised after every close, whether or not the choice changed, and only
            // after Text and the selection have been updated.
            DelegateHelper.RaiseEvent(this.DropDownItemSelected, sender);
        }

        /// <summary>
        /// 获取下拉菜单的最大宽度
        /// </summary>
        /// <param name="items">选项</param>
        /// <returns>宽度</returns>
        private int GetDropDownMaxWith(List<CustomButtonDropDownItem> items)
        {
            // The width starts at the button's own width, so the menu is never narrower than the
            // button. For example, a 100-pixel button whose widest item measures 140.6 gives 140,
            // since the fraction is truncated. Null items and items with empty text are skipped.
            int w = this.Width;
            using (var g = this.CreateGraphics())
            {
                foreach (CustomButtonDropDownItem item in items)
                {
                    if (item == null || string.IsNullOrEmpty(item.Text))
                    {
                        continue;
                    }

                    SizeF size = g.MeasureString(item.Text, this.Font);
                    if (size.Width > w)
                    {
                        w = (int)size.Width;
                    }
                }
            }

            return w;
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        private void ShowTips()
        {
            string text = this.Text;
            if (this.isDropDownStayle && string.IsNullOrEmpty(this.Text))
            {
                text = this.DropDownDefText;
            }

            bool needShow = false;
            using (System.Drawing.Graphics g = this.CreateGraphics())
            {
                Rectangle rect = this.IsDropDownStayle ? new Rectangle(0, 0, this.Width - ArrowImage.Width, this.Height) : new Rectangle(0, 0, this.Width, this.Height);
                // The text is measured wrapped to the available width, and a tooltip is needed
                // only if the wrapped height exceeds the button height. For example, two 15-pixel
                // lines (30) in a 25-pixel-high button trigger it.
                needShow = (int)g.MeasureString(text, this.Font, rect.Width).Height > this.Height;
            }

            if (needShow)
            {
                MRMsgTipsHelp.Instance.ShowTips(this, this.Width, this.Height, text);
            }
        }

        /// <summary>
        /// 下拉项列表
        /// </summary>
        private class CustomButtonDropDown : MRToolStripDropDown
        {
            /// <summary>
            /// 初始化 CustomButtonDropDown 类的新实例
            /// </summary>
            public CustomButtonDropDown()
            {
                // With AutoClose, a click outside the popup closes it, which still fires Closed
                // and so reaches OnDropDownClosed.
                this.AutoClose = true;
            }

            /// <summary>
            /// Gets or sets 当前被选中的对象
            /// </summary>
            public CustomButtonDropDownItem CurDropDownSelectedItem { get; set; }

            /// <summary>
            /// 设置下拉列表项数据
            /// </summary>
            /// <param name="items">选项数据</param>
            /// <param name="curItem">当前被选中的项</param>
            /// <param name="width">宽度</param>
            public void SetData(List<CustomButtonDropDownItem> items, CustomButtonDropDownItem curItem, int width)
            {
                // The old entries are removed first. Each item becomes a LabXpertMenuItem wrapped
                // in a ToolStripControlHost, with the item kept in Tag so that a click can map
                // back to it.
                this.Items.Clear();
                if (items == null || items.Count <= 0)
                {
                    return;
                }

                foreach(CustomButtonDropDownItem item in items)
                {
                    var menuItem = new LabXpertMenuItem();
                    menuItem.Text = item.Text;
                    menuItem.Tag = item;
                    menuItem.TextAlign = ContentAlignment.MiddleLeft;
                    // Every row has the same fixed size: the width computed by the button and a
                    // height of 30.
                    menuItem.MinimumSize = menuItem.Size = new Size(width, 30);

                    menuItem.BackColor = Color.White;
                    menuItem.CheckedBackColor = Color.FromArgb(51, 153, 255);
                    menuItem.ForeColor = Color.White;
                    menuItem.UnCheckedForeColor = Color.Black;
                    menuItem.HasCount = false;
                    menuItem.Click += this.OnMenuItemClick;

                    var host = new ToolStripControlHost(menuItem);
                    host.Padding = host.Margin = Padding.Empty;
                    this.Items.Add(host);
                }

                // This must run after all hosts are added, because it searches them.
                this.SetCurItem(curItem);
            }

            /// <summary>
            /// 设置当前被选中的项
            /// </summary>
            /// <param name="item">选项</param>
            private void SetCurItem(CustomButtonDropDownItem item)
            {
                // The selection is assigned even when item is null. Entries are matched by Text,
                // so every entry with the same text is checked, and the last match receives focus.
                this.CurDropDownSelectedItem = item;
                if (item != null)
                {
                    foreach (ToolStripControlHost host in this.Items)
                    {
                        var menuItem = host.Control as LabXpertMenuItem;
                        if (menuItem.Text == item.Text)
                        {
                            menuItem.Checked = true;
                            menuItem.Focus();
                        }
                    }
                }
            }

            /// <summary>
            /// 菜单项被单击的事件
            /// </summary>
            /// <param name="sender">事件发送者</param>
            /// <param name="e">事件参数</param>
            private void OnMenuItemClick(object sender, EventArgs e)
            {
                var menuItem = sender as LabXpertMenuItem;
                if (menuItem != null)
                {
                    // The clicked entry is stored before Hide, so the button's Closed handler
                    // reads the new choice.
                    this.CurDropDownSelectedItem = (CustomButtonDropDownItem)menuItem.Tag;
                }

                this.Hide();
            }
        }

        /// <summary>
        /// 下拉类型的菜单选项数据
        /// </summary>
        public class CustomButtonDropDownItem
        {
            /// <summary>
            /// 绑定的数据
            /// </summary>
            private object data;

            /// <summary>
            /// 文本
            /// </summary>
            private string text = string.Empty;

            /// <summary>
            /// Initializes a new instance of the CustomButtonDropDownItem class.
            /// </summary>
            /// <param name="data">绑定的数据</param>
            /// <param name="text">文本</param>
            public CustomButtonDropDownItem(object data, string text)
            {
                // Text may be stored as null; the button treats null or empty text as no
                // selection.
                this.data = data;
                this.text = text;
            }

            /// <summary>
            /// Gets 绑定的数据
            /// </summary>
            public object Data
            {
                get { return this.data; }
            }

            /// <summary>
            /// Gets 文本
            /// </summary>
            public string Text
            {
                get { return this.text; }
            }
        }
    }
}
