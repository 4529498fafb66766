/*
 * Serializes and deserializes structs as JSON with JavaScriptSerializer, logging failures and
 * turning them into empty results. GetString returns an empty string when serialization throws a
 * non-critical exception. GetObject returns null for null or empty input and for text that fails
 * to deserialize. Each call creates a fresh serializer, and critical exceptions are rethrown after
 * logging.
 */
using System;
using System.Web.Script.Serialization;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace EQCTransferHandle
{
    public class JsonSerializer<T> where T:struct
    {
        public static string GetString(T data)
        {
            try
            {
                var ser = new JavaScriptSerializer();
                return ser.Serialize(data);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return string.Empty;
            }          
        }

        /// <summary>
        /// The nullable result lets callers tell no data apart from a default struct; empty input
        /// returns null before any serializer is created.
        /// </summary>
        public static T? GetObject(string jsonStr)
        {
            try
            {
                if (string.IsNullOrEmpty(jsonStr))
                    return null;
                var ser = new JavaScriptSerializer();
                return ser.Deserialize<T>(jsonStr);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return null;
            }
        }
    }
}
