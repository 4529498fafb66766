namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;

    /// <summary>
    ///SampleExpandInfo
    /// </summary>
    public class SampleExpandInfo
    {
        /// <summary>
        /// Every list starts empty, never null. The setters store the caller's list itself, so
        /// later changes to that list by the caller show up here.
        /// </summary>
        private string lisTestID = string.Empty;
        private List<string> autoAuditMessages = new List<string>();
        private List<string> specialistPromptMessages = new List<string>();
        private List<string> reportParameters = new List<string>();
        private List<string> researchParameters = new List<string>();
        private List<string> otherParameters = new List<string>();
        private List<GraphDataType> graphDataType = new List<GraphDataType>();
        /// <summary>
        /// Assigned false explicitly, which is the same as the default for bool.
        /// </summary>
        private bool isTransmitRecheckResult = false;
        /// <summary>
        /// With no initializer, this starts at the CountChannelType value that is numerically zero.
        /// </summary>
        private CountChannelType saaCountChannel ;
        private List<CustomParamObject> customParameters = new List<CustomParamObject>();
        private List<HemaGraphData> hemaSelectedWbcGraphs = new List<HemaGraphData>();
        private ThirdPartyScanningCommToLisInfo thirdPartyScanningCommInfo = new ThirdPartyScanningCommToLisInfo();
        /// <summary>
        /// RouteResult is set to an empty string, so it is not null unless a caller assigns null
        /// later.
        /// </summary>
        public SampleExpandInfo()
        {
            this.IsValidated = false;
            this.RouteResult = string.Empty;
        }

        /// <summary>
        /// Gets or Sets the validated flag
        /// </summary>
        public bool IsValidated { get; set; }

        /// <summary>
        /// Gets or Sets the route result
        /// </summary>
        public string RouteResult { get; set; }

        /// <summary>
        /// Gets or sets the LisTestID member
        /// </summary>
        public string LisTestID
        {
            get
            {
                return this.lisTestID;
            }

            set
            {
                this.lisTestID = value;
            }
        }

        /// <summary>
        /// Gets or sets the AutoAuditMessages member
        /// </summary>
        public List<string> AutoAuditMessages
        {
            get
            {
                // Returns the live list, so items can be added in place without calling the
                // setter.
                return this.autoAuditMessages;
            }

            set
            {
                this.autoAuditMessages = value;
            }
        }

        /// <summary>
        /// Gets or sets the SpecialistPromptMessages member
        /// </summary>
        public List<string> SpecialistPromptMessages
        {
            get
            {
                return this.specialistPromptMessages;
            }

            set
            {
                this.specialistPromptMessages = value;
            }
        }

        /// <summary>
        /// Gets or sets the ReportParameters member
        /// </summary>
        public List<string> ReportParameters
        {
            get
            {
                return this.reportParameters;
            }

            set
            {
                this.reportParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the ResearchParameters member
        /// </summary>
        public List<string> ResearchParameters
        {
            get
            {
                return this.researchParameters;
            }

            set
            {
                this.researchParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the OtherParameters member
        /// </summary>
        public List<string> OtherParameters
        {
            get
            {
                return this.otherParameters;
            }

            set
            {
                this.otherParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the GraphDataType member
        /// </summary>
        public List<GraphDataType> GraphDataType
        {
            get
            {
                return this.graphDataType;
            }

            set
            {
                this.graphDataType = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the recheck result is transmitted
        /// </summary>
        public bool IsTransmitRecheckResult
        {
            get
            {
                return this.isTransmitRecheckResult;
            }

            set
            {
                this.isTransmitRecheckResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the CustomParameters member
        /// </summary>
        public List<CustomParamObject> CustomParameters
        {
            get
            {
                return this.customParameters;
            }

            set
            {
                this.customParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the HemaSelectedWbcGraphs member
        /// </summary>
        public List<HemaGraphData> HemaSelectedWbcGraphs
        {
            get
            {
                return this.hemaSelectedWbcGraphs;
            }

            set
            {
                this.hemaSelectedWbcGraphs = value;
            }
        }
        /// <summary>
        /// Gets or sets the ThirdPartyScanningCommInfo member
        /// </summary>
        public ThirdPartyScanningCommToLisInfo ThirdPartyScanningCommInfo
        {
            get
            {
                // Starts as a new instance so callers can read its members without a null check,
                // unless null is assigned later.
                return this.thirdPartyScanningCommInfo;
            }

            set
            {
                this.thirdPartyScanningCommInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the SAACountChannel member
        /// </summary>
        public CountChannelType SAACountChannel
        {
            get
            {
                return this.saaCountChannel;
            }

            set
            {
                this.saaCountChannel = value;
            }
        }
        
    }
}
