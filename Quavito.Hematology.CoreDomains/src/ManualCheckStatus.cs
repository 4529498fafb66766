/*
 * Records whether a sample needs a manual check, as a list of AbnormalAlert measure errors plus a
 * suggestion flag; NeedManualCheck is true when either one says so. The constructors and Clone
 * each copy the incoming list into a new List. Later adds or removes on the source list therefore
 * do not reach this instance, though the alert objects themselves are shared. Equality compares
 * the lists through CollectionAdditory.UniqueCollectionEquals and also compares the flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class ManualCheckStatus : ICloneable, IEquatable<ManualCheckStatus>
    {
        private List<AbnormalAlert> measureErrors = new List<AbnormalAlert>();
        private bool suggestManualCheck = false;

        /// <summary>
        /// Starts with an empty error list and the flag false, so NeedManualCheck is false.
        /// </summary>
        internal ManualCheckStatus()
        {
        }

        internal ManualCheckStatus(IList<AbnormalAlert> srcMeasureErrors, bool srcSuggestManualCheck)
        {
            if (srcMeasureErrors == null)
            {
                throw new ArgumentNullException("srcMeasureErrors");
            }

            this.measureErrors = new List<AbnormalAlert>(srcMeasureErrors);
            this.suggestManualCheck = srcSuggestManualCheck;
        }

        internal ManualCheckStatus(ManualCheckStatus src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.measureErrors = new List<AbnormalAlert>(src.measureErrors);
            this.suggestManualCheck = src.suggestManualCheck;
        }

        public bool NeedManualCheck
        {
            get
            {
                // For example, no errors with the flag false gives false. One error with the flag
                // false, or no errors with the flag true, gives true.
                return this.measureErrors.Count > 0 || this.suggestManualCheck;
            }
        }

        public List<AbnormalAlert> MeasureErrors
        {
            get
            {
                // Returns the live list, not a copy. A caller that adds an alert through it
                // changes NeedManualCheck, equality and ToString for this instance.
                return this.measureErrors;
            }
        }

        public bool SuggestManualCheck
        {
            get
            {
                return this.suggestManualCheck;
            }

            set
            {
                this.suggestManualCheck = value;
            }
        }

        // <summary>
        // ==。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果相等，返回 true。</returns>
        public static bool operator ==(ManualCheckStatus obj1, ManualCheckStatus obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        // <summary>
        // !=。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果不相等，返回 true。</returns>
        public static bool operator !=(ManualCheckStatus obj1, ManualCheckStatus obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ManualCheckStatus(this);
        }

        #endregion

        #region IEquatable<ManualCheckStatus> Members

        public bool Equals(ManualCheckStatus other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.UniqueCollectionEquals(this.measureErrors, other.measureErrors) &&
                this.suggestManualCheck == other.suggestManualCheck;
        }

        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ManualCheckStatus);
        }

        public override int GetHashCode()
        {
            // Hashes only the flag, which Equals also compares, so equal instances always get
            // equal hashes. Instances that differ only in their errors collide.
            return this.suggestManualCheck.GetHashCode();
        }

        public override string ToString()
        {
            // Errors are joined with "+" using each alert's ToString; for example, alerts A and B
            // print as A+B.
            return string.Format(CultureInfo.CurrentCulture, "ManualCheckStatus(measureErrors={0}, suggestManualCheck={1})",
                string.Join("+", this.measureErrors), this.suggestManualCheck);
        }
    }
}
