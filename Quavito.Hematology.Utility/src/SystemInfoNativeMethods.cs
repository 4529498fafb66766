namespace Quavito.Hematology.Utility
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Security;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// provides the SystemInfo class, which implements static methods
    /// to retrieve system information.
    /// </summary>
    public sealed class SystemInfoNativeMethods
    {
        /// <summary>
        /// Only static members; no instances.
        /// </summary>
        private SystemInfoNativeMethods() { }

        #region Native Api Wrapper

        /// <summary>
        /// GetUserPreferredUILanguages
        /// Retrieves a list of the user preferred interface languages for the calling thread, in order of preference.
        /// </summary>
        /// <param name="unflags">The type of language information to be retrieved.</param>
        /// <param name="numLanguages">A pointer to a variable that receives the number of language identifiers retrieved.
        /// Note that multiple languages will only be retrieved if the String.MUI_LANGUAGE_ID flag is specified.</param>
        /// <param name="languagesBuffer">A pointer to a buffer that receives the list of user preferred UI languages.</param>
        /// <param name="languagesBufferCount">
        /// On input, specifies the size, in characters, of the pointerUserPreferredUILanguages buffer.
        /// On output, receives the number of characters returned.
        /// If the function returns false and the languagesBufferCount is 0, this variable receives 
        /// the number of characters required to store the buffer.
        /// </param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "GetUserPreferredUILanguages", CharSet = CharSet.Unicode)]
        public static extern Int32 GetUserPreferredUILanguages(
            uint unflags,
            ref uint numLanguages,
            IntPtr languagesBuffer,
            ref uint languagesBufferCount);

        /// <summary>
        /// GetSystemPreferredUILanguages
        /// Retrieves the list of preferred UI languages configured for the system.
        /// </summary>
        /// <param name="unflags">The type of language information to be retrieved.</param>
        /// <param name="numLanguages">A pointer to a variable that receives the number of language identifiers retrieved.
        /// Note that multiple languages will only be retrieved if the String.MUI_LANGUAGE_ID flag is specified.</param>
        /// <param name="languagesBuffer">A pointer to a block of memory that receives the list of system preferred UI languages.</param>
        /// <param name="languagesBufferCount">
        /// On input, specifies the size, in characters, of the pointerUserPreferredUILanguages buffer.
        /// On output, receives the number of characters returned.
        /// If the function returns false and the languagesBufferCount is 0, this variable receives 
        /// the number of characters required to store the buffer.
        /// </param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemPreferredUILanguages", CharSet = CharSet.Unicode)]
        public static extern Int32 GetSystemPreferredUILanguages(
            uint unflags,
            ref uint numLanguages,
            IntPtr languagesBuffer,
            ref uint languagesBufferCount);

        /// <summary>
        /// Retrieves the locale identifier (LCID) of the user default locale.
        /// </summary>
        /// <returns>return the LCID for that locale.</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultLCID")]
        public static extern Int32 NativeGetUserDefaultLcid();

        /// <summary>
        /// LCIDToLocaleName 
        /// 
        /// Converts a locale identifier to a locale name. 
        /// A locale name is the preferred method for identifying a locale. 
        /// However, each locale identifier (also known as a language identifier, language ID, or LCID) uniquely identifies one of the system-defined locales. 
        /// Locales are applied in User Interface Languages (UILs), sorting orders, and date, time, and financial formats. The system can support a maximum of approximately 150 locales,
        /// </summary>
        /// <param name="lcid">The locale identifier. 
        /// This parameter can be a user-defined custom locale identifier or a system-defined locale identifier (predefinedLCID). 
        /// However, it is recommended that you use a constant that uniquely identifies a predetermined system-defined locale identifier, for example: LOCALE_SYSTEM_DEFAULT, or LOCALE_USER_DEFAULT</param>
        /// <param name="name">A pointer to a buffer in which this function retrieves the locale name corresponding to the locale identifier specified by the LCID parameter. </param>
        /// <param name="nameLength">The size, in characters and including a terminating null character, of the buffer pointed to by the localeName parameter. 
        /// If the cchName parameter is set to zero, a pointer is not required for the localeName parameter. 
        /// In such a case, this function returns the required size for the buffer.</param>
        /// <param name="unflags">Reserved; must be set to zero. </param>
        /// <returns>If the function succeeds, the return value is the number of characters retrieved into the buffer pointed to by the localeName parameter. 
        /// If an error occurs, the function returns 0.</returns>
        [DllImport("kernel32.dll", EntryPoint = "LCIDToLocaleName", CharSet = CharSet.Unicode)]
        public static extern Int32 LcidToLocaleName(Int32 lcid, IntPtr name, Int32 nameLength, uint unflags);


        #endregion

        #region Properties

        /// <summary>
        /// True for Windows Vista and later, whose major version is 6 or higher.
        /// </summary>
        public static bool IsVersionAboveVista
        {
            get
            {
                var xpVersion = Environment.OSVersion.Version;
                return (xpVersion.Major >= 6);
            }
        }
        #endregion

        #region CultureInfo*

        /// <summary>
        /// Get current user preferred culturo info.
        /// If any exception occured when processing, just output details into log.
        /// </summary>
        /// <returns></returns>
        public static CultureInfo TryNewUserPreferredCultureInfo()
        {
            //Get user default ui language firstly at runtime
            string defaultLanguage = TryGetUserDefaultLanguage();

            // An empty name covers both pre-Vista systems and failed conversions, so no culture is
            // built.
            if (string.IsNullOrEmpty(defaultLanguage))
            {
                return null;
            }

            try
            {
                // Unknown names throw CultureNotFoundException. It derives from ArgumentException,
                // so the handler below catches it.
                return new CultureInfo(defaultLanguage);
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
        }

        /// <summary>
        /// Get User Default Language at runtime.
        /// the function returns the language string.
        /// If the function fails, the return value is empty.
        /// </summary>
        /// <returns></returns>
        public static string TryGetUserDefaultLanguage()
        {

            //Get user default language's lcid first.
            int result = NativeGetUserDefaultLcid();
            // The full LCID, including its sort bits, is passed on to the conversion.
            Lcid userDefaultLcid = new Lcid(result);
            return TryConvertLcidToName(userDefaultLcid);

        }

        /// <summary>
        /// Converts a locale identifier to a locale name. 
        /// A locale name is the preferred method for identifying a locale. 
        /// However, each locale identifier (also known as a language identifier, language ID, or LCID) uniquely identifies one of the system-defined locales. 
        /// Locales are applied in User Interface Languages (UILs), sorting orders, and date, time, and financial formats. 
        /// The system can support a maximum of approximately 150 locales. 
        /// Locale identifiers are structured as STANDARDIZEDLANGUAGECODE-COUNTRY/REGIONCODE. 
        /// For example: Japanese in Japan is ja-JP and English in the United States is en-US.
        /// This function uses the LCIDToLocaleName function to carry out the conversion, and returns empty before Windows Vista. 
        /// </summary>
        /// <param name="id">The locale identifier. 
        /// This parameter can be a user-defined custom locale identifier or a system-defined locale identifier (predefinedLCID). 
        /// However, it is recommended that you use a constant that uniquely identifies a predetermined system-defined locale identifier, for example: LOCALE_SYSTEM_DEFAULT, or LOCALE_USER_DEFAULT</param>
        /// <returns>The locale name. If an error occurs, the function returns an empty string.</returns>
        public static string TryConvertLcidToName(Lcid id)
        {
            // LCIDToLocaleName exists only from Windows Vista, so older systems never reach the
            // native call.
            if (!IsVersionAboveVista)
            {
                return string.Empty;
            }

            // The first call, with a null buffer and zero length, only asks for the size. The size
            // is in characters and includes the terminating null. Example: en-US needs 6.
            int requiredBufferSize = LcidToLocaleName(id.LcidValue, IntPtr.Zero, 0, 0);
            if (requiredBufferSize <= 0)
            {
                return string.Empty;
            }

            //Ensure buffer capacity
            IntPtr buffer = IntPtr.Zero;
            try
            {
                // The size is in UTF-16 characters of two bytes each, so 6 characters need 12
                // bytes.
                int bufferBytesCount = requiredBufferSize * 2;
                buffer = Marshal.AllocHGlobal(bufferBytesCount);

                // The second call takes the character count, not the byte count.
                requiredBufferSize = LcidToLocaleName(id.LcidValue, buffer, requiredBufferSize, 0);
                if (requiredBufferSize <= 0)
                {
                    return string.Empty;
                }

                string name = Marshal.PtrToStringUni(buffer, requiredBufferSize);

                // The text is cut at the first null character, which drops the terminator and
                // whatever follows it in the buffer.
                return GetStringExclusiveNull(name);
            }
            finally
            {
                // The buffer is freed on every path, including the early return above.
                if (IntPtr.Zero != buffer)
                {
                    Marshal.FreeHGlobal(buffer);
                    buffer = IntPtr.Zero;
                }
            }

        }

        /// <summary>
        /// Null is a caller error and empty stays empty. Otherwise everything from the first '\0'
        /// on is removed. Example: "en-US\0\0" gives "en-US".
        /// </summary>
        private static string GetStringExclusiveNull(string value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            int found = value.IndexOf('\0');
            if (found < 0)
            {
                return value;
            }

            return value.Substring(0, found);
        }

        #endregion

    }

}
