/*
 * Holds a search type and a list of report types. The search type is persisted as an enum string,
 * and the report types as an array node of enum strings. Loading reads the search type with the
 * enum's default as fallback and appends each array entry that Enum.TryParse accepts, skipping the
 * rest. Equality compares the search type and compares the report lists through
 * CollectionAdditory.UniqueCollectionEquals, while the hash uses only the search type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class UserSampleSearchConfig : BaseConfigData, IEquatable<UserSampleSearchConfig>
    {
        private const string ConfigTemplateName = "UserSampleSearchConfig";

        public UserSampleSearchConfig() : base(ConfigTemplateName)
        {
        }

        private static readonly string[] fieldmap =
            {
                "UserSampleSearchType", "ReportTypes"
            };

        private UserSearchSetType searchType;

        private List<ReportType> reportTypes = new List<ReportType>();

        /// <summary>
        /// 用户查找历史样本类型
        /// </summary>
        public UserSearchSetType UserSampleSearchType { get { return searchType; } set { searchType = value; } }

        /// <summary>
        /// 历史样本的类型
        /// </summary>
        public List<ReportType> ReportTypes
        {
            // The getter returns the live list, so a caller that adds to it changes this config
            // directly.
            get { return reportTypes; }
            set { reportTypes = value; }
        }

        public static bool operator ==(UserSampleSearchConfig obj1, UserSampleSearchConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(UserSampleSearchConfig obj1, UserSampleSearchConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // default(UserSearchSetType) is the enum's zero value and serves as the fallback.
            searchType = CfgConverter.ToEnum(storeObject[fieldmap[0]].ValueNode, default(UserSearchSetType));

            foreach (var element in storeObject[fieldmap[1]].ArrayNode)
            {
                ReportType rType;
                // Enum.TryParse also accepts numeric text, so a number is added even if it matches
                // no named ReportType; unparsable entries are dropped.
                if (Enum.TryParse(element.ValueNode, out rType))
                {
                    reportTypes.Add(rType);
                }
            }

            return true;
        }

        #region IConfigObjectConverter<ConfigStoreDictionary> 成员

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStoreDictionary = new ConfigStoreDictionary();

            // Enum ToString writes the member name, or the number for a value that has no name.
            configStoreDictionary.Add(fieldmap[0], new ConfigNode(searchType.ToString()));

            configStoreDictionary.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            configStoreDictionary[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (ReportType rt in reportTypes)
            {
                configStoreDictionary[fieldmap[1]].ArrayNode.Add(new ConfigNode(rt.ToString()));
            }

            return configStoreDictionary;
        }

        #endregion

        #region IEquatable<UserSampleSearchConfig> 成员

        public bool Equals(UserSampleSearchConfig other)
        {
            if (object.ReferenceEquals(other, null))
                return false;

            return ((searchType == other.searchType) &&
                    (CollectionAdditory.UniqueCollectionEquals(reportTypes, other.reportTypes)));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UserSampleSearchConfig);
        }

        public override int GetHashCode()
        {
            // Hashing only searchType is consistent with Equals, since equal configs must share
            // it.
            return searchType.GetHashCode();
        }
        #endregion
    }
}
