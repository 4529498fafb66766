using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The arg for RequestReceiveEvent.
    /// </summary>
    public class LisRequestEventArgs : EventArgs
    {
        #region member fields :
        /// <summary>
        /// the request.
        /// </summary>
        private LisRequestBase request;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisRequestEventArgs"/> class.
        /// </summary>
        /// <param name="srcRequest">The src request.</param>
        internal LisRequestEventArgs(LisRequestBase srcRequest)
        {
            // Internal, so only this assembly creates request args. The request is required, and
            // Request has no setter.
            if (srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
        }
        #endregion

        #region properties :

        /// <summary>
        /// Gets the request.
        /// </summary>
        public LisRequestBase Request
        {
            get
            {
                return request;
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
                "LisRequestEventArgs(request={0})",
                this.request);
        }

        #endregion

    }

    /// <summary>
    /// LisResultPostingEventArgs, arguments to ResultPostingEvent.
    /// </summary>
    public class LisResultPostingEventArgs : EventArgs
    {
        #region variables

        /// <summary>
        /// The request which is describing the result and accompanying details.
        /// </summary>
        private LisPostResultRequest request;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisResultPostingEventArgs"/> class.
        /// </summary>
        /// <param name="srcRequest">The src request.</param>
        internal LisResultPostingEventArgs(LisPostResultRequest srcRequest)
        {
            // Only the request is required. Every property below starts null and must be assigned
            // through its setter.
            if (srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;

        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the result and accompanying details to post.
        /// </summary>
        public LisPostResultRequest Request
        {
            // Fixed at construction. The accompanying info objects are separate, settable
            // properties.
            get
            {
                return request;
            }
        }

        /// <summary>
        /// Gets or sets the sample info.
        /// </summary>
        public SampleInfo SampleInfo { get; set; }

        /// <summary>
        /// Gets or sets the report observation info.
        /// </summary>
        /// <value>
        /// The report observation info.
        /// </value>
        public ReportObservationInfo ReportObservationInfo { get; set; }

        /// <summary>
        /// Gets or sets the patient info.
        /// </summary>
        public PatientInfo PatientInfo { get; set; }

        /// <summary>
        /// Gets or sets the report audit info.
        /// </summary>
        /// <value>
        /// The report audit info.
        /// </value>
        public ReportAuditInfo ReportAuditInfo { get; set; }

        /// <summary>
        /// Gets or sets the analyse info.
        /// </summary>
        /// <value>
        /// The analyze info.
        /// </value>
        public AnalyseInfo AnalyzeInfo { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public Parameters Parameters { get; set; }

        /// <summary>
        /// Gets or sets the alarms.
        /// </summary>
        /// <value>
        /// The alarms.
        /// </value>
        public AbnormalAlarm Alarms { get; set; }

        /// <summary>
        /// Gets or sets the graph data.
        /// </summary>
        /// <value>
        /// The graph data.
        /// </value>
        public GraphData GraphData { get; set; }

        /// <summary>
        /// Gets or sets the formatting param.
        /// </summary>
        /// <value>
        /// The formatting param.
        /// </value>
        public AnalyzerResultFormattingParam FormattingParam { get; set; }

        /// <summary>
        /// Gets or sets the work day.
        /// </summary>
        /// <value>
        /// The work day.
        /// </value>
        public WorkDay WorkDay { get; set; }

        /// <summary>
        /// Gets or sets the sample expand info.
        /// </summary>
        public SampleExpandInfo SampleExpandInfo { get; set; }

        #endregion

        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Each value prints through its own ToString. Unset properties print as empty text
            // because String.Format renders null that way.
            return String.Format(
                CultureInfo.CurrentCulture,
                "LisResultPostingEventArgs(request={0}, sampleInfo={1}, patientInfo={2}, reportAuditInfo={3}, analyzeInfo={4}, parameters={5}, alarms={6}, graphData={7}, formattingParam={8}, workDay={9}, sampleExpandInfo={10})",
                this.request,
                this.SampleInfo,
                this.PatientInfo,
                this.ReportAuditInfo,
                this.AnalyzeInfo,
                Parameters,
                this.Alarms,
                this.GraphData,
                this.FormattingParam,
                this.WorkDay,
                this.SampleExpandInfo);
        }

        #endregion
    }

    /// <summary>
    /// LisResultPostedEventArgs
    /// </summary>
    public class LisResultPostedEventArgs : EventArgs
    {
        #region member fields :

        /// <summary>
        /// the request.
        /// </summary>
        private LisPostResultRequest request;

        /// <summary>
        /// Whether posted success.
        /// </summary>
        private bool postedSuccess;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisResultPostedEventArgs"/> class.
        /// </summary>
        /// <param name="srcRequest">The src request.</param>
        /// <param name="srcPostedSuccess">if set to <c>true</c> [src posted success].</param>
        internal LisResultPostedEventArgs(LisPostResultRequest srcRequest, bool srcPostedSuccess)
        {
            // Only the request is checked. The success flag is fixed at construction and cannot
            // change afterwards.
            if (srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
            this.postedSuccess = srcPostedSuccess;
        }
        #endregion
        #region properties :

        /// <summary>
        /// Gets the request.
        /// </summary>
        public LisPostResultRequest Request
        {
            get
            {
                return request;
            }
        }

        /// <summary>
        /// Gets whether posted success.
        /// </summary>
        public bool PostedSuccess
        {
            // Read-only, so every handler sees the outcome passed to the constructor.
            get
            {
                return postedSuccess;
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
                "LisResultPostedEventArgs(request={0}, postedSuccess={1})",
                this.request,
                this.postedSuccess);
        }
        #endregion

    }

    /// <summary>
    /// LisQCResultPostingEventArgs description
    /// </summary>
    public class LisQCResultPostingEventArgs : EventArgs
    {
        #region member fields :

        /// <summary>
        /// the request.
        /// </summary>
        private LisPostQCResultRequest request;

        /// <summary>
        /// the result.
        /// </summary>
        private LisQCResult result;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisQCResultPostingEventArgs"/> class.
        /// </summary>
        /// <param name="srcRequest">The src request.</param>
        internal LisQCResultPostingEventArgs(LisPostQCResultRequest srcRequest)
        {

            // Only the request is required. Result stays null until a handler sets it.
            if (null == srcRequest)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
        }
        #endregion

        #region properties :

        /// <summary>
        /// Gets the request.
        /// </summary>
        public LisPostQCResultRequest Request
        {
            get
            {
                return request;
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public LisQCResult Result
        {
            get
            {
                return result;
            }
            // Handlers supply the QC result here. Nothing checks what they assign, including null.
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
                "LisQCResultPostingEventArgs(request={0}, result={1}).",
                this.request,
                this.result);
        }
        #endregion
    }

    /// <summary>
    /// LisQCResultPostedEventArgs
    /// </summary>
    public class LisQCResultPostedEventArgs : EventArgs
    {
        #region member fields :

        /// <summary>
        /// the request.
        /// </summary>
        private LisPostQCResultRequest request;

        /// <summary>
        /// Whether posted success.
        /// </summary>
        private bool postedSuccess;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisQCResultPostedEventArgs"/> class.
        /// </summary>
        /// <param name="srcRequest">The src request.</param>
        /// <param name="srcPostedSuccess">if set to <c>true</c> [src posted success].</param>
        internal LisQCResultPostedEventArgs(LisPostQCResultRequest srcRequest, bool srcPostedSuccess)
        {
            // Same shape as LisResultPostedEventArgs, but for QC requests.
            if (null == srcRequest)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
            this.postedSuccess = srcPostedSuccess;
        }
        #endregion
        #region properties :

        /// <summary>
        /// Gets the request.
        /// </summary>
        public LisPostQCResultRequest Request
        {
            get
            {
                return request;
            }
        }

        /// <summary>
        /// Gets whether posted success.
        /// </summary>
        public bool PostedSuccess
        {
            get
            {
                return postedSuccess;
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
                "LisQCResultPostedEventArgs(request={0}, postedSuccess={1})",
                this.request,
                this.postedSuccess);
        }
        #endregion

    }

    /// <summary>
    /// Lis volatile usage check arg. used for automatic calulate the remaining volatile usage.
    /// </summary>
    public class LisSerialNoUsageCheckEventArgs : EventArgs, IEquatable<LisSerialNoUsageCheckEventArgs>
    {
        #region properties :
        /// <summary>
        /// Gets a value indicating whether [is usage changed].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is usage changed]; otherwise, <c>false</c>.
        /// </value>
        public bool IsUsageChanged
        {
            // Both flags are fixed at construction because neither has a setter.
            get
            {
                return isUsageChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is check point updated].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is check point updated]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckPointUpdated
        {
            get
            {
                return isCheckPointUpdated;
            }
        }

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisSerialNoUsageCheckEventArgs"/> class.
        /// </summary>
        /// <param name="srcIsUsageChanged">if set to <c>true</c> [src is usage changed].</param>
        /// <param name="srcIsCheckPointUpdated">if set to <c>true</c> [src is check point updated].</param>
        internal LisSerialNoUsageCheckEventArgs(bool srcIsUsageChanged, bool srcIsCheckPointUpdated)
        {
            // The constructor is internal, so only this assembly raises usage checks.
            isUsageChanged = srcIsUsageChanged;
            isCheckPointUpdated = srcIsCheckPointUpdated;
        }

        #endregion

        #region fields :

        private bool isUsageChanged;
        private bool isCheckPointUpdated;

        #endregion

        #region operator :

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(LisSerialNoUsageCheckEventArgs obj1, LisSerialNoUsageCheckEventArgs obj2)
        {
            // Both operators use ObjectHelper.Equals on the same arguments, so == and != always
            // give opposite answers.
            return Utility.ObjectHelper.Equals<LisSerialNoUsageCheckEventArgs>(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(LisSerialNoUsageCheckEventArgs obj1, LisSerialNoUsageCheckEventArgs obj2)
        {
            return !Utility.ObjectHelper.Equals<LisSerialNoUsageCheckEventArgs>(obj1, obj2);
        }

        #endregion

        #region methods :
        /// <summary>
        /// Determines whether the specified <see cref="LisSerialNoUsageCheckEventArgs"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="LisSerialNoUsageCheckEventArgs"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="LisSerialNoUsageCheckEventArgs"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(LisSerialNoUsageCheckEventArgs other)
        {
            // Null is never equal to an instance.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Value equality: two args holding the same two flags are equal even if they are
            // different objects.
            return isUsageChanged == other.isUsageChanged && isCheckPointUpdated == other.isCheckPointUpdated;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LisSerialNoUsageCheckEventArgs);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only the first flag. Equal instances share both flags, so they still hash
            // alike. For example, (true, false) and (true, true) share a hash but are not equal.
            return isUsageChanged.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "LisSerialNoUsageCheckEventArgs(isUsageChanged={0}, isCheckPointUpdated={1})",
                this.isUsageChanged,
                this.isCheckPointUpdated);
        }

        #endregion
    }

    /// <summary>
    /// Lis order event arg for OrderDataChangedEvent.
    /// </summary>
    public class LisOrderEventArgs : EventArgs
    {
        #region variables
        /// <summary>
        /// The order.
        /// </summary>
        private IOrder order;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisOrderEventArgs"/> class.
        /// </summary>
        internal LisOrderEventArgs(IOrder srcOrder)
        {
            // An order is required, and Order has no setter.
            if (srcOrder == null)
            {
                throw new ArgumentNullException("srcOrder");
            }
            this.order = srcOrder;
        }
        #endregion
        #region properties :

        /// <summary>
        /// Gets the Order.
        /// </summary>
        public IOrder Order
        {
            get
            {
                return order;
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
                "LisOrderEventArgs(order={0})",
                this.order);
        }
        #endregion
    }

    /// <summary>
    /// The args for LIS response fitting event.
    /// </summary>
    public class LisResponseFittingEventArgs : EventArgs, IEquatable<LisResponseFittingEventArgs>
    {
        #region variables

        /// <summary>
        /// Response from LIS which describes the result fitting status including an optional explanation.
        /// </summary>
        private AnalyzerResponse response;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisResponseFittingEventArgs"/> class.
        /// </summary>
        /// <param name="srcResponse">The src response.</param>
        internal LisResponseFittingEventArgs(AnalyzerResponse srcResponse)
        {
            // A response is required, and Response has no setter.
            if (srcResponse == null)
            {
                throw new ArgumentNullException("srcResponse");
            }
            this.response = srcResponse;
        }
        #endregion
        #region properties :
        /// <summary>
        /// Gets the response from LIS which describes the result fitting status including an optional explanation.
        /// </summary>
        public AnalyzerResponse Response
        {
            get
            {
                return response;
            }
        }
        #endregion
        #region operator :

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(LisResponseFittingEventArgs obj1, LisResponseFittingEventArgs obj2)
        {
            return Utility.ObjectHelper.Equals<LisResponseFittingEventArgs>(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(LisResponseFittingEventArgs obj1, LisResponseFittingEventArgs obj2)
        {

            return !Utility.ObjectHelper.Equals<LisResponseFittingEventArgs>(obj1, obj2);
        }

        #endregion

        #region methods :
        /// <summary>
        /// Determines whether the specified <see cref="LisResponseFittingEventArgs"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="LisResponseFittingEventArgs"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="LisResponseFittingEventArgs"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(LisResponseFittingEventArgs other)
        {
            // Compares with AnalyzerResponse's == operator. That is reference identity unless
            // AnalyzerResponse overloads ==.
            return !ReferenceEquals(other, null)
                   && response == other.response;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LisResponseFittingEventArgs);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            if (response != null)
            {
                // Args that are equal hold responses that compare equal under ==, so they share
                // this hash only while AnalyzerResponse keeps == and GetHashCode in step.
                return response.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Prints only the response, with no class-name wrapper.
            return String.Format(
                CultureInfo.CurrentCulture,
                "{0}",
                response);
        }
        #endregion

    }

    /// <summary>
    /// The lis repository event args for OnlineEvent and OfflineEvent.
    /// </summary>
    public class LisRepositoryEventArgs : EventArgs
    {
        #region member fields

        /// <summary>
        /// The lis.
        /// </summary>
        private ILis lis;

        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="LisRepositoryEventArgs"/> class.
        /// </summary>
        /// <param name="srcLis">The lis.</param>
        public LisRepositoryEventArgs(ILis srcLis)
        {
            // The connection is required, so Lis is never null.
            if (srcLis == null)
            {
                throw new ArgumentNullException("srcLis");
            }
            this.lis = srcLis;
        }

        #endregion

        #region properties :

        /// <summary>
        /// Gets the lis.
        /// </summary>
        public ILis Lis
        {
            get
            {
                return lis;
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
            return string.Format(
                CultureInfo.CurrentCulture, "LisRepositoryEventArgs(lis={0})", lis);
        }
        #endregion
    }

    /// <summary>
    /// Create LIS factory.
    /// </summary>
    public class LisFactory : ILisFactory
    {
        #region Singleton private constructor
        /// <summary>
        /// Prevents a default instance of the <see cref="LisFactory"/> class from being created.
        /// </summary>
        private LisFactory()
        {
        }
        #endregion

        #region static instance
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static LisFactory instance = new LisFactory();

        /// <summary>
        /// Gets the singleton factory instance.
        /// </summary>
        public static ILisFactory Instance
        {
            get
            {
                // The instance comes from a static field initializer that the runtime runs once,
                // so every caller gets the same factory.
                return LisFactory.instance;
            }
        }
        #endregion

        /// <summary>
        /// New the lis.
        /// </summary>
        /// <returns>The new lis.</returns>
        public ILis Create(CommunicationInfo info)
        {
            // Communication settings are required.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Each call builds a new connection with its own id from GuidCreator. It starts
            // Online, with Application serial-number usage and a new check point object, and
            // stores the result of info.Clone() rather than info itself.
            return new Lis(GuidCreator.NewGuid().ToString())
            {
                StateInternal = LisState.Idle,
                CommunicationInfoInternal = (CommunicationInfo)info.Clone(),
                SerialNoUsage = LisSerialNoUsage.Use,
                SerialNoCheckPoint = new LisSerialNoUsageCheckPoint(),
            };
        }
    }
}
