namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// Methods of detecting current status of the component in designer
    /// time and runtime
    /// </summary>
    public static class DesignerHelper
    {
        #region Private Member

        /// <summary>
        /// whether the controls is in runtime 
        /// </summary>
        private static bool inRuntime = false;

        #endregion

        /// <summary>
        /// whether the controls is in design time 
        /// </summary>
        public static bool IsDesignTime
        {
            // True until RunInRuntime is called. Before that, NextSampleForm.OnLoad skips event
            // hookup and hotkey registration.
            get
            {
                return !inRuntime;
            }
        }

        public static void RunInRuntime()
        {
            inRuntime = true;
        }
    }
}
