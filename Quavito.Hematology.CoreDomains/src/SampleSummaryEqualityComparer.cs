/*
 * Decides whether two ISampleSummary values hold the same content by comparing every listed
 * property, and hashes a summary by its Identifier alone. Two equal summaries always have the same
 * Identifier, so they also get the same hash, which hash-based collections rely on. The comparer
 * keeps no state, so one shared instance is exposed through Instance.
 */
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本摘要的比较器
    /// </summary>
    internal class SampleSummaryEqualityComparer : IEqualityComparer<ISampleSummary>
    {
        /// <summary>
        /// Created once, when the type is first initialized, and shared by every caller of
        /// Instance.
        /// </summary>
        private static readonly SampleSummaryEqualityComparer instance = new SampleSummaryEqualityComparer();

        /// <summary>
        /// 实例
        /// </summary>
        public static SampleSummaryEqualityComparer Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 两个样本摘要是否相等
        /// </summary>
        /// <param name="obj1">第一个样本摘要</param>
        /// <param name="obj2">第二个样本摘要</param>
        /// <returns><c>true</c>如果两个样本摘要相等， 不相等则为<c>false</c></returns>
        public bool Equals(ISampleSummary obj1, ISampleSummary obj2)
        {
            // The same reference is equal, and this includes the case where both arguments are
            // null.
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // 两个对象不为空
            if (!ReferenceEquals(obj1, null)
                && !ReferenceEquals(obj2, null))
            {
                // Scalar properties are compared with ==, while EffectiveReports and
                // RemainTestTypes go through CollectionAdditory.UniqueCollectionEquals. A
                // difference in any single property, for example only SamplePrintState, makes the
                // summaries unequal even when their Identifier matches.
                if (obj1.Identifier == obj2.Identifier
                    && obj1.CreateTime == obj2.CreateTime
                    && obj1.SampleID == obj2.SampleID
                    && obj1.ItemType == obj2.ItemType
                    && obj1.SerialNo == obj2.SerialNo
                    && obj1.ComparableSerialNo == obj2.ComparableSerialNo
                    && obj1.PatientName == obj2.PatientName
                    && obj1.PatientLastName == obj2.PatientLastName
                    && CollectionAdditory.UniqueCollectionEquals(obj1.EffectiveReports, obj2.EffectiveReports)
                    && obj1.IsInvalid == obj2.IsInvalid
                    && obj1.LastestTest == obj2.LastestTest
                    && obj1.LastestTestInstrumentSerialNo == obj2.LastestTestInstrumentSerialNo
                    && obj1.LastestTestRackID == obj2.LastestTestRackID
                    && obj1.LastestTestTubeID == obj2.LastestTestTubeID
                    && obj1.LastestTestRackIdentifier == obj2.LastestTestRackIdentifier
                    && obj1.IsMicroChecked == obj2.IsMicroChecked
                    && obj1.HasBloodRoutineReexam == obj2.HasBloodRoutineReexam
                    && obj1.IsDanger == obj2.IsDanger
                    && obj1.EmergencyState == obj2.EmergencyState
                    && obj1.PatientID == obj2.PatientID
                    && CollectionAdditory.UniqueCollectionEquals(obj1.RemainTestTypes, obj2.RemainTestTypes)
                    && obj1.IsDirectTransmitQC == obj2.IsDirectTransmitQC
                    && obj1.SampleAlertFlags == obj2.SampleAlertFlags
                    && obj1.SamplePrintState == obj2.SamplePrintState
                    && obj1.InstrumentName == obj2.InstrumentName)
                {
                        // Reached only when every listed property matches.
                        return true;
                }
            }
            // Reached when exactly one argument is null or when any compared property differs.
            return false;
        }

        /// <summary>
        /// 得到HashCode
        /// </summary>
        /// <param name="obj">得到HashCode的对象</param>
        /// <returns>哈希码,如果为0,则表示没有有效的对象</returns>
        public int GetHashCode(ISampleSummary obj)
        {
            /*
             * SampleSummary的主键是Identifier
             * 因此HashCode返回Identifier的HashCode值
             * 如果Identifier是null,则HashCode返回0
             */
            var id = ReferenceEquals(obj, null) ? null : obj.Identifier;
            // Both a null object and a null Identifier give 0, so such summaries all land in the
            // same hash bucket.
            if (id != null)
            {
                return obj.Identifier.GetHashCode();
            }

            return 0;
        }
    }
}
