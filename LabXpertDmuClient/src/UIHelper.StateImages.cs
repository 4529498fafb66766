/*
 * Turns sample and parameter states into small status icons for list and detail views.
 * GetSampleStateImageType reads a sample's per-report audit, transmit and print states and folds
 * them into SampleStateImageCombination flags. CreateSampleStateTableViewImage and
 * CreateSampleStateDetailViewImage then look up one resource bitmap per set flag in
 * sampleStateResourceImages, which InitSampleStateResourceImages can build. The table view lays
 * those bitmaps out in one row through GetCombineImage, and the detail view lays them out in a
 * grid. Smaller helpers build two-slot parameter icons, read scattergram dimensions and collect
 * per-report remarks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static partial class UIHelper
    {
        #region static method
        /// <summary>
        /// Fails only when either argument is null or the sample has no Reports array, and it then
        /// sets reports to null; reportTypes is checked for null but not otherwise read.
        /// </summary>
        private static bool CheckTableDisplayFieldsValid(TableDisplayFields sampleFields, List<ReportType> reportTypes,out TableReportDisplayFields[] reports)
        {

            if (null == reportTypes || null == sampleFields)
            {
                reports = null;
                return false;
            }
            reports = sampleFields.Reports;
            if (reports == null)
            {
                reports = null;
                return false;
            }

            return true;
        }

        private static List<Image> GetImageList(UIHelper.SampleStateImageCombination imageCombine)
        {
            List<Image> bitMaps = new List<Image>();
            // Enum.GetValues returns values in ascending numeric order, so the icons appear in
            // flag-value order. They do not follow the order the caller set them in.
            var stateTypes = Enum.GetValues(typeof(UIHelper.SampleStateImageCombination));
            foreach (UIHelper.SampleStateImageCombination state in stateTypes)
            {
                // Any enum value that shares a bit with imageCombine is looked up, so each such
                // value needs an entry in sampleStateResourceImages. None is skipped because None
                // AND anything is zero.
                if ((state & imageCombine) != UIHelper.SampleStateImageCombination.None)
                {

                    bitMaps.Add(UIHelper.sampleStateResourceImages[state]);
                }
            }
            return bitMaps;
        }

        /// <summary>
        /// 判断报告状态是否已审核
        /// </summary>
        /// <param name="sampleState"></param>
        /// <returns></returns>
        private static bool IsAudited(this SampleState sampleState)
        {
            // Reported and UnCompletedReported count as audited as well, so a report that has
            // already been issued still shows an audit icon.
            switch (sampleState)
            {
                case SampleState.ManualAudited:
                case SampleState.MicroCheckAudited:
                case SampleState.UnCompletedAudited:
                case SampleState.Reported:
                case SampleState.UnCompletedReported:
                    return true;
                default:
                    return false;
            }
        }

        private static System.Drawing.Bitmap CreateSampleStateTableViewImage(UIHelper.SampleStateImageCombination imageType)
        {

            // Every cell is sized to the panic-value icon, so all resource images are scaled to
            // that width and height.
            int width = FrequentUseImages.ListStatus_PanicValue.Width;
            int height = FrequentUseImages.ListStatus_PanicValue.Height;
            List<Bitmap> bitMaps = new List<Bitmap>();
            // Uses the same flag-to-bitmap selection as GetImageList, but it builds the strip for
            // the table view.
            var stateTypes = Enum.GetValues(typeof(UIHelper.SampleStateImageCombination));
            foreach (UIHelper.SampleStateImageCombination state in stateTypes)
            {
                if ((state & imageType) != UIHelper.SampleStateImageCombination.None)
                {
                    bitMaps.Add(UIHelper.sampleStateResourceImages[state]);
                }
            }
            return GetCombineImage(bitMaps,width, height);
        }

        private static Bitmap CreateSampleStateDetailViewImage(UIHelper.SampleStateImageCombination imageType)
        {

            List<Image> imageList = GetImageList(imageType);
            // With no flags set, the shared Empty resource is returned instead of a new bitmap.
            if (imageList.Count()<=0)
            {
                return LabXpertDmuClient.Properties.Resources.Empty;
            }
            Bitmap result = null;
            int width  = FrequentUseImages.ListStatus_PanicValue.Width;
            int height =FrequentUseImages.ListStatus_PanicValue.Height;
            // One or two icons go on a single row that is two cells wide. With a 16x16 cell, a
            // lone icon is drawn at x = (32 - 16) / 2 = 8, which centres it.
            if (imageList.Count() <= 2)
            {
                result = new Bitmap(2 * width, height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    if (imageList.Count()==1)
                    {
                        g.DrawImage(imageList[0], new Rectangle((result.Width - width)/2, 0, width, height));
                    }
                    else
                    {
                        g.DrawImage(imageList[0], new Rectangle(0, 0, width, height));
                        g.DrawImage(imageList[1], new Rectangle(width, 0, width, height));                
                    }
                   
                }
            }
            else if (imageList.Count() <= 4)
            {
                // Three or four icons form a 2x2 grid, filled left to right and then top to
                // bottom. When there are only three, the bottom-right cell stays transparent.
                result = new Bitmap(2 * width, 2 * height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.DrawImage(imageList[0], new Rectangle(0, 0, width, height));
                    g.DrawImage(imageList[1], new Rectangle(width, 0, width, height));
                    g.DrawImage(imageList[2], new Rectangle(0, height, width, height));
                    if (imageList.Count() >= 4)
                    {
                        g.DrawImage(imageList[3], new Rectangle(width, height, width, height));                        
                    }
                }
            }
            else
            {
                // Five or more icons use a 3x2 grid, so at most six cells are drawn. Any images
                // beyond the sixth are ignored.
                result = new Bitmap(3 * width, 2 * height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.DrawImage(imageList[0], new Rectangle(0, 0, width, height));
                    g.DrawImage(imageList[1], new Rectangle(width, 0, width, height));
                    g.DrawImage(imageList[2], new Rectangle(2*width, 0, width, height));
                    g.DrawImage(imageList[3], new Rectangle(0, height, width, height));
                    g.DrawImage(imageList[4], new Rectangle(width, height, width, height));
                    if (imageList.Count() >= 6)
                    {
                        g.DrawImage(imageList[5], new Rectangle(2 * width, height, width, height));
                    }
                }
            }

            return result;
        }

        private static SampleStateImageCombination GetSampleStateImageType(SampleDisplayFieldsBase displayFileds,List<ReportType> srcReportTypes)
        {
            //按照优先级获取报告类型
            List<ReportType> preferedReportTypes =null;
            // A null or empty srcReportTypes falls back to the sample's own report types. Either
            // list is then put into priority order by GetOrderedReportType.
            if (srcReportTypes == null || srcReportTypes.Count == 0)
            {
                 preferedReportTypes = displayFileds.ReportTypes.ToList();                
            }
            else
            {
                preferedReportTypes = srcReportTypes;
            }
            preferedReportTypes = SampleModelDto.GetOrderedReportType(preferedReportTypes);

            //默认先是空状态
            SampleStateImageCombination result = SampleStateImageCombination.None;
            //只取要显示的报告类型
            IEnumerable<ReportType> needShowReportType = preferedReportTypes.Where(r => displayFileds.ReportTypes.Contains(r));
            //如果要显示的报告是空，则再不需要往下
            if ( needShowReportType.Count() == 0)
            {
                return UIHelper.SampleStateImageCombination.None;
            }

            //设置样本不是QC直接发送的类型
            if (displayFileds.IsDirectTransmitQC == false)
            {

                // The audit icon is taken from one representative report. That is BloodRoutine
                // when it is shown, and otherwise the highest-priority shown report.
                ReportType reportType = needShowReportType.Contains(ReportType.BloodRoutine) ? ReportType.BloodRoutine :
                    needShowReportType.First();//获取要显示的报告类型，有血常规则用血常规，否则就取第一个
                var allAuditState = displayFileds.ReportStates.Where(p => needShowReportType.Contains(p.Key));

                //添加审核状态
                if (allAuditState.All(p=> p.Value.IsAudited()) )
                {
                    result |= GetImageType(displayFileds.ReportAuditState[reportType], false);
                }
                else if(allAuditState.Any(p => p.Value.IsAudited()))
                {
                    // Some shown reports are audited, so a half icon is used. If the
                    // representative report is audited, its own audit state picks the half icon.
                    if (displayFileds.ReportStates[reportType].IsAudited())
                    {
                        result |= GetImageType(displayFileds.ReportAuditState[reportType], true);
                    }
                    else//所有报告中已审核的
                    {
                        // This search runs over every entry in ReportStates, not only the shown
                        // types. The half icon therefore reflects the first audited report found
                        // in the dictionary.
                        var auditReport = displayFileds.ReportStates.First(p => p.Value.IsAudited());
                        result |= GetImageType(displayFileds.ReportAuditState[auditReport.Key], true);
                        
                    }
                }
            }//if (displayFileds.IsDirectTransmitQC == false)结束

            #region 通信的状态显示 已测
            //所有的报告都传送了，则所以有图片显示大的
            if (needShowReportType.All(rt=> IsReportTransmitted(displayFileds,rt)))
            {
                result |= SampleStateImageCombination.Transmited;
            }

            #endregion 

            // Only the print states of shown report types are considered. Because All() is true on
            // an empty sequence, SamplePrinted is also set when none of them has a print-state
            // entry.
            var reportAndSamplePrintState = displayFileds.ReportPrintState.Where(p => needShowReportType.Contains(p.Key));
            //所有的报告都打印了，则所以有图片显示大的
            if (reportAndSamplePrintState.All(p=> p.Value == SamplePrintState.HasPrinted))
            {
                result |= SampleStateImageCombination.SamplePrinted;
            }

            return result;  
        }

        /// <summary>
        /// 判断被传输的结果
        /// </summary>
        /// <param name="displayFields"></param>
        /// <param name="reportType"></param>
        /// <returns></returns>
        private static bool IsReportTransmitted(SampleDisplayFieldsBase displayFields, ReportType reportType)
        {
            // A missing dictionary key falls back to None, so an unknown report counts as not
            // transmitted unless its transmit state says otherwise.
            SampleState state =displayFields.ReportStates.ContainsKey(reportType) ? displayFields.ReportStates[reportType] : SampleState.None;
            TransmitState transState = displayFields.ReportTransmitState.ContainsKey(reportType) ? displayFields.ReportTransmitState[reportType] : TransmitState.None;
            switch (state)
            {
                // Reports that ended uncompleted have nothing to send, so they count as
                // transmitted whatever their TransmitState is. This keeps them from blocking the
                // sample-level transmit icon.
                case SampleState.UnCompletedAudited: //没有结果的报告
                case SampleState.UnCompletedReported://出错结果的报告
                    return true;
            }

            return transState == TransmitState.OK;
        }

        /// <summary>
        /// 根据审核状态获取对应的图片类型
        /// </summary>
        /// <param name="auditState"></param>
        /// <param name="isHalf"></param>
        /// <returns></returns>
        private static SampleStateImageCombination GetImageType(SampleState auditState, bool isHalf)
        {
            // Only ManualAudited, Reported and MicroCheckAudited produce a flag, and Reported
            // shares the manual-audit icon. Any other state returns None, which adds nothing when
            // OR-ed into the caller's result.
            SampleStateImageCombination result = SampleStateImageCombination.None;
            if (!isHalf)
            {
                switch (auditState)
                {
                    case SampleState.ManualAudited:
                    case SampleState.Reported:
                        result |= SampleStateImageCombination.ManualAudited;
                        break;
                    case SampleState.MicroCheckAudited:
                        result |= SampleStateImageCombination.MicroCheckAudited;
                        break;
                }
            }
            else
            {
                switch (auditState)
                {
                    case SampleState.ManualAudited:
                    case SampleState.Reported:
                        result |= SampleStateImageCombination.HalfManualAudited;
                        break;
                    case SampleState.MicroCheckAudited:
                        result |= SampleStateImageCombination.HalfMicroCheckAudited;
                        break;
                }
            }
            return result;
        }

        private static int GetDimensionType(Scattergram data, DimensionType type)
        {
            List<ScatterDimension> dimensions = data.Dimensions.ToList();
            // The local DimensionType is cast to the CommonTypes enum by its numeric value, so
            // both enums must use matching numbers. The first matching dimension's Value is
            // returned, and 128 is returned when none matches.
            if (dimensions.Exists(d => d.Type == (Quavito.Hematology.CommonTypes.DimensionType)type))
            {
                return dimensions.First(d => d.Type == (Quavito.Hematology.CommonTypes.DimensionType)type).Value;
            }
            return 128;
        }

        private static Dictionary<ParamImageCombinatin, Bitmap> InitParamStateImages()
        {
            // Each non-None entry is two cells wide, with the audit icon on the left and the
            // danger icon on the right. EmptyImage fills the unused slot so each icon keeps its
            // position across rows. None maps to the single-width EmptyImage.
            Dictionary<ParamImageCombinatin, Bitmap> StateImages = new Dictionary<ParamImageCombinatin, Bitmap>();
            StateImages.Add(ParamImageCombinatin.None, EmptyImage);
            // Cell size is taken from DangerImage, so ParamAuditImage and EmptyImage are scaled to
            // it.
            int width = DangerImage.Width;
            int height = DangerImage.Height;
            StateImages.Add(ParamImageCombinatin.OnlyDanger, GetCombineImage(new List<Bitmap>() { EmptyImage, DangerImage }, width, height));
            StateImages.Add(ParamImageCombinatin.OnlyParamAudit, GetCombineImage(new List<Bitmap>() { ParamAuditImage, EmptyImage }, width, height));
            StateImages.Add(ParamImageCombinatin.Both, GetCombineImage(new List<Bitmap>() { ParamAuditImage, DangerImage }, width, height));
            return StateImages;
        }

        private static Bitmap GetCombineImage(List<Bitmap> bitMaps,int width,int height)
        {
            // A null or empty list returns the shared EmptyImage instance, not a new bitmap.
            if (null == bitMaps || bitMaps.Count <= 0)
            {
                return UIHelper.EmptyImage;
            }
            int count = bitMaps.Count();

            // Images are placed left to right in a strip count * width wide, each scaled to width
            // x height. For example, three 16x16 cells give a 48x16 bitmap.
            Bitmap result = new Bitmap(count * width, height);
            int index = 0;
            using (Graphics g = Graphics.FromImage(result))
            {
               foreach (var bitMap in bitMaps)
                {
                    g.DrawImage(bitMap, new Rectangle(index * width, 0, width, height));
                    index++;
                }

            }

            return result;

          
        }
        /// <summary>
        /// 画出指定成分的图
        /// </summary>
        /// <returns></returns>
        private static Dictionary<SampleStateImageCombination, Bitmap> InitSampleStateResourceImages()
        {
            //取审核状态
            return new Dictionary<SampleStateImageCombination, Bitmap>()
                {
                    { SampleStateImageCombination.Danger,LabXpertDmuClient.Properties.Resources.ListStatus_PanicValue },
                    { SampleStateImageCombination.TATAlarm,LabXpertDmuClient.Properties.Resources.TATAlarmState },
                    { SampleStateImageCombination.AutoAudited,LabXpertDmuClient.Properties.Resources.ListStatus_Auto_Validation },
                    { SampleStateImageCombination.ManualAudited,LabXpertDmuClient.Properties.Resources.ListStatus_ManualValidation },
                    { SampleStateImageCombination.MicroCheckAudited,LabXpertDmuClient.Properties.Resources.ListStatus_Microscopic },
                    { SampleStateImageCombination.Transmited,LabXpertDmuClient.Properties.Resources.ListStatus_SendReport },
                    { SampleStateImageCombination.SamplePrinted,LabXpertDmuClient.Properties.Resources.Summary_Print_OK },
                    { SampleStateImageCombination.HalfAutoAudited,LabXpertDmuClient.Properties.Resources.ListStatus_HalfAutoAudit },
                    { SampleStateImageCombination.HalfManualAudited,LabXpertDmuClient.Properties.Resources.ListStatus_HalfManualAudit },
                    { SampleStateImageCombination.HalfMicroCheckAudited,LabXpertDmuClient.Properties.Resources.ListStatus_HalfMicroAudit },
                    { SampleStateImageCombination.HalfTransmited,LabXpertDmuClient.Properties.Resources.ListStatus_HalfComm},
                    { SampleStateImageCombination.HalfSamplePrinted,LabXpertDmuClient.Properties.Resources.ListStatus_HalfPrint},
                    { SampleStateImageCombination.STAT,LabXpertDmuClient.Properties.Resources.Emergency_STAT},
                    { SampleStateImageCombination.ASAP,LabXpertDmuClient.Properties.Resources.Emergency_ASAP}
                };
        }

        private static Dictionary<ReportType,string> GetRemarksOnShow(List<ReportType> remarkReportTypes,ISampleViewModel sampleModel)
        {
            // A null model or a null ViewModel yields an empty dictionary, so callers can iterate
            // the result without a null check.
            SampleModelDto viewModel = sampleModel == null ? null : sampleModel.ViewModel;
            if (viewModel == null)
            {
                return new Dictionary<ReportType, string>();
            }

            // A sample with no Reports list is treated as having no report types, which makes the
            // intersection below empty.
            List<ReportType> sampleReportType = sampleModel.ViewModel.Reports == null ? new List<ReportType>() :
              sampleModel.ViewModel.Reports.Select(r => r.Type).ToList();
            //获取在配置里显示的同样在报告里出现的报告类型
            List<ReportType> reportTypeResult = remarkReportTypes.Intersect(sampleReportType).ToList();
            Dictionary<ReportType, string> result = new Dictionary<ReportType, string>();
            foreach (ReportType type in reportTypeResult)
            {
                // Each remark comes from the model's stored remark for that type, passed through
                // GetShowRemark with its flag set to true.
                result[type] = GetShowRemark(type,sampleModel.ViewModel, sampleModel.GetRemark(type),true);                
            }

            return result;

        }

        #endregion
    }
}
