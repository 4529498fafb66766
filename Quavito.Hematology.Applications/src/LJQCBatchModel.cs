/*
 * Carries one LJ quality-control batch for serialization, on top of the base batch model: its set
 * information, the full and analyzing channel lists, and the point selection condition.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab.example/")]
    public class LJQCBatchModel : QCBatchModelBase
    {
        public LJQCBatchModel()
        {
            // Each new instance gets a fresh GUID string as Version, so separately built models
            // start with distinct Version values.
            this.Version = GuidCreator.NewGuid().ToString();
        }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public QCLJSetModel QCSetInfo { get; set; }

        [DataMember]
        public List<QCChannelInfo> ChannelInfo { get; set; }

        [DataMember]
        public List<QCChannelInfo> AnalyzingChannelInfo { get; set; }

        [DataMember]
        public QCPointSelectCondition PointSelectCondition { get; set; }
    }
}
