/*
 * Holds a single process-wide AnalyzerNavigationModel, created when the manager is first requested
 * and exposed read-only through Model.
 */
namespace LabXpertDmuClient.ViewModel
{
    public class AnalyzerNavigationManager
    {
        #region Singleton Pattern
        private static AnalyzerNavigationManager instance;
        private static readonly object lockObj = new object();

        public static AnalyzerNavigationManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from creating two
                // managers.
                if(instance == null)
                {
                    lock (lockObj)
                    {
                        if(instance == null)
                        {
                            instance
                                = new AnalyzerNavigationManager();
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Property
        /// <summary>
        /// Assigned only in the constructor; Model has no setter, so every caller shares this one
        /// model.
        /// </summary>
        private AnalyzerNavigationModel model;
        public AnalyzerNavigationModel Model
        {
            get
            {
                return this.model;
            }
        }
        #endregion


        /// <summary>
        /// Private, so Instance is the only way to obtain a manager.
        /// </summary>
        private AnalyzerNavigationManager()
        {
            this.model = new AnalyzerNavigationModel();
        }
    }
}
