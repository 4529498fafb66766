/*
 * Holds one LIS order: its time plus sample, patient, observation and analysis records, owned by a
 * Lis. All reads and writes lock the owner's SyncObject, so every order of one Lis shares a single
 * lock with it. The records are cloned on entry and on every read, so the stored copies stay
 * private. IsIdentified reports whether this order matches a given day, sample ID and item type.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    internal class Order : EntityObject<string>, IOrder
    {
        /// <summary>
        /// Set once in the constructor and never null; only its SyncObject is used.
        /// </summary>
        private Lis owner;
        private DateTime orderTime = DateTime.MinValue;
        private SampleInfo sampleInfo;
        private PatientInfo patientInfo;
        private ReportObservationInfo observationInfo;
        private AnalyseInfo analyzeInfo;

        /// <summary>
        /// Every reference argument except srcIdentifier is checked here; a null one throws
        /// ArgumentNullException before any field is set.
        /// </summary>
        public Order(
            Lis srcOwner,
            string srcIdentifier,
            DateTime srcOrderTime,
            SampleInfo srcSampleInfo,
            PatientInfo srcPatientInfo,
            ReportObservationInfo srcObservationInfo,
            AnalyseInfo srcAnalyzeInfo)
            : base(srcIdentifier)
        {
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }

            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("srcSampleInfo");
            }

            if (srcPatientInfo == null)
            {
                throw new ArgumentNullException("srcPatientInfo");
            }

            if (srcObservationInfo == null)
            {
                throw new ArgumentNullException("srcObservationInfo");
            }

            if (srcAnalyzeInfo == null)
            {
                throw new ArgumentNullException("srcAnalyzeInfo");
            }

            this.owner = srcOwner;
            this.orderTime = srcOrderTime;
            // Clones each record so later changes to the caller's objects do not alter this order.
            this.sampleInfo = (SampleInfo)srcSampleInfo.Clone();
            this.patientInfo = (PatientInfo)srcPatientInfo.Clone();
            this.observationInfo = (ReportObservationInfo)srcObservationInfo.Clone();
            this.analyzeInfo = (AnalyseInfo)srcAnalyzeInfo.Clone();
        }

        /// <summary>
        /// Locks on the owner rather than on this order. A thread holding the owner's lock
        /// therefore keeps every order of that Lis from being read or written by others until it
        /// releases the lock.
        /// </summary>
        private object SyncObj
        {
            get
            {
                return this.owner.SyncObject;
            }
        }

        public DateTime OrderTime
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.orderTime;
                }
            }

            set
            {
                lock (this.SyncObj)
                {
                    this.orderTime = value;
                }
            }
        }

        public AnalyseInfo AnalyzeInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (AnalyseInfo)this.analyzeInfo.Clone();
                }
            }

            set
            {
                lock (this.SyncObj)
                {
                    // value must not be null, since Clone is called on it; the same holds for the
                    // SampleInfo and PatientInfo setters.
                    this.analyzeInfo = (AnalyseInfo)(value.Clone());
                }
            }
        }

        public SampleInfo SampleInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (SampleInfo)this.sampleInfo.Clone();
                }
            }

            set
            {
                lock (this.SyncObj)
                {
                    this.sampleInfo = (SampleInfo)value.Clone();
                }
            }
        }

        public PatientInfo PatientInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (PatientInfo)this.patientInfo.Clone();
                }
            }

            set
            {
                lock (this.SyncObj)
                {
                    this.patientInfo = (PatientInfo)value.Clone();
                }
            }
        }

        public ReportObservationInfo ObservationInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (ReportObservationInfo)this.observationInfo.Clone();
                }
            }

            set
            {
                lock (this.SyncObj)
                {
                    // Unlike the other setters, this one accepts null and stores it as an empty
                    // ReportObservationInfo, so the getter's Clone always has an object.
                    this.observationInfo = value == null ?
                        new ReportObservationInfo() :
                        (ReportObservationInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// True only when the order time falls within day, the sample ID matches exactly and the
        /// item type is equal. String == is ordinal and case-sensitive, so sample "A1" does not
        /// match "a1".
        /// </summary>
        public bool IsIdentified(LisOrderKeepDay day, string sampleId, ItemType itemType)
        {
            lock (this.SyncObj)
            {
                return day.Contains(this.orderTime)
                    && this.sampleInfo.SampleID == sampleId
                    && this.sampleInfo.ItemType == itemType;
            }
        }

        public override int GetHashCode()
        {
            // Hashes only Identifier, so the hash stays fixed while the time and records change.
            return this.Identifier.GetHashCode();
        }

        public override string ToString()
        {
            // Formats base.ToString() and the stored field values directly rather than through the
            // cloning getters.
            return string.Format(
                CultureInfo.CurrentCulture,
                "Order(base={0}, orderTime={1}, analyzeInfo={2}, sampleInfo={3}, patientInfo={4})",
                base.ToString(),
                this.orderTime,
                this.analyzeInfo,
                this.sampleInfo,
                this.patientInfo);
        }
    }
}
