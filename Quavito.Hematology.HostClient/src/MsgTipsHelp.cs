using System;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// Warp the MRToolTip control to show the messages.
    /// </summary>
    public class MsgTipsHelp : IDisposable
    {
        #region Constants

        /// <summary>
        /// Default display time of a tip in milliseconds (3 seconds). Every overload that takes no
        /// showTime uses it.
        /// </summary>
        private const int ShowTime = 3000;

        #endregion Constants

        #region Static Methods/Properties

        private static MsgTipsHelp instance;

        /// <summary>
        /// Gets a singleton of instance.
        /// </summary>
        public static MsgTipsHelp Instance
        {
            // Created on first access. Dispose clears the field, so the next access after Dispose
            // builds a fresh helper.
            get
            {
                if (instance == null)
                {
                    instance = new MsgTipsHelp();
                }
                return instance;
            }
        }

        #endregion Static Methods/Properties

        #region Fields

        private MRToolTip tipbox;

        private IWin32Window ownerCtrl;

        #endregion Fields

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~MsgTipsHelp()
        {
            Dispose(false);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the main window.
        /// </summary>
        public IWin32Window Owner
        {
            get { return ownerCtrl; }
            set
            {
                ownerCtrl = value;
            }
        }

        /// <summary>
        /// Gets the MRTooltip instance.
        /// </summary>
        protected MRToolTip TipBox
        {
            get
            {
                // Built lazily, and built again after OnCtrlDisposed or Dispose drops the old one.
                // ShowAlways lets the tip appear even when its form is not the active window.
                if (tipbox == null)
                {
                    tipbox = new MRToolTip();
                    tipbox.ReshowDelay = 10;
                    // A tooltip's colour is opaque: Windows drops the alpha, and Mono refuses
                    // a colour that has one.
                    tipbox.BackColor = Color.FromArgb(214, 111, 7);
                    tipbox.ShowAlways = true;
                }
                return tipbox;
            }
            set
            {
                tipbox = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Hides the tips.
        /// </summary>
        public void ClearShowTips()
        {
            // Reads the field rather than TipBox, so clearing never creates a tooltip just to hide
            // it.
            var toolTip = tipbox;
            if (toolTip == null) return;

            toolTip.RemoveAll();

            // Tag holds the control the last tip was shown on. It is cleared before hiding, so a
            // failed Hide cannot leave a stale reference behind.
            var owner = toolTip.Tag as Control;
            toolTip.Tag = null;
            if (owner == null) return;

            // The owner may be torn down between the checks and Hide. Such failures are only
            // traced, so clearing a tip never throws to the caller.
            try
            {
                // Unhooked first, so the owner's later disposal no longer disposes the tooltip
                // once the tip is gone.
                UnregisteDestroyEvent(owner);
                if (!owner.IsDisposed || owner.IsHandleCreated)
                {
                    toolTip.Hide(owner);
                }
            }
            catch (ObjectDisposedException ex)
            {
                Trace.TraceInformation(ex.Message + ex.StackTrace);
            }
            catch (InvalidOperationException ex)
            {
                Trace.TraceInformation(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Following the IDisposable protocol.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shows tips in desplay panel.
        /// </summary>
        /// <param name="ctrl">display panel.</param>
        /// <param name="strId">Resource-String message.</param>
        public void ShowTips(Control ctrl, string strId)
        {
            ShowTips(ctrl, strId, ShowTime);
        }

        /// <summary>
        /// Shows tips in desplay panel.
        /// </summary>
        /// <param name="needshow">Show or hide tips.</param>
        /// <param name="ctrl">Desplay panel.</param>
        /// <param name="strId">Resource-String message.</param>
        public void ShowTips(bool needshow, Control ctrl, string strId)
        {
            if (needshow)
            {
                ShowTips(ctrl, strId, ShowTime);
            }
        }

        /// <summary>
        /// Shows tips in desplay panel.
        /// </summary>
        /// <param name="ctrl">display panel.</param>
        /// <param name="strId">Resource-String message.</param>
        /// <param name="showTime">Tips show time, Unit:ms.</param>
        public void ShowTips(Control ctrl, string strId, int showTime)
        {
            // Cursor
            if (ctrl == null)
            {
                // Without a live control, the tip falls back to the cursor position.
                ShowTipsAtCursor(strId, showTime);
                return;
            }

            if (ctrl.IsDisposed)
            {
                ShowTipsAtCursor(strId, showTime);
                return;
            }

            // Other controls get the tip at their bottom-right corner, given in client
            // coordinates.
            if (!(ctrl is DataGridView))
            {
                ShowTips(ctrl, strId, ctrl.Width, ctrl.Height, showTime);
            }
            else
            {
                // Grids get an offset of 20 pixels from the top-left, or 0 on an axis shorter than
                // 20. A grid 15 wide and 100 high gives (0, 20).
                ShowTips(ctrl, strId, ctrl.Width >= 20 ? 20 : 0, ctrl.Height >= 20 ? 20 : 0, showTime);
            }
        }

        /// <summary>
        /// Shows tips at specified position.
        /// </summary>
        /// <param name="ctrl">The control launch the tips.</param>
        /// <param name="strId">Resource-String message.</param>
        /// <param name="xpos">x position.</param>
        /// <param name="ypos">y position.</param>
        public void ShowTips(Control ctrl, string strId, int xpos, int ypos)
        {
            ShowTips(ctrl, strId, xpos, ypos, ShowTime);
        }

        /// <summary>
        /// Shows tips at specified position.
        /// </summary>
        /// <param name="ctrl">The control launch the tips.</param>
        /// <param name="strId">Resource-String message.</param>
        /// <param name="xpos">x position.</param>
        /// <param name="ypos">y position.</param>
        /// <param name="showTime">Tips show time, Unit:ms.</param>
        public void ShowTips(Control ctrl, string strId, int xpos, int ypos, int showTime)
        {
            // An id with no resource text is shown as it stands, so plain text may be passed in
            // place of an id.
            var msg = ResManager.GetString(strId);
            if (string.IsNullOrEmpty(msg))
            {
                msg = strId;
            }
            ShowTips(ctrl, xpos, ypos, msg, showTime);
        }

        /// <summary>
        /// Shows tips at specified position.
        /// </summary>
        /// <param name="ctrl">The control launch the tips.</param>
        /// <param name="xpos">x position.</param>
        /// <param name="ypos">y position.</param>
        /// <param name="msg">The tips show text.</param>
        public void ShowTips(Control ctrl, int xpos, int ypos, string msg)
        {
            ShowTips(ctrl, xpos, ypos, msg, ShowTime);
        }

        /// <summary>
        /// Shows tips at specified position.
        /// </summary>
        /// <param name="ctrl">The control launch the tips.</param>
        /// <param name="xpos">x position.</param>
        /// <param name="ypos">y position.</param>
        /// <param name="msg">The tips show text.</param>
        /// <param name="showTime">Tips show time, Unit:ms.</param>
        public void ShowTips(Control ctrl, int xpos, int ypos, string msg, int showTime)
        {
            // Any previous tip is removed first, so at most one tip shows at a time. With an
            // unusable control the old tip is still cleared and nothing new appears.
            ClearShowTips();

            // A control without a window handle has no screen position to show the tip against.
            if (ctrl == null || ctrl.IsDisposed || !ctrl.IsHandleCreated)
            {
                return;
            }

            if (ctrl is DataGridView)
            {
                var gridview = ctrl as DataGridView;
                // The grid's own cell tooltips are turned off around Show so they do not take over
                // the tooltip. Afterwards the caller's setting is restored.
                var showToolTips = gridview.ShowCellToolTips;
                gridview.ShowCellToolTips = false;
                TipBox.Show(msg, ctrl, xpos, ypos, showTime);
                gridview.ShowCellToolTips = showToolTips;
            }
            else
            {
                TipBox.Show(msg, ctrl, xpos, ypos, showTime);
            }

            // The target is remembered in Tag for ClearShowTips, and its Disposed event disposes
            // the tooltip along with it.
            RegisteDestroyEvent(ctrl);
            TipBox.Tag = ctrl;
        }

        /// <summary>
        /// Display message with specified text and default caption.
        /// </summary>
        /// <param name="gridview">The control launch the tips.</param>
        /// <param name="colindex">Colume id.</param>
        /// <param name="rowindex">Row id.</param>
        /// <param name="strid"></param>
        public void ShowTips(DataGridView gridview, int colindex, int rowindex, string strid)
        {
            ShowTips(gridview, colindex, rowindex, strid, ShowTime);
        }

        /// <summary>
        /// Display message with specified text and default caption.
        /// </summary>
        /// <param name="needshow">Show or hide tips.</param>
        /// <param name="gridview">The control launch the tips.</param>
        /// <param name="colindex">Colume id.</param>
        /// <param name="rowindex">Row id.</param>
        /// <param name="strid"></param>
        public void ShowTips(bool needshow, DataGridView gridview, int colindex, int rowindex, string strid)
        {
            if (needshow)
            {
                ShowTips(gridview, colindex, rowindex, strid, ShowTime);
            }
        }

        /// <summary>
        /// Display message with specified text and default caption.
        /// </summary>
        /// <param name="gridview">The control launch the tips.</param>
        /// <param name="colindex">Colume id.</param>
        /// <param name="rowindex">Row id.</param>
        /// <param name="strid"></param>
        /// <param name="showTime">Tips show time, Unit:ms.</param>
        public void ShowTips(DataGridView gridview, int colindex, int rowindex, string strid, int showTime)
        {
            if (gridview == null)
            {
                ShowTipsAtCursor(strid, showTime);
                return;
            }

            // A row or column index at or past the grid's count falls back to a tip at the cursor.
            if (gridview == null || gridview.IsDisposed || gridview.RowCount <= rowindex || gridview.ColumnCount <= colindex)
            {
                ShowTipsAtCursor(strid, showTime);
                return;
            }
            ClearShowTips();

            var msg = ResManager.GetString(strid);
            var showToolTips = gridview.ShowCellToolTips;
            gridview.ShowCellToolTips = false;
            var cellRect = gridview.GetCellDisplayRectangle(colindex, rowindex, false);
            TipBox.Show(string.IsNullOrEmpty(msg) ? strid : msg, gridview, cellRect.Left, cellRect.Bottom, showTime);

            RegisteDestroyEvent(gridview);
            TipBox.Tag = gridview;
            gridview.ShowCellToolTips = showToolTips;
        }

        /// <summary>
        /// Display message with the empty-string resource id.
        /// </summary>
        /// <param name="ctrl">The control launch the tips.</param>
        public void ShowTips(Control ctrl)
        {
            ShowTips(ctrl, "IDS_QC_EMPTY_STRING");
        }

        /// <summary>
        /// Display message with the empty-string resource id.
        /// </summary>
        /// <param name="gridview">The control launch the tips.</param>
        /// <param name="colindex">Colume id.</param>
        /// <param name="rowindex">Row id.</param>
        public void ShowTips(DataGridView gridview, int colindex, int rowindex)
        {
            ShowTips(gridview, colindex, rowindex, "IDS_QC_EMPTY_STRING");
        }

        /// <summary>
        /// Shows the tips at the current cursor position.
        /// </summary>
        /// <param name="needshow">Show or hide tips.</param>
        /// <param name="strId">Resource-String message.</param>
        public void ShowTipsAtCursor(bool needshow, string strId)
        {
            if (needshow)
            {
                ShowTipsAtCursor(strId, ShowTime);
            }
        }

        /// <summary>
        /// Shows the tips at the current cursor position.
        /// </summary>
        /// <param name="strid">Resource-String message.</param>
        public void ShowTipsAtCursor(string strid)
        {
            ShowTipsAtCursor(strid, ShowTime);
        }

        /// <summary>
        /// Shows the tips at the current cursor position.
        /// </summary>
        /// <param name="strid">Resource-String message.</param>
        /// <param name="showTime">Tips show time, Unit:ms.</param>
        public void ShowTipsAtCursor(string strid, int showTime)
        {
            // Uses the first open form that is alive, has a handle, belongs to the calling thread
            // and has a name. If none qualifies, nothing is shown.
            var forms = Application.OpenForms;
            if (forms == null)
            {
                return;
            }

            Form topForm = null;
            foreach (Form frm in forms)
            {
                topForm = frm.TopLevelControl as Form;
                if (topForm != null && !topForm.IsDisposed && topForm.IsHandleCreated
                    && !topForm.InvokeRequired && !string.IsNullOrEmpty(frm.Name))
                {
                    // The screen cursor position is turned into client coordinates of that form
                    // and moved down by half the cursor height. A 32-pixel cursor puts the tip 16
                    // pixels lower.
                    var pt = Cursor.Position;
                    pt = frm.PointToClient(pt);
                    // Without a current cursor, the form's own cursor supplies the height.
                    if (Cursor.Current == null)
                    {
                        Cursor.Current = frm.Cursor;
                    }
                    pt.Y += Cursor.Current.Size.Height / 2;
                    ShowTips(frm, strid, pt.X, pt.Y, showTime);
                    break;
                }
            }
        }

        /// <summary>
        /// Display message box.
        /// </summary>
        /// <param name="text">Hint text id.</param>
        /// <param name="btns">Buttons types.</param>
        /// <returns>Specify the button clicked</returns>
        public virtual DialogResult ShowMessage(string text, MessageBoxButtons btns)
        {
            // Uses the note caption id as the title.
            return ShowMessage(text, "IDS_SET_NOTE", btns);
        }

        /// <summary>
        /// Display message box.
        /// </summary>
        /// <param name="text">Hint text id.</param>
        /// <param name="title">Caption id.</param>
        /// <param name="btns">Buttons types.</param>
        /// <returns>Specify the button clicked</returns>
        public virtual DialogResult ShowMessage(string text, string title, MessageBoxButtons btns)
        {
            return ShowMessage(Owner, text, title, btns);
        }

        /// <summary>
        /// Display message box.
        /// </summary>
        /// <param name="text">Hint text id.</param>
        /// <param name="title">Caption id.</param>
        /// <param name="btns">Buttons types.</param>
        /// <param name="defBtn">Default focus button for message box.</param>
        /// <returns>Specify the button clicked</returns>
        public virtual DialogResult ShowMessage(string text, string title, MessageBoxButtons btns, MessageBoxDefaultButton defBtn)
        {
            // Unlike the overload taking an owner, here the caller picks the default button.
            var notes = ResManager.GetStrOrId(text);
            var caption = ResManager.GetStrOrId(title);
            return MRMessageBox.Show(Owner, notes, caption, btns,
                btns == MessageBoxButtons.OK ? MessageBoxIcon.Information : MessageBoxIcon.Warning, defBtn);
        }

        /// <summary>
        /// Display message box.
        /// </summary>
        /// <param name="owner">message box owner.</param>
        /// <param name="text">Hint text id.</param>
        /// <param name="title">Caption id.</param>
        /// <param name="btns">Buttons types.</param>
        /// <returns>Specify the button clicked</returns>
        public virtual DialogResult ShowMessage(IWin32Window owner, string text, string title, MessageBoxButtons btns)
        {
            var notes = ResManager.GetString(text);
            var caption = ResManager.GetString(title);
            // OK-only boxes get the information icon and the first button as default. Any other
            // button set gets a warning icon and the second button as default, so for YesNo or
            // OKCancel pressing Enter picks No or Cancel.
            return MRMessageBox.Show(owner, !string.IsNullOrEmpty(notes) ? notes : text,
                !string.IsNullOrEmpty(caption) ? caption : title, btns,
                btns == MessageBoxButtons.OK ? MessageBoxIcon.Information : MessageBoxIcon.Warning,
                btns == MessageBoxButtons.OK ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// With YesNoCancel the third button, Cancel, is the default.
        /// </summary>
        public virtual DialogResult ShowAskSaveMsg()
        {
            return MRMessageBox.Show(ownerCtrl,
                ResManager.GetStrOrId("IDS_SET_SAVENOTES"),
                ResManager.GetStrOrId("IDS_MENU_SET"),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3);
        }

        /// <summary>
        /// Button3 stays the default whatever button set is passed.
        /// </summary>
        public virtual DialogResult ShowAskSaveMsg(MessageBoxButtons buttons)
        {
            return MRMessageBox.Show(ownerCtrl,
                ResManager.GetStrOrId("IDS_SET_SAVENOTES"),
                ResManager.GetStrOrId("IDS_MENU_SET"),
                buttons,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3);
        }

        public virtual DialogResult ShowAskSaveMsg(string strid, string titleid)
        {
            return MRMessageBox.Show(ownerCtrl,
                ResManager.GetStrOrId(strid),
                ResManager.GetStrOrId(titleid),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit Dispose; the finalizer path leaves
            // the tooltip alone. The tip is cleared while tipbox is still set, because
            // ClearShowTips reads that field.
            if (disposing)
            {
                ClearShowTips();
                // Lets Instance create a new helper after this one is disposed.
                instance = null;

                if (tipbox != null)
                {
                    tipbox.Dispose();
                    tipbox = null;
                }
            }
        }

        #region ReviseLog

        /// <summary>
        /// Handles the Disposed event of the owner control.
        /// </summary>
        /// <param name="sender">UI control.</param>
        /// <param name="e"></param>
        private void OnCtrlDisposed(object sender, EventArgs e)
        {
            UnregisteDestroyEvent(sender as Control);

            if (tipbox != null)
            {
                // The field is cleared before disposing, so later calls through TipBox build a
                // fresh tooltip instead of using the disposed one.
                var oldTipbox = tipbox;
                tipbox = null;
                oldTipbox.Dispose();
            }
        }

        private void RegisteDestroyEvent(Control ctrl)
        {
            // Removing first keeps repeated tips on the same control from attaching the handler
            // twice. Removing a handler that was never added does nothing.
            UnregisteDestroyEvent(ctrl);

            if (ctrl != null)
            {
                ctrl.Disposed += OnCtrlDisposed;
            }
        }

        private void UnregisteDestroyEvent(Control ctrl)
        {
            if (ctrl != null)
            {
                ctrl.Disposed -= OnCtrlDisposed;
            }
        }

        #endregion ReviseLog

        #endregion Methods
    }
}
