namespace Quavito.Hematology.Utility
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The security attribute wrapper.
    /// </summary>
    public class SecurityAttributeWrapper
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether inherit handle.
        /// </summary>
        public bool InheritHandle { get; set; }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// To the native attributes.
        /// </summary>
        /// <param name="attributes">
        /// The attributes.
        /// </param>
        /// <returns>
        /// The <see cref="WinNtNativeMethods.SecurityAttributes"/>.
        /// </returns>
        public static WinNtNativeMethods.SecurityAttributes ToNativeAttributes(SecurityAttributeWrapper attributes)
        {
            // A null wrapper gives a handle that is not inherited.
            var inherit = (attributes != null) && attributes.InheritHandle;
            var sa = WinNtNativeMethods.SecurityAttributes.Empty;
            // Windows reads Length to know the size of the structure, so it must be set from the
            // marshalled size.
            sa.Length = (uint)Marshal.SizeOf(sa);
            // A null descriptor means the object gets the default security of the process.
            sa.SecurityDescriptor = System.IntPtr.Zero;
            sa.InheritHandle = (uint)(inherit ? EngineConstValue.True : EngineConstValue.False);
            return sa;
        }

        #endregion
    }
}
