/*
 * Event arguments that carry a mutable list of sample ids to event handlers.
 */
using System;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
    public class SampleExportTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Starts empty, so the getter returns null only if null is assigned.
        /// </summary>
        private List<string> sampleIds = new List<string>();
        public List<string> SampleIds
        {
            get
            {
                return sampleIds;
            }
            set
            {
                sampleIds = value;
            }
        }
    }
}
