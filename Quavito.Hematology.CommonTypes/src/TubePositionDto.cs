namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;


    /// <summary>
    /// 试管架位置的数据传输对象。
    /// 包括试管架位置的分析时间和分析类型的内容。
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public class TubePositionDto
    {
        #region Fields (3) 

        /// <summary>
        /// No initializer, so ReportType stays at the enum's default value unless a constructor or
        /// the setter sets it.
        /// </summary>
        private ReportType reportType;

        /// <summary>
        /// Starts non-null and no shown path stores null here. Equals, GetHashCode and the copy
        /// constructor dereference it without a check.
        /// </summary>
        private TubePosition tubePosition = new TubePosition();

        /// <summary>
        /// Only the parameterless constructor keeps this creation-time value. The three-argument
        /// constructor overwrites it, even with null.
        /// </summary>
        private DateTime? analyseTime = DateTimeHelper.Now;

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePositionDto"/> class.
        /// </summary>
        public TubePositionDto()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePositionDto"/> class.
        /// </summary>
        /// <param name="srcReportType">Type of the src report.</param>
        /// <param name="tubePos">The tube pos.</param>
        /// <param name="dt">The dt.</param>
        public TubePositionDto(ReportType srcReportType, TubePosition tubePos, DateTime? dt)
            : base()
        {
            this.reportType = srcReportType;
            // A null position is replaced by an empty one, which keeps the non-null rule that
            // Equals and GetHashCode depend on.
            this.tubePosition = tubePos == null ? new TubePosition() : tubePos;
            this.analyseTime = dt;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePositionDto"/> class.
        /// </summary>
        /// <param name="srcDto">The src dto.</param>
        public TubePositionDto(TubePositionDto srcDto)
            : base()
        {
            if (srcDto == null)
            {
                throw new ArgumentNullException("srcDto");
            }

            this.reportType = srcDto.ReportType;
            // Clones the position so the copy and the source never share one mutable TubePosition.
            // Setting RackID on one will not change the other.
            this.tubePosition = (TubePosition)srcDto.TubePosition.Clone();
            this.analyseTime = srcDto.AnalyseTime;
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>The type of the report.</value>
        [DataMember]
        public ReportType ReportType
        {
            get { return this.reportType; }
            set { this.reportType = value; }
        }

        /// <summary>
        /// Gets or sets the tube position.
        /// </summary>
        /// <value>The tube position.</value>
        [DataMember]
        public TubePosition TubePosition
        {
            get { return this.tubePosition; }
            set { this.tubePosition = value == null ? new TubePosition() : value; }
        }

        /// <summary>
        /// Gets or sets the analyse time.
        /// </summary>
        /// <value>The analyse time.</value>
        [DataMember]
        public DateTime? AnalyseTime
        {
            get { return this.analyseTime; }
            set { this.analyseTime = value; }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        /// <summary>
        /// 克隆试管架其位置的数据传输对象。
        /// </summary>
        /// <returns>
        /// 克隆对象。
        /// </returns>
        public object Clone()
        {
            return new TubePositionDto(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other <see cref="TubePositionDto" />.</param>
        /// <returns><c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(TubePositionDto other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Nullable times compare equal when both are null. They differ when only one is null.
            return
                this.reportType == other.reportType &&
                this.tubePosition.Equals(other.tubePosition) &&
                this.analyseTime == other.analyseTime;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other <see cref="TubePositionDto" />.</param>
        /// <returns><c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubePositionDto);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only the tube position. Any two DTOs that are equal have equal positions, so
            // hashing stays consistent with Equals.
            return this.tubePosition.GetHashCode();
        }
        #endregion Methods 
    }
}
