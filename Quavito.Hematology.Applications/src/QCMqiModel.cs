/*
 * Three QC data contracts: QCMqiModel wraps a QCLJSetModel with DTU error, timeout and network
 * flags, ReadMqiFileResultInfo pairs a model with a result state, and
 * MeasureErrorInfoCollectionModel holds a version and a list of error infos.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class QCMqiModel
    {
        /// <summary>
        /// These defaults apply only to new objects. A deserialized instance skips constructors, so
        /// members absent from the data read as false and 0, not as these defaults.
        /// </summary>
        public QCMqiModel()
        {
            DtuError = false;
            NetState = NetState.OnLine; 
            // Unlike DtuError, TimeOut starts true, so a new instance reports a timeout until a
            // caller clears it.
            TimeOut = true;
        }

        [DataMember]
        public bool DtuError { get; set; }

        [DataMember]
        public bool TimeOut { get; set; }

        [DataMember]
        public NetState NetState { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        [DataMember]
        public QCLJSetModel QcSetModel { get; set; }
    }

    [DataContract(Namespace = "http://qcdata.example/")]
    public class ReadMqiFileResultInfo
    {
        public ReadMqiFileResultInfo()
        {
        }

        [DataMember]
        public QCLJSetModel Model { get; set; }

        [DataMember]
        public ResultState State { get; set; }
    }

    [DataContract(Namespace = "http://qcdata.example/")]
    public class MeasureErrorInfoCollectionModel
    {
        public MeasureErrorInfoCollectionModel()
        {
        }

        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// No constructor creates this list, so it is null rather than empty until assigned.
        /// </summary>
        [DataMember]
        public List<OperationAssistInfo> TodayMeasureErrorInfos { get; set; }
    }
}
