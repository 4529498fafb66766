/*
 * Builds, copies and compares the service data objects used for sample queries, audit rules and
 * tube handling. The Clone extensions copy query objects field by field and call each other for
 * nested conditions, so a cloned PageSearch or DBQueryCondition does not share its nested
 * condition objects or its lists with the source. The Create methods return objects whose strings
 * are empty and whose collections are empty rather than null. The retrospect factories start from
 * CreateEmptyDBQueryCondition and then narrow the states and filters. The remaining methods are
 * small rules over sample IDs, tube positions and flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CommonTypes.SampleManagement;

namespace Quavito.Hematology.LabXpertServices
{
    public static class ServiceClientsExtension
    {
        private const string GreaterStr = ">";

        /// <summary>
        /// Null in gives null out, so callers can clone optional conditions without checking first.
        /// </summary>
        public static PageSearchCondition Clone(this PageSearchCondition src)
        {
            if (ReferenceEquals(src, null))
            {
                return null;
            }

            return new PageSearchCondition
            {
                CurQueryPageNum = src.CurQueryPageNum,
                CurQueryTotalPageCount = src.CurQueryTotalPageCount,
                CurQueryTotalRecordCount = src.CurQueryTotalRecordCount,
                PerPageCount = src.PerPageCount
            };
        }

        public static PageSearch Clone(this PageSearch src)
        {
            if (ReferenceEquals(src, null))
            {
                return null;
            }

            // Condition goes through the PageSearchCondition clone, so the copy and the source can
            // change paging independently.
            return new PageSearch
            {
                Condition = Clone(src.Condition),
                CurSearchGuid = src.CurSearchGuid,
            };
        }

        /// <summary>
        /// Copies LotNo, so the clone compares equal to its source under
        /// QCRetrospectQueryConditionComparer.
        /// </summary>
        public static QCRetrospectQueryCondition Clone(this QCRetrospectQueryCondition src)
        {
            if (ReferenceEquals(src, null))
            {
                return null;
            }

            return new QCRetrospectQueryCondition
            {
                LotNo = src.LotNo,
            };
        }

        public static ReagentRetrospectQueryCondition Clone(this ReagentRetrospectQueryCondition src)
        {
            if (ReferenceEquals(src, null))
            {
                return null;
            }

            return new ReagentRetrospectQueryCondition
            {
                RegType = src.RegType,
                LotNo = src.LotNo
            };
        }

        /// <summary>
        /// Starts from an all-empty query and limits it to the nine states from
        /// GetDefaultQueryConditionSampleStates. It attaches the given QC condition by reference,
        /// not as a copy. A null filter array gives a null FilterIvds, while an empty array gives
        /// an empty list.
        /// </summary>
        public static DBQueryCondition CreateQCRetrospectCondition(QCRetrospectQueryCondition qcretrospectCondition, string[] fielterIvds)
        {
            DBQueryCondition condition = CreateEmptyDBQueryCondition();
            condition.State = GetDefaultQueryConditionSampleStates().ToList();
            condition.QCRetrospectCondition = qcretrospectCondition;
            condition.FilterIvds = fielterIvds == null ? null : fielterIvds.ToList();
            return condition;
        }

        
        /// <summary>
        /// Takes the same steps as CreateQCRetrospectCondition but sets the reagent condition. The
        /// QC condition stays the empty one, with an empty LotNo, from CreateEmptyDBQueryCondition.
        /// </summary>
        public static DBQueryCondition CreateReagentRetrospectCondition(ReagentRetrospectQueryCondition reagentRetrospectCondition, string[] fielterIvds)
        {
            DBQueryCondition condition = CreateEmptyDBQueryCondition();
            condition.State = GetDefaultQueryConditionSampleStates().ToList();
            condition.ReagentRetrospectCondition = reagentRetrospectCondition;
            condition.FilterIvds = fielterIvds == null ? null : fielterIvds.ToList();
            return condition;
        }

        public static DBQueryCondition Clone(this DBQueryCondition src)
        {
            if (ReferenceEquals(src, null))
            {
                return null;
            }

            // Each list or array is rebuilt as a new one holding the same elements. Adding to or
            // removing from the copy's State, SortColumns, FilterIvds, ReportTypes or
            // ParamConditon therefore leaves the source untouched. A null collection stays null.
            return new DBQueryCondition
            {
                Condition = Clone(src.Condition),
                CurSearchGuid = src.CurSearchGuid,
                Auditer = src.Auditer,
                Department = src.Department,
                Diagnosis = src.Diagnosis,
                FilterIvds = src.FilterIvds == null ? null : (from ivd in src.FilterIvds select ivd).ToList(),
                IsBackground = src.IsBackground,
                IsDesc = src.IsDesc,
                IsResearchSample = src.IsResearchSample,
                IsFamilyNameFirst = src.IsFamilyNameFirst,
                PatientID = src.PatientID,
                PatientLastName = src.PatientLastName,
                PatientName = src.PatientName,
                Remark = src.Remark,
                SampleID = src.SampleID,
                SerialNumber = src.SerialNumber,
                SortColumns = src.SortColumns == null ? null : (from c in src.SortColumns select c).ToList(),
                Submiter = src.Submiter,
                Tester = src.Tester,
                ContainsMicroCheck = src.ContainsMicroCheck,
                EndDateTime = src.EndDateTime,
                ItemType = src.ItemType,
                StartDateTime = src.StartDateTime,
                State = src.State == null ? null : (from s in src.State select s).ToList(),
                ParamConditon = src.ParamConditon == null ? null : (from p in src.ParamConditon select p).ToArray(),
                QCRetrospectCondition = src.QCRetrospectCondition == null ? null : (QCRetrospectQueryCondition)src.QCRetrospectCondition.Clone(),
                ReagentRetrospectCondition = src.ReagentRetrospectCondition == null ? null : (ReagentRetrospectQueryCondition)src.ReagentRetrospectCondition.Clone(),
                ReportTypes = src.ReportTypes == null ? null : (from r in src.ReportTypes select r).ToList(),
                InnerFlagAlarmExpression = src.InnerFlagAlarmExpression,
                AnimalType = src.AnimalType,
                OwnerName = src.OwnerName
            };
        }

        /// <summary>
        /// A new array is built on each call, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        internal static SampleState[] GetDefaultQueryConditionSampleStates()
        {
            return new SampleState[]
                {
                    SampleState.WaitManualAudit,
                    SampleState.AutoAudited,
                    SampleState.ManualAudited,
                    SampleState.MicroCheckAudited,
                    SampleState.WaitMicroCheckAudit,
                    SampleState.Reported,
                    SampleState.UnCompleted,
                    SampleState.UnCompletedAudited,
                    SampleState.UnCompletedReported,
                };
        }

        /// <summary>
        /// Used by CreateEmptyDBQueryCondition, so an empty query still carries a QC condition
        /// object, with LotNo empty rather than null.
        /// </summary>
        internal static QCRetrospectQueryCondition CreateEmptyQCRetrospectCondition()
        {
            return new QCRetrospectQueryCondition
            {
                LotNo = string.Empty,
            };
        }

        /// <summary>
        /// Text filters are empty strings and collections are empty, not null, so code filling in
        /// the query can add to them directly. IsBackground, ContainsMicroCheck and both date
        /// bounds are null, and ItemType is None. State starts empty, and the retrospect factories
        /// replace it with the default states.
        /// </summary>
        internal static DBQueryCondition CreateEmptyDBQueryCondition()
        {
            return new DBQueryCondition
            {
                Auditer = string.Empty,
                Department = string.Empty,
                Diagnosis = string.Empty,
                FilterIvds = new List<string>(),
                IsBackground = null,
                IsDesc = false,
                IsResearchSample = false,
                ParamConditon = new ParamQueryCondition[0],
                PatientID = string.Empty,
                PatientLastName = string.Empty,
                PatientName = string.Empty,
                QCRetrospectCondition = CreateEmptyQCRetrospectCondition(),
                Remark = string.Empty,
                SampleID = string.Empty,
                SerialNumber = string.Empty,
                SortColumns = new List<SampleOrderField>(),
                Submiter = string.Empty,
                Tester = string.Empty,
                ContainsMicroCheck = null,
                EndDateTime = null,
                ItemType = ItemType.None,
                StartDateTime = null,
                State = new List<SampleState>(),
                ReportTypes = new List<ReportType>(),
                InnerFlagAlarmExpression = string.Empty,
            };
        }

        /// <summary>
        /// Returns a hints model with an empty rule list and empty parameter and alert arrays.
        /// </summary>
        public static SpecialistHintsModel CreateEmptySpecialistHintsModel()
        {
            return new SpecialistHintsModel
            {
                HintRules = new List<SpecialistHintModel>(),
                SupportParameters = new string[0],
                SupportAlerts = new CommonTypes.AbnormalAlert[0],
            };
        }

        /// <summary>
        /// Auto audit is allowed exactly when UseReexamOnly is false, and a null model reports
        /// false. SetAllowAutoAudit writes the inverse, so setting true and then reading gives
        /// true.
        /// </summary>
        public static bool AllowAutoAudit(this AutoAuditRulesModel model)
        {
            return model != null && !model.UseReexamOnly;
        }

        public static void SetAllowAutoAudit(this AutoAuditRulesModel model, bool allowAutoAudit)
        {
            // A null model is ignored rather than throwing.
            if (model != null)
            {
                model.UseReexamOnly = !allowAutoAudit;
            }
        }

        /// <summary>
        /// Returns a new list holding the same prompts, so the caller can change it without
        /// touching the model. Returns null when either the model or its list is null.
        /// </summary>
        public static List<PromptModel> GetTodayPromptInfos(this PromptCollectionModel model)
        {
            List<PromptModel> prompts = model == null ? null : model.TodayPromptInfos;
            if (prompts != null)
            {
                return prompts.ToList();
            }

            return null;
        }

        /// <summary>
        /// Two arrays are equal when CollectionAdditory.UniqueCollectionEquals accepts their Type
        /// values. In addition, for each collection in obj1, the first collection in obj2 with the
        /// same Type must have Items that CollectionAdditory.OrderEqualsIncludingNull finds equal.
        /// </summary>
        public static bool AreEqual(ShortcutFieldItemCollection[] obj1, ShortcutFieldItemCollection[] obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            if (!CollectionAdditory.UniqueCollectionEquals(from o in obj1 select o.Type, from o in obj2 select o.Type))
            {
                return false;
            }

            foreach (ShortcutFieldItemCollection collection1 in obj1)
            {
                Applications.ShortcutField field = collection1.Type;
                // This lookup runs only after the Type comparison above has passed.
                ShortcutFieldItemCollection collection2 = obj2.FirstOrDefault(o => o.Type == field);
                if (!CollectionAdditory.OrderEqualsIncludingNull(collection1.Items, collection2.Items))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the shared fields set by FillDefaultValues are filled in; nothing specific to
        /// exclusion is set.
        /// </summary>
        public static ExcludeCondition CreateEmptyExcludeCondition()
        {
            ExcludeCondition condition = new ExcludeCondition();
            FillDefaultValues(condition);
            return condition;
        }

        /// <summary>
        /// After the shared defaults are set, both age limits are cleared with unit None, Gender is
        /// empty and Visit is First.
        /// </summary>
        public static IncludeCondition CreateEmptyIncludeCondition()
        {
            IncludeCondition condition = new IncludeCondition();
            FillDefaultValues(condition);

            condition.AgeLowerLimit = null;
            condition.AgeLowerLimitUnit = CommonTypes.AgeType.None;
            condition.AgeUpperLimit = null;
            condition.AgeUpperLimitUnit = CommonTypes.AgeType.None;
            condition.Gender = string.Empty;
            condition.Visit = CommonTypes.VisitType.First;
            return condition;
        }

        /// <summary>
        /// The nested Include and Exclude conditions come from the two factories above. A new rule
        /// is therefore disabled, and its filters, lists and texts are empty but not null
        /// throughout.
        /// </summary>
        public static RuleCtrModel CreateEmptyRuleCtrModel()
        {
            RuleCtrModel model = new RuleCtrModel();
            FillDefaultValues(model);
            model.DeltaCheckExpression = new List<ParamDeltaCheckModel>();
            model.Enable = false;
            model.Exclude = CreateEmptyExcludeCondition();
            model.IgnoreFlag = new List<CommonTypes.AbnormalAlert>();
            model.IgnoreParamRange = new List<string>();
            model.Include = CreateEmptyIncludeCondition();
            model.InnerFlagExpression = string.Empty;
            model.InnerParameterExpression = string.Empty;
            model.LogicalRelation1 = string.Empty;
            model.LogicalRelation2 = string.Empty;
            model.Msg = string.Empty;
            model.Name = string.Empty;
            model.RecheckInstruction = string.Empty;
            return model;
        }

        /// <summary>
        /// Two tubes are the same only if both have a non-empty rack identifier and a tube ID, and
        /// these match. Example: two positions on rack "A1" with no tube ID give false here, while
        /// AreEqual on TubePosition counts them equal if their other fields match.
        /// </summary>
        public static bool IsSameTube(TubePosition tube1, TubePosition tube2)
        {
            if (tube1 == null || tube2 == null)
            {
                return false;
            }

            string rack1 = tube1.RackIdentifier;
            int? position1 = tube1.TubeID;
            string rack2 = tube2.RackIdentifier;
            int? position2 = tube2.TubeID;
            if (string.IsNullOrEmpty(rack1) || string.IsNullOrEmpty(rack2) || position1 == null || position2 == null)
            {
                return false;
            }

            return position1 == position2 && rack1 == rack2;
        }

        /// <summary>
        /// Samples match on identifier, sample ID, suggested sample ID, TubePos and analysis time.
        /// The dispatch tube position is compared field by field through AreEqual on TubePosition.
        /// </summary>
        public static bool AreEqual(AbnormalSampleModel obj1, AbnormalSampleModel obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            return obj1.Identifier == obj2.Identifier && obj1.SampleId == obj2.SampleId && obj1.SuggestSampleId == obj2.SuggestSampleId 
                && AreEqual(obj1.DispatchTubePosition, obj2.DispatchTubePosition) && obj1.TubePos == obj2.TubePos && obj1.AnalyzeTime == obj2.AnalyzeTime;
        }

        /// <summary>
        /// Unlike IsSameTube, this counts two null positions as equal, and positions with null or
        /// empty fields as equal when all four fields match.
        /// </summary>
        public static bool AreEqual(TubePosition obj1, TubePosition obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            return obj1.RackID == obj2.RackID && obj1.TubeID == obj2.TubeID && obj1.RackCode == obj2.RackCode && obj1.RackIdentifier == obj2.RackIdentifier;
        }

        /// <summary>
        /// Combines four flags with bitwise OR into one value. A caller can test a parameter's flag
        /// against it with a bitwise AND.
        /// </summary>
        public static ParamFlag NeedKeepFlag()
        {
            return ParamFlag.Corrected | ParamFlag.MicroCheckCorrectModify | ParamFlag.MicroCheckCorrectAdd | ParamFlag.MergeAdd;
        }

        /// <summary>
        /// Falls back to SerialNo when Name is null or empty. A null IVDInfo gives an empty string.
        /// </summary>
        public static string GetIvdNameByIVDInfo(IVDInfo ivdInfo)
        {
            if (ivdInfo == null)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(ivdInfo.Name))
            {
                return ivdInfo.Name;
            }
            return ivdInfo.SerialNo;
        }

        /// <summary>
        /// Example: "Invalid_3", "inv.12" and "0" are not valid, while "00" and "12" are.
        /// </summary>
        public static bool IsSampleIDValid(string sampleID)
        {
            return !IsSampleInvalidIgnoreCase(sampleID) && !IsBackground(sampleID);
        }

        /// <summary>
        /// Both prefixes are checked with the invariant culture and ignore case, so "INVALID" and
        /// "inv." also match.
        /// </summary>
        public static bool IsSampleInvalidIgnoreCase(string sampleID)
        {
            return sampleID.StartsWith("Invalid", StringComparison.InvariantCultureIgnoreCase) || sampleID.StartsWith("Inv.", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Only the exact string "0" counts as background; "00" and " 0" do not.
        /// </summary>
        public static bool IsBackground(string sampleID)
        {
            return sampleID == "0";
        }

        /// <summary>
        /// Throws ArgumentNullException for null. Otherwise sets the text filters to empty strings
        /// and the departments to an empty list, and clears both rack ID limits.
        /// </summary>
        private static void FillDefaultValues(RuleCondition condition)
        {
            if (condition==null)
            {
                throw new ArgumentNullException("condition");
            }

            condition.Depts = new List<string>();
            condition.DiagnosisInfo = string.Empty;
            condition.PatientArea = string.Empty;
            condition.PatientType = string.Empty;
            condition.Remarks = string.Empty;
            condition.SpecimenType = string.Empty;
            condition.SampleIdLower = string.Empty;
            condition.SampleIdUpper = string.Empty;
            condition.RackIdLower = null;
            condition.RackIdUpper = null;
        }

        /// <summary>
        /// Throws ArgumentNullException for null, and otherwise resets both rates to zero.
        /// </summary>
        private static void FillDefaultValues(RuleRunStatist stat)
        {
            if (stat == null)
            {
                throw new ArgumentNullException("stat");
            }

            stat.PassRate = 0.0;
            stat.UsedRate = 0.0;
        }
    }
}
