/*
 * Reacts to sample-tab change events raised by a SampleTabViewModel by comparing the configuration
 * now held by ConfigProvider with the previous configuration carried in the event arguments. The
 * constructor subscribes the handler. The handler is then driven by the change kinds listed in the
 * event. For a content change, each tab whose specification differs from its old counterpart is
 * passed to GetTabConditionChangedContent, which renders one section per changed filter condition.
 * For a visibility or order change, the shown tab names are collected in old and new order and, if
 * they differ, joined into an "old->new" string. Exceptions are logged and swallowed unless the
 * helper classifies them as critical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using SampleTabType = Quavito.Hematology.CommonTypes.SampleTabType;
using SampleScanState = Quavito.Hematology.CommonTypes.SampleScanState;
using SampleTabPrintState = Quavito.Hematology.CommonTypes.SampleTabPrintState;
namespace LabXpertDmuClient
{
    /// <summary>
    /// Holds only the view model it listens to; all comparison data comes from ConfigProvider and
    /// the event arguments at the moment each event fires.
    /// </summary>
    public class SampleTabChangedRecorder
    {
        #region — Variables —

        /// <summary>
        /// View model whose SampleTabChanged event drives this recorder; may be null, in which case
        /// nothing is subscribed.
        /// </summary>
        private SampleTabViewModel tabVieModel;

        #endregion

        #region — Constructors —

        /// <summary>
        /// Stores the view model and subscribes to its change event, so the recorder only does work
        /// once the view model raises SampleTabChanged.
        /// </summary>
        public SampleTabChangedRecorder(SampleTabViewModel tabVieModel)
        {
            this.tabVieModel = tabVieModel;

            // The field is assigned before this check, so a null view model leaves a recorder that
            // holds null and never receives events.
            if (null == tabVieModel) return;
            // Removing before adding is a no-op the first time, and keeps at most one subscription
            // of this instance's handler on the event.
            this.tabVieModel.SampleTabChanged -= OnSampleTabChanged;
            this.tabVieModel.SampleTabChanged += OnSampleTabChanged;
        }

        #endregion

        #region — Methods —

        /// <summary>
        /// Compares current and previous tab configuration for each change kind named in
        /// e.TabChangedTypes; both kinds can be handled in one call, content first.
        /// </summary>
        private void OnSampleTabChanged(object sender, SampleTabChangedArgs e)
        {
            // The current state is read fresh from ConfigProvider, while the previous state
            // travels in the event arguments; the handler relies on the config having been saved
            // before the event is raised.
            CustomSampleTabConfig customCfg = ConfigProvider.ReadConfig<CustomSampleTabConfig>();
            SampleTabDisplayConfig displayCfg = ConfigProvider.ReadConfig<SampleTabDisplayConfig>();
            
            CustomSampleTabConfig customOldCfg = e.CustomSampleTabOldCfg;
            SampleTabDisplayConfig displayOldCfg = e.SampleTabDisplayOldCfg;

            // If any of the four configurations is missing, no comparison is possible and the
            // event is ignored without logging.
            if (null == customCfg || null == displayCfg || null == customOldCfg || null == displayOldCfg) return;

            try
            {
                if (e.TabChangedTypes.Contains(TabChangedType.Content))
                {
                    // The current specifications drive the loop, so a tab that exists only in the
                    // old configuration is never reported here.
                    List<SampleTabSpecification> tabSpecs = customCfg.CustomSampleTab.Select(n => n.SampleTabSpecification).ToList();

                    StringBuilder sb = new StringBuilder();
                    foreach (SampleTabSpecification tab in tabSpecs)
                    {
                        // Old and new tabs are paired by CusSampleTabType; a new tab type with no
                        // old match yields null and is skipped by the check below.
                        CustomSampleTab oldTab = 
                            customOldCfg.CustomSampleTab.FirstOrDefault(c => c.SampleTabSpecification.CusSampleTabType == tab.CusSampleTabType);

                        // if tab is not equal, print changed content, else not print.
                        if (null != oldTab && tab != oldTab.SampleTabSpecification)
                        {
                            // Each changed tab contributes one block of text followed by a line
                            // break, in the order of the current configuration.
                            string str = GetTabConditionChangedContent(oldTab.SampleTabSpecification, tab);
                            sb.Append(str);
                            sb.Append(Environment.NewLine);
                        }
                    }
                    string strConenct = sb.ToString();
                    string title = ResManager.GetStrOrId("IDS_CUSTOM_SAMPLE_TABLE");
                }

                // Builds the list of visible tab names before and after the change, so a pure
                // reorder, show or hide can be compared as sequences.
                if (e.TabChangedTypes.Contains(TabChangedType.VisibleAndOrder))
                {
                    List<SampleTabDisplayInfo> displayInfos = displayCfg.DisplaySampleTabs.Select(n => n.DisplaySampleTabInfo).ToList();
                    List<SampleTabDisplayInfo> oldDisplayInfos = displayOldCfg.DisplaySampleTabs.Select(n => n.DisplaySampleTabInfo).ToList();
                    List<CustomSampleTab> customTabs = customCfg.CustomSampleTab;
                    List<CustomSampleTab> oldCustomTabs = customOldCfg.CustomSampleTab;

                    List<string> oldOrder = new List<string>();
                    List<string> newOrder = new List<string>();
                    // Rack-cache visibility is decided once from the old configuration's RackCache
                    // specification and applied to both the old and new lists; a null result from
                    // the check counts as hidden.
                    List<SampleTabSpecification> cTabSpecs = customOldCfg.CustomSampleTab.Select(n => n.SampleTabSpecification).ToList();
                    bool? isShowRack = SampleTabViewModel.CheckIsShowRackCache(cTabSpecs.FirstOrDefault(p => p.CusSampleTabType == SampleTabType.RackCache));
                    bool isShowR = null != isShowRack && isShowRack.Value;

                    // Both display lists are read with the same index i, pairing old and new
                    // entries by position rather than by tab type.
                    for (int i = 0; i < displayInfos.Count; ++i)
                    {
                        var oldTabType = oldDisplayInfos[i].SampleTabType;
                        var oldTab = oldCustomTabs.FirstOrDefault(n => n.SampleTabSpecification.CusSampleTabType == oldTabType);
                        // A display entry whose type has no custom tab still contributes an empty
                        // name when shown, so it still affects the order comparison.
                        var oldTabName = null != oldTab ? ResManager.GetStrOrId(oldTab.SampleTabSpecification.SampleTabName) : string.Empty;
                        if (oldDisplayInfos[i].IsShow)
                        {
                            // The RackCache tab is listed only when rack-cache display is on;
                            // every other tab is listed whenever IsShow is true.
                            if (oldTabType != SampleTabType.RackCache || isShowR)
                            {
                                oldOrder.Add(oldTabName);
                            }
                        }

                        var newTabType = displayInfos[i].SampleTabType;
                        var newTab = customTabs.FirstOrDefault(n => n.SampleTabSpecification.CusSampleTabType == newTabType);
                        var newTabName = null != newTab ? ResManager.GetStrOrId(newTab.SampleTabSpecification.SampleTabName) : string.Empty;
                        if (displayInfos[i].IsShow)
                        {
                            if (newTabType != SampleTabType.RackCache || isShowR)
                            {
                                newOrder.Add(newTabName);
                            }
                        }
                    }

                    // An identical visible order means nothing changed for this kind, and the
                    // return leaves the whole handler at this point.
                    if (CollectionAdditory.OrderEqualsIncludingNull(oldOrder, newOrder))
                    {
                        return;
                    }

                    // For example, old visible [A, B, C] and new [B, A] give "A,B,C->B,A" when the
                    // IDS_COMMA text is ","; the separator always comes from the resource lookup.
                    string content = string.Join(ResManager.GetStrOrId("IDS_COMMA"), oldOrder)
                                            + "->"
                                            + string.Join(ResManager.GetStrOrId("IDS_COMMA"), newOrder);

                    string title = ResManager.GetStrOrId("IDS_CUSTOM_SAMPLE_TABLE");
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged first; only those the helper flags as critical are
                // rethrown with their original stack, and the rest end the handler quietly.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Renders the differences between two specifications of the same tab: a header naming the
        /// new tab, then one "label: value; " section for each condition whose old and new values
        /// differ, always in the same fixed order.
        /// </summary>
        private string GetTabConditionChangedContent(SampleTabSpecification oldTab, SampleTabSpecification newTab)
        {
            // Either side missing yields an empty string, so the caller appends only a line break
            // for this tab.
            if (null == oldTab || null == newTab)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The header is written for every non-null pair, even when no condition section
            // follows it.
            sb.Append(ResManager.GetStrOrId("IDS_LIST_PAGE_TITLE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
            sb.Append(ResManager.GetStrOrId(newTab.SampleTabName));
            sb.Append(ResManager.GetStrOrId("; "));
            sb.Append(Environment.NewLine);

            // For most list conditions a null new value means no restriction and is shown as the
            // IDS_SET_ALL text; a non-null value is listed in full.
            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.FilterMachines, newTab.FilterMachines))
            {
                sb.Append(ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.FilterMachines)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    // IVD names from all selected machines are flattened into one list; a machine
                    // with a null FilterIVD contributes nothing, and empty names are dropped.
                    var matchIVD = newTab.FilterMachines.SelectMany(f => f.FilterIVD ?? new string[0]).Where(f => !string.IsNullOrEmpty(f)).ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), matchIVD));
                }
                sb.Append("; ");
            }

            var oldDetailedSections = null != oldTab.RackInfo ? oldTab.RackInfo.RackRanges : null;
            var newDetailedSections = null != newTab.RackInfo ? newTab.RackInfo.RackRanges : null;
            bool isReportChange = false;
            // A rack section is needed when RackInfo appears or disappears, when the open-rack
            // flag flips, or when the range lists differ, which is checked just below.
            if (oldTab.RackInfo == null && newTab.RackInfo == null)
            {
                isReportChange = false;
            }
            else if (oldTab.RackInfo != null && newTab.RackInfo != null)
            {
                isReportChange = oldTab.RackInfo.IsOpenRack != newTab.RackInfo.IsOpenRack;
            }
            else
            {
                isReportChange = true;
            }
            if (isReportChange || !CollectionAdditory.OrderEqualsIncludingNull(oldDetailedSections, newDetailedSections))
            {
                sb.Append(ResManager.GetStrOrId("IDS_SHELFNO")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                // Only with no open-rack flag and no ranges is the rack setting shown as
                // IDS_SET_ALL.
                if ((null == newTab.RackInfo || !newTab.RackInfo.IsOpenRack) && newDetailedSections == null)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                // An open rack is shown first, followed by a separator only when ranges follow.
                if (newTab.RackInfo != null && newTab.RackInfo.IsOpenRack)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_EMPTY_RACK"));
                    sb.Append(newDetailedSections == null ? string.Empty : ResManager.GetStrOrId("IDS_COMMA"));
                }
                // For example, open rack with ranges 1-5 and 8-9 renders the empty-rack text,
                // comma, "1-5", comma, "8-9"; without the open flag only the ranges appear.
                if (newDetailedSections != null)
                {
                    var ranges = newDetailedSections.ToList();
                    for (int i = 0; i < ranges.Count; ++i)
                    {
                        sb.Append(ranges[i].StartRange + "-" + ranges[i].EndRange);
                        if (i < ranges.Count - 1)
                        {
                            sb.Append(ResManager.GetStrOrId("IDS_COMMA"));
                        }
                    }
                }
                sb.Append("; ");
            }

            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.ProjectTypes, newTab.ProjectTypes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_ITEMTYPE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.ProjectTypes)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var itemTypes = newTab.ProjectTypes.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), itemTypes.Select(n => UIHelper.GetItemTypeString(n)).ToList()));
                }
                sb.Append("; ");
            }

            // Unlike the other lists, a null new ReportTypes suppresses the section entirely, and
            // it is an empty array that is shown as IDS_SET_ALL.
            if (null != newTab.ReportTypes && !CollectionAdditory.OrderEqualsIncludingNull(oldTab.ReportTypes, newTab.ReportTypes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_REPORTTYPE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (newTab.ReportTypes.Length == 0)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var reportTypes = newTab.ReportTypes.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), reportTypes.Select(n => UIHelper.GetReportTypeString(n)).ToList()));
                }
                sb.Append("; ");
            }

            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.ReexamTypes, newTab.ReexamTypes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_REEXAM_MODE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.ReexamTypes)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var reexamTypes = newTab.ReexamTypes.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), reexamTypes.Select(n => UIHelper.GetReexamStateString(n)).ToList()));
                }
                sb.Append("; ");
            }

            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.SampleTabSampleState, newTab.SampleTabSampleState))
            {
                sb.Append(ResManager.GetStrOrId("IDS_SAMPLE_STATE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.SampleTabSampleState)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var tabSampleStates = newTab.SampleTabSampleState.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), tabSampleStates.Select(n => UIHelper.GetSampleTabSampleStateString(n)).ToList()));
                }
                sb.Append("; ");
            }

            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.TransmitState, newTab.TransmitState))
            {
                sb.Append(ResManager.GetStrOrId("IDS_COMMUNATION_STATE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.TransmitState)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var tabCommStates = newTab.TransmitState.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), tabCommStates.Select(n => UIHelper.GetTransmitStateString(n)).ToList()));
                }
                sb.Append("; ");
            }

            List<string> moreConditionList = new List<string>();
            // Scan state and print state share one "more condition" section, written when either
            // of them changed.
            if (oldTab.SampleScanState != newTab.SampleScanState
                || oldTab.PrintState != newTab.PrintState)
            {
                // A None value adds no text; if both are None, the section shows IDS_SET_ALL
                // instead of an empty list.
                if (newTab.SampleScanState != SampleScanState.None)
                {
                    moreConditionList.Add(UIHelper.GetSampleScanStateString(newTab.SampleScanState));
                }
                if (newTab.PrintState != SampleTabPrintState.None)
                {
                    moreConditionList.Add(UIHelper.GetSamplePrintStateString(newTab.PrintState));
                }

                sb.Append(ResManager.GetStrOrId("IDS_MORE_CONDITION")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                sb.Append(moreConditionList.Count > 0 ? string.Join(ResManager.GetStrOrId("IDS_COMMA"), moreConditionList) : ResManager.GetStrOrId("IDS_SET_ALL"));
                sb.Append("; ");
            }

            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.SampleAlertFlags, newTab.SampleAlertFlags))
            {
                sb.Append(ResManager.GetStrOrId("IDS_TITLE_FLAG")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.SampleAlertFlags)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var abnormalAlertTypes = newTab.SampleAlertFlags.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), abnormalAlertTypes.Select(n => UIHelper.GetAbnormalAlertTypeString(n)).ToList()));
                }
                sb.Append("; ");
            }
            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.BloodModes, newTab.BloodModes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_TITLE_BLOOD_MODE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.BloodModes)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var bloodModes = newTab.BloodModes.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), bloodModes.Select(n => UIHelper.GetBloodModeString(n)).ToList()));
                }
                sb.Append("; ");
            }
            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.SamleModes, newTab.SamleModes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_MODE_SAMPLING")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.SamleModes)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    var sampleModes = newTab.SamleModes.ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), sampleModes.Select(n => UIHelper.GetSampleModeString(n)).ToList()));
                }
                sb.Append("; ");
            }
            if (!CollectionAdditory.OrderEqualsIncludingNull(oldTab.AnalyzeModes, newTab.AnalyzeModes))
            {
                sb.Append(ResManager.GetStrOrId("IDS_ANALYSIS_MODE")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                if (null == newTab.AnalyzeModes)
                {
                    sb.Append(ResManager.GetStrOrId("IDS_SET_ALL"));
                }
                else
                {
                    // Analyze modes are converted to their string form before lookup, since
                    // GetAnalyzeModeString is given strings here.
                    var sampleModes = newTab.AnalyzeModes.Select(a => a.ToString()).ToList();
                    sb.Append(string.Join(ResManager.GetStrOrId("IDS_COMMA"), sampleModes.Select(n => UIHelper.GetAnalyzeModeString(n)).ToList()));
                }
                sb.Append("; ");
            }

            // Each section ends with "; ", so the result for a changed tab is the header followed
            // by the concatenated sections, with no trailing line break added here.
            return sb.ToString();
        }

        #endregion
    }
}
