/*
 * Pairs one instrument's name with its QC control status as a serializable value that compares by
 * content. The typed Equals needs both fields to match. The == and != operators route through
 * ObjectHelper.Equals. The hash reads only the status, which Equals also compares, so equal
 * summaries hash alike.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class InstrumentQCControlStautsSummary : IEquatable<InstrumentQCControlStautsSummary>
    {
        /// <summary>
        /// The parameterless constructor leaves the name empty rather than null, but the
        /// two-argument constructor and the setter store whatever they are given, null included.
        /// </summary>
        private string instrumentName = String.Empty;
        private QCPointControlStatus instrumentControlStatus;

        public InstrumentQCControlStautsSummary()
        { }

        public InstrumentQCControlStautsSummary(string srcInstrumentName, QCPointControlStatus srcInstrumentControlStatus)
        {
            this.instrumentName = srcInstrumentName;
            this.instrumentControlStatus = srcInstrumentControlStatus;
        }

        [DataMember]
        public string InstrumentName
        {
            get
            {
                return instrumentName;
            }
            set
            {
                instrumentName = value;
            }
        }

        [DataMember]
        public QCPointControlStatus InstrumentControlStatus
        {
            get
            {
                return instrumentControlStatus;
            }
            set
            {
                instrumentControlStatus = value;
            }
        }

        /// <summary>
        /// Both operators call the same helper, so != is exactly the negation of == for every pair
        /// of operands.
        /// </summary>
        public static bool operator ==(InstrumentQCControlStautsSummary obj1, InstrumentQCControlStautsSummary obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(InstrumentQCControlStautsSummary obj1, InstrumentQCControlStautsSummary obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(InstrumentQCControlStautsSummary other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The name is compared ordinally and the status must also match. A null other is never
            // equal, even to an instance whose fields hold their defaults.
            return this.instrumentName == other.instrumentName && this.instrumentControlStatus == other.instrumentControlStatus;
        }

        public override bool Equals(object obj)
        {
            // The as cast turns null, or an object of an unrelated type, into null, and the typed
            // overload then returns false.
            return Equals(obj as InstrumentQCControlStautsSummary);
        }

        public override int GetHashCode()
        {
            // Only the status feeds the hash, so summaries for different instruments with the same
            // status share a bucket, while equal summaries still agree.
            return this.instrumentControlStatus.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "InstrumentQCControlStautsInfo(instrumentName={0}, instrumentControlStatus={1})",
                this.instrumentName, this.instrumentControlStatus);
        }
    }
}
