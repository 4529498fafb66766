/*
 * Holds the single reporting option, whether to report the latest result, and converts it to and
 * from a ConfigStoreDictionary for the config service. ToStoreObject writes the flag under the key
 * held in fieldmap, and ToConfigObject reads it back under the same key, so both must stay in step
 * with fieldmap. Cloning goes through the copy constructor. Equality, hashing and text all rest on
 * that one flag.
 */
using System;
using System.Globalization;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://lab.example/")]
    public class ReportSpecification :
        IConfigData,
        ICloneable,
        IEquatable<ReportSpecification>
    {      
        private bool isReportLatestResult;   
        private const string templateName = "ReportSpecification";

        public ReportSpecification()
        {
        }       
 
        public ReportSpecification(bool isReportLatestResult)
        {
            this.isReportLatestResult = isReportLatestResult;
        }

        public ReportSpecification(ReportSpecification src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
           
            this.isReportLatestResult = src.isReportLatestResult;
        }

        /// <summary>
        /// Returns the same constant for every instance.
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        [System.Runtime.Serialization.DataMember]
        public bool IsReportLatestResult
        {
            get { return isReportLatestResult; }
            set { isReportLatestResult = value; }
        }        

        public static bool operator ==(ReportSpecification obj1, ReportSpecification obj2)
        {
            return ObjectHelper.Equals<ReportSpecification>(obj1, obj2);
        }

        public static bool operator !=(ReportSpecification obj1, ReportSpecification obj2)
        {
            return !ObjectHelper.Equals<ReportSpecification>(obj1, obj2);
        }
        
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStore = new ConfigStoreDictionary();
            // CfgConverter turns the flag into text before it is wrapped in a ConfigNode.
            configStore.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(this.isReportLatestResult)));          
            return configStore;
        }

        /// <summary>
        /// Index 0 is the store key for IsReportLatestResult; ToStoreObject and ToConfigObject both
        /// look it up here.
        /// </summary>
        private static string[]
            fieldmap = new string[]
            {
                "IsReportLatestResult",                
            };

        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }
           
            // The out argument writes straight into the field, so whatever TryTo assigns lands
            // there even when it returns false.
            if (!CfgConverter.TryTo(storeObj[fieldmap[0]].ValueNode, out this.isReportLatestResult))
            {
                return false;
            }             
            return true;
        }        
        
        #region ICloneable成员

        public object Clone()
        {
            // Copies the flag through the copy constructor, giving a separate instance.
            return new ReportSpecification(this);
        }

        #endregion

        #region IEquatable<ReportSpecification>成员

        /// <summary>
        /// A null other gives false; otherwise two instances are equal exactly when their flags
        /// match, which keeps GetHashCode consistent.
        /// </summary>
        public bool Equals(ReportSpecification other)
        {
            return !object.ReferenceEquals(other, null) &&             
                this.isReportLatestResult == other.isReportLatestResult;
        }

        #endregion

        #region override methods
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportSpecification);
        }

        public override int GetHashCode()
        {
            return this.isReportLatestResult.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
                "ReportSpecification(isReportLatestResult={0})",
                 this.isReportLatestResult);
        }

        #endregion
    }
}
