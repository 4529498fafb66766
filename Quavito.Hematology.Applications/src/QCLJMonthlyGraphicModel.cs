/*
 * Holds the data behind a monthly LJ QC graph: the point selection, display settings, current
 * channel type, and batch summaries grouped by material level. Five levels have their own list
 * properties, and any other level goes into the CommQCLot dictionary. SetQCLot routes a list to
 * the right place, ClearQCLot resets them all, and ContainBatNo searches every list for a batch
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab.example/")]
    public class QCLJMonthlyGraphicModel
    {
        public QCLJMonthlyGraphicModel()
        {
            // A fresh GUID on each construction gives every model its own Version.
            this.Version = GuidCreator.NewGuid().ToString();
        }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public QCPointSelectCondition PointSelectCondition { get; set; }

        [DataMember]
        public QCMonthDisplayInfo DisplayInfo { get; set; }

        [DataMember]
        public List<QCBatchSummary> HighLot { get; set; }

        [DataMember]
        public List<QCBatchSummary> MiddleLot { get; set; }

        [DataMember]
        public List<QCBatchSummary> LowLot { get; set; }

        [DataMember]
        public List<QCBatchSummary> NormalLot { get; set; }

        [DataMember]
        public List<QCBatchSummary> AbnormalLot { get; set; }

        [DataMember]
        public InstrumentQCChannelType CurQcChannelType { get; set; }

        [DataMember]
        public Dictionary<QCMaterialLevel, List<QCBatchSummary>> CommQCLot { get; set; }

        public void ClearQCLot()
        {
            this.HighLot = null;
            this.MiddleLot = null;
            this.LowLot = null;
            this.NormalLot = null;
            this.AbnormalLot = null;
            // The five lists are set to null, but CommQCLot gets a new empty dictionary because
            // SetQCLot writes into it by key.
            this.CommQCLot = new Dictionary<QCMaterialLevel,List<QCBatchSummary>>();
        }

        /// <summary>
        /// The constructor does not create CommQCLot, so ClearQCLot has to run before a level
        /// outside the five named ones is passed here. Passing a level again replaces the earlier
        /// list.
        /// </summary>
        public void SetQCLot(QCMaterialLevel level, List<QCBatchSummary> batchSummary)
        {
            switch(level)
            {
                case QCMaterialLevel.High:
                    this.HighLot = batchSummary;
                    break;
                case QCMaterialLevel.Middle:
                    this.MiddleLot = batchSummary;
                    break;
                case QCMaterialLevel.Low:
                    this.LowLot = batchSummary;
                    break;
                case QCMaterialLevel.Normal:
                    this.NormalLot = batchSummary;
                    break;
                case QCMaterialLevel.Abnormal:
                    this.AbnormalLot = batchSummary;
                    break;
                default:
                    this.CommQCLot[level] = batchSummary;
                    break;
            }
        }

        public bool ContainBatNo(int batno)
        {
            // The five fixed lists are added even when null, because the private overload skips
            // null and empty lists.
            List<List<QCBatchSummary>> summaryList = new List<List<QCBatchSummary>>()
            {
                this.HighLot,
                this.MiddleLot,
                this.LowLot,
                this.NormalLot,
                this.AbnormalLot
            };
            if (this.CommQCLot != null && this.CommQCLot.Count > 0)
            {
                // Each CommQCLot value is added as a further list, so batches filed under other
                // levels are searched too.
                summaryList.AddRange(this.CommQCLot.Values);
            }

            return this.ContainBatNo(summaryList, batno);
        }

        private bool ContainBatNo(List<List<QCBatchSummary>> batchLists, int batno)
        {
            if (batchLists == null || batchLists.Count <= 0)
            {
                return false;
            }

            foreach (var tempList in batchLists)
            {
                if (tempList != null && tempList.Count > 0)
                {
                    foreach(var tempSummary in tempList)
                    {
                        // The first match ends the search. For example, batno 12 found in LowLot
                        // returns true without looking at any dictionary list.
                        if(tempSummary.BatchNo == batno)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
