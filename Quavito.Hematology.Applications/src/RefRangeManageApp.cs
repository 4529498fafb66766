/*
 * Reads and writes the active reference-range groups for the ReportType.BloodRoutine and
 * ReportType.HbA1c reports, finds the group that matches a patient, and writes a user-log entry
 * for group changes. Each call fetches the active range from RefRangeActivateService.Instance, and
 * the class keeps no state beyond the context passed to its base. The getters flatten the active
 * range's groups into their info objects. The setters apply the given infos to the active range,
 * persist it through the repository returned by RepositoryFactory, and write a trace line whenever
 * the write did not complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.Applications
{
    internal class RefRangeManageApp : ServiceProviderBase, IRefRangeManageApp
    {

        public RefRangeManageApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {

        }

        /// <summary>
        /// 获取系统中当前激活的参考值组信息
        /// </summary>
        public List<RefGroupInfo> GetAllRefGroupInfo()
        {
            // A null active range gives null instead of an empty list, so callers can tell
            // "nothing active" apart from "no groups".
            var refRange = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.BloodRoutine);
            if (refRange == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeManageApp.GetAllRefGroupInfo : fail. refRange = null .");
                return null;
            }

            List<RefGroupInfo> refGroupInfoList = new List<RefGroupInfo>();

            // Groups with null info are skipped, so the list can be shorter than RefGroups.
            foreach (var refGrp in refRange.RefGroups)
            {
                RefGroupInfo refGroupInfo = refGrp.RefGrpInfo;
                if (refGroupInfo != null)
                {
                    refGroupInfoList.Add(refGroupInfo);
                }
            }

            return refGroupInfoList;
        }

        /// <summary>
        /// 设置系统中激活的参考值组信息
        /// </summary>
        public bool SetAllRefRangeInfo(RefGroupInfo[] refGroups)
        {
            // With no active range, the method returns false before any group is applied or
            // stored.
            IRefRange refRange = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.BloodRoutine);
            if (refRange == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeManageApp.GetAllRefGroupInfo : fail. refRange = null .");
                return false;
            }
            // These are declared outside the try so the finally block can report them; isSuccess
            // turns true only after the repository update reports success.
            bool result = false;
            bool isSuccess = false;
            IRefRangeRepository reps = null;
            try
            {
                // A null refGroups makes ToList throw ArgumentNullException inside the try; it is
                // logged and gives false unless judged critical.
                refRange.UpdateRefRange(refGroups.ToList());
                // The repository is looked up by the IRefRange type, and a null repository ends
                // the call with false.
                reps = (IRefRangeRepository)RepositoryFactory.GetRepository(typeof(IRefRange));
                if (reps == null)
                {
                    return false;
                }

                result = reps.Update(refRange);
                if (result == false)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            catch (Exception exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                // Exceptions that ExceptionHelper judges critical are rethrown unchanged; all
                // others become a false result.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                // finally runs on every exit, including early returns and rethrows, so one trace
                // line covers every failure path. For example, a null repository logs reps null,
                // updateRes false and isSuccess false.
                if (!isSuccess)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("SetAllRefRangeInfo.Update:fail, refRange is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}.",
                        refRange, reps, result, isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes one user-log entry with an empty first argument, the operator and access level
        /// taken from this app's context, a resource title, and the caller's text as detail; a
        /// non-critical exception gives false.
        /// </summary>
        public bool RecordUserModifyInfo(string modifyRecord)
        {
            try
            {
                UserLogger.RecordEvent(string.Empty,
                                       LogHelper.GetOperatorStr(this.Context),
                                       LogType.OtherLog,
                                       ResManager.GetStrOrId("IDS_SET_REFGROUP_MODIFY"),
                                       modifyRecord,
                                       LogHelper.GetAccessLevel(this.Context));
            }
            catch (Exception exp)
            {              
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取当前的参考值组信息
        /// </summary>
        public RefGroupInfo GetCurrentRefGroup(Quavito.Hematology.CommonTypes.PatientInfo patientInfo)
        {
            // The active range is not checked for null here; it is passed to ReportService as is,
            // and a null matching group is logged and returned as null.
            var refRange = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.BloodRoutine);
            var refGroup = ReportService.Instance.GetCurrentRefGroup(patientInfo, refRange);
            if (refGroup != null)
            {
                return refGroup.RefGrpInfo;
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeManageApp.GetCurrentRefGroup : fail. refGroup = null .");
                return null;
            }
        }
        /// <summary>
        /// 获取A1c的参考值
        /// </summary>
        public List<RefGroupInfo> GetA1cRefGroups()
        {
            // Follows the same flow as GetAllRefGroupInfo, but against the HbA1c active range.
            var refRange = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.HbA1c);
            if (refRange == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeManageApp.GetA1cRefGroups : fail. refRange = null .");
                return null;
            }

            List<RefGroupInfo> refGroupInfoList = new List<RefGroupInfo>();

            foreach (var refGrp in refRange.RefGroups)
            {
                RefGroupInfo refGroupInfo = refGrp.RefGrpInfo;
                if (refGroupInfo != null)
                {
                    refGroupInfoList.Add(refGroupInfo);
                }
            }

            return refGroupInfoList;
        }



        /// <summary>
        /// 设置所有A1c的参考值
        /// </summary>
        public bool SetA1cRefGroups(RefGroupInfo[] refGroups)
        {
            // Follows the same flow as SetAllRefRangeInfo against the HbA1c active range,
            // including the null-range early false, critical rethrow and finally trace.
            IRefRange refRange = RefRangeActivateService.Instance.GetActiveRefRange(ReportType.HbA1c);
            if (refRange == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeManageApp.SetA1cRefGroups : fail. refRange = null .");
                return false;
            }
            bool result = false;
            bool isSuccess = false;
            IRefRangeRepository reps = null;
            try
            {
                refRange.UpdateRefRange(refGroups.ToList());
                reps = (IRefRangeRepository)RepositoryFactory.GetRepository(typeof(IRefRange));
                if (reps == null)
                {
                    return false;
                }

                result = reps.Update(refRange);
                if (result == false)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            catch (Exception exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("SetA1cRefGroups.Update:fail, refRange is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}.",
                        refRange, reps, result, isSuccess);
                }
            }
        }
    }
}
