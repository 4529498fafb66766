/*
 * Starts the client process. It sets up window behavior and configuration first, then installs
 * crash dumping and exception handling, then runs the main form on this thread. A hidden control
 * created on the UI thread is passed to NextSampleApp.Intstance.Init before the form is shown.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
namespace Quavito.Hematology.HostClient {
	internal static class Program {
		[STAThread()]
		static void Main() {

            WindowsNativeMethods.DisableProcessWindowsGhosting();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            InitManager.InitConfig();

            //异常处理
            InitManager.InitMiniDumper();
            // In ThrowException mode, UI-thread exceptions are not routed to
            // Application.ThreadException. They propagate out of Application.Run into the catch
            // below.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(InitManager.UnhandledExceptionHandlerInCurrentDomain);
            try {
                GenericLogger<TraceLogger>.RecordInfo("HostClient start.");
                InitManager.InitLanguage();
                DesignerHelper.RunInRuntime();
                using (System.Windows.Forms.Control uIThreadInvoker = new System.Windows.Forms.Control()) {
                    // CreateControl gives this hidden control a handle on the UI thread before it
                    // is handed to Init, and the control is disposed once Run returns.
                    uIThreadInvoker.CreateControl();
                    NextSampleApp.Intstance.Init(uIThreadInvoker);
                    MainFormView presentationLayer = new MainFormView();
                    Application.Run(presentationLayer);
                    // The exit log is written only when Application.Run returns normally, not when
                    // an exception escapes it.
                    InitManager.RecordExitLog();
                }
            } catch (Exception e) {
                GenericLogger<TraceLogger>.RecordInfo(e);
            } finally {
                GenericLogger<TraceLogger>.RecordInfo("exit app");
            }

		}
	}
}
