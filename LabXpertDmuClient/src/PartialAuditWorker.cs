/*
 * Runs one partial audit of a single test of a sample on a background thread. It passes the id,
 * version, test id and parameter list to the sample manager service and hands the OperateResult
 * back through e.Result. There is no progress display; failures, including exceptions, are only
 * logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    internal class PartialAuditWorker : BackgroundWorker
    {
        private readonly Control invoker;
        /// <summary>
        /// These initial values are always replaced by the constructor, which rejects null or empty
        /// strings and a null parameter list.
        /// </summary>
        private readonly string id = string.Empty;
        private readonly string testid=String.Empty;
        private readonly string version=string.Empty;
        private readonly List<String> parameters=new List<string>();
        public PartialAuditWorker(Control srcInvoker, string id, string version, string testid, List<String> parameters)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            if (string.IsNullOrEmpty(testid))
            {
                throw new ArgumentNullException("testid");
            }

            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("auditParams");
            }

            this.id = id;
            this.version = version;
            invoker = srcInvoker;
            this.testid = testid;
            this.parameters = parameters;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Raises any DoWork handlers before the audit call.
            base.OnDoWork(e);
            bool isSuccess = false;
            // Starts as False so that the log in finally reports a failure when the service call
            // throws.
            OperateResult ret = OperateResult.False;
            try
            {
                ret = ClientServiceOP.Instance.SampleManagerService.PartialAudit(id, version, testid, parameters);
                e.Result = ret;
                // CommFailedAfterAudit also counts as success. e.Result holds the raw OperateResult so
                // the caller can tell the cases apart.
                isSuccess = ret == OperateResult.True || ret == OperateResult.CommFailedAfterAudit;
            }
            finally
            {
                // Any other result, or an exception that leaves isSuccess false, is logged; the
                // exception still propagates, and BackgroundWorker reports it through
                // RunWorkerCompleted.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("PartialAuditWorker.OnDoWork:fail, e is {0}, isSuccess is {1}, id is {2}, testid is {3}.", e, isSuccess, id, testid);
                }
            }
        }
    }
}
