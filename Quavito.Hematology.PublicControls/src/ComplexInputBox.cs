/*
 * Pairs a left-docked MRLabel caption with a content control of type T, created through its
 * parameterless constructor, and keeps the two side by side. Font changes, size changes, caption
 * resizes and switching AutoSize on all run AdjustSize. AdjustSize clamps the width to at least
 * MinimumSize, sets the height to one pixel more than the content, and stretches the content
 * across the space right of the caption. IsReadOnly and Clear choose their action by the content's
 * runtime type. MRTextBox and MRComboBox use their own ReadOnly, MRDateTimePicker is reset by
 * Value, and any other control falls back to Enabled or Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 复合的输入控件，左侧为标签部分。右侧可以是文本输入部分也可以是组合选择部分。
    /// </summary>
    public class ComplexInputBox<T> : UserControl, IComplexInputControl
        where T : Control
    {
        /// <summary>
        /// Static, so every instance and every T share these widths. With the two 4-pixel gaps they
        /// give a minimum width of 80 + 4 + 20 + 4 = 108.
        /// </summary>
        private static int captionWidth = 80;
        private static int contentWidth = 20;

        private IContainer components;
        private MRLabel caption;
        private T content;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ComplexInputBox()
        {
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);

            // Starts at the computed minimum: 108 wide and as tall as the content. Setting Size
            // raises OnSizeChanged, which already runs AdjustSize here.
            this.Size = MinimumSize;

            // Replaces the 82-pixel designer width, so the caption matches the captionWidth that
            // CalculateMinimumSize assumes.
            this.caption.Width = captionWidth;
            // Turns off mnemonic handling of the caption text.
            this.caption.UseMnemonic = false;
            this.content.Width = contentWidth;

            this.AutoSize = false;

            // Subscribed only after the initial widths are set. From here on, any caption resize
            // re-lays out the content.
            this.caption.SizeChanged += new EventHandler(this.OnCaptionSizeChanged);

            // Zero margins let the box sit flush against neighbours in a layout container.
            this.Margin = new Padding(0, 0, 0, 0);
            this.content.Margin = new Padding(0);
            this.caption.Margin = new Padding(0);
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否自动调整大小。
        /// </summary>
        [DefaultValue(false)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
                // Layout is only adjusted when AutoSize is switched on; switching it off leaves
                // the current size.
                if (this.AutoSize)
                {
                    this.AdjustSize();
                }
            }
        }

        /// <summary>
        /// 获取控件最小尺寸.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                // Recomputed on every read from the current content height, so it follows font or
                // content changes. There is no stored value.
                return this.CalculateMinimumSize();
            }
        }

        #region IComplexInputControl 成员

        /// <summary>
        /// 标签部分的文本。
        /// </summary>
        public string CaptionText
        {
            get
            {
                return this.caption.Text;
            }
            set
            {
                this.caption.Text = value;
            }
        }

        /// <summary>
        /// 标签.
        /// </summary>
        public MRLabel Caption
        {
            get
            {
                return this.caption;
            }
        }

        /// <summary>
        /// 输入或显示值的区域.
        /// </summary>
        public T Content
        {
            get
            {
                return this.content;
            }
        }

        /// <summary>
        /// 本身.
        /// </summary>
        public Control Self
        {
            get
            {
                return this;
            }
        }

        private bool readOnly = false;
        /// <summary>
        /// 获取或设置一个值，该值指示控件是否为只读。
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;

                if (value == true)
                {
                    // Only the container's TabStop is changed here. Text boxes and combo boxes
                    // stay enabled but read-only, while other content types are disabled outright.
                    this.TabStop = false;
                    if (this.Content is MRTextBox)
                    {
                        (this.Content as MRTextBox).ReadOnly = true;
                    }
                    else if (this.Content is MRComboBox)
                    {
                        (this.Content as MRComboBox).ReadOnly = true;
                    }
                    else
                    {
                        this.Content.Enabled = false;
                    }
                }
                else
                {
                    this.TabStop = true;
                    if (this.Content is MRTextBox)
                    {
                        (this.Content as MRTextBox).ReadOnly = false;
                    }
                    else if (this.Content is MRComboBox)
                    {
                        (this.Content as MRComboBox).ReadOnly = false;
                    }
                    else
                    {
                        this.Content.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 清除Content的内容.
        /// </summary>
        public void Clear()
        {
            // A DropDownList combo cannot take arbitrary text, so it is cleared by deselecting.
            // Editable combo boxes fall through to the Text branch.
            if ((this.Content is MRComboBox) &&
                (ComboBoxStyle.DropDownList == (this.Content as MRComboBox).DropDownStyle))
            {
                (this.Content as MRComboBox).SelectedIndex = -1;
            }
            else if (this.Content is MRDateTimePicker)
            {
                (this.Content as MRDateTimePicker).Value = DateTime.MinValue;
            }
            else
            {
                // The fallback for MRTextBox, editable combo boxes and any other T.
                this.Content.Text = string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// OnFontChanged.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see>.</param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Content height may change with the font, so the box height is recomputed.
            this.AdjustSize();
        }

        /// <summary>
        /// OnSizeChanged.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see>.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // AdjustSize sets Size again and so re-enters here. The second pass computes the same
            // width and height.
            this.AdjustSize();
        }

        /// <summary>
        /// 释放资源.
        /// </summary>
        /// <param name="disposing">是否释放托管资源.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 调整控件布局.
        /// </summary>
        private void AdjustSize()
        {
            Size minSize = this.MinimumSize;
            // Keeps the current width when it is at least the minimum, otherwise widens to the
            // minimum. The height ignores the minimum and is always the content height plus one.
            minSize.Width = this.Size.Width <= minSize.Width ? minSize.Width : this.Size.Width;
            minSize.Height = this.content.Height + 1;
            this.Size = minSize;

            // Content width is the total width minus the caption and the gaps. For example, 108 -
            // 4 - 80 - 2 = 22, so content at Left 84 ends at 106.
            this.content.Width = this.Size.Width - 4 - this.caption.Width - 2;//上面已经保证this.Size.Width >= this.MinimumSize.Width
            // Centres the content vertically with integer division. For example, a height of 21
            // and content 20 give Top 0.
            this.content.Top = (this.Size.Height - this.content.Height) / 2;
            // Leaves a 4-pixel gap after the caption. The caption is docked left, so its Left is
            // normally 0.
            this.content.Left = this.caption.Left + this.caption.Width + 4;
        }

        /// <summary>
        /// 标签尺寸发生变化时触发.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCaptionSizeChanged(object sender, EventArgs e)
        {
            // Caption width changes shift where the content starts and how wide it can be.
            this.AdjustSize();
        }

        /// <summary>
        /// 计算控件的最小尺寸.
        /// </summary>
        /// <returns>控件的最小尺寸.</returns>
        private Size CalculateMinimumSize()
        {
            int height = this.content.Height;
            // For example, 80 + 4 + 20 + 4 = 108. The height comes from the content alone.
            int width = captionWidth + 4 + contentWidth + 4;
            return new Size(width, height);
        }

        /// <summary>
        /// 初始化控件.
        /// </summary>
        private void InitializeComponent()
        {
            this.caption = new MRLabel();
            this.content = Activator.CreateInstance<T>();
            this.SuspendLayout();
            // 
            // caption
            // 
            this.caption.Dock = DockStyle.Left;
            this.caption.Location = new Point(0, 0);
            this.caption.Name = "caption";
            this.caption.Size = new Size(82, 32);
            this.caption.TabIndex = 0;
            this.caption.Text = string.Empty;
            this.caption.TextAlign = ContentAlignment.MiddleRight;
            this.caption.AutoEllipsis = true;
            // 
            // content
            // 
            this.content.Anchor = AnchorStyles.Left;
            this.content.Location = new Point(84, 0);
            this.content.Name = "content";
            this.content.Size = new Size(130, 20);
            this.content.TabIndex = 1;
            // 
            // ComplexInputBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.content);
            this.Controls.Add(this.caption);
            this.Name = "ComplexInputBox";
            this.Size = new Size(224, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
