/*
 * Base panel for editing the default look of one kind of drawing object held in Info. Save runs
 * the UpdateInfo hook and then replaces the matching object in the default template file with
 * Info. The hooks InitInfo, run from the Load event, and UpdateInfo are empty here and left for
 * subclasses. GetLineStyle and GetLineStyleText convert between DashStyle values and their
 * localized display strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using PrintPlatform.Common;
using PrintPlatform.TemplateManager;
using PrintPlatform.DrawObjs;
using System.IO;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 基本设置
    /// </summary>
    public class BaseSetting : UserControl
    {
        /// <summary>
        /// 基本draobject对象
        /// </summary>
        private DrawObject info;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The object this panel edits; RefreshDefaultValue matches on its runtime type, so it must
        /// be set before Save.
        /// </summary>
        public DrawObject Info
        {
            get { return info; }
            set { info = value; } 
        }
        public BaseSetting()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 更新信息
        /// </summary>
        protected virtual void UpdateInfo()
        {
        }
        //保存设置的全局常规变量
        public virtual void Save()
        {
            // UpdateInfo runs first so that the written object carries the panel's current values.
            UpdateInfo();
            RefreshDefaultValue();
        }
        /// <summary>
        /// 刷新默认模板参数，在此之前，需要修改Info，本函数将默认模板按照Info的类型进行替换，最后写入默认参数，实时更新
        /// </summary>
        protected virtual void RefreshDefaultValue()
        {
                string templatePath = MainForm.DefaultUserSetValuePath;
                // With no template file, a message made of the path plus localized text is shown
                // and nothing is written.
                if (!File.Exists(templatePath))
                {
                    MessageBox.Show(templatePath + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));                    
                    return;
                }
                TemplateReader reader = new TemplateReader();
                //获取默认模板的对象链表和版本信息进行写入操作
                ArrayList drawObjects = reader.Read(templatePath);
                TplHeadInfo tinfo = reader.ReadTemplateInfo();
                DrawObject removeSource = null;
                // Picks the first stored object of exactly Info's runtime type, so subclasses do
                // not match; for DrawTextRect its Type must also equal Info's, so text rectangles
                // of different Type stay separate entries. Example: for the list [line, text of
                // Type A, text of Type B] with Info a text of Type B, the third entry is removed.
                foreach (object o in drawObjects)
                {
                    if (o.GetType() == this.Info.GetType())
                    {
                        if (this.Info is DrawTextRect)
                        {
                            if (((DrawTextRect)o).Type == ((DrawTextRect)this.Info).Type)
                            {
                                removeSource = o as DrawObject;
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            removeSource = o as DrawObject;
                            break;
                        }
                    }
                }
                //删除旧的obj对象
                if (removeSource != null)
                {
                    // Remove followed by Add moves the object to the end of the list, so its
                    // position in the file changes; with no match, Info is simply appended.
                    drawObjects.Remove(removeSource);
                }
                //插入新的info
                drawObjects.Add(this.Info);
                //写入默认参数
                TemplateWriter writer = new TemplateWriter();
                // Written back with the header info read earlier, so the template's header is
                // kept.
                writer.Write(drawObjects, templatePath, tinfo);
        }
        /// <summary>
        /// 字符串转线型
        /// </summary>
        /// <returns></returns>
        protected DashStyle GetLineStyle(string str)
        {
            // Every branch assigns ds, so this starting value never survives; unmatched strings,
            // including the solid-style text, yield Solid.
            DashStyle ds = System.Drawing.Drawing2D.DashStyle.Custom;
            if (str == ResourceManager.GetString("IDS_PRINT_DASHSTYLECUSTOM"))
            {
                ds = System.Drawing.Drawing2D.DashStyle.Custom;
            }
            else if (str == ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASH"))
            {
                ds = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            else if (str == ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASHDOT"))
            {
                ds = System.Drawing.Drawing2D.DashStyle.DashDot;
            }
            else if (str == ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASHDOTDOT"))
            {
                ds = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            }
            else if (str == ResourceManager.GetString("IDS_PRINT_DASHSTYLEDOT"))
            {
                ds = System.Drawing.Drawing2D.DashStyle.Dot;
            }
            else
            {
                ds = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            return ds;
        }
        //线型 转 字符串
        protected string GetLineStyleText(DashStyle ds)
        {
            string dss = "";
            // Other DashStyle values return the empty string. Round trip: Dash gives the
            // IDS_PRINT_DASHSTYLEDASH text, which GetLineStyle maps back to Dash.
            switch (ds)
            {
                case DashStyle.Custom:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLECUSTOM");
                    break;
                case DashStyle.Dash:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASH");
                    break;
                case DashStyle.DashDot:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASHDOT");
                    break;
                case DashStyle.DashDotDot:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLEDASHDOTDOT");
                    break;
                case DashStyle.Dot:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLEDOT");
                    break;
                case DashStyle.Solid:
                    dss = ResourceManager.GetString("IDS_PRINT_DASHSTYLESOLID");
                    break;
            }
            return dss;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void InitInfo()
        {
        }
        private void BaseSetting_Load(object sender, EventArgs e)
        {
            // Runs when the control first loads, giving InitInfo a chance to fill the panel before
            // it is shown.
            InitInfo();
        }

        /// <summary>
        /// Empty here; DefaultValueForm's Default button calls it and then repaints the panel.
        /// </summary>
        public virtual void SetOrigin()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "BaseSetting";
            this.Load += new EventHandler(this.BaseSetting_Load);
            this.ResumeLayout(false);
        }
    }
}
