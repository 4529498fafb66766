/*
 * Converts blood-routine rule model details to and from text made of several JSON objects joined
 * by a fixed separator. Writing picks the serializer subclass for the highest
 * RuleModelSerializeVer value, asks it for a list of dictionaries, and serializes each one with
 * JavaScriptSerializer. Reading splits the text and keeps pieces that do not look like versioned
 * JSON as plain messages. Each JSON object is handed to the subclass named by its SerializeVer
 * field. The protected Get helpers read typed values from a deserialized dictionary and fall back
 * to defaults when a key is missing or holds another type.
 */
namespace Quavito.Hematology.Repositories
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Web.Script.Serialization;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    #endregion

    /// <summary>
    /// Base for the versioned serializers. Its own ToJsonObject and ToModelObject do nothing, so on
    /// its own it serves as the static entry point and as the holder of the helpers.
    /// </summary>
    internal class RuleModelSerializeBase
    {
        #region Constants

        /// <summary>
        /// These keys are written into and read from each JSON object, and IsJsonV1Above requires
        /// the first two to appear in a piece's text.
        /// </summary>
        protected const string FieldModelDataType = "ModelDataType";

        protected const string FieldSerializeVer = "SerializeVer";

        protected const string FieldRuleModelID = "RuleModelID";

        protected const string FieldRelatedNodeID = "RelatedNodeID";

        protected const string FieldRelateCfgGroup = "RelateCfgGroup";

        #endregion

        #region Static Fields

        /// <summary>
        /// This is the highest-valued member of RuleModelSerializeVer, fixed when the type is
        /// initialized. If a higher member is added, ToJsonStr throws unless its switch handles
        /// that member.
        /// </summary>
        private static readonly RuleModelSerializeVer LatestSerializeVer = GetLatestSerializeVer();

        #endregion

        #region Public Methods and Operators

        public static string ToJsonStr(BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            if (null == brRuleModelDetails)
            {
                throw new ArgumentNullException("brRuleModelDetails");
            }

            List<string> listOfJson = new List<string>();
            try
            {
                RuleModelSerializeBase serializeBase = new RuleModelSerializeBase();
                // Any other latest version throws. The throw is logged below and rethrown.
                switch (LatestSerializeVer)
                {
                    case RuleModelSerializeVer.SerializeVer2:
                        serializeBase = new RuleModelSerializeV2();
                        break;
                    case RuleModelSerializeVer.SerializeVer3:
                        serializeBase = new RuleModelSerializeV3();
                        break;
                    default:
                        throw new ArgumentException("not support RuleModelSerializeVer");
                }

                // A null or empty list from the chosen serializer gives an empty string rather
                // than text made only of separators.
                List<Dictionary<string, object>> modelObj = serializeBase.ToJsonObject(brRuleModelDetails);
                if (modelObj == null || modelObj.Count == 0)
                {
                    return string.Empty;
                }

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Each dictionary becomes its own JSON text, and MergeString joins them.
                foreach (var obj in modelObj)
                {                    
                    listOfJson.Add(serializer.Serialize(obj));
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                throw;
            }

            return MergeString(listOfJson);
        }

        public static BloodRoutineRuleModelDetails ToModelDetails(string jsonStr)
        {
            if (jsonStr == null)
            {
                throw new ArgumentNullException("jsonStr");
            }

            // Input without separators gives a single piece, so plain text ends up as one entry in
            // Messages.
            List<string> listOfJson = SplitString(jsonStr);

            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            BloodRoutineRuleModelDetails brRuleModelDetails = new BloodRoutineRuleModelDetails();

            try
            {
                RuleModelSerializeBase serializeBase = new RuleModelSerializeBase();
                foreach (var json in listOfJson)
                {
                    // Pieces that fail the shape check are kept verbatim as messages, in input
                    // order.
                    if (!IsJsonV1Above(json))
                    {
                        brRuleModelDetails.Messages.Add(json);
                        continue;
                    }

                    object deserializeObj = deserializer.DeserializeObject(json);
                    Dictionary<string, object> jsonObject = deserializeObj as Dictionary<string, object>;
                    // A piece that deserializes to something other than a non-empty dictionary,
                    // such as a JSON array or an empty object, is skipped.
                    if (jsonObject == null || jsonObject.Count == 0)
                    {
                        continue;
                    }

                    // A missing or non-integer SerializeVer reads as None.
                    RuleModelSerializeVer serializerVer = serializeBase.GetEnumField(
                        jsonObject, FieldSerializeVer, RuleModelSerializeVer.None);
                    
                    switch (serializerVer)
                    {
                        case RuleModelSerializeVer.SerializeVer2:
                            serializeBase = new RuleModelSerializeV2();
                            break;
                        case RuleModelSerializeVer.SerializeVer3:
                            serializeBase = new RuleModelSerializeV3();
                            break;
                        // None keeps the serializer chosen for an earlier piece. Before any
                        // versioned piece this is the base class, whose ToModelObject ignores the
                        // object. For example, a V3 piece followed by a None piece are both read
                        // by RuleModelSerializeV3.
                        case RuleModelSerializeVer.None:
                            break;
                        default:
                            throw new ArgumentException("not support RuleModelSerializeVer");
                    }

                    serializeBase.ToModelObject(jsonObject, brRuleModelDetails);
                }
            }
            catch (Exception ex)
            {
                // A non-critical exception, including an unsupported version, is logged and stops
                // reading, and the details filled so far are returned.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }

            return brRuleModelDetails;
        }

        #endregion

        #region Methods

        protected virtual List<Dictionary<string, object>> ToJsonObject(BloodRoutineRuleModelDetails brRuleModelDetails)
        {
            return new List<Dictionary<string, object>>();
        }

        protected virtual void ToModelObject(Dictionary<string, object> jsonObject, BloodRoutineRuleModelDetails brRuleModelDetails)
        {
        }

        protected object GetField(Dictionary<string, object> jsonObject, string key)
        {
            if (jsonObject == null)
            {
                throw new ArgumentNullException("jsonObject");
            }

            // A missing key reads as null, and a null dictionary throws.
            return jsonObject.ContainsKey(key) ? jsonObject[key] : null;
        }

        protected string GetStringField(Dictionary<string, object> jsonObject, string key)
        {
            object field = this.GetField(jsonObject, key);
            // A non-string value, including a number, reads as an empty string.
            return field is string ? (string)field : string.Empty;
        }

        protected List<string> GetStringArrayField(Dictionary<string, object> jsonObject, string key)
        {
            // Only string elements of an array are kept, and a missing key or a non-array gives an
            // empty list; for example, ["a", 1, "b"] gives ["a", "b"].
            IList<object> fields = this.GetField(jsonObject, key) as IList<object>;
            List<string> splits = new List<string>();
            if (fields != null)
            {
                foreach (var field in fields)
                {
                    if (field is string)
                    {
                        splits.Add((string)field);
                    }
                }
            }

            return splits;
        }

        protected T GetEnumField<T>(Dictionary<string, object> jsonObject, string key, T defaultValue)
        {
            object field = this.GetField(jsonObject, key);
            // Only a boxed int is converted. Any other value, such as a fractional number or a
            // missing key, gives defaultValue.
            return field is int ? (T)Enum.ToObject(typeof(T), (int)field) : defaultValue;
        }

        protected List<T> GetEnumArrayField<T>(Dictionary<string, object> jsonObject, string key)
        {
            IList<object> fields = this.GetField(jsonObject, key) as IList<object>;
            List<T> splits = new List<T>();
            if (fields != null)
            {
                foreach (var field in fields)
                {
                    if (field is int)
                    {
                        // Elements that are not int are dropped from the result.
                        splits.Add((T)Enum.ToObject(typeof(T), (int)field));
                    }
                }
            }

            return splits;
        }

        protected bool GetBoolField(Dictionary<string, object> jsonObject, string key)
        {
            object field = this.GetField(jsonObject, key);
            // A missing or non-bool value reads as false.
            return field is bool ? (bool)field : false;
        }

        protected double? GetDoubelField(Dictionary<string, object> jsonObject, string key)
        {
            string field = string.Empty;
            object obj = this.GetField(jsonObject, key);
            if (obj != null)
            {
                field = Convert.ToString(obj, CultureInfo.InvariantCulture);
            }

            double value = 0;
            // The value is formatted with the invariant culture and parsed back with
            // NumberStyles.Any, so the number 2.5 and the string "2.5" both give 2.5. A missing
            // key or unparsable text gives null.
            return double.TryParse(field, NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        protected int? GetIntField(Dictionary<string, object> jsonObject, string key, bool isCanSetNull)
        {
            string field=string.Empty;
            object obj = this.GetField(jsonObject, key);
            if (obj != null)
            {
                field = obj.ToString();
            }
            
            int value = 0;
            // On a parse failure the method returns 0 when isCanSetNull is false and null when it
            // is true. A missing key also fails the parse; for example, "42" gives 42, and "abc"
            // gives 0 or null.
            if (int.TryParse(field, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            else
            {
                if (!isCanSetNull)
                {
                    return value;
                }
                else
                {
                    return null;
                }                
            }   
        }
        protected string ToInvariantCultureString(object value)
        {
            // null stays null. double and int are formatted with the invariant culture, so 2.5
            // becomes "2.5", and every other type becomes an empty string.
            if (null == value)
            {
                return null;
            }

            if (value is double)
            {
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            }
            else if (value is int)
            {
                return ((int)value).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region Methods

        private static RuleModelSerializeVer GetLatestSerializeVer()
        {
            // Takes the maximum over all declared enum values, so the enum's numeric order decides
            // which version counts as latest.
            return typeof(RuleModelSerializeVer).GetEnumValues().Cast<RuleModelSerializeVer>().Max();
        }

        private static bool IsJsonV1Above(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return false;
            }

            // After trimming CR, LF and spaces, a piece counts as versioned JSON only when it is
            // longer than one character, contains both field names anywhere in its text, and
            // starts and ends with matching braces or brackets. The check is textual, so braced
            // text that happens to contain both names passes it.
            jsonStr = jsonStr.Trim(new char[] { '\r', '\n', ' ' });
            if (jsonStr.Length > 1 && jsonStr.Contains(FieldModelDataType) && jsonStr.Contains(FieldSerializeVer))
            {
                var first = jsonStr[0];
                var last = jsonStr[jsonStr.Length - 1];

                return (first == '{' && last == '}') || (first == '[' && last == ']');
            }

            return false;
        }

        private static string MergeString(IList<string> data)
        {
            StringBuilder sb = new StringBuilder();

            if (data != null)
            {
                // The separator goes only between items, never at the end. ["a", "b"] gives a,
                // separator, b, and a null or empty list gives an empty string.
                char[] charList = { '\u0001', '\u0001', '\u0001', '\u0001' };
                string split = new string(charList);

                for (int i = 0; i < data.Count; i++)
                {
                    sb.Append(data[i]);
                    if (i != data.Count - 1)
                    {
                        sb.Append(split);
                    }
                }
            }

            return sb.ToString();
        }

        private static List<string> SplitString(string data)
        {
            List<string> splits = new List<string>();

            // This must equal the separator in MergeString, or saved text no longer splits into
            // its pieces.
            char[] charList = { '\u0001', '\u0001', '\u0001', '\u0001' };
            string split = new string(charList);
            // StringSplitOptions.None keeps empty pieces, so an empty input yields one empty
            // piece, which ToModelDetails adds to Messages.
            splits.AddRange(data.Split(new string[] { split }, StringSplitOptions.None));

            return splits;
        }

        #endregion
    }
}
