using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Base panel of a module screen. The panel switching it is told when it becomes the shown
    /// module (EnterModule) and when it stops being shown (LeaveModule), and may refuse a switch
    /// through CanLeave. Subclasses override the enter, leave, attach, detach and text hooks.
    /// </summary>
    public class ModulePanel : UserControl, ISwitchable, ILocalizable, IAppViewBinding
    {
        public ModulePanel()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// True from EnterModule until the next LeaveModule.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Isactive { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAttachApp { get; private set; }

        public virtual void LoadCtrlsText()
        {
        }

        public virtual bool CanLeave()
        {
            return true;
        }

        public void EnterModule()
        {
            // Active is set first, so OnEnter overrides already see the panel as shown.
            this.Isactive = true;
            this.OnEnter();
        }

        public void LeaveModule()
        {
            this.OnLeave();
            this.Isactive = false;
        }

        public void AttachApp()
        {
            // Set before OnAttachApp and cleared after OnDetachApp, so both hooks see true.
            this.IsAttachApp = true;
            this.OnAttachApp();
        }

        public void DetachApp()
        {
            this.OnDetachApp();
            this.IsAttachApp = false;
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnLeave()
        {
        }

        protected virtual void OnAttachApp()
        {
        }

        protected virtual void OnDetachApp()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            // Texts are loaded before base.OnLoad, so Load handlers already see them.
            this.LoadCtrlsText();
            base.OnLoad(e);
        }
    }
}
