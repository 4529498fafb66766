/*
 * Named map from key to ConfigNode, used as the content of embed-style nodes. It adds only
 * constructors to Dictionary, including the serialization constructor needed by its Serializable
 * attribute.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.ConfigService
{
    using System.Runtime.Serialization;

    [Serializable]
    public class ConfigStoreDictionary : Dictionary<string, ConfigNode>
	{
		#region Constructors

        public ConfigStoreDictionary()
            : base()
        {

        }
     

        /// <summary>
        /// Copies the entries, but the ConfigNode objects themselves are shared with the source.
        /// </summary>
        public ConfigStoreDictionary(ConfigStoreDictionary dictionary)
            : base(dictionary)
        {

        }


        public ConfigStoreDictionary(int capacity)
            : base(capacity)
        {

        }


        protected ConfigStoreDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
		
		#endregion Constructors

    }
}
