/*
 * Deletes a list of sample ids one at a time on a background worker and drives the shared progress
 * display through the owning control. OnDoWork first queues the progress setup with BeginInvoke,
 * then calls DeleteSample for each id and reports after each one. It then ends the progress and
 * stores the number of failed deletions as the result. Report and EndProgress use Invoke, so the
 * worker waits for the UI thread on each step. Because all calls go through the same control, they
 * run on its thread in the order issued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    class SampleDeleteWorker : BackgroundWorker
    {
        #region constructor.
        /// <summary>
        /// isSample is passed unchanged to every DeleteSample call and defaults to true.
        /// </summary>
        public SampleDeleteWorker( Control srcInvoker,
                                    List<string> srcIdsToDelete,
                                    ISampleCollectionViewModel srcModel,bool isSample = true)
        {
            if ( srcInvoker == null )
            { throw new ArgumentNullException( "srcInvoker" ); }

            if ( srcIdsToDelete == null )
            { throw new ArgumentNullException( "srcIdsToDelete" ); }

            if ( srcModel == null )
            { throw new ArgumentNullException( "srcModel" ); }

            this.invoker = srcInvoker;
            this.idsToDelete = srcIdsToDelete;
            this.model = srcModel;
            this.isSample = isSample;
        }

        #endregion

        #region overridden base BackgroundWorker's methods.
        protected override void OnDoWork( DoWorkEventArgs e )
        {
            base.OnDoWork( e );
            int failCount = 0;
            bool noErr = false;

            try
            {
                this.PrepareProgress();
                this.BeginProgress();

                // An empty list skips the loop, shows progress with a total of 0 and leaves a
                // result of 0, so nothing is logged.
                int count = idsToDelete.Count;
                for ( int i = 0; i < count; i++ )
                {
                    string okey = idsToDelete[i];
                    OperateResult result = model.DeleteSample( okey ,isSample);
                    // Any result other than OperateResult.True counts as a failure; deletion
                    // continues with the next id.
                    failCount += ( result == OperateResult.True ) ? 0 : 1;
                    // i + 1 is the number of ids handled so far, so the last report equals the
                    // total passed to BeginProgress.
                    this.Report( i + 1 );
                }

                this.EndProgress();
                // The result is the failure count rather than a success flag: with 2 of 5
                // deletions failing it is 2.
                e.Result = failCount;

                noErr = ( failCount <= 0 );
            }
            finally
            {
                // Also reached when DeleteSample throws, since noErr is set only after the loop;
                // the logged isSuccess is therefore false in every logged case.
                if ( !noErr )
                {
                    GenericLogger<TraceLogger>.RecordInfo( "SampleDeleteWorker.OnDoWork:fail, e is {0}, failCount is {1}, isSuccess is {2}.", e, failCount, noErr );
                }
            }
        }

        #endregion

        #region private methods.
        private void PrepareProgress()
        {
            Action doWork = () => ProgressShowController.PrepareProgress( this, new PrepareWorkEventArgs( CustormType.Default ) );
            invoker.BeginInvoke( doWork );
        }

        private void BeginProgress()
        {
            Action doWork = () => ProgressShowController.BeginProgress( invoker, this, new BeginWorkEventArgs( ResManager.GetStrOrId( "IDS_DELETE" ), idsToDelete.Count, false, null ) );
            invoker.BeginInvoke( doWork );
        }

        private void Report( int progress )
        {
            Action doWork = () => ProgressShowController.ReportProgress( this, new WorkReportEventArgs( progress, "" ) );
            invoker.Invoke( doWork );
        }

        private void EndProgress()
        {
            Action doWork = () => ProgressShowController.EndProgress( this, new WorkEndEventArgs( string.Empty, false ) );
            invoker.Invoke( doWork );
        }

        #endregion

        #region fileds.
        private List<string> idsToDelete;
        private ISampleCollectionViewModel model;
        private Control invoker;
        private bool isSample;
        #endregion
    }
}
