/*
 * Holds the instrument, operator, reagent, rack/tube position and mode details shared by every
 * kind of analysis result, as a data contract that subclasses extend. Derived types call the copy
 * constructor to build deep-enough copies: strings and value fields are copied, and the reagent
 * and retrospect lists are rebuilt from each element's Clone. Equality compares every field,
 * including the two lists through CollectionAdditory.UniqueCollectionEquals, while the hash uses
 * only the instrument name, so equal objects still hash alike. Rack ID, tube ID, rack code and
 * rack identifier are stored separately and packed into, or unpacked from, a TubePosition on
 * demand.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    [DataContract(Namespace = "http://labxpert.example/")]
    public abstract class AnalyseInfoBase : IEquatable<AnalyseInfoBase>, ICloneable
    {
        private string analyseMode = string.Empty;

        /// <summary>
        /// Null here makes CountedAnalyzeMode report an empty mode even when analyseMode is set.
        /// </summary>
        private DateTime? analyseTime;

        private string instrumentName = string.Empty;

        private string instrumentSerialNo = string.Empty;

        private InstrumentType instrumentType;

        private string laboratoryName = string.Empty;

        private string tester = string.Empty;

        /// <summary>
        /// Starts as an empty list rather than null, so the copy constructor's Select and the
        /// Equals collection comparison work on a default-constructed instance.
        /// </summary>
        private List<ReagentObject> reagents = new List<ReagentObject>();

        private int? rackID;

        private int? tubeID;

        private string rackCode = string.Empty;

        private string rackIdentifier = string.Empty;

        private List<LJQCRetrospect> lJQCRetrospects = new List<LJQCRetrospect>();

        private CountChannelType countChannel;

        private BloodMode bloodMode;

        private SampleMode sampleMode;

        private string analyseFlags = string.Empty;

        public AnalyseInfoBase()
        {
        }

        /// <summary>
        /// Requires src and both of its lists to be non-null; a null list would make Select throw.
        /// </summary>
        public AnalyseInfoBase(AnalyseInfoBase src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.analyseMode = src.analyseMode;
            this.instrumentName = src.instrumentName;
            this.instrumentSerialNo = src.instrumentSerialNo;
            this.instrumentType = src.instrumentType;
            this.laboratoryName = src.laboratoryName;
            this.tester = src.tester;
            this.analyseTime = (src.analyseTime != null) ? new DateTime?(src.analyseTime.Value) : null;
            // Each reagent is cloned so editing the copy's reagents never touches the source; Cast
            // throws InvalidCastException if any Clone returns something that is not a
            // ReagentObject.
            this.reagents = src.reagents.Select(r => r.Clone()).ToList().Cast<ReagentObject>()
                                        .ToList();

            this.rackID = (src.rackID != null) ? new int?(src.rackID.Value) : null;
            this.tubeID = (src.tubeID != null) ? new int?(src.tubeID.Value) : null;
            this.rackCode = src.rackCode;
            this.rackIdentifier = src.rackIdentifier;
            this.lJQCRetrospects = src.lJQCRetrospects.Select(r => r.Clone()).ToList().Cast<LJQCRetrospect>()
                                      .ToList();
            this.countChannel = src.countChannel;
            this.bloodMode = src.bloodMode;
            this.sampleMode = src.sampleMode;
            this.analyseFlags = src.analyseFlags;
        }

        [DataMember]
        public string AnalyseMode
        {
            get
            {
                return this.analyseMode;
            }

            set
            {
                this.analyseMode = value;
            }
        }

        [DataMember]
        public DateTime? AnalyseTime
        {
            get
            {
                return this.analyseTime;
            }

            set
            {
                this.analyseTime = value;
            }
        }

        /// <summary>
        /// Not marked DataMember, so the serializer does not carry it, yet Equals still compares
        /// it; the same holds for RackCode, RackIdentifier and AnalyseFlags.
        /// </summary>
        public string LaboratoryName
        {
            get
            {
                return this.laboratoryName;
            }

            set
            {
                this.laboratoryName = value;
            }
        }

        [DataMember]
        public string InstrumentName
        {
            get
            {
                return this.instrumentName;
            }

            set
            {
                this.instrumentName = value;
            }
        }

        [DataMember]
        public string InstrumentSerialNo
        {
            get
            {
                return this.instrumentSerialNo;
            }

            set
            {
                this.instrumentSerialNo = value;
            }
        }

        [DataMember]
        public InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }

            set
            {
                this.instrumentType = value;
            }
        }

        [DataMember]
        public string Tester
        {
            get
            {
                return this.tester;
            }

            set
            {
                this.tester = value;
            }
        }

        [DataMember]
        public List<ReagentObject> Reagents
        {
            get
            {
                return this.reagents;
            }

            set
            {
                this.reagents = value;
            }
        }

        [DataMember]
        public int? RackID
        {
            get
            {
                return this.rackID;
            }

            set
            {
                this.rackID = value;
            }
        }

        [DataMember]
        public int? TubeID
        {
            get
            {
                return this.tubeID;
            }

            set
            {
                this.tubeID = value;
            }
        }

        public string RackCode
        {
            get { return this.rackCode; }
            set { this.rackCode = value; }
        }

        public string RackIdentifier
        {
            get { return this.rackIdentifier; }
            set { this.rackIdentifier = value; }
        }

        /// <summary>
        /// The getter builds a new TubePosition on every read, so changing the returned object does
        /// not change this instance; assign it back through the setter. The setter copies the four
        /// values and throws NullReferenceException if given null.
        /// </summary>
        public TubePosition TubePosition
        {
            get
            {
                return new TubePosition(this.rackID, this.tubeID, this.rackCode, this.rackIdentifier);
            }

            set
            {
                this.rackID = value.RackID;
                this.tubeID = value.TubeID;
                this.rackCode = value.RackCode;
                this.rackIdentifier = value.RackIdentifier;
            }
        }

        [DataMember]
        public List<LJQCRetrospect> LJQCRetrospects
        {
            get
            {
                return this.lJQCRetrospects;
            }

            set
            {
                this.lJQCRetrospects = value;
            }
        }

        [DataMember]
        public CountChannelType CountChannel
        {
            get
            {
                return this.countChannel;
            }

            set
            {
                this.countChannel = value;
            }
        }

        [DataMember]
        public BloodMode BloodMode
        {
            get
            {
                return this.bloodMode;
            }

            set
            {
                this.bloodMode = value;
            }
        }

        [DataMember]
        public SampleMode SampleMode
        {
            get
            {
                return this.sampleMode;
            }

            set
            {
                this.sampleMode = value;
            }
        }

        /// <summary>
        /// Returns the mode only when an analysis time exists, e.g. mode "CBC" with a null time
        /// gives "", and with a time set gives "CBC".
        /// </summary>
        public string CountedAnalyzeMode
        {
            get
            {
                if (this.analyseTime != null)
                {
                    return this.analyseMode;
                }

                return string.Empty;
            }
        }

        public string AnalyseFlags
        {
            get { return this.analyseFlags; }
            set { this.analyseFlags = value; }
        }

        /// <summary>
        /// Both operators route through ObjectHelper.Equals instead of reference identity; use
        /// object.ReferenceEquals when identity is meant.
        /// </summary>
        public static bool operator ==(AnalyseInfoBase obj1, AnalyseInfoBase obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(AnalyseInfoBase obj1, AnalyseInfoBase obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// The base returns null; concrete subclasses override it to return a copy built with the
        /// copy constructor.
        /// </summary>
        public virtual object Clone()
        {
            return null;
        }

        public bool Equals(AnalyseInfoBase other)
        {
            // ReferenceEquals is used so this null check does not invoke the overloaded ==
            // operator.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // No type check is made, so two different subclasses with identical field values
            // compare equal.
            return this.analyseMode == other.analyseMode
                   && this.analyseTime == other.analyseTime
                   && this.instrumentName == other.instrumentName
                   && this.instrumentSerialNo == other.instrumentSerialNo
                   && this.instrumentType == other.instrumentType
                   && this.laboratoryName == other.laboratoryName
                   && this.tester == other.tester
                   && CollectionAdditory.UniqueCollectionEquals(this.reagents, other.reagents)
                   && this.rackID == other.rackID
                   && this.tubeID == other.tubeID
                   && this.rackIdentifier == other.rackIdentifier
                   && this.rackCode == other.rackCode
                   && CollectionAdditory.UniqueCollectionEquals(this.lJQCRetrospects, other.lJQCRetrospects)
                   && this.countChannel == other.countChannel
                   && this.bloodMode == other.bloodMode
                   && this.sampleMode == other.sampleMode
                   && this.analyseFlags == other.analyseFlags;
        }

        /// <summary>
        /// The as-cast yields null for any object that is not an AnalyseInfoBase, which the typed
        /// overload turns into false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AnalyseInfoBase);
        }

        /// <summary>
        /// Hashing only the instrument name keeps the hash consistent with Equals, because equal
        /// objects must share that name.
        /// </summary>
        public override int GetHashCode()
        {
            return this.instrumentName.GetHashCode();
        }

        public override string ToString()
        {
            return
                string.Format(
                    CultureInfo.CurrentCulture,
                    "AnalyseInfoBase(analyseMode={0} analyseTime={1}, instrumentName={2}, instrumentSerialNo={3}, instrumentType={4}, tester={5}, reagents={6}, rackID={7}, tubeID={8}, rackCode={9}, rackIdentifier={10}, lJQCRetrospects={11}, bloodMode={12}, sampleMode={13}, laboratoryName={14}, analyseFlags = {15})",
                    new object[]
                    {
                            this.analyseMode, this.analyseTime, this.instrumentName, this.instrumentSerialNo,
                            this.instrumentType, this.tester, this.reagents, this.rackID, this.tubeID,
                            this.rackCode, this.rackIdentifier, this.lJQCRetrospects,
                            this.bloodMode, this.sampleMode, this.laboratoryName, this.analyseFlags,
                    });
        }

        /// <summary>
        /// Missing parts print as "??": rack 3 with no tube gives "3-??", no rack with tube 5 gives
        /// "??-5", and neither gives "".
        /// </summary>
        public string GetTubePosString()
        {
            if (this.RackID == null && this.TubeID == null)
            {
                return string.Empty;
            }

            return string.Format(
                "{0}-{1}",
                this.RackID == null ? "??" : this.RackID.ToString(),
                this.TubeID == null ? "??" : this.TubeID.ToString());
        }

        /// <summary>
        /// Returns the rack number as text, or "??" when none is set.
        /// </summary>
        public string GetRackString()
        {
            if (this.RackID != null)
            {
                return this.RackID.ToString();
            }

            return "??";
        }

        /// <summary>
        /// True only when there is no rack code (null or empty), no rack ID and no tube ID; the
        /// rack identifier is not checked.
        /// </summary>
        public bool IsOpenMode()
        {
            return string.IsNullOrEmpty(this.rackCode) && !this.rackID.HasValue && !tubeID.HasValue;
        }
    }
}
