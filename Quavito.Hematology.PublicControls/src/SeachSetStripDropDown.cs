using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// It's a custom drop down which owned several search settings.
    /// </summary>
    /// <typeparam name="T">The type for the item's type.</typeparam>
    public class SeachSetStripDropDown<T> : MRToolStripDropDown where T : class
    {
        /// <summary>
        /// Holds the height for the all items.
        /// </summary>
        private static int DefItemHeight = 40;

        /// <summary>
        /// Holds the ListBox for the search settings.
        /// </summary>
        private MRListBox listBox;

        /// <summary>
        /// Occurs when the selection is ok in the list.
        /// </summary>
        public event EventHandler<EventArgs> NotifySelectFinished;

        /// <summary>
        /// Initializes a new instance of the SeachSetStripDropDown class.
        /// </summary>
        /// <param name="setItems">
        /// The search setttings to display.
        /// </param>
        public SeachSetStripDropDown(List<T> setItems)
        {
            if (setItems == null)
            {
                throw new ArgumentNullException("setItems");
            }
            // An empty list is rejected, so the drop down always starts with at least one item.
            if (setItems.Count <= 0)
            {
                throw new ArgumentException("setItems must has more than 0 element.", "setItems");
            }

            this.AutoClose = true;

            this.listBox = new MRListBox();
            this.listBox.BorderStyle = BorderStyle.None;
            // Owner drawing at a fixed DefItemHeight means OnListBoxDrawItem draws every row. Show
            // sizes the list with the same height.
            this.listBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox.ItemHeight = DefItemHeight;
            foreach (T item in setItems)
            {
                this.listBox.Items.Add(item);
            }

            this.InitDropDown();

            this.listBox.DrawItem += this.OnListBoxDrawItem;
            this.listBox.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Shows the drop down.
        /// </summary>
        /// <param name="control">
        /// The control to attach.
        /// </param>
        /// <param name="x">
        /// The x pos to show.
        /// </param>
        /// <param name="y">
        /// The y pos to show.
        /// </param>
        /// <param name="curSearchSet">
        /// The currently selected search set.
        /// </param>
        /// <param name="customWidth">
        /// The customized width to show, can be null.
        /// </param>
        public void Show(Control control, int x, int y, T curSearchSet, int? customWidth)
        {
            if (null == this.listBox || null == this.listBox.Items || 0 >= this.listBox.Items.Count)
            {
                return;
            }

            // Select the current search set.
            if (null != curSearchSet)
            {
                // Assigning SelectedItem raises SelectedIndexChanged when the index changes. That
                // runs Close and NotifySelectFinished before the drop down is shown.
                this.listBox.SelectedItem = curSearchSet;
            }

            List<T> setItems = new List<T>();
            foreach (var item in this.listBox.Items)
            {
                setItems.Add((T)item);
            }
            // customWidth, when given, replaces the measured width. Example: three items whose
            // widest text measures 117 px give a minimum size of 120 x 120.
            this.listBox.MinimumSize = new Size(
                customWidth.HasValue ? customWidth.Value : this.GetDisplayStrMaxWidth(setItems),
                SeachSetStripDropDown<T>.DefItemHeight * setItems.Count);

            this.Show(control, x, y);
        }

        /// <summary>
        /// Gets the current selected search set.
        /// </summary>
        public T CurSearchSet
        {
            get
            {
                // Returns null when nothing is selected.
                return this.listBox.SelectedItem as T;
            }
        }

        #region Init

        /// <summary>
        /// Initializes the drop down.
        /// </summary>
        private void InitDropDown()
        {
            ToolStripControlHost host = new ToolStripControlHost(this.listBox);
            // Zero padding and margin make the host match the list box exactly.
            host.Padding = host.Margin = Padding.Empty;
            this.Items.Add(host);
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when the selection changes.
        /// </summary>
        /// <param name="sender">
        /// E.
        /// </param>
        /// <param name="e">
        /// E.
        /// </param>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Closes before notifying, so handlers already see the drop down closed.
            this.Close();
            if (null != this.NotifySelectFinished)
            {
                this.NotifySelectFinished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the default draw
        /// </summary>
        /// <param name="sender">
        /// E.
        /// </param>
        /// <param name="e">
        /// E.
        /// </param>
        private void OnListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                format.FormatFlags = StringFormatFlags.NoWrap;

                GraphicsContainer container = e.Graphics.BeginContainer();
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // Draws the item's ToString with the theme content font. For UserSearchSetEntry
                // this is WaterText.
                e.Graphics.DrawString(this.listBox.Items[e.Index].ToString(), ThemeManager.Instance.ContentFont, Brushes.Black, e.Bounds, format);
                e.Graphics.EndContainer(container);
            }
            e.DrawFocusRectangle();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Gets the display string max width
        /// </summary>
        /// <param name="setItems">
        /// The search setting items.
        /// </param>
        /// <returns>
        /// The display string max width.
        /// </returns>
        private int GetDisplayStrMaxWidth(List<T> setItems)
        {
            if (null == setItems)
            {
                throw new ArgumentNullException("setItems");
            }
            int width = 0;
            // Measures on this drop down's own Graphics, with the same font used for drawing.
            using (Graphics graph = this.CreateGraphics())
            {
                foreach (T item in setItems)
                {
                    Size size = graph.MeasureString(item.ToString(), ThemeManager.Instance.ContentFont).ToSize();
                    width = width < size.Width ? size.Width : width;
                }
            }
            // Adds 3 px beyond the widest measured text. A width of 97 returns 100.
            return width + 3;
        }

        #endregion
    }
}
