using System;
using System.Globalization;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The args for Analyzer tube event.
    /// </summary>
    public class AnalyzerTubeEventArgs : EventArgs
    {
        #region variables

        /// <summary>
        /// The tube on which event occurs.
        /// </summary>
        private ITube tube;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerTubeEventArgs"/> class.
        /// </summary>
        internal AnalyzerTubeEventArgs(ITube srcTube)
        {
            // The constructor is internal, so only this assembly raises tube events. Derived
            // constructors run this check first, so a null tube throws before their own argument
            // checks.
            if (srcTube == null)
            {
                throw new ArgumentNullException("srcTube");
            }
            this.tube = srcTube;
        }
        #endregion

        #region properties :
        /// <summary>
        /// Gets the tube.
        /// </summary>
        public ITube Tube
        {
            get
            {
                return tube;
            }
        }
        #endregion
        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "AnalyzerTubeEventArgs(tube={0})", tube);
        }
        #endregion
    }

    /// <summary>
    /// The analyzer repository event args for RelateSampleToTubeEvent.
    /// </summary>
    public class AnalyzerRelateSampleToTubeEventArgs : AnalyzerTubeEventArgs
    {
        #region member fields

        /// <summary>
        /// The original query.
        /// </summary>
        private AnalyzerQuery query;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerRelateSampleToTubeEventArgs"/> class.
        /// </summary>
        internal AnalyzerRelateSampleToTubeEventArgs(AnalyzerQuery srcQuery, ITube srcTube)
            : base(srcTube)
        {
            // Runs after the base check. If both arguments are null, the exception names srcTube,
            // not srcQuery.
            if (srcQuery == null)
            {
                throw new ArgumentNullException("srcQuery");
            }
            this.query = srcQuery;
        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the original query.
        /// </summary>
        /// <value>The query.</value>
        public AnalyzerQuery Query
        {
            get
            {
                return query;
            }
        }
        #endregion
        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Nests the base text, for example
            // "AnalyzerRelateSampleToTubeEventArgs(base=AnalyzerTubeEventArgs(tube=...),
            // query=...)".
            return String.Format(CultureInfo.CurrentCulture, "AnalyzerRelateSampleToTubeEventArgs(base={0}, query={1})", base.ToString(), query);
        }
        #endregion

    }

    /// <summary>
    /// The arg for an instrument direct order event.
    /// </summary>
    public class AnalyzerIvdDirectOrderEventArgs : AnalyzerTubeEventArgs
    {
        #region member fields :

        /// <summary>
        /// The instrument name.
        /// </summary>
        private string instrumentName = string.Empty;

        /// <summary>
        /// The detailed information.
        /// </summary>
        private DataTransNativeMethods.EvtCommonStartcounting evt = DataTransNativeMethods.EvtCommonStartcounting.Empty;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerIvdDirectOrderEventArgs"/> class.
        /// </summary>
        /// <param name="srcInstrumentName">Name of the src instrument.</param>
        /// <param name="srcEvt">The event.</param>
        /// <param name="srcTube">The src tube.</param>
        internal AnalyzerIvdDirectOrderEventArgs(string srcInstrumentName, DataTransNativeMethods.EvtCommonStartcounting srcEvt, ITube srcTube)
            : base(srcTube)
        {
            // The name must not be null but may be empty.
            if (srcInstrumentName == null)
            {
                throw new ArgumentNullException("srcInstrumentName");
            }
            this.instrumentName = srcInstrumentName;
            // Replaces the Empty default given at the field.
            this.evt = srcEvt;
        }
        #endregion
        #region properties :
        /// <summary>
        /// Gets the detailed information.
        /// </summary>
        public DataTransNativeMethods.EvtCommonStartcounting Evt
        {
            get
            {
                return evt;
            }
        }

        /// <summary>
        /// Read-only and fixed at construction.
        /// </summary>
        public string InstrumentName
        {
            get { return this.instrumentName; }
        }
        #endregion
        #region methods :
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerIvdDirectOrderEventArgs({0}, instrumentName={1}, evt={2})",
                base.ToString(),
                this.instrumentName,
                this.evt);
        }
        #endregion
    }

    /// <summary>
    /// The arg for DispatchTubeEvent.
    /// </summary>
    public class AnalyzerDispatchTubeEventArgs : AnalyzerTubeEventArgs
    {
        #region member fields

        /// <summary>
        /// The dispatch action.
        /// </summary>
        private AnalyzerDispatchTubeAction action;

        /// <summary>
        /// The details of the dispatch.
        /// </summary>
        private object details;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerDispatchTubeEventArgs"/> class.
        /// </summary>
        internal AnalyzerDispatchTubeEventArgs(ITube srcTube, AnalyzerDispatchTubeAction srcAction, object srcDetails)
            : base(srcTube)
        {
            // Neither the action nor the details are checked. Details may be null or any type, and
            // readers must cast it to the type they expect.
            this.action = srcAction;
            this.details = srcDetails;
        }

        #endregion
        #region properties :

        /// <summary>
        /// Gets the action.
        /// </summary>
        public AnalyzerDispatchTubeAction Action
        {
            get
            {
                return action;
            }
        }

        /// <summary>
        ///  Gets the details of the dispatch.
        /// </summary>
        public object Details
        {
            get
            {
                return details;
            }
        }
        #endregion
        #region methods :
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Details are not logged. Only the tube and the action appear.
            return String.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerDispatchTubeEventArgs(base={0}, action={1})",
                base.ToString(),
                this.action);
        }
        #endregion
    }

    /// <summary>
    /// The analyzer repository event args for OnlineEvent and OfflineEvent.
    /// </summary>
    public class AnalyzerRepositoryEventArgs : EventArgs
    {
        #region variables

        /// <summary>
        /// The analyzer firing this event.
        /// </summary>
        private IAnalyzer analyzer;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerRepositoryEventArgs"/> class.
        /// </summary>
        /// <param name="srcAnalyzer">The analyzer</param>
        public AnalyzerRepositoryEventArgs(IAnalyzer srcAnalyzer)
        {
            // The analyzer is required, so OwnerAnalyzer is never null.
            if (srcAnalyzer == null)
            {
                throw new ArgumentNullException("srcAnalyzer");
            }
            this.analyzer = srcAnalyzer;
        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the owner analyzer which raising the Online or offline event.
        /// </summary>
        public IAnalyzer OwnerAnalyzer
        {
            get
            {
                return analyzer;
            }
        }
        #endregion
        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture, "AnalyzerRepositoryEventArgs(analyzer={0})", analyzer);
        }
        #endregion

    }
}
