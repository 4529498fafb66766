using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Panel base that calls TimerSave once 20 s pass without UpdateLastCallTick, but only while
    /// the panel is enabled and active. Derived panels override TimerSave.
    /// </summary>
    public class OrderBase : Quavito.Hematology.PublicControls.ModulePanel
    {
        private System.Windows.Forms.Timer saveTimer;
        private System.ComponentModel.IContainer components;
        private int lastCallTick = Environment.TickCount;
        private bool isActive;
        public OrderBase()
        {
            InitializeComponent();
        }

        public void UpdateLastCallTick()
        {
            lastCallTick = Environment.TickCount;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // This is a Windows Forms timer, so its ticks, and therefore TimerSave, run on the UI
            // thread.
            saveTimer = new Timer();
            saveTimer.Tick += new EventHandler(OnSaveTimerTick);
            saveTimer.Interval = 5000;
            saveTimer.Start();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            saveTimer.Tick -= new EventHandler(OnSaveTimerTick);
            saveTimer.Stop();
            saveTimer.Dispose();
        }

        protected virtual void TimerSave()
        {
            // derived classes should implement the function
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            // Restart the idle period on entry so that a save does not fire right after coming
            // back.
            UpdateLastCallTick();
            isActive = true;
        }
        public override bool CanLeave()
        {
            // Auto-save stops as soon as leaving is requested, whatever base.CanLeave returns.
            // OnEnter turns it on again.
            isActive = false;
            return base.CanLeave();
        }

        private void OnSaveTimerTick(object sender, EventArgs e)
        {
            if (!Enabled || !isActive)
            {
                return;
            }
            // 5 sec check, 20 sec rule
            if (Environment.TickCount - lastCallTick > 20000)
            {
                TimerSave();
                // The next save then needs another 20 idle seconds.
                UpdateLastCallTick();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
