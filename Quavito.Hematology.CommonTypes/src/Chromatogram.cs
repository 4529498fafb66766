/*
 * Holds a chromatogram curve and its detected peaks as data contracts whose properties have
 * private setters. The curve part is its axis limits, wave, baseline and total area. Both types
 * use value equality: Equals compares every field, and the lists are compared element by element
 * through CollectionAdditory.OrderedEquals. The == and != operators hand off to
 * ObjectHelper.Equals. NativeDataTransChromatoPeekTypeAttribute tags fields with a native peak
 * type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class Chromatogram : IEquatable<Chromatogram>
    {
        /// <summary>
        /// Stores the given lists as they are, without copying them, so later changes the caller
        /// makes to those lists show through Wave, BaseLine and Peaks.
        /// </summary>
        public Chromatogram(int maxAxisX, int maxAxisY, List<float> wave, List<float> baseLine, float totalArea, List<ChromatoPeak> peaks)
        {
            MaxAxisX = maxAxisX;
            MaxAxisY = maxAxisY;
            Wave = wave;
            BaseLine = baseLine;
            TotalArea = totalArea;
            Peaks = peaks;
        }

        [DataMember]
        public int MaxAxisX { get; private set; }

        [DataMember]
        public int MaxAxisY { get; private set; }

        [DataMember]
        public List<float> Wave { get; private set; }

        [DataMember]
        public List<float> BaseLine { get; private set; }

        [DataMember]
        public float TotalArea { get; private set; }

        [DataMember]
        public List<ChromatoPeak> Peaks { get; private set; }

        #region Operator
        public static bool operator ==(Chromatogram obj1, Chromatogram obj2)
        {
            return ObjectHelper.Equals<Chromatogram>(obj1, obj2);
        }

        public static bool operator !=(Chromatogram obj1, Chromatogram obj2)
        {
            return !ObjectHelper.Equals<Chromatogram>(obj1, obj2);
        }

        #endregion

        #region IEquatable<Chromatogram> Members
        public bool Equals(Chromatogram other)
        {
            if (null == other)
            {
                return false;
            }

            // Float fields are compared with ==. A TotalArea of NaN therefore makes an instance
            // unequal even to itself, while 0 and -0 count as equal.
            return MaxAxisX == other.MaxAxisX
                    && MaxAxisY == other.MaxAxisY
                    && CollectionAdditory.OrderedEquals(Wave, other.Wave)
                    && CollectionAdditory.OrderedEquals(BaseLine, other.BaseLine)
                    && TotalArea == other.TotalArea
                    && CollectionAdditory.OrderedEquals(Peaks, other.Peaks);
        }

        #endregion

        #region Ignore
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Chromatogram);
        }

        /// <summary>
        /// Hashes only TotalArea, which Equals also compares, so equal chromatograms always hash
        /// alike. Chromatograms that differ only in their lists share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return TotalArea.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Makes a shallow copy: the new instance refers to the same Wave, BaseLine and Peaks
        /// lists, so changing a list through either instance changes both.
        /// </summary>
        public Chromatogram LightClone()
        {
             return new Chromatogram(MaxAxisX, MaxAxisY, Wave, BaseLine, TotalArea, Peaks);
        }
    }

    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class ChromatoPeak: IEquatable<ChromatoPeak>
    {
        public ChromatoPeak(ChromatoPeakType type, float rTime, float area, float areaPercent, float startTime, float endTime)
        {
            Type = type;
            RTime = rTime;
            Area = area;
            AreaPercent = areaPercent;
            StartTime = startTime;
            EndTime = endTime;
        }

        [DataMember]
        public ChromatoPeakType Type { get; private set; }     

        [DataMember]
        public float RTime { get; private set; }

        [DataMember]
        public float Area { get; private set; }

        [DataMember]
        public float AreaPercent { get; private set; }

        [DataMember]
        public float StartTime { get; private set; }

        [DataMember]
        public float EndTime { get; private set; }


        #region Operator
        public static bool operator ==(ChromatoPeak obj1, ChromatoPeak obj2)
        {
            return ObjectHelper.Equals<ChromatoPeak>(obj1, obj2);
        }

        public static bool operator !=(ChromatoPeak obj1, ChromatoPeak obj2)
        {
            return !ObjectHelper.Equals<ChromatoPeak>(obj1, obj2);
        }
        #endregion
        #region IEquatable<ChromatoPeak> Members

        public bool Equals(ChromatoPeak other)
        {
            if (null == other)
            {
                return false;
            }

            // Every field takes part. RTime, Area and the other floats use the same exact ==
            // comparison as in Chromatogram, with the same NaN behaviour.
            return Type == other.Type
                    && RTime == other.RTime
                    && Area == other.Area
                    && AreaPercent == other.AreaPercent
                    && StartTime == other.StartTime
                    && EndTime == other.EndTime;
        }
        #endregion

        #region Ignore
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ChromatoPeak);
        }

        public override int GetHashCode()
        {
            // Hashes on Type alone, which Equals also compares, so equal peaks hash alike. All
            // peaks of the same type share a hash.
            return Type.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Applied to fields to pair them with a DataTransNativeMethods.ChromatoPeekType value. The
    /// value is fixed at construction and can only be read afterwards.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Field)]
    class NativeDataTransChromatoPeekTypeAttribute : Attribute
    {
        private Quavito.Hematology.Libcommport.DataTransNativeMethods.ChromatoPeekType nativeType;

        public NativeDataTransChromatoPeekTypeAttribute(Quavito.Hematology.Libcommport.DataTransNativeMethods.ChromatoPeekType srcNativeType)
        {
            nativeType = srcNativeType;
        }

        public Quavito.Hematology.Libcommport.DataTransNativeMethods.ChromatoPeekType NativeType
        {
            get { return nativeType; }
        }
    }
}
