#pragma warning disable 1591 // no need in generated code
namespace Quavito.Hematology.Utility
{
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Windows Sockets native code methods.
    /// </summary>
    [GeneratedCode("ByManualWritten", "1.0")]
    public class WinSockNativeMethods
    {
        #region Structs

        /// <summary>
        /// The sockets addr.
        /// </summary>
        public struct SockAddr
        {
            #region Static Fields

            /// <summary>
            /// Gets the empty.
            /// </summary>
            public static SockAddr Empty
            {
                get
                {
                    return new SockAddr { SA_Family = 0, SA_Data = new byte[0] };
                }
            }

            #endregion Static Fields

            #region Fields

            // sa_family_t
            [MarshalAs(UnmanagedType.U2)]
            private ushort sa_family;

            // char sa_data[14]
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14, ArraySubType = UnmanagedType.I1)]
            private byte[] sa_data;

            #endregion Fields

            #region Public Properties
            /// <summary>
            /// Gets or sets SA_Family.
            /// </summary>
            public ushort SA_Family
            {
                get
                {
                    return this.sa_family;
                }

                set
                {
                    this.sa_family = value;
                }
            }

            /// <summary>
            /// Gets or sets SA_Data.
            /// </summary>
            public byte[] SA_Data
            {
                get
                {
                    return this.sa_data;
                }

                set
                {
                    this.sa_data = InteropHelper.GetFixedLengthBuffer(value, 14);
                }
            }

            #endregion Public Properties
        }

        #endregion Structs
    }
}
#pragma warning restore 1591
