/*
 * MRUserControl is a base user control that cannot be selected, is double-buffered and does not
 * auto-scale, and it gives subclasses three hooks. LoadCtrlsText runs on every load. AttachApp and
 * DetachApp call OnAttachApp and OnDetachApp and keep IsAttachApp up to date. Any change of
 * background colour is turned back to Transparent.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class MRUserControl : UserControl, ILocalizable, IAppViewBinding
    {
        private IContainer components;

        public MRUserControl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.Selectable, false);
            DoubleBuffered = true;
            // This runs after InitializeComponent, which sets Font scaling, so None is the value
            // that remains.
            AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// 屏蔽背景色设置
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        public bool IsAttachApp { get; private set; }

        public virtual void LoadCtrlsText()
        {
        }

        public void AttachApp()
        {
            // IsAttachApp is already true when OnAttachApp runs and is still true while
            // OnDetachApp runs, so both hooks see the attached state.
            IsAttachApp = true;
            OnAttachApp();
        }
                
        public void DetachApp()
        {
            OnDetachApp();
            IsAttachApp = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadCtrlsText();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Assigning Transparent raises this event once more, but that second pass assigns the
            // same value, which raises no further change, so the recursion stops.
            BackColor = Color.Transparent;
        }

        protected virtual void OnAttachApp()
        {
        }

        protected virtual void OnDetachApp()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MRUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MRUserControl";
            this.Size = new System.Drawing.Size(649, 434);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
