/*
 * Implements the tube order entity and maps it to and from TubeOrderData. Each TubeOrder property
 * except Owner locks on the instance itself. PatientInfo is cloned on every read and write, so
 * callers never hold the stored object. The state starts at Start, and IsAnalysed is computed from
 * it rather than stored. AssignExceptStateAndId and AssignExceptId copy a TubeOrderData into an
 * existing order, and the TubeOrderHelper extensions copy an order back into an existing or a new
 * TubeOrderData.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using Quavito.Hematology.CommonTypes;
    using CommonTypes = Quavito.Hematology.CommonTypes;

    /// <summary>
    ///    TubeOrder entity
    /// </summary>
    internal class TubeOrder : EntityObject<string>, ITubeOrder
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor and never null afterwards.
        /// </summary>
        private IAnalyzer owner;

        //patientInfo must be not-null reference,otherwise it will be case NullReferenceException in getter
        private PatientBasicInfo patientInfo;

        private string sampleID;
        private string analyseItems;
        private int? rackNO;
        private int? tubeNO;
        private DateTime createTime;
        private string createUser;
        private DateTime? sampleTime;
        private DateTime? submissionTime;
        private string submiter;
        private BloodMode bloodMode;
        private TubeOrderState tubeOrderState;
        #endregion

        #region Constructors

        /// <summary>
        /// The other fields keep their defaults: strings and nullable values are null, createTime
        /// is DateTime.MinValue and bloodMode is its enum's zero value.
        /// </summary>
        public TubeOrder(IAnalyzer srcOwner, string id)
            :base(id)
        {
            if (null == srcOwner)
            {
                throw new ArgumentNullException("srcOwner");
            }

            owner = srcOwner;
            patientInfo = new PatientBasicInfo();
            // Start is what makes IsAnalysed false for a new order.
            tubeOrderState = TubeOrderState.Start;
        }

        #endregion

        #region ITubeOrder Members

        public IAnalyzer Owner
        {
            get
            {
                return this.owner;
            }
        }

        public PatientBasicInfo PatientInfo
        {
            get
            {
                // Locks on this, so any outside code that locks the same TubeOrder waits on these
                // accessors, and the accessors wait on it.
                lock (this)
                {
                    // Returns a copy; changing it does not change the order until it is assigned
                    // back.
                    return (PatientBasicInfo)this.patientInfo.Clone();
                }
            }
            set
            {
                lock (this)
                {
                    // Null is refused so the field stays non-null, which the getter and ToString
                    // rely on.
                    if (null == value)
                    {
                        throw new ArgumentNullException("value");
                    }
                    // Stores a copy, so later changes to the caller's object do not reach the
                    // order.
                    this.patientInfo = (PatientBasicInfo)value.Clone();
                }
            }
        }

        public string SampleID
        {
            get
            {
                lock (this)
                {
                    return this.sampleID;
                }
            }
            set
            {
                lock (this)
                {
                    this.sampleID = value;
                }
            }
        }

        public string AnalyseItems
        {
            get
            {
                lock (this)
                {
                    return this.analyseItems;
                }
            }
            set
            {
                lock (this)
                {
                    this.analyseItems = value;
                }
            }
        }

        public int? RackNO
        {
            get
            {
                lock (this)
                {
                    return this.rackNO;
                }
            }
            set
            {
                lock (this)
                {
                    this.rackNO = value;
                }
            }
        }

        public int? TubeNO
        {
            get
            {
                lock (this)
                {
                    return this.tubeNO;
                }
            }
            set
            {
                lock (this)
                {
                    this.tubeNO = value;
                }
            }
        }

        public bool IsAnalysed
        {
            get
            {
                lock (this)
                {
                    // Any state other than Start counts as analysed.
                    return TubeOrderState.Start != this.tubeOrderState;
                }
            }
            // Does nothing; IsAnalysed can only change through TubeOrderState.
            private set
            {
            }
        }

        public DateTime CreateTime
        {
            get
            {
                lock (this)
                {
                    return this.createTime;
                }
            }
            set
            {
                lock (this)
                {
                    this.createTime = value;
                }
            }
        }

        public string CreateUser
        {
            get
            {
                lock (this)
                {
                    return this.createUser;
                }
            }
            set
            {
                lock (this)
                {
                    this.createUser = value;
                }
            }
        }

        public DateTime? SampleTime
        {
            get
            {
                lock (this)
                {
                    return this.sampleTime;
                }
            }
            set
            {
                lock (this)
                {
                    this.sampleTime = value;
                }
            }
        }

        public DateTime? SubmissionTime
        {
            get
            {
                lock (this)
                {
                    return this.submissionTime;
                }
            }
            set
            {
                lock (this)
                {
                    this.submissionTime = value;
                }
            }
        }

        public string Submiter
        {
            get
            {
                lock (this)
                {
                    return this.submiter;
                }
            }
            set
            {
                lock (this)
                {
                    this.submiter = value;
                }
            }
        }

        public BloodMode BloodMode
        {
            get
            {
                lock (this)
                {
                    return this.bloodMode;
                }
            }
            set
            {
                lock (this)
                {
                    this.bloodMode = value;
                }
            }
        }

        public TubeOrderState TubeOrderState
        {
            get
            {
                lock (this)
                {
                    return this.tubeOrderState;
                }
            }
            set
            {
                lock (this)
                {
                    this.tubeOrderState = value;
                }
            }
        }

        /// <summary>
        /// Copies every field except the identifier and the state, each one through its property.
        /// Each assignment therefore locks on its own, and the copy as a whole is not a single
        /// locked step.
        /// </summary>
        public TubeOrder AssignExceptStateAndId(TubeOrderData target)
        {
            if (null == target)
            {
                // A null source leaves the order untouched; this is returned so calls can chain.
                return this;
            }

            this.SampleID = target.SampleID;
            this.AnalyseItems = target.AnalyseItems;
            // Goes through the cloning setter. It throws ArgumentNullException if the data's
            // PatientInfo is null, and by then SampleID and AnalyseItems are already copied.
            this.PatientInfo = target.PatientInfo;
            this.RackNO = target.RackNO;
            this.TubeNO = target.TubeNO;
            this.CreateTime = target.CreateTime;
            this.CreateUser = target.CreateUser;
            this.SampleTime = target.SampleTime;
            this.SubmissionTime = target.SubmissionTime;
            this.Submiter = target.Submiter;
            this.BloodMode = target.BloodMode;

            return this;
        }

        /// <summary>
        /// The same copy as AssignExceptStateAndId, plus the state, which is set last through the
        /// returned order.
        /// </summary>
        public TubeOrder AssignExceptId(TubeOrderData target)
        {
            if (null == target)
            {
                return this;
            }

            this.AssignExceptStateAndId(target)
                .TubeOrderState = target.TubeOrderState;

            return this;
        }

        public override int GetHashCode()
        {
            // The hash depends only on SampleID, with null treated as an empty string, so it
            // changes whenever SampleID is set.
            return (SampleID ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            // Reads the fields directly rather than through the locked properties. The exception
            // is IsAnalysed, which takes the lock. It also reads the owner's Name.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture
                , "TubeOrder(analyzer={0}, sampleID = {1}, analyseItems={2}, rackNO={3}, tubeNO={4}, createTime={5}, createUser={6}, \r\nIsAnalysed={7}, patientInfo={8}, sampleTime={9}, submitTime={10}, submiter={11})"
                , this.owner.Name
                , this.sampleID
                , this.analyseItems
                , this.rackNO
                , this.tubeNO
                , this.createTime
                , this.createUser
                , this.IsAnalysed
                , this.patientInfo.ToString()
                , this.sampleTime
                , this.submissionTime
                , this.submiter);
        }

        #endregion
    }

    /// <summary>
    /// Extension methods that copy an ITubeOrder's values into TubeOrderData.
    /// </summary>
    public static class TubeOrderHelper
    {
        /// <summary>
        /// Overwrites every field of source, including the state and IsAnalysed, and returns
        /// source; a null target leaves it unchanged. A null source is not checked and fails on the
        /// first assignment.
        /// </summary>
        public static CommonTypes.TubeOrderData Assign(this CommonTypes.TubeOrderData source, ITubeOrder target)
        {
            if (null == target)
            {
                return source;
            }

            source.SampleID = target.SampleID;
            source.AnalyseItems = target.AnalyseItems;
            // For a TubeOrder this getter already returns a clone, so source gets its own copy.
            source.PatientInfo = target.PatientInfo;
            source.RackNO = target.RackNO;
            source.TubeNO = target.TubeNO;
            source.CreateTime = target.CreateTime;
            source.CreateUser = target.CreateUser;
            source.SampleTime = target.SampleTime;
            source.SubmissionTime = target.SubmissionTime;
            source.Submiter = target.Submiter;
            source.BloodMode = target.BloodMode;
            source.TubeOrderState = target.TubeOrderState;
            // Copied as the value computed from the order's state at this moment.
            source.IsAnalysed = target.IsAnalysed;
            return source;
        }

        /// <summary>
        /// Returns null for a null order; otherwise returns a new TubeOrderData that carries the
        /// order's identifier.
        /// </summary>
        public static CommonTypes.TubeOrderData ToTubeOrderData(this ITubeOrder source)
        {
            if (null == source)
            {
                return null;
            }

            // Each getter on source is read separately, so for a TubeOrder the values come from
            // separate locked reads.
            return new CommonTypes.TubeOrderData(source.Identifier)
            {
                SampleID = source.SampleID,
                AnalyseItems = source.AnalyseItems,
                PatientInfo = source.PatientInfo,
                RackNO = source.RackNO,
                TubeNO = source.TubeNO,
                CreateTime = source.CreateTime,
                CreateUser = source.CreateUser,
                SampleTime = source.SampleTime,
                SubmissionTime = source.SubmissionTime,
                Submiter = source.Submiter,
                BloodMode = source.BloodMode,
                TubeOrderState = source.TubeOrderState,
                IsAnalysed = source.IsAnalysed
            };
        }

    }

}
