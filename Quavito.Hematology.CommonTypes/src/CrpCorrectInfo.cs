/*
 * Pairs a test identifier with its LIS test identifier. It provides value equality on both
 * strings, a copy constructor and a Clone built on that constructor.
 */
using System;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    public class CrpCorrectInfo : ICloneable,IEquatable<CrpCorrectInfo>
    {
        #region Property

        private string testIdentifier = string.Empty;
        public string TestIdentifier
        {
            get { return testIdentifier; }
            set { testIdentifier = value; }
        }

        private string lisTestIdentifier = string.Empty;
        public string LisTestIdentifier
        {
            get { return lisTestIdentifier; }
            set { lisTestIdentifier = value; }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Stores the arguments exactly as given. Unlike the copy constructor, it does not turn
        /// null into an empty string.
        /// </summary>
        public CrpCorrectInfo(string srcTestIdentifier, string srclisTestIdentifier)
        {
            testIdentifier = srcTestIdentifier ;
            lisTestIdentifier = srclisTestIdentifier ;
        }       

        /// <summary>
        /// Both null and empty source strings become string.Empty. A copy of an instance holding
        /// null therefore holds "" in that field, and == between the two compares null with "".
        /// </summary>
        public CrpCorrectInfo(CrpCorrectInfo src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src"); 
            }
            testIdentifier = string.IsNullOrEmpty(src.testIdentifier) ? string.Empty : src.testIdentifier;
            lisTestIdentifier = string.IsNullOrEmpty(src.lisTestIdentifier) ? string.Empty : src.lisTestIdentifier;
        }
        #endregion

        #region Operator

        public static bool operator ==(CrpCorrectInfo obj1, CrpCorrectInfo obj2)
        {
            return ObjectHelper.Equals<CrpCorrectInfo>(obj1, obj2);
        }

        public static bool operator !=(CrpCorrectInfo obj1, CrpCorrectInfo obj2)
        {
            return !ObjectHelper.Equals<CrpCorrectInfo>(obj1, obj2);
        }
        #endregion

        #region ICloneable

        /// <summary>
        /// Being virtual, this method can be overridden by a subclass. Here it goes through the
        /// copy constructor, so a clone also has its nulls replaced by empty strings.
        /// </summary>
        public virtual object Clone()
        {
            return new CrpCorrectInfo(this);
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// Compares both strings with ==, which is ordinal and case-sensitive. A null other gives
        /// false.
        /// </summary>
        public bool Equals(CrpCorrectInfo other)
        {
            return !object.ReferenceEquals(other, null)
                && testIdentifier == other.testIdentifier
                && lisTestIdentifier == other.lisTestIdentifier;
        }
        #endregion

        #region Ignore

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CrpCorrectInfo);
        }

        /// <summary>
        /// Hashes testIdentifier alone, one of the two fields Equals compares, so equal instances
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return testIdentifier.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "CrpCorrectInfo(testIdentifier={0}, lisTestIdentifier={1})", testIdentifier, lisTestIdentifier);
        }
        #endregion
    }
}
