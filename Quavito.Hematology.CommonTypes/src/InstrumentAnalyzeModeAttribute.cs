/*
 * Attaches to a field of InstrumentType its AnalyzeModeGroup list and a custom-tab display flag;
 * InstrumentTypeHelper reads the list for GetAnalyeModeGroup, GetInstrumentTypes and
 * GetReportTypes, and the flag for SupportCustomTabAnalyeModeDisplay.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentAnalyzeModeAttribute : Attribute
    {
        private bool supportCustomTabDisplay = false;
        private AnalyzeModeGroup[] analyzeMode = new AnalyzeModeGroup[] { };

        public InstrumentAnalyzeModeAttribute(AnalyzeModeGroup[] analyzeMode, bool supportCustomTabDisplay)
        {
            this.analyzeMode = analyzeMode;
            this.supportCustomTabDisplay = supportCustomTabDisplay;
        }

        public AnalyzeModeGroup[] AnalyzeModeGroup
        {
            get { return analyzeMode; }
        }
        
        public bool SupportCustomTabDisplay
        {
            get { return supportCustomTabDisplay; }
        }
    }
}
