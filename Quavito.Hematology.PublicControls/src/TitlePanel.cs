/*
 * Panel that paints a 31-pixel title strip across its top from named bar images, combining a
 * different set of pieces for each TitleMode, and repaints when the mode changes. Dispose releases
 * the designer components container before base cleanup.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 带有标题的容器
    /// </summary>
    public class TitlePanel : PlatePanel
    {
        #region 数据

        /// <summary>
        /// The strip covers only the top 31 pixels, whatever the panel's height.
        /// </summary>
        private const int TitleHeight = 31;
        /// <summary>
        /// These are image names passed to DrawHelper, with one for each strip piece: left end,
        /// middle and right end.
        /// </summary>
        private const string StrTitleBar1 = "ListTitleBar1";
        private const string StrTitleBar2 = "ListTitleBar2";
        private const string StrTitleBar3 = "ListTitleBar3";

        private IContainer components;

        /// <summary>
        /// 标题栏模式
        /// </summary>
        private ShadowMode titleMode = ShadowMode.Both;

        #endregion


        #region Construction Function

        /// <summary>
        /// 构造函数
        /// </summary>
        public TitlePanel()
        {
            InitializeComponent();
            this.TitleLeftStart = 49;
        }
        #endregion

        #region Public Properties

        public ShadowMode TitleMode
        {
            get { return titleMode; }
            set
            {
                // Setting the current mode again skips the repaint.
                if (value != titleMode)
                {
                    titleMode = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Protected Function


        /// <summary>
        /// 绘制背景内容
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void PaintBackground(PaintEventArgs e)
        {
            if (e != null)
            {
                // The strip width follows the panel's current width, so it is rebuilt on every
                // paint.
                Rectangle rect = new Rectangle(0, 0, this.Width, TitleHeight);

                // Both combines all three pieces, Left uses pieces one and two, Right uses two and
                // three, and None stretches only the middle piece; any other ShadowMode value
                // leaves the strip undrawn.
                switch (titleMode)
                {
                    case ShadowMode.Both:
                        {
                            DrawHelper.Draw3Combination(e.Graphics, StrTitleBar1, StrTitleBar2, StrTitleBar3, rect);
                            break;
                        }
                    case ShadowMode.Left:
                        {
                            DrawHelper.Draw2CombinationRightScale(e.Graphics, StrTitleBar1, StrTitleBar2, rect);
                            break;
                        }
                    case ShadowMode.Right:
                        {
                            DrawHelper.Draw2CombinationLeftScale(e.Graphics, StrTitleBar2, StrTitleBar3, rect);
                            break;
                        }
                    case ShadowMode.None:
                        {
                            DrawHelper.DrawHorizontalScale(e.Graphics, StrTitleBar2, rect);
                            break;
                        }
                }
            }
        }
        #endregion

        #region clean code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so the null check keeps Dispose from
            // failing.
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
            this.SuspendLayout();
            // 
            // TitlePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TitlePanel";
            this.Size = new System.Drawing.Size(464, 280);
            this.Title = "数据统计";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
