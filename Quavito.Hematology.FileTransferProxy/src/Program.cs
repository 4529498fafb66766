using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Configuration.Install;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using System.Xml.Serialization;
namespace Quavito.Hematology.FileTransferProxy
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// main must be marked with the System.STAThreadAttribute attribute.
        /// main is executed on the main thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The dump directory must be set before InitAndRunSystem, because the logger paths are
            // taken from it.
            string dumpDir = Path.Combine(ServerAppEnvironment.UserDataRootDir, "Log\\FileTransferProxyException");
            MiniDumper.MaxDumpNum = 3;
            MiniDumper.ProcessSuffix = "filetransferproxy";
            MiniDumper.DumpDir = dumpDir;
            
            //if set false, the UnhandledExceptionHandlerInCurrentDomain won't be called.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // Set exception handler.
            AppDomain.CurrentDomain.UnhandledException += AppInitManager.UnhandledExceptionHandlerInCurrentDomain;

            // The handler is attached first so that failures during start-up are also logged and
            // dumped. ThrowException mode sends UI-thread exceptions to it instead of the Windows
            // Forms error dialog.
            AppInitManager.InitAndRunSystem();
        }
    }
}
