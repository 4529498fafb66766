/*
 * A user control meant to be hosted as the content of a TabPage inside a TabPanelContainer, and it
 * enforces that placement whenever its parent changes. It tracks whether it is the top page and
 * whether it is attached to the app. It offers empty virtual hooks for derived pages: loading
 * texts before Load, checking whether the page may be left, and attach and detach. The top-page
 * flag changes only through SetTopVisiableState, which raises TopStateChanged only on a real
 * change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class TabPanel : UserControl, ITabPanel, ISwitchable, ILocalizable, IAppViewBinding
    {
        private bool istoppage;

        private System.ComponentModel.IContainer components;

        public TabPanel()
        {
            this.InitializeComponent();
        }

        public event EventHandler<EventArgs> TopStateChanged;

        /// <summary>
        /// Hidden from the designer's property grid and from IntelliSense; its behaviour is
        /// unchanged.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        public virtual bool IsTopPage
        {
            get { return this.istoppage; }
        }

        public bool IsAttachApp
        {
            get;
            private set;
        }

        public virtual void LoadCtrlsText()
        {
        }

        /// <summary>
        /// By default the page can always be left; derived pages override this to refuse.
        /// </summary>
        public virtual bool CanLeave()
        {
            return true;
        }

        /// <summary>
        /// The flag is set before OnAttachApp and cleared after OnDetachApp, so overrides of both
        /// hooks see IsAttachApp as true.
        /// </summary>
        public void AttachApp()
        {
            this.IsAttachApp = true;
            this.OnAttachApp();
        }

        public void DetachApp()
        {
            this.OnDetachApp();
            this.IsAttachApp = false;
        }

        //viewmanager权限初始化时，遍历所有TabPages
        internal void SetTopVisiableState(bool topVisiable)
        {
            // A value equal to the current one is ignored, so repeated calls with the same state
            // raise no event.
            if (topVisiable != this.istoppage)
            {
                this.istoppage = topVisiable;
                this.OnTopPageStateChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnAttachApp()
        {
        }

        protected virtual void OnDetachApp()
        {
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            //注意：不能移到构造函数中，此时Parent还是null
            if (!DesignMode && this.Parent != null)
            {
                // Design mode and a null parent, as on removal, are let through. Any other parent
                // must be a TabPage whose own parent is a TabPanelContainer, or the change throws.
                if (!(this.Parent is TabPage) || !(this.Parent.Parent is TabPanelContainer))
                {
                    throw new InvalidOperationException("Parent's type must be TabPage");
                }
            }
        }

        protected virtual void OnTopPageStateChanged(EventArgs e)
        {
            if (this.TopStateChanged != null)
            {
                this.TopStateChanged(this, e);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Texts load before base.OnLoad so that Load subscribers already see them.
            LoadCtrlsText();

            base.OnLoad(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "MRTabPage";
            this.Size = new System.Drawing.Size(463, 298);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
