/*
 * Holds one operation-history entry: an identifier, a type, a time and, for the
 * ModifyInvalidSampleID type, a detail record. Each accessor locks the instance. The detail record
 * is cloned on both read and write, so callers never share the stored copy. The type decides which
 * details apply, both in ToString and when matching against instrument serial numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    internal class OperateHistory : EntityObjectRoot<string>, IOperateHistory
    {
        private OperateHistoryType type;
        private DateTime time = DateTime.MinValue;
        /// <summary>
        /// Starts as an empty record, so Details and IsFromSpecifiedInstruments never see null
        /// before the setter runs.
        /// </summary>
        private ModifyInvalidSampleIDHistoryInfo modifyInvalidSampleIDInfo = new ModifyInvalidSampleIDHistoryInfo();
        
        public OperateHistory(string identifier)
            : base(identifier)
        {

        }

        /// <summary>
        /// Only ModifyInvalidSampleID carries details; any other type yields null, which ToString
        /// prints as an empty string.
        /// </summary>
        private object Details
        {
            get
            {
                switch (this.Type)
                {
                    case OperateHistoryType.ModifyInvalidSampleID:
                        return this.ModifyInvalidSampleIDInfo;
                    default:
                        return null;
                }
            }
        }

        public OperateHistoryType Type
        {
            get
            {
                lock (this)
                {
                    return this.type;
                }
            }
            set
            {
                lock (this)
                {
                    this.type = value;
                }
            }
        }
        public DateTime Time
        {
            get
            {
                lock (this)
                {
                    return this.time;
                }
            }
            set
            {
                lock (this)
                {
                    this.time = value;
                }
            }
        }

        public ModifyInvalidSampleIDHistoryInfo ModifyInvalidSampleIDInfo
        {
            get
            {
                lock (this)
                {
                    // Returns a clone, so changes made by the caller do not reach the stored
                    // record.
                    return (ModifyInvalidSampleIDHistoryInfo)this.modifyInvalidSampleIDInfo.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    // Stores a clone of value; value must not be null, since Clone is called on
                    // it.
                    this.modifyInvalidSampleIDInfo = (ModifyInvalidSampleIDHistoryInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// Returns true only for the ModifyInvalidSampleID type when its instrument serial number
        /// is in the list; every other type gives false.
        /// </summary>
        public bool IsFromSpecifiedInstruments(IList<string> instrumentSerialNos)
        {
            if (null == instrumentSerialNos)
            {
                throw new ArgumentNullException("instrumentSerialNos");
            }

            lock (this)
            {
                switch (this.type)
                {
                    case OperateHistoryType.ModifyInvalidSampleID:
                        // Reads the field directly under the same lock rather than through the
                        // cloning getter; Contains uses the list's own string equality.
                        return instrumentSerialNos.Contains(this.modifyInvalidSampleIDInfo.InstrumentSerialNo);
                    default:
                        return false;
                }
            }
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "OperateHistory(Identifier={0}, Type={1}, Time={2}, Details={3})",
                this.Identifier,
                this.Type,
                this.Time,
                this.Details);
        }
    }
}
