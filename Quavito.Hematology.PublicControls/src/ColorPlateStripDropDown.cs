/*
 * Wraps a ColorPlate in a drop-down by hosting it as a tool strip item, and forwards its color
 * selections. Each constructor builds the plate, adds its host, then subscribes to the plate's
 * ColorSelected; when a color is picked the drop-down hides itself and re-raises the event.
 * IsShowNoColor and StrNoColor pass straight through to the plate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class ColorPlateStripDropDown : MRToolStripDropDown
    {
        #region Private Fields

        /// <summary>
        /// Plate created in either constructor; every property here reads or writes it.
        /// </summary>
        private ColorPlate colorPlate;

        #endregion Private Fields

        #region Public Events

        public event EventHandler<ColorSelectedEventArgs> ColorSelected;

        #endregion Public Events

        #region Public Constructors

        public ColorPlateStripDropDown()
            : base()
        {
            colorPlate = new ColorPlate();
            this.InitDropDown();
            colorPlate.ColorSelected += this.OnColorPlateColorSelected;
        }

        /// <summary>
        /// Repeats the plate's argument checks, so invalid input throws before any plate is
        /// created.
        /// </summary>
        public ColorPlateStripDropDown(List<Color> srcColorTable, int srcColumnCount)
            : base()
        {
            if (srcColorTable == null)
            {
                throw new ArgumentNullException("srcColorTable");
            }
            if (srcColorTable.Count <= 0)
            {
                throw new ArgumentException("srcColorTable must has more than 0 element.", "srcColorTable");
            }
            if (srcColumnCount <= 0)
            {
                throw new ArgumentException("srcColumnCount must greater than 0.", "srcColumnCount");
            }
            colorPlate = new ColorPlate(srcColorTable, srcColumnCount);
            this.InitDropDown();
            colorPlate.ColorSelected += this.OnColorPlateColorSelected;
        }

        #endregion Public Constructors

        #region Public Properties

        public bool IsShowNoColor
        {
            get { return colorPlate.IsShowNoColor; }
            // Setting it also resizes the plate, since ColorPlate recalculates its size in this
            // setter.
            set { colorPlate.IsShowNoColor = value; }
        }

        public string StrNoColor
        {
            get { return colorPlate.StrNoColor; }
            set { colorPlate.StrNoColor = value == null ? string.Empty : value; }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Hides the drop-down first, so handlers run after it has closed. The event's sender is
        /// the inner ColorPlate, not this drop-down.
        /// </summary>
        protected virtual void OnColorSelected(ColorSelectedEventArgs args)
        {
            this.Hide();
            if (ColorSelected != null)
            {
                ColorSelected(colorPlate, args);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        private void InitDropDown()
        {
            ToolStripControlHost toolStripContainer = new ToolStripControlHost(colorPlate);
            // Clearing padding and margin keeps the host from adding space around the plate, so
            // the drop-down fits the plate's fixed size.
            toolStripContainer.Padding = toolStripContainer.Margin = Padding.Empty;
            this.Items.Add(toolStripContainer);
        }

        private void OnColorPlateColorSelected(object sender, ColorSelectedEventArgs e)
        {
            OnColorSelected(e);
        }

        #endregion Private Methods
    }
}
