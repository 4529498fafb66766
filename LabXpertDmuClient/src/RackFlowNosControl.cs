/*
 * Draws a fixed-size rack strip of ten tube positions, showing each tube's flow number and a tube
 * image, with one tube highlighted. SetData stores an identifier and the rack data, then
 * invalidates so OnPaint redraws from them. OnPaint looks up each tube position by number and
 * prefers an entry whose identifier equals the stored one. That tube gets the selected image,
 * raised higher than the others. The rack background image comes from InitializeComponent, and the
 * fonts held in fields are released in Dispose.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RackFlowNosControl : MRUserControl
    {
        private const int RackWidth = 80;

        private const int TubeWidth = 62;

        private const int BlockHeight = 27;

        private const int RackHeight = 53;

        private const int TubeCount = 10;

        private const int WholeWidth = 704;

        private const int WholeHeight = 140;

        private const int Bottom1 = 12;

        private const int Bottom2 = 26;

        private string curInvalidId;

        private RackFlowNos flowNos;

        private IContainer components;

        private Image tubeNormalImg = Properties.Resources.TubeNormal;

        private Image tubeSelectImg = Properties.Resources.TubeSelect;

        private Font Arial16 = LabXpertThemeManager.GetFont("Arial", 16f, FontStyle.Regular, GraphicsUnit.Pixel);

        private Font Arial32 = LabXpertThemeManager.GetFont("Arial", 32f, FontStyle.Regular, GraphicsUnit.Pixel);

        public RackFlowNosControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent and replaces the designer size of 467x128 with
            // 704x140. Setting the minimum and maximum to the same size locks it, so the pixel
            // layout in OnPaint always matches the control's bounds.
            base.Size = new Size(704, 140);
            MaximumSize = (MinimumSize = base.Size);
            // The control is not selectable, so it does not take focus when shown inside a
            // drop-down.
            SetStyle(ControlStyles.Selectable, value: false);
        }

        /// <summary>
        /// The stored values are used only by OnPaint. Invalidate queues a repaint and does not
        /// draw immediately.
        /// </summary>
        public void SetData(string invalidId, RackFlowNos rackFlowNos)
        {
            curInvalidId = invalidId;
            flowNos = rackFlowNos;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is drawn unless there is a non-empty identifier and at least one tube entry.
            // Otherwise only the background shows.
            if (!string.IsNullOrEmpty(curInvalidId) && flowNos != null && flowNos.FlowNoInfos != null && flowNos.FlowNoInfos.Count != 0)
            {
                List<TubeFlowNoInfo> flowNoInfos = flowNos.FlowNoInfos;
                // The container saves the graphics state, so the quality settings below are undone
                // at EndContainer and do not leak into later painting.
                GraphicsContainer state = e.Graphics.BeginContainer();
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                using (StringFormat format = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                {
                    using (SolidBrush textBrush = new SolidBrush(LabXpertColorTable.Instance.OperatorForeColorLight))
                    {
                        // The header cell matches one tube column in height. Shrinking it by 1
                        // pixel on each side leaves a 1-pixel gap before the filled label.
                        Rectangle barCodeRect = new Rectangle(0, 1, 80, 27);
                        barCodeRect.Inflate(-1, -1);
                        textBrush.Color = LabXpertColorTable.Instance.TubeLabelColor;
                        e.Graphics.FillRectangle(textBrush, barCodeRect);
                        textBrush.Color = LabXpertColorTable.Instance.OperatorForeColorLight;
                        e.Graphics.DrawString(ResManager.GetStrOrId("IDS_LIST_LISNO"), LabXpertThemeManager.GetLanguageFont(13f, FontStyle.Regular, GraphicsUnit.Pixel), textBrush, barCodeRect, format);
                        // The rack number sits in the bottom 53 pixels, starting at y=87 for a
                        // height of 140. It is widened by 3 pixels on each side, from x=-3 to 83,
                        // so wide numbers get extra room.
                        Rectangle rackRect = new Rectangle(0, base.Height - 53, 80, 53);
                        rackRect.Inflate(3, 0);
                        e.Graphics.DrawString(flowNos.RackNo, Arial32, textBrush, rackRect, format);
                        // Tube columns start right after the 80-pixel rack column and step 62
                        // pixels per tube. The tenth tube spans x=638 to 700, inside the 704
                        // width.
                        Rectangle tubeRect = new Rectangle(80, 1, 62, 27);
                        for (int index = 0; index < 10; index++)
                        {
                            // Tube numbers are matched as strings from 1 to 10. For index 2, an
                            // entry with TubeNo "3" and the current identifier wins; otherwise the
                            // first entry with TubeNo "3" is used. A position with no entry is
                            // left blank.
                            TubeFlowNoInfo tubeFlowNoInfo = flowNoInfos.FirstOrDefault((TubeFlowNoInfo t) => t.TubeNo == (index + 1).ToString() && t.Identifier == curInvalidId) ?? flowNoInfos.FirstOrDefault((TubeFlowNoInfo t) => t.TubeNo == (index + 1).ToString());
                            if (tubeFlowNoInfo != null)
                            {
                                Rectangle flowRect = tubeRect;
                                flowRect.Inflate(-1, -1);
                                if (!string.IsNullOrEmpty(tubeFlowNoInfo.FlowNo))
                                {
                                    textBrush.Color = LabXpertColorTable.Instance.TubeLabelColor;
                                    e.Graphics.FillRectangle(textBrush, flowRect);
                                    textBrush.Color = LabXpertColorTable.Instance.OperatorForeColorLight;
                                    e.Graphics.DrawString(tubeFlowNoInfo.FlowNo, Arial16, textBrush, flowRect, format);
                                }
                                Image image = (tubeFlowNoInfo.Identifier == curInvalidId) ? tubeSelectImg : tubeNormalImg;
                                // The selected tube's image sits 26 pixels above the bottom
                                // instead of 12, so it appears raised by 14 pixels.
                                int bottomOffset = (tubeFlowNoInfo.Identifier == curInvalidId) ? 26 : 12;
                                // The image is centred in its 62-pixel column with a 1-pixel shift
                                // right. Its bottom edge is placed at the control height minus the
                                // offset.
                                Rectangle rect = new Rectangle(tubeRect.Left + (tubeRect.Width - image.Width) / 2 + 1, base.Height - bottomOffset - image.Height, image.Width, image.Height);
                                DrawHelper.DrawImage(e.Graphics, image, rect, ContentAlignment.MiddleCenter);
                            }
                            tubeRect.X += 62;
                        }
                    }
                }
                e.Graphics.EndContainer(state);
            }
        }

        /// <summary>
        /// Both fonts are disposed whatever the value of disposing. They are nulled so a second
        /// call skips them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Arial16 != null)
            {
                Arial16.Dispose();
                Arial16 = null;
            }
            if (Arial32 != null)
            {
                Arial32.Dispose();
                Arial32 = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.None;
            BackgroundImage = Properties.Resources.Rack;
            base.Name = "RackFlowNosControl";
            base.Size = new Size(467, 128);
            ResumeLayout(false);
        }
    }
}
