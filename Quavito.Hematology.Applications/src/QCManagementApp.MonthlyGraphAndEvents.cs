/*
 * Builds the monthly QC graph model for one QC channel and decides whether a batch event concerns
 * that model. The model first gets the point-select condition and display window and has its lots
 * cleared. Only when an instrument serial number is known does it get the channel type and, for
 * each QC level the channel supports, the batch summaries of that instrument inside the window.
 * Later batch events are checked against the batch numbers held by curLJMonthlyGraphModel.
 */
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using System.IO;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        private delegate void ExportAction(StreamWriter writer, IQCBatchBase batch, int sn, object state);

        /// <summary>
        /// With no instrument info or an empty serial number, the model is returned with its
        /// condition and window set but no lots and no channel type.
        /// </summary>
        private QCLJMonthlyGraphicModel CreateLJMonthlyGraphModel(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo,
                                                                                        InstrumentQCChannelType qcChannelType)
        {
            var newModel = new QCLJMonthlyGraphicModel();
            newModel.PointSelectCondition = condition;
            newModel.DisplayInfo = displayInfo;
            newModel.ClearQCLot();
            if (currentIVDInfo == null || string.IsNullOrEmpty(currentIVDInfo.SerialNo))
            {
                return newModel;
            }

            var instSn = currentIVDInfo.SerialNo;

            newModel.CurQcChannelType = qcChannelType;

            var qcLevels = InstrumentQCChannelTypeHelper.GetSupportQCLevel(qcChannelType);
            if (qcLevels != null)
            {
                foreach (var qcLevel in qcLevels)
                {
                    // Each supported level gets one query, bounded by displayInfo.BeginTime and
                    // EndTime; a null level list leaves the model without lots.
                    newModel.SetQCLot(qcLevel, LJQCBatchesQuerier.Instance.QueryMonthBatchSummary(instSn, qcChannelType, qcLevel, displayInfo.BeginTime, displayInfo.EndTime));
                }
            }

            return newModel;
        }

        /// <summary>
        /// Returns false until a monthly model exists; after that, only batch numbers contained in
        /// that model count.
        /// </summary>
        private bool NeedHandleBatchEvent(int batchNo)
        {
            if (curLJMonthlyGraphModel == null)
            {
                return false;
            }

            return curLJMonthlyGraphModel.ContainBatNo(batchNo);
        }

        #region 数据结构和私有方法
        /// <summary>
        /// Orders channel infos by enum value through the sign of the difference; for example,
        /// types 1 and 3 give -2, so the first sorts earlier.
        /// </summary>
        private static int CompareChannelInfoByType(QCChannelInfo info1, QCChannelInfo info2)
        {
            return (int)info1.Type - (int)info2.Type;
        }
        #endregion
    }
}
