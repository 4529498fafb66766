/*
 * Holds the service host address and port, stored as the config section "ServiceDescriptionConfig"
 * and defaulting to localhost:17000. Values are written to and read from a ConfigStoreDictionary
 * of string nodes under the keys in fieldsmap. Two instances are equal when both address and port
 * match.
 */
using System;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class ServiceDescriptionConfig : BaseConfigData, IEquatable<ServiceDescriptionConfig>
    {
        /// <summary>
        /// Index 0 is the address key and index 1 is the port key; ToStoreObject and ToConfigObject
        /// both rely on this order.
        /// </summary>
        static string[] fieldsmap = new string[]
        {
            "address",
            "port",
        };

        string address = "localhost";
        int port = 17000;

        public ServiceDescriptionConfig() : base("ServiceDescriptionConfig") { }

        public string Address { get { return address; } set { address = value; } }
        public int Port { get { return port; } set { port = value; } }
        /// <summary>
        /// Derived, not stored: port 17000 gives 17001.
        /// </summary>
        public int FileTransferPort { get { return port + 1; } }

        /// <summary>
        /// Both operators go through ObjectHelper.Equals, so == and != always give opposite
        /// results.
        /// </summary>
        public static bool operator ==(ServiceDescriptionConfig obj1, ServiceDescriptionConfig obj2)
        {
            return ObjectHelper.Equals<ServiceDescriptionConfig>(obj1, obj2);
        }

        public static bool operator !=(ServiceDescriptionConfig obj1, ServiceDescriptionConfig obj2)
        {
            return !ObjectHelper.Equals<ServiceDescriptionConfig>(obj1, obj2);
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStoreDic = new ConfigStoreDictionary();
            configStoreDic.Add(fieldsmap[0], new ConfigNode(address));
            // The invariant culture keeps the stored number readable on machines with any locale.
            configStoreDic.Add(fieldsmap[1], new ConfigNode(port.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            return configStoreDic;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // The address is set before the port is parsed, so on a parse failure the address is
            // already updated, port becomes 0 from TryParse and false is returned.
            address = storeObj[fieldsmap[0]].ValueNode;

            if (!int.TryParse(storeObj[fieldsmap[1]].ValueNode, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out port))
            {
                return false;
            }
            return true;
        }

        public bool Equals(ServiceDescriptionConfig other)
        {
            if (object.ReferenceEquals(other, null))
                return false;

            return this.address == other.address && this.port == other.port;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ServiceDescriptionConfig);
        }

        public override int GetHashCode()
        {
            // The hash uses only the address; objects that are equal share it, and configs that
            // differ only in port collide.
            return address.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ServiceDescriptionConfig(address={0}, port={1})", address, port);
        }
    }
}
