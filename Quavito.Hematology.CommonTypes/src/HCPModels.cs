namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The data contract namespace is part of the serialized form. Both ends of the service must
    /// use the same value for messages to bind.
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/")]
    public class GroupInfo
    {
        /// <summary>
        /// DataContractSerializer does not run constructors when it reads an instance. These
        /// assignments therefore apply only to objects built in code.
        /// </summary>
        public GroupInfo(string srcGroupName, string srcIdentify)
        {
            GroupName = srcGroupName;
            GroupIdentify = srcIdentify;
        }

        [DataMember]
        public string GroupName
        {
            get;
            set;
        }

        [DataMember]
        public string GroupIdentify
        {
            get;
            set;
        }
    }

    [DataContract(Namespace = "http://labservice.example/")]
    public class HCPModel
    {
        private bool eqcState;

        /// <summary>
        /// Only instances built in code pass through this constructor. Deserialized ones get
        /// EQCState from the message.
        /// </summary>
        public HCPModel(bool srcEQCState)
        {
            this.eqcState = srcEQCState;
        }

        /// <summary>
        /// The attribute sits on the property, so serialization reads and writes through the getter
        /// and setter.
        /// </summary>
        [DataMember]
        public bool EQCState
        {
            get
            {
                return eqcState;
            }

            set
            {
                eqcState = value;
            }
        }

        /// <summary>
        /// Format to string with basic values
        /// </summary>
        /// <returns>
        /// string of current instance
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "HCPModel.ToString(eqcState is ={0})", eqcState);
        }
    }

    /// <summary>
    /// Base request
    /// </summary>
    public class HCPRequestBase : IEquatable<HCPRequestBase>
    {
        private string identifier = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="HCPRequestBase"/> class.
        /// </summary>
        /// <param name="srcIdentifier"> the identifier</param>
        public HCPRequestBase(string srcIdentifier)
        {
            // An identifier is required at construction, but the Identifier setter accepts any
            // value, including null or empty.
            if (string.IsNullOrEmpty(srcIdentifier))
            {
                throw new ArgumentNullException("srcIdentifier");
            }

            this.identifier = srcIdentifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HCPRequestBase"/> class.
        /// Make a copy of another instance (deep copy)
        /// </summary>
        /// <param name="src">sample application</param>
        public HCPRequestBase(HCPRequestBase src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Strings are immutable, so copying the reference gives an independent copy.
            this.identifier = src.identifier;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Identifier
        {
            get
            {
                return this.identifier;
            }

            set
            {
                this.identifier = value;
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first object instance.</param>
        /// <param name="obj2">The second object instance.</param>
        /// <returns>
        /// A value indicating whether two objects are identical.
        /// </returns>
        public static bool operator ==(HCPRequestBase obj1, HCPRequestBase obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first object instance.</param>
        /// <param name="obj2">The second object instance.</param>
        /// <returns>
        /// A value indicating whether two objects are not identical.
        /// </returns>
        public static bool operator !=(HCPRequestBase obj1, HCPRequestBase obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="other">One of the HCPRequestBase build object to compare.</param>
        /// <returns>Same, if all parameters in instance is same ,else not same</returns>
        public bool Equals(HCPRequestBase other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Only the identifiers are compared, ordinally and case-sensitively.
            return this.identifier == other.identifier;
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="obj">One of the HCPRequestBase build object to compare.</param>
        /// <returns>Same, if all parameters in instance is same ,else not same</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as HCPRequestBase);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// identifier's hash code
        /// </returns>
        public override int GetHashCode()
        {
            // Throws NullReferenceException if Identifier has been set to null through the setter.
            return this.identifier.GetHashCode();
        }

        /// <summary>
        /// Format to string with basic values
        /// </summary>
        /// <returns>
        /// Type name with basic values
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "HCPRequestBase.ToString(identifier={0})", this.identifier);
        }
    }

    /// <summary>
    /// Post QC request
    /// </summary>
    public class HCPPostQCResultRequest : HCPRequestBase, ICloneable, IEquatable<HCPPostQCResultRequest>
    {
        private QCType qcType;

        private CountChannelType channel;

        private string resultMajorIdentifier = string.Empty;

        private string resultMinorIdentifier = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="HCPPostQCResultRequest"/> class.
        /// </summary>
        /// <param name="srcIdentifier">The source identifier.</param>
        /// <param name="srcResultMajorIdentifier">The src result major identifier.</param>
        /// <param name="srcResultMinorIdentifier">The src result minor identifier.</param>
        /// <param name="srcQCType">Type of the source qc.</param>
        /// <param name="srcChannel">The src channel.</param>
        public HCPPostQCResultRequest(string srcIdentifier, string srcResultMajorIdentifier, string srcResultMinorIdentifier, QCType srcQCType, CountChannelType srcChannel)
            : base(srcIdentifier)
        {
            // The result identifiers are stored without checks and may be null. Only the base
            // identifier is validated.
            this.resultMajorIdentifier = srcResultMajorIdentifier;
            this.resultMinorIdentifier = srcResultMinorIdentifier;
            this.qcType = srcQCType;
            this.channel = srcChannel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HCPPostQCResultRequest"/> class.
        /// Make a copy of another instance (deep copy)
        /// </summary>
        /// <param name="src">sample application</param>
        public HCPPostQCResultRequest(HCPPostQCResultRequest src)
            : base(src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Every copied member is a string or an enum, so plain assignment gives a full copy.
            this.resultMajorIdentifier = src.ResultMajorIdentifier;
            this.resultMinorIdentifier = src.ResultMinorIdentifier;
            this.qcType = src.QCType;
            this.channel = src.Channel;
        }

        /// <summary>
        /// Gets or sets the result major identifier.
        /// </summary>
        /// <value>
        /// The result major identifier.
        /// </value>
        public string ResultMajorIdentifier
        {
            get
            {
                return this.resultMajorIdentifier;
            }

            set
            {
                this.resultMajorIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the result minor identifier.
        /// </summary>
        /// <value>
        /// The result minor identifier.
        /// </value>
        public string ResultMinorIdentifier
        {
            get
            {
                return this.resultMinorIdentifier;
            }

            set
            {
                this.resultMinorIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the QC.
        /// </summary>
        /// <value>
        /// The type of the QC.
        /// </value>
        public QCType QCType
        {
            get
            {
                return this.qcType;
            }

            set
            {
                this.qcType = value;
            }
        }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        public CountChannelType Channel
        {
            get
            {
                return this.channel;
            }

            set
            {
                this.channel = value;
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first object instance.</param>
        /// <param name="obj2">The second object instance.</param>
        /// <returns>
        /// A value indicating whether two objects are identical.
        /// </returns>
        public static bool operator ==(HCPPostQCResultRequest obj1, HCPPostQCResultRequest obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first object instance.</param>
        /// <param name="obj2">The second object instance.</param>
        /// <returns>
        /// A value indicating whether two objects are not identical.
        /// </returns>
        public static bool operator !=(HCPPostQCResultRequest obj1, HCPPostQCResultRequest obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Create deep Copy by Non-low consumption.
        /// </summary>
        /// <returns>
        /// Deep Copy object with same value as source
        /// </returns>
        public object Clone()
        {
            // Cloning goes through the copy constructor, so any new member must be copied there to
            // appear in clones.
            return new HCPPostQCResultRequest(this);
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="other">other param in current instance</param>
        /// <returns>
        ///   <c>true</c> if [has same value] [the specified expected]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(HCPPostQCResultRequest other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Identifier, both result identifiers, QC type and channel must all match. Strings are
            // compared ordinally.
            return this.Identifier == other.Identifier
                && this.resultMajorIdentifier == other.resultMajorIdentifier
                && this.resultMinorIdentifier == other.resultMinorIdentifier
                && this.qcType == other.qcType
                && this.channel == other.channel;
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="obj">instance with parameter</param>
        /// <returns>
        ///   <c>true</c> if [has same value] [the specified expected]; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as HCPPostQCResultRequest);
        }

        /// <summary>
        /// Format to string with basic values
        /// </summary>
        /// <returns>
        /// string of current instance
        /// </returns>
        public override string ToString()
        {
            // The base text is embedded as is, giving output such as
            // HCPPostQCResultRequest(base=HCPRequestBase.ToString(identifier=A1), ...).
            return string.Format(
                CultureInfo.CurrentCulture,
                "HCPPostQCResultRequest(base={0}, resultMajorIdentifier={1}, resultMinorIdentifier={2}, channel={3}, qcType={4})",
                base.ToString(),
                this.resultMajorIdentifier,
                this.resultMinorIdentifier,
                this.channel,
                this.qcType);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// resultMajorIdentifier's hash code
        /// </returns>
        public override int GetHashCode()
        {
            // Equal requests share resultMajorIdentifier, so hashing on it alone stays consistent
            // with Equals. It throws NullReferenceException when that identifier is null, which
            // the constructor allows.
            return this.resultMajorIdentifier.GetHashCode();
        }
    }
}
