/*
 * Builds a serializable view of a sample's processing history and of any manual re-examination
 * advice for it. The constructor copies the routes, flattens every route's nodes into one list,
 * sorts the history actions by time and order number, and fetches rule messages for the sample and
 * routes. It then produces the re-examination text separately, whether or not history was present.
 * That text is empty unless at least one suggested rerun mode cannot be run by any activated
 * analyzer; in that case it lists checks and rerun options inside a localized template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://hemoanalyzer.example/")]
    public class RouteDataModel
    {
        private string suggestedReexamMessage = string.Empty;
        public RouteDataModel(ISample sample, ISampleHistory sampleHistory)
        {
            // A null history yields empty lists and an empty SampleKey. If the history exists but
            // its Routes is null, the block is skipped and Routes, Nodes, Action and Messages stay
            // null.
            List<HistoryRoute> routes = sampleHistory == null ? new List<HistoryRoute>() : sampleHistory.Routes;
            if (routes != null)
            {
                this.Routes = new List<HistoryRoute>();
                this.Routes.AddRange(routes);
                SampleKey = sampleHistory == null ? string.Empty : sampleHistory.Identifier;
                Nodes = new List<HistoryNode>();
                Nodes.AddRange(routes.SelectMany(r => r.Nodes).ToList());
                Action = sampleHistory == null ? new List<HistoryAction>() : sampleHistory.Action;
                // Sort reorders the Action list in place using HistoryActionComparier.
                Action.Sort(HistoryActionComparier);
                Messages = RouteRuleHistoryHelper.GetHistoryRuleMessage(sample, routes);
            }

            SuggesttedReexamMessage = ProduceSuggestedReexamMessage(sample);

        }

        [DataMember]
        public string SampleKey
        {
            get;
            set;
        }

        [DataMember]
        public List<HistoryNode> Nodes
        {
            get;
            set;
        }

        [DataMember]
        public List<string> Messages
        {
            get;
            set;
        }

        [DataMember]
        public List<HistoryAction> Action
        {
            get;
            set;
        }

        /// <summary>
        /// Not marked DataMember, so data-contract serialization leaves Routes out while the other
        /// properties are included.
        /// </summary>
        public List<HistoryRoute> Routes { get; set; }

        [DataMember]
        public string SuggesttedReexamMessage
        {
            get { return suggestedReexamMessage; }
            set { suggestedReexamMessage = value; }
        }

        /// <summary>
        /// Orders by ActTime, then by OrderNum when times are equal. For example, two actions at
        /// the same moment with OrderNum 3 and 5 give 3 - 5 = -2, so the first one sorts earlier.
        /// </summary>
        internal static int HistoryActionComparier(HistoryAction act1, HistoryAction act2)
        {
            int result = DateTime.Compare(act1.ActTime, act2.ActTime);

            if (result != 0)
            {
                return result;
            }

            return act1.OrderNum - act2.OrderNum;
        }

        private static string ProduceSuggestedReexamMessage(ISample sample)
        {
            if (sample == null)
            {
                return string.Empty;
            }

            SuggestedReexamInfo info = sample.SuggestedReexamInfo;
            List<IAnalyzer> activateAnalyzers = AnalyzerActivateService.Instance.Analyzers;

            // Modes are checked against the analyzers that are activated at the moment this runs.
            string[] modes = GetCannotRerunMode(info, activateAnalyzers);

            bool hasCannotRun = modes != null && modes.Length > 0;

            // When no mode is suggested, or every suggested mode can run on some active analyzer,
            // no message is produced, even if manual checks are flagged.
            if (!hasCannotRun)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            if (info.NeedManualCheckSample)
            {
                // Each part starts with a line break, so the finished text begins with one before
                // it is placed in the template.
                sb.AppendLine();
                sb.Append(ResManager.GetStrOrId("IDS_CHECK_SAMPLE"));
            }
            if (info.NeedCheckIvd)
            {
                sb.AppendLine();
                sb.Append(ResManager.GetStrOrId("IDS_STATE_CONFIRM"));
            }


            if (!string.IsNullOrEmpty(info.Mode))
            {
                List<string> rerunWay = new List<string>();

                // Only the modes that cannot run are joined here, not the full suggested list.
                // They are followed by any instrument-change text and the dilution and
                // multiplicity notes, separated by spaces.
                string modeStr = AnalyzeModeWords.JoinMode(modes);
                rerunWay.Add(AnalyzeModeWords.GetText(modeStr));

                string changeDeviceText = RerunDevicePolicyHelper.GetChangeInstrumentIds(info.Policy);
                if (!string.IsNullOrEmpty(changeDeviceText))
                {
                    rerunWay.Add(ResManager.GetStrOrId(changeDeviceText));
                }
                if (info.Dilute)
                {
                    rerunWay.Add(ResManager.GetStrOrId("IDS_REANALYSIS_DILUENT"));
                }
                if (info.MultiQuantity)
                {
                    rerunWay.Add(ResManager.GetStrOrId("IDS_REANALYSIS_MULTIPLICITY"));
                }
                sb.AppendLine();
                sb.Append(string.Join(" ", rerunWay));
            }

            string msg = sb.ToString();

            if (!string.IsNullOrEmpty(msg))
            {
                // The collected lines fill the IDS_MANUAL_REEXAM_MSG template, formatted with the
                // current culture.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, ResManager.GetStrOrId("IDS_MANUAL_REEXAM_MSG"), msg);
            }
            return string.Empty;
        }

        private static string[] GetCannotRerunMode(SuggestedReexamInfo suggestedReexamInfo, List<IAnalyzer> activeAnalyzers)
        {
            string modesStrs = suggestedReexamInfo == null ? string.Empty : suggestedReexamInfo.Mode;
            if (string.IsNullOrEmpty(modesStrs))
            {
                return new string[0];
            }
            List<string> cantRerunModes = new List<string>();

            string[] modesArray = AnalyzeModeWords.SplitMode(modesStrs);

            foreach (var item in modesArray)
            {
                AnalyzeModeGroup canRerunModeGroup = AnalyzeModeWords.GetGroup(item);
                // A null analyzer list marks every mode as unable to run. For example, if Mode
                // splits into two modes and an active analyzer can run the first mode's group,
                // only the second mode is returned.
                bool cantRerun = activeAnalyzers == null || !activeAnalyzers.Any(p => p.CanRun(canRerunModeGroup));

                if (!cantRerun)
                {
                    continue;
                }

                cantRerunModes.Add(item);
            }

            return cantRerunModes.ToArray();
        }
    }
}
