/*
 * A serializable value object for platelet morphology figures from a third-party scan: count,
 * count per HPF, PLT/RBC ratio, an estimated concentration with its unit, and a concentration
 * level. Concentration is typed object so it can hold a number or text. The static helpers treat
 * ParamConstValues.Instance.EmptyParamValue as "no value". Equality compares all six fields, while
 * the hash uses count alone.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    #region THIRD PARTY SCANNING PLT MORPHOLOGY BASIC INFO CLASS

    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ThirdPartyScanningPLTMophologyBasicInfo : ICloneable, IEquatable<ThirdPartyScanningPLTMophologyBasicInfo>
    {
        public const int CountPerHPFPrecision = 1;
        public const int ConcentrationESTPrecision = 1;

        private int count;
        private double countPerHPF;
        private double? pltRbcRatio;
        /// <summary>
        /// Starts as an empty string, so a new instance fails IsPltEstValid until a concentration
        /// is set.
        /// </summary>
        private object concentration = string.Empty;
        private string concentrationUnit = string.Empty;
        private PLTConcentrationLevelType concentrationLVL;

        #region CONSTRUCT / CLONE / OVERLOAD

        public ThirdPartyScanningPLTMophologyBasicInfo()
        {
        }

        /// <summary>
        /// Throws on a null source. Every field is copied, and Concentration is copied as a
        /// reference to the same object.
        /// </summary>
        public ThirdPartyScanningPLTMophologyBasicInfo(ThirdPartyScanningPLTMophologyBasicInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.count = src.count;
            this.countPerHPF = src.countPerHPF;
            this.pltRbcRatio = src.pltRbcRatio;
            this.concentration = src.concentration;
            this.concentrationUnit = src.concentrationUnit;
            this.concentrationLVL = src.concentrationLVL;
        }

        #endregion

        #region PUBLIC PROPERTY

        [DataMember]
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        [DataMember]
        public double CountPerHPF
        {
            get { return this.countPerHPF; }
            set { this.countPerHPF = value; }
        }

        [DataMember]
        public double? PltRbcRatio
        {
            get { return this.pltRbcRatio; }
            set { this.pltRbcRatio = value; }
        }

        [DataMember]
        public object Concentration
        {
            get { return this.concentration; }
            set { this.concentration = value; }
        }

        [DataMember]
        public string ConcentrationUnit
        {
            get { return this.concentrationUnit; }
            set { this.concentrationUnit = value; }
        }

        [DataMember]
        public PLTConcentrationLevelType ConcentrationLVL
        {
            get { return this.concentrationLVL; }
            set { this.concentrationLVL = value; }
        }

        #endregion

        #region PUBLIC ESTIMATE OPERATIONS

        public static bool operator ==(ThirdPartyScanningPLTMophologyBasicInfo obj1, ThirdPartyScanningPLTMophologyBasicInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ThirdPartyScanningPLTMophologyBasicInfo obj1, ThirdPartyScanningPLTMophologyBasicInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Returns true for a boxed double that differs from the empty-value marker. Any other
        /// non-null object counts as valid if its ToString parses as a number under the invariant
        /// culture with NumberStyles.Any. Examples: "12.5" gives true, "" or "N/A" gives false, and
        /// a boxed int 5 is not a double but "5" parses, so it gives true.
        /// </summary>
        public static bool IsPltEstValid(ThirdPartyScanningPLTMophologyBasicInfo pltInfo)
        {
            if (null == pltInfo)
            {
                return false;
            }

            object concentration = pltInfo.Concentration;
            if (concentration == null)
            {
                return false;
            }
            if (concentration is double)
            {
                double val = (double)concentration;
                return !(val == ParamConstValues.Instance.EmptyParamValue);
            }
            else
            {
                double val = 0;
                return double.TryParse(concentration.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
            }
        }

        /// <summary>
        /// Null gives "". A non-double is returned as its ToString unchanged, e.g. a string
        /// "&lt;10". A double equal to the empty marker gives "". Any other double is formatted
        /// fixed-point with digit decimals in the current culture, e.g. 12.345 with digit 1 gives
        /// "12.3".
        /// </summary>
        public static string FormatPLTMophologyBasicInfoValue(object val, int digit)
        {
            if (val == null)
            {
                return string.Empty;
            }

            if (!(val is double))
            {
                return val.ToString();
            }
            else
            {
                double d = (double)val;
                if (d == ParamConstValues.Instance.EmptyParamValue)
                {
                    return string.Empty;
                }

                return d.ToString(string.Format(CultureInfo.InvariantCulture, "F{0}", digit), CultureInfo.CurrentCulture);
            }
        }

        #endregion


        #region PUBLIC METHODS

        public object Clone()
        {
            return new ThirdPartyScanningPLTMophologyBasicInfo(this);
        }

        public bool Equals(ThirdPartyScanningPLTMophologyBasicInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Concentration is compared with Object.Equals, so boxed doubles compare by value. The
            // nullable ratio matches when both are null. Doubles are compared exactly.
            if ((this.count == other.count) &&
                (this.countPerHPF == other.countPerHPF) &&
                (this.pltRbcRatio == other.pltRbcRatio) &&
                (Object.Equals(this.concentration, other.concentration)) &&
                (this.concentrationUnit == other.concentrationUnit) &&
                (this.concentrationLVL == other.concentrationLVL))
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ThirdPartyScanningPLTMophologyBasicInfo);
        }

        /// <summary>
        /// Uses count alone, which stays consistent with Equals because equal objects have equal
        /// counts.
        /// </summary>
        public override int GetHashCode()
        {
            return this.count;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "HemaScanningPLTMophologyBasicInfo(count={0}, countPerHPF={1}, pltRbcRatio={2}, concentration={3}, concentrationUnit={4}, this.concentrationLVL={5})",
                this.count, this.countPerHPF, this.pltRbcRatio, this.concentration, this.concentrationUnit, this.concentrationLVL);
        }

        #endregion

    }

    #endregion

}
