/*
 * Single eagerly created instance that exposes one ServerConfigViewModel through
 * IServerConfigViewModel, so every caller reads the same server configuration object.
 */
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    class ServerConfigDataManager
    {
        private ServerConfigDataManager()
        {
        }

        public static ServerConfigDataManager Instance
        {
            get
            {
                return instance;
            }
        }

        private static ServerConfigDataManager instance = new ServerConfigDataManager();

        /// <summary>
        /// Created with the manager itself, and never replaced.
        /// </summary>
        private ServerConfigViewModel serverConfigViewModel = new ServerConfigViewModel();



        public IServerConfigViewModel ServerConfigViewModel
        {
            get
            {
                return serverConfigViewModel;
            }
        }
    }
}
