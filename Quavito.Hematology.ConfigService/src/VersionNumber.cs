using System;
using System.Data;

namespace Quavito.Hematology.ConfigService
{
    /// <summary>
    /// Four-part dotted version such as 1.2.3.4. A part that was not parsed holds InvalidNumber,
    /// which compares below every valid part.
    /// </summary>
    public struct VersionNumber : IComparable,IComparable<VersionNumber>
    {
        #region Constructor

        /// <summary>
        /// version constructor
        /// </summary>
        /// <param name="version"> version string</param>
        public VersionNumber(string version)
        {
            // A struct constructor must assign every field before calling an instance method, so
            // all parts start as InvalidNumber.
            this.subver0 = InvalidNumber;
            this.subver1 = InvalidNumber;
            this.subver2 = InvalidNumber;
            this.subver3 = InvalidNumber;

            if (!string.IsNullOrEmpty(version))
            {
                this.SplitVersion(version);
            }

        }
        #endregion
        #region Public Method

        /// <summary>
        /// implit cast the string to the version 
        /// </summary>
        public static implicit operator String(VersionNumber data)
        {
            return data.ToString();
        }

        /// <summary>
        /// Text that does not parse gives a version that fails IsValid instead of throwing.
        /// </summary>
        public static implicit operator VersionNumber(String version)
        {
            return new VersionNumber(version);
        }

        /// <summary>
        /// Return the equals result according to the CompareTo method
        /// </summary>
        /// <param name="r1"> Version  r1</param>
        /// <param name="r2"> Version r2</param>
        /// <returns> return the equals result according to the CompareTo method</returns>
        public static bool operator ==(VersionNumber r1, VersionNumber r2)
        {
            return r1.Equals(r2);
        }

        /// <summary>
        /// Return the not equals result according to the CompareTo method
        /// </summary>
        /// <param name="r1"> Version  r1</param>
        /// <param name="r2"> Version r2</param>
        /// <returns> return the not equals result according to the CompareTo method</returns>
        public static bool operator !=(VersionNumber r1, VersionNumber r2)
        {
            return !(r1 == r2);
        }

        /// <summary>
        /// Return the little result  according to the CompareTo method
        /// </summary>
        /// <param name="r1"> Version  r1</param>
        /// <param name="r2"> Version r2</param>
        /// <returns> return the little result  according to the CompareTo method</returns>
        public static bool operator <(VersionNumber r1, VersionNumber r2)
        {
            return r1.CompareTo(r2) < 0;
        }

        /// <summary>
        /// Return the great result  according to the CompareTo method
        /// </summary>
        /// <param name="r1"> Version  r1</param>
        /// <param name="r2"> Version r2</param>
        /// <returns> return the great result  according to the CompareTo method</returns>
        public static bool operator >(VersionNumber r1, VersionNumber r2)
        {
            return r1.CompareTo(r2) > 0;
        }

        #endregion Public Method

        #region Properties

        /// <summary>
        /// Gets a Empty vaule
        /// </summary>
        public static VersionNumber Empty
        {
            get
            {
                return empty;
            }
        }

        #endregion
        #region Private method

        /// <summary>
        /// All four parts are InvalidNumber.
        /// </summary>
        private static VersionNumber InitEmpty()
        {
            return new VersionNumber(string.Empty);

        }
        #endregion
        #region Constant Values

        /// <summary>
        /// Number of dotted parts.
        /// </summary>
        public const int SegNum = 4;

        #endregion
        #region Public Methods

        public static bool IsEmty(VersionNumber version)
        {
            return version.subver0 == InvalidNumber
                && version.subver1 == InvalidNumber
                && version.subver2 == InvalidNumber
                && version.subver3 == InvalidNumber;
        }

        /// <summary>
        /// Valid only when all four parts parsed to non-negative numbers. For example, "1.2" is
        /// invalid because the last two parts keep InvalidNumber.
        /// </summary>
        public bool IsValid()
        {
            if (IsEmty(this))
            {
                return false;
            }

            return (this.subver0 >= 0 && this.subver1 >= 0 && this.subver2 >= 0 && this.subver3 >= 0);
        }
        #endregion


        #region Override Methods

        public override bool Equals(object obj)
        {
            return 0 == this.CompareTo(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0:d2}.{1:d2}.{2:d2}.{3:d4}", this.subver0, this.subver1, this.subver2, this.subver3);
        }
        #endregion
        #region Implements IComparable,IComparable<VersionNumber>

        /// <summary>
        /// A null argument sorts before this version. An argument that is not a VersionNumber
        /// throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            if (!(obj is VersionNumber))
            {
                throw new TypedDataSetGeneratorException();
            }

            VersionNumber other = (VersionNumber)obj;

            int incompare = this.subver0.CompareTo(other.subver0);

            if (incompare != 0)
            {
                return incompare;
            }
            incompare = this.subver1.CompareTo(other.subver1);

            if (incompare != 0)
            {
                return incompare;
            }

            incompare = this.subver2.CompareTo(other.subver2);

            if (incompare != 0)
            {
                return incompare;
            }

            return this.subver3.CompareTo(other.subver3);

        }

        public int CompareTo(VersionNumber other)
        {
            int incompare = this.subver0.CompareTo(other.subver0);

            if (incompare != 0)
            {
                return incompare;
            }
            incompare = this.subver1.CompareTo(other.subver1);

            if (incompare != 0)
            {
                return incompare;
            }

            incompare = this.subver2.CompareTo(other.subver2);

            if (incompare != 0)
            {
                return incompare;
            }

            return this.subver3.CompareTo(other.subver3);
        }

        #endregion  Implements  IComparable,IComparable<VersionNumber>

        #region Private  Method

        void SplitVersion(string version)
        {
            // Reset to Empty first, so parts not reached below keep InvalidNumber.
            this = Empty;

            if (string.IsNullOrEmpty(version))
            {
                return;
            }

            // Empty segments are dropped, so "1..2" yields two parts.
            string[] temp = version.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            if (temp == null || temp.Length <= 0)
            {
                return;
            }
            else
            {
                // TryParse writes 0 on failure, so the failing part is set back to InvalidNumber.
                // Parsing stops there, later parts stay InvalidNumber, and any parts beyond the
                // fourth are ignored.
                if ((temp.Length >= 1) && !Int32.TryParse(temp[0], out this.subver0))
                {
                    this.subver0 = InvalidNumber;
                    return;
                }

                if ((temp.Length >= 2) && !Int32.TryParse(temp[1], out this.subver1))
                {
                    this.subver1 = InvalidNumber;
                    return;
                }

                if ((temp.Length >= 3) && !Int32.TryParse(temp[2], out this.subver2))
                {
                    this.subver2 = InvalidNumber;
                    return;
                }

                if ((temp.Length >= 4) && !Int32.TryParse(temp[3], out this.subver3))
                {
                    this.subver3 = InvalidNumber;
                    return;
                }

            }
        }

        #endregion
        #region Fields

        /// <summary>
        /// Negative, so IsValid rejects it and it compares below any real part.
        /// </summary>
        private const int InvalidNumber = -100000;

        /// <summary>
        /// Built through the constructor with no text, so SplitVersion, which reads Empty, is not
        /// reached during this initialisation.
        /// </summary>
        private static VersionNumber empty = InitEmpty();

        private int subver0;
        private int subver1;
        private int subver2;
        private int subver3;

        #endregion

    }
}
