namespace LabXpertDmuClient
{
    using System;
    using System.Diagnostics;
    using System.IO;

    using Quavito.Hematology.Utility;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.ClientCommonTypes;

    using Microsoft.Win32;

    /// <summary>
    /// Defines the class ClientSplashScreen
    /// </summary>
    public class ClientSplashScreen : DisposableObjectBase, ISplashScreenApp
    {
        /// <summary>
        /// Defines the wm message for forced hide the splash screen
        /// </summary>
        private const int WmSplashHide = 1912;

        /// <summary>
        /// The singleton instance
        /// </summary>
        private static ClientSplashScreen instance;
        
        /// <summary>
        /// The process of splashscreen
        /// </summary>
        private Process splashScreenProcess;

        /// <summary>
        /// Is the splash screen hide
        /// </summary>
        private bool isHide = true;

        /// <summary>
        /// Copyright of the software
        /// </summary>
        private readonly string copyRight = ResManager.GetStrOrId("IDS_VERSION_COPYRIGHT_CLAIM");

        /// <summary>
        /// Product Name
        /// </summary>
        private string calSeries = string.Empty;

        /// <summary>
        /// The splashscreen file name
        /// </summary>
        private readonly string splashScreenFileName = "vetXpertSplashScreen.exe";

        /// <summary>
        /// The splashscreen main form's title
        /// </summary>
        private readonly string splashScreenMainFormName = "vetXpertSplashScreenFrm";

        /// <summary>
        /// Initailize object of class ClientSplashScreen
        /// </summary>
        public ClientSplashScreen()
        {
            // The line name is read once here, so a Show after a configuration change still passes
            // the value read at construction.
            calSeries = this.ReadCALSeries();
        }

        /// <summary>
        /// Gets the instance from singleton
        /// </summary>
        public static ClientSplashScreen Instance 
        {
            get
            {
                // Created on first access to Instance. The public constructor can still create
                // other instances.
                if (null == instance)
                {
                    instance = new ClientSplashScreen();
                }
                return instance;
            }
        }

        /// <summary>
        /// Shows the client spashscreen
        /// </summary>
        public void Show()
        {
            try
            {
                // isHide starts true, so the first Show launches the process.
                if (isHide)
                {
                    // Resolved against the application base directory, not the current working
                    // directory.
                    string splashApp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, splashScreenFileName);
                    
                    if (File.Exists(splashApp))
                    {
                        this.splashScreenProcess = new Process();
                        this.splashScreenProcess.StartInfo.UseShellExecute = true;
                        this.splashScreenProcess.StartInfo.FileName = splashApp;
                        this.splashScreenProcess.StartInfo.Arguments = UIHelper.IsChinese.ToString();
                        this.splashScreenProcess.StartInfo.Arguments += " " + "\"" + copyRight + "\" ";
                        this.splashScreenProcess.StartInfo.Arguments += " " + "\"" + calSeries + "\"";
                        this.splashScreenProcess.Start();
                        // Set only after Start has returned without throwing.
                        this.isHide = false;
                        GenericLogger<TraceLogger>.RecordInfo(@"ClientSplashScreen showing...");
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo(string.Format(@"ClientSpalshScreen.Show failed,file {0} is not exist", splashApp));
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"ClientSplashScreen.Show failed,already shown!");
                }
            }
            catch (Exception ex)
            {
                // Reset so that a later Show can try to launch the process again.
                isHide = true;
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }
 
        /// <summary>
        /// Hide the client spashscreen
        /// </summary>
        public void Hide()
        {
            try
            {
                if (!isHide)
                {
                    // If no process was kept while isHide is false, nothing happens and the state
                    // stays shown.
                    if (null != splashScreenProcess)
                    {
                        // Looks the window up by title only, with no class name, so the title must
                        // match splashScreenMainFormName exactly.
                        int windowHandle = NativeMethods.FindWindow(null, splashScreenMainFormName);
                        // The splash process is asked to close through this window message rather
                        // than being killed.
                        NativeMethods.SendMessage(windowHandle, WmSplashHide, 0, 0);
                        // Returns after at most 5000 ms; its result is not checked, so the state
                        // below is marked hidden in either case.
                        this.splashScreenProcess.WaitForExit(5000);
                        this.splashScreenProcess = null;
                        this.isHide = true;
                        GenericLogger<TraceLogger>.RecordInfo(@"ClientSplashScreen is hide...");
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"ClientSplashScreen.Hide failed,already hide!");
                }
            }
            catch (Exception ex)
            {
                // Kept false so that Hide can be called again after a failure.
                isHide = false;
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }

        /// <summary>
        /// Read CAL&amp;Series from the configuration file
        /// </summary>
        /// <returns>The series</returns>
        private string ReadCALSeries()
        {
            // FlowLineName becomes the third argument passed to the splash process.
            OperaterConfig config = ConfigProvider.ReadConfig<OperaterConfig>();
            return config.FlowLineName;
        }
        /// <summary>
        /// Dispose the class ClientSplashScreen
        /// </summary>
        /// <param name="isDisposing">Is the object being disposed</param>
        protected override void Dispose(bool isDisposing)
        {
            // Releases the Process object if Show started one and Hide has not cleared it. No hide
            // message is sent here.
            if (null != splashScreenProcess)
            {
                this.splashScreenProcess.Dispose();
                this.splashScreenProcess = null;
            }
            base.Dispose(isDisposing);
        }
    }
}
