using System;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// One entry of an MRCommandBar. It wraps the control shown for the entry; Visible says
    /// whether the entry takes part in layout, while the bar itself hides controls that do not
    /// fit.
    /// </summary>
    public class MRCommandBarItem
    {
        private Control control;
        private MRCommandBar owner;
        private bool visible = true;

        public MRCommandBarItem()
        {
        }

        public MRCommandBarItem(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            this.control = control;
        }

        public string Name { get; set; }

        private object tag;

        /// <summary>
        /// Set on the entry's control too, where its click handlers read it.
        /// </summary>
        public object Tag
        {
            get { return this.tag; }
            set
            {
                this.tag = value;
                this.Control.Tag = value;
            }
        }

        /// <summary>
        /// Created by CreateCommandControl on first use when no control was given.
        /// </summary>
        public Control Control
        {
            get
            {
                if (this.control == null)
                {
                    this.control = CreateCommandControl();
                }
                return this.control;
            }
        }

        /// <summary>
        /// Changing it lays the owning bar out again.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible == value)
                {
                    return;
                }
                this.visible = value;
                if (this.owner != null)
                {
                    this.owner.PerformLayout();
                }
            }
        }

        public TControl GetControl<TControl>() where TControl : Control
        {
            return this.Control as TControl;
        }

        public TTag GetTag<TTag>() where TTag : class
        {
            return this.Tag as TTag;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "MRCommandBarItem(Name={0})", this.Name);
        }

        /// <summary>
        /// Puts the control on the bar. The bar positions and shows it when it lays out.
        /// </summary>
        internal void Attach(MRCommandBar commandBar)
        {
            this.owner = commandBar;
            Control ctrl = this.Control;
            ctrl.Visible = false;
            commandBar.Controls.Add(ctrl);
        }

        internal void Detach()
        {
            if (this.owner != null && this.control != null)
            {
                this.owner.Controls.Remove(this.control);
            }
            this.owner = null;
        }

        protected virtual Control CreateCommandControl()
        {
            return new MRLabel();
        }
    }
}
