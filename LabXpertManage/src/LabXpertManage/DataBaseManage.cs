/*
 * Polls every five seconds for damaged databases and offers to repair them once per process. The
 * timer tick runs on the UI thread and starts a background query. Its completion handler, also on
 * the UI thread, shows a modal prompt. If the user accepts, a second background worker runs the
 * repair and then reports the result through the control passed to Init. Three flags shared by
 * these handlers keep a query and a repair from overlapping and stop the prompt from being shown
 * twice.
 */
namespace LabXpertManage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.XpertOperation;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.PublicControls;
    public class DataBaseManage
    {
        /// <summary>
        /// Created eagerly when the type is first used, so every caller of Instance gets this one
        /// object and its shared flags.
        /// </summary>
        private static DataBaseManage instance = new DataBaseManage();
        public static DataBaseManage Instance
        {
            get
            {
                return instance;
            }
        }
        private DataBaseManage()
        { }

        /// <summary>
        /// True only while the background query is running; a tick that sees it set does nothing.
        /// </summary>
        private  bool gettingDamagedDataBase = false;
        /// <summary>
        /// Set on the UI thread when the user accepts the repair, and cleared in the repair
        /// worker's finally block, so polling resumes after any repair outcome.
        /// </summary>
        private  bool isFixingDataBase = false;
        /// <summary>
        /// Once set, nothing in this class clears it, so the repair prompt appears at most once per
        /// process, even if the user cancels it.
        /// </summary>
        private  bool isPrompt = false;
        private Timer timer = null;
        
        IWin32Window owner = null;
        Control ctrl = null;
        /// <summary>
        /// Must be called from the UI thread before polling begins. The ctrl argument is later used
        /// to show and close the progress display and to marshal result messages.
        /// </summary>
        public void Init(IWin32Window owner,Control ctrl)
        {
            this.owner = owner;
            // This is the Windows Forms timer, so Ontimer_Tick runs on the UI thread that created
            // it.
            timer = new Timer();
            timer.Tick += Ontimer_Tick;
            timer.Interval = 1000*5;
            timer.Start();
            this.ctrl = ctrl;

        }

        void Ontimer_Tick(object sender, EventArgs e)
        {
            if (gettingDamagedDataBase || isFixingDataBase)
            {
                return;
            }
            // Filled in by DoWork and read by RunWorkerCompleted through the closure. It stays
            // null if the query throws, and in that case no prompt is shown.
            List<string> damagedDatabases = null;
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork+=(s,de)=>
            {
                try
                {
                    gettingDamagedDataBase = true;
                    var dbs=ApplicationServiceOP.GetAutoFixDamagedDataBases();
                    // A null result is turned into an empty list, so the completion check only has
                    // to test the count.
                    damagedDatabases = dbs == null ? new List<string>() : dbs.ToList();
                }
                finally
                {
                    gettingDamagedDataBase = false;
                }
            };
        worker.RunWorkerCompleted +=(s,completion)=>
            {
                // An exception from the query reaches this handler as completion.Error; it is
                // logged and not rethrown.
                if (completion.Error != null)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(completion.Error);
                }
                if (damagedDatabases != null && damagedDatabases.Count > 0 && !isPrompt)
                 {
                     isPrompt = true;
                     TipForm tip = new TipForm(ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), 
                         ResManager.GetStrOrId("IDS_TRY_REPAIR_DATABASE"));
                     tip.TopMost = true;
                     // The dialog is modal, so this handler blocks until the user answers. Any
                     // answer other than OK leaves the databases unrepaired.
                     if (DialogResult.OK == tip.ShowDialog())
                     {
                         isFixingDataBase = true;
                        BackgroundWorker fixWorker = new BackgroundWorker();
                        // Starts as FixedFail so that a swallowed exception in the repair is
                        // reported as a failure.
                        DataBaseFixStatus fixStatus = DataBaseFixStatus.FixedFail;
                       fixWorker.DoWork +=(sendr,args)=>
                            {
                                try
                                {
                                    ProgressForm.ShowProgress(ResManager.GetStrOrId("IDS_DATABASE_REPAIRING"),ctrl,0);
                                    fixStatus = DataBaseFixService.Instance.FixDataBase();
                                }
                                catch (Exception ecx)
                                {
                                    GenericLogger<ExceptionLogger>.RecordInfo(ecx);
                                    // Only critical exceptions are rethrown. All others are
                                    // logged, and the run falls through to the failure message.
                                    if (ExceptionHelper.IsCritialException(ecx))
                                    {
                                        throw;
                                    }
                                }
                                finally
                                {
                                    isFixingDataBase = false;
                                }
                            };
                        fixWorker.RunWorkerCompleted +=(sen,args)=>
                            {
                                // Runs after the repair finishes, including after a rethrown
                                // critical exception. The progress display is therefore always
                                // closed before one of the three status messages is shown.
                                ProgressForm.CloseProgress(ctrl);
                                if (fixStatus == DataBaseFixStatus.FixedSuccess)
                                {
                                    // Invoke runs the message box on ctrl's thread and waits for
                                    // it to return.
                                    ctrl.Invoke(new MethodInvoker(() =>
                                    {
                                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_DATABASE_REPAIR_SUCCESS"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                                    }));

                                }
                                else if (fixStatus == DataBaseFixStatus.Fixing)
                                {
                                    ctrl.Invoke(new MethodInvoker(() =>
                                    {
                                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_DATABASE_REPAIRING"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));

                                    }));
                                }
                                else
                                {
                                    ctrl.Invoke(new MethodInvoker(() =>
                                    {
                                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_DATABASE_REPAIR_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));

                                    }));
                                }
                            };
                        fixWorker.RunWorkerAsync();
                    }
                    
                }
            };
            worker.RunWorkerAsync();
        }
    }
}
