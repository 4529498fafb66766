/*
 * Identifies the user side of a quality-control set by a sample number and a LIS number. Both
 * start as empty strings, and the constructors accept empty values but reject null. Clone goes
 * through the copy constructor. Equality compares both numbers while the hash uses only the sample
 * number, and the == and != operators defer to ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用户识别
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCUserIdentifier : ICloneable, IEquatable<QCUserIdentifier>
    {
        /// <summary>
        /// 样本号
        /// </summary>
        private string sampleID = string.Empty;
        /// <summary>
        /// LIS号
        /// </summary>
        private string lisID = string.Empty;

        /// <summary>
        /// 初始化QCUserIdentifier实例。
        /// </summary>
        public QCUserIdentifier()
        {
        }

        /// <summary>
        /// 初始化QCUserIdentifier实例。
        /// </summary>
        public QCUserIdentifier(string srcSampleID, string srcLisID)
        {

            // Null is rejected for both numbers, while empty strings pass.
            if (srcSampleID == null)
            {
                throw new ArgumentNullException("srcSampleID"); ;
            }

            if (srcLisID == null)
            {
                throw new ArgumentNullException("srcLisID");
            }
            this.sampleID = srcSampleID;
            this.lisID = srcLisID;
        }

        /// <summary>
        /// 初始化QCUserIdentifier实例。
        /// </summary>
        public QCUserIdentifier(QCUserIdentifier src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Strings cannot change, so copying the references gives an independent copy.
            this.sampleID = src.sampleID;
            this.lisID = src.lisID;
        }

        /// <summary>
        /// 样本号
        /// </summary>
        [DataMember]
        public string SampleID
        {
            get { return sampleID; }
            set { sampleID = value; }
        }

        /// <summary>
        /// LIS号
        /// </summary>
        [DataMember]
        public string LisID
        {
            get { return lisID; }
            set { lisID = value; }
        }

        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCUserIdentifier obj1, QCUserIdentifier obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCUserIdentifier obj1, QCUserIdentifier obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 实现<see cref="ICloneable"/>的Clone方法。
        /// </summary>
        public object Clone()
        {
            return new QCUserIdentifier(this);
        }
        #endregion

        #region IEquatable<QCUserIdentifier> Members

        /// <summary>
        /// 实现<see cref="IEquatable&lt;dynamic&gt;"/>的Equals方法。
        /// </summary>
        public bool Equals(QCUserIdentifier other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Both numbers must match as strings, and two null values set through the properties
            // count as equal.
            return this.sampleID == other.sampleID && this.lisID == other.lisID;
        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or other-type argument becomes null through the as cast and compares unequal.
            return this.Equals(obj as QCUserIdentifier);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            // Only the sample number feeds the hash, and equal identifiers always share it.
            return this.sampleID.GetHashCode();
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            // Formatted with the current culture; a null number prints as empty.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                 "QCUserIdentifier(sampleID={0}, lisID={1})",
                                 this.sampleID, this.lisID);
        }
        #endregion

    }
}
