namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using CommonTypes;

    /// <summary>
    /// The analyzer query work list event args for the bi directional 16 model analyzer
    /// </summary>
    public class AnalyzerQueryWorklistEventArgs : EventArgs
    {
        /// <summary>
        /// The order for the sample
        /// </summary>
        private TubeOrderData queryOrder = new TubeOrderData(string.Empty);

        /// <summary>
        /// The list to contain the order of the Other samples
        /// </summary>
        private List<TubeOrderData> worklist = new List<TubeOrderData>();

        /// <summary>
        /// Return whether the arg is ok.
        /// </summary>
        private bool isOk;

        #region properties :

        /// <summary>
        /// Gets and sets original data send by analyzer when query TubeOrder
        /// </summary>
        /// <value>All tubeOrder message including analyzer data</value>
        public TubeOrderData QueryOrder
        {
            // Not null by default. It starts as an order built from an empty string, so handlers
            // can read it before assigning.
            get
            {
                return this.queryOrder;
            }

            set
            {
                this.queryOrder = value;
            }
        }
        
        /// <summary>
        /// Gets and sets the worklist, an empty list by default.
        /// </summary>
        /// <value>the worklist to contain the order for other sample.</value>
        public List<TubeOrderData> Worklist
        {
            get
            {
                return this.worklist;
            }

            // The setter accepts null, so code that reads Worklist after handlers run cannot rely
            // on the empty default list.
            set
            {
                this.worklist = value;
            }
        }
        
        /// <summary>
        /// Gets and sets whether the arg is ok.
        /// </summary>
        public bool IsOk
        {
            // Starts false, the same default as AnalyzerQueryEventArgs.IsOk, until a handler sets
            // it.
            get
            {
                return this.isOk;
            }

            set
            {
                this.isOk = value;
            }
        }

        #endregion properties

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the AnalyzerQueryWorklistEventArgs class.
        /// </summary>
        public AnalyzerQueryWorklistEventArgs()
            : base()
        {
        }
        #endregion constructor

    }
}
