/*
 * Holds a system's ID, registering facility and service telephone, with value equality over all
 * three and a copy constructor that Clone reuses. Hashing uses only the ID, and ToString joins the
 * three values with commas.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 系统描述信息类
    /// </summary>
    public class SystemCommunicationDescription : IEquatable<SystemCommunicationDescription>, ICloneable
    {
        private string id = string.Empty;
        private string facility = string.Empty;
        private string telephone = string.Empty;

        public SystemCommunicationDescription()
        {
        }

        /// <summary>
        /// Copies all three strings from src; null is rejected with ArgumentNullException.
        /// </summary>
        public SystemCommunicationDescription(SystemCommunicationDescription src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.id = src.id;
            this.facility = src.facility;
            this.telephone = src.telephone;
        }

        ///<summary>
        ///系统ID
        ///</summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        ///<summary>
        ///系统注册机构
        ///</summary>
        public string Facility
        {
            get { return this.facility; }
            set { this.facility = value; }
        }

        ///<summary>
        ///系统服务电话
        ///</summary>
        public string Telphone
        {
            get { return this.telephone; }
            set { this.telephone = value; }
        }

        public static bool operator ==(SystemCommunicationDescription obj1, SystemCommunicationDescription obj2)
        {
            return ObjectHelper.Equals<SystemCommunicationDescription>(obj1, obj2);
        }
        public static bool operator !=(SystemCommunicationDescription obj1, SystemCommunicationDescription obj2)
        {
            return !ObjectHelper.Equals<SystemCommunicationDescription>(obj1, obj2);
        }

        #region ICloneable 成员
        public object Clone()
        {
            // Goes through the copy constructor, so the clone holds the same three values.
            return new SystemCommunicationDescription(this);
        }
        #endregion

        #region IEquatable<SystemCommunicationDescription> 成员

        public bool Equals(SystemCommunicationDescription other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // All three fields must match with ordinal comparison.
            return this.id == other.id && this.facility == other.facility && this.telephone == other.telephone;
        }
        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SystemCommunicationDescription);
        }
        public override int GetHashCode()
        {
            // Only the ID feeds the hash; a null ID hashes to 0.
            if (this.id != null)
            {
                return this.id.GetHashCode();
            }
            return 0;
        }
        public override string ToString()
        {
            // Joins the values with commas and no escaping; for example ID "7", facility "Lab" and
            // an empty telephone give "7,Lab,".
            return string.Join(",", this.id, this.facility, this.telephone);
        }
    }
}
