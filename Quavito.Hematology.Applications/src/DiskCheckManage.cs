/*
 * Wraps one DiskCheckManageApp, built for the install directory, in a single shared instance and
 * forwards Init, Uninit and the RAID1 health query to it.
 */
using Quavito.Hematology.DiskManagement;
using Quavito.Hematology.XpertOperation;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 磁盘检测管理
    /// </summary>
    public class DiskCheckManage
    {
        private DiskCheckManageApp diskCheckApp;       
        
        public static DiskCheckManage Instance
        {
            get { return DiskCheckManage.instance; }
        }

        private DiskCheckManage()
        {
            this.diskCheckApp = new DiskCheckManageApp(ServerAppEnvironment.InstallDir);
        }
        
        public RAID1Status GetRAID1Status()
        {
            // Maps the wrapped boolean to the enum: true gives Healthy, false gives Unhealthy.
            if (this.diskCheckApp.GetRAID1Status())
            {
                return RAID1Status.Healthy;
            }
            return RAID1Status.Unhealthy;
        }
        
        public void Init()
        {
            this.diskCheckApp.Init();
        }

        public void Uninit()
        {
            this.diskCheckApp.Uninit();
        }

        /// <summary>
        /// Built when the class is first initialized, so DiskCheckManageApp is constructed before
        /// any Init call.
        /// </summary>
        private static DiskCheckManage instance = new DiskCheckManage();
    }
}
