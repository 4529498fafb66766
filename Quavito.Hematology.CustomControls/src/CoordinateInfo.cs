/*
 * Maps each DimensionType to an int through a dictionary passed to the constructor. The
 * parameterless constructor leaves the dictionary null, and then every member answers as if it
 * were empty: count 0, value 128, index -1. IndexOf gives a key's position in the dictionary's
 * enumeration order.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 坐标轴信息类
    /// </summary>
    public class CoordinateInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CoordinateInfo()
        {
        }

        /// <summary>
        /// 带参的构造函数
        /// </summary>
        /// <param name="dimensions">维度信息</param>
        public CoordinateInfo(Dictionary<DimensionType, int> dimensions)
        {
            // Only the reference is stored, so later edits the caller makes to the dictionary show
            // through these members.
            this.dimensions = dimensions;
        }

        /// <summary>
        /// 定义维度信息
        /// </summary>
        private Dictionary<DimensionType, int> dimensions;

        /// <summary>
        /// 维度个数
        /// </summary>
        public int DimensionCount
        {
            get
            {
                if (dimensions != null)
                {
                    return dimensions.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// 维度值
        /// </summary>
        /// <param name="type">维度类型</param>
        /// <returns>维度值</returns>
        public int this[DimensionType type]
        {
            get
            {
                if (dimensions != null && dimensions.ContainsKey(type))
                {
                    return dimensions[type];
                }

                // Returned both when the dictionary is null and when the key is absent; a caller
                // cannot tell the two cases apart.
                return 128;
            }
        }

        /// <summary>
        /// 获取下标
        /// </summary>
        /// <param name="type">维度类型</param>
        /// <returns>对应的下标</returns>
        public int IndexOf(DimensionType type)
        {
            // Walks the entries in enumeration order. For keys enumerated as A, B, C, IndexOf(C)
            // counts 0, 1, 2 and stops at 2. An absent key never enters the loop and returns -1.
            int index = -1;
            if (dimensions != null && dimensions.ContainsKey(type))
            {
                foreach (var pair in dimensions)
                {
                    index++;
                    if (pair.Key == type)
                    {
                        break;
                    }
                }
            }

            return index;
        }
    }
}
