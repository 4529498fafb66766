/*
 * A single upgrade step tied to a VersionNumber. It runs by invoking an UpgradeAction delegate on
 * a FileTypeItem and its XmlDocument. The public constructors require a callback and a valid
 * version, meaning all four segments are non-negative. The protected constructor checks neither,
 * so a subclass can set Callback later or override Execute.
 */
namespace Quavito.Hematology.ConfigService
{
    using System.Xml;

    /// <summary>
    /// 
    /// Generic Upgrade class
    /// 
    /// </summary>
    public class UpgradeBase : IUpgradable
    {
        #region Constructor

        public UpgradeBase(string strVersion, UpgradeAction tcallback)
        {
            if (string.IsNullOrEmpty(strVersion))
            {
                throw new System.ArgumentNullException("strVersion");
            }

            if (tcallback == null)
            {
                throw new System.ArgumentNullException("tcallback");
            }

            this.callback = tcallback;
            this.version = (VersionNumber)strVersion;

            if (!this.version.IsValid())
            {
                throw new System.InvalidCastException("Version is not valid");
            }
        }

        public UpgradeBase(VersionNumber numVersion, UpgradeAction tcallback)
        {
            if (!numVersion.IsValid())
            {
                throw new System.InvalidCastException("Version is not valid");
            }

            if (tcallback == null)
            {
                throw new System.ArgumentNullException("tcallback");
            }

            this.callback = tcallback;
            this.version = numVersion;
        }

        protected UpgradeBase(VersionNumber numVersion)
        {
            this.version = numVersion;
        }
        #endregion Constructor

        #region Properties
        public VersionNumber Version
        {
            get
            {
                return this.version;
            }
        }

        #endregion Properties

        #region Virtual Methods

        /// <summary>
        /// Returns false with an empty errorMsg when no callback is set. Otherwise returns the
        /// delegate's result and message unchanged.
        /// </summary>
        public virtual bool Execute(FileTypeItem fileItem, XmlDocument doc,out string errorMsg)
        {
            errorMsg = string.Empty;
            bool result = false;

            if (this.callback != null)
            {
                result = this.callback(fileItem,doc,out errorMsg);
            } 
        

            return result;

        }

        #endregion Virtual Methods

        /// <summary>
        /// Lets subclasses built with the protected constructor supply or replace the delegate.
        /// </summary>
        protected UpgradeAction Callback
        {
            get
            {
                return callback;
            }

            set
            {
                this.callback = value;

            }
        }
        #region Fields

        private VersionNumber version;

        private UpgradeAction callback;

        #endregion Fields
    }
}
