/*
 * Turns a BloodRoutineRuleModelDetails into a flat list of string-keyed dictionaries and rebuilds
 * it one dictionary at a time. ToJsonObject walks the eleven rule lists in a fixed order and hands
 * each list to a per-type helper, which tags every record with a model-type string and
 * SerializeVer2. ToModelObject takes one dictionary per call. It uses that tag, plus RelatedNodeID
 * for lists that share a type, to choose the Fill method and the list that receives the result.
 * RuleCtrModel records nest an Include and an Exclude condition dictionary and a list of
 * ParamDeltaCheckModel records. Reading fields and formatting numbers are left to inherited
 * helpers such as GetStringField and ToInvariantCultureString.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// Version-2 record layout for rule models. Every record it writes carries FieldModelDataType
    /// and FieldSerializeVer, plus RuleModelID, RelatedNodeID and RelateCfgGroup, so the reader can
    /// route a record without knowing its position in the list.
    /// </summary>
    internal class RuleModelSerializeV2 : RuleModelSerializeBase
    {
        #region field
        #region ExceptionModel
        //异常提醒
        private const string FieldExceptionModel = "ExceptionModel";

        /// <summary>
        /// Keys inside a single ExceptionModel record. The same strings, such as "Comments" or
        /// "Alert", recur in other sections. That is harmless because each record is its own
        /// dictionary and is told apart only by its FieldModelDataType tag.
        /// </summary>
        private const string FieldExceptionModelIsEnabled = "IsEnabled";
        private const string FieldExceptionModelAlert = "Alert";
        private const string FieldExceptionModelComments = "Comments";
        #endregion // ExceptionModel

        #region DangerModel
        //参数仪器极限
        private const string FieldDangerModel = "DangerModel";

        /// <summary>
        /// DangerModel keys are the same strings as the ParamRangeModel keys below. A record of
        /// either kind is recognised only by FieldModelDataType, so changing one type tag without
        /// the other reroutes the records.
        /// </summary>
        private const string FieldDangerModelName = "Name";
        private const string FieldDangerModelUpperLimit = "UpperLimit";
        private const string FieldDangerModelLowerLimit = "LowerLimit";
        private const string FieldDangerModelComments = "Comments";
        #endregion // DangerModel

        #region ParamRangeModel
        //参数物理范围
        private const string FieldParamRangeModel = "ParamRangeModel";

        /// <summary>
        /// UpperLimit and LowerLimit are written as invariant-culture strings and read back as
        /// doubles through GetDoubelField.
        /// </summary>
        private const string FieldParamRangeModelName = "Name";
        private const string FieldParamRangeModelUpperLimit = "UpperLimit";
        private const string FieldParamRangeModelLowerLimit = "LowerLimit";
        private const string FieldParamRangeModelComments = "Comments";
        #endregion // ParamRangeModel

        #region AlertModel
        //异常线索报警
        private const string FieldAlertModel = "AlertModel";

        /// <summary>
        /// The comments key constant is named FieldAlertModeComments and is used by both the writer
        /// and the reader of AlertModel records. Renaming it means changing both places.
        /// </summary>
        private const string FieldAlertModelAlert = "Alert";
        private const string FieldAlertModeComments = "Comments";
        #endregion // AlertModel

        #region ParamDeltaCheckModel
        //参数前后一致性异常
        private const string FieldParamDeltaCheckModel = "ParamDeltaCheckModel";

        /// <summary>
        /// TimeRange is read back as an int and AbsValue and PerValue as doubles. ChangeType is
        /// stored as the enum value itself.
        /// </summary>
        private const string FieldParamDeltaCheckModelName = "Name";
        private const string FieldParamDeltaCheckModelTimeRange = "TimeRange";
        private const string FieldParamDeltaCheckModelChangeType = "ChangeType";
        private const string FieldParamDeltaCheckModelAbsValue = "AbsValue";
        private const string FieldParamDeltaCheckModelPerValue = "PerValue";
        private const string FieldParamDeltaCheckModelComments = "Comments";
        #endregion // ParamDeltaCheckModel

        #region AlertDeltaCheckModel
        //一致性报警
        private const string FieldAlertDeltaCheckModel = "AlertDeltaCheckModel";

        /// <summary>
        /// Alert delta checks reuse the "TimeRange" key string, which is likewise read back as an
        /// int.
        /// </summary>
        private const string FieldAlertDeltaCheckModelAlert = "Alert";
        private const string FieldAlertDeltaCheckModelTimeRange = "TimeRange";
        private const string FieldAlertDeltaCheckModelComments = "Comments";
        #endregion // AlertDeltaCheckModel

        #region RuleCtrModel
        //强制阴阳镜显微规则
        private const string FieldRuleCtrModel = "RuleCtrModel";

        /// <summary>
        /// Top-level RuleCtrModel keys. Include and Exclude hold nested condition dictionaries, and
        /// a record missing either key is not rebuilt.
        /// </summary>
        private const string FieldRuleCtrModelName = "Name";
        private const string FieldInclude = "Include";
        private const string FieldExclude = "Exclude";
        private const string FieldRuleCtrModelVisit = "Visit";
        /// <summary>
        /// Visit, Gender and the four age keys are written only into the Include dictionary. The
        /// Exclude dictionary never carries them.
        /// </summary>
        private const string FieldRuleCtrModelGender = "Gender";
        private const string FieldRuleCtrModelAgeUpperLimit = "AgeUpperLimit";
        private const string FieldRuleCtrModelAgeLowerLimit = "AgeLowerLimit";
        private const string FieldRuleCtrModelAgeLowerLimitUnit = "AgeLowerLimitUnit";
        private const string FieldRuleCtrModelAgeUpperLimitUnit = "AgeUpperLimitUnit";
        /// <summary>
        /// Depts through RackIdUpper appear in both the Include and Exclude dictionaries. The
        /// RackId bounds are written as strings and read back as ints.
        /// </summary>
        private const string FieldRuleCtrModelDepts = "Depts";
        private const string FieldRuleCtrModelPatientArea = "PatientArea";
        private const string FieldRuleCtrModelDiagnosisInfo = "DiagnosisInfo";
        private const string FieldRuleCtrModelRemarks = "Remarks";
        private const string FieldRuleCtrModelPatientType = "PatientType";
        private const string FieldRuleCtrModelSpecimenType = "SpecimenType";
        private const string FieldRuleCtrModelSampleIdLower = "SampleIdLower";
        private const string FieldRuleCtrModelSampleIdUpper = "SampleIdUpper";
        private const string FieldRuleCtrModelRackIdLower = "RackIdLower";
        private const string FieldRuleCtrModelRackIdUpper = "RackIdUpper";
        /// <summary>
        /// Enable through FirstTimeHit sit directly in the RuleCtrModel record beside Include and
        /// Exclude. DeltaCheckExpression holds a nested list of ParamDeltaCheckModel records.
        /// </summary>
        private const string FieldRuleCtrModelEnable = "Enable";
        private const string FieldRuleCtrModelIgnoreParamRange = "IgnoreParamRange";
        private const string FieldRuleCtrModelIgnoreFlag = "IgnoreFlag";
        private const string FieldRuleCtrModelMsg = "Msg";
        /// <summary>
        /// Within one dictionary initializer every key string must be distinct. Giving any of these
        /// constants the same text as another key in the same record makes Add throw
        /// ArgumentException when the record is built.
        /// </summary>
        private const string FieldRuleCtrModelInnerParameterExpression = "InnerParameterExpression";
        private const string FieldRuleCtrModelInnerFlagExpression = "InnerFlagExpression";
        private const string FieldRuleCtrModelDeltaCheckExpression = "DeltaCheckExpression";
        private const string FieldRuleCtrModelLogicalRelation1 = "LogicalRelation1";
        private const string FieldRuleCtrModelLogicalRelation2 = "LogicalRelation2";
        private const string FieldRuleCtrModelRecheckInstruction = "RecheckInstruction";
        private const string FieldRuleCtrModelFirstTimeHit = "FirstTimeHit";
        #endregion // RuleCtrModel
        #endregion // field

        /// <summary>
        /// Flattens all eleven lists of the details object into one list of records. Sections with
        /// no items add nothing, so an empty details object yields an empty list.
        /// </summary>
        protected override List<Dictionary<string, object>> ToJsonObject(BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            if (null == brRuleModelDetails)
            {
                throw new ArgumentNullException("brRuleModelDetails");
            }

            // Records from every section go into this single list. The reader never uses their
            // position; it relies only on the tags inside each record.
            List<Dictionary<string, object>> contentList = new List<Dictionary<string, object>>();

            // Sections are appended in this fixed order. An exception in any section is logged
            // and rethrown, so a partial list is never returned. A null sublist throws
            // ArgumentNullException from its helper and takes this path.
            try
            {
                contentList.AddRange(this.ToJsonObjectOfExceptionModel(brRuleModelDetails.ExceptionModelDetails));
                contentList.AddRange(this.ToJsonObjectOfDangerModel(brRuleModelDetails.DangerModelDetails));
                contentList.AddRange(this.ToJsonObjectOfParamRangeModel(brRuleModelDetails.ParamRangeModelDetails));
                contentList.AddRange(this.ToJsonObjectOfAlertModel(brRuleModelDetails.AlertModelDetails));
                // Both ParamDeltaCheckModel lists go through the same helper and get the same type
                // tag. On read they are separated only by the RelatedNodeID each item already
                // holds, so an item kept in the abnormal list must carry "AbnormalDeltaCheck" to
                // come back to that list.
                contentList.AddRange(this.ToJsonObjectOfParamDeltaCheckModel(brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails));
                contentList.AddRange(this.ToJsonObjectOfParamDeltaCheckModel(brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails));
                // The alert delta-check lists follow the same rule: the item's RelatedNodeID must
                // be "AbnormalDeltaCheck" or "NormalDeltaCheck" to return to the matching list.
                contentList.AddRange(this.ToJsonObjectOfAlertDeltaCheckModel(brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails));
                contentList.AddRange(this.ToJsonObjectOfAlertDeltaCheckModel(brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails));
                // The three RuleCtrModel lists likewise share one tag. Their items need
                // RelatedNodeID "ForceNegative", "ForcePositive" or "ForceMicroCheck" to return to
                // these lists on read.
                contentList.AddRange(this.ToJsonObjectOfRuleCtrModel(brRuleModelDetails.ForceNegativeModelDetails));
                contentList.AddRange(this.ToJsonObjectOfRuleCtrModel(brRuleModelDetails.ForcePositiveModelDetails));
                contentList.AddRange(this.ToJsonObjectOfRuleCtrModel(brRuleModelDetails.ForceMicroCheckModelDetails));
            }
            catch (Exception ex)
            {
                // The exception is logged before it leaves, so failures stay visible even if the
                // caller discards them.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (true == ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                throw;
            }

            return contentList;
        }

        /// <summary>
        /// Adds at most one model to brRuleModelDetails per call. The target lists on
        /// brRuleModelDetails must already exist, because each branch calls Add on them directly.
        /// </summary>
        protected override void ToModelObject(Dictionary<string, object> jsonObject, BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }
            try
            {
                // A record without a type tag or a RelatedNodeID key is skipped silently, and
                // nothing is added.
                if (!jsonObject.ContainsKey(FieldModelDataType) || !jsonObject.ContainsKey(FieldRelatedNodeID)) return;

                // Every condition is tested with no else. Because the type strings differ, and the
                // RelatedNodeID strings differ within a type, at most one branch can match. An
                // unrecognised tag adds nothing. Equals on the stored object compares with its
                // runtime type, so a tag stored as a string matches exactly and case-sensitively.
                if (jsonObject[FieldModelDataType].Equals(FieldExceptionModel))
                {
                    brRuleModelDetails.ExceptionModelDetails.Add(FillExceptionModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldDangerModel))
                {
                    brRuleModelDetails.DangerModelDetails.Add(FillDangerModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldParamRangeModel))
                {
                    brRuleModelDetails.ParamRangeModelDetails.Add(FillParamRangeModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldAlertModel))
                {
                    brRuleModelDetails.AlertModelDetails.Add(FillAlertModel(jsonObject));
                }
                // For delta-check and RuleCtrModel records the RelatedNodeID value picks the
                // target list. For example, a ParamDeltaCheckModel record with RelatedNodeID
                // "NormalDeltaCheck" fails this test and is added by the next branch instead. Any
                // other value adds nothing. A null RelatedNodeID on these record types throws here
                // and ends up in the catch.
                if (jsonObject[FieldModelDataType].Equals(FieldParamDeltaCheckModel) && jsonObject[FieldRelatedNodeID].Equals("AbnormalDeltaCheck"))
                {
                    brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails.Add(FillParamDeltaCheckModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldParamDeltaCheckModel) && jsonObject[FieldRelatedNodeID].Equals("NormalDeltaCheck"))
                {
                    brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails.Add(FillParamDeltaCheckModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldAlertDeltaCheckModel) && jsonObject[FieldRelatedNodeID].Equals("AbnormalDeltaCheck"))
                {
                    brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails.Add(FillAlertDeltaCheckModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldAlertDeltaCheckModel) && jsonObject[FieldRelatedNodeID].Equals("NormalDeltaCheck"))
                {
                    brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails.Add(FillAlertDeltaCheckModel(jsonObject));
                }
                // The three RuleCtrModel branches differ only in the RelatedNodeID they accept.
                // All of them go through FillRuleCtrModel.
                if (jsonObject[FieldModelDataType].Equals(FieldRuleCtrModel) && jsonObject[FieldRelatedNodeID].Equals("ForceNegative"))
                {
                    brRuleModelDetails.ForceNegativeModelDetails.Add(FillRuleCtrModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldRuleCtrModel) && jsonObject[FieldRelatedNodeID].Equals("ForcePositive"))
                {
                    brRuleModelDetails.ForcePositiveModelDetails.Add(FillRuleCtrModel(jsonObject));
                }
                if (jsonObject[FieldModelDataType].Equals(FieldRuleCtrModel) && jsonObject[FieldRelatedNodeID].Equals("ForceMicroCheck"))
                {
                    brRuleModelDetails.ForceMicroCheckModelDetails.Add(FillRuleCtrModel(jsonObject));
                }
            }
            catch (Exception ex)
            {
                // Exceptions that ExceptionHelper does not class as critical are logged and not
                // rethrown. A bad record therefore leaves the details unchanged for that record
                // and lets the caller continue with the next one.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (true == ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        #region ExceptionModel
        /// <summary>
        /// Builds one record per ExceptionModel. A null list throws ArgumentNullException, and an
        /// empty list returns a new empty list.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfExceptionModel(List<ExceptionModel> exceptionModels)
        {
            if (exceptionModels == null)
            {
                throw new ArgumentNullException("exceptionModels");
            }

            if (exceptionModels.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in exceptionModels)
            {
                // Each record is a fresh dictionary. IsEnabled and Alert are stored as their typed
                // values, not as strings, and are read back through GetBoolField and GetEnumField.
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldExceptionModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldExceptionModelIsEnabled, item.IsEnabled},
                    {FieldExceptionModelAlert,item.Alert},
                    {FieldExceptionModelComments,item.Comments},                   
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }

            return jsonObject;
        }

        /// <summary>
        /// Rebuilds an ExceptionModel from one record. The key names here must match those used in
        /// ToJsonObjectOfExceptionModel, or the field comes back as whatever the inherited getter
        /// returns for a missing key.
        /// </summary>
        protected ExceptionModel FillExceptionModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            ExceptionModel model = new ExceptionModel();
            model.IsEnabled = GetBoolField(jsonObject, FieldExceptionModelIsEnabled);
            // The value -1 cast to AbnormalAlert is passed as the fallback argument for Alert.
            model.Alert = GetEnumField<AbnormalAlert>(jsonObject, FieldExceptionModelAlert, (AbnormalAlert)(-1));
            model.Comments = GetStringField(jsonObject, FieldExceptionModelComments);

            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }
        #endregion // ExceptionModel

        #region DangerModel
        /// <summary>
        /// Same shape as the ExceptionModel writer, with limits turned into strings.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfDangerModel(List<DangerModel> dangerModel)
        {
            if (dangerModel == null)
            {
                throw new ArgumentNullException("dangerModel");
            }

            if (dangerModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in dangerModel)
            {
                // UpperLimit and LowerLimit go through ToInvariantCultureString here and are
                // parsed by GetDoubelField in FillDangerModel. The two must agree on number
                // format.
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldDangerModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldDangerModelName, item.Name},
                    {FieldDangerModelUpperLimit,ToInvariantCultureString(item.UpperLimit)},
                    {FieldDangerModelLowerLimit,ToInvariantCultureString(item.LowerLimit)},
                    {FieldDangerModelComments,item.Comments},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }

            return jsonObject;
        }


        /// <summary>
        /// The inverse of ToJsonObjectOfDangerModel. It reads the same keys and parses both limits
        /// as doubles.
        /// </summary>
        protected DangerModel FillDangerModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            DangerModel model = new DangerModel();
            model.Name = GetStringField(jsonObject, FieldDangerModelName);
            model.UpperLimit = GetDoubelField(jsonObject, FieldDangerModelUpperLimit);
            model.LowerLimit = GetDoubelField(jsonObject, FieldDangerModelLowerLimit);
            model.Comments = GetStringField(jsonObject, FieldDangerModelComments);

            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }

        #endregion //DangerModel

        #region ParamRangeModel
        /// <summary>
        /// Writes ParamRangeModel records with the same key set and number handling as DangerModel.
        /// Only the type tag differs.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfParamRangeModel(List<ParamRangeModel> paramRangeModel)
        {
            if (paramRangeModel == null)
            {
                throw new ArgumentNullException("paramRangeModel");
            }

            if (paramRangeModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in paramRangeModel)
            {
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldParamRangeModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldParamRangeModelName, item.Name},
                    {FieldParamRangeModelUpperLimit,ToInvariantCultureString(item.UpperLimit)},
                    {FieldParamRangeModelLowerLimit,ToInvariantCultureString(item.LowerLimit)},
                    {FieldParamRangeModelComments,item.Comments},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }
            return jsonObject;
        }


        /// <summary>
        /// The inverse of ToJsonObjectOfParamRangeModel.
        /// </summary>
        protected ParamRangeModel FillParamRangeModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            ParamRangeModel model = new ParamRangeModel();
            model.Name = GetStringField(jsonObject, FieldParamRangeModelName);
            model.UpperLimit = GetDoubelField(jsonObject, FieldParamRangeModelUpperLimit);
            model.LowerLimit = GetDoubelField(jsonObject, FieldParamRangeModelLowerLimit);
            model.Comments = GetStringField(jsonObject, FieldParamRangeModelComments);
            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }
        #endregion // ParamRangeModel

        #region AlertModel
        /// <summary>
        /// AlertModel records hold only the alert value, comments and the three shared identifier
        /// fields.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfAlertModel(List<AlertModel> alertModel)
        {
            if (alertModel == null)
            {
                throw new ArgumentNullException("alertModel");
            }

            if (alertModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in alertModel)
            {
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldAlertModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldAlertModelAlert, item.Alert},
                    {FieldAlertModeComments,item.Comments},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }
            return jsonObject;
        }

        /// <summary>
        /// The inverse of ToJsonObjectOfAlertModel, with the same -1 fallback for Alert as
        /// ExceptionModel.
        /// </summary>
        protected AlertModel FillAlertModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            AlertModel model = new AlertModel();
            model.Alert = GetEnumField<AbnormalAlert>(jsonObject, FieldAlertModelAlert, (AbnormalAlert)(-1));
            model.Comments = GetStringField(jsonObject, FieldAlertModeComments);
            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }
        #endregion // AlertModel

        #region ParamDeltaCheckModel
        /// <summary>
        /// Also used for the nested DeltaCheckExpression of each RuleCtrModel, so these records
        /// appear both at the top level and inside RuleCtrModel records, with identical keys and
        /// tags.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfParamDeltaCheckModel(List<ParamDeltaCheckModel> paramDeltaCheckModel)
        {
            if (paramDeltaCheckModel == null)
            {
                throw new ArgumentNullException("paramDeltaCheckModel");
            }

            if (paramDeltaCheckModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in paramDeltaCheckModel)
            {
                // TimeRange, AbsValue and PerValue are stored as invariant-culture strings, while
                // ChangeType is stored as the enum value.
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldParamDeltaCheckModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldParamDeltaCheckModelName, item.Name},
                    {FieldParamDeltaCheckModelTimeRange,ToInvariantCultureString(item.TimeRange)},
                    {FieldParamDeltaCheckModelChangeType,item.ChangeType},
                    {FieldParamDeltaCheckModelAbsValue,ToInvariantCultureString(item.AbsValue)},
                    {FieldParamDeltaCheckModelPerValue,ToInvariantCultureString(item.PerValue)},
                    {FieldParamDeltaCheckModelComments,item.Comments},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }

            return jsonObject;
        }

        /// <summary>
        /// Rebuilds a ParamDeltaCheckModel. GetParamDeltaCheckModelArray also calls it for each
        /// nested entry of a RuleCtrModel.
        /// </summary>
        protected ParamDeltaCheckModel FillParamDeltaCheckModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            ParamDeltaCheckModel model = new ParamDeltaCheckModel();
            model.Name = GetStringField(jsonObject, FieldParamDeltaCheckModelName);
            // GetIntField is called with false and its Value is taken directly, so TimeRange gets
            // the plain int from the result.
            model.TimeRange = GetIntField(jsonObject, FieldParamDeltaCheckModelTimeRange, false).Value;
            // ChangeType falls back to IncreaseOrDecrease when passed to GetEnumField.
            model.ChangeType = GetEnumField<ChangeType>(jsonObject, FieldParamDeltaCheckModelChangeType, ChangeType.IncreaseOrDecrease);
            model.AbsValue = GetDoubelField(jsonObject, FieldParamDeltaCheckModelAbsValue);
            model.PerValue = GetDoubelField(jsonObject, FieldParamDeltaCheckModelPerValue);
            model.Comments = GetStringField(jsonObject, FieldParamDeltaCheckModelComments);
            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }
        #endregion // ParamDeltaCheckModel

        #region AlertDeltaCheckModel
        /// <summary>
        /// Alert delta-check records: the alert value, a TimeRange written as a string, comments
        /// and the shared identifiers.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfAlertDeltaCheckModel(List<AlertDeltaCheckModel> alertDeltaCheckModel)
        {
            if (alertDeltaCheckModel == null)
            {
                throw new ArgumentNullException("alertDeltaCheckModel");
            }

            if (alertDeltaCheckModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in alertDeltaCheckModel)
            {
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldAlertDeltaCheckModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldAlertDeltaCheckModelAlert, item.Alert},
                    {FieldAlertDeltaCheckModelTimeRange,ToInvariantCultureString(item.TimeRange)},
                    {FieldAlertDeltaCheckModelComments,item.Comments},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }

            return jsonObject;
        }

        /// <summary>
        /// The inverse of ToJsonObjectOfAlertDeltaCheckModel. It uses the same -1 Alert fallback
        /// and reads TimeRange the same way as ParamDeltaCheckModel.
        /// </summary>
        protected AlertDeltaCheckModel FillAlertDeltaCheckModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }
            AlertDeltaCheckModel model = new AlertDeltaCheckModel();
            model.Alert = this.GetEnumField<AbnormalAlert>(jsonObject, FieldAlertDeltaCheckModelAlert, (AbnormalAlert)(-1));
            model.TimeRange = GetIntField(jsonObject, FieldAlertDeltaCheckModelTimeRange, false).Value;
            model.Comments = GetStringField(jsonObject, FieldAlertDeltaCheckModelComments);
            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }
        #endregion // AlertDeltaCheckModel

        #region RuleCtrModel
        /// <summary>
        /// Writes one record per RuleCtrModel with two nested condition dictionaries and a nested
        /// delta-check list. A null DeltaCheckExpression on any item makes
        /// ToJsonObjectOfParamDeltaCheckModel throw ArgumentNullException, which aborts the whole
        /// ToJsonObject call.
        /// </summary>
        protected List<Dictionary<string, object>> ToJsonObjectOfRuleCtrModel(List<RuleCtrModel> ruleCtrModel)
        {
            if (ruleCtrModel == null)
            {
                throw new ArgumentNullException("ruleCtrModel");
            }

            if (ruleCtrModel.Count == 0)
            {
                return new List<Dictionary<string, object>>();
            }

            List<Dictionary<string, object>> jsonObject = new List<Dictionary<string, object>>();
            Dictionary<string, object> swipe;

            foreach (var item in ruleCtrModel)
            {
                // Include and Exclude keys are always added, even when the condition is null and
                // the value is therefore null. That keeps the key-presence check in
                // FillRuleCtrModel satisfied on read.
                swipe = new Dictionary<string, object>()
                {
                    {FieldModelDataType,FieldRuleCtrModel},
                    {FieldSerializeVer,RuleModelSerializeVer.SerializeVer2},
                    {FieldRuleCtrModelName, item.Name},
                    {FieldInclude,this.ToJsonObjectOfIncludeOrExcludeCondition(item,true)},
                    {FieldExclude,this.ToJsonObjectOfIncludeOrExcludeCondition(item,false)},
                    {FieldRuleCtrModelEnable,item.Enable},
                    {FieldRuleCtrModelIgnoreParamRange,item.IgnoreParamRange},
                    {FieldRuleCtrModelIgnoreFlag,item.IgnoreFlag},
                    {FieldRuleCtrModelMsg,item.Msg},
                    {FieldRuleCtrModelInnerParameterExpression,item.InnerParameterExpression},
                    {FieldRuleCtrModelInnerFlagExpression,item.InnerFlagExpression},
                    {FieldRuleCtrModelDeltaCheckExpression,ToJsonObjectOfParamDeltaCheckModel(item.DeltaCheckExpression)},
                    {FieldRuleCtrModelLogicalRelation1,item.LogicalRelation1},
                    {FieldRuleCtrModelLogicalRelation2,item.LogicalRelation2},
                    {FieldRuleCtrModelRecheckInstruction,item.RecheckInstruction},
                    {FieldRuleCtrModelFirstTimeHit,item.FirstTimeHit},
                    {FieldRuleModelID, item.RuleModelID},
                    {FieldRelatedNodeID,item.RelatedNodeID},
                    {FieldRelateCfgGroup,item.RelateCfgGroup}
                };
                jsonObject.Add(swipe);
            }

            return jsonObject;
        }

        /// <summary>
        /// Rebuilds a RuleCtrModel, including both conditions and the nested delta-check list.
        /// </summary>
        protected RuleCtrModel FillRuleCtrModel(Dictionary<string, object> jsonObject)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            // Both condition keys must exist, even with null values. Otherwise the method returns
            // null without reading any other field.
            if (!jsonObject.ContainsKey(FieldInclude) || !jsonObject.ContainsKey(FieldExclude))
            {
                return null;
            }

            RuleCtrModel model = new RuleCtrModel();
            model.Name = GetStringField(jsonObject, FieldRuleCtrModelName);
            // The as-casts give null when the stored value is not a string-keyed dictionary. A
            // null condition written by ToJsonObjectOfIncludeOrExcludeCondition therefore
            // round-trips to null. FillConditon builds an IncludeCondition when passed true, so
            // the outer cast to IncludeCondition succeeds.
            model.Include = FillConditon(jsonObject[FieldInclude] as Dictionary<string, object>, true) as IncludeCondition;
            model.Exclude = FillConditon(jsonObject[FieldExclude] as Dictionary<string, object>, false) as ExcludeCondition;
            model.Enable = GetBoolField(jsonObject, FieldRuleCtrModelEnable);
            // IgnoreParamRange and IgnoreFlag are read as arrays through the inherited getters. On
            // write they were stored as their property values.
            model.IgnoreParamRange = GetStringArrayField(jsonObject, FieldRuleCtrModelIgnoreParamRange);
            model.IgnoreFlag = GetEnumArrayField<AbnormalAlert>(jsonObject, FieldRuleCtrModelIgnoreFlag);
            model.Msg = GetStringField(jsonObject, FieldRuleCtrModelMsg);
            model.InnerParameterExpression = GetStringField(jsonObject, FieldRuleCtrModelInnerParameterExpression);
            model.InnerFlagExpression = GetStringField(jsonObject, FieldRuleCtrModelInnerFlagExpression);
            // The nested list is rebuilt through GetParamDeltaCheckModelArray, which yields an
            // empty list rather than null when the key is missing.
            model.DeltaCheckExpression = GetParamDeltaCheckModelArray(jsonObject, FieldRuleCtrModelDeltaCheckExpression);
            model.LogicalRelation1 = GetStringField(jsonObject, FieldRuleCtrModelLogicalRelation1);
            model.LogicalRelation2 = GetStringField(jsonObject, FieldRuleCtrModelLogicalRelation2);
            model.RecheckInstruction = GetStringField(jsonObject, FieldRuleCtrModelRecheckInstruction);
            model.FirstTimeHit = GetBoolField(jsonObject, FieldRuleCtrModelFirstTimeHit);
            model.RuleModelID = GetStringField(jsonObject, FieldRuleModelID);
            model.RelatedNodeID = GetStringField(jsonObject, FieldRelatedNodeID);
            model.RelateCfgGroup = GetStringField(jsonObject, FieldRelateCfgGroup);
            return model;
        }

        /// <summary>
        /// Serializes either the Include or the Exclude condition of a rule. isIncludeCondition
        /// picks which one and whether the include-only keys are added.
        /// </summary>
        private Dictionary<string, object> ToJsonObjectOfIncludeOrExcludeCondition(RuleCtrModel model, bool isIncludeCondition)
        {
            if (null == model)
            {
                throw new ArgumentNullException("model");
            }

            RuleCondition condition = new RuleCondition();

            if (isIncludeCondition)
            {
                condition = model.Include;
            }
            else
            {
                condition = model.Exclude;
            }

            // A missing condition becomes a null value under its key instead of an empty
            // dictionary.
            if (null == condition)
            {
                return null;
            }

            Dictionary<string, object> result = new Dictionary<string, object>()
            {
                {FieldRuleCtrModelDepts,condition.Depts},
                {FieldRuleCtrModelPatientArea,condition.PatientArea},
                {FieldRuleCtrModelDiagnosisInfo,condition.DiagnosisInfo},
                {FieldRuleCtrModelRemarks,condition.Remarks},
                {FieldRuleCtrModelPatientType,condition.PatientType},
                {FieldRuleCtrModelSpecimenType,condition.SpecimenType},
                {FieldRuleCtrModelSampleIdLower,condition.SampleIdLower},
                {FieldRuleCtrModelSampleIdUpper,condition.SampleIdUpper},
                {FieldRuleCtrModelRackIdLower,ToInvariantCultureString(condition.RackIdLower)},
                {FieldRuleCtrModelRackIdUpper,ToInvariantCultureString(condition.RackIdUpper)},
            };

            // Only the Include dictionary gets Visit, Gender and the age bounds with their units.
            // Ages are written as invariant-culture strings, and the units as their enum values.
            if (isIncludeCondition)
            {
                result.Add(FieldRuleCtrModelVisit, model.Include.Visit);
                result.Add(FieldRuleCtrModelGender, model.Include.Gender);
                result.Add(FieldRuleCtrModelAgeLowerLimit, ToInvariantCultureString(model.Include.AgeLowerLimit));
                result.Add(FieldRuleCtrModelAgeLowerLimitUnit, model.Include.AgeLowerLimitUnit);
                result.Add(FieldRuleCtrModelAgeUpperLimit, ToInvariantCultureString(model.Include.AgeUpperLimit));
                result.Add(FieldRuleCtrModelAgeUpperLimitUnit, model.Include.AgeUpperLimitUnit);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds a condition from a nested dictionary. It returns null for a null dictionary,
        /// which also covers a stored value that was not a dictionary.
        /// </summary>
        private RuleCondition FillConditon(Dictionary<string, object> jsonObject, bool isIncludeCondition)
        {
            if (jsonObject == null)
            {
                return null;
            }

            RuleCondition condition = new RuleCondition();

            // The include branch fills the include-only fields first. Visit falls back to
            // VisitType.All and both age units to AgeType.None when passed to GetEnumField.
            if (isIncludeCondition)
            {
                condition = new IncludeCondition()
                {
                    Visit = GetEnumField<VisitType>(jsonObject, FieldRuleCtrModelVisit, VisitType.All),
                    Gender = GetStringField(jsonObject, FieldRuleCtrModelGender),
                    AgeLowerLimit = GetDoubelField(jsonObject, FieldRuleCtrModelAgeLowerLimit),
                    AgeLowerLimitUnit = GetEnumField<AgeType>(jsonObject, FieldRuleCtrModelAgeLowerLimitUnit, AgeType.None),
                    AgeUpperLimit = GetDoubelField(jsonObject, FieldRuleCtrModelAgeUpperLimit),
                    AgeUpperLimitUnit = GetEnumField<AgeType>(jsonObject, FieldRuleCtrModelAgeUpperLimitUnit, AgeType.None)
                };
            }
            else
            {
                condition = new ExcludeCondition();
            }

            // These shared fields are set on whichever condition type was built, so include and
            // exclude conditions read them identically.
            condition.Depts = GetStringArrayField(jsonObject, FieldRuleCtrModelDepts);
            condition.PatientArea = GetStringField(jsonObject, FieldRuleCtrModelPatientArea);
            condition.DiagnosisInfo = GetStringField(jsonObject, FieldRuleCtrModelDiagnosisInfo);
            condition.Remarks = GetStringField(jsonObject, FieldRuleCtrModelRemarks);
            condition.PatientType = GetStringField(jsonObject, FieldRuleCtrModelPatientType);
            condition.SpecimenType = GetStringField(jsonObject, FieldRuleCtrModelSpecimenType);
            condition.SampleIdLower = GetStringField(jsonObject, FieldRuleCtrModelSampleIdLower);
            condition.SampleIdUpper = GetStringField(jsonObject, FieldRuleCtrModelSampleIdUpper);
            // The RackId bounds pass true to GetIntField and keep its result without taking Value,
            // unlike TimeRange in the delta-check readers.
            condition.RackIdLower = GetIntField(jsonObject, FieldRuleCtrModelRackIdLower, true);
            condition.RackIdUpper = GetIntField(jsonObject, FieldRuleCtrModelRackIdUpper, true);
            return condition;
        }

        /// <summary>
        /// Reads the nested DeltaCheckExpression list of a RuleCtrModel record.
        /// </summary>
        private List<ParamDeltaCheckModel> GetParamDeltaCheckModelArray(Dictionary<string, object> jsonObject, string key)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            // The `as` cast accepts only a value that is an IList<object>. A missing key, or a
            // value of any other type, leaves contentList null and the method returns an empty
            // list.
            IList<object> contentList = GetField(jsonObject, key) as IList<object>;
            List<ParamDeltaCheckModel> paramDeltaCheckModelList = new List<ParamDeltaCheckModel>();
            if ((null != contentList))
            {
                foreach (var item in contentList)
                {
                    // An entry that is not a string-keyed dictionary reaches
                    // FillParamDeltaCheckModel as null. That throws ArgumentNullException, which
                    // propagates out of ToModelObject's try, where a non-critical exception is
                    // logged and swallowed.
                    paramDeltaCheckModelList.Add(this.FillParamDeltaCheckModel(item as Dictionary<string, object>));
                }
            }
            return paramDeltaCheckModelList;
        }
        #endregion // RuleCtrModel
    }
}
