/*
 * Holds three boolean print settings that the base class ties to the "PrintConfig" name and the
 * "PrintConfig.xml" file. ToStoreObject writes each flag's ToString text under the key at the
 * matching index of fileds. ToConfigObject reads the same three keys back through CfgConverter.To,
 * passing false as its second argument.
 */
using System;
using Quavito.Hematology.ConfigService;

namespace LabXpertDmuClient
{
    public class PrintConfig : BaseConfigDataWithFile, IEquatable<PrintConfig>
    {
        public PrintConfig()
            :base("PrintConfig", "PrintConfig.xml")
        {
        }

        /// <summary>
        /// Index 0, 1 and 2 pair with IsAutoSampleArrived, IsAutoSampleAudited and
        /// IsAutoSampleWaitingMicro in both conversion methods. Renaming or reordering these keys
        /// changes which stored value lands in which property.
        /// </summary>
        private readonly string[] fileds = new string[] 
        { 
             "isAutoSampleArrived", 
             "isAutoSampleAudited", 
             "isAutoSampleWaitingMicro",
        };

        public bool IsAutoSampleArrived { get; set;}
        public bool IsAutoSampleAudited { get; set; }
        public bool IsAutoSampleWaitingMicro { get; set; }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
               

            // Every key is read by indexing storeObject, so the dictionary must hold all three
            // entries that ToStoreObject writes.
            this.IsAutoSampleArrived = CfgConverter.To(storeObject[this.fileds[0]].ValueNode, false);
            this.IsAutoSampleAudited = CfgConverter.To(storeObject[this.fileds[1]].ValueNode, false);
            this.IsAutoSampleWaitingMicro = CfgConverter.To(storeObject[this.fileds[2]].ValueNode, false);

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStoreDictionary = new ConfigStoreDictionary();

            configStoreDictionary.Add(this.fileds[0], new ConfigNode(this.IsAutoSampleArrived.ToString()));
            configStoreDictionary.Add(this.fileds[1], new ConfigNode(this.IsAutoSampleAudited.ToString()));
            configStoreDictionary.Add(this.fileds[2], new ConfigNode(this.IsAutoSampleWaitingMicro.ToString()));
            return configStoreDictionary;
        }

        public bool Equals(PrintConfig other)
        {
            if (other == null) return false;
            return this.IsAutoSampleArrived == other.IsAutoSampleArrived &&
                    this.IsAutoSampleAudited == other.IsAutoSampleAudited &&
                    this.IsAutoSampleWaitingMicro == other.IsAutoSampleWaitingMicro;
        }

        /// <summary>
        /// The hash uses only the first flag, which keeps it consistent with Equals, because equal
        /// objects share that flag.
        /// </summary>
        public override int GetHashCode()
        {
            return this.IsAutoSampleArrived.GetHashCode();
        }
    }
}
