using System;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Threading;
using Quavito.Hematology.XpertOperation;
using System.IO;

namespace Quavito.Hematology.FileTransferProxy
{
    /// <summary>
    ///File transfer proxy initialization.
    /// </summary>
    internal sealed class AppInitManager
    {
        /// <summary>
        /// The named mutex's existence alone marks a running instance. It is created with
        /// initiallyOwned false and never waited on, so no instance ever holds ownership.
        /// </summary>
        static private Mutex proccessmutex;//avoid to start applicatin repeatedly

        /// <summary>
        /// App start-up Util class that intializes system and runs it.
        /// </summary>
        /// 
        public static void InitAndRunSystem()
        {
            if (!InitializeLoggerPath())
            {
                return;
            }

            //if another instance is already running, return
            if (!CreateAppSynMutex())
            {
                // Another instance has the name, or creation failed and left the field null.
                // Closing only drops this process's handle and leaves the other instance's mutex
                // alive.
                ReleaseAppSynMutex();
                return;
            }
            Application.Run(new ProxyMainForm() );
            // Application.Run returns only after the form closes, so the handle is kept for the
            // whole message loop.
            ReleaseAppSynMutex();
        }

        /// <summary>
        /// all unhandled exceptions will be caught here, logged and dumped.
        /// </summary>
        public static void UnhandledExceptionHandlerInCurrentDomain(object sender, UnhandledExceptionEventArgs e)
        {
            GenericLogger<ExceptionLogger>.RecordInfo(e.ExceptionObject as Exception);
            MiniDumper.RecordDump();

        }

        //set the path of logs.
        private static bool InitializeLoggerPath()
        {
            // Both logs go into the dump directory, so Program must set MiniDumper.DumpDir before
            // this runs.
            string path = MiniDumper.DumpDir;
            GenericLogger<ExceptionLogger>.SetSaveFile(path, "ExceptionFileTransferProxy.log", 10, 10*1024 * 1024);
            GenericLogger<TraceLogger>.SetSaveFile(path, "FileTransferProxy.csv", 10, 10 * 1024 * 1024);
            return true;
        }
 
        //keep only one proccess of this Appliction to avoid to start application repeatedly.
        private static bool CreateAppSynMutex()
        {
            try
            {
                bool createdNew = false;
                // The "Global\\" prefix makes the name visible across logon sessions, so a copy
                // started in another session is also refused.
                proccessmutex = new Mutex(false, "Global\\{587D6E2B-E558-48AE-9980-415EF9D80669}", out createdNew);
                return createdNew;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ex.IsCritialException())
                {
                    throw;
                }
                return false;
            }
        }

        private static void ReleaseAppSynMutex()
        {
            if (proccessmutex == null)
            {
                return;
            }
            proccessmutex.Close();
        }
    }
}
