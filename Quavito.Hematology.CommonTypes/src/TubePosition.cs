namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;




    /// <summary>
    /// 定义试样在仪器或采样管架上的位置。
    /// 包括RackID和TubeID,同时包括RackID 和 TubeID 的所组合的TubePos（rackID+tubeID）
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public class TubePosition : IEquatable<TubePosition>, ICloneable, ILisOrderSierlNoParameter
    {
        #region Fields (5)

        /// <summary>
        /// Separator for the "rack-tube" text that GetTubePosString writes and ParseTubePostion
        /// reads. Both must change together.
        /// </summary>
        private static readonly char[] Splits = new char[] { '-' };

        private string rackCode = string.Empty;
        private string rackIdentifier = string.Empty;

        private int? rackID;
        private int? tubeID;
        #endregion Fields 

        #region Constructors (4)

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePosition"/> class.
        /// </summary>
        public TubePosition()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePosition"/> class.
        /// </summary>
        /// <param name="ai">The ai.</param>
        public TubePosition(AnalyseInfoBase ai)
        {
            if (ai == null)
            {
                throw new ArgumentNullException("ai");
            }

            // Copies through the public setters, so any logic later added to a setter also runs
            // here.
            this.RackID = ai.RackID;
            this.TubeID = ai.TubeID;
            this.RackCode = ai.RackCode;
            this.RackIdentifier = ai.RackIdentifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePosition"/> class.
        /// </summary>
        /// <param name="srcRackID">The src rack ID.</param>
        /// <param name="srcTubeID">The src tube ID.</param>
        /// <param name="srcRackCode">The src rack code.</param>
        /// <param name="srcRackIdentifier">Identifier of the src rack.</param>
        public TubePosition(int? srcRackID, int? srcTubeID, string srcRackCode, string srcRackIdentifier)
        {
            // Only the rack code is checked for null. A null rackIdentifier is accepted and stored
            // as is.
            if (srcRackCode == null)
            {
                throw new ArgumentNullException("srcRackCode");
            }
            this.rackID = srcRackID;
            this.tubeID = srcTubeID;
            this.rackCode = srcRackCode;
            this.rackIdentifier = srcRackIdentifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TubePosition"/> class.
        /// </summary>
        /// <param name="src">The SRC.</param>
        public TubePosition(TubePosition src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.rackID = src.rackID == null ? default(int?) : src.rackID.Value;
            this.tubeID = src.tubeID == null ? default(int?) : src.tubeID.Value;
            this.rackCode = src.rackCode;
            this.rackIdentifier = src.rackIdentifier;
        }
        #endregion Constructors 

        #region Properties (4)

        /// <summary>
        /// 试管架编号。
        /// </summary>
        [DataMember]
        public int? RackID
        {
            get { return this.rackID; }
            set { this.rackID = value; }
        }

        /// <summary>
        /// 采样管架上的试管编号。
        /// </summary>
        [DataMember]
        public int? TubeID
        {
            get { return this.tubeID; }
            set { this.tubeID = value; }
        }

        /// <summary>
        /// Gets or sets the rack code.
        /// </summary>
        /// <value>The rack code.</value>
        [DataMember]
        public string RackCode
        {
            get { return this.rackCode; }
            set { this.rackCode = value; }
        }

        /// <summary>
        /// 标签。
        /// </summary>
        [DataMember]
        public string RackIdentifier
        {
            get { return this.rackIdentifier; }
            set { this.rackIdentifier = value; }
        }
        #endregion Properties 

        #region Methods (13)

        #region -----------------一些比较和判等的工具方法-----------------

        /// <summary>
        /// 是否相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator ==(TubePosition obj1, TubePosition obj2)
        {
            // ObjectHelper.Equals decides how null operands are handled. Comparing against null
            // must therefore use this operator or ReferenceEquals, not Equals.
            return ObjectHelper.Equals<TubePosition>(obj1, obj2);
        }

        /// <summary>
        /// 是否不相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果不相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator !=(TubePosition obj1, TubePosition obj2)
        {
            return !ObjectHelper.Equals<TubePosition>(obj1, obj2);
        }

        /// <summary>
        /// Gets the tube pos string.
        /// </summary>
        /// <param name="rackID">The rank ID.</param>
        /// <param name="tubeID">The tube ID.</param>
        /// <returns>rankID-TubeID 格式的字符串。</returns>
        public static string GetTubePosString(int? rackID, int? tubeID)
        {
            // Returns empty only when both parts are missing. For one missing part it writes "??".
            // For example, (null, 5) gives "??-5" and (3, null) gives "3-??".
            if (!rackID.HasValue && !tubeID.HasValue)
            {
                return string.Empty;
            }

            return string.Format("{0}-{1}", !rackID.HasValue ? "??" : rackID.ToString(), !tubeID.HasValue ? "??" : tubeID.ToString());
        }

        /// <summary>
        /// Ranks the ID string.
        /// </summary>
        /// <param name="rackID">The rank ID.</param>
        /// <param name="tubeID">The tube ID.</param>
        /// <returns>RankID is String.Empty if the both of rankID and tubeID 是空值， RankID is '??' if the value of rackID is null，otherwise RankID is the value of rackID.</returns>
        public static string GetRankIDString(int? rackID, int? tubeID)
        {
            // Empty when both parts are missing, "??" when only the rack is missing. For example,
            // (null, 5) gives "??".
            if (!rackID.HasValue
                && !tubeID.HasValue)
            {
                return string.Empty;
            }

            return rackID.HasValue ? rackID.ToString() : "??";
        }

        /// <summary>
        /// Compares the tube pos.
        /// </summary>
        /// <param name="posx">The posx.</param>
        /// <param name="posy">The posy.</param>
        /// <returns>先比较位置是否完整，再比较架号之差，最后比较管号之差。</returns>
        public static int CompareTubePos(string posx, string posy)
        {
            int? rankIDx = default(int?);
            int? rankIDy = default(int?);
            int? tubeIDx = default(int?);
            int? tubeIDy = default(int?);
            ParseTubePostion(posx, out rankIDx, out tubeIDx);
            ParseTubePostion(posy, out rankIDy, out tubeIDy);
            // A position counts as complete only when both the rack and the tube parsed.
            bool isContainsXValue = rankIDx.HasValue && tubeIDx.HasValue;
            bool isContainsYValue = rankIDy.HasValue && tubeIDy.HasValue;
            // Complete positions sort after incomplete ones. For example, "3-5" against "abc"
            // returns 1, and "abc" against "3-5" returns -1.
            int roundResult = (isContainsXValue ? 1 : 0) - (isContainsYValue ? 1 : 0);
            if (roundResult != 0)
            {
                return roundResult;
            }

            if (rankIDx.HasValue && rankIDy.HasValue)
            {
                // The result is the raw difference, not -1/0/1. For example, "3-5" against "7-1"
                // returns -4, so callers must test only the sign.
                if (rankIDx.Value - rankIDy.Value != 0)
                {
                    return (rankIDx.Value - rankIDy.Value);
                }
            }

            // Reached when the racks are equal or either rack is missing. For example, "3-5"
            // against "3-8" returns -3.
            if (tubeIDx.HasValue && tubeIDy.HasValue)
            {
                return (tubeIDx.Value - tubeIDy.Value);
            }

            return 0;
        }

        /// <summary>
        /// 分析试管架的位置解析。
        /// </summary>
        /// <param name="pos">試管架的位置.</param>
        /// <param name="rankID">試管架的編號.</param>
        /// <param name="tubeID">采样管架上试管的编号.</param>
        public static void ParseTubePostion(string pos, out int? rankID, out int? tubeID)
        {
            rankID = default(int?);
            tubeID = default(int?);
            int realID = 0;
            try
            {
                // StringSplitOptions.None keeps empty parts, and exactly two parts are required.
                // For example, "-5" gives rack null and tube 5. "1-2-3" and "-1-2" give three
                // parts, so both outputs stay null.
                string[] parts = pos.Split(TubePosition.Splits, StringSplitOptions.None);
                if (parts.Length == 2)
                {
                    // Each half parses on its own, so "x-7" gives rack null and tube 7.
                    if (int.TryParse(parts[0], out realID))
                    {
                        rankID = realID;
                    }

                    if (int.TryParse(parts[1], out realID))
                    {
                        tubeID = realID;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null pos throws inside this try and is logged here. Unless ExceptionHelper
                // rates the error as critical, it is swallowed and both outputs stay null.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the rack string.
        /// </summary>
        /// <returns>rackID 的字符串，无值时为 "??"。</returns>
        public string GetRackString()
        {
            return this.rackID.HasValue ? this.rackID.ToString() : "??";
        }

        /// <summary>
        /// Gets the tube pos string.
        /// </summary>
        /// <returns>rankID-TubeID 格式的字符串。</returns>
        public string GetTubePosString()
        {
            if (!this.rackID.HasValue
                && !this.tubeID.HasValue)
            {
                return string.Empty;
            }

            return string.Format("{0}-{1}", !this.rackID.HasValue ? "??" : this.rackID.ToString(), !this.tubeID.HasValue ? "??" : this.tubeID.ToString());
        }
        #endregion -----------------一些比较和判等的工具方法-----------------

        /// <summary>
        /// 克隆试管架位置的数据传输对象。
        /// </summary>
        /// <returns>
        /// 克隆对象。
        /// </returns>
        public object Clone()
        {
            return new TubePosition(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(TubePosition other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equality compares all four fields with ordinal string comparison. An empty rack code
            // and a null rack code are therefore different.
            return
                this.rackID == other.rackID &&
                this.tubeID == other.tubeID &&
                this.rackIdentifier == other.rackIdentifier &&
                this.rackCode == other.rackCode;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other <see cref="TubePosition"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubePosition);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only the rack code, a field that Equals also compares, so equal positions
            // always hash alike. A null code hashes to 0.
            return this.rackCode == null ? 0 : this.rackCode.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>TubePosition的转换后的字符串。</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "TubePosition(rackID={0}, tubeID={1}, rackCode={2},rackIdentifier = {3})", this.rackID, this.tubeID, this.rackCode, this.rackIdentifier);
        }

        #endregion Methods
    }
}
