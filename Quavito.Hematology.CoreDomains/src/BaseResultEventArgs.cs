using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The Base result event args for Handling Analyzer Results Events.
    /// The description with different new result type event.
    /// </summary>
    public class BaseResultEventArgs : EventArgs
    {
        #region member fields :
        /// <summary>
        /// certain tube sampling result belongs to
        /// </summary>
        private ITube relateTube;

        /// <summary>
        /// whether need handle result
        /// </summary>
        private bool isHandleResult;

        /// <summary>
        /// innerID,not sampleID / barcode. such as : QC-Default-Blood-2010-07-02-17:00:02-L1,QC means the result is QC
        /// </summary>
        private string innerID = string.Empty;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcTube">The src tube.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public BaseResultEventArgs(ITube srcTube, string srcInnerID, bool srcIshandleResult)
            : base()
        {
            // Neither the tube nor the inner ID is checked. QC results pass a null tube, so
            // RelateTube can be null depending on the derived type.
            this.relateTube = srcTube;
            // The inner ID is fixed at construction, since InnerID has no setter.
            this.innerID = srcInnerID;
            this.isHandleResult = srcIshandleResult;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the tube which the event occurs to.
        /// </summary>
        public ITube RelateTube
        {
            get
            {
                return relateTube;
            }
            // Settable after construction, so a handler can attach a tube, for example when the
            // base was given null.
            set
            {
                relateTube = value;
            }
        }

        /// <summary>
        /// Gets the innerID.
        /// </summary>
        public string InnerID
        {
            get
            {
                return innerID;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is handle result].
        /// </summary>
        /// <value><c>true</c> if [is handle result]; otherwise, <c>false</c>.</value>
        public bool IsHandleResult
        {
            get
            {
                return this.isHandleResult;
            }
            // Handlers may change this flag while the event is raised. The constructor value is
            // only the starting point.
            set
            {
                this.isHandleResult = value;
            }
        }
        #endregion properties
    }

    /// <summary>
    /// The arg for AnalyzerResultEvent.
    /// </summary>
    public class AnalyzerResultEventArgs : BaseResultEventArgs
    {
        #region member fields :
        /// <summary>
        /// the result send by analyzer.
        /// </summary>
        private AnalyzerResult result;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcResult">The src result.</param>
        /// <param name="srcTube">The src tube.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public AnalyzerResultEventArgs(AnalyzerResult srcResult,
            ITube srcTube,
            string srcInnerID,
            bool srcIshandleResult)
            : base(srcTube, srcInnerID, srcIshandleResult)
        {
            // Unlike the tube and inner ID, the result is required, so every instance starts with
            // a result.
            if (srcResult == null)
            {
                throw new ArgumentNullException("srcResult");
            }
            this.result = srcResult;

        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public AnalyzerResult Result
        {
            get
            {
                return result;
            }
            // The setter is unchecked, so a handler can still replace the result with null after
            // construction.
            set
            {
                result = value;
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
                CultureInfo.CurrentCulture,
                "AnalyzerResultEventArgs(result={0}, tube={1}, innerID={2}, isHandleResult={3})",
                this.result,
                this.RelateTube,
                this.InnerID,
                this.IsHandleResult);
        }
        #endregion

    }

    /// <summary>
    /// The arg for AnalyzerResultsEvent.
    /// </summary>
    public class AnalyzerResultsEventArgs : BaseResultEventArgs
    {
        #region member fields :

        /// <summary>
        /// the result send by analyzer.
        /// </summary>
        private AnalyzerResults analyzerResults;

        #endregion

        #region constructor :
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerResultsEventArgs"/> class.
        /// </summary>
        /// <param name="srcResults">The src results.</param>
        /// <param name="srcTube">The src tube.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public AnalyzerResultsEventArgs(AnalyzerResults srcResults,
            ITube srcTube,
            string srcInnerID,
            bool srcIshandleResult)
            : base(srcTube, srcInnerID, srcIshandleResult)
        {
            // As with the single-result args, a results object is required at construction.
            if (srcResults == null)
            {
                throw new ArgumentNullException("srcResult");
            }
            this.analyzerResults = srcResults;
        }

        #endregion
        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public AnalyzerResults Results
        {
            get
            {
                return analyzerResults;
            }
            // Unchecked setter, so Results can be null after a handler runs.
            set
            {
                analyzerResults = value;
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
                CultureInfo.CurrentCulture,
                "AnalyzerResultEventArgs(results={0}, tube={1}, innerID={2}, isHandleResult={3})",
                this.analyzerResults,
                this.RelateTube,
                this.InnerID,
                this.IsHandleResult);
        }

        #endregion
    }

    /// <summary>
    /// The arg for AnalyzerErrorCountEvent.
    /// </summary>
    public class ErrorCountResultEventArgs : EventArgs
    {
        #region member fields :
        /// <summary>
        /// The class derives straight from EventArgs, so it carries no tube, inner ID or handle
        /// flag.
        /// </summary>
        ErrorCountResult errorCountResult;

        #endregion
        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorCountResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcResults">The src results.</param>
        public ErrorCountResultEventArgs(ErrorCountResult srcResults)
            : base()
        {
            // The error count result is required.
            if (srcResults == null)
            {
                throw new ArgumentNullException("srcResult");
            }

            this.errorCountResult = srcResults;
        }
        #endregion
        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public ErrorCountResult Results
        {
            get
            {
                return errorCountResult;
            }
            set
            {
                errorCountResult = value;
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
            // Prints only the error count result's own text, with no class-name wrapper.
            return string.Format("{0}", this.errorCountResult);
        }
        #endregion

    }

    /// <summary>
    /// AnalyzerQCResultEventArgs is used to handle the new QC result from analyzer
    /// </summary>
    public class AnalyzerQCResultEventArgs : BaseResultEventArgs
    {
        #region member fields
        /// <summary>
        /// the result send by analyzer.
        /// </summary>
        private AnalyzerQCResult result;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerQCResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcResult">The src result.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public AnalyzerQCResultEventArgs(AnalyzerQCResult srcResult,
            string srcInnerID,
            bool srcIshandleResult)
            : base(null, srcInnerID, srcIshandleResult)
        {
            // The QC result is required. The base always receives a null tube, so RelateTube
            // starts null for QC events.
            if (srcResult == null)
            {
                throw new ArgumentNullException("srcResult");
            }
            this.result = srcResult;

        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public AnalyzerQCResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // The tube is left out because it starts null for QC events.
            return String.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerQCResultEventArgs(result={0}, innerID={1}, isHandleResult={2})",
                this.result,
                this.InnerID,
                this.IsHandleResult);
        }

        #endregion
    }

    /// <summary>
    /// AnalyzerAutoOptResultEventArgs description.
    /// This EventArgs is used when a analyzer issue an auto operation command to us.
    /// </summary>
    public class AnalyzerAutoOptEventArgs : EventArgs
    {
        /// <summary>
        /// The analyzer firing this event.
        /// </summary>
        private IAnalyzer analyzer;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerAutoOptEventArgs"/> class.
        /// </summary>
        /// <param name="srcAnalyzer">The analyzer</param>
        /// <param name="act">act.</param>
        public AnalyzerAutoOptEventArgs(IAnalyzer srcAnalyzer, OptAct act)
        {
            // The analyzer raising the command is required.
            if (srcAnalyzer == null)
            {
                throw new ArgumentNullException("srcAnalyzer");
            }
                
            this.analyzer = srcAnalyzer;
            this.OptAct = act;
            
        }

        /// <summary>
        /// Gets the owner analyzer which raising the event.
        /// </summary>
        public IAnalyzer OwnerAnalyzer
        {
            get
            {
                return analyzer;
            }
        }

        /// <summary>
        /// Get operation auto active
        /// </summary>
        public OptAct OptAct
        {
            get;
            // Private setter, so the action is fixed once the constructor assigns it.
            private set;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerAutoOptEventArgs(analyzer={0}, this.OptAct = {1})",
                this.analyzer, OptAct);
        }
    }

    /// <summary>
    /// The result for CRPResultEvent.
    /// </summary>
    public class CRPResultEventArgs : BaseResultEventArgs
    {
        #region member fields :
        /// <summary>
        /// the result send by analyzer.
        /// </summary>
        private AnalyzerCrpResult result;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="CRPResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcResult">The src result.</param>
        /// <param name="srcTube">The src tube.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public CRPResultEventArgs(
            AnalyzerCrpResult srcResult,
            ITube srcTube,
            string srcInnerID,
            bool srcIshandleResult)
            : base(srcTube, srcInnerID, srcIshandleResult)
        {
            // Stored without a null check, unlike the measurement and QC result args, so Result
            // may be null from the start.
            this.result = srcResult;
        }

        #endregion
        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public AnalyzerCrpResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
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
                CultureInfo.CurrentCulture,
                "CRPResultEventArgs(result={0}, tube={1}, innerID={2}, ishandleResult={3})",
                this.result,
                this.RelateTube,
                this.InnerID,
                this.IsHandleResult);
        }
        #endregion
    }

    /// <summary>
    /// The arg for SmearResultEvent.
    /// </summary>
    public class SmearResultEventArgs : BaseResultEventArgs
    {
        #region member fields :
        /// <summary>
        /// the result send by analyzer.
        /// </summary>
        private AnalyzerSmearResult result;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="SmearResultEventArgs"/> class.
        /// </summary>
        /// <param name="srcResult">The src result.</param>
        /// <param name="srcTube">The src tube.</param>
        /// <param name="srcInnerID">The inner ID.</param>
        /// <param name="srcIshandleResult">Whether need handle result.</param>
        public SmearResultEventArgs(
            AnalyzerSmearResult srcResult,
            ITube srcTube,
            string srcInnerID,
            bool srcIshandleResult)
            : base(srcTube, srcInnerID, srcIshandleResult)
        {
            // As with the CRP args, the smear result is stored unchecked and may be null.
            this.result = srcResult;
        }
        #endregion
        #region properties :

        /// <summary>
        /// Gets the result.
        /// </summary>
        public AnalyzerSmearResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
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
            // Only the result and tube are logged. The inner ID and handle flag are left out.
            return String.Format(
                CultureInfo.CurrentCulture,
                "SmearResultEventArgs(result={0},tube={1})",
                this.result,
                this.RelateTube);
        }
        #endregion
    }
}
