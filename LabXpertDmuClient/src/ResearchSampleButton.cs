/*
 * An image-only button that marks or unmarks a sample for research through ISampleViewModel and
 * edits its remark in a drop-down. The images come from one of two ImageSuit sets chosen by the
 * research tag. RefreshBackGround then picks the invalid, hover or normal image from Enabled and
 * mouseOn. Clicking an unmarked sample shows the marked images and opens the drop-down; when it
 * closes, Save writes the tag and remark and records the remark in LastRemarkConfig. Clicking a
 * marked sample clears the tag, after a confirmation if a remark exists. Resting on a marked
 * sample opens the drop-down after a 500 ms timer. SetViewModel must be called first; with no
 * model the button stays disabled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using System.Timers;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.ConfigService;
using Timer = System.Timers.Timer;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    public class ResearchSampleButton : MRLabel
    {
        #region 内嵌类及按键图片

        /// <summary>
        /// This is the button height; it also sets the drop-down's vertical offset in
        /// ShowRemarkDropDown.
        /// </summary>
        private const int BtnHeight = 23;
        private const int BtnWidth = 24;
        private ISampleViewModel sampleModel;
        /// <summary>
        /// This is true while the remark drop-down is open; it stops the hover timer from opening
        /// it again.
        /// </summary>
        private bool isAlreadyShow = false;
        private bool mouseOn = false;
        private Image normalImg;
        private Image floatImg;
        private Image invalidImg;
        /// <summary>
        /// A System.Timers.Timer fires on a worker thread, so its callback must marshal to the UI
        /// thread.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// The drop-down is created on first use and reused while it is not disposed.
        /// </summary>
        private ResearchRemarkDropDown remarkDropDown;
        #endregion

        #region button 属性 方法事件
        public ResearchSampleButton()
        {
            Height = BtnHeight;
            Width = BtnWidth;
            // The unmarked images are shown until a view model is supplied.
            RefreashBtnResearch(false);

            this.MouseHover += new EventHandler(ResearchSampleButton_MouseHover);
            this.MouseEnter += new EventHandler(ResearchSampleButton_MouseEnter);
            this.MouseLeave += new EventHandler(ResearchSampleButton_MouseLeave);
            this.Click += new EventHandler(ResearchSampleButton_Click);
        }

        /// <summary>
        /// 去掉按钮的Text
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new string Text
        {
            get { return base.Text; }
            // Any assigned value is discarded, so the button never shows text over its image.
            set { base.Text = string.Empty; }
        }

        public Image NormalImg
        {
            get { return this.normalImg; }
            set
            {
                // The background is refreshed only when the image reference changes.
                if (this.normalImg != value)
                {
                    this.normalImg = value;
                    RefreshBackGround();
                }
            }
        }
        public Image FloatImg
        {
            get { return this.floatImg; }
            set
            {
                if (this.floatImg != value)
                {
                    this.floatImg = value;
                    RefreshBackGround();
                }
            }
        }
        public Image InvalidImg
        {
            get { return this.invalidImg; }
            set
            {
                if (this.invalidImg != value)
                {
                    this.invalidImg = value;
                    RefreshBackGround();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (remarkDropDown != null)
            {
                // The Closed handler is detached and the field cleared, so a later
                // ShowRemarkDropDown would build a new drop-down.
                remarkDropDown.Closed -= OnRemarkDropDownClosed;
                remarkDropDown.Dispose();
                remarkDropDown = null;
            }
            base.Dispose(disposing);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // mouseOn is set before the base call, so the hover image is in place before
            // MouseEnter handlers such as ResearchSampleButton_MouseEnter run.
            mouseOn = true;
            RefreshBackGround();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOn = false;
            RefreshBackGround();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e == null)
            {
                return;
            }

            // This keeps mouseOn in step when moves are reported outside the client rectangle and
            // no MouseLeave arrives.
            if (ClientRectangle.Contains(e.Location))
            {
                if (!mouseOn)
                {
                    mouseOn = true;
                    RefreshBackGround();
                }
            }
            else
            {
                if (mouseOn)
                {
                    mouseOn = false;
                    RefreshBackGround();
                }
            }

        }

        protected void RefreshBackGround()
        {
            // A disabled button always shows the invalid image, whatever the hover state.
            if (!Enabled)
            {
                this.BackgroundImage = invalidImg;
            }
            else
            {
                if (mouseOn)
                {
                    this.BackgroundImage = floatImg;
                }
                else
                {
                    this.BackgroundImage = normalImg;
                }
            }
        }

        void ResearchSampleButton_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the button cancels any pending hover-triggered opening of the drop-down.
            StopAndReleaseTimer();
        }

        private class ImageSuit
        {
            private Image invalidImg;
            public Image InvalidImg
            {
                get { return this.invalidImg; }
                set { this.invalidImg = value; }
            }
            private Image normalImg;
            public Image NormalImg
            {
                get { return this.normalImg; }
                set { this.normalImg = value; }
            }
            private Image floatImg;
            public Image FloatImg
            {
                get { return this.floatImg; }
                set { this.floatImg = value; }
            }

        }
        
        /// <summary>
        /// Marked samples use the same image for normal and hover, so a marked button does not
        /// change on hover.
        /// </summary>
        private static ImageSuit markedImages = new ImageSuit {
            InvalidImg = Properties.Resources.ResearchTagFalse,
            NormalImg = Properties.Resources.ResearchTagTrue,
            FloatImg = Properties.Resources.ResearchTagTrue };

        /// <summary>
        /// Unmarked samples have a distinct hover image; both sets share the invalid image.
        /// </summary>
        private static ImageSuit nonMarkedImages = new ImageSuit
        {
            InvalidImg = Properties.Resources.ResearchTagFalse,
            NormalImg = Properties.Resources.ResearchTagFalse,
            FloatImg = Properties.Resources.ResearchTagFalseFloat
        };


        void ResearchSampleButton_Click(object sender, EventArgs e)
        {
            // Without research info the click does nothing.
            if (sampleModel != null
                && sampleModel.ViewModel != null
                && sampleModel.ViewModel.ResearchInfo != null)
            {
                if (sampleModel.ViewModel.ResearchInfo.ResearchTag)
                {
                    // The pending hover timer is stopped so the drop-down cannot open while the
                    // user decides.
                    StopAndReleaseTimer();
                    // Confirmation is asked only when a remark would be lost; an empty or null
                    // remark is cleared without a prompt.
                    if (!string.IsNullOrEmpty(sampleModel.ViewModel.ResearchInfo.ResearchRemark)
                    && MRMessageBox.Show(ResManager.GetStrOrId("IDS_RESEARCHINFO_CANCEL_BOOKMARK_TIP"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                    sampleModel.EditResearchInfo(new ResearchInfo { ResearchTag = false, ResearchRemark = String.Empty });
                    // The images are chosen again by re-reading the tag from the model.
                    RefreashBtnResearch();
                }
                else
                {
                    // The marked images are shown before anything is saved; if nothing is saved,
                    // the Closed handler resets them from the model.
                    RefreashBtnResearch(true);
                    ShowRemarkDropDown();
                }
            }
        }

        private void ShowRemarkDropDown()
        {
            if (remarkDropDown == null || remarkDropDown.IsDisposed)
            {
                remarkDropDown = new ResearchRemarkDropDown();
                remarkDropDown.Closed += OnRemarkDropDownClosed;
            }
            // The drop-down is pre-filled with the stored remark, or empty when there is no
            // research info.
            string txt = sampleModel == null || sampleModel.ViewModel == null
                || sampleModel.ViewModel.ResearchInfo == null ?
                string.Empty : sampleModel.ViewModel.ResearchInfo.ResearchRemark;
            remarkDropDown.ResearchRemark = txt;
            // The vertical position is this.Location.Y + BtnHeight - 7, that is 16 pixels below
            // the button's Location.Y.
            remarkDropDown.ShowDropDown(this, Left, this.Location.Y + BtnHeight - 7);
            isAlreadyShow = true;
        }

        private void OnRemarkDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            isAlreadyShow = false;
            // Closing the drop-down is the only path to Save, so remarkDropDown is set when Save
            // reads it.
            Save();
            // This shows the images for whatever tag the model now holds, undoing the click's
            // marked images if Save wrote nothing.
            RefreashBtnResearch();
        }

        void ResearchSampleButton_MouseEnter(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == null
                || sampleModel == null
                || sampleModel.ViewModel == null
                || sampleModel.ViewModel.ResearchInfo == null)
            {
                return;
            }

            // Nothing is scheduled while the drop-down is already open.
            if (isAlreadyShow)
            {
                return;
            }

            // Only marked samples open the drop-down on hover; unmarked ones get a tip in the
            // hover handler.
            if (!sampleModel.ViewModel.ResearchInfo.ResearchTag)
            {
                return;
            }

            // Any earlier timer is released so only one is ever pending.
            StopAndReleaseTimer();

            timer = new Timer(500);
            timer.Elapsed += new ElapsedEventHandler((object o, ElapsedEventArgs args) =>
            {
                // BeginInvoke runs the body on the UI thread, where the tag and the open state are
                // checked again, since either may have changed during the delay.
                this.BeginInvoke(new Action(() =>
                {
                    if (sampleModel.ViewModel.ResearchInfo.ResearchTag && !isAlreadyShow)
                    {
                        ShowRemarkDropDown();
                    }
                    // The timer is stopped after its first tick so it does not keep firing.
                    StopAndReleaseTimer();
                }));
            });
            timer.Start();
        }

        void ResearchSampleButton_MouseHover(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == null
                 || sampleModel == null
                 || sampleModel.ViewModel == null
                 || sampleModel.ViewModel.ResearchInfo == null)
            {
                return;
            }
            if (!sampleModel.ViewModel.ResearchInfo.ResearchTag)
            {
                // The tip is shown only for unmarked samples.
                MRMsgTipsHelp.Instance.ShowTips(control, ResManager.GetStrOrId("IDS_RESEARCHINFO_BOOKMARK_TIP"));
            }
        }

        void StopAndReleaseTimer()
        {
            if (timer != null)
            {
                // Stop, then Close to release the timer, then null, so the method can be called
                // again with no effect.
                timer.Stop();
                timer.Close();
                timer = null;
            }
        }
        void RefreashBtnResearch()
        {
            if (sampleModel == null || sampleModel.ViewModel == null || sampleModel.ViewModel.ResearchInfo == null)
            {
                // A model without research info disables the button, which then shows the invalid
                // image set.
                this.Enabled = false;
                RefreashBtnResearch(false);
            }
            else
            {
                this.Enabled = true;
                RefreashBtnResearch(sampleModel.ViewModel.ResearchInfo.ResearchTag);
            }
        }

        void RefreashBtnResearch(bool isBookmark)
        {
            // The three images are assigned through their properties, so each changed image
            // triggers RefreshBackGround.
            ImageSuit images = isBookmark ? markedImages : nonMarkedImages;
            InvalidImg = images.InvalidImg;
            NormalImg = images.NormalImg;
            FloatImg = images.FloatImg;
        }

        public void SetViewModel(ISampleViewModel model)
        {
            this.sampleModel = model;
            // This Enabled value is overwritten by RefreashBtnResearch, which also requires
            // ResearchInfo.
            this.Enabled = sampleModel != null && sampleModel.ViewModel != null;
            RefreashBtnResearch();
        }

        private void Save()
        {
            if (sampleModel == null || sampleModel.ViewModel == null || sampleModel.ViewModel.ResearchInfo == null)
            {
                return;
            }
            string researchRemark = remarkDropDown.ResearchRemark;
            // Save writes when the sample is not yet marked, even with an empty remark, or when
            // the remark differs from the stored remark after trimming. For example, stored "abc "
            // and entered "abc" count as equal, so nothing is written for a marked sample.
            if (!sampleModel.ViewModel.ResearchInfo.ResearchTag || researchRemark != (sampleModel.ViewModel.ResearchInfo.ResearchRemark ?? string.Empty).Trim())
            {
                sampleModel.EditResearchInfo(new ResearchInfo { ResearchTag = true, ResearchRemark = researchRemark });
                var config = ConfigProvider.ReadConfig<LastRemarkConfig>();
                // Every saved remark is also added to LastRemarkConfig, which is then written with
                // UpdateConfig(false).
                config.Add(researchRemark);
                config.UpdateConfig(false);
            }
        }

        #endregion
    }
}
