/*
 * Holds one boolean flag and converts it to and from the key/value store form used by the config
 * service base class. ToStoreObject writes the flag as a string under the single key in fieldmap.
 * ToConfigObject reads that key back, parses it, and changes the field only when parsing succeeds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Quavito.Hematology.ConfigService;
namespace Quavito.Hematology.HostClient {
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "BaseConfigDataWithFile is not a collection")]
    public class AbnormalShutDownCfg : BaseConfigDataWithFile {
        /// <summary>
        /// Both ToStoreObject and ToConfigObject look up index 0, so the key they write and read
        /// stays the same only while they share this array.
        /// </summary>
        private static string[] fieldmap = new string[] { "AbnormalShutDown" };

        private bool abnormalShutDown;

        public AbnormalShutDownCfg() : base("HostClientAbnormalShutDownCfg", "HostClientAbnormalShutDownCfg") {
        }

        public bool AbnormalShutDown { //是否异常退出系统
            get { return abnormalShutDown; }
            set { abnormalShutDown = value; }
        }

        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "AbnormalShutDownCfg(abnormalShutDown={0})", this.abnormalShutDown);
        }

        //序列化到关系表
        public override ConfigStoreDictionary ToStoreObject() {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(AbnormalShutDownCfg.fieldmap[0], new ConfigNode(CfgConverter.ToString(this.abnormalShutDown)));

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject) {
            if (storeObject == null) {
                throw new ArgumentNullException("storeObject");
            }

            // Parsing goes into a local so that on failure the method returns false and the
            // previously held value is left unchanged.
            bool abnormalShutDown = default(bool);
            if (!CfgConverter.TryTo(storeObject[AbnormalShutDownCfg.fieldmap[0]].ValueNode, out abnormalShutDown)) {//AbnormalShutDown
                return false;
            }

            this.abnormalShutDown = abnormalShutDown;

            return true;
        }
    }
}
