/*
 * Lazily created single instance that owns one SampleCountViewModel. RefreshCountData forwards to
 * it, and CountViewModel exposes the same object through its interface, so all callers share one
 * set of counts.
 */
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    class SampleCountManager
    {

        private static SampleCountManager instance;
        private SampleCountViewModel countViewModel = new SampleCountViewModel();



        private SampleCountManager()
        {

        }

        /// <summary>
        /// The instance is created on the first read of this property and reused after that.
        /// </summary>
        public static SampleCountManager Instance 
        {
            get
            {
                if (instance == null)
                {
                    instance = new SampleCountManager();
                }
                return instance;
            }
        }

        public void RefreshCountData()
        {
            this.countViewModel.RefreshCountData();
        }
        public ISampleCountViewModel CountViewModel
        {
            get
            {
                return countViewModel;
            }
        }

    }
}
