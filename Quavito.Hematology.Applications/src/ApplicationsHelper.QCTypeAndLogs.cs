/*
 * Computes suggested recheck instructions for sample tests, builds a display string for a list of
 * run types, and writes user operation log entries for unused tube orders, consistency sample use
 * and CellaVision encoding changes, plus a lookup of a user by name. QCTypeDescription bundles a
 * QC type with four caller-supplied delegates. CalcReexamInstructions and QueryUser declare their
 * working values before a try block so that the finally block can include them in a trace entry
 * when the call did not succeed. The log methods resolve each label through ResManager.GetStrOrId
 * and pass the composed text to UserLogger.RecordEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 协助类，提供较为通用的辅助方法
    /// </summary>
    internal static partial class ApplicationsHelper
    {
        /// <summary>
        /// Read-only pairing of a QCType with four delegates: a type match test, a query taking a
        /// string, a channel type and an int, a query by a single string, and an update. All four
        /// are fixed at construction and exposed only through getters.
        /// </summary>
        private class QCTypeDescription
        {
            public QCTypeDescription(QCType srcType, Func<IQCBatchBase, bool> srcMatchTypeFunc,
                Func<string, InstrumentQCChannelType, int, IQCBatchBase> srcQueryFunc,
                Func<string, IQCBatchBase> srcQueryIdentyFunc,
                Func<IQCBatchBase, bool> srcUpdateFunc)
            {
                // Each delegate is checked before any field is assigned, so a null delegate throws
                // ArgumentNullException naming that parameter and no instance is created. The
                // QCType argument itself is not checked.
                if (srcMatchTypeFunc == null)
                {
                    throw new ArgumentNullException("srcMatchTypeFunc");
                }

                if (srcQueryFunc == null)
                {
                    throw new ArgumentNullException("srcQueryFunc");
                }

                if (srcQueryIdentyFunc == null)
                {
                    throw new ArgumentNullException("srcQueryIdentyFunc");
                }

                if (srcUpdateFunc == null)
                {
                    throw new ArgumentNullException("srcUpdateFunc");
                }

                this.type = srcType;
                this.matchTypeFunc = srcMatchTypeFunc;
                this.queryFunc = srcQueryFunc;
                this.queryIdentyFun = srcQueryIdentyFunc;
                this.updateFunc = srcUpdateFunc;
            }

            public QCType Type
            {
                get
                {
                    return type;
                }
            }

            public Func<IQCBatchBase, bool> MatchTypeFunc
            {
                get
                {
                    return matchTypeFunc;
                }
            }

            public Func<string, InstrumentQCChannelType, int, IQCBatchBase> QueryFunc
            {
                get
                {
                    return queryFunc;
                }
            }

            public Func<string, IQCBatchBase> QueryIdentyFunc
            {
                get
                {
                    return queryIdentyFun;
                }
            }

            public Func<IQCBatchBase, bool> UpdateFunc
            {
                get
                {
                    return updateFunc;
                }
            }

            /// <summary>
            /// These fields are written only in the constructor.
            /// </summary>
            private QCType type;
            private Func<IQCBatchBase, bool> matchTypeFunc;
            private Func<string, InstrumentQCChannelType, int, IQCBatchBase> queryFunc;
            private Func<string, IQCBatchBase> queryIdentyFun;
            private Func<IQCBatchBase, bool> updateFunc;
        }

        /// <summary>
        /// 计算建议的复查指示
        /// </summary>
        /// <param name="tests">要复查的项目</param>
        /// <param name="patient">病人信息</param>
        /// <param name="options">规则选项</param>
        /// <param name="history">历史</param>
        /// <returns>是否计算成功</returns>
        private static bool CalcReexamInstructions(ITest[] tests, IPatient patient, RunRuleOptions options, ISampleHistory history)
        {
            // Declared outside the try so the finally block can log whatever values were reached
            // before a failure or exception.
            var isSuccess = false;
            ISpecialist specialist = null;
            ResultType testState = ResultType.None;
            var addRouteRes = false;
            List<string> instructions = null;
            try
            {
                // Only the first element drives the specialist, state and owner lookups below. A
                // null array, an empty array, or a null first element all end the call with false,
                // even if later elements are non-null.
                var test = tests == null ? null : tests.FirstOrDefault();
                if (test == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ApplicationHelper.CalcReexamInstructions: tests is null");
                    return false;
                }

                // Validity comes from the first test's owner and applies to every blood routine
                // entry built in the loop.
                var isInvalid = test.Owner.IsInvalid;

                // The specialist is chosen from the first test alone, wrapped in a one-element
                // array.
                specialist = ActiveSpecialistService.Instance.GetSpecialist(test.Type.GetReport(),
                                                                                        AnalyzerActivateService.Instance.InstrumentTypes,
                                                                                        new ITest[] { test });
                testState = test.State;

                var rcinfos = new List<RunReexamCheckInfo>();

                foreach(var t in tests)
                {
                    if (t == null)
                    {
                        continue;
                    }

                    var tt = t.Type;
                    if (tt == TestType.BloodRoutine)
                    {
                        // Holds the negation of the owner's answer, so it is true when the first
                        // test is not the owner's first blood routine test. It is computed from
                        // test rather than t, so every blood routine entry gets the same value.
                        var isFirstBloodRoutineTest = !test.Owner.IsFirstBloodRoutineTest(test);
                        // Example: a valid sample whose owner reports true for
                        // IsFirstBloodRoutineTest gives false here and then true, so the start
                        // node comes from the auto-audit service. An invalid sample always starts
                        // at "ForceMicroCheck".
                        var isFindActiveMicroCheck = !isInvalid && !isFirstBloodRoutineTest;
                        var startNodeId = isFindActiveMicroCheck ? ActiveSpecialistService.Instance.GetAutoAuditStartNodeId() : "ForceMicroCheck";
                        rcinfos.Add(new RunReexamCheckInfo(t, tt, isFindActiveMicroCheck, startNodeId));
                    }
                    else if (tt == TestType.Unknown)
                    {
                        // Unknown-type tests never search for an active micro check and always
                        // start at "ForceMicroCheck". Tests of any other type get no entry.
                        rcinfos.Add(new RunReexamCheckInfo(t, tt, false, "ForceMicroCheck"));
                    }
                }

                // A null list from the rule service is treated as failure. An empty list still
                // counts as success.
                instructions = RuleRouteService.Instance.RunReexamCheck(
                    rcinfos,
                    patient,
                    specialist,
                    options,
                    history);

                if (instructions == null)
                {
                    return false;
                }

                // The result of AddRoute does not affect the return value and appears only in the
                // failure log.
                addRouteRes = AddRoute(history.Routes);
                // in case instructions is empty, we mark this suggestion to user
                test.Owner.SetSuggestedRecheckInstructions(instructions);

                // Set only after the suggestions are stored. Exceptions are not caught here, so
                // they propagate but are still logged in the finally block with isSuccess false.
                isSuccess = true;

                return true;
            }
            finally
            {
                // Writes only when the call did not succeed. Test types are joined with "+", for
                // example "BloodRoutine+Unknown", and null elements are skipped.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "ApplicationHelper.CalcReexamInstructions:fail, patient is {0}, specialist is {1}, options is {2}, testState is {3}, instructions is {4}, isSuccess is {5} addRouteRes is {6}, testTypes is {7}",
                    patient,
                    specialist,
                    options,
                    testState,
                    instructions,
                    isSuccess,
                    addRouteRes,
                    tests == null ? string.Empty : string.Join("+", tests.Where(p => p != null).Select(p => p.Type).ToArray()));
            }
        }

        /// <summary>
        /// 获取质控基础类型的描述
        /// </summary>
        /// <param name="runType">质控基础类型</param>
        /// <returns>质控基础类型的描述</returns>
        private static string GetModeDisplayString(List<RunType> runType, string bloodmode, string saaMode)
        {
            // A null or empty list yields an empty string.
            if (runType == null || runType.Count <= 0)
            {
                return string.Empty;
            }

            List<string> text = new List<string>();
            foreach (var item in runType)
            {
                // Blood routine and SAA add text only when their mode string is non-empty, mapping
                // the mode to a resource id through AnalyzeModeWords.GetIds. Run types without a
                // case add nothing, and a repeated run type adds its text again.
                switch (item)
                {
                    case RunType.BloodRoutine:
                        if (!string.IsNullOrEmpty(bloodmode))
                        {
                            text.Add(ResManager.GetStrOrId(AnalyzeModeWords.GetIds(bloodmode)));
                        }
                        break;
                    case RunType.CRP:
                        text.Add(ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP"));
                        break;
                    case RunType.SAA:
                        if (!string.IsNullOrEmpty(saaMode))
                        {
                            text.Add(ResManager.GetStrOrId(AnalyzeModeWords.GetIds(saaMode)));
                        }
                        break;
                    case RunType.Smear:
                        text.Add(ResManager.GetStrOrId("IDS_STATE_SMEARING"));
                        break;
                    case RunType.HbA1c:
                        text.Add(ResManager.GetStrOrId("IDS_A1C_MODE_A1C"));
                        break;
                }
            }
            if (text.Count > 0)
            {
                // Example: [BloodRoutine, CRP] with a non-empty bloodmode joins the blood mode
                // text and the CRP text around the separator resource IDS_KEYBOARD_KEY_NUMPAD_ADD.
                return string.Join(ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD"), text);
            }
            // Reached when no entry produced text, for example a list holding only BloodRoutine
            // with an empty bloodmode.
            return string.Empty;
        }

        /// <summary>
        /// 记录不使用试管信息日志
        /// </summary>
        public static void RecordPutTubeOrderNoUseLog(ITubeOrder tubeOrder)
        {
            // Expects tubeOrder and its PatientInfo to be non-null. The detail holds twelve
            // label:value pairs across 24 placeholders. The last pair is the state label with the
            // fixed IDS_STATIC_CONSUMED_USEDNUM text rather than a value from the order.
            var userInfo = GetUserInfo(tubeOrder.CreateUser, false);
            //记录不使用试管信息
            string detailstr = string.Format("{0}:{1}, {2}:{3}, {4}:{5}, {6}:{7}, {8}:{9}, {10}:{11}, {12}:{13}, {14}:{15}, {16}:{17}, {18}:{19}, {20}:{21}, {22}:{23} ",
            ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"), tubeOrder.SampleID,
            ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO"), tubeOrder.PatientInfo.PatientID,
            ResManager.GetStrOrId("IDS_ANIMAL_TYPE"), tubeOrder.PatientInfo.AnimalType,
            ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME"), tubeOrder.PatientInfo.PatientName,
            ResManager.GetStrOrId("IDS_OWNER_NAME"), tubeOrder.PatientInfo.OwnerName,
            ResManager.GetStrOrId("IDS_TITLE_GENDER"), tubeOrder.PatientInfo.Gender,
             ResManager.GetStrOrId("IDS_TITLE_AGE"), tubeOrder.PatientInfo.Age,
            ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT"), EnumHelper.GetAgeTypeStr(tubeOrder.PatientInfo.AgeType),
            ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME"), tubeOrder.SampleTime,
            ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_TIME"), tubeOrder.SubmissionTime,
            ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_DOCTOR"), tubeOrder.Submiter,
            ResManager.GetStrOrId("IDS_TITLE_STATE"), ResManager.GetStrOrId("IDS_STATIC_CONSUMED_USEDNUM"));

            // The operator string and access level both come from the creator's user info. The
            // entry is titled with IDS_SAMPLE_SINGLE_ORDER.
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(userInfo), LogType.OtherLog, ResManager.GetStrOrId("IDS_SAMPLE_SINGLE_ORDER"), detailstr, LogHelper.GetAccessLevel(userInfo));
        }

        /// <summary>
        /// 记录校准关联内容记录
        /// </summary>
        public static void RecordConsitencySampleUseLog(AnalyzerResults results)
        {
            // Returns before the try, so this case writes neither a log entry nor the trace in
            // finally.
            if (results == null || results.Results == null)
            {
                return;
            }

            try
            {
                var split = ResManager.GetStrOrId("IDS_COMMA");
                var containerPos = results.TubePosition;
                // With no tube position, both rack and tube are passed to GetTubePosString as
                // null.
                var rackId = containerPos == null ? (int?)null : containerPos.RackID;
                var tubeId = containerPos == null ? (int?)null : containerPos.TubeID;
                // Only the first result supplies the operator. An empty Results collection makes
                // this index throw, and the catch below records that exception.
                var r = results.Results[0];
                // A null tester becomes an empty operator string.
                var operater = r.Tester == null ? string.Empty : r.Tester;
                var detail = string.Format("{0}:{1}, {2}:{3}, {4}:{5}, {6}:{7}, {8}:{9}",
                ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"), results.SampleInfo.SampleID,
                ResManager.GetStrOrId("IDS_WLT_TUBEPOS"), TubePosition.GetTubePosString(rackId, tubeId),
                ResManager.GetStrOrId("IDS_ANALYSE_TIME_INVALID_SAMPLE"), results.AnalyzeTime,
                ResManager.GetStrOrId("IDS_ANALYSIS_MODE"), AnalyzeModeWords.GetText(results.AnalyzeMode),
                ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT"), results.InstrumentName);

                // No access level is passed here, unlike the tube order log.
                UserLogger.RecordEvent(string.Empty, operater, LogType.OtherLog, ResManager.GetStrOrId("IDS_CONSISTENCY_TITLE"), detail);
            }
            catch (Exception ex)
            {
                // Every exception is recorded. Only those that ExceptionHelper classes as critical
                // are rethrown; all others are swallowed so the caller continues.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // Runs whenever the try was entered, whether or not the entry was written.
                GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.RecordConsitencySampleUseLog:finished, results is {0}", results);
            }
        }

        /// <summary>
        /// 按姓名查询库中的用户
        /// </summary>
        /// <param name="name">要查询的姓名</param>
        /// <returns>查询结果</returns>
        public static IUser QueryUser(string name)
        {
            IUserRepository reps = null;
            IUser queryRes = null;
            var isSuccess = false;
            try
            {
                // The repository is fetched before the name is checked, so the failure log can
                // show it even for an empty name. The cast throws if the factory returns an object
                // that does not implement IUserRepository.
                reps = (IUserRepository)RepositoryFactory.GetRepository(typeof(IUser));
                // A missing repository or a null or empty name returns null and is logged as a
                // failure.
                if (reps == null || string.IsNullOrEmpty(name))
                {
                    return null;
                }
                queryRes = reps.Query(name);

                // A name that matches no user also counts as a failure and is logged.
                isSuccess = queryRes != null;

                return queryRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                "ApplicationsHelper.QueryUser:fail, name is {0}, reps is {1}, queryRes is {2}, isSuccess is {3}.",
                    name,
                    reps,
                    queryRes,
                    isSuccess);
            }
        }

        /// <summary>
        /// 记录CellaVision通讯配置中字符编码方式修改的操作日志
        /// </summary>
        public static void RecordCellaVisionCommunicationConfigLog(string operater, int level, CellaVisionCommunicationConfig cfgOld, CellaVisionCommunicationConfig cfgNew)
        {
            // A null configuration on either side, or a null operator, writes nothing.
            if (cfgOld == null || cfgNew == null || operater == null)
            {
                return;
            }

            var detailsOld = cfgOld.Details;
            var detailsNew = cfgNew.Details;
            // When Details is null, or GetEncoding returns null, the encoding text below becomes
            // an empty string.
            var encodingOld = detailsOld == null ? null : CellaVisionConfigEncodingEntry.GetEncoding(detailsOld.EncodingAppConfigName);
            var encodingNew = detailsNew == null ? null : CellaVisionConfigEncodingEntry.GetEncoding(detailsNew.EncodingAppConfigName);
            var encodingStrOld = encodingOld == null ? string.Empty : ResManager.GetStrOrId(encodingOld.Ids);
            var encodingStrNew = encodingNew == null ? string.Empty : ResManager.GetStrOrId(encodingNew.Ids);

            var logInfo = string.Empty;
            var summaryText = ResManager.GetStrOrId("IDS_CV_CODEPAGE_LOG_SUMMARY");
            // The detail template receives the old encoding text first and the new one second. The
            // entry is written even when both are the same.
            var detailText = string.Format(ResManager.GetStrOrId("IDS_CV_CODEPAGE_LOG_DETAIL"), encodingStrOld, encodingStrNew);
            // The level argument fills the position that carries the access level in the tube
            // order log.
            UserLogger.RecordEvent(logInfo, operater, LogType.OtherLog, summaryText, detailText, level);
        }
    }
}
