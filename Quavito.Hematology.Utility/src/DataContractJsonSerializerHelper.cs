/*
 * Wraps DataContractJsonSerializer creation, stream reads and writes, and string conversion behind
 * one shared instance. Failures are logged to the exception logger and turned into null, false or
 * a caller-supplied default, while exceptions that ExceptionHelper.IsCritialException flags are
 * rethrown. Serializers for CultureInfo get a known-types list. The parameterless overload adds a
 * fixed set of format-info and calendar types. The overload taking a culture first adds the
 * runtime types of that culture's compare, text, number, date-time and calendar objects, then the
 * fixed set. A serializer created here is usually passed to WriteObject or ReadObject, which treat
 * a null stream or serializer as failure and write a trace entry whenever the operation did not
 * complete.
 */
namespace Quavito.Hematology.Utility {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Globalization;

    using Quavito.Hematology.Logger;

    public class DataContractJsonSerializerHelper {
        /// <summary>
        /// Created eagerly with the type, and the constructor is private, so Instance always
        /// returns this same object.
        /// </summary>
        private static DataContractJsonSerializerHelper instance = new DataContractJsonSerializerHelper();
        private DataContractJsonSerializerHelper() {
        }

        public static DataContractJsonSerializerHelper Instance {
            get {
                return instance;
            }
        }

        // If the type is CultureInfo, you should use CreateCultureInfoSerializer
        public DataContractJsonSerializer CreateSerializerSimple<T>() {
            try {
                return new DataContractJsonSerializer(typeof(T));
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                // Any non-critical failure to construct the serializer ends as null. Passing that
                // null on to WriteObject or ReadObject gives false or the default value rather
                // than an exception.
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return null;
            }
        }

        // Make all known types of CultureInfo into known types
        public DataContractJsonSerializer CreateCultureInfoSerializer() {
            try {
                List<Type> types = new List<Type>();
                // CheckAndAddType skips types already in the list, so the list holds each type
                // once.
                CheckAndAddDefaultCultureInfoTypes(types);

                return new DataContractJsonSerializer(typeof(CultureInfo), types);
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return null;
            }
        }

        // Create serializer using specific cultureInfo, this may include created custom calendar
        public DataContractJsonSerializer CreateCultureInfoSerializer(CultureInfo cultureInfo) {
            if(cultureInfo == null) {
                throw new ArgumentNullException("cultureInfo");
            }

            try {
                List<Type> types = new List<Type>();
                // GetType gives the runtime type, so a subclass or custom calendar attached to
                // this culture becomes a known type. For example, a culture whose Calendar is a
                // GregorianCalendar adds GregorianCalendar here, and the later default pass skips
                // it as already present.
                CheckAndAddObjectTypeToTypes(cultureInfo.CompareInfo, types);
                CheckAndAddObjectTypeToTypes(cultureInfo.TextInfo, types);
                CheckAndAddObjectTypeToTypes(cultureInfo.NumberFormat, types);
                CheckAndAddObjectTypeToTypes(cultureInfo.DateTimeFormat, types);
                CheckAndAddObjectTypeToTypes(cultureInfo.Calendar, types);
                CheckAndAddDefaultCultureInfoTypes(types);

                return new DataContractJsonSerializer(typeof(CultureInfo), types);
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns true only when serializer.WriteObject finished without throwing. A null stream
        /// or serializer returns false without logging an exception, but it still produces the
        /// trace entry. A null graph is handed to the serializer unchanged.
        /// </summary>
        public bool WriteObject(Stream stream, DataContractJsonSerializer serializer, object graph) {
            // 记录trace
            bool isSucceeded = false;
            try {
                if(stream == null || serializer == null) {
                    return false;
                }

                serializer.WriteObject(stream, graph);
                isSucceeded = true;

                return true;
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return false;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceeded, "DataContractSerializerHelper.WriteObject:fail, stream is {0}, serializer is {1}, graph is {2}.", stream, serializer, graph);
            }
        }

        public T ReadObject<T>(Stream stream, DataContractJsonSerializer serializer, T defaultValue) {
            // 记录trace
            bool isSucceeded = false;
            try {
                if(stream == null || serializer == null) {
                    return defaultValue;
                }

                // The cast is inside the try, so a graph of another type raises
                // InvalidCastException, which (unless judged critical) becomes defaultValue just
                // like a parse error.
                T graph = (T)serializer.ReadObject(stream);
                isSucceeded = true;

                return graph;
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return defaultValue;
            } finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceeded, "DataContractSerializer.ReadObject:fail, stream is {0}, serializer is {1}, defaultValue is {2}.", stream, serializer, defaultValue);
            }
        }

        /// <summary>
        /// JSON text of value written as type; null on a non-critical failure.
        /// </summary>
        public string ConvertToJsonString(Type type, object value) {
            try {
                // A new serializer is built on every call with no known types, unlike the
                // CultureInfo serializers above.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(type);
                using(MemoryStream stream = new MemoryStream()) {
                    serializer.WriteObject(stream, value);
                    // ToArray copies every written byte regardless of the stream position, so no
                    // rewind is needed before decoding as UTF-8.
                    return System.Text.Encoding.UTF8.GetString(stream.ToArray());
                }
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Object of type read from JSON text; null on a non-critical failure.
        /// </summary>
        public object ConvertToObject(Type type, string json) {
            try {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(type);
                // A null json makes GetBytes throw inside the try, so unless it is judged critical
                // it ends as null, like a parse failure.
                using(MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(json))) {
                    return serializer.ReadObject(stream);
                }
            } catch(Exception exception) {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if(ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Adds the format-info types and a fixed list of calendar types.
        /// </summary>
        private static void CheckAndAddDefaultCultureInfoTypes(IList<Type> types) {
            CheckAndAddType(typeof(CompareInfo), types);
            CheckAndAddType(typeof(TextInfo), types);
            CheckAndAddType(typeof(NumberFormatInfo), types);
            CheckAndAddType(typeof(DateTimeFormatInfo), types);

            CheckAndAddType(typeof(ChineseLunisolarCalendar), types);
            CheckAndAddType(typeof(EastAsianLunisolarCalendar), types);
            CheckAndAddType(typeof(GregorianCalendar), types);
            CheckAndAddType(typeof(HebrewCalendar), types);
            CheckAndAddType(typeof(HijriCalendar), types);
            CheckAndAddType(typeof(JapaneseCalendar), types);
            CheckAndAddType(typeof(JapaneseLunisolarCalendar), types);
            CheckAndAddType(typeof(JulianCalendar), types);
            CheckAndAddType(typeof(KoreanCalendar), types);
            CheckAndAddType(typeof(KoreanLunisolarCalendar), types);            
            CheckAndAddType(typeof(PersianCalendar), types);
            CheckAndAddType(typeof(TaiwanCalendar), types);
            CheckAndAddType(typeof(TaiwanLunisolarCalendar), types);
            CheckAndAddType(typeof(ThaiBuddhistCalendar), types);
            CheckAndAddType(typeof(UmAlQuraCalendar), types);
        }

        private static void CheckAndAddObjectTypeToTypes(object obj, IList<Type> types) {
            // A null object leaves the list unchanged.
            Type type = obj == null ? null : obj.GetType();
            if(type == null) {
                return;
            }

            if(!types.Contains(type)) {
                types.Add(type);
            }
        }

        /// <summary>
        /// A duplicate type is ignored, so callers can add in any order.
        /// </summary>
        private static void CheckAndAddType(Type type, IList<Type> types) {
            if(!types.Contains(type)) {
                types.Add(type);
            }
        }
    }
}
