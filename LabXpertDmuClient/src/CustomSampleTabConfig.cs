/*
 * Holds a sample-tab layout made of three parts: a list of custom tabs, a state flag saying how
 * that list was set up, and a list of analyzers. It converts all three to and from a
 * ConfigStoreDictionary, with SampleTabConfig.xml passed to the base class. ToStoreObject writes
 * the state, the analyzer array and the tab array under the three fieldmap keys. ToConfigObject
 * reads them back in the same order and rebuilds both lists in place. InitalDefaultSampleTab swaps
 * the tab list for the dictionary service's defaults and marks the state as auto-customized, while
 * equality looks only at the tab list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using ReportType = Quavito.Hematology.CommonTypes.ReportType;
using SampleTabType = Quavito.Hematology.CommonTypes.SampleTabType;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Both constructors pass TemplateNameValue and the file name SampleTabConfig.xml to
    /// BaseConfigDataWithFile.
    /// </summary>
    public class CustomSampleTabConfig : BaseConfigDataWithFile, IEquatable<CustomSampleTabConfig>
    {
        private const string TemplateNameValue = "CustomSampleTabConfig";

        /// <summary>
        /// Store keys by position: index 0 holds the state as text, 1 the analyzer array, 2 the tab
        /// array; ToStoreObject and ToConfigObject both index this array, so renaming or reordering
        /// entries makes previously stored data load under different fields.
        /// </summary>
        private static string[] fieldmap = { "SampleTabCfgState",
                                             "CurrentAllAnalyzers",
                                              "SampleTabCollection" };

        /// <summary>
        /// Keeps the enum's zero value after the parameterless constructor until ToConfigObject or
        /// InitalDefaultSampleTab assigns it.
        /// </summary>
        private SampleTabCfgState sampleTabCfgState;

        /// <summary>
        /// Replaced wholesale by the second constructor or the setter; ToConfigObject clears and
        /// refills whichever list is held here at that moment.
        /// </summary>
        private List<FilterMachine> currentAllAnalyzers = new List<FilterMachine>();

        /// <summary>
        /// These eleven default tabs stay in place for the parameterless constructor until
        /// ToConfigObject or InitalDefaultSampleTab replaces them. Only the HbA1c tab carries HbA1c;
        /// every other tab carries BloodRoutine.
        /// </summary>
        private List<CustomSampleTab> customSampleTab = new List<CustomSampleTab>
                                                            {
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Today,
                                                                           SampleTabName = "IDS_MENU_TODAY_SAMPLES",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.HbA1c,
                                                                           SampleTabName = "IDS_STATE_HBA1C",
                                                                           ReportTypes = new[] { ReportType.HbA1c }
                                                                       }),
                                                               
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Query,
                                                                           SampleTabName = "IDS_MENU_SEARCH_SAMPLES",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.QC,
                                                                           SampleTabName = "IDS_QC",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Consistency,
                                                                           SampleTabName = "IDS_CONSISTENCY_TITLE",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Worklist,
                                                                           SampleTabName = "IDS_MENU_WORK_ORDER",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Custom1,
                                                                           SampleTabName = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_1",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Custom2,
                                                                           SampleTabName = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_2",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Custom3,
                                                                           SampleTabName = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_3",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Custom4,
                                                                           SampleTabName = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_4",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       }),
                                                               new CustomSampleTab(
                                                                   new SampleTabSpecification
                                                                       {
                                                                           CusSampleTabType = SampleTabType.Custom5,
                                                                           SampleTabName = "IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_5",
                                                                           ReportTypes = new[] { ReportType.BloodRoutine }
                                                                       })
                                                            };
        /// <summary>
        /// Leaves the analyzer list empty, the state at its zero value and the eleven built-in tabs
        /// in place.
        /// </summary>
        public CustomSampleTabConfig()
            : base(TemplateNameValue, "SampleTabConfig.xml")
        { }

        /// <summary>
        /// Only the tab source is checked for null; the state and analyzer list are taken as given.
        /// </summary>
        public CustomSampleTabConfig(IList<CustomSampleTab> srcCustomSampleTab,
                                             SampleTabCfgState srcSampleTabCfgInitialSource,
                                             List<FilterMachine> srcCurrentAllAnalyzers)
            : base(TemplateNameValue,"SampleTabConfig.xml")
        {
            if (srcCustomSampleTab == null)
            {
                throw new ArgumentNullException("srcSampleTabConditionCollection");
            }
            this.sampleTabCfgState = srcSampleTabCfgInitialSource;
            // Stored by reference, so the Clear and Add calls in ToConfigObject change the
            // caller's list too; if null is passed, ToStoreObject and ToConfigObject throw when
            // they enumerate or clear it.
            this.currentAllAnalyzers = srcCurrentAllAnalyzers;
            // ToList builds a new list, so adding or removing tabs here does not touch the
            // caller's collection, though the CustomSampleTab objects themselves are shared.
            this.customSampleTab = srcCustomSampleTab.ToList();
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove tabs change this config directly.
        /// </summary>
        public List<CustomSampleTab> CustomSampleTab
        {
            get { return this.customSampleTab; }
        }

        public SampleTabCfgState SampleTabCfgState
        {
            get { return this.sampleTabCfgState; }
        }

        public List<FilterMachine> CurrentAllAnalyzers
        {
            get { return currentAllAnalyzers; }
            set { currentAllAnalyzers = value; }
        }

        /// <summary>
        /// Both operators hand the two operands unchanged to ObjectHelper.Equals, and != is just
        /// its negation.
        /// </summary>
        public static bool operator ==(CustomSampleTabConfig obj1, CustomSampleTabConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CustomSampleTabConfig obj1, CustomSampleTabConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        /// <summary>
        /// Replaces the current tabs with one CustomSampleTab per default specification, in the
        /// order the dictionary service returns them, and leaves the analyzer list untouched.
        /// </summary>
        public void InitalDefaultSampleTab()
        {
            customSampleTab.Clear();
            
            // A null default set falls back to an empty array, which leaves the tab list empty
            // while the state below is still set.
            var defaultItems = DictionaryServiceOP.DefaultSampleTabSpecification ?? new SampleTabSpecification[0];

            defaultItems.ToList().ForEach(s => customSampleTab.Add(new CustomSampleTab(s)));
                
            // Set even when no defaults existed and the tab list ended up empty.
            sampleTabCfgState = SampleTabCfgState.HasAutoCustomized;
        }
        /// <summary>
        /// Writes the three fields in fieldmap order; each array node first gets an
        /// ArrayDescribeNode built from a default-constructed element, then one entry per item.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary d = new ConfigStoreDictionary();

            // Written as the enum name, which Enum.TryParse in ToConfigObject reads back.
            d.Add(fieldmap[0], new ConfigNode(sampleTabCfgState.ToString()));

            d[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            d[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new FilterMachineConfig().ToStoreObject());
            foreach (var item in currentAllAnalyzers)
            {
                // Each FilterMachine is wrapped in a FilterMachineConfig to serialize it;
                // ToConfigObject reverses this by copying AnalyzerIdentifier and FilterIVD back
                // out.
                d[fieldmap[1]].ArrayNode.Add(new ConfigNode(new FilterMachineConfig(item).ToStoreObject()));
            }

            d.Add(fieldmap[2], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            d[fieldmap[2]].ArrayDescribeNode = new ConfigNode(new CustomSampleTab().ToStoreObject());
            // Tabs are written in list order, and ToConfigObject re-adds them in the same order.
            foreach (var item in customSampleTab)
            {
                d[fieldmap[2]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }

            return d;
        }

        /// <summary>
        /// Reads the state, then the analyzers, then the tabs, returning false at the first part
        /// that fails to parse. Work done before a failure is kept: a bad third tab, for example,
        /// leaves the new state, the full analyzer list and the first two tabs in place.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            SampleTabCfgState temp = SampleTabCfgState.HasAutoCustomized;
            // TryParse always assigns temp, so its initial value never survives; text that is
            // neither a member name nor a number returns false before any field has changed.
            if (!Enum.TryParse(storeObject[fieldmap[0]].ValueNode, out temp))
            {
                return false;
            }
            this.sampleTabCfgState = temp;

            // Clearing first makes the stored analyzers replace, not extend, the current ones; the
            // tab list below is handled the same way.
            currentAllAnalyzers.Clear();
            foreach (var item in storeObject[fieldmap[1]].ArrayNode)
            {
                FilterMachineConfig filterMachineConfig = new FilterMachineConfig();
                if (!filterMachineConfig.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }
                // Only AnalyzerIdentifier and FilterIVD are carried from the parsed config into
                // the new FilterMachine.
                FilterMachine filterMachine = new FilterMachine
                                                  {
                                                      AnalyzerIdentifier =
                                                          filterMachineConfig.AnalyzerIdentifier,
                                                      FilterIVD = filterMachineConfig.FilterIVD
                                                  };
                currentAllAnalyzers.Add(filterMachine);
            }

            customSampleTab.Clear();
            foreach (var item in storeObject[fieldmap[2]].ArrayNode)
            {
                // This local shadows the field of the same name, which is why the Add below goes
                // through this.
                CustomSampleTab customSampleTab = new CustomSampleTab();
                if (!customSampleTab.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }
                this.customSampleTab.Add(customSampleTab);
            }
            return true;
        }

        #region IEquatable<CustomSampleTabConfig> Members

        /// <summary>
        /// Compares only the tab lists through CollectionAdditory.UniqueCollectionEquals, so two
        /// configs with different states or analyzers still count as equal.
        /// </summary>
        public bool Equals(CustomSampleTabConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.UniqueCollectionEquals(this.customSampleTab, other.customSampleTab);
        }

        #endregion

        #region Overwrite of System.object methods

        /// <summary>
        /// Null and objects of any other type become null through the as cast and so compare false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as CustomSampleTabConfig);
        }

        /// <summary>
        /// Every instance returns the same constant, which keeps the hash consistent with Equals
        /// whatever the tabs hold, while all instances share one bucket in hash-based collections.
        /// </summary>
        public override int GetHashCode()
        {
            return TemplateNameValue.GetHashCode();
        }

        #endregion
    }
}
