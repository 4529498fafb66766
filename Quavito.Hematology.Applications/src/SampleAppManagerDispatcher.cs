/*
 * Exposes a WCF service whose operations each take a client id, look up that client's
 * ISampleAppManager session through ClientServiceProvider.Instance, forward the remaining
 * arguments to the matching session method and return its reply. When no session is found, each
 * operation returns a fixed fallback instead: null, false, 0, an enumeration value or a newly
 * built result object, chosen per method. Forwarding takes one of two shapes. Some methods hand a
 * lambda and a fallback to Call. Others fetch the service with GetServiceAndRefreshCallTimer
 * inside try/finally and log a failure entry themselves. Multi-step operations such as export,
 * import, batch audit and search arrive as separate Begin, poll and End requests; the class stores
 * nothing between them and does not enforce their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Each request gets a fresh instance (InstanceContextMode.PerCall), and the class declares no
    /// fields, so nothing carries over from one request to the next. All per-client state lives in
    /// the session service looked up by clientid. Nothing in this class makes calls wait for each
    /// other, so two requests with the same clientid can reach the same session service at the same
    /// time. Name and Namespace are written into the published service metadata, so changing them
    /// changes what generated client proxies were built against.
    /// </summary>
    [ServiceBehavior(Name = "SampleAppManagerDispatchService", Namespace = "http://labxpert.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class SampleAppManagerDispatcher : ISampleAppManagerDispatchService
    {
        
        /// <summary>
        /// 根据检测类型查询对应的提示信息
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        public List<AbnormalAlert> GetAbnormalAlertByReportType(string clientid, ReportType[] reportTypes)
        {
            // Call runs the lambda against the session for clientid. Its third argument is what
            // the caller receives when that session cannot be reached. Unlike the try/finally
            // methods, these Call-based methods add no log entry in this class.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // reportTypes reaches the session exactly as received, including null or an empty
                // array. Any checking of it is left to the session method.
                return s.GetAbnormalAlertByReportType(reportTypes);
            }, null);
        }

        /// <summary>
        /// 是否显示样本列表盖帽页签
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="filterAnalyzerID"></param>
        /// <returns></returns>
        public bool? IsShowSampleTabRackCache(string clientid, List<string> filterAnalyzerID)
        {
            // The fallback is default(bool?), which is null. The caller can therefore tell "no
            // session" apart from a real false returned by the session.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // filterAnalyzerID is forwarded as given. This method does not filter or copy the
                // list before the session sees it.
                return s.IsShowSampleTabRackCache(filterAnalyzerID);
            }, default(bool?));
        }

        /// <summary>
        /// Forwards a print-state change for Identifier and testIds to the caller's session and
        /// returns the session's bool. With no session it returns false and logs the clientid and
        /// testIds.
        /// </summary>
        public bool SetTestPrintState(string clientid, string Identifier, List<string> testIds)
        {
            // Declared outside the try so it stays in scope there. In this method the finally
            // block reads only result, clientid and testIds, not service.
            ISampleAppManager service = null;
            // result does not mean the operation succeeded. It becomes true as soon as a session
            // service is found, before the forwarded call runs. The finally block therefore logs
            // only two cases: no session exists for clientid (service is null), or the lookup
            // itself threw. A false return or an exception from the session method is not logged
            // here. Every method below that calls GetServiceAndRefreshCallTimer uses the same
            // pattern, with the same meaning.
            bool result = false;
            try
            {
                // The service is requested as ISampleAppManager for this clientid. A null reply is
                // the only no-session signal this method checks for.
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                // This is set before the forwarded call, not from its return value. If it were set
                // from the outcome, ordinary session-side refusals would also be logged as
                // failures. If it were set before the null check, the no-session case would go
                // unlogged.
                result = true;

                // This line runs only after result is set. A false or an exception from the
                // session therefore passes through without a log entry from this method.
                return service.SetTestPrintState(Identifier, testIds);
            }
            finally
            {
                // The finally block also runs when GetServiceAndRefreshCallTimer throws. In that
                // case the entry is logged, and then the exception keeps propagating to WCF.
                if (!result)
                {
                    // Because this runs only while result is false, the logged isSuccess value is
                    // false in every case.
                    TraceLogger.RecordInfo(@"SampleAppManagerDispatcher.SetTestPrintState:fail, clientid is {0}, testId is {1}, isSuccess is {2} . ", clientid, testIds, result);
                }
            }
        }

        /// <summary>
        /// Forwards a poll for sampleTabType and returns the session's bool unchanged. A missing
        /// session also yields false.
        /// </summary>
        public bool PollSampleData(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                // Same lookup as in SetTestPrintState. A null reply leads to the false return just
                // below.
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // For the bool-returning forwards, false covers both a missing session and a
                    // false returned by the session. Only the log entry from the finally block
                    // separates the two.
                    return false;
                }
                result = true;

                // sampleTabType is the only argument the session receives, because clientid is
                // used only to pick the session.
                return service.PollSampleData(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.PollSampleData:fail, clientid is {0}, cusSampleTabType is {1}, isSuccess is {2}.", clientid, sampleTabType, result);
                }
            }
        }

        /// <summary>
        /// Works like PollSampleData, except the session method called is PollSampleOperater. The
        /// two polls are separate requests, so one can succeed while the other finds no session.
        /// </summary>
        public bool PollSampleOperater(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                // The session's bool is returned without change. Only the no-session path is
                // logged, by the finally block.
                return service.PollSampleOperater(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.PollSampleOperater:fail, clientid is {0}, sampleTabType is {1}, isSuccess is {2}.", clientid, sampleTabType, result);
                }
            }
        }

        /// <summary>
        /// With no session the reply is a new CollectionPollResult whose State is
        /// CollectionState.False and whose other members keep their defaults. A fresh object is
        /// built on every such call.
        /// </summary>
        public CollectionPollResult PollCollectionData(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // With no session, the poller receives NotChanged, which reads as "nothing
                    // new" rather than an error or an empty list. The finally block still logs the
                    // clientid.
                    return new CollectionPollResult() { State = CollectionState.False };
                }
                result = true;

                // When a session exists, its CollectionPollResult is passed back as is, including
                // a null reply.
                return service.PollCollectionData(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.PollCollectionData:fail, clientid is {0}, cusSampleTabType is {1}, isSuccess is {2}.", clientid, sampleTabType, result);
                }
            }
        }

        /// <summary>
        /// Unlike PollCollectionData, this returns a bare CollectionState rather than a wrapper.
        /// The no-session value is CollectionState.False.
        /// </summary>
        public CollectionState PollAlarmSampleCollectionData(string clientid, SampleTabType sampleTabType)
        {
            // This uses the same NotChanged fallback as PollCollectionData, so a lost session
            // looks like an unchanged alarm collection.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // sampleTabType is the only argument forwarded to the session.
                return s.PollAlarmSampleCollectionData(sampleTabType);
            }, CollectionState.False);
        }

        /// <summary>
        /// Goes through Call with a null fallback, so a missing session gives the caller null and
        /// adds no log line in this class.
        /// </summary>
        public AlarmSampleModel RefreshAlarmSamples(string clientid, SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            var data = ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // sampleTabType and orderColumn are passed on in that order. Any sorting by
                // orderColumn is done by the session.
                return s.RefreshAlarmSamples(sampleTabType, orderColumn);
            }, null);

            // data is the value from Call, either the session's model or the null fallback.
            return data;
        }

        /// <summary>
        /// Forwards the choice of sample id for sampleTabType to the session and returns its bool.
        /// The dispatcher keeps no copy of that choice, so what later calls for the same clientid
        /// see depends only on the session.
        /// </summary>
        public bool SetCurrentSample(string clientid, SampleTabType sampleTabType, string id)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                // A false from the session here is not logged, because result is already true.
                return service.SetCurrentSample(sampleTabType, id);
            }
            finally
            {
                if (!result)
                {
                    // The log records clientid and id, but not sampleTabType.
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.SetCurrentSample:fail, clientid is {0}, id is {1}, isSuccess is {2}.", clientid, id, result);
                }
            }
        }

        /// <summary>
        /// A Call-based lookup by id. With no session the caller gets null and this class writes no
        /// log entry.
        /// </summary>
        public SampleModelDto GetPerformanceVerifySampleDto(string clientid, string id)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetPerformanceVerifySampleDto(id);
            }, null);
        }

        /// <summary>
        /// Returns the session's SampleModelDto for sampleTabType, or null with no session. The
        /// lookup is logged when it fails.
        /// </summary>
        public SampleModelDto GetCurrentSampleDto(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // null when no session exists. The other DTO- and model-returning methods
                    // below use the same null fallback.
                    return null;
                }
                result = true;

                // Whatever the session returns, including null, goes back to the caller unchanged.
                return service.GetCurrentSampleDto(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.GetCurrentSampleDto:fail, clientid is {0}, sampleTabType is {1}, isSuccess is {2}.", clientid, sampleTabType, result);
                }
            }
        }

        /// <summary>
        /// Same pattern as GetCurrentSampleDto, but it returns the session's SampleOperaterModel
        /// for the tab.
        /// </summary>
        public SampleOperaterModel GetCurrentSampleOperater(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return null;
                }
                result = true;

                return service.GetCurrentSampleOperater(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.GetCurrentSampleOperater:fail, clientid is {0}, cusSampleTabType is {1}, isSuccess is {2}.", clientid, sampleTabType, result);
                }
            }
        }

        /// <summary>
        /// Asks the session for the display fields of sample id within sampleTabType. With no
        /// session the reply is null.
        /// </summary>
        public SampleDisplayFields QuerySampleFields(string clientid, SampleTabType sampleTabType, string id)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return null;
                }
                result = true;

                // sampleTabType and id are forwarded in that order. The log below records id but
                // not the tab.
                return service.QuerySampleFields(sampleTabType, id);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.QuerySampleFields:fail, clientid is {0}, id is {1}, isSuccess is {2}.", clientid, id, result);
                }
            }
        }

        /// <summary>
        /// Fetches table display fields for a single id. QueryBatchTableFields does the same for a
        /// list of ids in one request.
        /// </summary>
        public TableDisplayFields QueryTableFields(string clientid, string id)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return null;
                }
                result = true;

                // Only id is forwarded. The clientid picks the session and is not passed on.
                return service.QueryTableFields(id);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("TableAppManagerDispatcher.QueryTableFields:fail, clientid is {0}, id is {1}, isSuccess is {2}.", clientid, id, result);
                }
            }
        }

        /// <summary>
        /// Forwards the whole ids list to the session in one call, and returns the session's list
        /// or null with no session.
        /// </summary>
        public List<TableDisplayFields> QueryBatchTableFields(string clientid, List<string> ids)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return null;
                }
                result = true;

                // The order and length of the returned list are whatever the session produces.
                // This method does not match them against ids.
                return service.QueryBatchTableFields(ids);
            }
            finally
            {
                if (!result)
                {
                    // ids are joined with ";" for the log. For example, ["S1", "S2"] is logged as
                    // "S1;S2".
                    TraceLogger.RecordInfo("TableAppManagerDispatcher.QueryTableFields:fail, clientid is {0}, ids is {1}, isSuccess is {2}.", clientid, string.Join(";", ids), result);
                }
            }
        }

        /// <summary>
        /// Passes id and reportTypes to the session and returns its history list. With no session
        /// the reply is null, never an empty list.
        /// </summary>
        public List<HistoryInfo> GetHistoryInfos(string clientid, string id, List<ReportType> reportTypes)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetHistoryInfos(id, reportTypes);
            }, null);
        }

        /// <summary>
        /// sampleID and testID are forwarded in that order. A missing session yields null graph
        /// data.
        /// </summary>
        public AnalyzeGraphDto GetSampleGraph(string clientid, string sampleID, string testID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetSampleGraph(sampleID, testID);
            }, null);
        }

        /// <summary>
        /// Starts an edit on sample id at the given version, after the session applies
        /// sampleBeginEditCheckCondition. The session's SampleEditStatus is returned unchanged.
        /// </summary>
        public SampleEditStatus BeginEdit(string clientid, SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // The fallback is a status object, not null. CanEditSample carries
                    // UnknownException, so callers can read the field without a null check.
                    return new SampleEditStatus() { CanEditSample = OperateResult.Unknown };
                }
                result = true;

                // The condition, id and version are passed on in that order. Any version
                // comparison happens in the session.
                return service.BeginEdit(sampleBeginEditCheckCondition, id, version);
            }
            finally
            {
                if (!result)
                {
                    // When this line runs, result is false only because the lookup returned null
                    // or threw before assignment. So service always logs as null and isSuccess
                    // always logs as false. The same holds for every log line in this class that
                    // includes service.
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.BeginEdited:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// EndEdit is a separate request from BeginEdit. If the session disappears between them,
        /// EndEdit returns false and logs, and this class holds nothing to release.
        /// </summary>
        public bool EndEdit(string clientid, string id)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                // Only id is sent. The session alone decides whether an edit on that id is open.
                return service.EndEdit(id);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EndEdited:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards id, info and reportRemarks to the session and returns its bool. The log entry
        /// records info but not reportRemarks.
        /// </summary>
        public bool EditSampleInfo(string clientid, string id, SampleInfo info, Dictionary<ReportType, string> reportRemarks)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                // reportRemarks maps each ReportType to a remark string and is passed through
                // without inspection.
                return service.EditSampleInfo(id, info, reportRemarks);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditSampleInfo:fail, clientid is {0}, id is {1}, info is {2}, service is {3}, isSuccess is {4}.", clientid, id, info, service, result);
                }
            }
        }

        /// <summary>
        /// Same pattern as EditSampleInfo, but for patient data, and it takes no remarks
        /// dictionary.
        /// </summary>
        public bool EditPatientInfo(string clientid, string id, PatientInfo info)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.EditPatientInfo(id, info);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditPatientInfo:fail, clientid is {0}, id is {1}, info is {2}, service is {3}, isSuccess is {4}.", clientid, id, info, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards a critical comment edit for id at version and returns the session's
        /// OperateResult.
        /// </summary>
        public OperateResult EditCriticalComment(string clientid, string id, CriticalCommet comment, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // With no session, the OperateResult-returning edit and audit methods here all
                    // return UnknownException. The caller cannot distinguish this from an
                    // UnknownException raised by the session; the log entry is the only
                    // difference.
                    return OperateResult.Unknown;
                }
                result = true;

                // The comment object goes to the session as received. It is also the value written
                // to the log on the no-session path.
                return service.EditCriticalComment(id, comment, version);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditCriticalComment:fail, clientid is {0}, id is {1}, comment is {2}, service is {3}, isSuccess is {4}.", clientid, id, comment, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards research info for id at version. With no session it returns
        /// OperateResult.Unknown, like the other OperateResult edits here.
        /// </summary>
        public OperateResult EditResearchInfo(string clientid, string id, ResearchInfo info, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                // id, info and version are passed in that order, the same order
                // EditCriticalComment uses.
                return service.EditResearchInfo(id, info, version);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditPatientInfo:fail, clientid is {0}, id is {1}, info is {2}, service is {3}, isSuccess is {4}.", clientid, id, info, service, result);
                }
            }
        }

        /// <summary>
        /// Returns the session's readiness answer for id and reportTypes. A false reply therefore
        /// means either "not ready" or "no session".
        /// </summary>
        public bool IsReadyForAudit(string clientid, string id, ReportType[] reportTypes)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                // reportTypes is forwarded as the caller sent it, whether null or empty.
                return service.IsReadyForAudit(id, reportTypes);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.IsReadyForAudit:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards a partial audit of testid and the named parameters for sample id at version.
        /// The log keeps only clientid, id and service.
        /// </summary>
        public OperateResult PartialAudit(string clientid, string id, string version, string testid, List<string> parameters)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                // Argument order for the session is id, version, testid, parameters. This is a
                // different order from the dispatcher's own parameter list only in that clientid
                // is dropped.
                return service.PartialAudit(id, version, testid, parameters); 
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.PartialAudit:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Audits sample id at version for the given reportTypes and returns a ReportOperateResult
        /// from the session. Without a session, that result is built locally.
        /// </summary>
        public ReportOperateResult CommonSingleAudit(string clientid, string id, string version, ReportType[] reportTypes)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // The fallback comes from FillExceptionOperateResult, built from the requested
                    // reportTypes and UnknownException. The caller receives a value of the same
                    // type as a real audit reply, not null.
                    return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.Unknown);
                }
                result = true;

                // A reply from the session, including null, is returned unchanged. Only the
                // no-session path builds a result here.
                return service.CommonSingleAudit(id, version, reportTypes);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.CommonSingleAudit:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards id and version and returns the session's OperateResult. With no session it
        /// returns OperateResult.Unknown.
        /// </summary>
        public OperateResult Resolve(string clientid, string id, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                return service.Resolve(id, version);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.Resolve:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Reverses an audit for reportTypes on id at version. Like CommonSingleAudit, it returns a
        /// ReportOperateResult instead of a plain OperateResult.
        /// </summary>
        public ReportOperateResult Unaudit(string clientid, string id, string version, ReportType[] reportTypes)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // This follows the same rule as CommonSingleAudit: the fallback is built from
                    // the requested reportTypes and UnknownException.
                    return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.Unknown);
                }
                result = true;

                return service.Unaudit(id, version, reportTypes);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.Unaudit:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Same shape as Resolve: two arguments are forwarded, and OperateResult.Unknown is
        /// returned with no session.
        /// </summary>
        public OperateResult Recover(string clientid, string id, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                return service.Recover(id, version);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.Recover:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards testIds along with id and version. The log omits testIds.
        /// </summary>
        public OperateResult UseRefResult(string clientid, string id, string version, List<string> testIds)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                return service.UseRefResult(id, version, testIds);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.UseRefResult:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Returns one SampleCommResult per ReportType as a dictionary. When there is no session,
        /// that dictionary is built in this method, from the requested types.
        /// </summary>
        public Dictionary<ReportType, SampleCommResult> Comm(string clientid, string id, ReportType[] reportTypes, string version, CommunicationContentType type)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                // If this lookup throws, types is never built and neither return below is reached.
                // Only the finally block runs.
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                // The list is built before the null check, so both the fallback dictionary and the
                // forwarded call work from the same list. A null reportTypes becomes an empty list
                // instead of failing on ToList.
                var types = reportTypes == null ? new List<ReportType>() : reportTypes.ToList();
                if (service == null)
                {
                    // With no session, every requested report type maps to InvalidOperation. For
                    // example, {A, B} gives {A: InvalidOperation, B: InvalidOperation}, and a null
                    // or empty reportTypes gives an empty dictionary. ToDictionary throws
                    // ArgumentException if reportTypes repeats a value, so on this path the array
                    // must hold distinct types.
                    return types.ToDictionary(t => t, t => SampleCommResult.InvalidOperation);
                }
                result = true;

                // The session method takes a list plus an extra bool argument. This entry point
                // always passes true for that bool.
                return service.Comm(id, types, true, version, type);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.Comm:fail, clientid is {0}, id is {1}, service is {2}, isSuccess is {3}.", clientid, id, service, result);
                }
            }
        }

        /// <summary>
        /// Returns the session's list of sample ids for sampleTabType, or null with no session. The
        /// log does not record the tab.
        /// </summary>
        public List<string> GetDirtySamples(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // The fallback is null, not an empty list, so callers must check for null
                    // before iterating.
                    return null;
                }
                result = true;

                return service.GetDirtySamples(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.GetDirtySamples:fail, clientid is {0}, service is {1}, isSuccess is {2}.", clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards sampleTabType and orderColumn to the session and returns its collection, or
        /// null with no session. This follows the same pattern as RefreshAlarmSamples, but uses
        /// try/finally logging instead of Call.
        /// </summary>
        public SampleCollectionModelExtension RefreshSpecificOrderSamples(string clientid, SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return null;
                }
                result = true;

                return service.RefreshSpecificOrderSamples(sampleTabType, orderColumn); 
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.RefreshSpecificOrderSamples:fail, clientid is {0}, service is {1}, orderColumn is {2}, isSuccess is {3}.", clientid, service, orderColumn, result);
                }
            }
        }

        /// <summary>
        /// The session receives no arguments. Which samples are returned depends only on the
        /// session for clientId.
        /// </summary>
        public List<AutoPrintSampleInfo> GetAutoPrintSampleInfo(string clientId)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientId);
                if (service == null)
                {
                    return null;
                }
                result = true;


                // No data from the request is forwarded; clientId was used only to find the
                // session.
                return service.GetAutoPrintSampleInfo();
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.GetAutoPrintSampleInfo:fail, clientid is {0}, service is {1},isSuccess is {2} .", clientId, service, result);
                }
            }
        }

        /// <summary>
        /// The three print flags are forwarded in the order they are declared. With no session the
        /// reply is false.
        /// </summary>
        public bool UpdateAutoPrintSet(string clientId, bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientId);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.UpdateAutoPrintSet(isArrivedPrint, isAuditedPrint, isWaitingMicroPrint);
            }
            finally
            {
                if (!result)
                {
                    // The log line records clientId, service and the first two flags, not result.
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.UpdateAutoPrintSet:fail, clientid is {0}, service is {1}, isArrivedPrint is {2}, isAuditedPrint is {3} .", clientId, service, isArrivedPrint, isAuditedPrint);
                }
            }
        }

        /// <summary>
        /// Deletes by id alone. Unlike the other OperateResult methods here, it forwards no
        /// version.
        /// </summary>
        public OperateResult DeleteSample(string clientid, string id)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                // The session's OperateResult is returned unchanged. Any check on whether a delete
                // is allowed happens there.
                return service.DeleteSample(id);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.DeleteSample:fail, clientid is {0}, service is {1},id is {2}, isSuccess is {3}.", clientid, service, id, result);
                }
            }
        }

        /// <summary>
        /// Forwards sampleId with one report type and a list of test ids and returns the session's
        /// SampleModelDto, or null with no session.
        /// </summary>
        public SampleModelDto GetSampleModelDtoWithoutHistoryResult(string clientId, string sampleId, ReportType autoPrintReportType, List<string> autoPrintTestIds)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientId);
                if (service == null)
                {
                    return null;
                }
                result = true;

                // The argument order sent to the session is sampleId, autoPrintReportType,
                // autoPrintTestIds.
                return service.GetSampleModelDtoWithoutHistoryResult(sampleId, autoPrintReportType, autoPrintTestIds);
            }
            finally
            {
                // RecordInfoIf(!result, ...) logs under the same condition as the if-blocks in the
                // other methods.
                TraceLogger.RecordInfoIf(!result, "SampleAppManagerDispatcher.GetSampleModelById:fail, clientid is {0}, service is {1},sampleId is {2}, isSuccess is {3}.", clientId, service, sampleId, result);
            }
        }

        /// <summary>
        /// Forwards a single AutoPrintSampleInfo to the session and returns its decision.
        /// </summary>
        public bool IsSampleTestNeedPrint(string clientId, AutoPrintSampleInfo info)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientId);
                if (service == null)
                {
                    // With no session this returns false, which reads to the caller as "no print
                    // needed" rather than an error.
                    return false;
                }
                result = true;

                return service.IsSampleTestNeedPrint(info);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.IsSampleTestNeedPrint:fail, clientid is {0}, service is {1}, isSuccess is {2}.", clientId, service, result);
                }
            }
        }

        /// <summary>
        /// Returns the session's sample count for sampleTabType. The count is passed through as an
        /// int, with no range check here.
        /// </summary>
        public int GetSamplesCount(string clientid, SampleTabType sampleTabType)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // This returns 0 when no session exists, which looks the same as an empty tab.
                    // Only the log entry from the finally block tells the two apart.
                    return 0;
                }
                result = true;

                return service.GetSamplesCount(sampleTabType);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.GetSamplesCount:fail, clientid is {0}, service is {1}, isSuccess is {2}.", clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Starts an export-id query. sampleTabDetails, condition, type and filterSerialNos are
        /// forwarded in that order.
        /// </summary>
        public bool BeginExportSampleIdsQuery(string clientid, SampleTabSpecification sampleTabDetails, DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            // BeginExportSampleIdsQuery, IsAsyncQueryExportSampleIdsCompleted and
            // EndExportSampleIdsQuery each arrive as separate requests and are forwarded
            // independently. If the session is lost partway through, the results are: false from
            // Begin, true from the completion check, and null from End. Callers must handle each
            // of these.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // Begin returns only whether the query started. The ids themselves come later from
                // EndExportSampleIdsQuery.
                return s.BeginExportSampleIdsQuery(sampleTabDetails, condition, type, filterSerialNos);
            }, false);
        }


        public bool IsAsyncQueryExportSampleIdsCompleted(string clientid)
        {
            // The fallback is true, not false. With no session, a caller that polls until this
            // returns true is not left waiting. The EndExportSampleIdsQuery that follows then
            // returns null.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // Takes no arguments, so the session tracks which query is being checked.
                return s.IsAsyncQueryExportSampleIdsCompleted();
            }, true);
        }


        public List<string> EndExportSampleIdsQuery(string clientid)
        {
            // Collects the exported ids in a separate request. The dispatcher does not check that
            // a Begin call came first.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // default(List<string>) is null. This matches the null fallback used by the other
                // reference-returning calls, not an empty list.
                return s.EndExportSampleIdsQuery();
            }, default(List<string>));
        }

        /// <summary>
        /// Forwards tabType, the specification and isInital to the session and returns its bool.
        /// False also stands for no session.
        /// </summary>
        public bool UpdateSampleTabSpecification(string clientid, SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.UpdateSampleTabSpecification(tabType, sampleTabSpecification, isInital);
            }, false);
        }

        /// <summary>
        /// Forwards sampleId, parameters and testIds and returns the session's EditedParamResult.
        /// </summary>
        public EditedParamResult EditTestParameters(string clientid, string sampleId, List<ParamModel> parameters, List<string> testIds)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    // The fallback is a default-constructed result, not null, so the caller can
                    // read it without a null check.
                    return new EditedParamResult();
                }
                result = true;

                // The session's reply, including null, is returned as is. Only the no-session path
                // builds a result locally.
                return service.EditTestParameters(sampleId, parameters, testIds);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditTestParameters:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards one MicroCheckVerifyInfo for sampleId and returns the session's bool. The log
        /// records sampleId first, then clientid.
        /// </summary>
        public bool EditMicroCheckVerifyInfo(string clientid, string sampleId, MicroCheckVerifyInfo microCheckVerifyInfo)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.EditMicroCheckVerifyInfo(sampleId, microCheckVerifyInfo);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditMicroCheckVerifyInfo:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Same pattern as EditMorphologyParameters: sampleId and a parameter list are forwarded,
        /// and false is returned with no session.
        /// </summary>
        public bool EditMicroParameters(string clientid, string sampleId, List<ParamModel> parameters)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.EditMicroParameters(sampleId, parameters);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditMicroParameters:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards the pair sampleId and testId. Nothing about the current test is kept in this
        /// class.
        /// </summary>
        public bool SetCurrentTest(string clientid, string sampleId, string testId)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.SetCurrentTest(sampleId, testId);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.SetCurrentTest:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards sampleId and reportTypes. The returned bool comes from the session, or is false
        /// with no session.
        /// </summary>
        public bool UpdateTestsParamRefLimits(string clientid, string sampleId, List<ReportType> reportTypes)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.UpdateTestsParamRefLimits(sampleId, reportTypes);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.UpdateTestsParamRefLimits:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Mirrors EditMicroParameters, calling the session's EditMorphologyParameters instead.
        /// </summary>
        public bool EditMorphologyParameters(string clientid, string sampleId, List<ParamModel> parameters)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return false;
                }
                result = true;

                return service.EditMorphologyParameters(sampleId, parameters);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.EditMorphologyParameters:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// Forwards sampleId, targetState and version and returns the session's OperateResult, or
        /// OperateResult.Unknown with no session.
        /// </summary>
        public OperateResult ShiftAuditMethod(string clientid, string sampleId, SampleState targetState, string version)
        {
            ISampleAppManager service = null;
            bool result = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ISampleAppManager>(clientid);
                if (service == null)
                {
                    return OperateResult.Unknown;
                }
                result = true;

                return service.ShiftAuditMethod(sampleId, targetState, version);
            }
            finally
            {
                if (!result)
                {
                    TraceLogger.RecordInfo("SampleAppManagerDispatcher.ShiftAuditMethod:fail,id is {0}, clientid is {1}, service is {2}, isSuccess is {3}.", sampleId, clientid, service, result);
                }
            }
        }

        /// <summary>
        /// First step of a batch export: fileName goes to the session, and the calls that follow
        /// refer to that session, not to any state here.
        /// </summary>
        public bool PrepareBatchExportSample(string clientid, string fileName)
        {
            // PrepareBatchExportSample, BeginBatchExportSample, BeginBatchExportSampleByTime and
            // EndBatchExportSamples all fall back to false. False therefore covers both a
            // session-side refusal and a missing session.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.PrepareBatchExportSample(fileName);
            }, false);
        }

        /// <summary>
        /// Exports the listed ids to fileName with options. The array is forwarded as received.
        /// </summary>
        public bool BeginBatchExportSample(string clientid, string[] id, string fileName, SampleExportOptions options)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginBatchExportSample(id, fileName, options);
            }, false);
        }

        /// <summary>
        /// Time-based variant of BeginBatchExportSample. It takes no id list, so the selection is
        /// made by the session from options.
        /// </summary>
        public bool BeginBatchExportSampleByTime(string clientid, string fileName, SampleExportOptions options)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginBatchExportSampleByTime(fileName, options);
            }, false);
        }

        public bool EndBatchExportSamples(string clientid)
        {
            // With no session this returns false. A caller that only checks this result cannot
            // tell whether the export finished on the session side.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.EndBatchExportSamples();
            }, false);
        }

        /// <summary>
        /// Starts an import of fileName and returns the session's StreamResultType.
        /// </summary>
        public StreamResultType BeginBatchImport(string clientid, string fileName)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // With no session, the fallback is StreamResultType.Faild. PollBatchImport uses
                // the same value, so a session lost during an import surfaces as Faild on the next
                // poll.
                return s.BeginBatchImport(fileName);
            }, StreamResultType.Faild);
        }

        /// <summary>
        /// Takes no arguments. Progress of the import is read from the session for clientid alone.
        /// </summary>
        public StreamResultType PollBatchImport(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // This has the same Faild fallback as BeginBatchImport.
                return s.PollBatchImport();
            }, StreamResultType.Faild);
        }

        /// <summary>
        /// Sends the full ids list in one request. Results are fetched later through PollBatchAudit
        /// and EndBatchAudit.
        /// </summary>
        public bool BeginBatchAudit(string clientid, List<string> ids)
        {
            // For the batch-audit calls, the fallbacks are false here and null from PollBatchAudit
            // and EndBatchAudit. Each of these is a separate request, so a session lost between
            // them shows up only at the step where it is lost.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginBatchAudit(ids);
            }, false);
        }

        /// <summary>
        /// Returns a dictionary keyed by string, each entry holding a ReportOperateResult. With no
        /// session the reply is null.
        /// </summary>
        public Dictionary<string, ReportOperateResult> EndBatchAudit(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.EndBatchAudit();
            }, null);
        }

        /// <summary>
        /// Polls a single sample's audit result by id, version and reportTypes, independently of
        /// EndBatchAudit.
        /// </summary>
        public ReportOperateResult PollBatchAudit(string clientid, string id, string version, List<ReportType> reportTypes)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.PollBatchAudit(id, version, reportTypes);
            }, null);
        }

        /// <summary>
        /// Returns the session's corrected parameter list, or null with no session.
        /// </summary>
        public List<ParamModel> MicroCorrectParams(string clientid, string id, List<ParamModel> testParams, MicroCorrectStruct microCorrectStruct, List<string> testIds)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // microCorrectStruct is read only when the lambda runs. Its microParams and series
                // fields are passed to the session method as separate arguments.
                return s.MicroCorrectParams(id, testParams, microCorrectStruct.microParams, microCorrectStruct.series, testIds);
            }, null);
        }

        /// <summary>
        /// The value returned with no session is ReviseTestItemsResult.Unknown.
        /// </summary>
        public ReviseTestItemsResult TryReviseTestItems(string clientid, string id, TestItems testItem, string version)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // With no session this returns ReviseTestItemsResult.Faild rather than null.
                return s.TryReviseTestItems(id, testItem, version);
            }, ReviseTestItemsResult.Unknown);
        }

        /// <summary>
        /// Returns the session's abnormal samples for analyzerID, or null with no session.
        /// </summary>
        public List<AbnormalSampleModel> QueryAbnormalSamples(string clientid, string analyzerID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QueryAbnormalSamples(analyzerID);
            }, null);
        }

        /// <summary>
        /// Returns the count from the session for analyzerID as an int.
        /// </summary>
        public int QueryAbnormalSamplesCount(string clientid, string analyzerID)
        {
            // As with GetSamplesCount, 0 here also covers the case of no session.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QueryAbnormalSamplesCount(analyzerID);
            }, 0);
        }

        /// <summary>
        /// Forwards every id in ids together with the one newSampleID and returns the session's
        /// SampleDispatchDto, or null with no session.
        /// </summary>
        public SampleDispatchDto ModifyInvalidSampleID(string clientid, string[] ids, string newSampleID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.ModifyInvalidSampleID(ids, newSampleID);
            }, null);
        }

        /// <summary>
        /// Forwards to the session method named ModifySampleID. With no session it returns
        /// ModifySampleIDResult.Fail.
        /// </summary>
        public ModifySampleIDResult ModifyNormalSampleID(string clientid, string id, ModifySampleIDInfo[] infos, string newSampleID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.ModifySampleID(id, infos, newSampleID);
            }, ModifySampleIDResult.Fail);
        }

        /// <summary>
        /// Returns the session's check on sampleID. With no session the reply is false, which
        /// matches "not invalid".
        /// </summary>
        public bool IsInvalidSampleID(string clientid, string sampleID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.IsInvalidSampleID(sampleID);
            }, false);
        }

        /// <summary>
        /// With no session the reply is null, unlike GetMatchSample, which falls back to
        /// string.Empty.
        /// </summary>
        public string QuerySampleLisLog(string clientid, string id)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QuerySampleLisLog(id);
            }, null);
        }

        /// <summary>
        /// Forwards id and returns the session's RackFlowNos, or null with no session.
        /// </summary>
        public RackFlowNos QueryRackFlowNos(string clientid, string id)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QueryRackFlowNos(id);
            }, null);
        }

        /// <summary>
        /// Same return type and fallback as QueryAbnormalSamples, but the query is keyed by a
        /// sample id instead of an analyzer id.
        /// </summary>
        public List<AbnormalSampleModel> QuerySameTubeInvalidSamples(string clientid, string id)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QuerySameTubeInvalidSamples(id);
            }, null);
        }

        /// <summary>
        /// Takes no filter arguments; the count reflects whatever filter the session holds.
        /// </summary>
        public int GetFilterTotalPrompCount(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetFilterTotalPrompCount();
            }, 0);
        }

        /// <summary>
        /// oldVer is the version the caller already has. The session's bool is returned as is, and
        /// false also means no session.
        /// </summary>
        public bool PollPrompInfo(string clientid, string analyzerIdenty, string oldVer)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.PollPrompInfo(analyzerIdenty, oldVer);
            }, false);
        }

        /// <summary>
        /// Returns the session's count for analyzerIdenty, or 0 with no session.
        /// </summary>
        public int GetTodayPrompCount(string clientid, string analyzerIdenty)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetTodayPrompCount(analyzerIdenty);
            }, 0);
        }

        /// <summary>
        /// Returns the session's PromptCollectionModel for analyzerIdenty, or null with no session.
        /// </summary>
        public PromptCollectionModel GetTodayPrompInfos(string clientid, string analyzerIdenty)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetTodayPrompInfos(analyzerIdenty);
            }, null);
        }

        /// <summary>
        /// Forwards the promptIds list as received and returns the session's bool.
        /// </summary>
        public bool ClearPrompInfo(string clientid, List<string> promptIds)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.ClearPrompInfo(promptIds);
            }, false);
        }

        public bool PollModifyInvalidSampleIDHistories(string clientid, string analyzerID, string version)
        {
            // default(bool) is false, so a missing session reads as "no change" to the histories
            // poller.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // analyzerID and version are forwarded in that order.
                return s.PollModifyInvalidSampleIDHistories(analyzerID, version);
            }, default(bool));
        }

        /// <summary>
        /// Returns the session's history model for analyzerID, or null with no session.
        /// </summary>
        public ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string clientid, string analyzerID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetModifyInvalidSampleIDHistories(analyzerID);
            }, null);
        }

        public HintResult CalHintResult(string clientid, ParamModel model)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // With no session this returns HintResult.Empty rather than null.
                return s.CalHintResult(model);
            }, HintResult.Empty);
        }

        /// <summary>
        /// Takes no search arguments. The query it starts is defined by the session's existing
        /// state.
        /// </summary>
        public bool BeginSearchQuery(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginSearchQuery();
            }, false);
        }

        /// <summary>
        /// 取消查询.
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public bool EndSearchQuery(string clientid)
        {
            // false covers both a missing session and a cancel refused by the session.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.EndSearchQuery();
            }, false);
        }

        /// <summary>
        /// Returns the session's DateTime array, or null with no session. This method does not
        /// check the array's length.
        /// </summary>
        public DateTime[] QuerySearschDateTimeRange(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QuerySearschDateTimeRange();
            }, null);
        }

        /// <summary>
        /// Starts a count with condition, type and filterSerialNos. The count is read later through
        /// EndSearchSampleCount.
        /// </summary>
        public bool BeginSearchSampleCount(string clientid, DBQueryCondition condition, SearchType type, List<string> filterSerialNos)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginSearchSampleCount(condition, type, filterSerialNos);
            }, false);
        }

        public int EndSearchSampleCount(string clientid)
        {
            // This returns 0 when no session exists. That value cannot be told apart from a search
            // that matched nothing; BeginSearchSampleCount returning false is the only earlier
            // sign.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.EndSearchSampleCount();
            }, 0);
        }

        /// <summary>
        /// Starts a search that is then waited on with IsAsyncQueryCompleted and collected with
        /// EndExeSearchQuery. Each step is a separate request.
        /// </summary>
        public bool BeginExeSearchQuery(string clientid, DBQueryCondition condition, SearchType type, SampleOrderField order, List<string> filterSerialNos)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.BeginExeSearchQuery(condition, type, order, filterSerialNos);
            }, false);
        }

        /// <summary>
        /// Returns the session's saved search history list, or null with no session.
        /// </summary>
        public List<AdvanceSearchHistoryDto> PrepareUserAdvanceSearchHistory(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.PrepareUserAdvanceSearchHistory();
            }, null);
        }

        /// <summary>
        /// Forwards one changed history entry and returns the session's bool.
        /// </summary>
        public bool UpdateUserAdvanceSearchHistory(string clientid, AdvanceSearchHistoryDto changedSearchHistory)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.UpdateUserAdvanceSearchHistory(changedSearchHistory);
            }, false);
        }

        /// <summary>
        /// 查询是否完成
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public bool IsAsyncQueryCompleted(string clientid)
        {
            // This uses the same choice as the other completion checks: it reports completed when
            // no session exists, so a wait on the search ends. EndExeSearchQuery then returns
            // null.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.IsAsyncQueryCompleted();
            }, true);
        }

        public bool IsAsyncExportSampleCompleted(string clientid)
        {
            // Completed is also reported for export when no session exists. EndBatchExportSamples
            // then returns false.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.IsAsyncExportSampleCompleted();
            }, true);
        }

        /// <summary>
        /// Collects the search result. With no session the reply is null, which is the same value
        /// seen after IsAsyncQueryCompleted reports true without a session.
        /// </summary>
        public SampleCollectionModel EndExeSearchQuery(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.EndExeSearchQuery();
            }, null);
        }

        /// <summary>
        /// Returns the session's analyzer list, or null with no session.
        /// </summary>
        public List<AnalyzerInfo> GetFilterAutoAnalyzers(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetFilterAutoAnalyzers();
            }, null);
        }

        /// <summary>
        /// With no session the reply is false, which reads the same as "no block".
        /// </summary>
        public bool HasRackCacheBlock(string clientid, string sampleID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.HasRackCacheBlock(sampleID);
            }, false);
        }

        /// <summary>
        /// Returns the session's tube positions for sampleID, or null with no session.
        /// </summary>
        public List<TubePosition> QueryTubePositions(string clientid, string sampleID)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.QueryTubePositions(sampleID);
            }, null);
        }

        /// <summary>
        /// Forwards both type lists and returns a List. GetSpecificClassGraphDataTypes returns an
        /// array instead.
        /// </summary>
        public List<GraphDataType> GetGraphDataTypes(string clientid, List<InstrumentType> instrumentTypes, List<ReportType> reportTypes)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetGraphDataTypes(instrumentTypes, reportTypes);
            }, null);
        }

        /// <summary>
        /// Adds graphClasses to the arguments used by GetGraphDataTypes, and returns an array, or
        /// null with no session.
        /// </summary>
        public GraphDataType[] GetSpecificClassGraphDataTypes(string clientid, List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClasses)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetSpecificClassGraphDataTypes(instrumentTypes, reportTypes, graphClasses);
            }, null);
        }

        /// <summary>
        /// With no session this returns OperateResult.True, not the OperateResult.Unknown used by
        /// the other OperateResult methods in this class.
        /// </summary>
        public OperateResult RunLisQuery(string clientid, string id, string version)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.RunLisQuery(id, version);
            }, OperateResult.True);
        }

        /// <summary>
        /// Returns a list of string lists from the session for reportTypes, or null with no
        /// session.
        /// </summary>
        public List<List<string>> GetPerformanceVerifySupportParams(string clientid, List<ReportType> reportTypes)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetPerformanceVerifySupportParams(reportTypes);
            }, null);
        }

        /// <summary>
        /// Same shape and fallback as GetPerformanceVerifySupportParams, calling the session's
        /// advance-query variant.
        /// </summary>
        public List<List<string>> GetAdvanceQuerySupportParams(string clientid, List<ReportType> reportTypes)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetAdvanceQuerySupportParams(reportTypes);
            }, null);
        }


        /// <summary>
        /// Returns the session's specification, or null with no session.
        /// </summary>
        public PerformanceVerifySpecification GetPerformanceVerifySpecification(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetPerformanceVerifySpecification();
            }, null);
        }

        /// <summary>
        /// Forwards the specification and returns the session's bool. False also means no session.
        /// </summary>
        public bool SetPerformanceVerifySpecification(string clientid, PerformanceVerifySpecification specification)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.SetPerformanceVerifySpecification(specification);
            }, false);
        }

        public string GetMatchSample(string clientid, SampleTabType sampleTabType, DBQueryCondition condition)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                // The fallback is string.Empty, unlike the null fallback of the other
                // reference-typed calls here. Callers that test for null will not detect the
                // no-session case.
                return s.GetMatchSample(sampleTabType, condition);
            }, string.Empty);
        }

        /// <summary>
        /// Returns the session's map from each instrument type to its report types, or null with no
        /// session.
        /// </summary>
        public Dictionary<InstrumentType, List<ReportType>> GetInstrumentReportTypes(string clientid, List<InstrumentType> types)
        {
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetInstrumentReportTypes(types);
            }, null);
        }

        public OperateResult ResetWbcObservationFramesSelection(string clientid, string id, List<string> frameIds)
        {
            // This has the same UnknownException fallback as the try/finally OperateResult
            // methods, but it goes through Call and so adds no local log entry.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.ResetWbcObservationFramesSelection(id, frameIds);
            }, OperateResult.Unknown);
        }

        /// <summary>
        /// According PatientID to query LatestPatientInfo
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="patientID"></param>
        /// <returns></returns>
        public PatientInfo GetLatestPatientInfoByPatientID(string clientid, string patientID)
        {
            // Forwards patientID and returns the session's PatientInfo, or null with no session.
            return ClientServiceProvider.Instance.Call(clientid, (ISampleAppManager s) =>
            {
                return s.GetLatestPatientInfoByPatientID(patientID);
            }, null);
        }
    }
}
