namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Indicate how to end the process when system wants to exit
    /// </summary>
    public enum EndProcessOperateResult
    {
        /// <summary>
        /// Prohibit system exit process or have some wrong
        /// </summary>
        Fail,

        /// <summary>
        /// allow system close all close toplevel windows
        /// </summary>
        CloseTopLevelWindows,
    }
}
