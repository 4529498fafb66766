/*
 * A message form that closes itself as soon as it loses activation, for example on switching
 * windows.
 */
#region

using System;

#endregion

namespace LabXpertDmuClient
{
    public class ZoomTextForm : MsgForm
    {
        public ZoomTextForm(string title, string msg)
            : base(title, msg)
        {
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Close();
        }
    }
}
