/*
 * Shows short-lived tip balloons beside a control, below a grid cell or at the mouse cursor, and
 * shows message boxes whose text and title are looked up through ResManager, falling back to the
 * id itself when the lookup is empty. One shared instance is reached through Instance, and its
 * MRToolTip is created lazily by TipBox. Each path that shows a tip first calls ClearShowTips. It
 * then stores the target control in the tooltip's Tag and subscribes to that control's Disposed
 * event. ClearShowTips later reads Tag to hide the tip and remove the subscription.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
	public class MRMsgTipsHelp:IDisposable
	{
		/// <summary>
		/// Backing field for Instance; Dispose(true) resets it to null, so the next Instance read
		/// builds a fresh helper.
		/// </summary>
		private static MRMsgTipsHelp instance;
		~MRMsgTipsHelp()
		{
			Dispose(false);
		}

		public static MRMsgTipsHelp Instance 
		{
			get 
			{
				if(instance == null)
				{
					instance = new MRMsgTipsHelp();
				}
				return instance; 
			}
		}
		/// <summary>
		/// Default display time in milliseconds, passed on by every overload that takes no
		/// showTime.
		/// </summary>
		const int ShowTime = 3000;
		MRToolTip tipbox = null;
		private IWin32Window ownerCtrl = null;
		public IWin32Window Owner
		{
			get { return this.ownerCtrl; }
			set { this.ownerCtrl = value; }
		}
		#region Message
		/// <summary>
		/// Created on first use, so the tooltip is only built once a tip is shown; OnCtrlDisposed
		/// and Dispose null the field, and the next read builds a new one.
		/// </summary>
		protected MRToolTip TipBox
		{
			get
			{
				if (tipbox == null)
				{
					tipbox = new MRToolTip();
					tipbox.ReshowDelay = 10;
					// A tooltip draws its colour opaque; Mono's tip window refuses one with alpha.
					tipbox.BackColor = Color.FromArgb(214,111,7);
					tipbox.ShowAlways = true;
				}
				return tipbox;
			}
			set { tipbox = value; }
		}

		public void ClearShowTips()
		{
			// Reads the field rather than TipBox so that clearing never creates a tooltip that
			// does not exist yet.
			ToolTip tip = this.tipbox;
			if (tip == null)
			{
				return;
			}
			tip.RemoveAll();
			// Tag holds the control last given a tip; it is cleared before hiding so a failed hide
			// cannot leave it set.
			Control ctrl = tip.Tag as Control;
			tip.Tag = null;
			if(ctrl == null)
			{
				return;
			}
			try
			{
				this.UnregisteDestroyEvent(ctrl);
				if (!ctrl.IsDisposed || ctrl.IsHandleCreated)
				{
					tip.Hide(ctrl);
				}
			}
			catch (ObjectDisposedException ex)
			{
				Trace.TraceInformation(ex.Message + ex.StackTrace);
			}
			catch (InvalidOperationException ex)	// 控件长度或高度 < 16
			{
				Trace.TraceInformation(ex.Message + ex.StackTrace);
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void ShowTips(Control ctrl, string strId)
		{
			this.ShowTips(ctrl, strId, ShowTime);
		}
		/// <summary>
		/// A null or disposed control redirects to the cursor. For a DataGridView the tip sits 20
		/// pixels in from the top-left, or at 0 on an axis shorter than 20 (width 150, height 10
		/// gives (20, 0)). Any other control gets it at its bottom-right corner (Width, Height).
		/// </summary>
		public void ShowTips(Control ctrl, string strId, int showTime)
		{
			if (ctrl == null)
			{
				this.ShowTipsAtCursor(strId, showTime);
				return;
			}
			if (ctrl.IsDisposed)
			{
				this.ShowTipsAtCursor(strId, showTime);
				return;
			}
			if(ctrl is DataGridView)
			{
				this.ShowTips(ctrl, strId, ctrl.Width>=20?20:0, ctrl.Height>=20?20:0, showTime);
			}
			else
			{
				this.ShowTips(ctrl, strId, ctrl.Width, ctrl.Height, showTime);
			}
		}
		public void ShowTips(Control ctrl, string strId, int xpos, int ypos)
		{
			this.ShowTips(ctrl, strId, xpos, ypos, ShowTime);
		}
		public void ShowTips(Control ctrl, string strId, int xpos, int ypos, int showTime)
		{
			string msg = Quavito.Hematology.Utility.ResManager.GetString(strId);
			// A missing resource shows the id itself, so "IDS_INVALID_INPUT" with no entry appears
			// literally.
			msg = string.IsNullOrEmpty(msg) ? strId : msg ;
			this.ShowTips(ctrl, xpos, ypos, msg, showTime);
		}

		public void ShowTips(Control ctrl, int xpos, int ypos, string msg)
		{
			this.ShowTips(ctrl, xpos, ypos, msg, ShowTime);
		}
		public void ShowTips(Control ctrl, int xpos, int ypos, string msg, int showTime)
		{
			// The previous tip is cleared before the checks, so a control that is disposed or has
			// no handle yet still removes the old tip but shows nothing.
			this.ClearShowTips();
			if (ctrl == null || ctrl.IsDisposed || !ctrl.IsHandleCreated)
			{
				return;
			}
			DataGridView grdv = ctrl as DataGridView;
			if(grdv == null)
			{
				this.TipBox.Show(msg, ctrl, xpos, ypos, showTime);
			}
			else
			{
				// The grid's own cell tooltips are switched off while this tip is shown, and the
				// caller's setting is put back afterwards.
				bool prevgdstate = grdv.ShowCellToolTips;
				grdv.ShowCellToolTips = false;
				this.TipBox.Show(msg, ctrl, xpos, ypos, showTime);
				grdv.ShowCellToolTips = prevgdstate;
			}
			// Registering and setting Tag after Show ties the tip to this control for
			// ClearShowTips and OnCtrlDisposed.
			this.RegisteDestroyEvent(ctrl);
			this.TipBox.Tag = ctrl;
		}
		public void ShowTips(DataGridView gridview, int colindex, int rowindex, string strid)
		{
			this.ShowTips(gridview, colindex, rowindex, strid, ShowTime);
		}
		public void ShowTips(DataGridView gridview, int colindex, int rowindex, string strid, int showTime)
		{
			if(gridview == null)
			{
				this.ShowTipsAtCursor(strid, showTime);
				return;
			}
			// Only indexes past the end fall back to the cursor; the cell's display rectangle then
			// places the tip at the cell's left edge, just under its bottom.
			if (gridview == null || gridview.IsDisposed || gridview.RowCount <= rowindex || gridview.ColumnCount <= colindex)
			{
				this.ShowTipsAtCursor(strid, showTime);
				return;
			}
			this.ClearShowTips();
			string msg = Quavito.Hematology.Utility.ResManager.GetString(strid);
			bool prevgdstate = gridview.ShowCellToolTips;
			gridview.ShowCellToolTips = false;
			Rectangle cellrect = gridview.GetCellDisplayRectangle(colindex, rowindex, false);
			this.TipBox.Show(string.IsNullOrEmpty(msg) ? strid : msg, gridview, cellrect.X, cellrect.Bottom, showTime);
			this.RegisteDestroyEvent(gridview);
			this.TipBox.Tag = gridview;
			gridview.ShowCellToolTips = prevgdstate;
		}

		public void ShowTips(Control ctrl)
		{
			this.ShowTips(ctrl, "IDS_INVALID_INPUT");
		}
		public void ShowTips(DataGridView gridview, int colindex, int rowindex)
		{
			this.ShowTips(gridview, colindex, rowindex, "IDS_INVALID_INPUT");
		}

		/// <summary>
		/// 在当前光标的位置显示气泡框
		/// </summary>
		/// <param name="strid"></param>
		public void ShowTipsAtCursor(string strid)
		{
			this.ShowTipsAtCursor(strid, ShowTime);
		}

		/// <summary>
		/// Picks the first form that has a handle, is on this thread (InvokeRequired false) and has
		/// a non-empty Name. A later eligible form containing focus replaces it and ends the
		/// search. With no such form nothing is shown.
		/// </summary>
		public void ShowTipsAtCursor(string strid, int showTime)
		{
			FormCollection forms = Application.OpenForms;
			if (forms == null)
			{
				return;
			}
			Form softwindow = null;
			foreach (Form frm in forms)
			{
				if (frm == null || frm.IsDisposed || !frm.IsHandleCreated)
				{
					continue;
				}
				if (frm.InvokeRequired)
				{
					continue;
				}
				if (string.IsNullOrEmpty(frm.Name))
				{
					continue;
				}
				if (softwindow == null)
				{
					softwindow = frm;
					continue;
				}
				if (frm.ContainsFocus)
				{
					softwindow = frm;
					break;
				}
			}
			if (softwindow == null)
			{
				return;
			}
			Point posnow = System.Windows.Forms.Cursor.Position;
			posnow = softwindow.PointToClient(posnow);
			// When no current cursor is set, the form's cursor is used so its size can be read
			// below.
			if (System.Windows.Forms.Cursor.Current == default(Cursor))
			{
				System.Windows.Forms.Cursor.Current = softwindow.Cursor;
			}
			// Drops the tip by half the cursor height, so a 32-pixel cursor moves it 16 pixels
			// down.
			posnow.Y = posnow.Y + System.Windows.Forms.Cursor.Current.Size.Height / 2;
			this.ShowTips(softwindow, strid, posnow.X, posnow.Y, showTime);
		}
		#endregion

		#region
		/// <summary>
		/// 提示框
		/// </summary>
		/// <param name="text"></param>
		/// <param name="btns"></param>
		/// <returns></returns>
		public virtual DialogResult ShowMessage(string text, MessageBoxButtons btns)
		{
			return this.ShowMessage(text, "IDS_SET_NOTE", btns);
		}

		/// <summary>
		/// 提示框
		/// </summary>
		/// <param name="text"></param>
		/// <param name="title"></param>
		/// <param name="btns"></param>
		/// <returns></returns>
		public virtual DialogResult ShowMessage(string text, string title, MessageBoxButtons btns)
		{
			return ShowMessage(this.Owner, text, title, btns);
		}
		/// <summary>
		/// 提示消息框
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="text"></param>
		/// <param name="title"></param>
		/// <param name="btns"></param>
		/// <returns></returns>
		public virtual DialogResult ShowMessage(IWin32Window owner, string text, string title, MessageBoxButtons btns)
		{
			string msg = Quavito.Hematology.Utility.ResManager.GetString(text);
            string titleMsg = Quavito.Hematology.Utility.ResManager.GetString(title);
			// MessageBoxButtons.OK is the only value below OKCancel. OK therefore gets the
			// Information icon with the first button as default, while every other button set gets
			// Warning with the second button as default.
			return MRMessageBox.Show(owner, string.IsNullOrEmpty(msg) ? text : msg, string.IsNullOrEmpty(titleMsg) ? title : titleMsg, btns
				, btns < MessageBoxButtons.OKCancel ? MessageBoxIcon.Information : MessageBoxIcon.Warning, btns < MessageBoxButtons.OKCancel ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
		}

		/// <summary>
		/// 显示询问保存数据是否保存消息框
		/// </summary>
		/// <returns></returns>
		public virtual DialogResult ShowAskSaveMsg()
		{
			// The third button is the default, so Enter on a YesNoCancel box answers Cancel.
			return MRMessageBox.Show(this.ownerCtrl, Utility.ResManager.GetStrOrId("IDS_SET_SAVENOTES"), Utility.ResManager.GetStrOrId("IDS_MENU_SET"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
		}

		/// <summary>
		/// 显示询问保存数据是否保存消息框
		/// </summary>
		/// <returns></returns>
		public virtual DialogResult ShowAskSaveMsg(string strid, string titleid)
		{
			return MRMessageBox.Show(this.ownerCtrl, Utility.ResManager.GetStrOrId(strid), Utility.ResManager.GetStrOrId(titleid), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
		}
		#endregion
		/// <summary>
		/// 释放
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				this.ClearShowTips();
				Interlocked.Exchange<MRMsgTipsHelp>(ref instance, null);
				if(this.tipbox != null)
				{
					this.tipbox.Dispose();
					this.tipbox = null;
				}
			}
		}

		// 打开气泡框的控件被销毁后便自动隐藏此控件 -- 对象被销毁 + 句柄没有被创建
		private void OnCtrlDisposed(object sender, EventArgs e)
		{
			this.UnregisteDestroyEvent(sender as Control);
			MRToolTip tooltip = this.tipbox;
			this.tipbox = null;
			if (tooltip != null)
			{
				tooltip.Dispose();
			}
		}

		private void RegisteDestroyEvent(Control ctrl)
		{
			// Unsubscribing first keeps repeated tips on the same control from stacking handlers,
			// since removing an absent handler does nothing.
			UnregisteDestroyEvent(ctrl);
			if (ctrl != null)
			{
				ctrl.Disposed += this.OnCtrlDisposed;
			}
		}

		private void UnregisteDestroyEvent(Control ctrl)
		{
			if (ctrl != null)
			{
				ctrl.Disposed -= this.OnCtrlDisposed;
			}
		}
	}
}
