/*
 * Displays a scrollable vertical stack of racks, each a RackElement holding TubeElement slots, and
 * turns mouse input into hover and press states, a single selection and a TubeClicked event.
 * SetData rebuilds the racks from a RackCacheDisplayModel. It sizes the scroll area first, because
 * rack positions are computed from it, and OnSizeChanged recomputes the same positions later.
 * Racks are laid out from the bottom up, with rack 0 lowest. Painting and hit testing both work in
 * content coordinates: OnPaint shifts the Graphics by AutoScrollPosition, and GetHittedTubeElement
 * adds the scroll offset to the mouse point. Tubes in TubeState.Invalid are skipped by both the
 * mouse state updates and SetCurrentTube.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using System.Linq;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RackCacheControl : MRUserControl
    {
        #region Fields

        /// <summary>
        /// Rebuilt on every SetData. Index i is the rack drawn i slots up from the bottom, and it
        /// is the Y value returned by CurTubePos.
        /// </summary>
        private List<RackElement> racks = new List<RackElement>();

        /// <summary>
        /// Pixel gap kept below the lowest rack. It is also added as a margin when a rack is
        /// scrolled into view from below.
        /// </summary>
        private static int StartPos = 25;
        private static int RackSpace = 10;
        private static int RackHeight = 96;
        private static int RackWidth = 374;
        private Color cacheBackColor = Color.White;
        private RackCacheDisplayModel rackCacheModel;
        /// <summary>
        /// The tube under the pointer at MouseDown, held until MouseUp. A click counts only when
        /// press and release hit the same tube, and this tube shows Press while the button is held.
        /// </summary>
        private TubeElement mouseDownTube;

        #endregion

        #region Constructor

        public RackCacheControl()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion

        #region events

        /// <summary>
        /// Raised from OnMouseClick with the tube's Identifier when a non-invalid tube is pressed
        /// and released in place.
        /// </summary>
        public event EventHandler<TubeClickEventArgs> TubeClicked;

        #endregion

        #region Public Methods

        /// <summary>
        /// 当前试管的坐标（x:试管号，y:架号）
        /// </summary>
        public Point CurTubePos
        {
            get
            {
                // Scans racks in order and returns the first selected tube that has an Identifier,
                // as (TubeNo - 1, rack index). For example, slot 3 of the second rack gives (2,
                // 1). Returns (-1, -1) when nothing is selected.
                if (this.racks != null && this.racks.Count > 0)
                {
                    for (int i = 0; i < this.racks.Count; i++)
                    {
                        RackElement rack = this.racks[i];
                        if (rack.Tubes != null && rack.Tubes.Count > 0)
                        {
                            for (int j = 0; j < rack.Tubes.Count; j++)
                            {
                                TubeElement tube = rack.Tubes[j];
                                if (tube.Selected && !string.IsNullOrEmpty(tube.Identifier))
                                {
                                    return new Point(tube.TubeNo - 1, i);
                                }
                            }
                        }
                    }
                }

                return new Point(-1, -1);
            }
        }

        /// <summary>
        /// 当前选中试管的Id。
        /// (如果当前没有选中的试管，就返回空)
        /// </summary>
        public string CurTubeId
        {
            get
            {
                if (this.racks != null && this.racks.Count > 0)
                {
                    // Uses the same scan order as CurTubePos, so both describe the same tube.
                    // Returns an empty string when no tube is selected.
                    foreach (RackElement rack in this.racks)
                    {
                        if (rack.Tubes != null && rack.Tubes.Count > 0)
                        {
                            foreach (TubeElement tube in rack.Tubes)
                            {
                                if (tube.Selected && !string.IsNullOrEmpty(tube.Identifier))
                                {
                                    return tube.Identifier;
                                }
                            }
                        }
                    }
                }
				return string.Empty;
            }
        }
        /// <summary>
        /// 第一个可用试管的Id。
        /// (如果没有可用的试管，就返回空)
        /// </summary>
        public string FirstTubeId
        {
            get
            {
                if (this.racks != null && this.racks.Count > 0)
                {
                    foreach (RackElement rack in this.racks)
                    {
                        if (rack.Tubes != null && rack.Tubes.Count > 0)
                        {
                            foreach (TubeElement tube in rack.Tubes)
                            {
                                // Takes the first tube whose State is not Invalid, searching the
                                // bottom rack first and the lowest TubeNo first. SetCurrentTube
                                // uses this as its fallback choice.
                                if (TubeState.Invalid != tube.State && !string.IsNullOrEmpty(tube.Identifier))
                                {
                                    return tube.Identifier;
                                }
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// 试管架缓存的背景颜色
        /// </summary>
        public Color CacheBackColor
        {
            get
            {
                return this.cacheBackColor;
            }
            set
            {
                this.cacheBackColor = value;
                // Repaints so that OnPaintBackground clears with the new color.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 设置要显示的数据
        /// </summary>
        /// <param name="model"></param>
        public void SetData(RackCacheDisplayModel model)
        {
            this.rackCacheModel = model;
            // A null model, or one without RackInfos, leaves the control empty. Clear relies on
            // this.
            List<RackDisplayModel> models = this.rackCacheModel == null ? null : this.rackCacheModel.RackInfos;
            this.racks.Clear();

            // Must run before GetRackBounds, which reads AutoScrollMinSize.Height to place the
            // racks.
            this.AdjustAutoScrollMinSize();

            if (models != null && models.Count > 0)
            {
                for (int i = 0; i < models.Count; i++)
                {
                    RackElement rack = new RackElement();
                    //指定架的显示位置
                    rack.Bounds = this.GetRackBounds(i);
                    rack.SetData(models[i]);
                    this.racks.Add(rack);
 
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            this.SetData(null);
        }

        /// <summary>
        /// 指定当前选中试管
        /// </summary>
        /// <param name="tubeId"></param>
        /// <returns></returns>
        public bool SetCurrentTube(string tubeId)
        {
            // Keeps tubeId only if some non-invalid tube carries it. Otherwise it falls back to
            // FirstTubeId, which is empty when no usable tube exists; since every tube has a
            // non-empty Identifier, no tube is then selected.
            tubeId = this.racks.Exists(r => r.Tubes.Any(t => t.Identifier == tubeId && TubeState.Invalid != t.State)) ? tubeId : this.FirstTubeId;

            foreach (RackElement rack in this.racks)
            {
                foreach (TubeElement tube in rack.Tubes)
                {
                    //如果不是无效状态，就判断是否当前选择的试管
                    if (TubeState.Invalid != tube.State)
                    {
                        // Every non-invalid tube is deselected except the match. Invalid tubes
                        // keep whatever Selected value they had.
                        tube.Selected = tube.Identifier == tubeId;
                    }
                }
            }

            this.ScrollTubeIntoView();

            // True when a tube ended up selected, false when the fallback also found nothing.
            return this.racks.Exists(r => r.Tubes.Any(t => t.Selected));
        }

        /// <summary>
        /// 顺带将当前试管滚到可见区域
        /// </summary>
        public void ScrollTubeIntoView()
        {
            Point pos = this.CurTubePos;
            if (pos.X < 0 || pos.Y < 0)
            {
                return;
            }

            // AutoScrollPosition reads back as a non-positive offset but is assigned as a positive
            // one. That is why reads use Math.Abs and writes use plain rack coordinates.
            Rectangle rackRect = this.racks[pos.Y].Bounds;
            // If the rack's top is above the visible area, scroll so the rack's top lines up with
            // the viewport top.
            if (rackRect.Y - Math.Abs(this.AutoScrollPosition.Y) < 0)
            {
                this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, rackRect.Y);
            }
            else if (rackRect.Bottom - Math.Abs(this.AutoScrollPosition.Y) > this.Height)
            {
                // If the rack's bottom is below the visible area, scroll so it sits StartPos
                // pixels above the lower edge. Example: Bottom 1200 and Height 861 give an offset
                // of 364, so the view spans 364 to 1225.
                this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, rackRect.Bottom - this.Height + StartPos);
            }

            this.Invalidate();
        }

        #endregion

        #region Protected Methods

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every rack's bounds are recomputed, and its tubes' bounds through the Bounds setter.
            // This is needed because x centers on Width and y counts from the bottom of the taller
            // of Height and the scroll height.
            int count = 0;

            foreach (RackElement rack in this.racks)
            {
                rack.Bounds = this.GetRackBounds(count);
                count++;
            }

            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The pressed tube is recorded before UpdateTubeState runs, so that tube is marked
            // Press rather than Float.
            this.mouseDownTube = this.GetHittedTubeElement(e);

            TubeElement hittedTube = this.GetHittedTubeElement(e);
            this.UpdateTubeState(hittedTube);

            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared before updating, so the tube still under the pointer falls back to Float.
            this.mouseDownTube = null;

            TubeElement hittedTube = this.GetHittedTubeElement(e);
            this.UpdateTubeState(hittedTube);

            this.Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TubeElement hittedTube = this.GetHittedTubeElement(e);
            // WinForms raises MouseClick before MouseUp, so mouseDownTube still holds the pressed
            // tube here. A release over a different tube raises nothing.
            if (hittedTube != null && TubeState.Invalid != hittedTube.State && hittedTube == this.mouseDownTube)
            {
                if (this.TubeClicked != null)
                {
                    this.TubeClicked(this, new TubeClickEventArgs(hittedTube.Identifier));
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hovering marks a tube Float, or Press if it is the one held down. Moving off a held
            // tube returns it to Available until the pointer comes back.
            TubeElement hittedTube = this.GetHittedTubeElement(e);
            this.UpdateTubeState(hittedTube);

            this.Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.Clear(this.CacheBackColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            GraphicsContainer container = e.Graphics.BeginContainer();
            // Rack bounds are absolute positions in the scroll area, so drawing is shifted by the
            // current non-positive scroll offset.
            e.Graphics.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            foreach (RackElement rack in this.racks)
            {
                rack.Paint(e.Graphics);
            }

            e.Graphics.EndContainer(container);
        }

        #endregion

        #region Private Methods

        private Rectangle GetRackBounds(int rackIndex)
        {
            int x = (this.Width - RackWidth) / 2;
            // Racks stack upward from the bottom of the taller of the client area and the scroll
            // area. Example: Height 861 with three racks (scroll height 3 * 106 + 20 = 338) puts
            // rack 0 at y = 861 - 25 - 96 = 740 and rack 1 at 634.
            int y = Math.Max(this.Height, this.AutoScrollMinSize.Height) - StartPos - (RackHeight + RackSpace) * rackIndex - RackHeight;

            return new Rectangle(x, y, RackWidth, RackHeight);
        }

        /// <summary>
        /// 获取鼠标所点击区域的试管对象
        /// </summary>
        /// <param name="e">鼠标事件</param>
        /// <returns>试管对象，若没有拾取到，则返回null。</returns>
        private TubeElement GetHittedTubeElement(MouseEventArgs e)
        {
            TubeElement hittedTube = null;

            if (this.racks != null && this.racks.Count > 0)
            {
                // Converts the client-area mouse point into the content coordinates used by tube
                // Bounds. The first tube that contains the point wins.
                Point point = new Point(Math.Abs(this.AutoScrollPosition.X) + e.X, Math.Abs(this.AutoScrollPosition.Y) + e.Y);
                foreach (RackElement rack in this.racks)
                {
                    foreach (TubeElement tube in rack.Tubes)
                    {
                        if (tube.Bounds.Contains(point))
                        {
                            hittedTube = tube;
                            break;
                        }
                    }

                    if (hittedTube != null)
                    {
                        break;
                    }
                }
            }

            return hittedTube;
        }

        /// <summary>
        /// 刷新鼠标点击的试管状态
        /// </summary>
        private void UpdateTubeState(TubeElement hittedTube)
        {
            foreach (RackElement rack in this.racks)
            {
                foreach (TubeElement tube in rack.Tubes)
                {
                    // Invalid tubes keep their state. Every other tube is reset to Available
                    // unless it is the hit one, so at most one tube shows hover or press.
                    if (tube.State != TubeState.Invalid)
                    {
                        if (tube == hittedTube)
                        {
                            tube.State = (tube == this.mouseDownTube ? TubeState.Press : TubeState.Float);
                        }
                        else
                        {
                            tube.State = TubeState.Available;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 调整自动滚动最小size
        /// </summary>
        private void AdjustAutoScrollMinSize()
        {
            if (this.rackCacheModel == null || this.rackCacheModel.RackInfos == null || this.rackCacheModel.RackInfos.Count <= 0)
            {
                this.AutoScrollMinSize = new Size(0, 0);
            }
            else
            {
                // Width leaves 10 pixels beyond a rack, and height is 106 per rack plus 20. One
                // rack gives 384 by 126.
                this.AutoScrollMinSize = new Size(RackWidth + 10, this.rackCacheModel.RackInfos.Count * (RackHeight + RackSpace) + 20);
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            // RackCacheControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "RackCacheControl";
            this.Size = new System.Drawing.Size(453, 861);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Carries only the Identifier of the clicked tube to TubeClicked handlers.
    /// </summary>
    public class TubeClickEventArgs : EventArgs
    {
        #region Fields

        private string identifier;

        #endregion

        #region Constructor

        public TubeClickEventArgs(string id)
        {
            this.identifier = id;
        }

        #endregion

        #region Public Methods

        public string Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        #endregion
    }
}
