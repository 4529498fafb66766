/*
 * Holds one event's 12 byte values, indexed by DimensionType; Type reads the CellType dimension.
 * Only Empty allocates the array. With new ScatterData() or default the array is null, and the
 * indexer then throws. Copies of the struct share one array, so a value set through a copy also
 * changes the original.
 */
namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 数据类，共有12维
    /// </summary>
    public struct ScatterData
    {
        private const int DimensionLength = 12;

        /// <summary>
        /// 类中数据
        /// </summary>
        private byte[] dimensions;

        /// <summary>
        /// 静态的空数据
        /// </summary>
        public static ScatterData Empty
        {
            get
            {
                // Creates a fresh array on each access, so separate Empty values never share
                // storage.
                return new ScatterData()
                {
                    dimensions = new byte[DimensionLength]
                };
            }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public byte Type
        {
            get { return this[DimensionType.CellType]; }
        }

        /// <summary>
        /// 各维度数据
        /// </summary>
        /// <param name="type">维度类型</param>
        /// <returns>数据值</returns>
        public byte this[DimensionType type]
        {
            get { return dimensions[(int)type]; }
            set { dimensions[(int)type] = value; }
        }
    }
}
