/*
 * A module panel that listens to SizeHelper's AdjustSizeChanged only while it has a window handle.
 * Subclasses override OnSizeHelperAdjustSizeChanged to react to size adjustments.
 */
using System;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class SizeSensoryModulePanel: ModulePanel
    {
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.RegisterSizeHelperEvents();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            this.UnregisterSizeHelperEvents(); 
        }
        protected virtual void OnSizeHelperAdjustSizeChanged(object sender, SizeEventArgs e)
        {

        }
        private void RegisterSizeHelperEvents()
        {
            // Removing the handler first keeps a single subscription even when the handle is
            // created again.
            this.UnregisterSizeHelperEvents();
            SizeHelper.Instance.AdjustSizeChanged += OnSizeHelperAdjustSizeChanged;
        }
        private void UnregisterSizeHelperEvents()
        {
             SizeHelper.Instance.AdjustSizeChanged -= OnSizeHelperAdjustSizeChanged;
        }
    }
}
