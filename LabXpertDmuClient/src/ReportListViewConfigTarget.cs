/*
 * Holds a list of ReportType values as configuration data. ToStoreObject writes them as an
 * array-style node under "ReportTypes", storing each value's name. ToConfigObject clears the list
 * and parses each stored name back with Enum.Parse. Equality goes through
 * CollectionAdditory.UniqueCollectionEqualsIncludingNull, and the == and != operators route
 * through ObjectHelper.Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ReportListViewConfigTarget : IConfigData, IEquatable<ReportListViewConfigTarget>, ICloneable
    {
        private readonly string templateName = "ReportListViewConfigTarget";
        private List<ReportType> reportTypes = new List<ReportType>();

        public ReportListViewConfigTarget()
        {
        
        }

        /// <summary>
        /// Keeps the caller's list reference rather than copying it. Changes the caller makes, and
        /// the clearing in ToConfigObject, affect both sides.
        /// </summary>
        public ReportListViewConfigTarget(List<ReportType> reportTypes)
        {
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            this.reportTypes = reportTypes;
        }

        public ReportListViewConfigTarget(ReportListViewConfigTarget src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Copies into a new list so the clone and the source can change independently.
            // ReportType is an enum, so the elements are values.
            this.reportTypes = new List<ReportType>(src.reportTypes);
        }
        
        public string TemplateName
        {
            get { return templateName; }
        }

        public List<ReportType> ReportTypes
        {
            get { return reportTypes; }
            set { reportTypes = value; }
        }

        public object Clone()
        {
            return new ReportListViewConfigTarget(this);
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();
            store.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (ReportType reportType in reportTypes)
            {
                store[fieldmap[0]].ArrayNode.Add(new ConfigNode(reportType.ToString()));
            }

            return store;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Clearing first makes loading replace the current values instead of appending to
            // them. It empties the very list object handed in through the constructor or the
            // setter.
            this.reportTypes.Clear();

            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                // Enum.Parse throws ArgumentException for text that names no ReportType member,
                // and the match is case-sensitive.
                this.reportTypes.Add((ReportType)Enum.Parse(typeof(ReportType), node.ValueNode));
            }

            return true;
        }

        public bool Equals(ReportListViewConfigTarget other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.UniqueCollectionEqualsIncludingNull(reportTypes, other.reportTypes);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportListViewConfigTarget);
        }

        public static bool operator ==(ReportListViewConfigTarget obj1, ReportListViewConfigTarget obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ReportListViewConfigTarget obj1, ReportListViewConfigTarget obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Uses the smallest enum value, so list order does not affect the hash. A null or empty
        /// list hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (reportTypes == null || reportTypes.Count <= 0)
            {
                return 0;
            }

            return reportTypes.Min().GetHashCode();
        }

        /// <summary>
        /// The single key under which the array of report types is stored and read.
        /// </summary>
        static string[] fieldmap = new string[] { "ReportTypes" };
    }
}
