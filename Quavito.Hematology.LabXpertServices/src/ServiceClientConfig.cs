/*
 * Holds the host address and port a service client connects to, and maps them to and from a config
 * store dictionary under the store name given to the base class. ToStoreObject and ToConfigObject
 * use the same two keys from fieldsmap, so a saved object reads back into an equal one. Equality
 * and the == operators compare address and port, while a file-transfer port is derived from the
 * main port.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LabXpertServices
{
    public class ServiceClientConfig : BaseConfigDataWithFile, IEquatable<ServiceClientConfig>
    {
        #region - Constructors -
        public ServiceClientConfig()
            : base(ConfigTemplateName, ConfigStoreName)
        { }
        #endregion - Constructors -

        #region - Properties -
        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
            }
        }

        public int Port
        {
            get
            {
                return this.port;
            }
            set
            {
                this.port = value;
            }
        }

        public int FileTransferPort
        {
            // Not stored or saved; with the default port 17000 this gives 17001.
            get { return port + 1; }
        }
        #endregion - Properties -

        #region - Operators -
        public static bool operator ==(ServiceClientConfig obj1, ServiceClientConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ServiceClientConfig obj1, ServiceClientConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion - Operators -

        #region - Interfaces -
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldsmap[0], new ConfigNode(this.address));
            // Invariant culture keeps the text in a form ToConfigObject parses back the same way.
            storeObject.Add(fieldsmap[1], new ConfigNode(this.port.ToString(CultureInfo.InvariantCulture)));
            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
                throw new ArgumentNullException("storeObject");

            // The address is assigned before the port is parsed, so a false return still leaves
            // the new address in place.
            this.Address = storeObject[fieldsmap[0]].ValueNode;

            // TryParse writes straight into the field, so a failed parse leaves port at 0, not its
            // earlier value; NumberStyles.Any also accepts text such as "17,000".
            if (!int.TryParse(storeObject[fieldsmap[1]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out port))
            {
                return false;
            }

            return true;
        }
        #endregion - Interfaces -

        #region - System.Object -
        public bool Equals(ServiceClientConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // String == compares by value, so separately built equal strings match.
            return this.address == other.address && this.port == other.port;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ServiceClientConfig);
        }

        public override int GetHashCode()
        {
            // Only the address is hashed; configs that differ just by port share a hash, which
            // still agrees with Equals.
            return this.address.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ServiceClientConfig(address={0}, port={1})", this.address, this.port);
        }
        #endregion - System.Object -

        #region - Fields -
        public const string ConfigTemplateName = "ServiceClientConfig";
        public const string ConfigStoreName = "ConnectConfig.xml";
        /// <summary>
        /// Index 0 is the address key and index 1 the port key in both conversion methods.
        /// </summary>
        private static string[] fieldsmap = { "Address", "Port" };

        /// <summary>
        /// Defaults used until ToConfigObject or the setters replace them.
        /// </summary>
        private string address = "localhost";
        private int port = 17000;
        #endregion - Fields -
    }
}
