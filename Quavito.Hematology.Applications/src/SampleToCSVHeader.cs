/*
 * Supplies the column header arrays for exporting samples to CSV. Each array is built on its first
 * request and cached in a static field. Most arrays hold resource ids such as IDS_... rather than
 * display text. Two differ: GetMicroHeaders resolves its names through ResManager, and
 * GetParamHeaders lists plain parameter names. GetSolidHeaders concatenates six groups in a fixed
 * order. Callers receive the cached array itself, so changing an element changes it for every
 * later call.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class SampleToCSVHeader
    {
        /// <summary>
        /// This is the concatenated sample, state, audit, microscopy-check, patient and analysis
        /// groups, and it stays null until GetSolidHeaders first runs.
        /// </summary>
        private static string[] solidHeaders;
        private static string[] paramHeaders;
        private static string[] microHeaders;
        private static string[] sampleInfoHeaders;
        private static string[] stateInfoHeaders;
        private static string[] auditInfoHeaders;
        private static string[] microCheckInfoHeaders;
        private static string[] patientInfoHeaders;
        private static string[] analyseInfoHeaders;
        /// <summary>
        /// The CRP, SAA and SMS groups are kept separate from analyseInfoHeaders because each adds
        /// shelf and tube number columns.
        /// </summary>
        private static string[] crpAnalyseInfoHeaders;

        private static string[] saaAnalyseInfoHeaders;
        private static string[] smsAnalyseInfoHeaders;

        private static string[] ruleResultInfoHeaders;

        /// <summary>
        /// Lazy creation here takes no lock. Concurrent first calls may each build the array, and
        /// the later assignment replaces the earlier one with identical contents.
        /// </summary>
        public static string[] GetSampleInfoHeaders()
        {
            if (sampleInfoHeaders == null)
            {
                CreateSampleInfoHeaders();
            }

            return sampleInfoHeaders;
        }

        public static string[] GetStateInfoHeaders()
        {
            if (stateInfoHeaders == null)
            {
                CreateStateInfoHeaders();
            }

            return stateInfoHeaders;
        }

        public static string[] GetAuditInfoHeaders()
        {
            if (auditInfoHeaders == null)
            {
                CreateAuditInfoHeaders();
            }

            return auditInfoHeaders;
        }

        public static string[] GetMicroCheckInfoHeaders()
        {
            if (microCheckInfoHeaders == null)
            {
                CreateMicroCheckInfoHeaders();
            }

            return microCheckInfoHeaders;
        }

        public static string[] GetPatientInfoHeaders()
        {
            if (patientInfoHeaders == null)
            {
                CreatePatientInfoHeaders();
            }

            return patientInfoHeaders;
        }

        public static string[] GetAnalyseInfoHeaders()
        {
            if (analyseInfoHeaders == null)
            {
                CreateAnalyseInfoHeaders();
            }

            return analyseInfoHeaders;
        }

        /// <summary>
        /// The CRP, SAA and SMS arrays currently list the same nine ids in the same order. Changing
        /// one does not change the others.
        /// </summary>
        public static string[] GetCrpAnalyseInfoHeaders()
        {
            if (crpAnalyseInfoHeaders == null)
            {
                CreateCrpAnalyseInfoHeaders();
            }

            return crpAnalyseInfoHeaders;
        }

        public static string[] GetSaaAnalyseInfoHeaders()
        {
            if (saaAnalyseInfoHeaders == null)
            {
                CreateSaaAnalyseInfoHeaders();
            }

            return saaAnalyseInfoHeaders;
        }

        public static string[] GetSmsAnalyseInfoHeaders()
        {
            if (smsAnalyseInfoHeaders == null)
            {
                CreateSmsAnalyseInfoHeaders();
            }

            return smsAnalyseInfoHeaders;
        }

        public static string[] GetRuleResultInfoHeaders()
        {
            if (ruleResultInfoHeaders == null)
            {
                CreateRuleResultInfoHeaders();
            }

            return ruleResultInfoHeaders;
        }

        public static string[] GetSolidHeaders()
        {
            if (solidHeaders == null)
            {
                CreateSolidHeaders();
            }

            return solidHeaders;
        }

        public static string[] GetParamHeaders()
        {
            if (paramHeaders == null)
            {
                CreateParamHeaders();
            }

            return paramHeaders;
        }

        /// <summary>
        /// Unlike the other getters, this one stores resolved display text. That text is resolved
        /// once, so it reflects the resource strings in effect at the first call. Column order
        /// follows the enumeration order of ParamIdsMap.Keys, and the "Other" key gets no column.
        /// </summary>
        public static string[] GetMicroHeaders()
        {
            if (microHeaders == null)
            {
                var headerList = new List<string>();
                foreach (var item in MicroCheckParaNameWords.ParamIdsMap.Keys)
                {
                    if (item != "Other")
                    {
                        headerList.Add(ResManager.GetStrOrId(MicroCheckParaNameWords.ParamIdsMap[item]));
                    }
                }
                microHeaders = headerList.ToArray();
            }

            return microHeaders;
        }

        /// <summary>
        /// The order of ids in each of these arrays is the column order for that group.
        /// </summary>
        private static void CreateSampleInfoHeaders()
        {
            sampleInfoHeaders = new[]
                {"IDS_TITLE_SAMPLEID", "IDS_SAMPLE_INFO_REF_RANGE", "IDS_SAMPLE_INFO_DRAW_TIME", "IDS_SAMPLE_INFO_DILIVER_TIME", "IDS_SAMPLE_INFO_DILIVER_DOCTOR", "IDS_REMARK"};
        }

        private static void CreateStateInfoHeaders()
        {
            stateInfoHeaders = new[]
                {"IDS_SAMPLE_STATUS_COMM_OUT", "IDS_SAMPLE_STATE_PRINTED"};
        }

        private static void CreateAuditInfoHeaders()
        {
            auditInfoHeaders = new[]
                {"IDS_SAMPLE_INFO_VALIDATE_DOCTOR"};
        }

        private static void CreateMicroCheckInfoHeaders()
        {
            microCheckInfoHeaders = new[]
                {"IDS_MICROCHECK_VERIFIER"};
        }

        private static void CreatePatientInfoHeaders()
        {
            // The patient group has eight columns, from first name through diagnosis.
            patientInfoHeaders = new[]
                {"IDS_PATIENTINFO_FIRST_NAME", "IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO", "IDS_ANIMAL_TYPE", "IDS_OWNER_NAME",
                 "IDS_TITLE_GENDER", "IDS_TITLE_AGE", "IDS_GESETTING_PARAUNIT_UNIT", "IDS_RULE_EXPORT_DIAGNOSE"};
        }

        private static void CreateAnalyseInfoHeaders()
        {
            // This seven-column analysis group is the one GetSolidHeaders uses. It has no shelf or
            // tube columns.
            analyseInfoHeaders = new[]
                {"IDS_SAMPLE_INFO_OPERATE_DOCTOR", "IDS_BLOODMODE", "IDS_TITLE_BLOOD_MODE", "IDS_ANALYSIS_MODE", "IDS_SAMPLE_TEST_TIME" , "IDS_CONNECTION_INSTRUMENTCATEGORY", "IDS_SET_SERIAL_NO"};
        }

        private static void CreateCrpAnalyseInfoHeaders()
        {
            crpAnalyseInfoHeaders = new[]
                {"IDS_SAMPLE_INFO_OPERATE_DOCTOR", "IDS_BLOODMODE", "IDS_TITLE_BLOOD_MODE", "IDS_ANALYSIS_MODE", "IDS_SHELFNO", "IDS_TESTTUBENO", "IDS_SAMPLE_TEST_TIME","IDS_CONNECTION_INSTRUMENTCATEGORY", "IDS_SET_SERIAL_NO"};
        }

        private static void CreateSaaAnalyseInfoHeaders()
        {
            saaAnalyseInfoHeaders = new[]
                {"IDS_SAMPLE_INFO_OPERATE_DOCTOR", "IDS_BLOODMODE", "IDS_TITLE_BLOOD_MODE", "IDS_ANALYSIS_MODE", "IDS_SHELFNO", "IDS_TESTTUBENO", "IDS_SAMPLE_TEST_TIME", "IDS_CONNECTION_INSTRUMENTCATEGORY", "IDS_SET_SERIAL_NO"};
        }

        private static void CreateSmsAnalyseInfoHeaders()
        {
            smsAnalyseInfoHeaders = new[]
                {"IDS_SAMPLE_INFO_OPERATE_DOCTOR", "IDS_BLOODMODE", "IDS_TITLE_BLOOD_MODE", "IDS_ANALYSIS_MODE", "IDS_SHELFNO", "IDS_TESTTUBENO", "IDS_SAMPLE_TEST_TIME","IDS_CONNECTION_INSTRUMENTCATEGORY", "IDS_SET_SERIAL_NO"};
        }
        private static void CreateRuleResultInfoHeaders()
        {
            ruleResultInfoHeaders = new[]
                {"IDS_EXPORT_RULE_RUN_RESULT"};
        }

        /// <summary>
        /// The result is 6 sample, 2 state, 1 audit, 1 microscopy-check, 8 patient and 7 analysis
        /// ids, which gives 25 columns.
        /// </summary>
        private static void CreateSolidHeaders()
        {
            List<string> headerList = new List<string>();
            
            try
            {
                headerList.AddRange(GetSampleInfoHeaders());
                headerList.AddRange(GetStateInfoHeaders());
                headerList.AddRange(GetAuditInfoHeaders());
                headerList.AddRange(GetMicroCheckInfoHeaders());
                headerList.AddRange(GetPatientInfoHeaders());
                headerList.AddRange(GetAnalyseInfoHeaders());
            }
            catch (ArgumentNullException e)
            {
                ExceptionLogger.RecordInfo(e);
            }

            // This runs after a caught exception too, so a shorter list would be cached and never
            // rebuilt.
            solidHeaders = headerList.ToArray();
        }

        private static void CreateParamHeaders()
        {
            // These 52 entries are plain parameter names, not resource ids, and this class does
            // not pass them through ResManager.
            paramHeaders = new[]
                {"Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent","BasPercent", "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD", "Plt", "Mpv", "Pdw", "Pct","Plcc", "Plcr", "Ipf", "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe", "NrbcCount", "NrbcPercent","RbcO","PltO","PltI","WbcO","WbcD","WbcN","Rpi","IpfCount","Mrv","PdwSD","WbcBf","RbcBf","MnCount","MnPercent","PmnCount","PmnPercent","TncbfCount"};
        }
    }
}
