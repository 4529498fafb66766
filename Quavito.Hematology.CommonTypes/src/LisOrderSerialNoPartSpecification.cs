namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Specification of Lis Order Serial No
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class LisOrderSerialNoPartSpecification : IEquatable<LisOrderSerialNoPartSpecification>, ICloneable, IConfigData
    {
        /// <summary>
        /// Keys for the config store. ToStoreObject and ToConfigObject pick them by position, so
        /// index 0 must stay the type and index 1 the start rack. Renaming a key stops earlier
        /// stored values from being found under it.
        /// </summary>
        private static string[] fieldmaps = new string[]
            {
                "Type",
                "StartRackID"
            };

        private LisOrderSerialNoPartSpecificationType type;

        private int startRackID;

        private const string templateName = "LisOrderSerialNoPartSpecification";

        /// <summary>
        /// Initializes a new instance of the <see cref="LisOrderSerialNoPartSpecification" /> class.
        /// </summary>
        public LisOrderSerialNoPartSpecification()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LisOrderSerialNoPartSpecification" /> class.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <exception cref="System.ArgumentNullException">Throw exception when src is null.</exception>
        public LisOrderSerialNoPartSpecification(LisOrderSerialNoPartSpecification src)
        {
            if (src == null)
            {
                // A null source fails at once instead of producing a half-copied instance.
                throw new ArgumentNullException("src");
            }

            this.type = src.type;
            this.startRackID = src.startRackID;
        }

        /// <summary>
        /// Gets the default rack tube sum.
        /// </summary>
        /// <value>
        /// The default rack tube sum.
        /// </value>
        public static LisOrderSerialNoPartSpecification DefaultRackTubeSum
        {
            get
            {
                // A new instance is built on every read, so a caller that changes the result does
                // not change the default seen by others. Rack numbering starts at 1 here.
                return new LisOrderSerialNoPartSpecification()
                        {
                            type = LisOrderSerialNoPartSpecificationType.RackTubeSum,
                            startRackID = 1
                        };
            }
        }

        /// <summary>
        /// Gets template name.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return templateName;
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember]
        public LisOrderSerialNoPartSpecificationType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Gets or sets the start rack ID.
        /// </summary>
        /// <value>
        /// The start rack ID.
        /// </value>
        [DataMember]
        public int StartRackID
        {
            get
            {
                return this.startRackID;
            }

            set
            {
                this.startRackID = value;
            }
        }

        public static bool operator ==(LisOrderSerialNoPartSpecification obj1, LisOrderSerialNoPartSpecification obj2)
        {
            return ObjectHelper.Equals<LisOrderSerialNoPartSpecification>(obj1, obj2);
        }

        public static bool operator !=(LisOrderSerialNoPartSpecification obj1, LisOrderSerialNoPartSpecification obj2)
        {
            return !ObjectHelper.Equals<LisOrderSerialNoPartSpecification>(obj1, obj2);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// The result from clone.
        /// </returns>
        public object Clone()
        {
            return new LisOrderSerialNoPartSpecification(this);
        }

        /// <summary>
        /// Converts to a saving store object.
        /// </summary>
        /// <returns>
        /// The converted saving store object.
        /// </returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // The type is stored as its enum member name, so renaming a member changes the stored
            // text and how earlier entries read back.
            storeObject.Add(fieldmaps[0], new ConfigNode(this.type.ToString()));
            storeObject.Add(fieldmaps[1], new ConfigNode(CfgConverter.ToString(this.startRackID)));

            return storeObject;
        }

        /// <summary>
        /// Converts to a config object.
        /// </summary>
        /// <param name="storeObj">The store object.</param>
        /// <returns>
        /// <c>true</c> if convert success; otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Throws exception when input value is null.</exception>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // None is passed as the default for the type and 0 for the start rack.
            this.type = CfgConverter.ToEnum<LisOrderSerialNoPartSpecificationType>(
                storeObj[fieldmaps[0]].ValueNode,
                LisOrderSerialNoPartSpecificationType.None);
            this.startRackID = CfgConverter.To(
                storeObj[fieldmaps[1]].ValueNode,
                0);

            // The result is true on every path that gets this far.
            return true;
        }

        public bool Equals(LisOrderSerialNoPartSpecification other)
        {
            // Equality is by value over both fields, not by reference.
            return !object.ReferenceEquals(other, null) && this.type == other.type &&
                this.startRackID == other.startRackID;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as LisOrderSerialNoPartSpecification);
        }

        public override int GetHashCode()
        {
            // Only the type feeds the hash. Equal instances always share a type, so the hash stays
            // consistent with Equals. Instances that differ only in start rack share a hash.
            return (int)this.type;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// The str after convert.
        /// </returns>
        public override string ToString()
        {
            // Formatted with the current culture, so the text is for display and logging, not for
            // parsing back.
            return string.Format(
                CultureInfo.CurrentCulture,
                "LisOrderSNSpec(type={0}, startRackID={1})",
                this.type,
                this.startRackID);
        }
    }
}
