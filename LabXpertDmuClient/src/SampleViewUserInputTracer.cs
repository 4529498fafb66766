/*
 * Keeps one menu item type value in a single assembly-wide instance, so any internal code can set
 * it and read it back later.
 */
namespace LabXpertDmuClient
{
    internal class SampleViewUserInputTracer
    {
        /// <summary>
        /// Created once during type initialization, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static SampleViewUserInputTracer instance = new SampleViewUserInputTracer();
        private SampleViewUserInputTracer()
        { }

        public static SampleViewUserInputTracer Instance
        {
            get
            {
                return instance;
            }
        }

        private SamplesViewBase.MenuItemType lastShowingStartCommand;
        public SamplesViewBase.MenuItemType LastShowingStartCommand
        {
            get
            {
                return this.lastShowingStartCommand;
            }
            set
            {
                this.lastShowingStartCommand = value;
            }
        }
    }
}
