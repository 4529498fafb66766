/*
 * Converts a list of frame ids to and from a JSON object that holds a version field and a frame id
 * array, using JavaScriptSerializer. A single shared instance exposes Serialze and Deserialize,
 * and each currently routes to its version 1 method. Non-critical exceptions are logged and
 * replaced with an empty string or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    class ThirdPartyScanningFrameIdsSerializer
    {
        const string FieldVersion = "Version";
        const string FieldFrameIds = "FrameIds";
        const string VersionV1 = "1";

        private ThirdPartyScanningFrameIdsSerializer()
        { }

        /// <summary>
        /// Created when the type is initialized; the private constructor keeps this the only
        /// instance.
        /// </summary>
        static ThirdPartyScanningFrameIdsSerializer instance = new ThirdPartyScanningFrameIdsSerializer();
        public static ThirdPartyScanningFrameIdsSerializer Instance
        {
            get { return instance; }
        }

        internal string Serialze(IList<string> frameIds)
        {
            return SerializeV1(frameIds);
        }

        internal List<string> Deserialize(string text)
        {
            return DeserializeV1(text);
        }

        private string SerializeV1(IList<string> frameIds)
        {
            try
            {
                var dic = new Dictionary<string, object>();
                // Produces text such as {"Version":"1","FrameIds":["a","b"]}; frameIds must not be
                // null, because ToArray would throw.
                dic.Add(FieldVersion, VersionV1);
                dic.Add(FieldFrameIds, frameIds.ToArray());

                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                return serializer.Serialize(dic);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // Exceptions that ExceptionHelper does not judge critical end here, so callers get
                // an empty string instead of an exception.
                return string.Empty;
            }
        }

        private List<string> DeserializeV1(string text)
        {
            object dic = null;

            try
            {
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                dic = serializer.DeserializeObject(text);
                var objDic = dic as IDictionary<string, object>;
                if (objDic == null)
                {
                    return new List<string>();
                }

                // DeserializeObject yields object[] for JSON arrays. A missing or non-array
                // FrameIds gives an empty list, and non-string entries are dropped, so ["a",5,"b"]
                // becomes ["a","b"]. The Version field is not read.
                var frameIds = objDic.ContainsKey(FieldFrameIds) ? objDic[FieldFrameIds] as object[] : null;
                return frameIds == null
                    ? new List<string>()
                    : frameIds.Select(i => i as string).Where(i => !object.ReferenceEquals(i, null)).ToList();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return new List<string>();
            }
        }
    }
}
