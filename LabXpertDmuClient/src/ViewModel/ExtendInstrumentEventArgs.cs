namespace LabXpertDmuClient.ViewModel
{
    using System;

    /// <summary>
    /// Define the data container to carry the selected extended node
    /// </summary>
    public class ExtendInstrumentEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes the class
        /// </summary>
        /// <param name="node">extended Analyzer Nodes</param>
        /// <param name="isExtend">whether the node is extended</param>
        public ExtendInstrumentEventArgs(AnalyzerNavigationNode node, bool isExtend)
        {
            // node must not be null, or this throws NullReferenceException. Node holds the Clone()
            // result, which is null if Clone() returns another type.
            Node = node.Clone() as AnalyzerNavigationNode;
            IsExtend = isExtend;
        }

        /// <summary>
        /// Gets the selected Analyzer node
        /// </summary>
        public AnalyzerNavigationNode Node
        {
            // Private setter, so Node and IsExtend are fixed once constructed.
            get;
            private set;
        }

        /// <summary>
        /// Gets whether the node is extended
        /// </summary>
        public bool IsExtend
        {
            get;
            private set;
        }
       
       
    }
}
