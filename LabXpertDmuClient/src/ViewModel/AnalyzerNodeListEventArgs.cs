namespace LabXpertDmuClient.ViewModel
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Define the data container to carry the selected node
    /// </summary>
    public class AnalyzerNodeListEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes the class
        /// </summary>
        public AnalyzerNodeListEventArgs()
        {
        }

        /// <summary>
        /// Initializes the class
        /// </summary>
        /// <param name="selectNodes">Select the Analyzer Nodes</param>
        public AnalyzerNodeListEventArgs(List<AnalyzerNavigationNode> selectNodes)
        {
            // A null argument leaves the field at its empty initial list, so SelectNodes never
            // returns null.
            if (null != selectNodes)
            {
                // Builds a new list of each node's Clone() result, so later adds or removes in the
                // caller's list do not reach these args. A null element throws
                // NullReferenceException. Any Clone() result that is not an AnalyzerNavigationNode
                // becomes null.
                this.selectNodes = new List<AnalyzerNavigationNode>(selectNodes.Select(t => t.Clone() as AnalyzerNavigationNode));
            }
        }

        /// <summary>
        /// Initializes the class
        /// </summary>
        /// <param name="selectNodes">Select the Analyzer Nodes</param>
        /// <param name="cancelSelectNodes">Cancel Selected the Analyzer Nodes</param>
        public AnalyzerNodeListEventArgs(List<AnalyzerNavigationNode> selectNodes, List<AnalyzerNavigationNode> cancelSelectNodes)
        {
            if (null != selectNodes)
            {
                this.selectNodes = new List<AnalyzerNavigationNode>(selectNodes.Select(t => t.Clone() as AnalyzerNavigationNode));
            }

            // Same rules as selectNodes: null gives an empty list, never a null one.
            if (null != cancelSelectNodes)
            {
                this.cancelSelectNodes = new List<AnalyzerNavigationNode>(cancelSelectNodes.Select(t => t.Clone() as AnalyzerNavigationNode));
            }
        }

        /// <summary>
        /// Gets the selected Analyzer nodes
        /// </summary>
        public List<AnalyzerNavigationNode> SelectNodes
        {
            // Returns the stored list itself, so a handler that changes it changes what later
            // handlers see.
            get { return this.selectNodes; }
        }

        /// <summary>
        /// Gets the canceled selected Analyzer nodes
        /// </summary>
        public List<AnalyzerNavigationNode> CancelSelectNodes
        {
            get { return this.cancelSelectNodes; }
        }

        /// <summary>
        /// The selected Analyzer Nodes
        /// </summary>
        private List<AnalyzerNavigationNode> selectNodes = new List<AnalyzerNavigationNode>();

        /// <summary>
        /// The Cancel selected the Analyzer Nodes
        /// </summary>
        private List<AnalyzerNavigationNode> cancelSelectNodes = new List<AnalyzerNavigationNode>();

       
    }
}
