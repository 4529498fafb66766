/*
 * Holds the blood-smear order settings (on/off switches for the WBC, RBC and PLT modes plus a WBC
 * count) and moves them between three forms: the key/value store the configuration base class
 * persists, a serializable DTO, and value comparison. ToStoreObject and ToConfigObject write and
 * read the same four keys from fieldmaps by index, so the stored form round-trips only while both
 * sides keep that order. ToDto and FromDto copy the four properties one to one and turn null into
 * null.
 */
using System;
using Quavito.Hematology.ConfigService;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class CellaVisionOrderSetupConfig : BaseConfigDataWithFile, IEquatable<CellaVisionOrderSetupConfig>
    {
        /// <summary>
        /// Hands the base class this template name and the file name
        /// "CellaVisionOrderSetupConfig.xml"; FromDto builds through this constructor too, so every
        /// instance it returns carries them.
        /// </summary>
        public CellaVisionOrderSetupConfig() : base(ConfigTemplateName, ConfigKeepFileWords.CellaVisionOrderSetupConfigFileName) { }
        public const string ConfigTemplateName = "CellaVisionOrderSetupConfig";

        /// <summary>
        /// Persisted key names, indexed 0 to 3 by ToStoreObject and ToConfigObject; renaming or
        /// reordering an entry changes the key each value is written under and read from, so values
        /// saved under the old keys are no longer read into the same fields.
        /// </summary>
        private static string[] fieldmaps = new string[]{
            "IsWBCModeUse", 
            "IsRBCModeUse", 
            "IsPLTModeUse", 
            "CellaVisionWBCCount"
        };

        private bool isWbcModeUse = true;
        private bool isRbcModeUse = true;
        private bool isPltModeUse = true;
        private int cellaVisionWbcCount=CellaVisionDefaultWbcCount;


        public bool IsWBCModeUse
        {
            get { return isWbcModeUse;}
            set { isWbcModeUse = value;}
        }
        public bool IsRBCModeUse
        {
            get { return isRbcModeUse; }
            set { isRbcModeUse = value; }
        }
        public bool IsPLTModeUse
        {
            get { return isPltModeUse; }
            set { isPltModeUse = value; }
        }
        public int CellaVisionWBCCount
        {
            get { return cellaVisionWbcCount; }
            set { cellaVisionWbcCount = value; }
        }

        public const int CellaVisionDefaultWbcCount = 100;
        #region Operator
        public static bool operator ==(CellaVisionOrderSetupConfig obj1, CellaVisionOrderSetupConfig obj2)
        {
            return ObjectHelper.Equals<CellaVisionOrderSetupConfig>(obj1, obj2);
        }

        public static bool operator !=(CellaVisionOrderSetupConfig obj1, CellaVisionOrderSetupConfig obj2)
        {
            return !ObjectHelper.Equals<CellaVisionOrderSetupConfig>(obj1, obj2);
        }
        #endregion

        public static CellaVisionOrderSetupConfigDto ToDto(CellaVisionOrderSetupConfig config)
        {
            if (null == config)
            {
                return null;
            }

            var dto = new CellaVisionOrderSetupConfigDto()
            {
                IsWBCModeUse = config.IsWBCModeUse,
                IsRBCModeUse = config.IsRBCModeUse,
                IsPLTModeUse=config.IsPLTModeUse,
                CellaVisionWBCCount=config.CellaVisionWBCCount
            };
            return dto;
        }

        public static CellaVisionOrderSetupConfig FromDto(CellaVisionOrderSetupConfigDto configDto)
        {
            if (configDto == null)
            {
                return null;
            }

            var config = new CellaVisionOrderSetupConfig()
            {
                IsWBCModeUse = configDto.IsWBCModeUse,
                IsRBCModeUse = configDto.IsRBCModeUse,
                IsPLTModeUse = configDto.IsPLTModeUse,
                CellaVisionWBCCount = configDto.CellaVisionWBCCount
            };

            return config;
        }


        /// <summary>
        /// A fresh dictionary is built on every call, each value turned to text by
        /// CfgConverter.ToString and wrapped in a ConfigNode under its fieldmaps key.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary cnd = new ConfigStoreDictionary();
            cnd.Add(fieldmaps[0], new ConfigNode(CfgConverter.ToString(isWbcModeUse)));
            cnd.Add(fieldmaps[1], new ConfigNode(CfgConverter.ToString(isRbcModeUse)));
            cnd.Add(fieldmaps[2], new ConfigNode(CfgConverter.ToString(isPltModeUse)));
            cnd.Add(fieldmaps[3], new ConfigNode(CfgConverter.ToString(cellaVisionWbcCount)));
            return cnd;
        }

        /// <summary>
        /// A null store throws ArgumentNullException before any field changes; otherwise all four
        /// fields are overwritten and the method returns true. The second argument to
        /// CfgConverter.To is true for each switch and CellaVisionDefaultWbcCount (100) for the
        /// count, matching the field initializers.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
                throw new ArgumentNullException("storeObject");

            this.isWbcModeUse = CfgConverter.To(storeObject[fieldmaps[0]].ValueNode, true);
            this.isRbcModeUse = CfgConverter.To(storeObject[fieldmaps[1]].ValueNode, true);
            this.isPltModeUse = CfgConverter.To( storeObject[fieldmaps[2]].ValueNode, true);
            this.cellaVisionWbcCount = CfgConverter.To(storeObject[fieldmaps[3]].ValueNode, CellaVisionDefaultWbcCount);
            return true;
        }

        #region IEquatable<CellaVisionOrderSetupConfig> Member

        /// <summary>
        /// A null argument gives false; otherwise all four fields must match, so a count of 100 on
        /// both sides with IsPLTModeUse true against false is still unequal.
        /// </summary>
        public bool Equals(CellaVisionOrderSetupConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }


            return isWbcModeUse == other.isWbcModeUse 
                && isRbcModeUse == other.isRbcModeUse
                && isPltModeUse == other.isPltModeUse
                && cellaVisionWbcCount == other.cellaVisionWbcCount;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CellaVisionOrderSetupConfig);
        }


        public override int GetHashCode()
        {
            // Only the count feeds the hash, which stays consistent with Equals because equal
            // configs always share a count; configs that differ only in their switches hash alike.
            return cellaVisionWbcCount.GetHashCode();
        }

        public override string ToString()
        {
            // Formats with the current culture; a default instance prints as
            // CellaVisionOrderSetupConfig(IsWBCModeUse=True, IsRBCModeUse=True, IsPLTModeUse=True,
            // CellaVisionWBCCount=100).
            return String.Format(CultureInfo.CurrentCulture, "CellaVisionOrderSetupConfig(IsWBCModeUse={0}, IsRBCModeUse={1}, IsPLTModeUse={2}, CellaVisionWBCCount={3})",
              this.isWbcModeUse,
              this.isRbcModeUse,
              this.isPltModeUse,
              this.cellaVisionWbcCount.ToString());
        }

        #endregion
    }
}
