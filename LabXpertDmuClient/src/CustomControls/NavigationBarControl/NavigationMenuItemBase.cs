/*
 * Base user control for navigation bar items. It keeps a checked flag that calls the OnSetCheck
 * hook and raises CheckChanged. It combines a business visibility flag with a scroll flag to
 * decide whether the control is really shown. It clips itself to a rounded rectangle that is
 * rebuilt when the size or Round changes. Subclasses fill in OnSetCheck and OnAttachEvents, which
 * runs on load, and can wire child controls to SubItemsClick.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Drawing.Drawing2D;

namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    public class NavigationMenuItemBase : UserControl
    {
        [Browsable(false)]
        public MRToolTip ToolTip
        {
            get
            {
                if (navigationMenuTip == null)
                {
                    navigationMenuTip = new MRToolTip();
                }
                return navigationMenuTip;
            }
        }

        private static MRToolTip navigationMenuTip;
        private bool hasChecked;

        public event System.EventHandler CheckChanged;

        public bool Checked
        {
            get
            {
                return hasChecked;
            }
            set
            {
                // Returning on an unchanged value makes OnSetCheck and CheckChanged run only on
                // real changes; OnSetCheck runs first, so the subclass updates before listeners
                // are told.
                if (hasChecked == value)
                {
                    return;
                }
                hasChecked = value;
                OnSetCheck(value);
                if (CheckChanged != null)
                {
                    CheckChanged(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 判别导航栏是否正显示
        /// </summary>
        public bool RealVisible
        {
            // Is false while the item is scrolled out even when Visible is true, and also false
            // when a parent control is hidden.
            get { return base.Visible; }
        }

        private bool scrollIn = true;    //可见性，已滚动，console2.1 code
        private bool itemVisible = true; //可见性，业务逻辑来指定，console2 code

        /// <summary>
        /// Hides Control.Visible: the getter returns the business flag, and the control is shown
        /// only when ScrollIn is also true. Example: setting Visible = true while ScrollIn is false
        /// keeps the control hidden until ScrollIn becomes true.
        /// </summary>
        public bool Visible
        {
            get { return itemVisible; }
            set
            {
                itemVisible = value;
                if (scrollIn)
                {
                    base.Visible = itemVisible;
                }
                else
                {
                    base.Visible = false;
                }
            }
        }

        public bool ScrollIn
        {
            get
            {
                return scrollIn;
            }
            set
            {
                scrollIn = value;
                // Writes base.Visible only when it differs from the target: scrolling in restores
                // the business flag, and scrolling out forces the control hidden.
                if (scrollIn)
                {
                    if (itemVisible != base.Visible)
                        base.Visible = itemVisible;
                }
                else
                {
                    if (base.Visible)
                        base.Visible = false;
                }
            }
        }

        private int round = 0;

        public int Round
        {
            get { return round; }
            set
            {
                if (round != value)
                {
                    round = value;
                    UpdateRound();
                }
            }
        }

        public NavigationMenuItemBase()
        {
            InitializeComponent();
        }

        protected void SubItemsClick(object sender, System.EventArgs e)
        {
            // Raises this control's own Click with the child's event args, so handlers attached to
            // the item also fire for clicks on its children.
            InvokeOnClick(this, e); ;
        }

        protected virtual void OnSetCheck(bool hasChecked)
        {
        }

        protected virtual void OnAttachEvents()
        {
        }

        protected virtual void OnDetachEvents()
        {
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The clipping region matches the control's size, so it has to be rebuilt after every
            // resize.
            UpdateRound();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            OnAttachEvents();
        }

        private void UpdateRound()
        {
            // Skipped while disposing; otherwise the Region is replaced with a rounded rectangle
            // covering the full current width and height.
            if (!this.Disposing)
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                GraphicsPath path = DrawHelper.RoundRectangle(rect, round, Corners.All);
                this.Region = new Region(path);
            }
        }

        #region Designer Code

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            // NavigationMenuItemBase
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("新宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NavigationMenuItemBase";
            this.Size = new System.Drawing.Size(88, 30);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
