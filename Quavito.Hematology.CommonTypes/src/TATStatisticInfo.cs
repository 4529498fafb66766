/*
 * Holds timing figures for one RegionType: a sample count, the summed test time in seconds, a
 * share of the total time, and an average derived from the count and the summed time.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// TAT统计信息实体类
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class TATStatisticInfo
    {
        /// <summary>
        /// 区域类型
        /// </summary>
        [DataMember]
        public RegionType RegionType { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public Int32 Count { get; set; }

        /// <summary>
        /// 区域内测试时间的总和，以秒为单位
        /// </summary>
        [DataMember]
        public Double UseTime { get; set; }

        /// <summary>
        /// 区域内的测试时间占总测试时间的百分比
        /// </summary>
        [DataMember]
        public Double Percent { get; set; }

        /// <summary>
        /// 区域内的平均测试时间
        /// </summary>
        [DataMember]
        public Double AvgTime
        {
            get
            {
                // With a count below one the average is 0 rather than a division by zero;
                // otherwise UseTime 90 and Count 3 give 30 seconds.
                if (Count < 1)
                {
                    return 0;
                }

                return UseTime / Count;
            }
            // Left empty so the computed value is written during serialization and ignored when it
            // is read back.
            set
            {

            }
        }
    }
}
