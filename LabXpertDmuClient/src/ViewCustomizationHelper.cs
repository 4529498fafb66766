/*
 * Resets display and layout settings to fixed values through a lazily created singleton, and
 * defines the stored split sizes of the sample detail view. Each reset method reads the current
 * config, overwrites fields with the constants, and saves with UpdateConfig(false). ResetLayoutSet
 * also resets four display flags for one report-type target and writes a user log entry only when
 * both saves succeed. SampleDetailViewLayoutConfig stores its four integers as text under the
 * names in fieldsmap.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ViewCustomizationHelper
    {
        /// <summary>
        /// These equal the field initializers of SampleDetailViewLayoutConfig (350, 150, 248, 210),
        /// so a reset gives the same sizes as a new layout object.
        /// </summary>
        private const int DefaultPatientInfoHeight = 350;
        private const int DefaultRemarkHeight = 150; 
        private const int DefaultFlagHeight = 248;
        private const int DefaultRecordHeight = 314;
        private const int DefaultBaseInfoWidth = 210;

        private ViewCustomizationHelper()
        {
        }

        internal void ResetPatientInfoRegionLayoutSet(bool patientInfoDisplay, bool noteDisplay, bool ruleRecordDisplay)
        {
            SampleDetailViewLayoutConfig layout = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();

            if (!ruleRecordDisplay)
            {
                layout.PatientInfoSplitHeight = DefaultPatientInfoHeight;
                // With the rule record region hidden, the split gets 314 + 150 = 464; when it is
                // shown, it gets only 150.
                layout.RuleRecordSplitHeight = DefaultRecordHeight + DefaultRemarkHeight;
            }
            else
            {
                layout.PatientInfoSplitHeight = DefaultPatientInfoHeight;
                layout.RuleRecordSplitHeight = DefaultRemarkHeight;
            }

            layout.UpdateConfig(false);           
        }

        internal void ResetHintRegionLayoutSet(bool expertHintDisplay)
        {
            // Nothing is read or saved when expertHintDisplay is false.
            if (expertHintDisplay)
            {
                SampleDetailViewLayoutConfig layout = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
                layout.ExpertHintSplitHeight = DefaultFlagHeight;
                layout.UpdateConfig(false);
            }
        }

        internal void ResetLayoutSet(List<ReportType> reportTarget)
        {
            bool resetSuccess = false;

            SampleDetailViews sampleDetailViews = ConfigProvider.New<SampleDetailViews>();

            // PrepareSampleDetailViewConfig returns the instance held inside sampleDetailViews, so
            // setting its flags below changes what the following UpdateConfig saves.
            SampleDetailViewDisplayConfig sampleDetailView = sampleDetailViews.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(reportTarget));

            // A fresh SampleDetailViewDisplayConfig supplies the default values of the four flags
            // copied below.
            SampleDetailViewDisplayConfig defaultSampleDetailView = new SampleDetailViewDisplayConfig();

            sampleDetailView.DisplayExpertHint = defaultSampleDetailView.DisplayExpertHint;
            sampleDetailView.DisplayNote = defaultSampleDetailView.DisplayNote;
            sampleDetailView.DisplayPatientInfo = defaultSampleDetailView.DisplayPatientInfo;
            sampleDetailView.DisplayRuleRecord = defaultSampleDetailView.DisplayRuleRecord;

            resetSuccess = sampleDetailViews.UpdateConfig(false);



            SampleDetailViewLayoutConfig layout = ConfigProvider.ReadConfig<SampleDetailViewLayoutConfig>();
            layout.PatientInfoSplitHeight = DefaultPatientInfoHeight;
            layout.RuleRecordSplitHeight = DefaultRemarkHeight;
            layout.ExpertHintSplitHeight = DefaultFlagHeight;
            layout.BaseInfoSplitWidth = DefaultBaseInfoWidth;

            // Because && short-circuits, the layout is saved only if the display save succeeded;
            // otherwise the new sizes stay in memory unsaved.
            resetSuccess = resetSuccess && layout.UpdateConfig(false); 

            if (resetSuccess)
            {
                // Log text comes from resource ids through ResManager.GetStrOrId.
                ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_SET_DISPLAY_SETTING"), ResManager.GetStrOrId("IDS_RESTORE_DEFAULT"));
            }
        }

        public static ViewCustomizationHelper Instance
        {
            get
            {
                // The instance is created on first access.
                if (null == instance)
                {
                    instance = new ViewCustomizationHelper();
                }

                return instance;
            }
        }

        private static ViewCustomizationHelper instance = null;
    }

    public class SampleDetailViewLayoutConfig : BaseConfigData
    {
        private static readonly string[] fieldsmap = new string[]
            {
                "PatientInfoSplitHeight",
                "RuleRecordSplitHeight",
                "ExpertHintSplitHeight",
                "BaseInfoSplitWidth"
            };

        private int patientInfoSplitHeight = 350;
        private int ruleRecordSplitHeight = 150;
        private int expertHintSplitHeight = 248;
        private int baseInfoSplitWidth = 210;

        public SampleDetailViewLayoutConfig()
            : base("SampleDetailViewLayoutConfig")
        {
        }

        public int PatientInfoSplitHeight { get { return patientInfoSplitHeight; } set { patientInfoSplitHeight = value; } }
        public int RuleRecordSplitHeight { get { return ruleRecordSplitHeight; } set { ruleRecordSplitHeight = value; } }
        public int ExpertHintSplitHeight { get { return expertHintSplitHeight; } set { expertHintSplitHeight = value; } }
        public int BaseInfoSplitWidth { get { return baseInfoSplitWidth; } set { baseInfoSplitWidth = value; } }

        #region IConfigObjectConverter<ConfigStoreDictionary> 成员


        public override Quavito.Hematology.ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            // Each int is written as text through CfgConverter.ToString under its fieldsmap name,
            // and ToConfigObject reads back the same names.
            ConfigStoreDictionary configStoreDictionary = new ConfigStoreDictionary();

            //Add Field
            configStoreDictionary.Add(fieldsmap[0], new ConfigNode(CfgConverter.ToString(PatientInfoSplitHeight)));


            configStoreDictionary.Add(fieldsmap[1], new ConfigNode(CfgConverter.ToString(RuleRecordSplitHeight)));


            configStoreDictionary.Add(fieldsmap[2], new ConfigNode(CfgConverter.ToString(ExpertHintSplitHeight)));

            configStoreDictionary.Add(fieldsmap[3], new ConfigNode(CfgConverter.ToString(BaseInfoSplitWidth)));


            return configStoreDictionary;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The fallbacks passed to CfgConverter.To are 325, 314, 248 and 210, while a new
            // object starts at 350, 150, 248 and 210.
            patientInfoSplitHeight = CfgConverter.To(storeObject[fieldsmap[0]].ValueNode, 325);

            ruleRecordSplitHeight = CfgConverter.To(storeObject[fieldsmap[1]].ValueNode, 314);

            expertHintSplitHeight = CfgConverter.To(storeObject[fieldsmap[2]].ValueNode, 248);

            baseInfoSplitWidth = CfgConverter.To(storeObject[fieldsmap[3]].ValueNode, 210);

            return true;
        }

        #endregion
    }
}
