/*
 * A label that shows only an image, picked from five image properties by its LampState. Text is
 * always stored empty and AutoSize always stays false. Setting LampState refreshes the image and
 * resets the background to transparent. Assigning an image property does not refresh the display,
 * so set LampState afterwards. The constructor sets Off before any image is assigned.
 */
using Quavito.Hematology.PublicControls;
using System.ComponentModel;
using System.Drawing;

namespace LabXpertDmuClient
{
    public class CommLamp : MRLabel
    {
        private LampState lampState;

        public CommLamp()
        {
            LampState = LampState.Off;
            this.AutoSize = false;
        }

        public LampState LampState
        {
            get { return this.lampState; }
            set
            {
                this.lampState = value;
                this.UpdateLamp();

                // The background is made transparent again on every state change.
                this.BackColor = Color.Transparent;
            }
        }

        [Browsable(false)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                // Any value passed in is ignored, so the label keeps its fixed size.
                base.AutoSize = false;
            }
        }


        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Any text passed in is discarded, so only the image is shown.
                base.Text = string.Empty;
            }
        }

        /// <summary>
        /// 可见时
        /// </summary>
        public Image OnImage { get; set; }

        /// <summary>
        /// 不可见时
        /// </summary>
        public Image OffImage { get; set; }

        /// <summary>
        /// 发生错误
        /// </summary>
        public Image ErrorImage { get; set; }

        /// <summary>
        /// 处理中
        /// </summary>
        public Image BusyImage { get; set; }

        /// <summary>
        /// 部分可用
        /// </summary>
        public Image PartOnImage { get; set; }

        /// <summary>
        /// 状态更新
        /// </summary>
        private void UpdateLamp()
        {
            this.ImageAlign = ContentAlignment.TopCenter;
            // A state with no matching case leaves the previous image in place.
            switch (this.lampState)
            {
                case LampState.On: this.Image = this.OnImage; break;
                case LampState.Off: this.Image = this.OffImage; break;
                case LampState.Busy: this.Image = this.BusyImage; break;
                case LampState.PartOn: this.Image = this.PartOnImage; break;
                case LampState.Error: this.Image = this.ErrorImage; break;
            }
        }
    }
}
