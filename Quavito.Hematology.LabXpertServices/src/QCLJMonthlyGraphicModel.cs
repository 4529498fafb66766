using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    [DataContract(Name = "QCLJMonthlyGraphicModel", Namespace = "http://lab.example/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    public class QCLJMonthlyGraphicModel : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        private QCBatchSummary[] AbnormalLotField;

        private Dictionary<QCMaterialLevel, QCBatchSummary[]> CommQCLotField;

        private InstrumentQCChannelType CurQcChannelTypeField;

        private QCMonthDisplayInfo DisplayInfoField;

        private QCBatchSummary[] HighLotField;

        private QCBatchSummary[] LowLotField;

        private QCBatchSummary[] MiddleLotField;

        private QCBatchSummary[] NormalLotField;

        private QCPointSelectCondition PointSelectConditionField;

        private string VersionField;

        #region 数据交互
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public QCBatchSummary[] AbnormalLot
        {
            get
            {
                return this.AbnormalLotField;
            }
            set
            {
                this.AbnormalLotField = value;
            }
        }

        [DataMember]
        public Dictionary<QCMaterialLevel, QCBatchSummary[]> CommQCLot
        {
            get
            {
                return this.CommQCLotField;
            }
            set
            {
                this.CommQCLotField = value;
            }
        }

        [DataMember]
        public InstrumentQCChannelType CurQcChannelType
        {
            get
            {
                return this.CurQcChannelTypeField;
            }
            set
            {
                this.CurQcChannelTypeField = value;
            }
        }

        [DataMember]
        public QCMonthDisplayInfo DisplayInfo
        {
            get
            {
                return this.DisplayInfoField;
            }
            set
            {
                this.DisplayInfoField = value;
            }
        }

        [DataMember]
        public QCBatchSummary[] HighLot
        {
            get
            {
                return this.HighLotField;
            }
            set
            {
                this.HighLotField = value;
            }
        }

        [DataMember]
        public QCBatchSummary[] LowLot
        {
            get
            {
                return this.LowLotField;
            }
            set
            {
                this.LowLotField = value;
            }
        }

        [DataMember]
        public QCBatchSummary[] MiddleLot
        {
            get
            {
                return this.MiddleLotField;
            }
            set
            {
                this.MiddleLotField = value;
            }
        }

        [DataMember]
        public QCBatchSummary[] NormalLot
        {
            get
            {
                return this.NormalLotField;
            }
            set
            {
                this.NormalLotField = value;
            }
        }

        [DataMember]
        public QCPointSelectCondition PointSelectCondition
        {
            get
            {
                return this.PointSelectConditionField;
            }
            set
            {
                this.PointSelectConditionField = value;
            }
        }

        [DataMember]
        public string Version
        {
            get
            {
                return this.VersionField;
            }
            set
            {
                this.VersionField = value;
            }
        }
        #endregion

        #region 功能
        /// <summary>
        /// 根据质控水平获取相关的质控批信息
        /// </summary>
        /// <param name="level">质控水平</param>
        /// <returns></returns>
        public QCBatchSummary[] GetQCBathchSummary(QCMaterialLevel level)
        {
            switch (level)
            {
                case QCMaterialLevel.High:
                    return this.HighLot;
                case QCMaterialLevel.Middle:
                    return this.MiddleLot;
                case QCMaterialLevel.Low:
                    return this.LowLot;
                case QCMaterialLevel.Normal:
                    return this.NormalLot;
                case QCMaterialLevel.Abnormal:
                    return this.AbnormalLot;
                default:
                    QCBatchSummary[] results = null;
                    if (this.CommQCLot == null || !this.CommQCLot.TryGetValue(level, out results))
                        return null;
                    return results;
            }
        }

        /// <summary>
        /// 根据质控水平和批号获取质控批信息
        /// </summary>
        /// <param name="level">质控水平</param>
        /// <param name="batchNo">批号</param>
        /// <returns></returns>
        public QCBatchSummary GetLJQCBatchModel(QCMaterialLevel level, int batchNo)
        {
            var models = GetQCBathchSummary(level);
            if (models == null)
            {
                return null;
            }
            return models.FirstOrDefault(item => item.BatchNo == batchNo);
        }

        /// <summary>
        /// 判断月质控信息是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsLJQCBatchModelEmpty()
        {
            return ((this.HighLot == null || this.HighLot.Length <= 0)
                    && (this.MiddleLot == null || this.MiddleLot.Length <= 0)
                    && (this.LowLot == null || this.LowLot.Length <= 0)
                    && (this.NormalLot == null || this.NormalLot.Length <= 0)
                    && (this.AbnormalLot == null || this.AbnormalLot.Length <= 0)
                    && (this.CommQCLot == null || this.CommQCLot.All(p => (p.Value == null || !(p.Value.Length > 0)))));
        }
        #endregion 
    }
}
