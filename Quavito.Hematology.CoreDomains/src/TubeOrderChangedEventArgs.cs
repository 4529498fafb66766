namespace Quavito.Hematology.CoreDomains
{
    using System;
    using CommonTypes;

    /// <summary>
    /// The tube order data changed event args
    /// </summary>
    public class TubeOrderChangedEventArgs:EventArgs
    {
        /// <summary>
        /// tube order data
        /// </summary>
        private TubeOrderData tubeOrderData;

        /// <summary>
        /// update state for the sample which was added to sent warning
        /// </summary>
        private bool updateState;

        #region properties :
        /// <summary>
        /// Gets or sets the tube order data.
        /// </summary>
        /// <value>The tube order data.</value>
        public TubeOrderData TubeOrder
        {
            // Null until a caller assigns it, because the constructor sets nothing. Readers must
            // check.
            get
            {
                return this.tubeOrderData;
            }
            set
            {
                this.tubeOrderData = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [update state].
        /// </summary>
        /// <value><c>true</c> if [update state]; otherwise, <c>false</c>.</value>
        public bool UpdateState
        {
            get
            {
                return this.updateState;
            }

            set
            {
                this.updateState = value;
            }
        }
        #endregion properties
        #region constructor :
        /// <summary>
        /// Takes no arguments. Both properties start at their defaults, a null order and a false
        /// state, and are filled through the setters.
        /// </summary>
        public TubeOrderChangedEventArgs() :
            base()
        {

        }
        #endregion constructor
    }
}
