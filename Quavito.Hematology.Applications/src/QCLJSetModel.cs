/*
 * Builds a data-contract snapshot of a QC batch, either from a live batch object or from a sync
 * summary, and also supplies a distinct empty marker instance. The batch constructor works out
 * which channels are under control and indexes reference limits and monthly limits by channel
 * type. The summary constructor copies values that are already prepared, as given. Clone produces
 * a copy whose info objects and limit entries are cloned, so edits to those nested objects on the
 * copy do not reach the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class QCLJSetModel : ICloneable
    {
        public QCLJSetModel(IQCBatchBase batch)
        {
            Identifier = batch.Identifier;
            BatchNo = batch.BatchNo;
            QCInstrumentInfo = batch.InstrumentInfo;
            QCMaterialInfo = batch.MaterialInfo;
            QCCountInfo = batch.CountInfo;
            QCUserIdentifier = batch.UserIdentifier;
            InputPerson = batch.InputPerson;
            // Useable is true only when the batch state is exactly InUse; every other state maps
            // to false.
            Useable = batch.State == QCBatchState.InUse;
            if (batch.Channels != null)
            {
                // Channels keeps only types whose state is Control, while RefLimits and
                // ParamRanges below cover every channel. ToDictionary throws if two channels share
                // a Type. When batch.Channels is null, all three members stay null.
                Channels = batch.Channels.Where(p => p.State == QCChannelState.Control)
                                         .Select(p => p.Type)
                                         .ToList();
                RefLimits = batch.Channels.ToDictionary(c => c.Type, c => (IList<QCParamRefLimit>)c.RefLimitsInCurrentUnit);
                ParamRanges = batch.Channels.ToDictionary(c => c.Type, c => (IList<QCParamVariableRange>)c.MonthlyLimitsInCurrentUnit);
            }
            CurrentNo = batch.CurrentPoints;
            // Total is fixed at 372 here whatever the batch contains, whereas the summary
            // constructor takes Total from the summary.
            Total = 372;
            IsEmpty = false;
        }

        public QCLJSetModel(SyncQCSetSummary summary)
        {
            Identifier = summary.Identifier;
            BatchNo = summary.BatchNo;
            QCInstrumentInfo = summary.QCInstrumentInfo;
            QCMaterialInfo = summary.QCMaterialInfo;
            QCCountInfo = summary.QCCountInfo;
            QCUserIdentifier = summary.QCUserIdentifier;
            InputPerson = summary.InputPerson;
            // ParamRanges is not set by this constructor and stays null, and IsEmpty keeps its
            // default of false.
            Useable = summary.Useable;
            RefLimits = summary.RefLimits;
            Channels = summary.Channels;
            Total = summary.Total;
            CurrentNo = summary.CurrentNo;
        }

        /// <summary>
        /// Used by Empty and Clone, which fill the members themselves.
        /// </summary>
        private QCLJSetModel() { }

        public static QCLJSetModel Empty
        {
            // Each read builds a new instance, so two reads are never the same reference. Only
            // IsEmpty is set; every other member is null, zero or false.
            get { return new QCLJSetModel {IsEmpty = true}; }
        }

        [DataMember]
        public bool IsEmpty { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public int BatchNo { get; set; }

        [DataMember]
        public QCInstrumentInfo QCInstrumentInfo { get; set; }

        [DataMember]
        public QCMaterialInfo QCMaterialInfo { get; set; }

        [DataMember]
        public QCCountInfo QCCountInfo { get; set; }

        [DataMember]
        public QCUserIdentifier QCUserIdentifier { get; set; }

        [DataMember]
        public string InputPerson { get; set; }

        [DataMember]
        public bool Useable { get; set; }

        [DataMember]
        public List<CountChannelType>  Channels { get; set; }

        [DataMember]
        public Dictionary<CountChannelType, IList<QCParamRefLimit>> RefLimits { get; set; }

        [DataMember]
        public Dictionary<CountChannelType, IList<QCParamVariableRange>> ParamRanges { get; set; }

        [DataMember]
        public int Total { get; set; }

        [DataMember]
        public int CurrentNo { get; set; }

        #region ICloneable Members

        /// <summary>
        /// Strings and value members are copied directly. The four info objects are cloned only
        /// when non-null, so a null on the source stays null on the copy.
        /// </summary>
        public object Clone()
        {
            var batch = new QCLJSetModel();
            batch.Identifier = Identifier;
            batch.BatchNo = BatchNo;
            if (QCInstrumentInfo != null)
            {
                batch.QCInstrumentInfo = (QCInstrumentInfo) QCInstrumentInfo.Clone();
            }
            if (QCMaterialInfo != null)
            {
                batch.QCMaterialInfo = (QCMaterialInfo) QCMaterialInfo.Clone();
            }
            if (QCCountInfo != null)
            {
                batch.QCCountInfo = (QCCountInfo) QCCountInfo.Clone();
            }
            if (QCUserIdentifier != null)
            {
                batch.QCUserIdentifier = (QCUserIdentifier) QCUserIdentifier.Clone();
            }
            batch.InputPerson = InputPerson;
            batch.Useable = Useable;

            // Channels gets a new list holding the same items. Each limit list is rebuilt from
            // cloned entries under the same keys.
            batch.Channels = Channels == null ? null : Channels.Select(c => c).ToList();
            batch.RefLimits = RefLimits == null
                                  ? null
                                  : RefLimits.ToDictionary(k => k.Key, k => (IList<QCParamRefLimit>)k.Value.Select(r => (QCParamRefLimit)r.Clone()).ToList());
            batch.ParamRanges = ParamRanges == null
                                    ? null
                                    : ParamRanges.ToDictionary(k => k.Key, k => (IList<QCParamVariableRange>)k.Value.Select(r => (QCParamVariableRange)r.Clone()).ToList());
            batch.CurrentNo = CurrentNo;
            batch.Total = Total;
            batch.IsEmpty = IsEmpty;
            return batch;
        }

        #endregion
    }
}
