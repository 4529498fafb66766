/*
 * Shows a GraphicsList on a scrollable surface: painting fills the visible area with a fixed
 * background and asks the list to draw under the scroll offset, and mouse handling maps the
 * pointer into that same scrolled space to find the object under it. A click reaches an object
 * only if the mouse went down on that same object, so OnMouseDown must record its hit before
 * OnMouseClick compares.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Drawing2D;
using System.ComponentModel; 
using Quavito.Hematology.PublicControls;
using System.Diagnostics.CodeAnalysis;

namespace LabXpertDmuClient
{ 
	public class DrawArea : MRUserControl 
	{ 
		private GraphicsList graphicsList = null; 
		private DrawObject clickDrawObject = null;

        /// <summary>
        /// 图形绘制对象列表
        /// </summary>
		public GraphicsList GraphicsList 
		{ 
			get 
			{ 
				return graphicsList; 
			} 

			set 
			{ 
				graphicsList = value; 
				// Assigning null stores it without a repaint; a non-null list is redrawn through
				// AdjustRendering.
				if (this.GraphicsList != null) 
				{
                    AdjustRendering();
				}
			} 
		} 

		public DrawArea() 
		{ 
			InitializeComponent(); 
		}

        /// <summary>
        /// 画控件
        /// </summary>
        /// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) 
		{
            base.OnPaint(e); 
			Graphics g = e.Graphics; 
			GraphicsContainer graphContainer = null; 

			graphContainer = g.BeginContainer();

            // AutoScrollPosition turns negative once scrolled, so this moves content up and left;
            // the fill below subtracts the same offset so it still covers exactly the visible
            // client area.
            g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y); 
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality; 
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(235, 241, 241)))
			{
				g.FillRectangle(brush, new Rectangle(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y, ClientRectangle.Width, ClientRectangle.Height));
				if (graphicsList != null)
				{
					graphicsList.Draw(g);
				}
			}
			// Keeps the translation and smoothing mode from carrying over to later drawing on this
			// Graphics.
			g.EndContainer(graphContainer);
		}

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			clickDrawObject = this.GetHittedDrawObject(e);
		}

		/// <summary>
		/// 鼠标单击时相应操作
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			DrawObject drawObject = GetHittedDrawObject(e);
			// Example: pressing on object A and releasing over object B gives B != A, so neither
			// object gets the click.
			if( ( null != drawObject ) && ( drawObject == clickDrawObject ) )
			{
				clickDrawObject = null;
				drawObject.OnMouseClick(e);
			}
		}

        private void AdjustRendering()
        {
            Invalidate();
        }

        private DrawObject GetHittedDrawObject(MouseEventArgs e)
        {
            DrawObject drawObject = null;
            if (graphicsList != null && 0 < graphicsList.Count)
            {
                // Maps the client point to content coordinates: scrolled 40 pixels down,
                // AutoScrollPosition.Y is -40, so a click at y = 10 tests y = 50.
                Point point = new Point(Math.Abs(this.AutoScrollPosition.X) + e.X, Math.Abs(this.AutoScrollPosition.Y) + e.Y);
                int count = graphicsList.Count;
                // Index 0 holds the newest object, which GraphicsList.Draw paints last, so where
                // shapes overlap the topmost one wins.
                for (int index = 0; index < count; index++)
                {
                    if (0 == graphicsList[index].HitTest(point))
                    {
                        drawObject = graphicsList[index];
                        break;
                    }
                }
            }
            return drawObject;
        }

        /// <summary>
        /// 销毁控件占用的资源
        /// </summary>
        /// <param name="disposing">如果使用托管资源为 true；否则为 false。</param>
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
            // DrawArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "DrawArea";
            this.Size = new System.Drawing.Size(606, 728);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
    }
}
