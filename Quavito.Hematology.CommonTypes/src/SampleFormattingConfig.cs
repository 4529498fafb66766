/*
 * Holds the texts used to flag a parameter result as high or low, and converts them to and from
 * the stored config form. SampleFormattingConfig is persisted through BaseConfigDataWithFile under
 * its template name in "ReportConfig.xml". ToStoreObject writes each flag as a resource id when
 * the text matches one of the predefined flags, and as raw text otherwise. ToConfigObject reverses
 * this and resolves ids through ResManager.GetStrOrId. SampleFormattingSpecification carries the
 * two texts and derives single-character flags from them, falling back to resource defaults.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    public class SampleFormattingConfig : BaseConfigDataWithFile, IEquatable<SampleFormattingConfig>
    {
        private const string TemplateName = "SampleFormattingConfig";

        /// <summary>
        /// Starts from the first predefined high and low flags, so a new config is never without
        /// details.
        /// </summary>
        private SampleFormattingSpecification details = SampleFormattingSpecification.CreateDefault();

        public SampleFormattingConfig()
            : base(TemplateName, "ReportConfig.xml")
        {
        }

        public SampleFormattingSpecification Details
        {
            get { return this.details; }
            set { this.details = value; }
        }

        public static bool operator ==(SampleFormattingConfig obj1, SampleFormattingConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleFormattingConfig obj1, SampleFormattingConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleFormattingConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares details with the specification's == operator, so two configs with equal
            // flag texts are equal.
            if (this.details == other.details)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleFormattingConfig);
        }

        /// <summary>
        /// Depends only on details, whose hash in turn uses only the high flag text.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.details != null)
            {
                return this.details.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            return string.Format("{0}", this.details);
        }

        /// <summary>
        /// Returns false only for a null store; a null details is replaced with the default first.
        /// Each stored value is looked up among the predefined literal values, e.g. a stored "h"
        /// maps to key "IDS_H_FLAG_2". That key is then resolved with GetStrOrId. With no match,
        /// FirstOrDefault yields a default pair whose Key is null, so the stored value itself is
        /// passed to GetStrOrId.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                return false;
            }

            this.details = this.details == null ? SampleFormattingSpecification.CreateDefault() : this.details;
            var hfmt = defaultHighFormatIds.FirstOrDefault(t => t.Value == storeObject[fieldsmap[0]].ValueNode);
            var lfmt = defaultLowFormatIds.FirstOrDefault(t => t.Value == storeObject[fieldsmap[1]].ValueNode);
            string highFormatId = hfmt.Key == null ? storeObject[fieldsmap[0]].ValueNode : hfmt.Key;
            string lowFormatId = lfmt.Key == null ? storeObject[fieldsmap[1]].ValueNode : lfmt.Key;
            this.details.ParamHighFlagText = ResManager.GetStrOrId(highFormatId);
            this.details.ParamLowFlagText = ResManager.GetStrOrId(lowFormatId);
            return true;
        }

        /// <summary>
        /// Works in reverse: each flag text is matched against the resolved text of every
        /// predefined id. A match stores that id; a custom text is stored as is. A null details is
        /// replaced by a local default only, so this.details is left unchanged.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            var fields = new ConfigStoreDictionary();
            var currentDetails = this.details;
            currentDetails = currentDetails == null ? SampleFormattingSpecification.CreateDefault() : currentDetails;
            var hfmt = defaultHighFormatIds.FirstOrDefault(t => ResManager.GetStrOrId(t.Key) == currentDetails.ParamHighFlagText);
            var lfmt = defaultLowFormatIds.FirstOrDefault(t => ResManager.GetStrOrId(t.Key) == currentDetails.ParamLowFlagText);
            string highFormatId = hfmt.Key == null ? currentDetails.ParamHighFlagText : hfmt.Key;
            string lowFormatId = lfmt.Key == null ? currentDetails.ParamLowFlagText : lfmt.Key;
            fields.Add(fieldsmap[0], new ConfigNode(highFormatId));
            fields.Add(fieldsmap[1], new ConfigNode(lowFormatId));
            return fields;
        }
        /// <summary>
        /// Index 0 is the high flag field and index 1 the low flag field; both conversion methods
        /// rely on this order.
        /// </summary>
        static string[] fieldsmap=new string[]{ "ParamHighFlagText", "ParamLowFlagText"};
        /// <summary>
        /// Keys are resource ids and values are literal stored forms; the load path matches on the
        /// values and the save path on the resolved keys.
        /// </summary>
        static Dictionary<string, string> defaultHighFormatIds = new Dictionary<string, string> { { "IDS_H_FLAG_1", "H" }, { "IDS_H_FLAG_2", "h" }, { "IDS_H_FLAG_3", "↑" } };
        static Dictionary<string, string> defaultLowFormatIds = new Dictionary<string, string> { { "IDS_L_FLAG_1", "L" }, { "IDS_L_FLAG_2", "l" }, { "IDS_L_FLAG_3", "↓" } };
    }

    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class SampleFormattingSpecification : IEquatable<SampleFormattingSpecification>
    {
        private string paramHighFlagText = string.Empty;
        private string paramLowFlagText = string.Empty;

        #region PUBLIC FUNCTION

        /// <summary>
        /// Default value for creating SampleFormattingSpecification.
        /// </summary>
        /// <returns>return SampleFormattingSpecification as default value.</returns>
        public static SampleFormattingSpecification CreateDefault()
        {
            // Resolves the first high and low flag ids through ResManager, the same ids the static
            // default characters read.
            var specification = new SampleFormattingSpecification();
            specification.paramHighFlagText = ResManager.GetStrOrId("IDS_H_FLAG_1");
            specification.paramLowFlagText = ResManager.GetStrOrId("IDS_L_FLAG_1");
            return specification;
        }

        #endregion

        #region PRIVATE METHOD

        /// <summary>
        /// Within this class it is used only by CreateDefault, which then fills both texts.
        /// </summary>
        private SampleFormattingSpecification()
        {
        }

        /// <summary>
        /// Neither text should be null, because ParamHighChar and ParamLowChar read their Length.
        /// </summary>
        public SampleFormattingSpecification(string srcParamHighFlagText, string srcParamLowFlagText)
        {
            this.paramHighFlagText = srcParamHighFlagText;
            this.paramLowFlagText = srcParamLowFlagText;
        }
       #endregion


        public static char DefaultParamHighChar // Default Parameter High Flag
        {
            get
            {
                string highFlag = ResManager.GetString("IDS_H_FLAG_1");
                // Uses the first character of the resource string, or 'H' when that string is
                // empty.
                return highFlag.Length > 0 ? highFlag[0] : 'H';
            }
        }

        public static char DefaultParamLowChar // Default Parameter Low Flag
        {
            get
            {
                string lowFlag = ResManager.GetString("IDS_L_FLAG_1");
                // Uses the first character of the resource string, or 'L' when that string is
                // empty.
                return lowFlag.Length > 0 ? lowFlag[0] : 'L';
            }
        }

        public char ParamHighChar // Parameter High Flag
        {
            // Only the first character is used, e.g. "HH" gives 'H'. An empty text falls back to
            // DefaultParamHighChar.
            get { return this.paramHighFlagText.Length > 0 ? this.paramHighFlagText[0] : SampleFormattingSpecification.DefaultParamHighChar; }
        }

        public char ParamLowChar // Parameter Low Flag
        {
            // Only the first character is used. An empty text falls back to DefaultParamLowChar.
            get { return this.paramLowFlagText.Length > 0 ? this.paramLowFlagText[0] : SampleFormattingSpecification.DefaultParamLowChar; }
        }

        [DataMember]
        public string ParamHighFlagText
        {
            get { return this.paramHighFlagText; }
            set { this.paramHighFlagText = value; }
        }

        [DataMember]
        public string ParamLowFlagText
        {
            get { return this.paramLowFlagText; }
            set { this.paramLowFlagText = value; }
        }

        public static bool operator ==(SampleFormattingSpecification obj1, SampleFormattingSpecification obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleFormattingSpecification obj1, SampleFormattingSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleFormattingSpecification other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equal only when both texts match under ordinal comparison.
            if ((this.paramHighFlagText == other.paramHighFlagText) &&
                (this.paramLowFlagText == other.paramLowFlagText))
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleFormattingSpecification);
        }

        /// <summary>
        /// Uses only the high flag text; this stays consistent with Equals, since equal objects
        /// share that text.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.paramHighFlagText != null)
            {
                return this.paramHighFlagText.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            // Gives e.g. "(H, L)".
            return string.Format("({0}, {1})", this.paramHighFlagText, this.paramLowFlagText);
        }
    }
}
