/*
 * Keeps one shared model of the client's analyzer set-up: the analyzer this client is bound to,
 * that analyzer's flow line name, and a cached analyzer summary. The binding lives in an
 * OperaterConfig object that each member creates anew and writes back through UpdateConfig(false),
 * while analyzer lists are fetched from ClientServiceOP.Instance.AnalyzerManagerService on every
 * read. A change of binding raises AnalyzerChanged. The timer tick inherited from
 * OperatorModelBase polls the summary version and raises AlternateAnalyzersChanged when the
 * summary has moved on. Reading EnableAnalyzerID or EnableAnalyzer can itself rebind and raise
 * AnalyzerChanged.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 分析仪配置Model.
    /// </summary>
    public class AnalyzerCfgModel : OperatorModelBase
    {
        #region 单件
        /// <summary>
        /// 唯一实例.
        /// </summary>
        private static AnalyzerCfgModel instance;
        private AnalyzerCfgModel() {
            // The summary fetched here supplies the version that the first OnCountTimerTick poll
            // compares; after that only OnCountTimerTick replaces it.
            this.summaryModel = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzerSummaryModel();
        }
        #endregion


        #region Event

        /// <summary>
        /// Analyzer变化事件.
        /// </summary>
        public event EventHandler AnalyzerChanged;

        /// <summary>
        /// AlternateAnalyzer变化事件.
        /// </summary>
        public event EventHandler AlternateAnalyzersChanged;

        #endregion

        #region Property
        /// <summary>
        /// 获得实例.
        /// </summary>
        public static AnalyzerCfgModel Instance {
            get {
                if (instance == null)
                    instance = new AnalyzerCfgModel();
                return instance;
            }
        }

        public AnalyzerSummaryModel SummaryModel {
            get { return summaryModel; }
        }

        /// <summary>
        /// 获得绑定的分析仪.
        /// </summary>
        public string EnableAnalyzerID {
            // Returns empty when the service gives a null or empty list. If the stored binding is
            // not among the current IDs, the getter rebinds to the first listed analyzer and
            // stores that analyzer's flow line name. AnalyzerChanged is raised only when the save
            // succeeds, but the new ID is returned even if it fails. Example: analyzers A1 and A2
            // with stored binding X returns A1, saved with A1's flow line name.
            get {
                AnalyzerInfo[] allAnalyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                if (allAnalyzers == null)
                    return string.Empty;

                List<string> allAnalyzerIDs = allAnalyzers.Select(p => p.Identifier).ToList();
                if (allAnalyzerIDs.Count == 0)
                    return string.Empty;

                OperaterConfig config = new OperaterConfig();
                string bindingAnalyzerID = config.BindingAnalyzer;

                if (!allAnalyzerIDs.Contains(bindingAnalyzerID)) {
                    string oldBindingAnalyzer = bindingAnalyzerID;
                    bindingAnalyzerID = allAnalyzerIDs[0];
                    config.BindingAnalyzer = bindingAnalyzerID;
                    config.FlowLineName = ClientServiceOP.Instance.AnalyzerManagerService.GetFlowLineNameByAnalyzerID(bindingAnalyzerID);
                    if (config.UpdateConfig(false))
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Binding Analyzer Revised: old analyzer is {0}, new analyzer is {1}, alternative analyzers is {2}", oldBindingAnalyzer, bindingAnalyzerID, string.Join(", ", allAnalyzerIDs));
                        RaiseAnalyzerChanged();
                    }
                }
                return bindingAnalyzerID;
            }
        }

        public AnalyzerInfo EnableAnalyzer {
            get {
                // Reading the ID first may rebind and raise AnalyzerChanged; the list is then
                // fetched again, and the result is null when it is null or holds no analyzer with
                // that ID, for example when the ID came back empty.
                string analyzerID = this.EnableAnalyzerID;
                AnalyzerInfo[] allAnalyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                if (allAnalyzers == null)
                    return null;

                return allAnalyzers.FirstOrDefault(a => a.Identifier == analyzerID);
            }
        }

        public bool HasCommportChannel {
            get {
                // True when at least one listed analyzer uses the comm-port channel; false for a
                // null or empty list.
                AnalyzerInfo[] allAnalyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                if (allAnalyzers != null)
                    return allAnalyzers.FirstOrDefault(a => a.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel) != null;
                return false;
            }
        }
        #endregion

        #region method

        /// <summary>
        /// 设置当前绑定的Analyzer.
        /// </summary>
        /// <param name="analyzerID"></param>
        public bool SetBindingAnalyzer(string analyzerID) {
            // Passing the ID that is already bound writes nothing, raises nothing and returns
            // true. Otherwise the ID and its flow line name are written together, the save result
            // is returned, and AnalyzerChanged is raised only on success.
            if (analyzerID == null) {
                throw new ArgumentNullException("analyzerID");
            }

            bool ret = true;
            OperaterConfig config = new OperaterConfig();

            if (config.BindingAnalyzer != analyzerID) {
                config.BindingAnalyzer = analyzerID;
                config.FlowLineName = ClientServiceOP.Instance.AnalyzerManagerService.GetFlowLineNameByAnalyzerID(analyzerID);
                ret = config.UpdateConfig(false);
                if (ret)
                    RaiseAnalyzerChanged();
            }
            return ret;
        }

        public void TryUpdateBindingAnalyzerName() {
            // Aligns the stored flow line name with the service's current name for the bound
            // analyzer. Nothing is written when they already match, and no event is raised either
            // way, only a log line saying whether the save worked.
            OperaterConfig config = new OperaterConfig();
            string analyzerID = config.BindingAnalyzer;
            string analyzerName = config.FlowLineName;
            string realAnalyzerName = ClientServiceOP.Instance.AnalyzerManagerService.GetFlowLineNameByAnalyzerID(analyzerID);
            if (analyzerName != realAnalyzerName) {
                config.FlowLineName = realAnalyzerName;
                if (config.UpdateConfig(false)) {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerCfgModel.TryUpdateBindingAnalyzerName: name={0}, realFlowLineName={1}", analyzerName, realAnalyzerName);
                } else
                {
                    GenericLogger<TraceLogger>.RecordInfo("AnalyzerCfgModel.TryUpdateBindingAnalyzerName: update CFG Fail. name={0}, realFlowLineName={1}", analyzerName, realAnalyzerName);
                }
            }
        }

        /// <summary>
        /// 触发AnalyzerChanged事件.
        /// </summary>
        public void RaiseAnalyzerChanged() {
            DelegateHelper.RaiseEvent(AnalyzerChanged, this);
        }

        public void RaiseAlternateAnalyzersChanged() {
            DelegateHelper.RaiseEvent(AlternateAnalyzersChanged, this);
        }

        #endregion


        protected override void OnCountTimerTick(object state) {
            base.OnCountTimerTick(state);

            // The cached summary's version is sent, or empty when none is held; only a reported
            // change refetches the summary before AlternateAnalyzersChanged fires, so handlers
            // read the new one through SummaryModel.
            bool analysersChanged = ClientServiceOP.Instance.AnalyzerManagerService.PollAnalyzerSummary(summaryModel == null ? string.Empty : summaryModel.Version);
            if (analysersChanged) {
                summaryModel = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzerSummaryModel();
                RaiseAlternateAnalyzersChanged();
            }
        }

        private AnalyzerSummaryModel summaryModel;
    }
}
