using System;
using System.Linq;
using Quavito.Hematology.ConfigService;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Remembers which child view of the history trend panel was last selected.
    /// </summary>
    public class HistoryTrendConfig : BaseConfigData
    {
        private const string ConfigTemplateName = "HistoryTrendConfig";

        private static string[] fieldmap = { "CurSelectedHistoryTrendOption" };

        private HistoryTrendChildMenuOption curSelectedHistoryTrendOption = HistoryTrendChildMenuOption.AllInfo;

        public HistoryTrendConfig()
            : base(ConfigTemplateName)
        {
        }

        public HistoryTrendChildMenuOption CurSelectedHistoryTrendOption
        {
            get { return this.curSelectedHistoryTrendOption; }
            set { this.curSelectedHistoryTrendOption = value; }
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(curSelectedHistoryTrendOption.ToString()));
            return storeObject;
        }

        /// <summary>
        /// A missing or unknown stored value leaves AllInfo.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            curSelectedHistoryTrendOption = HistoryTrendChildMenuOption.AllInfo;
            if (storeObject.Keys.Contains(fieldmap[0]))
            {
                TryEnumParse(storeObject[fieldmap[0]].ValueNode, ref curSelectedHistoryTrendOption);
            }
            return true;
        }
    }
}
