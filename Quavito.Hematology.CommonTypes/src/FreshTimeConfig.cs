namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    /// The fresh time config class.
    /// </summary>
    public class FreshTimeConfig : BaseConfigData
    {
        /// <summary>
        /// Key for the config store. Renaming it stops earlier stored values from being found.
        /// </summary>
        private static string[] fieldmaps = new string[]
            {
                "TimeSpan"
            };

        /// <summary>
        /// A zero span means the daily start time is midnight. It is also what callers get when
        /// nothing is stored.
        /// </summary>
        private static readonly TimeSpan DefaultVaule = new TimeSpan(0, 0, 0);
        private TimeSpan timeSpan = DefaultVaule;

        /// <summary>
        /// Initializes a new instance of the <see cref="FreshTimeConfig" /> class.
        /// </summary>
        public FreshTimeConfig()
            : base("FreshTime")
        {
            this.ConfigFileType = ConfigType.UserSetConfig;
            // Loading runs in the constructor, so every new instance reads the global config.
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Gets the time span.
        /// </summary>
        /// <value>
        /// The time span.
        /// </value>
        public TimeSpan TimeSpan
        {
            get
            {
                return this.timeSpan;
            }
        }

        /// <summary>
        /// Gets the fresh time.
        /// </summary>
        /// <returns>
        /// The fresh time.
        /// </returns>
        public static TimeSpan GetFreshTime()
        {
            // Without any stored config, GetFreshTime returns midnight.
            TimeSpan timeSpan = DefaultVaule;

            FreshTimeConfig freshTimeConfig = ConfigProvider.ReadConfig<FreshTimeConfig>();
            if (freshTimeConfig != null)
            {
                timeSpan = freshTimeConfig.TimeSpan;
            }

            return timeSpan;
        }

        /// <summary>
        /// Updates the config.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <returns>
        /// True if update success, otherwiss false.
        /// </returns>
        public bool UpdateConfig(TimeSpan timeSpan)
        {
            // The field is set before saving, so this instance keeps the new time even when the
            // save returns false.
            this.timeSpan = timeSpan;
            return base.UpdateConfig(false);
        }

        /// <summary>
        /// Converts to storage object.
        /// </summary>
        /// <returns>The store object.</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // TimeSpan's default text form, e.g. "08:30:00", is one that TryParse reads back.
            storeObject.Add(fieldmaps[0], new ConfigNode(this.timeSpan.ToString()));
            return storeObject;
        }

        /// <summary>
        /// Converts to config object.
        /// </summary>
        /// <param name="storeObject">The store object.</param>
        /// <returns><c>true</c> if converted successfully; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">if input value is null.</exception>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // On a failed parse TryParse sets the span to zero, so a bad stored value means
            // midnight and the method returns false.
            return TimeSpan.TryParse(storeObject[fieldmaps[0]].ValueNode, out this.timeSpan);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The str after convert.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "FreshTimeConfig(timeSpan={0})",
                this.timeSpan.ToString());
        }
    }
}
