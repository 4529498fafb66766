/*
 * Keeps per-instrument report explanations in ReportExplainConfig, a dictionary keyed by
 * instrument type name. Reading first checks the file's shape: if it has no entries, or its first
 * entry has no explanations or an empty first Alarm, all entries are replaced by three defaults
 * and saved. A requested type with no entry then gets a default entry that is added and saved.
 * Updating replaces only an existing entry before saving, and the supported-type list comes from
 * the initial config keys rather than the saved file.
 */
using System;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    internal class ReportExplainApp : ServiceProviderBase, IReportExplainApp
    {
        public ReportExplainApp(ClientServiceProviderContextBase srcContext) : base(srcContext)
        { 
        }
      
        /// <summary>
        /// One call can save the config twice: once after the reset and once after adding a missing
        /// type. A non-critical exception returns a new blank ReportExplainInfo rather than null.
        /// </summary>
        public ReportExplainInfo GetReportExplainInfo(string instrumentType)
        {
            try
            {
                ReportExplainConfig explainConfig = ConfigProvider.ReadConfig<ReportExplainConfig>();
                // Only the first dictionary value and its first explanation are inspected; failing
                // this check discards every saved entry, not just the malformed one.
                if (explainConfig.ReportExplainInfo.Count == 0  ||
                    explainConfig.ReportExplainInfo.Values.First().LstReportExplain.Count == 0 ||
                    explainConfig.ReportExplainInfo.Values.First().LstReportExplain[0].Alarm == null ||
                    explainConfig.ReportExplainInfo.Values.First().LstReportExplain[0].Alarm == string.Empty)//校验配置文件的格式
                {
                    explainConfig.ReportExplainInfo.Clear();
                    // The first default entry is keyed by its own InstrumentType, and the next two
                    // are keyed by the names assigned to them.
                    ReportExplainInfo tempUsEdi601 = ReportExplainInfo.DefaultReportExplainInfo;
                    explainConfig.ReportExplainInfo.Add(tempUsEdi601.InstrumentType, tempUsEdi601);

                    ReportExplainInfo tempUsEcl620 = ReportExplainInfo.DefaultReportExplainInfo;
                    tempUsEcl620.InstrumentType = "UstEcl620";
                    explainConfig.ReportExplainInfo.Add(tempUsEcl620.InstrumentType, tempUsEcl620);

                    ReportExplainInfo tempUsEcl630 = ReportExplainInfo.DefaultReportExplainInfo;
                    tempUsEcl630.InstrumentType = "UstEcl630";
                    explainConfig.ReportExplainInfo.Add(tempUsEcl630.InstrumentType, tempUsEcl630);

                    ConfigKeeper.UpdateConfigData(explainConfig.ConfigFileType, explainConfig);
                }
                
                // When no key matches, FirstOrDefault yields a default KeyValuePair whose Value is
                // null, which leads to the branch below.
                ReportExplainInfo returnValue = explainConfig.ReportExplainInfo.FirstOrDefault(p => p.Key == instrumentType).Value;

                if (returnValue == null)
                {
                    // The default entry is keyed by the requested name and saved, so later reads
                    // for that type find it without this step.
                    returnValue = ReportExplainInfo.DefaultReportExplainInfo;
                    returnValue.InstrumentType = instrumentType.ToString();
                    explainConfig.ReportExplainInfo.Add(returnValue.InstrumentType, returnValue);
                    ConfigKeeper.UpdateConfigData(explainConfig.ConfigFileType, explainConfig);
                }
         

                return returnValue;
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return new ReportExplainInfo();
            }
        }


        /// <summary>
        /// A null info returns false without reading the config. An unknown instrumentType leaves
        /// the dictionary unchanged, yet UpdateConfig(false) still runs and its result is returned.
        /// </summary>
        public bool UpdateReportExplainInfo(ReportExplainInfo reportExplainInfo, string instrumentType)
        {
            if (reportExplainInfo == null)
            {
                return false;
            }

            try
            {
                ReportExplainConfig explainConfig = ConfigProvider.ReadConfig<ReportExplainConfig>();
                foreach (var item in explainConfig.ReportExplainInfo)
                {

                    if (item.Key == instrumentType.ToString())
                    {

                        explainConfig.ReportExplainInfo[item.Key] = reportExplainInfo;

                        // Leaving the loop right after the assignment stops enumeration of a
                        // dictionary that was just modified.
                        break;
                    }
                }

                return explainConfig.UpdateConfig(false);
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// The models among the types the config keeps explanations for by default; the "System"
        /// entry names no model.
        /// </summary>
        public InstrumentType[] GetSupportInstrumentType()
        {
            // Uses the initial config's keys rather than the saved file, and keeps each enum value
            // whose ToString name is one of those keys.
            var types = ReportExplainConfig.InitReportExplainInfo();
            return Enum.GetValues(typeof(InstrumentType)).Cast<InstrumentType>().Where(t => types.ContainsKey(t.ToString())).ToArray();
        }
    }
}
