using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.ViewModel
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Define the data container to carry the Net Change 
    /// </summary>
    public class NetChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes the class
        /// </summary>
        /// <param name="states">net states</param>
        public NetChangeEventArgs(List<KeyValuePair<AnalyzerNavigationNode, NetState>> states)
        {
            // A null states throws ArgumentNullException from Select, and a null key throws
            // NullReferenceException. Keys are replaced by their Clone() results and values are
            // kept. Order and duplicate keys are preserved because this is a list, not a
            // dictionary.
            netStates = new List<KeyValuePair<AnalyzerNavigationNode, NetState>>(states.Select(t => new KeyValuePair<AnalyzerNavigationNode, NetState>(t.Key.Clone() as AnalyzerNavigationNode, t.Value)));
        }

        /// <summary>
        /// Gets the net states of the Analyzer nodes
        /// </summary>
        public List<KeyValuePair<AnalyzerNavigationNode, NetState>> NetStates
        {
            get
            {
                // Set only in the constructor, so never null after it.
                return this.netStates;
            }
        }

        /// <summary>
        /// The net states of the Analyzer Nodes
        /// </summary>
        private List<KeyValuePair<AnalyzerNavigationNode, NetState>> netStates;
    }
}
