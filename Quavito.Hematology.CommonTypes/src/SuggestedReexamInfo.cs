namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// To save the informations for recommending reexam operation.
    /// </summary>
    public class SuggestedReexamInfo : ICloneable, IEquatable<SuggestedReexamInfo>
    {
        /// <summary>
        /// To indicate if it needs to check the sample manually.
        /// </summary>
        private bool needManualCheckSample;

        /// <summary>
        /// To indicat if it needs to check IVD before rerun.
        /// </summary>
        private bool needCheckIvd;

        /// <summary>
        /// The Mode for the reexam suggestion.
        /// </summary>
        private string mode = string.Empty;

        /// <summary>
        /// The Policy for the reexam task.
        /// </summary>
        private RerunDevicePolicy policy = RerunDevicePolicy.Invalid;
        
        /// <summary>
        /// The sample is suggested to be diluted.
        /// </summary>
        private bool dilute;

        /// <summary>
        /// The sample is suggested to be redraw.
        /// </summary>
        private bool multiQuantity;

        /// <summary>
        /// Initializes a new instance of the SuggestedReexamInfo class.
        /// </summary>
        public SuggestedReexamInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SuggestedReexamInfo class.
        /// </summary>
        /// <param name="srcNeedManualCheckSample">If you need to manaul check sample.</param>
        /// <param name="srcNeedCheckIvd">If you need to check IVD.</param>
        /// <param name="srcMode">Mode of reexamination.</param>
        /// <param name="srcPolicy">Policy of reexamination.</param>
        /// <param name="srcDilute">Dilute flag for reexamination.</param>
        /// <param name="srcMultiQuantity">MultiQuantity flag for reexamination.</param>
        public SuggestedReexamInfo(bool srcNeedManualCheckSample, bool srcNeedCheckIvd, string srcMode, RerunDevicePolicy srcPolicy, bool srcDilute, bool srcMultiQuantity)
        {
            // Only the mode is checked here, and a null mode is rejected. The default constructor
            // starts the mode as an empty string instead. Policy and the flags are taken as given.
            if (srcMode == null)
            {
                throw new ArgumentNullException("srcMode");
            }

            // The values are stored without cross-checks, so Dilute and MultiQuantity may both be
            // true, and a policy of Invalid is accepted.
            this.needManualCheckSample = srcNeedManualCheckSample;
            this.needCheckIvd = srcNeedCheckIvd;
            this.mode = srcMode;
            this.policy = srcPolicy;
            this.dilute = srcDilute;
            this.multiQuantity = srcMultiQuantity;
        }

        /// <summary>
        /// Initializes a new instance of the SuggestedReexamInfo class.
        /// </summary>
        /// <param name="src">The object from it create this new one.</param>
        public SuggestedReexamInfo(SuggestedReexamInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Every field is a value or an immutable string, so the copy shares nothing that can
            // change under it.
            this.needManualCheckSample = src.needManualCheckSample;
            this.needCheckIvd = src.needCheckIvd;
            this.mode = src.mode;
            this.policy = src.policy;
            this.dilute = src.dilute;
            this.multiQuantity = src.multiQuantity;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to manual inspection sample before rerun.
        /// </summary>
        public bool NeedManualCheckSample
        {
            get { return this.needManualCheckSample; }
            set { this.needManualCheckSample = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to inspect IVD before rerun.
        /// </summary>
        public bool NeedCheckIvd
        {
            get { return this.needCheckIvd; }
            set { this.needCheckIvd = value; }
        }

        /// <summary>
        /// Gets or sets the Mode property.
        /// </summary>
        public string Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        /// <summary>
        /// Gets or sets the Policy property.
        /// </summary>
        public RerunDevicePolicy Policy
        {
            // Holds RerunDevicePolicy.Invalid until a constructor or this setter supplies a
            // policy.
            get { return this.policy; }
            set { this.policy = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if it needs to dilute.
        /// </summary>
        public bool Dilute
        {
            get { return this.dilute; }
            set { this.dilute = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if it needs redraw.
        /// </summary>
        public bool MultiQuantity
        {
            get { return this.multiQuantity; }
            set { this.multiQuantity = value; }
        }

        /// <summary>
        /// Overloads operator ==.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are completely same return true, else false.</returns>
        public static bool operator == (SuggestedReexamInfo obj1, SuggestedReexamInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overloads operator !=.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are not completely same return true, else false.</returns>
        public static bool operator != (SuggestedReexamInfo obj1, SuggestedReexamInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Create a memory copy of this object.
        /// </summary>
        /// <returns>A memory copy of this object.</returns>
        public object Clone()
        {
            // Clone goes through the copy constructor and returns an object independent of this
            // one.
            return new SuggestedReexamInfo(this);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public bool Equals(SuggestedReexamInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All six fields take part in equality. Mode uses string equality, which is ordinal
            // and case-sensitive, so two infos that differ only in the letter case of the mode are
            // unequal.
            return this.needManualCheckSample == other.needManualCheckSample && 
                this.needCheckIvd == other.needCheckIvd && 
                this.mode == other.mode && 
                this.policy == other.policy && 
                this.dilute == other.dilute &&
                this.multiQuantity == other.multiQuantity;
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SuggestedReexamInfo);
        }

        /// <summary>
        /// Gets hash code of this object.
        /// </summary>
        /// <returns>Hash code of this object.</returns>
        public override int GetHashCode()
        {
 	        // Equal infos always share a mode, so hashing the mode alone keeps the hash consistent
 	        // with Equals. The other five fields do not affect the hash.
 	        return this.mode.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SuggestedReexamInfo(needManualCheckSample={0}, needCheckIvd={1}, mode={2}, policy={3}, dilute={4}, multiQuantity={5})", this.needManualCheckSample, this.needCheckIvd, this.mode, this.policy, this.dilute, this.multiQuantity);
        }
    }
}
