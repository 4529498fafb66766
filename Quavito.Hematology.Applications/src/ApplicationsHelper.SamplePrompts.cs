/*
 * Builds, updates and removes the per-sample prompts (uncomplete, re-examination, revise-fail,
 * test-error) kept in the prompt repository, and provides lookups used elsewhere: instrument
 * names, users, localized parameter names and sample display fields. Prompt changes flow from
 * TryAddPromptWhenAutoReexamFail or UpdatePromptByReviseItem into AddSamplePrompt, which calls
 * CreatePromptInfo, which calls FillPromptInfo. GetQosItems turns a TestItems into run types at
 * each of these stages. Repository add, update and delete calls are made inside the shared
 * promptLock, but most queries run before taking it. Each prompt method writes a trace line in its
 * finally block, so early returns and exceptions are logged too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
#pragma warning disable IDE0060

namespace Quavito.Hematology.Applications
{
    internal static partial class ApplicationsHelper
    {
        /// <summary>
        /// Resolves a display name for a serial number, trying in turn the activated IVD's name,
        /// the instrument part split out by SerialNoHelper, and finally the serial number itself.
        /// </summary>
        public static string GetInstrumentName(string serialNo)
        {
            IIVD ivd = AnalyzerActivateService.Instance.GetIVD(serialNo);
            if (ivd == null || string.IsNullOrEmpty(ivd.Name))
            {
                string workstation;
                string instrumentNameByLocal;
                // Only reached when no IVD is registered or its name is empty; the workstation
                // part of the split is not used.
                if (SerialNoHelper.SplitToWorkstationInstrument(serialNo, out workstation, out instrumentNameByLocal))
                {
                    return instrumentNameByLocal;
                }
                return serialNo;
            }
            else
            {
                return ivd.Name;
            }
        }

        /// <summary>
        /// Records a ReviseFail prompt after an automatic re-examination fails, unless every run
        /// type in testItems is already listed in the sample's uncomplete prompt.
        /// </summary>
        public static void TryAddPromptWhenAutoReexamFail(IAnalyzer analyzer, ISample sample, TestItems testItems)
        {
            IPromptRepository reps = null;
            IPrompt uncompletePrompt = null;
            bool addSamplePromptRes = false;
            List<RunType> uncompleteItems = new List<RunType>();
            bool alreadyInuncompleteItems = false;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
                // The repository is fetched before the argument checks so that the finally log can
                // report it even when the method returns early.
                if (sample == null || testItems == null || reps == null)
                {
                    return;
                }

                lock (promptLock)
                {
                    uncompletePrompt = reps.Query(sample.Identifier, PromptType.UnComplete);
                }
                // With no uncomplete prompt, the empty list stays in place, so any non-empty
                // mergedItems counts as not yet covered.
                uncompleteItems = uncompletePrompt == null ? uncompleteItems : uncompletePrompt.Info.QosItems;

                List<RunType> mergedItems = GetQosItems(testItems);
                // All() is true on an empty sequence: when testItems has no RemainTestItemsString,
                // GetQosItems returns an empty list and the method returns without adding a
                // prompt.
                alreadyInuncompleteItems = mergedItems.All(t => uncompleteItems.Contains(t));
                if (alreadyInuncompleteItems)
                {
                    return;
                }

                // The prompt is placed at the sample's latest automatic tube position, and no
                // extra messages, external text or sample ID are passed.
                addSamplePromptRes = AddSamplePrompt(analyzer, sample, testItems, new List<PromptMessage>(), mergedItems, PromptType.ReviseFail, sample.GetLatestAutoTubePosition(), string.Empty, string.Empty);
            }
            finally
            {
                TraceLogger.RecordInfo("ApplicationsHelper.TryAddPromptWhenAutoReexamFail:finished, analyzer is {0}, sample is {1}, testItems is {2}, reps is {3}, uncompletePrompt is {4}, uncompleteItems is {5}, alreadyInuncompleteItems is {6}, addSamplePromptRes is {7}.",
                    analyzer, sample, testItems, reps, uncompletePrompt, string.Join("+", uncompleteItems), alreadyInuncompleteItems, addSamplePromptRes);
            }
        }

        /// <summary>
        /// After a revised test on a tube, trims the sample's uncomplete prompt down to the run
        /// types still remaining, then adds or removes the Reexam prompt depending on whether any
        /// test items have not started on the tube's analyzer.
        /// </summary>
        public static void UpdatePromptByReviseItem(ISample sample, ITube tube)
        {
            IPrompt uncompletePrompt = null, errPrompt = null;
            TestItems remainTestItemsInfo = null;
            List<RunType> oldUncompleteItems = new List<RunType>(), newUncompleteItems = new List<RunType>();
            bool deleteUncompletePromptRes = false, updateUncompletePromptInfoRes = false, updateUncompletePromptRes = false;

            TestItems waitRunTestItems = null;
            bool addReexamPromptRes = false, deleteReexamPromptRes = false;
            try
            {
                IPromptRepository reps = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
                if (sample == null || tube == null || reps == null)
                {
                    return;
                }

                IAnalyzer analyzer = tube.Analyzer;
                // Both prompts are read before any lock is taken; the later lock only covers the
                // writes.
                uncompletePrompt = reps.Query(sample.Identifier, PromptType.UnComplete);
                errPrompt = reps.Query(sample.Identifier, PromptType.Reexam);
                remainTestItemsInfo = sample.RemainTestItemsInfo;

                if (uncompletePrompt != null)
                {
                    oldUncompleteItems = uncompletePrompt.Info.QosItems;
                    // Keeps only the old items that are still remaining; for example, old
                    // [BloodRoutine, Smear] with only a smear mode left gives [Smear]. Intersect
                    // also drops repeated entries, and the sort gives a stable order for the
                    // comparison below.
                    newUncompleteItems = oldUncompleteItems.Intersect(GetQosItems(remainTestItemsInfo)).ToList();
                    newUncompleteItems.Sort();
                    lock (promptLock)
                    {
                        // An empty intersection means nothing recorded as uncomplete is still
                        // pending, so the whole prompt is deleted instead of being updated.
                        if (newUncompleteItems.Count <= 0)
                        {
                            deleteUncompletePromptRes = reps.Delete(uncompletePrompt);
                        }
                        else if (!CollectionAdditory.UniqueCollectionEquals(oldUncompleteItems, newUncompleteItems))
                        {
                            // Runs only when the item set has changed; the create time is reset so
                            // the narrowed prompt shows as new, and the prompt is then saved.
                            PromptInfo uncompletePromptInfo = uncompletePrompt.Info;
                            uncompletePromptInfo.CreateTime = DateTimeHelper.Now;
                            uncompletePromptInfo.QosItems = newUncompleteItems;
                            updateUncompletePromptInfoRes = uncompletePrompt.UpdatePromptInfo(uncompletePromptInfo);
                            updateUncompletePromptRes = reps.Update(uncompletePrompt);
                        }
                    }
                }

                // add error prompt when not running test items exists 
                waitRunTestItems = AnalyzeService.Instance.GetRemainingNotStartedTestItems(tube.Analyzer, sample);
                // Non-empty modes means some items have not started yet, so a Reexam prompt is
                // created or refreshed at this tube's position.
                List<string> modes = waitRunTestItems.RemainTestItems;
                if (modes.Count > 0)
                {
                    List<RunType> qosItems = GetQosItems(waitRunTestItems);
                    // The prompt's Mode and device settings come from the sample's full remaining
                    // items, while its run types come only from the items that have not started.
                    addReexamPromptRes = AddSamplePrompt(analyzer, sample, remainTestItemsInfo, new List<PromptMessage>(), qosItems, PromptType.Reexam, tube.Position, string.Empty, string.Empty);
                }
                else
                {
                    lock (promptLock)
                    {
                        deleteReexamPromptRes = errPrompt == null || reps.Delete(errPrompt);//如果已经不存在就视为操作成功
                    }
                }
            }
            finally
            {
                TraceLogger.RecordInfo("ApplicationsHelper.UpdatePropmtByReviseItem:finished, sample is {0}, tube is {1}, uncompletePrompt is {2}, errPrompt is {3}, testItems is {4}, oldUncompleteItems is {5}, newUncompleteItems is {6}, deleteUncompletePromptRes is {7}, updateUncompletePromptInfoRes is {8}, updateUncompletePromptRes is {9}, waitRunTestItems is {10}, addReexamPromptRes is {11}, deleteReexamPromptRes is {12}.",
                    sample, tube, uncompletePrompt, errPrompt, remainTestItemsInfo, string.Join("+", oldUncompleteItems), string.Join("+", newUncompleteItems), deleteUncompletePromptRes, updateUncompletePromptInfoRes, updateUncompletePromptRes, waitRunTestItems, addReexamPromptRes, deleteReexamPromptRes);
            }
        }

        /// <summary>
        /// Creates or overwrites the sample's single prompt of promptType. Returns false when
        /// CreatePromptInfo gives null, otherwise the result of the repository add or update.
        /// </summary>
        public static bool AddSamplePrompt(IAnalyzer analyzer, ISample sample, TestItems items,
        List<PromptMessage> internalPromptMessages, List<RunType> qos,
        PromptType promptType, TubePosition pos, string externalMsg, string sampleId)
        {
            bool isSuccess = false;
            PromptInfo info = null;
            try
            {
                info = CreatePromptInfo(analyzer, sample, items, internalPromptMessages,
                                        qos, promptType, pos, externalMsg, sampleId);
                if (null == info)
                {
                    return false;
                }

                IPromptRepository reps = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
                // A null sample leaves prompt null, so a new prompt is always added in that case.
                IPrompt prompt = null;//先查询
                if (sample != null)
                {
                    prompt = reps.Query(sample.Identifier, promptType);
                }

                // The existence query runs outside the lock, so the add-or-update decision rests
                // on a read made before locking.
                lock (promptLock)
                {
                    if (prompt == null)
                    {
                        prompt = PromptFactory.Instance.Create(promptType, info);
                        isSuccess = reps.Add(prompt);
                        // The return inside the lock still runs the finally block, so the
                        // new-prompt path is logged too.
                        return isSuccess;
                    }
                    else
                    {
                        prompt.UpdatePromptInfo(info);
                        isSuccess = reps.Update(prompt);
                    }
                }
                return isSuccess;
                
            }
            finally
            {
                TraceLogger.RecordInfo("ApplicationsHelper.AddSamplePrompt:finished, analyzer is {0}, sample is {1}, items is {2}, qos is {3}, promptType is {4}, pos is {5}, msg is {6}, info is {7}, sampleId is {8}, isSuccess is {9}.",
                    analyzer, sample, items, qos, promptType, pos, externalMsg, info, sampleId, isSuccess);
            }

        }

        /// <summary>
        /// Builds the PromptInfo for a new prompt, or returns null when there is nothing to show or
        /// the sample falls outside the work day.
        /// </summary>
        public static PromptInfo CreatePromptInfo(IAnalyzer analyzer, ISample sample, TestItems items,
        List<PromptMessage> internalPromptMessages, List<RunType> qos, PromptType promptType,
        TubePosition pos, string externalMsg, string sampleId)
        {
            bool inWorkDay = false;
            try
            {
                if (null == analyzer)
                {
                    return null;
                }
                if (null == pos)
                {
                    return null;
                }
                if (null == internalPromptMessages)
                {
                    return null;
                }
                // A prompt needs either run types or some text; for example, empty qos, an empty
                // externalMsg and messages whose Msg values are all empty join to an empty string,
                // so null is returned.
                if ((qos == null || qos.Count == 0) && string.IsNullOrEmpty(externalMsg + string.Join("", internalPromptMessages.Select(p => p.Msg))))//qos和prompt没有数据时返回null
                {
                    return null;
                }

                // The sample is cast to IRuleProcessDataAccessor to reach its SampleInfo; without
                // a SampleInfo the work-day check is skipped and the sampleId argument is used as
                // the sample ID.
                SampleInfo sampleInfo = sample == null ? null : ((IRuleProcessDataAccessor)sample).SampleInfo;
                if (sampleInfo != null)
                {
                    // A sample whose CreateTime is not in the work day, as judged by InWorkDay,
                    // gets no prompt.
                    inWorkDay = InWorkDay(sampleInfo.CreateTime);
                    if (!inWorkDay)
                    {
                        return null;
                    }
                }

                PromptInfo info = new PromptInfo();
                info.FlowLineIdentifiers = new List<string> { analyzer.Identifier };
                info.SampleIdentify = sample != null ? sample.Identifier : string.Empty;
                info.SampleID = sampleInfo != null ? sampleInfo.SampleID : sampleId;
                // The serial number and tube position are derived by PromptInfo helpers from the
                // sample info and tube position; the rack string is taken from the position
                // itself.
                info.SerialNo = PromptInfo.GetSerialNo(sampleInfo);
                info.RackID = pos.GetRackString();

                info.TubePos = PromptInfo.GetTubePosition(pos);

                FillPromptInfo(analyzer, items, internalPromptMessages, qos, info, promptType, externalMsg);

                return info;
            }
            finally
            {
                TraceLogger.RecordInfo("ApplcationsHelper.GetPromptInfo:finish, sample is {0}, inWorkDay is {1}, analyzer is {2}, pos is {3}, msg is {4}.", sample, inWorkDay, analyzer, pos, externalMsg);
            }
        }

        /// <summary>
        /// Copies run types and test-item settings onto info, then fills Reason and Suggest
        /// according to the prompt type. Prompt types with no case below keep whatever Reason and
        /// Suggest info already has.
        /// </summary>
        public static void FillPromptInfo(IAnalyzer analyzer, TestItems items,
        List<PromptMessage> internalPromptMessages, List<RunType> qos, PromptInfo info,
        PromptType promptType, string externalMsg)
        {
            // A null qos leaves the existing QosItems unchanged instead of clearing them.
            if (qos != null)
            {
                info.QosItems = qos;
            }

            if (items != null)
            {
                info.DevicePolicy = items.DevicePolicy;
                info.Dilute = items.Dilute;
                info.MultiQuantity = items.MultiQuantity;
                info.Mode = items.RemainTestItemsString;
            }

            if (internalPromptMessages == null)
            {
                internalPromptMessages = new List<PromptMessage>();
            }
            // The blood-routine and smear mode strings are read from info.Mode, so they are empty
            // when items was null and Mode was never set.
            var modeDisplayString = GetModeDisplayString(info.QosItems,
            AnalyzeModeWords.GetMode(info.Mode, AnalyzeModeGroup.BloodRoutine),
            AnalyzeModeWords.GetMode(info.Mode, AnalyzeModeGroup.Smear));
            switch (promptType)
            {
                case PromptType.UnComplete:
                    {
                        var reason = string.Empty;
                        var suggest = string.Empty;
                        // The caller's external message is added as one more message, with a
                        // suggestion only when its text is non-empty; PromptService merges it with
                        // the internal messages into the final reason and suggestion.
                        var errorMsg = new PromptMessage(externalMsg, string.IsNullOrEmpty(externalMsg) ? string.Empty : GetUnfinishedPromptSuggest(analyzer, info.RackID));
                        PromptService.Instance.GetFinalUnCompleteReasonAndSuggest(
                            internalPromptMessages.Concat(new List<PromptMessage> { errorMsg }),
                            modeDisplayString, out reason, out suggest);
                        info.Reason = reason;
                        info.Suggest = suggest;
                        break;
                    }
                case PromptType.Reexam:
                    {
                        info.Reason = string.Format(
                                                        ResManager.GetStrOrId("IDS_PROMPT_RELOAD_REASON"),
                                                        modeDisplayString);
                        info.Suggest = GetUnfinishedPromptSuggest(analyzer, info.RackID);
                        break;
                    }
                case PromptType.ReviseFail:
                    {
                        // The changed-instrument text and the mode text are joined with a space,
                        // skipping whichever is empty; for example, an empty instrument string
                        // leaves just the mode text.
                        var faildMsgs = new string[] { ResManager.GetStrOrId(RerunDevicePolicyHelper.GetChangeInstrumentIds(info.DevicePolicy)), modeDisplayString };
                        var faildDevice = string.Join(" ", faildMsgs.Where(p => !string.IsNullOrEmpty(p)));
                        info.Reason = string.Format(
                                                        ResManager.GetStrOrId("IDS_PROMPT_REEXAM_FAIL_REASON"),
                                                        faildDevice,
                                                        ResManager.GetStrOrId("IDS_FLOW_LINE_CMD_DENIED")
                                                        );
                        info.Suggest = string.Format(ResManager.GetStrOrId("IDS_PROMPT_REEXAM_FAIL_SUGGEST"));
                        break;
                    }
                // The external message becomes the reason as is, with a fixed localized
                // suggestion.
                case PromptType.TestError:
                    {
                        info.Reason = externalMsg;
                        info.Suggest = string.Format(ResManager.GetStrOrId("IDS_PROMPT_SAMPLE_ABNORMAL_SUGGEST"));
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps the remaining test-items string to run types by asking AnalyzeModeWords for the
        /// blood-routine and smear mode groups. A non-empty match adds the matching run type.
        /// </summary>
        public static List<RunType> GetQosItems(TestItems items)
        {
            List<RunType> qos = new List<RunType>();
            // Null items or an empty remaining string gives an empty list, which the callers treat
            // as no run types.
            if (null == items || string.IsNullOrEmpty(items.RemainTestItemsString))
            {
                return qos;
            }

            string mode = items.RemainTestItemsString;
            string cbcMode = string.Empty;
            cbcMode = AnalyzeModeWords.GetMode(mode, AnalyzeModeGroup.BloodRoutine);
            if (!string.IsNullOrEmpty(cbcMode))
            {
                qos.Add(RunType.BloodRoutine);
            }

            cbcMode = AnalyzeModeWords.GetMode(mode, AnalyzeModeGroup.BloodRoutine);
            if (!string.IsNullOrEmpty(cbcMode))
            {
                qos.Add(RunType.BloodRoutine);
            }

            cbcMode = AnalyzeModeWords.GetMode(mode, AnalyzeModeGroup.Smear);
            if (!string.IsNullOrEmpty(cbcMode))
            {
                qos.Add(RunType.Smear);
            }

            cbcMode = AnalyzeModeWords.GetMode(mode, AnalyzeModeGroup.BloodRoutine);
            if (!string.IsNullOrEmpty(cbcMode))
            {
                qos.Add(RunType.BloodRoutine);
            }

            cbcMode = AnalyzeModeWords.GetMode(mode, AnalyzeModeGroup.BloodRoutine);
            if (!string.IsNullOrEmpty(cbcMode))
            {
                qos.Add(RunType.BloodRoutine);
            }

            return qos;
        }

        /// <summary>
        /// Looks up a user by name and returns its UserInfo, or null when no user is found.
        /// </summary>
        public static UserInfo GetUserInfo(string name, bool getDefault)
        {
            IUser itemUser = null;
            IUserRepository rep = (IUserRepository)RepositoryFactory.GetRepository(typeof(IUser));

            // A null or empty name skips the lookup, so only the default user can be returned.
            if (!string.IsNullOrEmpty(name))
                itemUser = rep.Query(name);

            if (itemUser == null)
            {
                // With getDefault set, a missing user falls back to the account named "admin".
                if (getDefault)
                    itemUser = rep.Query("admin");
            }
            if (itemUser != null)
                return itemUser.UserInfo;
            else
                return null;

        }

        /// <summary>
        /// Returns null for an empty identifier or a missing prompt repository instead of querying.
        /// </summary>
        public static IPrompt QuerySamplePrompt(string identifier, PromptType type)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return null;
            }

            IPromptRepository rep = RepositoryFactory.GetRepository(typeof(IPrompt)) as IPromptRepository;
            if (rep == null)
            {
                return null;
            }

            return rep.Query(identifier, type);
        }

        /// <summary>
        /// Builds a map from each micro-check parameter name key to its localized text, using the
        /// resource ID as a fallback when GetStrOrId finds no string.
        /// </summary>
        public static Dictionary<string, string> GetMicParaMultiDic()
        {
            var result = new Dictionary<string, string>();
            foreach (var item in MicroCheckParaNameWords.ParamIdsMap.Keys)
                result.Add(item, ResManager.GetStrOrId(MicroCheckParaNameWords.ParamIdsMap[item]));
            return result;
        }

        /// <summary>
        /// Projects a sample summary into display fields, with one entry per effective report type
        /// in each per-report dictionary. Returns null for a null sample.
        /// </summary>
        public static SampleDisplayFields CreateSampleDisplayFields(ISampleSummary sample)
        {
            SampleDisplayFields result = null;
            if (sample != null)
            {
                List<ReportSummary> effectiveReports = sample.EffectiveReports;
                // A null report list is treated as empty, so the per-report dictionaries are empty
                // instead of the projection throwing.
                effectiveReports = effectiveReports == null ? new List<ReportSummary>() : effectiveReports;
                // ToDictionary throws if two effective reports share a Type. TubePos is keyed the
                // same way as the dictionary returned by GetLatestTestSummary(true), and each
                // entry rebuilds a TubePosition from the summary's rack and tube fields.
                result = new SampleDisplayFields()
                {
                    ReportStates = effectiveReports.ToDictionary(r => r.Type, r => r.State),
                    ReportAuditState = effectiveReports.ToDictionary(r => r.Type, r => SampleOperateService.Instance.GetSampleAutitState(sample, r.Type, LisActivateService.Instance.ActiveLis)),
                    SampleID = sample.SampleID,
                    PatientName = sample.PatientName,
                    PatientLastName = sample.PatientLastName,
                    AnimalType = sample.AnimalType,
                    OwnerName = sample.OwnerName,
                    CreateTime = sample.CreateTime,
                    SerialNo = sample.SerialNo,
                    IsDanger = sample.IsDanger,
                    EmergencyState = sample.EmergencyState,
                    TubePos = sample.GetLatestTestSummary(true).ToDictionary(p => p.Key, p => new TubePositionDto(p.Value.ReportType, new TubePosition(p.Value.RackID, p.Value.TubeID, p.Value.RackCode, p.Value.RackIdentifier), p.Value.AnalyzeTime)),
                    PatientID = sample.PatientID,
                    ReportTransmitState = effectiveReports.ToDictionary(r => r.Type, r => r.TransmitState),
                    IsDirectTransmitQC = sample.IsDirectTransmitQC,
                    SampleAlertFlag = SampleOperateService.Instance.GetSampleAlertFlags(sample),
                    SamplePrintState = sample.SamplePrintState,
                    ReportPrintState = effectiveReports.ToDictionary(r => r.Type, r => r.PrintState),
                    ReportTatState = effectiveReports.ToDictionary(r => r.Type, r => r.TATState),
                    ReportTypes = effectiveReports.Select(t => t.Type).ToList(),
                };
            }
            return result;
        }
    }
}
