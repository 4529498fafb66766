/*
 * BackBaseForm is a borderless layered window that draws its BackgroundImage with per-pixel alpha
 * and pairs itself with a separate foreground form that a subclass supplies. On load it pushes the
 * bitmap to the screen through UpdateLayeredWindow. It then asks CreateForeFrom for the foreground
 * form and listens for that form closing. When shown, it copies its size, position, topmost flag
 * and start position onto the foreground form and shows it owned by this form, and later moves are
 * mirrored onto it. When the foreground form closes, this form takes over its DialogResult and
 * closes as well.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    //图片背景，背景支持透明像素
    public class BackBaseForm : Form
    {
        private System.ComponentModel.IContainer components;
        //背景为透明像素的窗体内通常存在可见窗体，并以背景窗体为Owner
        //因为背景窗体Ower默认为Null
        //该类会自动监视背景窗体事件，将背景事件传递给前景窗体处理。包括 Setvisible,Move
        private ForeBaseForm foreForm;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BackBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BackBaseForm";
            this.Text = "BackBaseForm";
            this.ResumeLayout(false);

        }

        public BackBaseForm()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // The layered extended style must be present when the handle is created, because
                // UpdateLayeredWindow in UpdateView only works on a layered window.
                CreateParams cp = base.CreateParams;
                //WS_EX_LAYERED
                cp.ExStyle |= 0x80000;
                return cp;
            } 
        }

        protected override void OnLoad(EventArgs e)
        {
            // UpdateView runs after base.OnLoad so the handle and Location already exist. The
            // foreground form is skipped in DesignMode, so the designer never creates or shows a
            // second window.
            base.OnLoad(e);

            //分层窗口
            UpdateView();

            if (!DesignMode)
            {
                //keep in touch with fore form
                foreForm = CreateForeFrom();
                RegisterFormEvent(foreForm);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Mouse capture is released before MoveWindow dispatches its message, so this control
            // no longer holds the mouse while that message is handled.
            Capture = false;
            MoveWindow();
            base.OnMouseDown(e);
        }
        protected override void OnMove(EventArgs e)
        {
            if (foreForm != null)
            {
                // Only Location is forwarded here, so the foreground form stays at the same screen
                // position but does not follow later size changes.
                foreForm.Location = this.Location;
            }
            base.OnMove(e);
        }
        protected override void OnShown(EventArgs e)
        {
            if (foreForm != null)
            {
                // These settings are copied once, just before Show. Later changes to this form's
                // TopMost or Size are not passed on.
                foreForm.ShowInTaskbar = false;
                foreForm.TopMost = this.TopMost;
                foreForm.StartPosition = this.StartPosition;
                foreForm.Size = this.Size;
                foreForm.Location = this.Location;

                //以背景窗体为Owner显示前景窗体
                foreForm.Show(this);
            }
            base.OnShown(e);
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            //屏蔽 Alt + F4
            if ((keyData & Keys.Alt) == Keys.Alt && (keyData & Keys.KeyCode) == Keys.F4)
            {
                // Returning true marks Alt+F4 as handled, so it never reaches the default close
                // handling. Every other key goes on to the base.
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Subclasses override this to supply the foreground form. The null default leaves this
        /// form working alone, with no move syncing and no close chaining.
        /// </summary>
        protected virtual ForeBaseForm CreateForeFrom()
        {
            return null;
        }

        private void UpdateView()
        {
            // Without a background image nothing is pushed to the layered window, and the form
            // keeps its size from InitializeComponent.
            if (this.BackgroundImage == null)
            {
                return;
            }
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr memoryDc = NativeMethods.CreateCompatibleDC(screenDc);
            IntPtr memBitmap = IntPtr.Zero;
            IntPtr oldMemBitmap = IntPtr.Zero;
            try
            {
                // A BackgroundImage that is not a Bitmap is skipped. Returning here still runs the
                // finally block, which releases the screen DC and deletes the memory DC.
                Bitmap imageBitmap = this.BackgroundImage as Bitmap;
                if (imageBitmap == null)
                {
                    return;
                }
                //调整窗体大小
                this.ClientSize = imageBitmap.Size;

                // GetHbitmap creates a GDI bitmap that this method owns. It is selected into the
                // memory DC and must be deselected again before DeleteObject in the finally block.
                memBitmap = imageBitmap.GetHbitmap(Color.FromArgb(0));
                oldMemBitmap = NativeMethods.SelectObject(memoryDc, memBitmap);

                NativeMethods.SIZE size = new NativeMethods.SIZE(imageBitmap.Width, imageBitmap.Height);
                NativeMethods.POINT origin = new NativeMethods.POINT(0, 0);
                // The window is placed at its current Location, and origin (0,0) copies the bitmap
                // from its top-left corner at the same size the client area was just given.
                NativeMethods.POINT pointWindow = new NativeMethods.POINT(Location.X, Location.Y);
                NativeMethods.BlendFunction blend = new NativeMethods.BlendFunction();
                blend.BlendOp = 0;
                blend.BlendFlags = 0;
                // A constant alpha of 255 leaves each pixel's own alpha unscaled, and AC_SRC_ALPHA
                // makes the blend use the bitmap's per-pixel alpha channel.
                blend.SourceConstantAlpha = 255;
                blend.AlphaFormat = 0x01;   //AC_SRC_ALPHA

                //AC_SRC_OVER(0),ULW_ALPHA(2)
                NativeMethods.UpdateLayeredWindow(this.Handle, screenDc, ref pointWindow, ref size, memoryDc, ref origin, 0, ref blend, 2);

            }
            finally
            {
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
                // The old bitmap is put back only when GetHbitmap succeeded, because a bitmap that
                // is still selected into a DC cannot be deleted.
                if (IntPtr.Zero != memBitmap)
                {
                    NativeMethods.SelectObject(memoryDc, oldMemBitmap);
                    NativeMethods.DeleteObject(memBitmap);
                }
                NativeMethods.DeleteDC(memoryDc);
            }
            return;
        }

        //register front window events 
        private void RegisterFormEvent(ForeBaseForm form)
        {
            if (form == null)
            {
                return;
            }
            // Only FormClosing is subscribed. Moving and showing are handled in this form's own
            // OnMove and OnShown overrides.
            form.FormClosing += OnForeFormClosing;
        }

        //unregister front window events 
        private void UnregisterFormEvent(ForeBaseForm form)
        {
            if (form == null)
            {
                return;
            }
            form.FormClosing -= OnForeFormClosing;
        }

        private void OnForeFormClosing(object sender, FormClosingEventArgs e)
        {
            if (foreForm == null)
            {
                return;
            }

            //窗体结束时解除关系
            foreForm.Owner = null;
            UnregisterFormEvent(foreForm); 

            //背景窗体同步返回结果
            this.DialogResult = foreForm.DialogResult;
            Close();
        }

        private void MoveWindow()
        {
            // The message is built by hand and passed straight to this form's WndProc rather than
            // posted, so it is handled before OnMouseDown calls the base handler.
            Message m = new Message();
            m.HWnd = this.Handle;
            m.Msg = 274;
            m.WParam = new IntPtr(0xF012);
            this.WndProc(ref m);
        }
    }
}
