/*
 * Reads EnvironmentConfig once, when the single instance is built, and exposes its ExhibitMode
 * flag; later changes to the config are not seen.
 */
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    class ServerMode
    {
        static ServerMode instance = new ServerMode();
        ServerMode()
        { 
            var envCfg = ConfigProvider.ReadConfig<EnvironmentConfig>();

            isExhibitMode = envCfg.ExhibitMode;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the configured value replaces
        /// this default.
        /// </summary>
        private bool isExhibitMode = false;

        public static ServerMode Instance
        {
            get
            {
                return instance;
            }
        }
        
        public bool IsExhibitMode
        {
            get
            {
                return isExhibitMode;
            }
        }
    }
}
