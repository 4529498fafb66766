namespace PrintPlatform.PrinterManager
{
    using PrintPlatform.Common;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only IPrinterInterface. The GUID is the class
    /// identity COM clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("A4DF6F20-24E3-4613-8723-33C5A009FE7A")]
    public class PrinterManager : IPrinterInterface
    {
        /// <summary>
        /// calling Spooler API to set the default printer 
        /// </summary>
        /// <param name="name">printer name</param>
        /// <returns>success = true, failed = false</returns>
        [DllImport("WINSPOOL.DRV", EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool PmSetDefaultPrinter(string name);

        /// <summary>
        /// pcchBuffer counts characters, not bytes.
        /// </summary>
        [DllImport("WINSPOOL.DRV", EntryPoint = "GetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool PmGetDefaultPrinter(StringBuilder pszBuffer, [In, Out] ref int pcchBuffer);

        private ArrayList printNames = new ArrayList();

        public PrinterManager()
        {
        }

        /// <summary>
        /// calling Library method to enumerate the installed printers
        /// </summary>
        /// <returns>the number of installed printers</returns>
        public int EnumInstalledPrinters()
        {
            int printerCount = 0;
            // Cleared first so GetPrinterName indexes only the latest enumeration. If it throws,
            // the count and list hold just the names added before the failure.
            this.printNames.Clear();
            try
            {
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                {
                    printerCount++;
                    this.printNames.Add(PrinterSettings.InstalledPrinters[i]);
                }
            }
            catch (Win32Exception exception)
            {
                ExceptionLog.WriteToLogFile(exception);
            }
            return printerCount;
        }

        /// <summary>
        /// This method is used to set a printer as the default printer.
        /// </summary>
        /// <param name="name">name: the printer name.</param>
        /// <returns>a value of true means the method succeeds,otherwise return false.</returns>
        public bool SetDefaultPrinter(string name)
        {
            bool succeeded = false;
            try
            {
                succeeded = PmSetDefaultPrinter(name);
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteToLogFile(exception);
                succeeded = false;
            }
            // A null or empty name always reports true, even when the spooler call returned false
            // or threw.
            if (string.IsNullOrEmpty(name))
            {
                succeeded = true;
            }
            return succeeded;
        }

        /// <summary>
        /// This method is used to get the default printer.
        /// </summary>
        /// <returns>the default printer, if there is no default printer, return null.</returns>
        public string GetDefaultPrinter()
        {
            try
            {
                int pcchBuffer = 0;
                // The sizing call passes a null buffer of size 0. If it succeeds anyway, null is
                // returned.
                if (PmGetDefaultPrinter(null, ref pcchBuffer))
                {
                    return null;
                }
                int lastWin32Error = Marshal.GetLastWin32Error();
                // 0x7a is ERROR_INSUFFICIENT_BUFFER. The sizing call sets pcchBuffer to the needed
                // length in characters, terminator included, so the buffer below fits exactly.
                if (lastWin32Error == 0x7a)
                {
                    StringBuilder pszBuffer = new StringBuilder(pcchBuffer);
                    if (PmGetDefaultPrinter(pszBuffer, ref pcchBuffer))
                    {
                        return pszBuffer.ToString();
                    }
                    lastWin32Error = Marshal.GetLastWin32Error();
                }
                // Any other failure is thrown only so the catch below logs it. Callers still get
                // null.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteToLogFile(exception);
                return null;
            }
        }

        public string GetPrinterName(int index)
        {
            if (0 > index)
            {
                return null;
            }
            string printerName = null;
            // Valid indices run from 0 to count-1 of the last EnumInstalledPrinters. Before any
            // enumeration every index gives null.
            if (index < this.printNames.Count)
            {
                printerName = this.printNames[index].ToString();
            }
            else
            {
                printerName = null;
            }
            return printerName;
        }

        /// <summary>
        /// This method is used to get the printer state
        /// </summary>
        /// <param name="name">the printer name.</param>
        /// <returns>the printer state, 8 if it could not be read</returns>
        public int GetPrinterState(string name)
        {
            int result = 0;
            // WMI object paths quote the key in single quotes, so backslashes and quotes are
            // escaped: \\srv\P1 becomes \\\\srv\\P1. A null name becomes an empty key.
            string escapedName = (name ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            string path = "win32_printer.DeviceId='" + escapedName + "'";
            ManagementObject win32Printer = new ManagementObject(path);
            try
            {
                // Get binds the object. A missing printer or a WMI failure lands in the catches
                // below and maps to 8.
                win32Printer.Get();
                // Convert.ToInt32 turns a null PrinterStatus into 0.
                result = Convert.ToInt32((win32Printer.Properties["PrinterStatus"].Value));
            }
            catch (ManagementException)
            {
                //get printer state failed, translate to error state
                result = 8;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                //get printer state failed, translate to error state
                result = 8;
            }
            return result;
        }

    }

    /// <summary>
    /// Changing this GUID or the member order breaks already built COM clients.
    /// </summary>
    [Guid("A57F5C10-C63B-4f03-B1D0-9D8E5AB2F06D")]
    public interface IPrinterInterface
    {
        /// <summary>
        /// This method is used to get the printer list .
        /// </summary>
        /// <returns>the number of installed printers</returns>
        int EnumInstalledPrinters();

        string GetPrinterName(int index);

        /// <summary>
        /// This method is used to set a printer to default printer.
        /// </summary>
        /// <param name="name">[Input] the printer name</param>
        /// <returns>bool</returns>
        bool SetDefaultPrinter(string name);

        /// <summary>
        /// This method is used to get the default printer name.
        /// </summary>
        /// <returns>the default printer name, or null</returns>
        string GetDefaultPrinter();

        /// <summary>
        /// This method is used to get the printer state
        /// </summary>
        /// <param name="name">the printer name.</param>
        /// <returns>the printer state</returns>
        int GetPrinterState(string name);
    }
}
