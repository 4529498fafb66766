/*
 * Records the conclusion text for one parameter under a point-selection condition at a given time,
 * as a serializable value that can be copied and compared by content. Construction requires a
 * non-empty name and a non-null conclusion. Clone reuses the copy constructor, equality compares
 * all four fields, and the hash uses only the name.
 */
using System;
using Quavito.Hematology.Utility;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class QCParamOutOfControlConclusion : IEquatable<QCParamOutOfControlConclusion>,ICloneable
    {
        private string name = string.Empty;
        private QCPointSelectCondition condition = QCPointSelectCondition.All;
        /// <summary>
        /// The parameterless constructor leaves the time at DateTime.MinValue and both strings
        /// empty rather than null. DataContractSerializer skips these initializers when it creates
        /// an instance.
        /// </summary>
        private DateTime time = DateTime.MinValue;
        private string conclusion = string.Empty;

        public QCParamOutOfControlConclusion()
        { }

        public QCParamOutOfControlConclusion(string srcName, QCPointSelectCondition srcCondition, DateTime srcTime, string srcConclusion)
        {
            // The name must be non-empty, but the conclusion only non-null. So an empty conclusion
            // string is accepted, while an empty name throws ArgumentNullException.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }
            if (srcConclusion == null)
            {
                throw new ArgumentNullException("srcConclusion");
            }

            this.name = srcName;
            this.condition = srcCondition;
            this.time = srcTime;
            this.conclusion = srcConclusion;
        }

        public QCParamOutOfControlConclusion(QCParamOutOfControlConclusion src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // All four fields are copied. Strings are immutable and DateTime is a struct, so the
            // copy cannot be changed through src.
            this.name = src.name;
            this.condition = src.condition;
            this.time = src.time;
            this.conclusion = src.conclusion;
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [DataMember]
        public QCPointSelectCondition Condition
        {
            get
            {
                return this.condition;
            }
            set
            {
                this.condition = value;
            }
        }

        [DataMember]
        public DateTime Time
        {
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;
            }
        }


        [DataMember]
        public string Conclusion
        {
            get
            {
                return this.conclusion;
            }
            set
            {
                this.conclusion = value;
            }
        }

        public static bool operator ==(QCParamOutOfControlConclusion obj1, QCParamOutOfControlConclusion obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCParamOutOfControlConclusion obj1, QCParamOutOfControlConclusion obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new QCParamOutOfControlConclusion(this);
        }

        public bool Equals(QCParamOutOfControlConclusion other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // DateTime == compares ticks and ignores Kind, so a UTC value and a local value with
            // the same ticks count as equal here.
            return this.name == other.name && this.condition == other.condition
                && this.time == other.time && this.conclusion == other.conclusion;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCParamOutOfControlConclusion);
        }

        public override int GetHashCode()
        {
            // Only the name feeds the hash, so conclusions for one parameter at different times
            // collide while staying consistent with Equals.
            return this.name.GetHashCode();
        }

        public override string ToString()
        {
            // The time is rendered with the current culture's default pattern, so the resulting
            // text varies with the locale.
            return String.Format(CultureInfo.CurrentCulture, "QCParamOutOfControlConclusion(name={0}, condition={1}, time={2}, conclusion={3})",
                this.name, this.condition, this.time, this.conclusion);
        }
    }
}
