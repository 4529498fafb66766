/*
 * Converts between JSON text and plain .NET values with Newtonsoft.Json. JsonDeserialize yields
 * the library's untyped token tree, and ToDictionary then walks a JObject recursively through
 * FillDictionary, ToObject and ToArray, turning objects into dictionaries, arrays into object
 * arrays, and integers and strings into Int32 and String values. Each public method logs failures,
 * rethrows those ExceptionHelper calls critical, and turns any other failure into null or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
 
namespace XQDatParser
{
    public class SerializerHelper
    {
        /// <summary>
        /// With no target type the serializer returns Json.NET tokens, such as a JObject for a JSON
        /// object, which ToDictionary accepts; a null text makes the StringReader constructor
        /// throw, which is logged and gives null.
        /// </summary>
        public static object JsonDeserialize(string text)
        {
            try
            {
         
                Newtonsoft.Json.JsonSerializer jsonSerializer = new Newtonsoft.Json.JsonSerializer();
                using (StringReader stringReader = new StringReader(text))
                {
                    using (Newtonsoft.Json.JsonTextReader jsonTextReader = new Newtonsoft.Json.JsonTextReader(stringReader))
                    {
                        object jsonObj = jsonSerializer.Deserialize(jsonTextReader);

                        return jsonObj;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }


        /// <summary>
        /// Returns an empty string instead of null on a non-critical failure, so callers test for
        /// emptiness to detect it.
        /// </summary>
        public static string JsonSerialize(object obj)
        {
            try
            {
                Newtonsoft.Json.JsonSerializer jsonSerializer = new Newtonsoft.Json.JsonSerializer();

                using (StringWriter stringWriter = new StringWriter())
                {
                    using (Newtonsoft.Json.JsonTextWriter jsonTextWriter = new Newtonsoft.Json.JsonTextWriter(stringWriter))
                    {
                        jsonSerializer.Serialize(jsonTextWriter, obj);

                        string json = stringWriter.ToString();

                        return json;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        public static Dictionary<string, object> ToDictionary(object jsonObj)
        {
            try
            {
                // An existing dictionary is returned as is, not copied; any other type, including
                // a JArray or null, gives null.
                if (jsonObj is Dictionary<string, object>)
                {
                    return jsonObj as Dictionary<string, object>;
                }
                else if (jsonObj is Newtonsoft.Json.Linq.JObject)
                {
                    return ToDictionary(( Newtonsoft.Json.Linq.JObject)jsonObj);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
           
        }

        private static Dictionary<string, object> ToDictionary(Newtonsoft.Json.Linq.JObject jsonObj)
        {
            if (jsonObj == null)
            {
                return null;
            }
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // A JObject's children are its properties, each handled by FillDictionary; its indexer
            // assignment means a repeated name keeps the last value.
            foreach (var obj in jsonObj.Children())
            {
                FillDictionary(dict, obj);
            }

            return dict;
        }

        private static void FillDictionary(Dictionary<string, object> dict, Newtonsoft.Json.Linq.JToken token)
        {
            if (dict == null || token == null)
            {
                return;
            }

            // Only Property tokens are copied; any other token type is ignored without error.
            switch (token.Type)
            {
                case Newtonsoft.Json.Linq.JTokenType.Property:
                    FillDictionary(dict, token as Newtonsoft.Json.Linq.JProperty);
                    break;
               
            }
        }

        private static void FillDictionary(Dictionary<string, object> dict, Newtonsoft.Json.Linq.JProperty property)
        {
            if (dict == null || property == null)
            {
                return;
            }
            dict[property.Name] = ToObject(property.Value);
        }

        /// <summary>
        /// Maps each token kind to a plain value: Integer to Int32, String to String, Object to a
        /// nested dictionary and Array to object[]. JSON null and every kind not listed, such as
        /// Float, Boolean or Date, become null, so {"a": 1.5, "b": true} yields a dictionary with
        /// both keys holding null.
        /// </summary>
        private static object ToObject(Newtonsoft.Json.Linq.JToken value)
        {
            switch (value.Type)
            {
                case Newtonsoft.Json.Linq.JTokenType.Integer:
                    return ToObjectWrapper<System.Int32>(value);
                case Newtonsoft.Json.Linq.JTokenType.Null:
                    return null;
                case Newtonsoft.Json.Linq.JTokenType.String:
                    return ToObjectWrapper<System.String>(value);
                case Newtonsoft.Json.Linq.JTokenType.Object:
                    object objOther = ToObjectWrapper<Newtonsoft.Json.Linq.JObject>(value);
                    return ToDictionary(objOther as Newtonsoft.Json.Linq.JObject);
                case Newtonsoft.Json.Linq.JTokenType.Array:
                    object objValue = ToObjectWrapper<Newtonsoft.Json.Linq.JArray>(value);
                    return ToArray(objValue as Newtonsoft.Json.Linq.JArray);
            }
            return null;
        }

        private static object[] ToArray(Newtonsoft.Json.Linq.JArray array)
        {
            if (array == null)
            {
                return null;
            }
            // Elements go through ToObject one by one in their original order, so arrays may hold
            // nested dictionaries and further arrays.
            return array.Children().Select<Newtonsoft.Json.Linq.JToken, object>(c => ToObject(c)).ToArray();
        }

        /// <summary>
        /// Conversion errors that are not critical, such as a failed Int32 conversion, come back as
        /// null and, unlike in the public methods, are not logged.
        /// </summary>
        private static object ToObjectWrapper<T>(Newtonsoft.Json.Linq.JToken value)
        {
            try
            {
                if (value == null)
                {
                    return null;
                }
                return value.ToObject<T>();
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }
    }
}
