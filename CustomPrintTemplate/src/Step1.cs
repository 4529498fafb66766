/*
 * Implements the first wizard page, where the user enters a template name, paper type, width,
 * height, the one-page-two-report choice, print type and direction. Choosing a paper type fills
 * both size boxes from that type. Entering a width or height (Enter key or leaving the box)
 * re-parses both boxes and sets the paper type from the resulting size. Each parse updates the
 * widthValid and heightValid flags, and CheckValid and Step1_Leave report the first problem they
 * find, including sizes outside 2.6–558.7. UpdateInfo turns the current control values into a
 * TplHeadInfo stored on controller.info.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;
using PrintPlatform.Common;
using System.Globalization;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 模板信息
    /// </summary>
    public class Step1 : BaseStep
    {
        #region 成员
        /// <summary>
        /// Set to false when the last parse of its box failed or when CheckValid or Step1_Leave
        /// found the value out of range; set back to true by the next successful parse.
        /// </summary>
        private bool widthValid = true;           // 有效值
        private bool heightValid = true;          // 有效值
        /// <summary>
        /// Hold the last successfully parsed or paper-type-derived size; the range checks read
        /// these fields, not the box text.
        /// </summary>
        private int width;                        // 有效值
        private int height;                       // 有效值
        #endregion

        public Step1()
        {
            InitializeComponent();
            // Convert.ToInt32 throws if the box's initial text is not an integer. Selecting a
            // paper type on the next line runs comboBoxPaperType_TextChanged (wired to the list's
            // selection, which alone changes its text), which sets width, height and both boxes
            // from that type.
            width = System.Convert.ToInt32(this.textBoxWidth.Text);
            this.comboBoxPaperType.SelectedItem = this.comboBoxPaperType.Items[1];
            // The other three lists also start on their second item, and UpdateInfo matches that
            // text against resource strings.
            this.comboBoxIsOnePageTwoReport.SelectedItem = this.comboBoxIsOnePageTwoReport.Items[1];
            this.comboBoxPrintType.SelectedItem = this.comboBoxPrintType.Items[1];
            this.comboBoxDirection.SelectedItem = this.comboBoxDirection.Items[1];
        }

        /// <summary>
        /// 更新控制器数据
        /// </summary>
        public override void UpdateInfo()
        {
            // A new header is built on every call, so the whole previous header on controller.info
            // is replaced, not merged.
            TplHeadInfo tplHeadInfo = new TplHeadInfo();
            tplHeadInfo.TemplateName = this.textBoxName.Text;
            tplHeadInfo.PaperType = DataTypeConverter.StringToPaper(this.comboBoxPaperType.Text);
            // Stored as returned: a 0x0 size from an unparsable box goes through unchecked here.
            tplHeadInfo.PaperSize = GetPaperSize();

            // Each choice is a two-way text match against one resource string; any other text,
            // including empty, falls to the second value (false, Paginal, Horizontal).
            if (this.comboBoxIsOnePageTwoReport.Text == ResourceManager.GetString("IDS_PRINT_TRUE"))
            {
                tplHeadInfo.IsOnePageTwoReport = true;
            }
            else
            {
                tplHeadInfo.IsOnePageTwoReport = false;
            }

            if (this.comboBoxPrintType.Text == ResourceManager.GetString("IDS_PRINT_SERIAL"))
            {
                tplHeadInfo.PrintType = PrintType.Serial;
            }
            else
            {
                tplHeadInfo.PrintType = PrintType.Paginal;
            }

            if (this.comboBoxDirection.Text == ResourceManager.GetString("IDS_PRINT_VERTICAL"))
            {
                tplHeadInfo.Direction = Direction.Vertical;
            }
            else
            {
                tplHeadInfo.Direction = Direction.Horizontal;
            }

            // The header is built before these checks, so with no controller or info it is simply
            // discarded.
            if (controller == null)
                return;
            if (controller.info == null)
                return;
            controller.info.TplHeadInfo = tplHeadInfo;
        }

        /// <summary>
        /// 获取尺寸
        /// </summary>
        /// <returns></returns>
        private Size GetPaperSize()
        {
            // Starts at 0x0 and is returned as is if either parse fails, e.g. width "210" with
            // height "abc" gives (0,0), not (210,0).
            Size size = new Size(0, 0);

            int width = 0;
            // NumberStyles.Integer allows surrounding white space and a sign but no decimal point,
            // so "210.5" fails and "-5" parses.
            bool isGetWidth = int.TryParse
            (
                this.textBoxWidth.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out width
             );
            if (!isGetWidth)
                return size;
            int height = 0;
            bool isGetHeight = int.TryParse
            (
                this.textBoxHeight.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out height
            );
            if (!isGetHeight)
                return size;

            size.Width = width;
            size.Height = height;

            return size;
        }

        /// <summary>
        /// 根据尺寸改变纸张类型
        /// </summary>
        /// <param name="size"></param>
        private void ChangePaperTypeBySize(Size size)
        {
            // The type is set first. Setting Text on the drop-down list selects the matching item
            // and can run comboBoxPaperType_TextChanged, which rewrites both boxes from the type.
            // The two lines after it then put the passed size back.
            this.comboBoxPaperType.Text = MakeTemplateForm.GetPaperTypeBySize(size).ToString();
            this.textBoxWidth.Text = size.Width.ToString();
            this.textBoxHeight.Text = size.Height.ToString();
        }

        /// <summary>
        /// 根据纸型改变宽高
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private Size ChangePaperSizeByType(PaperType type)
        {
            return MakeTemplateForm.GetSizeByPaperType(type);
        }

        /// <summary>
        /// 根据宽度改变纸张类型
        /// </summary>
        /// <param name="width"></param>
        private void ChangePaperTypeByWidth(int width)
        {
            // Pairs the given width with the current height box; if that box does not parse, only
            // heightValid is cleared and the paper type and boxes stay unchanged.
            Size size = new Size();
            int height = 0;
            bool isGetHeight = int.TryParse
            (
                this.textBoxHeight.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out height
            );
            if (!isGetHeight)
            {
                heightValid = false;
                return;
            }
            else
                heightValid = true;
            size.Width = width;
            size.Height = height;
            ChangePaperTypeBySize(size);
        }

        /// <summary>
        /// 根据高度改变纸张类型
        /// </summary>
        /// <param name="height"></param>
        private void ChangePaperTypeByHeight(int height)
        {
            // Mirror of ChangePaperTypeByWidth with the roles of width and height swapped.
            Size size = new Size();
            int width = 0;
            bool isGetWidth = int.TryParse
            (
                this.textBoxWidth.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out width
            );
            if (!isGetWidth)
            {
                widthValid = false;
                return;
            }
            else
                widthValid = true;

            size.Width = width;
            size.Height = height;
            ChangePaperTypeBySize(size);
        }

        /// <summary>
        /// 宽度回车及丢失焦点时检测并变化纸张类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxWidth_LostFocus(object sender, EventArgs e)
        {
            // Shared by the Enter key, focus loss, CheckValid and Step1_Leave. On failure only the
            // flag changes and the width field keeps its previous value.
            int width = 0;
            bool isGetWidth = int.TryParse
            (
                this.textBoxWidth.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out width
            );
            if (!isGetWidth)
            {
                widthValid = false;
                return;
            }
            else
                widthValid = true;
            // Stored before the paper type is derived, so the range checks see this value even if
            // the height box then fails to parse.
            this.width = width;
            ChangePaperTypeByWidth(width);
        }

        /// <summary>
        /// 高度回车及丢失焦点时检测并变化纸张类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxHeight_LostFocus(object sender, EventArgs e)
        {
            // Same flow as textBoxWidth_LostFocus for the height box and field.
            int height = 0;
            bool isGetHeigth = int.TryParse
            (
                this.textBoxHeight.Text,
                NumberStyles.Integer,
                NumberFormatInfo.CurrentInfo,
                out height
            );
            if (!isGetHeigth)
            {
                heightValid = false;
                return;
            }
            else
                heightValid = true;
            this.height = height;
            ChangePaperTypeByHeight(height);
        }

        /// <summary>
        /// 按键处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is carriage return, so Enter runs the same check as leaving the box;
            // the key is not marked handled.
            if (e.KeyChar == System.Convert.ToChar(13))
            {
                textBoxWidth_LostFocus(sender, e);
            }
        }

        /// <summary>
        /// 按键处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == System.Convert.ToChar(13))
            {
                textBoxHeight_LostFocus(sender, e);
            }
        }

        /// <summary>
        /// 修改纸张类型，尺寸跟着改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxPaperType_TextChanged(object sender, EventArgs e)
        {
            // Wired to SelectedIndexChanged despite its name. The type's size overwrites both
            // fields and both boxes, discarding any typed size. Setting the box text raises no
            // LostFocus, so this does not loop back into the width/height handlers.
            PaperType type = DataTypeConverter.StringToPaper(this.comboBoxPaperType.Text);
            Size size = ChangePaperSizeByType(type);
            this.width = size.Width;
            this.height = size.Height;
            this.textBoxWidth.Text = size.Width.ToString();
            this.textBoxHeight.Text = size.Height.ToString();
        }

        /// <summary>
        /// Re-parses both boxes, then reports only the first failure in this order: width parse,
        /// height parse, width range, height range. Success leaves Valid untouched.
        /// </summary>
        public override void CheckValid()
        {
            textBoxWidth_LostFocus(this, EventArgs.Empty);
            textBoxHeight_LostFocus(this, EventArgs.Empty);
            if (!widthValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_WIDTHERROR"));
                this.Valid = false;
                return;
            }
            if (!heightValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_HEIGHTERROR"));
                this.Valid = false;
                return;
            }
            // The limits are exclusive and the size is an int, so 3 to 558 pass: 2 fails (2.6 >=
            // 2), 3 passes, 558 passes, 559 fails (558.7 <= 559).
            if ((2.6 >= width) || (558.7 <= width))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_WIDTHVALUE") + ": 2.6～558.7");
                widthValid = false;
                this.Valid = false;
                return;
            }
            if ((2.6 >= height) || (558.7 <= height))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_HEIGHTVALUE") + ": 2.6～558.7");
                heightValid = false;
                this.Valid = false;
                return;
            }
        }

        /// <summary>
        /// Valid first reflects only the parse flags; range failures found below then set it to
        /// false.
        /// </summary>
        private void Step1_Leave(object sender, EventArgs e)
        {
            textBoxWidth_LostFocus(sender, e);
            textBoxHeight_LostFocus(sender, e);
            this.Valid = (this.widthValid && this.heightValid);
            // With the grandparent WizardForm's cancel button focused, no message is shown, though
            // the flags and Valid are already updated.
            if (((WizardForm)this.Parent.Parent).BtnCancel.ContainsFocus)
                return;

            // The order differs from CheckValid: width parse, width range, height parse, height
            // range. Parse failures move focus back to the box; range failures do not.
            if (!widthValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_WIDTHERROR"));
                this.textBoxWidth.Focus();
                return;
            }

            if ((2.6 >= width) || (558.7 <= width))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_WIDTHVALUE") + ": 2.6～558.7");
                widthValid = false;
                this.Valid = false;
                return;
            }

            if (!heightValid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_HEIGHTERROR"));
                this.textBoxHeight.Focus();
                return;
            }

            if ((2.6 >= height) || (558.7 <= height))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_HEIGHTVALUE") + ": 2.6～558.7");
                heightValid = false;
                this.Valid = false;
                return;
            }
        }

        #region 自动生成未改动

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container before the base control disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step1));
            this.groupBoxTplInfo = new System.Windows.Forms.GroupBox();
            this.comboBoxDirection = new System.Windows.Forms.ComboBox();
            this.comboBoxPrintType = new System.Windows.Forms.ComboBox();
            this.comboBoxIsOnePageTwoReport = new System.Windows.Forms.ComboBox();
            this.comboBoxPaperType = new System.Windows.Forms.ComboBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.lblDirection = new System.Windows.Forms.Label();
            this.lblPrintType = new System.Windows.Forms.Label();
            this.lblIsOnePageTwoReport = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblPaperType = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.groupBoxTplInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTplInfo
            // 
            this.groupBoxTplInfo.AccessibleDescription = null;
            this.groupBoxTplInfo.AccessibleName = null;
            resources.ApplyResources(this.groupBoxTplInfo, "groupBoxTplInfo");
            this.groupBoxTplInfo.BackgroundImage = null;
            this.groupBoxTplInfo.Controls.Add(this.comboBoxDirection);
            this.groupBoxTplInfo.Controls.Add(this.comboBoxPrintType);
            this.groupBoxTplInfo.Controls.Add(this.comboBoxIsOnePageTwoReport);
            this.groupBoxTplInfo.Controls.Add(this.comboBoxPaperType);
            this.groupBoxTplInfo.Controls.Add(this.textBoxHeight);
            this.groupBoxTplInfo.Controls.Add(this.textBoxWidth);
            this.groupBoxTplInfo.Controls.Add(this.textBoxName);
            this.groupBoxTplInfo.Controls.Add(this.lblDirection);
            this.groupBoxTplInfo.Controls.Add(this.lblPrintType);
            this.groupBoxTplInfo.Controls.Add(this.lblIsOnePageTwoReport);
            this.groupBoxTplInfo.Controls.Add(this.lblHeight);
            this.groupBoxTplInfo.Controls.Add(this.lblWidth);
            this.groupBoxTplInfo.Controls.Add(this.lblPaperType);
            this.groupBoxTplInfo.Controls.Add(this.lblName);
            this.groupBoxTplInfo.Font = null;
            this.groupBoxTplInfo.Name = "groupBoxTplInfo";
            this.groupBoxTplInfo.TabStop = false;
            // 
            // comboBoxDirection
            // 
            this.comboBoxDirection.AccessibleDescription = null;
            this.comboBoxDirection.AccessibleName = null;
            resources.ApplyResources(this.comboBoxDirection, "comboBoxDirection");
            this.comboBoxDirection.BackgroundImage = null;
            this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirection.Font = null;
            this.comboBoxDirection.FormattingEnabled = true;
            this.comboBoxDirection.Items.AddRange(new object[] {
            resources.GetString("comboBoxDirection.Items"),
            resources.GetString("comboBoxDirection.Items1")});
            this.comboBoxDirection.Name = "comboBoxDirection";
            // 
            // comboBoxPrintType
            // 
            this.comboBoxPrintType.AccessibleDescription = null;
            this.comboBoxPrintType.AccessibleName = null;
            resources.ApplyResources(this.comboBoxPrintType, "comboBoxPrintType");
            this.comboBoxPrintType.BackgroundImage = null;
            this.comboBoxPrintType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintType.Font = null;
            this.comboBoxPrintType.FormattingEnabled = true;
            this.comboBoxPrintType.Items.AddRange(new object[] {
            resources.GetString("comboBoxPrintType.Items"),
            resources.GetString("comboBoxPrintType.Items1")});
            this.comboBoxPrintType.Name = "comboBoxPrintType";
            // 
            // comboBoxIsOnePageTwoReport
            // 
            this.comboBoxIsOnePageTwoReport.AccessibleDescription = null;
            this.comboBoxIsOnePageTwoReport.AccessibleName = null;
            resources.ApplyResources(this.comboBoxIsOnePageTwoReport, "comboBoxIsOnePageTwoReport");
            this.comboBoxIsOnePageTwoReport.BackgroundImage = null;
            this.comboBoxIsOnePageTwoReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIsOnePageTwoReport.Font = null;
            this.comboBoxIsOnePageTwoReport.FormattingEnabled = true;
            this.comboBoxIsOnePageTwoReport.Items.AddRange(new object[] {
            resources.GetString("comboBoxIsOnePageTwoReport.Items"),
            resources.GetString("comboBoxIsOnePageTwoReport.Items1")});
            this.comboBoxIsOnePageTwoReport.Name = "comboBoxIsOnePageTwoReport";
            // 
            // comboBoxPaperType
            // 
            this.comboBoxPaperType.AccessibleDescription = null;
            this.comboBoxPaperType.AccessibleName = null;
            resources.ApplyResources(this.comboBoxPaperType, "comboBoxPaperType");
            this.comboBoxPaperType.BackgroundImage = null;
            this.comboBoxPaperType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaperType.Font = null;
            this.comboBoxPaperType.FormattingEnabled = true;
            this.comboBoxPaperType.Items.AddRange(new object[] {
            resources.GetString("comboBoxPaperType.Items"),
            resources.GetString("comboBoxPaperType.Items1"),
            resources.GetString("comboBoxPaperType.Items2"),
            resources.GetString("comboBoxPaperType.Items3"),
            resources.GetString("comboBoxPaperType.Items4"),
            resources.GetString("comboBoxPaperType.Items5"),
            resources.GetString("comboBoxPaperType.Items6"),
            resources.GetString("comboBoxPaperType.Items7"),
            resources.GetString("comboBoxPaperType.Items8"),
            resources.GetString("comboBoxPaperType.Items9")});
            this.comboBoxPaperType.Name = "comboBoxPaperType";
            this.comboBoxPaperType.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaperType_TextChanged);
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.AccessibleDescription = null;
            this.textBoxHeight.AccessibleName = null;
            resources.ApplyResources(this.textBoxHeight, "textBoxHeight");
            this.textBoxHeight.BackgroundImage = null;
            this.textBoxHeight.Font = null;
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHeight_KeyPress);
            this.textBoxHeight.LostFocus += new System.EventHandler(this.textBoxHeight_LostFocus);
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.AccessibleDescription = null;
            this.textBoxWidth.AccessibleName = null;
            resources.ApplyResources(this.textBoxWidth, "textBoxWidth");
            this.textBoxWidth.BackgroundImage = null;
            this.textBoxWidth.Font = null;
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxWidth_KeyPress);
            this.textBoxWidth.LostFocus += new System.EventHandler(this.textBoxWidth_LostFocus);
            // 
            // textBoxName
            // 
            this.textBoxName.AccessibleDescription = null;
            this.textBoxName.AccessibleName = null;
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.BackgroundImage = null;
            this.textBoxName.Font = null;
            this.textBoxName.Name = "textBoxName";
            // 
            // lblDirection
            // 
            this.lblDirection.AccessibleDescription = null;
            this.lblDirection.AccessibleName = null;
            resources.ApplyResources(this.lblDirection, "lblDirection");
            this.lblDirection.Font = null;
            this.lblDirection.Name = "lblDirection";
            // 
            // lblPrintType
            // 
            this.lblPrintType.AccessibleDescription = null;
            this.lblPrintType.AccessibleName = null;
            resources.ApplyResources(this.lblPrintType, "lblPrintType");
            this.lblPrintType.Font = null;
            this.lblPrintType.Name = "lblPrintType";
            // 
            // lblIsOnePageTwoReport
            // 
            this.lblIsOnePageTwoReport.AccessibleDescription = null;
            this.lblIsOnePageTwoReport.AccessibleName = null;
            resources.ApplyResources(this.lblIsOnePageTwoReport, "lblIsOnePageTwoReport");
            this.lblIsOnePageTwoReport.Font = null;
            this.lblIsOnePageTwoReport.Name = "lblIsOnePageTwoReport";
            // 
            // lblHeight
            // 
            this.lblHeight.AccessibleDescription = null;
            this.lblHeight.AccessibleName = null;
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Font = null;
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            this.lblWidth.AccessibleDescription = null;
            this.lblWidth.AccessibleName = null;
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Font = null;
            this.lblWidth.Name = "lblWidth";
            // 
            // lblPaperType
            // 
            this.lblPaperType.AccessibleDescription = null;
            this.lblPaperType.AccessibleName = null;
            resources.ApplyResources(this.lblPaperType, "lblPaperType");
            this.lblPaperType.Font = null;
            this.lblPaperType.Name = "lblPaperType";
            // 
            // lblName
            // 
            this.lblName.AccessibleDescription = null;
            this.lblName.AccessibleName = null;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Font = null;
            this.lblName.Name = "lblName";
            // 
            // Step1
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBoxTplInfo);
            this.Font = null;
            this.Name = "Step1";
            this.Leave += new System.EventHandler(this.Step1_Leave);
            this.groupBoxTplInfo.ResumeLayout(false);
            this.groupBoxTplInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 组件
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent; the event handlers above read and write these controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxTplInfo;
        private System.Windows.Forms.ComboBox comboBoxDirection;
        private System.Windows.Forms.ComboBox comboBoxPrintType;
        private System.Windows.Forms.ComboBox comboBoxIsOnePageTwoReport;
        private System.Windows.Forms.ComboBox comboBoxPaperType;
        private System.Windows.Forms.TextBox textBoxHeight;
        private System.Windows.Forms.TextBox textBoxWidth;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label lblDirection;
        private System.Windows.Forms.Label lblPrintType;
        private System.Windows.Forms.Label lblIsOnePageTwoReport;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblPaperType;
        private System.Windows.Forms.Label lblName;

        #endregion
    }
}
