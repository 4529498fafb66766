namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Config = Quavito.Hematology.ConfigService.ConfigKeeper;

    /// <summary>
    /// Define TAT info.
    /// </summary>
    [DataContract(Namespace = "http://hemo-data.example/")]
    public class TATInfo : Quavito.Hematology.ConfigService.IConfigDataWithFile
    {
        /// <summary>
        /// The template of TAT config.
        /// </summary>
        public const string Template = "TATInfo";

        /// <summary>
        /// The config keys of the fields, in storage order.
        /// </summary>
        private static string[] fieldmaps = new string[] { "WarningRange", "AlarmRange", "UseCollectTime", "UseSignTime", "Enable" };

        /// <summary>
        /// The warning range.
        /// </summary>
        private int warningRange = 25;

        /// <summary>
        /// The alarm range.
        /// </summary>
        private int alarmRange = 30;

        /// <summary>
        /// Know which time should be used to counting TAT.
        /// </summary>
        private bool useCollectTime = true;

        /// <summary>
        /// Know which time should be used to counting TAT.
        /// </summary>
        private bool useSignTime = true;

        /// <summary>
        /// Whether to turn on TAT.
        /// </summary>
        private bool enable = false;

        /// <summary>
        /// Config type.
        /// </summary>
        private const Quavito.Hematology.ConfigService.ConfigType ConfigFileType =
            Quavito.Hematology.ConfigService.ConfigType.UserSetConfig;

        /// <summary>
        /// Initializes a new instance of the TATInfo class.
        /// </summary>
        public TATInfo()
        {
            // Each new instance reads the stored TAT config into itself. The field defaults
            // (warning 25, alarm 30, both time sources on, TAT disabled) stand only where that
            // load does not replace them.
            Config.GetConfigData(ConfigFileType, this);
        }

        /// <summary>
        /// Gets a value indicating template name of config file.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return Template;
            }
        }

        /// <summary>
        /// Gets a value indicating configuration file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return "LabConfig.xml";
            }
        }

        /// <summary>
        /// Gets or sets the warning range.
        /// </summary>
        [DataMember]
        public int WarningRange
        {
            get
            {
                return this.warningRange;
            }

            set
            {
                // No check ties the two ranges together. CheckTAT shows a Warning stage only while
                // WarningRange is below AlarmRange.
                this.warningRange = value;
            }
        }

        /// <summary>
        /// Gets or sets the alarm range.
        /// </summary>
        [DataMember]
        public int AlarmRange
        {
            get
            {
                return this.alarmRange;
            }

            set
            {
                this.alarmRange = value;
            }
        }

        /// <summary>
        /// Gets or sets the UseCollectTime.
        /// </summary>
        [DataMember]
        public bool UseCollectTime
        {
            get
            {
                return this.useCollectTime;
            }

            set
            {
                this.useCollectTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the UseSignTime.
        /// </summary>
        [DataMember]
        public bool UseSignTime
        {
            get
            {
                return this.useSignTime;
            }

            set
            {
                this.useSignTime = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to turn on TAT.
        /// </summary>
        [DataMember]
        public bool Enable
        {
            get
            {
                return this.enable;
            }

            set
            {
                this.enable = value;
            }
        }

        /// <summary>
        /// Update TAT config.
        /// </summary>
        /// <returns>Returns true if update successfully, else false.</returns>
        public bool UpdateConfig()
        {
            // When saving fails, the stored config is read back into this object so that it
            // reflects what is stored, and the caller gets false.
            if (!Config.UpdateConfigData(ConfigFileType, this))
            {
                Config.GetConfigData(ConfigFileType, this);
                return false;
            }

            return true;
        }

        #region interface implement
        /// <summary>
        /// To these data object into an object for storage.
        /// </summary>
        /// <returns>The object to store.</returns>
        public ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            ConfigService.ConfigStoreDictionary temp = new ConfigService.ConfigStoreDictionary();

            // ToStoreObject and ToConfigObject both index fieldmaps by position, so index 0 always
            // holds WarningRange. Reordering the array moves values under other keys in the stored
            // file.
            temp.Add(fieldmaps[0], new ConfigService.ConfigNode(this.warningRange.ToString()));
            temp.Add(fieldmaps[1], new ConfigService.ConfigNode(this.alarmRange.ToString()));
            // bool.ToString writes True or False, which bool.TryParse in ToConfigObject reads
            // back.
            temp.Add(fieldmaps[2], new ConfigService.ConfigNode(this.useCollectTime.ToString()));
            temp.Add(fieldmaps[3], new ConfigService.ConfigNode(this.useSignTime.ToString()));
            temp.Add(fieldmaps[4], new ConfigService.ConfigNode(this.enable.ToString()));

            return temp;
        }

        /// <summary>
        /// To parse the data from an object which is written.
        /// </summary>
        /// <param name="storeObj">The object to parse.</param>
        /// <returns>If success return true, else false.</returns>
        public bool ToConfigObject(ConfigService.ConfigStoreDictionary storeObj)
        {
            // Fields are parsed in storage order, and parsing stops at the first failure. Fields
            // read before the failure keep their new values, and later fields keep their old ones.
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Integers accept any number style in the invariant culture, so "1,000" reads as 1000
            // and "(5)" reads as -5.
            if (!int.TryParse(storeObj[fieldmaps[0]].ValueNode, NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out this.warningRange))
            {
                return false;
            }

            if (!int.TryParse(storeObj[fieldmaps[1]].ValueNode, NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out this.alarmRange))
            {
                return false;
            }

            // bool.TryParse ignores case, so "true" and "True" both read as true.
            if (!bool.TryParse(storeObj[fieldmaps[2]].ValueNode, out this.useCollectTime))
            {
                return false;
            }
            
            if (!bool.TryParse(storeObj[fieldmaps[3]].ValueNode, out this.useSignTime))
            {
                return false;
            }

            if (!bool.TryParse(storeObj[fieldmaps[4]].ValueNode, out this.enable))
            {
                return false;
            }

            return true;
        }
        #endregion interface implement

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "TATInfo(warningRange={0}, alarmRange={1}, useCollectTime={2}, useSignTime={3}, enable={4})", this.warningRange, this.alarmRange, this.useCollectTime, this.useSignTime, this.enable);
        }
    }
}
