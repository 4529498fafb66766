/*
 * Event argument types for configuration events. ConfigEventArgs carries a configuration type and
 * its data object, both read-only. SaveFailedEventArgs carries the exception from a failed save
 * and a CancelSave value that handlers can set.
 */
using System;

namespace Quavito.Hematology.ConfigService
{
    public class ConfigEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Both values are stored as given, with no null check on configdata.
        /// </summary>
        public ConfigEventArgs(ConfigType configtype, IConfigData configdata)
        {
            this.configtype = configtype;

            this.configData = configdata;
        }
        #endregion Constructor

        #region Properties

        public IConfigData ConfigData
        {
            get
            {
                return this.configData;
            }
        }

        public ConfigType ConfigType
        {
            get
            {
                return this.configtype;
            }
        }
        #endregion Properties

        #region Fields

        IConfigData configData;

        ConfigType configtype;
        #endregion Fields
    }

    public class SaveFailedEventArgs : EventArgs
    {
        #region Constructor

        public SaveFailedEventArgs(Exception expmsg)
        {
            this.exp = expmsg;

            // Every instance starts at CancelSaveType.None until a handler changes it.
            this.cancelsave = CancelSaveType.None;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The only settable member of either class, so it is the only way a handler can pass a
        /// choice back through these arguments.
        /// </summary>
        public CancelSaveType CancelSave
        {
            get
            {
                return this.cancelsave;
            }

            set
            {
                this.cancelsave = value;
            }
        }

        public Exception ExpMsg
        {
            get
            {
                return this.exp;
            }
        }
        #endregion Properties

        #region Fields

        private CancelSaveType cancelsave;

        private Exception exp;
        #endregion
    }
}
