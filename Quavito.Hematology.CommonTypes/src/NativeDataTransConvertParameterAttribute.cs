/*
 * Marks a field with a NativeDataTransConvertParameterGroup and up to four native field names, one
 * per report group. The constructor sets only the group, and the names arrive through the four
 * settable properties, each of which reads and writes one key of a shared dictionary.
 * GetsNativeFieldName is the common lookup behind the getters and returns string.Empty for any
 * group whose name was never set. ToString prints the group and all four names.
 */
using System.Collections.Generic;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// å²éTransãClinicalã¡THTéDAT¥Parameterè½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertParameterAttribute : System.Attribute
    {
        /// <summary>
        /// ç»ç
        /// </summary>
        private NativeDataTransConvertParameterGroup group;

        /// <summary>
        /// ä¸åç»ç»ç  <see cref="NativeDataTransConvertParameterGroup"/> å¯¹åºçåè¡¨åå­å­å¸
        /// </summary>
        private Dictionary <NativeDataTransConvertParameterGroup, string> nativeFieldNames = new System.Collections.Generic.Dictionary<NativeDataTransConvertParameterGroup, string>();

        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        /// <param name="srcGroup">ç»ç</param>
        public NativeDataTransConvertParameterAttribute(NativeDataTransConvertParameterGroup srcGroup)
        {
            // Only the group is set here; nativeFieldNames stays empty until a name property is
            // assigned, and Group does not decide which names the getters return.
            this.group = srcGroup;
        }

        /// <summary>
        /// è·åç»ç
        /// </summary>
        public NativeDataTransConvertParameterGroup Group
        {
            get { return group; }
        }

        /// <summary>
        /// è·åæä¸åè¡¨å¯¹åºçæ°æ®åè¡¨åå­
        /// </summary>
        public string NativeReportFieldName
        {
            get
            {
                // Reads the CtrReport entry; e.g. with only NativeReportFieldName = "A" assigned,
                // this returns "A" while NativeResearchFieldName returns string.Empty.
                return this.GetsNativeFieldName(NativeDataTransConvertParameterGroup.CtrReport);
            }
            set
            {
                // The indexer adds or overwrites the CtrReport key, so a second assignment
                // replaces the first; a null value is stored and then returned as null rather than
                // string.Empty.
                this.nativeFieldNames[NativeDataTransConvertParameterGroup.CtrReport] = value;
            }
        }

        /// <summary>
        /// è·åäºç©¶åè¡¨å¯¹åºçæ°æ®åè¡¨åå­
        /// </summary>
        public string NativeResearchFieldName
        {
            get
            {
                // Each name property owns a distinct key, so setting the research name leaves the
                // report name untouched.
                return this.GetsNativeFieldName(NativeDataTransConvertParameterGroup.CtrResearch);
            }
            set
            {
                this.nativeFieldNames[NativeDataTransConvertParameterGroup.CtrResearch] = value;
            }
        }

        /// <summary>
        /// è·åè¡é¿çåè¡¨å¯¹åºçæ°æ®åè¡¨åå­
        /// </summary>
        public string NativeBfReportFieldName
        {
            get
            {
                return this.GetsNativeFieldName(NativeDataTransConvertParameterGroup.CtrBfReport);
            }
            set
            {
                this.nativeFieldNames[NativeDataTransConvertParameterGroup.CtrBfReport] = value;
            }
        }

        /// <summary>
        /// è·åè¡é¿çäºç©¶åè¡¨å¯¹åºçæ°æ®åè¡¨åå­
        /// </summary>
        public string NativeBfResearchFieldName
        {
            get
            {
                return this.GetsNativeFieldName(NativeDataTransConvertParameterGroup.CtrBfResearch);
            }
            set
            {
                this.nativeFieldNames[NativeDataTransConvertParameterGroup.CtrBfResearch] = value;
            }
        }

        /// <summary>
        /// è·åæä¸åç»ç»ç  <see cref="NativeDataTransConvertParameterGroup"/> å¯¹åºçåè¡¨åå­
        /// </summary>
        /// <param name="group">
        /// åç»ç»ç  <see cref="NativeDataTransConvertParameterGroup"/> 
        /// </param>
        /// <returns>
        /// æä¸åç»ç»ç  <see cref="NativeDataTransConvertParameterGroup"/> å¯¹åºçåè¡¨åå­
        /// </returns>
        public string GetsNativeFieldName(NativeDataTransConvertParameterGroup group)
        {
            // A missing key maps to string.Empty instead of the KeyNotFoundException the indexer
            // would throw.
            if (!this.nativeFieldNames.ContainsKey(group))
            {
                return string.Empty;
            }
            else
            {
                return this.nativeFieldNames[group];
            }
        }

        /// <summary>
        /// è¿åå½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </summary>
        /// <returns>
        /// å½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </returns>
        public override string ToString()
        {
            // Reads names through the property getters, so unset ones print empty, e.g.
            // NativeReportFieldName=A, NativeResearchFieldName=, and so on.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "NativeDataTransConvertParameterAttribute(group={0}, NativeReportFieldName={1}, NativeResearchFieldName={2}, NativeBfReportFieldName={3}, NativeBfResearchFieldName={4})",
                this.group, this.NativeReportFieldName, this.NativeResearchFieldName, this.NativeBfReportFieldName, this.NativeBfResearchFieldName);
        }
    }
}
