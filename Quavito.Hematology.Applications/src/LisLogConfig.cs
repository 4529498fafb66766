/*
 * Holds one setting, ExpireTime, which is read from and written to a ConfigStoreDictionary under
 * the key "ExpireTime". The base class is bound to the template name and to the file
 * LisConfig.xml. Callers can only read the value, and it changes only through ToConfigObject.
 * Equality and hashing both use that single number.
 */
using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class LisLogConfig : BaseConfigDataWithFile, IEquatable<LisLogConfig>
    {
        public const string ConfigTemplateName = "LisLogConfig";
        private static string[] fieldmap = { "ExpireTime" };
        /// <summary>
        /// This value is used until ToConfigObject runs.
        /// </summary>
        private int expireTime = 10;

        public LisLogConfig()
            : base("LisLogConfig", "LisConfig.xml")
        {
        }

        public int ExpireTime
        {
            get { return this.expireTime; }
        }

        public static bool operator ==(LisLogConfig obj1, LisLogConfig obj2)
        {
            return ObjectHelper.Equals<LisLogConfig>(obj1, obj2);
        }

        public static bool operator !=(LisLogConfig obj1, LisLogConfig obj2)
        {
            return !ObjectHelper.Equals<LisLogConfig>(obj1, obj2);
        }

        #region IConfigData 成员

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // expireTime is passed as an out argument, so TryTo must assign it even when it
            // returns false. The default of 10 is therefore not guaranteed to survive a failed
            // parse.
            if (!CfgConverter.TryTo(storeObject[fieldmap[(int)ConstDefine.LisLogConfig.ExpireTime]].ValueNode, out expireTime))
            {
                return false;
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary rist = new ConfigStoreDictionary();
            // Written through CfgConverter.ToString, the counterpart of the TryTo read in
            // ToConfigObject.
            rist.Add(fieldmap[(int)ConstDefine.LisLogConfig.ExpireTime], new ConfigNode(CfgConverter.ToString(expireTime)));
            return rist;
        }

        #endregion

        public bool Equals(LisLogConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.expireTime == other.expireTime;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LisLogConfig);
        }

        public override int GetHashCode()
        {
            return this.expireTime.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "LisLogConfig({0})", this.expireTime);
        }
    }
}
