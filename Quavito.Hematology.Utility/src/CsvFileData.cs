/*
 * Holds a sparse grid of text cells keyed by Point, where the first index is stored in X and the
 * second in Y. Cells are filled through AddCellData and read through the indexer. Unset positions
 * read as empty text, and the grid's size is worked out from the largest coordinates present.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Quavito.Hematology.Utility
{
    public sealed class CsvFileData
    {
        /// <summary>
        /// The data table.
        /// </summary>
        private Dictionary<Point, string> data = new Dictionary<Point, string>();

        /// <summary>
        /// Gets the dimension.
        /// </summary>
        /// <value>The dimension.</value>
        public Size Dimension
        {
            get
            {
                // With no cells, the size is 0 by 0.
                if (data.Keys.Count > 0)
                {
                    // Starting at (0,0) is enough because AddCellData rejects negative
                    // coordinates.
                    Point maxPosition = new Point(0, 0);
                    foreach (Point p in data.Keys)
                    {
                        if (maxPosition.X < p.X)
                        {
                            maxPosition.X = p.X;
                        }
                        if (maxPosition.Y < p.Y)
                        {
                            maxPosition.Y = p.Y;
                        }
                    }
                    // Adding 1 turns the largest index into a count. For example, cells at (2,0)
                    // and (0,4) give Size(3,5): width comes from X and height from Y.
                    return new Size(maxPosition.X + 1, maxPosition.Y + 1);
                }
                else
                {
                    return new Size(0, 0);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified row index.
        /// </summary>
        /// <value></value>
        public string this[int rowIndex, int columnIndex]
        {
            get
            {
                if (rowIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("rowIndex");
                }
                if (columnIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("columnIndex");
                }
                // rowIndex is stored as X, so it is counted in Dimension.Width, not Height.
                Point point = new Point(rowIndex, columnIndex);
                if (data.ContainsKey(point))
                {
                    return data[point];
                }
                else
                {
                    // Gaps and positions beyond Dimension both return empty text rather than
                    // throwing.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.data.Clear();
        }

        /// <summary>
        /// Adds the cell data.
        /// </summary>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="text">The text.</param>
        public void AddCellData(int rowIndex, int columnIndex, string text)
        {
            if (rowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("rowIndex");
            }
            if (columnIndex < 0)
            {
                throw new ArgumentOutOfRangeException("columnIndex");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            // The Point overload checks these values again but reports the error only as "pos".
            // Checking here names the exact bad argument.
            this.AddCellData(new Point(rowIndex, columnIndex), text);
        }

        /// <summary>
        /// Adds the cell data.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="text">The text.</param>
        public void AddCellData(Point pos, string text)
        {
            if (pos.X < 0 || pos.Y < 0)
            {
                throw new ArgumentOutOfRangeException("pos");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            // The indexer setter replaces any text already at this position instead of throwing on
            // a duplicate key.
            data[pos] = text;
        }
    }
}
