namespace Quavito.Hematology.CommonTypes
{
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// edit params result
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class EditedParamResult
    {
       /// <summary>
       /// DataContract deserialization skips both this initializer and the constructor, so a
       /// message without this member leaves the text null.
       /// </summary>
       private string diffEditErrorMsg = string.Empty;

        /// <summary>
        /// Initializes a new instance of the EditedParamResult class.
        /// </summary>
        public EditedParamResult()
        {
            // A new result starts as not successful, with no WBC percentages edited.
            this.IsSuccess = false;
            this.EditWbcsResult = EditWbcSeriesResult.NoEditWbcsPercent;
            // -1 is the starting value until a sum is set.
            this.WbcsPercentSum = -1;
            this.DiffEditErrorMsg = string.Empty;
        }

        /// <summary>
        /// Gets or sets IsSucess.
        /// </summary>
        [DataMember]
        public bool IsSuccess
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets EditWbcsResult.
        /// </summary>
        [DataMember]
        public EditWbcSeriesResult EditWbcsResult
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets WbcsPercentSum.
        /// </summary>
        [DataMember]
        public double WbcsPercentSum
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets DiffEditErrorMsg.
        /// </summary>
        [DataMember]
        public string DiffEditErrorMsg
        {
            get
            {
                return this.diffEditErrorMsg;
            }

            set
            {
                this.diffEditErrorMsg = value;
            }
        }

        /// <summary>
        /// Gets Description.
        /// </summary>
        /// <returns>Return description.</returns>
        public override string ToString()
        {
            // Invariant culture makes the sum print with a dot decimal separator on every machine.
            return string.Format(CultureInfo.InvariantCulture, "EditedParamResult(IsSuccess={0}, EditWbcsResult={1}, WbcsPercentSum={2}, DiffEditErrorMsg={3})", this.IsSuccess, this.EditWbcsResult, this.WbcsPercentSum, this.DiffEditErrorMsg);
        }
    }
}
