namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents tube order data
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class TubeOrderData
    {
        private string identifier;
        /// <summary>
        /// Identifier is not checked, so null is accepted. New orders start as whole blood in the
        /// Start state.
        /// </summary>
        public TubeOrderData(string identifier)
        {
            this.identifier = identifier;
            this.BloodMode = BloodMode.WholeBlood;
            this.TubeOrderState = TubeOrderState.Start;
        }

        /// <summary>
        /// Gets the tube order identifier.
        /// </summary>
        /// <value>The tube order identifier.</value>
        [DataMember]
        public string Identifier
        {
            get
            {
                return this.identifier;
            }

            // Private, so callers set the identifier only through the constructor while the
            // serializer can still fill it in.
            private set
            {
                this.identifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the sample ID.
        /// </summary>
        /// <value>The sample ID.</value>
        [DataMember]
        public string SampleID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the analyse items.
        /// </summary>
        /// <value>The analyse items.</value>
        [DataMember]
        public string AnalyseItems
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the rack NO.
        /// </summary>
        /// <value>The rack NO.</value>
        [DataMember]
        public int? RackNO
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the tube NO.
        /// </summary>
        /// <value>The tube NO.</value>
        [DataMember]
        public int? TubeNO
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the patient info.
        /// </summary>
        /// <value>The patient info.</value>
        [DataMember]
        public PatientBasicInfo PatientInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is analysed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is analysed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsAnalysed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the create time.
        /// </summary>
        /// <value>The create time.</value>
        [DataMember]
        public DateTime CreateTime
        {
            // Not nullable and not set by the constructor, so it stays DateTime.MinValue until it
            // is assigned.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the create user.
        /// </summary>
        /// <value>The create user.</value>
        [DataMember]
        public string CreateUser
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the sample time.
        /// </summary>
        /// <value>The sample time.</value>
        [DataMember]
        public DateTime? SampleTime
        {
            // Nullable, unlike CreateTime, so an unset value stays null instead of taking a
            // default date.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the submission time.
        /// </summary>
        /// <value>The submission time.</value>
        [DataMember]
        public DateTime? SubmissionTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the submiter.
        /// </summary>
        /// <value>The submiter.</value>
        [DataMember]
        public string Submiter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the blood mode.
        /// </summary>
        /// <value>The blood mode.</value>
        [DataMember]
        public BloodMode BloodMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the tube order.
        /// </summary>
        /// <value>The state of the tube order.</value>
        [DataMember]
        public TubeOrderState TubeOrderState
        {
            get;
            set;
        }
    }
}
