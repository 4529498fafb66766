/*
 * Adds a test-identifier field on top of version-2 rule-model serialization. ToJsonObject lets the
 * base build one dictionary per entry, stamps each with version 3 and attaches the model's
 * identifiers. ToModelObject lets the base fill the model first, then reads the identifiers back.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Repositories
{
    internal class RuleModelSerializeV3 : RuleModelSerializeV2
    {
        /// <summary>
        /// Key shared by both directions, so writing and reading must agree on it.
        /// </summary>
        private const String FieldTestIdentifier = "TestIdentifier";
        override protected List<Dictionary<String, Object>> ToJsonObject(BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            if (null == brRuleModelDetails)
            {
                throw new ArgumentNullException("brRuleModelDetails");
            }
            List<Dictionary<String, Object>> jsonList = new List<Dictionary<String, Object>>();
            try
            {
                jsonList.AddRange(base.ToJsonObject(brRuleModelDetails));
                // The indexer overwrites any version value the base already set, so every
                // dictionary ends up marked as version 3.
                jsonList.ForEach(j => { j[FieldSerializeVer] = RuleModelSerializeVer.SerializeVer3; });
                // Add throws if the key is already present; that exception is caught below, logged
                // and rethrown.
                jsonList.ForEach(j => { j.Add(FieldTestIdentifier, brRuleModelDetails.TestsIdentifier); });
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, so a partial list is never returned.
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                throw;
            }
            return jsonList;
        }

        override protected void ToModelObject(Dictionary<String, Object> jsonObject, BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            if (null == jsonObject)
            {
                throw new ArgumentNullException("jsonObject");
            }
            try
            {
                base.ToModelObject(jsonObject, brRuleModelDetails);
                // Runs only after the base succeeds, reading the field back as a string array.
                brRuleModelDetails.TestsIdentifier = GetStringArrayField(jsonObject, FieldTestIdentifier);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                // Non-critical exceptions are logged but not rethrown, so the caller can get a
                // partly filled model with no error.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
    }
}
