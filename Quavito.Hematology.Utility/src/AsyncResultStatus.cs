namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Status of <see cref="AsyncResult"/>
    /// </summary>
    public enum AsyncResultStatus
    {
        /// <summary>
        /// None is the default, before the operation is handled or aborted.
        /// </summary>
        None,

        /// <summary>
        /// User has handled the operation.
        /// </summary>
        Handled,

        /// <summary>
        /// The operation has been aborted before completed.
        /// </summary>
        Aborted
    }
}
