/*
 * Plain data holder for one QC batch setup: instrument, material, count, user and channel settings
 * with their reference limits. Properties are set without any checks, and Channels and RefLimits
 * stay null until they are assigned.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class QCLJSetData
    {
        public int BatchNo { get; set; }
        public QCInstrumentInfo QCInstrumentInfo { get; set; }
        public QCMaterialInfo QCMaterialInfo { get; set; }
        public QCCountInfo QCCountInfo { get; set; }
        public QCUserIdentifier QCUserIdentifier { get; set; }
        public string InputPerson { get; set; }
        public bool Useable { get; set; }
        public List<CountChannelType> Channels { get; set; }
        public Dictionary<CountChannelType, IList<QCParamRefLimit>> RefLimits { get; set; }
        public int Total { get; set; }
        public int CurrentNo { get; set; }
    }
}
