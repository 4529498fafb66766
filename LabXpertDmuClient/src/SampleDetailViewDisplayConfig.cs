/*
 * Holds four on/off switches for the sample detail view (patient info, note, expert hint and rule
 * record) and converts them to and from a flat ConfigStoreDictionary under the
 * "SampleDetailViewDisplayConfig" template name. ToStoreObject writes each flag as a string
 * through CfgConverter under its fieldsmap key, and ToConfigObject reads the same four keys back
 * into the properties. Clone and the copy constructor both duplicate the flags.
 */
using System;
using Quavito.Hematology.ConfigService;

namespace LabXpertDmuClient
{
    public class SampleDetailViewDisplayConfig : IConfigData, ICloneable
    {
        /// <summary>
        /// Both converters address these keys by index 0 to 3, so adding or reordering entries must
        /// keep the two converters in step.
        /// </summary>
        private readonly static string[] fieldsmap = new string[]
        {
            "DisplayPatientInfo",
            "DisplayNote",
            "DisplayExpertHint",
            "DisplayRuleRecord"
        };

        /// <summary>
        /// A new instance shows patient info and notes but not expert hints or rule records,
        /// because the last two start as false.
        /// </summary>
        private bool displayPatientInfo = true;
        private bool displayNote = true;
        private bool displayExpertHint;
        private bool displayRuleRecord;
        private readonly string templateName = "SampleDetailViewDisplayConfig";

        public SampleDetailViewDisplayConfig()
        {

        }

        /// <summary>
        /// Only the four flags are copied, since templateName is the same constant in every
        /// instance.
        /// </summary>
        public SampleDetailViewDisplayConfig(SampleDetailViewDisplayConfig src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            displayPatientInfo = src.displayPatientInfo;
            displayNote = src.displayNote;
            displayExpertHint = src.displayExpertHint;
            displayRuleRecord = src.displayRuleRecord;
        }

        /// <summary>
        /// 是否显示病人信息
        /// </summary>
        public bool DisplayPatientInfo
        {
            get
            {
                return displayPatientInfo;
            }
            set
            {
                displayPatientInfo = value;
            }
        }

        /// <summary>
        /// 是否显示医生备注
        /// </summary>
        public bool DisplayNote
        {
            get
            {
                return displayNote;
            }
            set
            {
                displayNote = value;
            }
        }

        /// <summary>
        /// 是否显示专家提示
        /// </summary>
        public bool DisplayExpertHint
        {
            get
            {
                return displayExpertHint;
            }
            set
            {
                displayExpertHint = value;
            }
        }

        /// <summary>
        /// 是否显示规则记录
        /// </summary>
        public bool DisplayRuleRecord
        {
            get
            {
                return displayRuleRecord;
            }
            set
            {
                displayRuleRecord = value;
            }
        }

        #region IConfigData 成员

        public string TemplateName
        {
            get
            {
                return templateName;
            }
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            // A fresh dictionary is built on each call, so Add never meets an existing key.
            ConfigStoreDictionary storeDictionary = new ConfigStoreDictionary();
            storeDictionary.Add(fieldsmap[0], new ConfigNode(CfgConverter.ToString(this.DisplayPatientInfo)));
            storeDictionary.Add(fieldsmap[1], new ConfigNode(CfgConverter.ToString(this.DisplayNote)));
            storeDictionary.Add(fieldsmap[2], new ConfigNode(CfgConverter.ToString(this.DisplayExpertHint)));
            storeDictionary.Add(fieldsmap[3], new ConfigNode(CfgConverter.ToString(this.DisplayRuleRecord)));
            return storeDictionary;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // Each flag is read with true as the second argument of CfgConverter.To, including the
            // two that start as false in a new instance. The method always returns true, and a
            // null store throws instead.
            this.DisplayPatientInfo = CfgConverter.To(storeObject[fieldsmap[0]].ValueNode,true);
            this.DisplayNote = CfgConverter.To(storeObject[fieldsmap[1]].ValueNode, true);
            this.DisplayExpertHint = CfgConverter.To(storeObject[fieldsmap[2]].ValueNode, true);
            this.DisplayRuleRecord = CfgConverter.To(storeObject[fieldsmap[3]].ValueNode, true);
            return true;
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // Clone goes through the copy constructor, and because the flags are value types the
            // clone shares no state with the source.
            return new SampleDetailViewDisplayConfig(this);
        }

        #endregion
    }
}
