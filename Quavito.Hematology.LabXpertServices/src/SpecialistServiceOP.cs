/*
 * Forwards the expert-system (specialist) operations to a remote SpecialistDispatchService over
 * HTTP, one public method per remote operation. Every method passes three things to
 * clientService.ConnectionInternal.Call: the CreateClient factory, a selector naming the remote
 * operation, and its arguments. After the arguments comes a per-method value: false, -1, null,
 * string.Empty or SpecialistOperateMode.None. The rule and prompt import/export methods also move
 * a file through the FileTransferService of ClientServiceOP.Instance. Export calls the server
 * first and then downloads the file, while import uploads first and then calls the server. The
 * only state kept is the client service reference given to the constructor.
 */
using System;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 专家系统服务层实例操作类
    /// </summary>
    public class SpecialistServiceOP
    {
        #region prop,field

        /// <summary>
        /// Owning client service whose ConnectionInternal carries every remote call in this class;
        /// assigned once in the constructor and never null after it.
        /// </summary>
        private ClientServiceOP clientService;

        #endregion

        #region construct

        /// <summary>
        /// Internal, so instances are created from within this assembly; a null argument throws
        /// ArgumentNullException, which lets every method dereference clientService without its own
        /// check.
        /// </summary>
        internal SpecialistServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }
        #endregion

        #region public

        /// <summary>
        /// SpecialistOperateMode.None is the value passed after the selector.
        /// </summary>
        public SpecialistOperateMode GetOperateMode()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.GetOperateMode,
                SpecialistOperateMode.None);
        }

        public bool EnterDryRunMode()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.EnterDryRunMode,
                false);
        }

        /// <summary>
        /// Forwards the begin and end timestamps unchanged; the int result comes from the remote
        /// call, with -1 passed as the trailing value.
        /// </summary>
        public int BeginDryRun(DateTime begin, DateTime end)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.BeginDryRun,
                begin,
                end,
                -1);
        }

        public SpecialistDryRunResult DryRunReturnFormattedSample(int index)
        {
            // The generic arguments are spelled out because a bare null trailing value gives the
            // compiler no type from which to infer the result type; the same holds for the other
            // calls that pass null.
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, int, SpecialistDryRunResult>(
                CreateClient,
                s => s.DryRunReturnFormattedSample,
                index,
                null);
        }

        public string GetDryRunFormattedSampleHeader()
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, string>(
                CreateClient,
                s => s.GetDryRunFormattedSampleHeader,
                null);
        }

        public string GetDryRunFirstLineHeader()
        {
            // Passes string.Empty rather than null as the trailing value, so the generic types can
            // be inferred here, unlike in GetDryRunFormattedSampleHeader.
            return clientService.ConnectionInternal.Call(
                CreateClient,
                c => c.GetDryRunFirstLineHeader,
                string.Empty);
        }

        public bool CommitDryRun()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.CommitDryRun,
                false);
        }

        public bool IsDryRunUncommited()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.IsDryRunUncommited,
                false);
        }

        public bool EndDryRun()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.EndDryRun,
                false);
        }

        public bool LeaveDryRunMode()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.LeaveDryRunMode,
                false);
        }

        public AutoAuditRulesModel GetDryRunSpecialist()
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, AutoAuditRulesModel>(
                CreateClient,
                s => s.GetDryRunSpecialist,
                null);
        }

        public SpecialistHintsModel QuerySpecialistHint()
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, SpecialistHintsModel>(
                CreateClient,
                s => s.QuerySpecialistHint,
                null);
        }

        /// <summary>
        /// The hints model is forwarded as given; false is the trailing value.
        /// </summary>
        public bool UpdateSpecialistHint(SpecialistHintsModel arrys)
        {
            return clientService.ConnectionInternal.Call(
                         CreateClient,
                         s => s.UpdateSpecialistHint,
                         arrys,
                         false);
        }

        public bool CanEditRule()
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.CanEditRule,
                false);
        }

        /// <summary>
        /// The expression string is sent as is for the server to check; nothing is validated
        /// locally.
        /// </summary>
        public bool IsExpressionValid(string expression)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.IsExpressionValid,
                expression,
                false);
        }

        public ReportType[] GetFlagExpressionReportTypes(string flagExpression)
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, string, ReportType[]>(
                CreateClient,
                s => s.GetFlagExpressionReportTypes,
                flagExpression,
                null);
        }

        /// <summary>
        /// Both bounds travel as strings and are compared on the server, not here.
        /// </summary>
        public bool IsSampleIdRangeValid(string sampleIdLower, string sampleIdUpper)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.IsSampleIdRangeValid,
                sampleIdLower,
                sampleIdUpper,
                false);
        }

        /// <summary>
        /// Returns null unless the server reports a successful export; on success the returned
        /// stream comes from the file transfer download.
        /// </summary>
        public Stream ExportRule(string fileName)
        {
            bool result = false;

            Stream stream = null;
            // 获取文件名称
            string transferFileName = Path.GetFileName(fileName);

            result = clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.ExportRule,
                transferFileName,
                false);

            // The download runs only after the server returns true, so a failed export never
            // triggers a transfer.
            if (result)
            {
                stream = ClientServiceOP.Instance.FileTransferService.DownLoadFile(transferFileName);
            }

            return stream;
        }

        /// <summary>
        /// A null stream returns false with no remote contact; the file name is sent exactly as
        /// given, without Path.GetFileName.
        /// </summary>
        public bool ImportRule(string fileName, bool allowAutoAudit, Stream stream)
        {
            bool bResult = false;

            if (stream != null)
            {
                bResult = ClientServiceOP.Instance.FileTransferService.UploadFile(fileName, stream);

                // The server-side import is requested only after the upload succeeded, so a failed
                // upload leaves the rules unchanged and returns false.
                if (bResult)
                {
                    bResult = clientService.ConnectionInternal.Call(
                        CreateClient,
                        s => s.ImportRule,
                        fileName,
                        allowAutoAudit,
                        false);
                }
            }

            return bResult;
        }

        /// <summary>
        /// Same sequence as ExportRule, but the server is asked to export prompts.
        /// </summary>
        public Stream ExportPrompt(string fileName)
        {
            bool result = false;

            Stream stream = null;
            // 获取文件名称
            string transferFileName = Path.GetFileName(fileName);

            result = clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.ExportPrompt,
                transferFileName,
                false);

            if (result)
            {
                stream = ClientServiceOP.Instance.FileTransferService.DownLoadFile(transferFileName);
            }

            return stream;
        }

        /// <summary>
        /// Same upload-then-import sequence as ImportRule, without an auto-audit flag.
        /// </summary>
        public bool ImportPrompt(string fileName, Stream stream)
        {
            bool bResult = false;

            if (stream != null)
            {
                bResult = ClientServiceOP.Instance.FileTransferService.UploadFile(fileName, stream);
                if (bResult)
                {
                    bResult = clientService.ConnectionInternal.Call(
                        CreateClient,
                        s => s.ImportPrompt,
                        fileName,
                        false);
                }
            }

            return bResult;
        }

        public SpecialistUsage[] GetEffectiveAutoAuditSpecialists()
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, SpecialistUsage[]>(
                CreateClient,
                s => s.GetEffectiveAutoAuditSpecialists,
                null);
        }

        /// <summary>
        /// Sends a source rule model together with the target usage in one call; false is the
        /// trailing value.
        /// </summary>
        public bool CopyAutoAuditSpecialist(AutoAuditRulesModel srcRules, SpecialistUsage destUsage)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.CopyAutoAuditSpecialist,
                srcRules,
                destUsage,
                false);
        }

        /// <summary>
        /// The usage value is forwarded unchanged to the server.
        /// </summary>
        public bool SetActiveAutoAuditSpecialist(SpecialistUsage usage)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.SetActiveAutoAuditSpecialist,
                usage,
                false);
        }

        public AutoAuditRulesModel GetActiveAutoAuditSpecialist()
        {
            return clientService.ConnectionInternal.Call<SpecialistDispatchServiceClient, AutoAuditRulesModel>(
                CreateClient,
                s => s.GetActiveAutoAuditSpecialist,
                null);
        }

        public bool UpdateAutoAuditSpecialist(AutoAuditRulesModel rules)
        {
            return clientService.ConnectionInternal.Call(
                CreateClient,
                s => s.UpdateAutoAuditSpecialist,
                rules,
                false);
        }

        #endregion

        #region private

        /// <summary>
        /// Builds a new client on every call, re-reading ServiceClientConfig each time, so
        /// configuration changes affect the next call without a restart.
        /// </summary>
        private static SpecialistDispatchServiceClient CreateClient()
        {
            // 104857600 bytes is 100 × 1024 × 1024, a 100 MiB limit on each received message,
            // large enough for big rule and sample payloads.
            var binding = new BasicHttpBindingExt
            {
                MaxReceivedMessageSize = 104857600L
            };

            // ServiceModelHelper.CreateEndPoint fills the {0} and {1} placeholders of the URL
            // template with values from ServiceClientConfig.
            var specialistDispatchServiceClient = new SpecialistDispatchServiceClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/SpecialistDispatchService"));

            // Adds the shared DataContractSerializerServiceOptBehavior instance to each new client
            // before it is returned.
            specialistDispatchServiceClient.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);

            return specialistDispatchServiceClient;
        }

        #endregion
    }
}
