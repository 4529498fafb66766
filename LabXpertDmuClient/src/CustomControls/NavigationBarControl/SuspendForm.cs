/*
 * A small borderless form holding two image buttons, only one of them visible at a time, that
 * toggles between an extended and a shrunk state. The private isExtend flag is the single source
 * of truth. IsExtend, the constructor and each button click all route through UpdateState, which
 * shows the shrink button while extended and the extend button while shrunk. A click flips the
 * flag first and then raises the form's own Click, so subscribers read the new state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    public partial class SuspendForm : Form
    {
        /// <summary>
        /// Starts true, so a new form shows only the shrink button once the constructor applies it.
        /// </summary>
        private bool isExtend = true;

        /// <summary>
        /// The Shrink images belong to the button that is visible while the form is extended.
        /// </summary>
        public Image ShrinkAvaiableImg
        {
            get
            {
                return this.buttonShrink.AvaiableImg;
            }
            set
            {
                this.buttonShrink.AvaiableImg = value;
            }
        }
        public Image ShrinkFocusImg
        {
            get
            {
                return this.buttonShrink.FocusImg;
            }
            set
            {
                this.buttonShrink.FocusImg = value;
            }
        }
        public Image ShrinkFloatImg
        {
            get
            {
                return this.buttonShrink.FloatImg;
            }
            set
            {
                this.buttonShrink.FloatImg = value;
            }
        }
        public Image ShrinkInvalidImg
        {
            get
            {
                return this.buttonShrink.InvalidImg;
            }
            set
            {
                this.buttonShrink.InvalidImg = value;
            }
        }
        public Image ShrinkPressImg
        {
            get
            {
                return this.buttonShrink.PressImg;
            }
            set
            {
                this.buttonShrink.PressImg = value;
            }
        }

        /// <summary>
        /// The Extend images belong to the button that is visible while the form is shrunk.
        /// </summary>
        public Image ExtendAvaiableImg
        {
            get
            {
                return this.buttonExtend.AvaiableImg;
            }
            set
            {
                this.buttonExtend.AvaiableImg = value;
            }
        }
        public Image ExtendFocusImg
        {
            get
            {
                return this.buttonExtend.FocusImg;
            }
            set
            {
                this.buttonExtend.FocusImg = value;
            }
        }
        public Image ExtendFloatImg
        {
            get
            {
                return this.buttonExtend.FloatImg;
            }
            set
            {
                this.buttonExtend.FloatImg = value;
            }
        }
        public Image ExtendInvalidImg
        {
            get
            {
                return this.buttonExtend.InvalidImg;
            }
            set
            {
                this.buttonExtend.InvalidImg = value;
            }
        }
        public Image ExtendPressImg
        {
            get
            {
                return this.buttonExtend.PressImg;
            }
            set
            {
                this.buttonExtend.PressImg = value;
            }
        }


        /// <summary>
        /// Setting goes through UpdateState, so button visibility always follows the flag.
        /// Assigning the current value again just reapplies it.
        /// </summary>
        public bool IsExtend
        {
            get
            {
                return this.isExtend;
            }
            set
            {
                this.UpdateState(value);
            }
        }
        public bool IsShrink
        {
            get
            {
                return !this.IsExtend;
            }
        }

        public SuspendForm()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because the buttons do not exist before it and
            // the designer leaves both visible.
            this.UpdateState();
        }

        private void UpdateState(bool state)
        {
            this.isExtend = state;
            this.UpdateState();
        }
        private void UpdateState()
        {
            if (this.isExtend)
            {
                this.buttonShrink.Visible = true;
                this.buttonExtend.Visible = false;
            }
            else
            {
                this.buttonShrink.Visible = false;
                this.buttonExtend.Visible = true;
            }
        }

        /// <summary>
        /// Both buttons share this handler. The clicked one is always the visible one, so toggling
        /// the flag is enough without checking sender.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            this.UpdateState(!this.isExtend);
            // Raises the form's Click with the form as sender after the toggle, so handlers see
            // the updated IsExtend.
            this.InvokeOnClick(this, e);
        }
    }
}
