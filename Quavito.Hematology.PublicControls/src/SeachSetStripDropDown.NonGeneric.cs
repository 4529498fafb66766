/*
 * Shows search-set entries in an owner-drawn list box hosted inside a tool strip drop-down. The
 * constructor fills the list and wires the drawing and selection handlers. Show selects the
 * current entry, sizes the list to the widest measured text and one fixed-height row per entry,
 * then opens the drop-down. Picking a row closes it, and CurSearchSet reads the chosen entry back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class SeachSetStripDropDown: MRToolStripDropDown
    {
        public SeachSetStripDropDown(List<UserSearchSetEntry> setItems)
        {
            if (setItems == null)
            {
                throw new ArgumentNullException("setItems");
            }
            // Empty lists are rejected here, so the list always starts with at least one row.
            if (setItems.Count <= 0)
            {
                throw new ArgumentException("setItems must has more than 0 element.", "setItems");
            }
            this.AutoClose = true;
            listBox = new MRListBox();
            listBox.BorderStyle = BorderStyle.None;
            listBox.DrawMode = DrawMode.OwnerDrawFixed;
            listBox.ItemHeight = DefItemHeight;
            foreach ( var setItem in setItems )
            {
                listBox.Items.Add(setItem);
            }
            this.InitDropDown();
            this.listBox.DrawItem += new DrawItemEventHandler(OnListBoxDrawItem);
            listBox.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Returns without opening anything when the list has no items.
        /// </summary>
        internal  void Show(Control control, int x, int y, UserSearchSetEntry curSearchSet)
        {
            if(listBox == null || listBox.Items == null || listBox.Items.Count <= 0 )
            {
                return;
            }
            // A null current set leaves the earlier selection in place.
            if( curSearchSet != null )
            {
                this.listBox.SelectedItem = curSearchSet;
            }

            List<UserSearchSetEntry> setItems = new List<UserSearchSetEntry>();
            foreach (var item in this.listBox.Items)
            {
                setItems.Add( (UserSearchSetEntry)item );
            }
            // Width is the widest entry text plus padding, and height is one row per entry; for
            // example, three entries give a minimum height of 3 × 40 = 120.
            this.listBox.MinimumSize = new Size(this.GetDisplayStrMaxWidth(setItems), DefItemHeight * setItems.Count);
            base.Show(control, x, y);
        }
        public UserSearchSetEntry CurSearchSet
        {
            get
            {
                return (UserSearchSetEntry)this.listBox.SelectedItem;
            }
        }
        private void InitDropDown()
        {
            ToolStripControlHost toolStripControlHost = new ToolStripControlHost(listBox);
            // With no padding or margin, the list box fills the drop-down with no gap around the
            // host.
            toolStripControlHost.Padding = toolStripControlHost.Margin = Padding.Empty;
            this.Items.Add(toolStripControlHost);
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change closes the drop-down, so one click both picks an entry and
            // dismisses the list.
            this.Close();
        }

        private void OnListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                sf.FormatFlags = StringFormatFlags.NoWrap;

                // The container saves the graphics state, so the quality settings below are undone
                // at EndContainer and do not carry over into later drawing on the same Graphics.
                GraphicsContainer g = e.Graphics.BeginContainer();

                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                // Each entry's ToString is drawn vertically centred, left-aligned and unwrapped in
                // the theme's content font.
                e.Graphics.DrawString(listBox.Items[e.Index].ToString(),
                                      ThemeManager.Instance.ContentFont,
                                      Brushes.Black,
                                      e.Bounds,
                                      sf);

                e.Graphics.EndContainer(g);
            }

            e.DrawFocusRectangle();
        }

        private int GetDisplayStrMaxWidth(List<UserSearchSetEntry> setItems)
        {
            if(setItems == null )
            {
                throw new ArgumentNullException("setItems");
            }
            int setMaxWidth = 0;
            using (Graphics g = this.CreateGraphics())
            {
                foreach (var item in setItems)
                {
                    // ToSize drops the fractional part of the measured width, and the small
                    // padding added on return covers that.
                    Size itemSize = g.MeasureString(item.ToString(), ThemeManager.Instance.ContentFont).ToSize();
                    setMaxWidth = setMaxWidth < itemSize.Width ? itemSize.Width : setMaxWidth;
                }
            }
            return setMaxWidth +3; //display padding
        }

        /// <summary>
        /// Row height in pixels, used both for ItemHeight and for the minimum height in Show.
        /// </summary>
        static int DefItemHeight = 40;
        MRListBox listBox;
    }
}
