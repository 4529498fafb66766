/*
 * Extends the shared LIS settings with a receive and a send directory for file-based exchange.
 * Copying, equality and hashing each handle the base settings first and then the two directory
 * strings, so two instances match only when both layers match.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System;
    using Quavito.Hematology.Utility;

    public class HemaFileLisEnvironment : LisEnvironment, ICloneable, IEquatable<HemaFileLisEnvironment>
    {
        public HemaFileLisEnvironment()
        {
            this.SendDir = string.Empty;
            this.RecvDir = string.Empty;
        }

        /// <summary>
        /// The base copy constructor runs before the null check here and already throws
        /// ArgumentNullException for a null src, so the check below is not reached in that case.
        /// </summary>
        public HemaFileLisEnvironment(HemaFileLisEnvironment src) : base(src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.RecvDir = src.RecvDir;
            this.SendDir = src.SendDir;
        }

        public string RecvDir
        {
            get;
            set;
        }

        public string SendDir
        {
            get;
            set;
        }

        public static bool operator ==(HemaFileLisEnvironment obj1, HemaFileLisEnvironment obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(HemaFileLisEnvironment obj1, HemaFileLisEnvironment obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(HemaFileLisEnvironment other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // base.Equals binds to the LisEnvironment overload, so the base fields are compared
            // one by one; directory strings compare ordinally, and two nulls count as equal.
            return base.Equals(other) && string.Equals(this.RecvDir, other.RecvDir) && string.Equals(this.SendDir, other.SendDir);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HemaFileLisEnvironment);
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            // Multiplying by 397 before the xor spreads each field's bits; a null directory adds
            // 0.
            hashCode = (hashCode * 397) ^ (this.RecvDir != null ? this.RecvDir.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.SendDir != null ? this.SendDir.GetHashCode() : 0);
            return hashCode;
        }

        public object Clone()
        {
            return new HemaFileLisEnvironment(this);
        }
    }
}
