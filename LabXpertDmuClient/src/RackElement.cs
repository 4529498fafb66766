/*
 * Models one rack as a row of up to ten tube slots and paints it. It draws a background with the
 * rack number at the left, the slot image at the right, each TubeElement in its slot, and the
 * selected tube's sample and serial numbers along the bottom. SetData builds the tubes from a
 * RackDisplayModel. The Bounds setter moves every tube whenever the owning control repositions the
 * rack, so tube bounds always follow the current rack bounds. Paint draws in that order so the
 * tubes and text sit on top of the images.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RackElement
    {
        #region Fields

        /// <summary>
        /// Slot layout in pixels: slots are 26 by 70 with 6-pixel gaps, and the rightmost slot ends
        /// 7 pixels from the rack's right edge.
        /// </summary>
        static int StartPos = 7;
        static int Space = 6;
        static int TubeWidth = 26;
        static int TubeHeight = 70;
        static int TubeMaxCount = 10;

        static int SampleNoHeight = 16;

        static Image RackBackground = Properties.Resources.TestTubeRack_Background;
        static Image RackVacancy = Properties.Resources.TestTubeRack_Vacancy;
        static Font rackNoFont = LabXpertThemeManager.GetFont("Arial", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        static Font sampleNoFont = LabXpertThemeManager.GetFont("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);

        private List<TubeElement> tubes = new List<TubeElement>();
        private Rectangle bounds;
        private RackDisplayModel rackModel;

        #endregion

        #region Constructor

        public RackElement()
        {
        }

        #endregion

        #region Public Methods

        public void Paint(Graphics graphics)
        {
            this.DrawRackNo(graphics);

            this.DrawRackAndTube(graphics);

            this.DrawCurTubeInfo(graphics);
        }

        /// <summary>
        /// 试管列表
        /// </summary>
        public List<TubeElement> Tubes
        {
            get
            {
                return this.tubes;
            }
        }

        /// <summary>
        /// 边界
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                //边界发生变化时，试管的边界也获取更新
                this.bounds = value;
                foreach (TubeElement tube in this.tubes)
                {
                    tube.Bounds = this.GetTubeBounds(tube.TubeNo);
                }
            }
        }

        /// <summary>
        /// 当前选中试管的样本信息矩形区域
        /// </summary>
        private Rectangle SampleInfoRect
        {
            get
            {
                // Spans all ten slots plus one extra gap, 10 * 32 + 6 = 326 pixels, right-aligned
                // along the bottom 16 pixels of the rack.
                int width = TubeMaxCount * (TubeWidth + Space) + Space; 

                return new Rectangle(this.bounds.Right-width, this.bounds.Bottom - SampleNoHeight , width, SampleNoHeight);
            }
        }

        /// <summary>
        /// 设置要显示的数据
        /// </summary>
        /// <param name="model"></param>
        public void SetData(RackDisplayModel model)
        {
            this.rackModel = model;
            this.tubes.Clear();

            // The model must not be null, since TubeInfos is read from it directly.
            List<TubeDisplayModel> tubeModels = model.TubeInfos;
            if (tubeModels != null)
            {
                for (int i = 0; i < tubeModels.Count; i++)
                {
                    // Entries without an Identifier get no tube. Later entries still use their
                    // list index, so an empty entry leaves its slot empty.
                    if (!string.IsNullOrEmpty(tubeModels[i].Identifier))
                    {
                        TubeElement tube = new TubeElement(tubeModels[i].Identifier);
                        // TubeNo is 1-based and equals the slot position counted from the left.
                        tube.TubeNo = i + 1;
                        tube.SampleNo = tubeModels[i].SampleID;
                        tube.SerialNo = tubeModels[i].SerialNumber;
                        //根据位置更新边界
                        tube.Bounds = this.GetTubeBounds(tube.TubeNo);
                        // Resolved tubes start as Invalid, which the owning control's mouse and
                        // selection handling then skips.
                        tube.State = (tubeModels[i].IsResolved ? TubeState.Invalid : TubeState.Available);

                        this.tubes.Add(tube);
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 根据试管号，获取区域
        /// </summary>
        /// <param name="tubeNo"></param>
        /// <returns></returns>
        private Rectangle GetTubeBounds(int tubeNo)
        {
            // Slots are placed from the right edge. Example: a rack Right of 400 puts tubeNo 10 at
            // x = 400 - 7 - 0 - 26 = 367 and tubeNo 1 at 400 - 7 - 288 - 26 = 79. tubeNo is
            // expected to lie in 1..TubeMaxCount.
            int x = this.bounds.Right - StartPos - (TubeMaxCount - tubeNo) * (Space + TubeWidth) - TubeWidth;
            int y = this.bounds.Top;

            return new Rectangle(x, y, TubeWidth, TubeHeight);
        }

        /// <summary>
        /// 绘制架号
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawRackNo(Graphics graphics)
        {
            //绘制试管架背景
            DrawHelper.DrawImage(graphics, RackBackground, this.bounds, ContentAlignment.BottomLeft);

            //绘制架背景到架号区域
            //这里对矩形扩大3个像素，以保证文字不会遮挡
            Rectangle noRect = new Rectangle(this.bounds.Left, this.bounds.Bottom - RackBackground.Height,
                RackBackground.Width, RackBackground.Height);
            noRect.Inflate(3, 0);

            //绘制架号
            if (this.rackModel != null && this.rackModel.RackNo != null)
            {
                // RackNo is nullable. No number is drawn when it or the model is missing.
                using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.RackNoColor))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        graphics.DrawString(this.rackModel.RackNo.Value.ToString(), rackNoFont, brush, noRect, format);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制架和试管
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawRackAndTube(Graphics graphics)
        {
            //绘制试管架试管架
            DrawHelper.DrawImage(graphics, RackVacancy, this.bounds, ContentAlignment.BottomRight);

            //绘制试管
            foreach (TubeElement tube in this.tubes)
            {
                tube.Paint(graphics);
            }
        }

        /// <summary>
        /// 绘制当前试管的信息（样本号和编号）
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawCurTubeInfo(Graphics graphics)
        {
            // Only the first selected tube's text is shown. Each field is drawn only when
            // non-empty, the sample number at the left and the serial number at the right.
            TubeElement curTube = this.tubes.FirstOrDefault(t => t.Selected);
            if (curTube != null)
            {
                Rectangle rect = this.SampleInfoRect;
                // Insets 3 pixels on each side and lifts the text by one pixel within the bottom
                // band.
                rect.Inflate(-3, 0);
                rect.Offset(0, -1);

                using (StringFormat format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;

                    using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.RackCacheSampleNoColor))
                    {
                        if (!string.IsNullOrEmpty(curTube.SampleNo))
                        {
                            format.Alignment = StringAlignment.Near;
                            graphics.DrawString(curTube.SampleNo, sampleNoFont, brush, rect, format);
                        }
                        
                        if (!string.IsNullOrEmpty(curTube.SerialNo))
                        {
                            format.Alignment = StringAlignment.Far;
                            graphics.DrawString(curTube.SerialNo, sampleNoFont, brush, rect, format);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
