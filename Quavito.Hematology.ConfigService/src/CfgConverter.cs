/*
 * Static conversions between typed values and the strings and ConfigNode arrays used in
 * configuration storage, all in the invariant culture. The TryTo overloads return false and leave
 * a default output on a null or empty string or a failed parse. The To overloads return the
 * caller's default instead. ToNode builds an array-style node with a describe node, and
 * ToCollection reads one back by appending to an existing collection without clearing it.
 */
namespace Quavito.Hematology.ConfigService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public static class CfgConverter
	{
		#region Methods

		#region ToString

		/// <summary>
		/// Gives "True" or "False", which bool.TryParse reads back without regard to case.
		/// </summary>
		public static string ToString(bool desvalue)
		{
			return desvalue.ToString(Culture);
		}

		public static string ToString(int desvalue)
		{
			return desvalue.ToString(Culture);
		}

		public static string ToString(float desvalue)
		{
			return desvalue.ToString(Culture);
		}

		public static string ToString(double desvalue)
		{
			return desvalue.ToString(Culture);
		}

		/// <summary>
		/// The invariant general format has no fractional seconds, so milliseconds are lost when
		/// the value is read back with TryTo.
		/// </summary>
		public static string ToString(DateTime desvalue)
		{
			return desvalue.ToString(Culture);
		}
		#endregion ToString

		#region to boolean vlaue

		/// <summary>
		/// bool.TryParse also sets outvalue to false when it fails, so the output is false on every
		/// failure path.
		/// </summary>
		public static bool TryTo(string invalue, out bool outvalue)
		{
			outvalue = false;

			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}

			return bool.TryParse(invalue, out outvalue);
		}

		public static bool To(string invalue, bool defvalue)
		{
			if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}

			bool targetval = defvalue;

			// TryParse overwrites targetval with false when it fails, which is why defvalue is
			// returned separately below.
			if (bool.TryParse(invalue, out targetval))
			{
				return targetval;
			}

			return defvalue;
		}
		#endregion to boolean vlaue

		#region int value

		public static bool TryTo(string invalue, out int outvalue)
		{
			outvalue = 0;

			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			
			// Integer style rejects group separators, so "1,234" fails here. TryToWithThousands
			// accepts it.
			return int.TryParse(invalue, System.Globalization.NumberStyles.Integer, Culture, out outvalue);
		}
		 
		/// <summary>
		/// Allows surrounding white space, a leading sign and group separators. With the invariant
		/// culture " -1,234 " parses to -1234. Decimal points are not allowed.
		/// </summary>
		public static bool TryToWithThousands(string invalue, out int outvalue)
		{
			outvalue = 0;
			 
			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			 
			return int.TryParse(invalue, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowThousands, Culture, out outvalue);
		}
		 
		/// <summary>
		/// Any string that does not parse, including one out of int range such as "3000000000",
		/// gives defvalue.
		/// </summary>
		public static int To(string invalue, int defvalue)
		{
			if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}
			 
			int targetval = defvalue;
			 
			if (int.TryParse(invalue, System.Globalization.NumberStyles.Integer, Culture, out targetval))
			{
				return targetval;
			}
			 
			return defvalue;
		}
		#endregion int value

		#region single value

		/// <summary>
		/// Float style allows a decimal point and an exponent but not group separators; "1.5e3"
		/// gives 1500.
		/// </summary>
		public static bool TryTo(string invalue, out float outvalue)
		{
			outvalue = 0;
			 
			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			 
			return float.TryParse(invalue, System.Globalization.NumberStyles.Float, Culture, out outvalue);
		}
		 
		public static float To(string invalue, float defvalue)
		{
			if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}
			 
			float targetval = defvalue;
			 
			// targetval is overwritten by TryParse even when it fails, so defvalue is returned
			// explicitly.
			if (float.TryParse(invalue, System.Globalization.NumberStyles.Float, Culture, out targetval))
			{
				return targetval;
			}

			return defvalue;
		}
		#endregion single value

		#region double value

		public static bool TryTo(string invalue, out double outvalue)
		{
			outvalue = 0;
			 
			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			 
			return double.TryParse(invalue, System.Globalization.NumberStyles.Float, Culture, out outvalue);
		}
		 
		public static double To(string invalue, double defvalue)
		{
			if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}
			 
			double targetval = defvalue;
			 
			if (double.TryParse(invalue, System.Globalization.NumberStyles.Float, Culture, out targetval))
			{
				return targetval;
			}

			return defvalue;
		}
		#endregion double value

		#region  DateTime value

		/// <summary>
		/// On failure outvalue is new DateTime(), which is DateTime.MinValue. Surrounding and inner
		/// white space is allowed.
		/// </summary>
		public static bool TryTo(string invalue, out DateTime outvalue)
		{
			outvalue = new DateTime();
			 
			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			 
			return DateTime.TryParse(invalue, Culture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out outvalue);
		}
		 
		public static DateTime To(string invalue, DateTime defvalue)
		{
			if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}
			 
			DateTime targetval = defvalue;
			 
			if (DateTime.TryParse(invalue, Culture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out targetval))
			{
				return targetval;
			}
			 
			return defvalue;
		}
		#endregion DateTime value

		#region enumvelue
		 
		/// <summary>
		/// Matches member names exactly and case-sensitively. On every failure outvalue is
		/// default(T).
		/// </summary>
		public static bool TryToEnum<T>(string invalue, out T outvalue)
		{
			outvalue = default(T);

		    Type type = typeof(T);
			 
			if (!type.IsEnum)
			{
				return false;
			}
			 
			Array enumvalues = Enum.GetValues(type);

		    if (enumvalues.Length == 0)
			{
				return false;
			}
			 
			if (string.IsNullOrEmpty(invalue))
			{
				return false;
			}
			 
			foreach(T tvalue in enumvalues)
			{
				if (tvalue.ToString() == invalue)
				{
					outvalue = tvalue;

					return true;
				}
			}
			 
			return false;
		}
		 
		/// <summary>
		/// A non-enum T, a null or empty string or an unmatched name all return defvalue unchanged.
		/// </summary>
		public static T ToEnum<T>(string invalue, T defvalue)
		{
			Type type  = typeof(T);
			 
			if (!type.IsEnum)
			{
				return defvalue;
			}
			 
			Array enumvalues = Enum.GetValues(type);

		    if (string.IsNullOrEmpty(invalue))
			{
				return defvalue;
			}
			 
			foreach(object enumvalue in enumvalues)
			{
				if (enumvalue.ToString() == invalue)
				{
					return (T)enumvalue;
				}
			}
			 
			return defvalue;
		}
		#endregion enumvelue

		#region string collection

		/// <summary>
		/// Each string becomes a value node, and the describe node is an empty value node. Elements
		/// are added in the collection's enumeration order.
		/// </summary>
		public static ConfigNode ToNode(ICollection<string> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

            ConfigNode arraynodes = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            arraynodes.ArrayDescribeNode = new ConfigNode(string.Empty);

			foreach (string obj in collection)
			{
                arraynodes.ArrayNode.Add(new ConfigNode(obj));
			}

            return arraynodes;
		}

		/// <summary>
		/// Throws InvalidOperationException unless the node is array style, and otherwise returns
		/// true. Each element's ValueNode is appended, so an element that is not a value node
		/// contributes whatever string it still holds.
		/// </summary>
		public static bool ToCollection(ICollection<string> collection, ConfigNode arrayNode)
		{
            if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

            if (arrayNode == null)
            {
                throw new ArgumentNullException("arrayNode");
            }

            if ( arrayNode.NodeStye != ConfigNodeStyle.ArrayStyle)
            {
                    throw new InvalidOperationException();
            }

            foreach (ConfigNode nodeelement in arrayNode.ArrayNode)
                {
                    collection.Add(nodeelement.ValueNode);
                }
     

			return true;
		}
		#endregion string value

		#region  int collection

		/// <summary>
		/// Numbers are written with the invariant culture, matching what TryTo reads back in
		/// ToCollection.
		/// </summary>
		public static ConfigNode ToNode(ICollection<int> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

            ConfigNode arraynodes = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            arraynodes.ArrayDescribeNode = new ConfigNode(string.Empty);

			foreach (int obj in collection)
			{
				arraynodes.ArrayNode.Add(new ConfigNode(ToString(obj)));
			}

            return arraynodes;
		}

		/// <summary>
		/// Stops at the first element that does not parse and returns false, leaving earlier values
		/// appended: ["1","x","3"] adds 1 and then returns false.
		/// </summary>
		public static bool ToCollection(ICollection<int> collection, ConfigNode arrayNode)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

			if (arrayNode == null)
			{
				throw new ArgumentNullException("arrayNode");
			}

			if ( arrayNode.NodeStye != ConfigNodeStyle.ArrayStyle)
			{
				throw new InvalidOperationException();
			}

			int value = 0;

			foreach (ConfigNode nodeelement in arrayNode.ArrayNode)
			{
				if (!TryTo(nodeelement.ValueNode, out value))
				{
					return false;
				}

				collection.Add(value);
			}
			return true;
		}
		#endregion int value

		#region configobject collection

		/// <summary>
		/// The describe node is the store object of a fresh T. Each element's own store object
		/// becomes an embedded array element.
		/// </summary>
		public static ConfigNode ToNode<T>(ICollection<T> collection) where T:IConfigData
		{
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            Type type = typeof(T);

            // Creates T by full name from its own assembly, which needs a public parameterless
            // constructor. A null result throws at the ToStoreObject call below.
            IConfigData configData = (IConfigData)type.Assembly.CreateInstance(type.FullName);


            ConfigNode arraynodes = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            arraynodes.ArrayDescribeNode = new ConfigNode(configData.ToStoreObject());

            IConfigData config;
            foreach (T element in collection)
            {
                config = (IConfigData)element;
                arraynodes.ArrayNode.Add(new ConfigNode(config.ToStoreObject()));
            }

            return arraynodes;
		}

		/// <summary>
		/// The reverse of ToNode: appends one T per array element, each read through
		/// ToConfigObject. Returns false at the first element that fails to read.
		/// </summary>
		public static bool ToCollection<T>(ICollection<T> collection, ConfigNode arrayNode) where T : IConfigData, new()
		{
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (arrayNode == null)
            {
                throw new ArgumentNullException("arrayNode");
            }

            if (arrayNode.NodeStye != ConfigNodeStyle.ArrayStyle)
            {
                throw new InvalidOperationException();
            }

            foreach (ConfigNode nodeelement in arrayNode.ArrayNode)
            {
                // The new() constraint builds each element directly, with no reflection.
                T element = new T();
                if (!element.ToConfigObject(nodeelement.EmbedNode))
                {
                    return false;
                }

                collection.Add(element);
            }

            return true;
		}
		#endregion configobject collection





        #endregion Methods

        #region Constants and Fields

		/// <summary>
		/// Shared by every conversion here, so reading and writing use the same number and date
		/// formats.
		/// </summary>
		private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

		#endregion Constants and Fields

        #region Properties

        /// <summary>
        /// Returns the same invariant culture as the private field.
        /// </summary>
        public static CultureInfo NeutralCulture
        {
            get
            {
                return Culture;
            }
        }

		#endregion Properties



    }
}
