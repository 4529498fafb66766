/*
 * Describes one prompt shown for a sample as a serializable value object: its time, identities,
 * tube position, sample and serial numbers, reason, suggestion, type and rack. The default
 * constructor starts every string at empty and the type at None. The copy constructor, which Clone
 * uses, copies all ten properties. Equals compares all ten, and the hash uses only PromptIdenty,
 * which keeps equal objects on equal hashes.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab.example/")]
    public class PromptModel : ICloneable, IEquatable<PromptModel>
    {
        /// <summary>
        /// The default constructor does not assign Time, so a new prompt keeps DateTime.MinValue.
        /// </summary>
        private DateTime time = DateTime.MinValue;
        private string serialNo = string.Empty;

        public PromptModel()
        {
            this.PromptIdenty = string.Empty;
            this.SampleIdenty = string.Empty;
            this.TubePos = string.Empty;
            this.SampleID = string.Empty;
            this.SerialNo = string.Empty;
            this.Reason = string.Empty;
            this.Suggest = string.Empty;
            this.PromptType = PromptType.None;
            this.RackID = string.Empty;
        }

        /// <summary>
        /// Clone relies on this copying every property that Equals compares. A property added to
        /// one of them must also be added to the other, or a clone would no longer equal its
        /// source.
        /// </summary>
        public PromptModel(PromptModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.Time = src.Time;
            this.PromptIdenty = src.PromptIdenty;
            this.SampleIdenty = src.SampleIdenty;
            this.TubePos = src.TubePos;
            this.SampleID = src.SampleID;
            this.SerialNo = src.SerialNo;
            this.Reason = src.Reason;
            this.Suggest = src.Suggest;
            this.PromptType = src.PromptType;
            this.RackID = src.RackID;
        }

        [DataMember]
        public DateTime Time
        {
            get
            {
                return this.time;
            }

            set
            {
                this.time = value;
            }
        }

        [DataMember]
        public string PromptIdenty { get; set; }

        [DataMember]
        public string SampleIdenty { get; set; }

        [DataMember]
        public string TubePos { get; set; }

        [DataMember]
        public string SampleID { get; set; }

        [DataMember]
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }

            set
            {
                this.serialNo = value;
            }
        }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string Suggest { get; set; }

        [DataMember]
        public PromptType PromptType { get; set; }

        [DataMember]
        public string RackID { get; set; }

        public static bool operator ==(PromptModel obj1, PromptModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(PromptModel obj1, PromptModel obj2)
        {
            // != is the negation of ==, so both operators route through ObjectHelper.Equals and
            // cannot disagree.
            return !(obj1 == obj2);
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            return new PromptModel(this);
        }

        #endregion

        #region Implementation of IEquatable<PromptModel>

        public bool Equals(PromptModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Time is compared with DateTime ==, which compares ticks only and ignores Kind.
            // Strings compare ordinally, and null equals null.
            return this.Time == other.Time && this.PromptIdenty == other.PromptIdenty &&
                this.SampleIdenty == other.SampleIdenty && this.TubePos == other.TubePos &&
                this.SampleID == other.SampleID && this.SerialNo == other.SerialNo &&
                this.Reason == other.Reason && this.Suggest == other.Suggest &&
                this.PromptType == other.PromptType && this.RackID == other.RackID;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PromptModel);
        }

        #endregion

        public override int GetHashCode()
        {
            // A null PromptIdenty hashes to 0. Because Equals requires equal PromptIdenty, equal
            // prompts always share a hash.
            if (this.PromptIdenty != null)
            {
                return this.PromptIdenty.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, 
                "PromptModel(Time={0}, PromptIdenty={1}, SampleIdenty={2}, TubePos={3}, SampleID={4}, SerialNo={5}, Reason={6}, Suggest={7}, PromptType={8}, RackID={9})",
                this.Time, this.PromptIdenty, this.SampleIdenty, this.TubePos, this.SampleID, this.SerialNo, this.Reason, this.Suggest, this.PromptType, this.RackID);
        }
    }
}
