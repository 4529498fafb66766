/*
 * Marks an analyze-mode constant with the metadata that the mode tables read from it by
 * reflection: its group, a resource id for its display text, the modes it covers, an equivalence
 * class and a custom-sample-tab flag. Only the group and the resource id come through the
 * constructor. The other values are optional named properties that default to empty or false.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 分析模式的Attribute，组和等效模式的Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class AnalyzeModeAttribute : Attribute
    {
        private AnalyzeModeGroup group;
        private bool concernCustomSampleTab;
        private string ids = String.Empty;
        /// <summary>
        /// Stays an empty array when unset, so SubModes.Contains checks on modes without a list
        /// simply give false.
        /// </summary>
        private string[] subModes = new string[0];
        private string equivalentModeClass = String.Empty;
      
        /// <summary>
        /// Rejects a null resource id so that Ids never returns null; the group is not checked.
        /// </summary>
        public AnalyzeModeAttribute(AnalyzeModeGroup srcGroup, string srcIds)
        {
            if (srcIds == null)
            {
                throw new ArgumentNullException("srcIds");
            }
            this.group = srcGroup;
            this.ids = srcIds;
        }

        public AnalyzeModeGroup Group
        {
            get
            {
                return group;
            }
        }

        public string Ids
        {
            get
            {
                return ids;
            }
        }

        public string[] SubModes
        {
            get
            {
                return subModes;
            }
            set
            {
                subModes = value;
            }
        }

        public string EquivalentModeClass
        {
            get
            {
                return equivalentModeClass;
            }
            set
            {
                equivalentModeClass = value;
            }
        }

        public bool ConcernCustomSampleTab
        {
            get
            {
                return concernCustomSampleTab;
            }
            set
            {
                concernCustomSampleTab = value;
            }
        }
    }
}
