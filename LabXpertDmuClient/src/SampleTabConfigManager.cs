/*
 * Holds one SampleTabViewModel for the whole process behind a singleton. The view model is created
 * along with the manager during type initialization, and every read of SampleTabViewModel returns
 * that same object.
 */
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 返回样本页签配置管理类
    /// </summary>
    public class SampleTabConfigManager
    {
        SampleTabViewModel sampleTab = new SampleTabViewModel();

        static SampleTabConfigManager instance = new SampleTabConfigManager();

        #region 单例

        private SampleTabConfigManager()
        {            
        }

        /// <summary>
        /// 单例实例
        /// </summary>
        public static SampleTabConfigManager Instance
        {
            get { return instance; }
        }
        #endregion

        /// <summary>
        /// 样本tab页配置信息视图类
        /// </summary>
        public SampleTabViewModel SampleTabViewModel
        {
            get { return sampleTab; }
        }
    }

    }
