/*
 * Event payload that tells handlers which kinds of sample-tab change happened and hands them the
 * custom tab and display configurations from before the change.
 */
using System;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
    public class SampleTabChangedArgs : EventArgs
    {
        /// <summary>
        /// The constructor overwrites this initial empty list with whatever it receives, null
        /// included, and stores that reference without copying it.
        /// </summary>
        private List<TabChangedType> tabChangedTypes = new List<TabChangedType>();
        private CustomSampleTabConfig customSampleTabOldCfg;
        private SampleTabDisplayConfig sampleTabDisplayOldCfg;

        public SampleTabChangedArgs(List<TabChangedType> tabChangedTypes, CustomSampleTabConfig customSampleTabOldCfg, SampleTabDisplayConfig sampleTabDisplayOldCfg)
        {
            this.tabChangedTypes = tabChangedTypes;
            this.customSampleTabOldCfg = customSampleTabOldCfg;
            this.sampleTabDisplayOldCfg = sampleTabDisplayOldCfg;
        }

        /// <summary>
        /// Handlers get the stored list itself, so changes they make to it affect every holder of
        /// that list.
        /// </summary>
        public List<TabChangedType> TabChangedTypes
        {
            get { return tabChangedTypes; }
        }

        public CustomSampleTabConfig CustomSampleTabOldCfg
        {
            get { return customSampleTabOldCfg; }
        }

        public SampleTabDisplayConfig SampleTabDisplayOldCfg
        {
            get { return sampleTabDisplayOldCfg; }
        }
    }
}
