/*
 * Runs the view model's Communicate call once for every string listed under each channel key, on a
 * background worker, and reports progress after each call. The constructor takes the progress
 * title from a resource id and rejects null arguments. OnDoWork does the loop and sets a bool
 * result. Count gives the base class the total number of calls, which equals the number of Report
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using LabXpertDmuClient.Util.SearchUtil;
using LabXpertDmuClient.Util;

namespace LabXpertDmuClient
{
    class QCCommWorker : ProgressBackgroundWorker
    {
        #region constructor.
        public QCCommWorker( Control srcInvoker,
                                    Dictionary<CountChannelType, string[]> srcPoints,
                                    LJMultiQCViewModel srcModel )
            : base( srcInvoker, ResManager.GetStrOrId( "IDS_CMD_SEND_TO_LIS" ) )
        {
            if( srcInvoker == null )
            { throw new ArgumentNullException( "srcInvoker" ); }

            if( srcPoints == null )
            { throw new ArgumentNullException( "srcPoints" ); }

            if( srcModel == null )
            { throw new ArgumentNullException( "srcModel" ); }

            this.invoker = srcInvoker;
            this.points = srcPoints;
            this.model = srcModel;
        }
        #endregion

        #region overridden base BackgroundWorker's methods.
        /// <summary>
        /// Progress is counted across all channels, not per channel: with two keys holding 3 and 2
        /// strings, Report gets 1 through 5, matching a Count of 5.
        /// </summary>
        protected override void OnDoWork( DoWorkEventArgs e )
        {
            base.OnDoWork( e );
            int failCount = 0;
            int progressCount = 0;
            bool noError = false;
            try
            {
                bool success = false;
                foreach ( var p in points )
                {
                    foreach ( var adj in p.Value )
                    {
                        success = model.Communicate( p.Key, adj );
                        // A false return is tallied but does not stop the loop, so every remaining
                        // entry is still attempted.
                        failCount += success ? 0 : 1;
                        this.Report( ++progressCount );
                    }
                }
                this.EndProgress();

                // e.Result becomes true only when every call succeeded; it stays unset if
                // Communicate throws, because the exception leaves the loop before this line.
                noError = ( failCount <= 0 );
                e.Result = noError;
            }
            finally
            {
                // noError is still false when an exception escapes the loop, so both failed calls
                // and exceptions are logged here before the exception propagates.
                if ( !noError )
                {
                    GenericLogger<TraceLogger>.RecordInfo( "QCCommWorker.OnDoWork:fail, e is {0}, failCount is {1}.", e, failCount );
                }
            }
        }
        #endregion

        #region override abstract ProgressBackgroundWorker's properties.
        /// <summary>
        /// Sum of the string array lengths over all channels; an empty map gives 0.
        /// </summary>
        protected override int Count
        {
            get
            {
                var ret = 0;
                foreach ( var p in points )
                {
                    ret += p.Value.Length;
                }
                return ret;
            }
        }
        #endregion

        #region fields.
        private Dictionary<CountChannelType, string[]> points;
        private LJMultiQCViewModel model;
        private Control invoker;
        #endregion
    }
}
