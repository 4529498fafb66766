namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Define the scattergram data.
    /// </summary>
    [DataContract(Namespace = "http://hemo-data.example/")]
    public class Scattergram : IEquatable<Scattergram>
    {
        /// <summary>
        /// Save the dimensions of this scattergram.
        /// </summary>
        private List<ScatterDimension> dimensions = new List<ScatterDimension>();

        /// <summary>
        /// Save the scattergram data.
        /// </summary>
        private byte[] dataBuf;

        /// <summary>
        /// Save the multiple of scattergram.
        /// </summary>
        private MultipleType multiple;

        /// <summary>
        /// Save the scatter grid of XAM2000.
        /// </summary>
        private List<byte[]> grid = new List<byte[]>();

        /// <summary>
        /// If it is a bmp scattergram.
        /// </summary>
        private bool isBmp;

        /// <summary>
        /// The left value of the range.
        /// </summary>
        private byte left;

        /// <summary>
        /// The right value of the range.
        /// </summary>
        private byte right;

        /// <summary>
        /// The top value of the range.
        /// </summary>
        private byte top;

        /// <summary>
        /// The bottom value of the range.
        /// </summary>
        private byte bottom;

        /// <summary>
        /// Save the instrument type.
        /// </summary>
        private InstrumentType instrumentType;

        /// <summary>
        /// Initializes a new instance of the Scattergram class.
        /// </summary>
        /// <param name="srcDimensions">Dimensions of this scattergram.</param>
        /// <param name="srcData">Buffer of the scattergram.</param>
        /// <param name="srcMultiple">Multiple of the scattergram.</param>
        /// <param name="srcLeft">The left value of the range.</param>
        /// <param name="srcRight">The right value of the range.</param>
        /// <param name="srcTop">The top value of the range.</param>
        /// <param name="srcBottom">The bottom value of the range.</param>
        /// <param name="srcGrid">Scatter grid of XAM2000.</param>
        /// <param name="bBmp">If it is bitmap .</param>
        /// <param name="instrumentType">Instrument type.</param>
        public Scattergram(List<ScatterDimension> srcDimensions, byte[] srcData, MultipleType srcMultiple, byte srcLeft, byte srcRight, byte srcTop, byte srcBottom, List<byte[]> srcGrid, bool bBmp = false, InstrumentType instrumentType = InstrumentType.None)
        {
            // Every argument is stored by reference, with no copy and no null check. The caller's
            // buffer, grid and dimension list stay shared with this object.
            this.dataBuf = srcData;
            // A null srcDimensions replaces the empty default list.
            this.dimensions = srcDimensions;
            this.multiple = srcMultiple;
            this.left = srcLeft;
            this.right = srcRight;
            this.top = srcTop;
            this.bottom = srcBottom;
            this.grid = srcGrid;
            this.isBmp = bBmp;
            this.instrumentType = instrumentType;
        }

        /// <summary>
        /// Gets or sets the Dimensions property.
        /// </summary>
        [DataMember]
        public List<ScatterDimension> Dimensions
        {
            get { return this.dimensions; }
            set { this.dimensions = value; }
        }

        /// <summary>
        /// Gets or sets the DataBuf property.
        /// </summary>
        [DataMember]
        public byte[] DataBuf
        { 
            get { return this.dataBuf; }
            set { this.dataBuf = value; }
        }

        /// <summary>
        /// Gets or sets the Multiple property.
        /// </summary>
        [DataMember]
        public MultipleType Multiple
        {
            get { return this.multiple; }
            set { this.multiple = value; }
        }

        /// <summary>
        /// Gets or sets the Left property.
        /// </summary>
        [DataMember]
        public byte Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the Right property.
        /// </summary>
        [DataMember]
        public byte Right
        { 
            get { return this.right; }
            set { this.right = value; }
        }

        /// <summary>
        /// Gets or sets the Top property.
        /// </summary>
        [DataMember]
        public byte Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Gets or sets the Bottom property.
        /// </summary>
        [DataMember]
        public byte Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        /// <summary>
        /// Gets or sets the scatter grid of XAM2000.
        /// </summary>
        [DataMember]
        public List<byte[]> Grid
        {
            get { return this.grid; }
            set { this.grid = value; }
        }

        /// <summary>
        /// Gets or sets the IsBmp property.
        /// </summary>
        [DataMember]
        public bool IsBmp
        {
            get { return this.isBmp; }
            set { this.isBmp = value; }
        }

        /// <summary>
        /// Gets or sets the InstrumentType property.
        /// </summary>
        [DataMember]
        public InstrumentType InstrumentType
        {
            get { return this.instrumentType; }
            set { this.instrumentType = value; }
        }

        /// <summary>
        /// Overloads operator ==.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are completely same return true, else false.</returns>
        public static bool operator == (Scattergram obj1, Scattergram obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overloads operator !=.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are not completely same return true, else false.</returns>
        public static bool operator != (Scattergram obj1, Scattergram obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Create a default ScatterDimension list.
        /// </summary>
        /// <param name="fscMax">The max value of the fsc dimension value.</param>
        /// <param name="sscMax">The max value of the ssc dimension value.</param>
        /// <param name="flMax">The max value of the fl dimension value.</param>
        /// <param name="fscLogMax">The max value of the fscLog dimension value.</param>
        /// <returns>A ScatterDimension List object.</returns>
        public static List<ScatterDimension> CreateDefaultDimension(int fscMax, int sscMax, int flMax, int fscLogMax)
        {
            // Always builds five entries in this order. CellType carries 0 and the other four take
            // the given maxima. Equals compares dimensions in order, so a list built in another
            // order is unequal.
            return new List<ScatterDimension>()
            {
                    new ScatterDimension(DimensionType.Fsc, fscMax),
                    new ScatterDimension(DimensionType.Ssc, sscMax),
                    new ScatterDimension(DimensionType.Fl, flMax),
                    new ScatterDimension(DimensionType.FscLog, fscLogMax),
                    new ScatterDimension(DimensionType.CellType, 0),
            };
        }

        /// <summary>
        /// To determine if the scattergram has any corruption data.
        /// </summary>
        /// <returns>If the scattergram has any corruption data return true, else return false.</returns>
        public bool IsCorrupted()
        {
            // Any dimension with an undefined or Invalid type, or a multiple outside MultipleType,
            // marks the whole scattergram as corrupted. Dimension values and buffers are not
            // checked.
            return this.dimensions.Any(d => d.IsCorrupted()) || !MultipleTypeHelper.IsValid(this.multiple);
        }

        /// <summary>
        /// Get the data buffer.
        /// </summary>
        /// <returns>The data buffer.</returns>
        public byte[] GetBufData()
        {
            // Returns the same array as DataBuf, not a copy.
            return this.dataBuf;
        }

        /// <summary>
        /// Gets the value of the dimension of the given type, or 0 if there is none.
        /// </summary>
        /// <param name="type">Dimension type.</param>
        /// <returns>The value of Dimension.</returns>
        public int GetDimensionValue(DimensionType type)
        {
            // A null list or an absent type gives 0, and with duplicate types the first entry
            // wins. After CreateDefaultDimension, CellType also reads 0, so a result of 0 does not
            // show whether the dimension exists.
            ScatterDimension fieldDimension = this.dimensions == null ? null : this.dimensions.FirstOrDefault(d => d.Type == type);
            return ((null == fieldDimension) ? 0 : fieldDimension.Value);
        }

        /// <summary>
        /// To determine if this scattergram is equal to the parameter one.
        /// </summary>
        /// <param name="other">The other scattergram instance.</param>
        /// <returns>If they are equal return true, else return false.</returns>
        public bool Equals(Scattergram other)
        {
            if (null == other)
            {
                return false;
            }

            // A mismatch in the buffers or the grid returns false at once. These flags carry the
            // remaining results to the final check.
            bool diff2DArray = true;
            bool diff3DArray = false;
            bool diffJaggedArray = true;

            byte[] otherDataBuf = other.dataBuf;
            List<byte[]> otherGrid = other.grid;
            
            // Two null buffers count as equal, but a null buffer against a non-null one does not.
            // Otherwise the lengths and every byte must match.
            if (this.dataBuf == null && otherDataBuf == null)
            {
                diff2DArray = true;
            }
            else if (this.dataBuf != null && otherDataBuf != null)
            {
                if (this.dataBuf.Length != otherDataBuf.Length)
                {
                    return false;
                }

                for (int i = 0; i < this.dataBuf.Length; i++)
                {
                    if (this.dataBuf[i] != otherDataBuf[i])
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            // Dimensions match when both fields hold the same list, including both null, or when
            // both lists hold equal items in the same order.
            diff3DArray = object.ReferenceEquals(this.dimensions, other.dimensions) || (this.dimensions != null && other.dimensions != null && this.dimensions.SequenceEqual(other.dimensions));

            // The grid follows the buffer rules, applied row by row. The row counts must match, a
            // null row matches only a null row, and rows compare byte by byte.
            if (this.grid == null && otherGrid == null)
            {
                diffJaggedArray = true;
            }
            else if (this.grid != null && otherGrid != null)
            {
                if (this.grid.Count != otherGrid.Count)
                {
                    return false;
                }

                for (int i = 0; i < this.grid.Count; i++)
                {
                    byte[] ex = this.grid[i];
                    byte[] ac = otherGrid[i];

                    if (ex != null && ac != null)
                    {
                        if (ex.Length != ac.Length)
                        {
                            return false;
                        }

                        for (int j = 0; j < ex.Length; j++)
                        {
                            if (ex[j] != ac[j])
                            {
                                return false;
                            }
                        }
                    }
                    else if (ex != null || ac != null)
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            // Once the data checks pass, every scalar field must also match, including IsBmp and
            // InstrumentType.
            return diff2DArray && diff3DArray != false && diffJaggedArray != false && this.multiple == other.multiple && this.left == other.left && this.right == other.right &&
                this.top == other.top && this.bottom == other.bottom && this.isBmp == other.isBmp && this.instrumentType == other.instrumentType;
        }

        /// <summary>
        /// To determine if this scattergram is equal to the parameter one.
        /// </summary>
        /// <param name="obj">The other scattergram instance.</param>
        /// <returns>If they are equal return true, else return false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Scattergram);
        }

        /// <summary>
        /// Create a shallow copy that shares the data of this object.
        /// </summary>
        /// <returns>Light object</returns>
        public Scattergram LightClone()
        {
            // Shares every list and buffer with this object, so a change to a byte in either
            // scattergram shows in both.
            return new Scattergram(this.dimensions, this.dataBuf, this.multiple, this.left, this.right, this.top, this.bottom, this.grid, this.isBmp, this.instrumentType);
        }

        /// <summary>
        /// Gets the hash code for this object.
        /// </summary>
        /// <returns>A hash code for this object.</returns>
        public override int GetHashCode()
        {
            if (this.dimensions != null)
            {
                return this.dimensions.Count ^ ((this.left << 24) | (this.right << 16) | (this.top << 8) | this.bottom);
            }

            return GuidCreator.NewGuid().GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Lists and arrays print as their type names, not as their contents.
            return string.Format(CultureInfo.InvariantCulture, "Scattergram(dimensions={0}, dataBuf={1}, grid={2}, multiple={3}, left={4}, right={5}, top={6},bottom={7}, isBmp={8}, instrumentType={9})", this.dimensions, this.dataBuf, this.grid, this.multiple, this.left, this.right, this.top, this.bottom, this.isBmp, this.instrumentType);
        }
    }
}
