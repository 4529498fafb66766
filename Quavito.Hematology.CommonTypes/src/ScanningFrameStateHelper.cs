namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Provides extension methods for ScanningFrameState.
    /// </summary>
    public static class ScanningFrameStateHelper
    {
        /// <summary>
        /// Gets a value indicating whether the state is Selected.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <returns>
        /// true if the state is selected; false, otherwise.
        /// </returns>
        public static bool IsSelected(this ThirdPartyScanningFrameState state)
        {
            // Only Selected gives true. Every other state value gives false.
            return state == ThirdPartyScanningFrameState.Selected;
        }

        /// <summary>
        /// Generates a new state, based on the original state and the selection status to change.
        /// </summary>
        /// <param name="state">
        /// The original state.
        /// </param>
        /// <param name="isSelected">
        /// Whether the frame is selected.
        /// </param>
        /// <returns>
        /// The new state.
        /// </returns>
        public static ThirdPartyScanningFrameState ChangeSelection(this ThirdPartyScanningFrameState state, bool isSelected)
        {
            // The original state is not consulted. True always gives Selected and false always
            // gives None, whatever the state was before.
            return isSelected ? ThirdPartyScanningFrameState.Selected : ThirdPartyScanningFrameState.None;
        }
    }
}
