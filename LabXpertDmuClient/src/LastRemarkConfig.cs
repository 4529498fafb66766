/*
 * Keeps up to ten of the most recent distinct remark strings and stores them through the config
 * service as an array node named "Remarks". Add appends new text and drops the oldest entries past
 * the cap. ToStoreObject and ToConfigObject convert the list to and from its stored form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public class LastRemarkConfig : BaseConfigData
    {
        private static string[] fieldsmap = new string[] { "Remarks" };
        private const int MaxCount = 10;

        private readonly List<string> remarks = new List<string>();

        public LastRemarkConfig() : base("LastRemarkConfig") { }

        public string[] Remarks 
        { 
            get
            {
                // Returns a copy, so callers cannot change the list through it.
                return remarks.ToArray();
            }
        }

        public void Add(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                TraceLogger.RecordInfo("LastRemarkConfig-Add: null");
                return;
            }

            // Uses ordinal string equality. A remark that is already stored keeps its place and is
            // not moved to the end.
            if (remarks.Any(remark => remark == str))
            {
                TraceLogger.RecordInfo("LastRemarkConfig-Add: {0} is in the array already.", str);
                return;
            }

            remarks.Add(str);

            if (remarks.Count > MaxCount)
            {
                // The oldest items sit at the front: with ten stored, adding an eleventh gives a
                // Count of 11 and removes index 0.
                remarks.RemoveRange(0, remarks.Count - MaxCount);
            }

            TraceLogger.RecordInfo("LastRemarkConfig-Add: {0} is add success.", str);
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldsmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            storeObject[fieldsmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (var remark in remarks)
            {
                storeObject[fieldsmap[0]].ArrayNode.Add(new ConfigNode(remark));
            }
            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Stored items replace the current list as they are, in stored order.
            remarks.Clear();
            foreach (var item in storeObject[fieldsmap[0]].ArrayNode)
            {
                remarks.Add(item.ValueNode);
            }

            return true;
        }
    }
}
